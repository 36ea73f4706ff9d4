/*
 * Moves the object 0.02 units toward negative x each frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class MyPlatform : MonoBehaviour {

	public AudioClip Sound;

	public static int PlayerIsAlive = 1;

	void Start () {
		Debug.Log("Start my platform-------------------------");
		PlayerIsAlive = 1;
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position += new Vector3(-0.02f,0,0);
		
		
	}
}
