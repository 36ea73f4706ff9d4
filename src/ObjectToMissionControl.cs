/*
 * Finds MissionControl on "_Main" once at Start and feeds it this object's position every frame.
 * MissionControl derives the player's speed and target distance from it and checks it against sea
 * level.
 */
using UnityEngine;

public class ObjectToMissionControl : MonoBehaviour {

	GameObject MainObject;
	MissionControl MainMissionControl;
	// Use this for initialization
	void Start () {
		 MainObject = GameObject.Find("_Main");
		if (MainObject != null){
		 MainMissionControl = MainObject.GetComponent<MissionControl>();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if (MainMissionControl != null){
			MainMissionControl.UpdatePlayerPos(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);			
		}
	}
}
