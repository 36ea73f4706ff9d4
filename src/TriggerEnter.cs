/*
 * Marks a stopping spot for a vehicle. While a vehicle collider is inside the trigger, each frame
 * measures its flat distance, closing rate and heading difference. It turns the marker green or
 * red and, after five qualifying frames, reports the checkpoint to MissionControl on _Main.
 * OnTriggerEnter and OnTriggerExit set and clear the collider that Update reads.
 */
using UnityEngine;

public class TriggerEnter : MonoBehaviour
{
	public AudioClip Sound;
	
	public float AllowedRadius = 1, MinSpeed = 1;
	
	/// <summary>
	/// Static, so this count is shared by every instance of this component.
	/// </summary>
	public static int FramesInCorrectPosition = 0;
	
	public static float PlayerCarSpeed = 0f;
	
	public static float PlayerCarSpeed2 = 0f;
	
	private float LastDist = 10000; //very far away at start
	
	public string Text = string.Empty;
	
	public float VehicleCentarMassOffset;
	
	public Material RedMaterial;
	public Material GreenMaterial;
	
	public bool RequiresStop = true;
	
	private Collider LastCollider;
	
	private TriggerEnter trig;
	
	public int Step;
	
	public int Function;
	
	public GameObject maingo;
	
	// Use this for initialization
	void Start () {
		maingo = GameObject.Find("_Main");
		
		trig = GetComponent<TriggerEnter>();
		this.renderer.sharedMaterial = trig.RedMaterial;
	}
	
	public int GetBeros()
	{
		return 3;
	}
	
	// Update is called once per frame
	void Update () {
		
		PlayerCarSpeed2 = 500;
		
		if (LastCollider != null)
		{
			// Measured on the XZ plane from a point moved VehicleCentarMassOffset along the
			// vehicle's forward axis, so height is ignored.
			float dist = Vector3.Distance(new Vector3(LastCollider.transform.position.x + VehicleCentarMassOffset * LastCollider.transform.forward.x, 0, LastCollider.transform.position.z + VehicleCentarMassOffset * LastCollider.transform.forward.z), new Vector3(this.transform.position.x, 0, this.transform.position.z));
		
			// This is the rate of change of distance, not full speed: 0.52 to 0.50 over 0.02 s
			// gives 1, which fails the below-1 test. The first frame after entry compares against
			// whatever LastDist holds.
			float speed = Mathf.Abs(LastDist - dist) / Time.deltaTime;
			
			// Absolute yaw difference from 0 to 180 degrees; between 15 and 135 neither the
			// counter nor the material changes.
			float a = Mathf.Abs(Mathf.DeltaAngle(LastCollider.transform.rotation.eulerAngles.y, this.transform.rotation.eulerAngles.y));
		
			if (dist < AllowedRadius && speed < 1)
			{
				if (a < 15)
				{
					FramesInCorrectPosition += 1;
					this.renderer.sharedMaterial = trig.GreenMaterial;
				}
				else if (a > 135 && maingo != null)
				{
					// Facing roughly backwards shows a message rather than failing.
					maingo.GetComponent<MissionControl>().ShowMessage("Turn around");
				}
			}
			else
			{
				this.renderer.sharedMaterial = trig.RedMaterial;
				
				FramesInCorrectPosition = 0;
			}
			
			if (FramesInCorrectPosition >= 5)
			{
				GameObject g = GameObject.Find("_Main");
				MissionControl ctrl = g.GetComponent<MissionControl>();
											
				this.renderer.sharedMaterial = trig.GreenMaterial;
				
				Debug.Log("Arrived at "+LastCollider.tag+" "+LastCollider.name);
				
				// Only a collider named Collider Base or tagged Player reaches OnCheckpoint. The
				// counter is not reset here, so this repeats each frame while the conditions hold.
				if (ctrl.PlayerSpeed < MinSpeed)
				{
					if (LastCollider.name == "Collider Base" || LastCollider.tag == "Player" )
					{
						Debug.Log("GET NEXT CHECKPOINT");
						
						ctrl.OnCheckpoint(Step, Text, Function, RequiresStop);
					}			
				}
				
			}
			
			LastDist = dist;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Collider Base" || other.name == "MainBody" || other.name == "bodyMain")
		{
			LastCollider = other;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.name == "Collider Base" || other.name == "MainBody" || other.name == "bodyMain")
		{
			GameObject g = GameObject.Find("_Main");
			MissionControl ctrl = g.GetComponent<MissionControl>();
			
			this.renderer.sharedMaterial = trig.RedMaterial;
						
			LastCollider = null;
		}
	}
}
