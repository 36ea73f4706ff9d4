/*
 * On the first collision with a Player-tagged object, plays Sound at the main camera and adds one
 * point to MissionControl on "_Main". Later collisions are ignored.
 */
using UnityEngine;

public class TouchBonus : MonoBehaviour {

	
	
	public AudioClip Sound;
	
	

	int IsHitted = 0;
	
	void OnCollisionEnter(Collision collision) { 
		
		if (collision.gameObject.tag=="Player"){
			if (IsHitted == 0){			
				IsHitted = 1;
				
				if (Sound != null){
					AudioSource.PlayClipAtPoint(Sound, Camera.main.transform.position);				
				}
				
				GameObject MissionControlObject = GameObject.Find ("_Main");
				Debug.Log ("Got:"+ MissionControlObject.name);
				MissionControl MissionControl2 = MissionControlObject.GetComponent<MissionControl>();
			
				MissionControl2.AddValue(1);			
			}
		}
	} 

}
