/*
 * Rotates this object from touch drags reported through TouchScript gesture events. OnPan stores
 * the latest screen-space movement and touch count, and OnPanComplete zeroes the movement.
 * LateUpdate then adds the stored movement once to yaw and pitch angles and applies them every frame.
 * Only the pitch is clamped to limits.
 */
using UnityEngine;
using TouchScript;

[System.Serializable]
public class SpinObjectWithDrag : MonoBehaviour 
{
	//Code taken from here http://answers.unity3d.com/questions/490599/change-camera-rotation-with-mouse-drag.html
    
    //Internal vars for rotation
    public float x = 0.0f;
    /// <summary>
    /// Together with x, this holds the accumulated yaw (x) and pitch (y) in degrees, seeded from
    /// the starting rotation in Start.
    /// </summary>
    public float y = 0.0f;

    //These values are too high to use for targetting on mobile devices, so drop them down, must be floats
    public float xSpeed = 250.0f;
    /// <summary>
    /// These multiply the pixel delta into degrees per frame. With xSpeed 250, a 2-pixel horizontal
    /// move in one frame adds 500 degrees of yaw.
    /// </summary>
    public float ySpeed = 120.0f;
    public float xSpeedmove = 20.0f;
    public float ySpeedmove = 20.0f;

    //limits
    //The Y Limits we need to use, represented as degrees
    public int yMinLimit = -20;
    /// <summary>
    /// The pitch range in degrees that ClampAngle enforces every frame.
    /// </summary>
    public int yMaxLimit = 80;
	
	//Mobile Controls:
	public Vector2 TouchDelta = Vector2.zero;
	public Vector2 CurrentTouchPos = Vector2.zero;

	public int NoOfTouches = 0;
	
    void Start () 
	{   //done when the program starts
        // Euler y becomes the yaw x and euler x becomes the pitch y, so the first LateUpdate
        // starts from the current orientation.
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
		
        // Freezing physics rotation stops a Rigidbody from turning the object against the rotation
        // set directly in LateUpdate.
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;//removed the rigidbody has the rotate around fliping hte camera wehn the target >=360
        }
    }
	
	void LateUpdate() 
	{
		// Each delta from OnPan is added once and then zeroed, so a finger held still adds
		// nothing until OnPan reports a new movement.
		if(NoOfTouches >= 1)
		{
			x += TouchDelta.x * xSpeed; 
			y += TouchDelta.y * ySpeed;
			TouchDelta = Vector2.zero;
		}
        //clamp the y angle within the bounds we specified earlier
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        // Pitch is applied on the X axis and yaw on the Y axis, with no roll.
        var rotation = Quaternion.Euler(y, x, 0);
		
		transform.rotation = rotation;
	}
	
    /// <summary>
    /// Shifts the angle by 360 at most once toward the range -360 to 360, then clamps it. For
    /// example, 370 becomes 10 and stays inside -20 to 80, while 100 is clamped to 80.
    /// </summary>
    static public float ClampAngle (float angle, float min, float max) 
	{
        if (angle < -360) //clamp angle to a degree range we understand
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp (angle, min, max); //and then clmap to a normalized value
    }
	
	public virtual void OnPan (TouchScript.Gestures.Gesture sender)
	{
		NoOfTouches = sender.ActiveTouches.Count;
		// The movement since the gesture's previous update, in screen pixels.
		TouchDelta = sender.ScreenPosition - sender.PreviousScreenPosition;
		CurrentTouchPos = sender.ScreenPosition;
	}
	
	public virtual void OnPanComplete (TouchScript.Gestures.Gesture sender)
	{
        TouchDelta = Vector2.zero;
		CurrentTouchPos = new Vector2(-1000,-1000);
	}
}
