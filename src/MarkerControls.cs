/*
 * Keeps a water trail marker in step with the user interface: each rise in the restart counter
 * clears the trail and moves the marker back to the origin, and the trail renderer follows the
 * ViewWT flag.
 */
using UnityEngine;

[System.Serializable]
public class MarkerControls : MonoBehaviour {
	
	public UserInterface UserInterface;
	
	private int CurrentRestarted;
	
	public float TrailWidth = .2f;
	
	public GameObject TrailObject;
	
	private float ResetTime = 0f;
	private float ResetAfter = 2f;
	
	public virtual void Awake () {
		(TrailObject.GetComponent(typeof(WaterTrail)) as WaterTrail).time = float.PositiveInfinity; //Water trail will never die until restarted
		ResetTime = 0;
		// Starting from the current count means only restarts after Awake cause a reset.
		CurrentRestarted = UserInterface.HasRestarted;
	}
	
	public virtual void LateUpdate () {
		// The stored count is updated at the end, so each increase triggers one reset.
		if(UserInterface.HasRestarted > CurrentRestarted)
		{
			(TrailObject.GetComponent(typeof(WaterTrail)) as WaterTrail).CreateTrail = false;
			(TrailObject.GetComponent(typeof(WaterTrail)) as WaterTrail).timer = 0;
			(TrailObject.GetComponent(typeof(WaterTrail)) as WaterTrail).FinishedTrail = false;
			
			(TrailObject.GetComponent(typeof(WaterTrail)) as WaterTrail).TankHeight = UserInterface.TankSize.y;
			
			transform.position = Vector3.zero; //Start at 0,0,0
			CurrentRestarted = UserInterface.HasRestarted;
		}

		// This runs every frame, not just on restart.
		if(UserInterface.ViewWT)
			TrailObject.GetComponent<Renderer>().enabled = true;
		else
			TrailObject.GetComponent<Renderer>().enabled = false;
	}
}
