/*
 * Lets touches act on this object: each newly begun touch is raycast, and a hit on this object
 * tints it white and sends it OnMouseDown.
 */
using UnityEngine;
using System;

public class TouchControl : MonoBehaviour {
	
	public AudioClip Sound;
	
	public float speed = 0.1F;

	public static  DateTime LastTouch = DateTime.MinValue;
	
	void Update() {
	
	
		if (Input.touches.Length > 0)
		{
			RaycastHit hit;
			
			int IsTouchHandled = 0;
			
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
				{
					// Construct a ray from the current touch coordinates
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					if (IsTouchHandled == 0)
						if (Physics.Raycast(ray, out hit))
						{	
							// LastTouch is static, so the 50 ms gap is shared by every
							// TouchControl; a hit within 50 ms of any handled touch is ignored.
							TimeSpan ts = DateTime.Now - LastTouch;

							if ((hit.transform.gameObject == gameObject) && (ts.TotalMilliseconds > 50)){
								renderer.material.color = Color.white;
								
								// Each instance handles at most one touch per frame.
								IsTouchHandled = 1;
								LastTouch = DateTime.Now;									
								
								hit.transform.gameObject.SendMessage("OnMouseDown");
							}
						}
				}
			}
		}else{
			
		}
    }
}
