/*
 * When a Player-tagged object collides, its impact speed becomes player damage or enemy damage in
 * MissionControl, depending on the tags at the contact points.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour {

	public AudioClip Sound;

	void OnCollisionEnter(Collision collision) { 
		   
		if (gameObject.tag=="Player"){
			GameObject MissionControlObject = GameObject.Find ("_Main");
			MissionControl MissionControl2 = MissionControlObject.GetComponent<MissionControl>();
			int TmpMask = 0;
			// The last contact decides: Enemy on either collider sets 2, but a later contact with
			// Player and no Enemy sets 1 again.
			for (int i=0 ; i<collision.contacts.Length ; i++) {
				if ((collision.contacts[i].thisCollider.tag == "Player")||(collision.contacts[i].otherCollider.tag == "Player")) {
					TmpMask = 1;
				}
				if ((collision.contacts[i].thisCollider.tag == "Enemy")||(collision.contacts[i].otherCollider.tag == "Enemy")) {
					TmpMask = 2;
				}
				
			}
			
			if (TmpMask==1){
				MissionControl2.AddHealth(-collision.relativeVelocity.magnitude);			
				
				
			}			
			
			if (TmpMask==2){
				// Enemy hits count six times the impact speed; speed 5 gives -30 before
				// DamageFactor.
				MissionControl2.HitEnemy(-collision.relativeVelocity.magnitude*6);			
				
			}			
			
		}
	} 
	
}
