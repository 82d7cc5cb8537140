/*
 * On each restart, sets the orthographic zoom from the larger tank dimension and flags the zoom
 * component to reset.
 */
using UnityEngine;

[System.Serializable]
public class OrthographicCameraResetAdjust : MonoBehaviour {
	
	public UserInterface UserInterface; //User Interface Object
	
	private int CurrentRestarted;
	
	public float AdjustmentRatio = 5f;
	
	public virtual void Update () {
		if(UserInterface.HasRestarted > CurrentRestarted)
		{
			// Example: a tank 4 wide and 2 high with ratio 5 gives zoom 4*5+2 = 22.
			if(UserInterface.TankSize.y > UserInterface.TankSize.x)
				(GetComponent("OrthographicZoom") as OrthographicZoom).zoom = (UserInterface.TankSize.y * AdjustmentRatio) + 2;
			else
				(GetComponent("OrthographicZoom") as OrthographicZoom).zoom = (UserInterface.TankSize.x * AdjustmentRatio) + 2;
			
			(GetComponent("OrthographicZoom") as OrthographicZoom).Reset = true;
			
			CurrentRestarted = UserInterface.HasRestarted;
		}
	}
}
