// Stand-in for the touch pad Joystick of the engine's mobile standard assets, not that script.
using UnityEngine;

public class Joystick : MonoBehaviour {
	/// <summary>
	/// The pad's rect in touch coordinates.
	/// </summary>
	public Rect pad;

	public bool IsFingerDown() {
		foreach (Touch t in Input.touches)
			if (t.phase != TouchPhase.Ended && pad.Contains(t.position))
				return true;
		return false;
	}
}
