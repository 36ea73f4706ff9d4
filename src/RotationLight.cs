/*
 * Pulses the uniform scale between minsize and maxsize, reversing at each limit; onoffspeed 0.02
 * changes the scale by 2 per second. If OnOffSwitch is set, H toggles the renderer, and the pulse
 * pauses while hidden.
 */
using UnityEngine;


public class RotationLight : MonoBehaviour {

	public float minsize = 0;
    
	float sc = 0.1f;
    
	float step = 0.1f;
	
	public float onoffspeed = 0.02f;
	
	public float maxsize = 1;

    public float startsize = 1;
	
	public bool OnOffSwitch = true;
	
	void Start () {
        step = onoffspeed;
        sc =startsize;
    }
	
	void Update () {
		
		if (OnOffSwitch && Input.GetKeyDown(KeyCode.H))
			renderer.enabled = !renderer.enabled;
		
		if (renderer.enabled){
        sc = sc + step*Time.deltaTime*100;

        if (sc >= maxsize) step = -onoffspeed;
        
		if (sc <= minsize) step = onoffspeed;

        transform.localScale = new Vector3(sc,sc,sc);
		}
    }
}
