/*
 * Toggles a looping siren on and off with the H key or a press on the Joystick of the
 * "_TouchPadRight1" object.
 */
using UnityEngine;

public class SireneSound : MonoBehaviour {

	public AudioSource sirenesound;

    bool LastFirePress;

    GameObject fireTouchPad;

	void Start () {
        fireTouchPad = GameObject.Find("_TouchPadRight1");
    }
	
	void Update () {

        // Comparing with LastFirePress reacts only on the frame the finger goes down, so holding
        // the press toggles the siren once instead of every frame.
        if ((!LastFirePress) && (fireTouchPad.GetComponent<Joystick>().IsFingerDown()))
        {
            if (!sirenesound.isPlaying)
            {
                sirenesound.loop = true;
                sirenesound.Play();
            }
            else
                sirenesound.Stop();
        }
        LastFirePress = fireTouchPad.GetComponent<Joystick>().IsFingerDown();
        

        if (Input.GetKeyDown(KeyCode.H))
        {
            if (!sirenesound.isPlaying)
            {
                sirenesound.loop = true;
                sirenesound.Play();
            }
            else
                sirenesound.Stop();
        }
	
	}
}
