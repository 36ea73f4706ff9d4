/*
 * Reports one negative hit to MissionControl on "_Main" at the first collision with a
 * Player-tagged object. IsHitted makes later collisions count nothing.
 */
using UnityEngine;

public class NegativeHit : MonoBehaviour {

	public AudioClip Sound;
	static public GUISkin skin;
	int IsHitted = 0;
	
	void OnCollisionEnter(Collision collision) { 
		
		
		if (collision.gameObject.tag=="Player"){
			GameObject MissionControlObject = GameObject.Find ("_Main");
			MissionControl MissionControl2 = MissionControlObject.GetComponent<MissionControl>();
			if (IsHitted == 0){
				IsHitted = 1;
				MissionControl2.AddHit(1);	
				Debug.Log("Add hit");
			}
			
		}
	} 

	
}
