/*
 * When this body touches anything tagged Platform or untagged, it detaches from its parent and
 * fails the level through MissionControl on _Main.
 */
using UnityEngine;

public class WorldTouch : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision) {
	    if(collision.gameObject.tag == "Platform" || collision.gameObject.tag == "Untagged") {
			transform.parent = null;
			
			GameObject go = GameObject.Find("_Main");
			if (go != null)
			{
				MissionControl mco = go.GetComponent<MissionControl>();
				mco.FailLevel("Box hit the ground!");
			}	
	    }
	}
}
