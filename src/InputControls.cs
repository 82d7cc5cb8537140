/*
 * Polls mouse buttons, scroll, movement axes and the r key every frame into public fields.
 * onPanStateChanged stores the pan gesture's local delta. The Check methods set the over-screen
 * flags from rectangle tests.
 */
using UnityEngine;

[System.Serializable]
public class InputControls : MonoBehaviour {
	public bool LeftClick;
	public bool RightClick;
	public bool MiddleClick;
	public float ScrollWheel;
	public float MouseMoveX;
	public float MouseMoveY;
	public bool MouseOverScreen;
	public bool TouchOverScreen;
	public bool ResetCamera;
	
	public Vector2 TouchDelta  = Vector2.zero;
	public GameObject[] TouchPrefab;
	
	private Vector2 TouchPos1Start  = Vector2.zero;
	private Vector2 TouchPos1Now  = Vector2.zero;
	
	
	public virtual void Start()
	{

	}
	
	public virtual void Update()
	{
		LeftClick = Input.GetMouseButton(0);
		MiddleClick = Input.GetMouseButton(2);
		ScrollWheel = Input.GetAxis("Mouse ScrollWheel");
		MouseMoveX = Input.GetAxis("Mouse X");
		MouseMoveY = Input.GetAxis("Mouse Y");
		// True only on the frame the key goes down.
		ResetCamera = Input.GetKeyDown("r");
	}
	
	public virtual void onPanStateChanged(TouchScript.Gestures.Gesture sender)
	{
		// Reads LocalDeltaPosition by name at run time and unboxes the result to Vector2.
		TouchDelta = (Vector2)UnityScript.Lang.UnityRuntimeServices.GetProperty(sender, "LocalDeltaPosition");		
	}
	
	/// <summary>
	/// FlipY turns the bottom-left mouse origin into GUI top-left, so at height 1080 a y of 1000
	/// becomes 80. A target rect sets the flag, while a non-target rect can only clear it, so
	/// target checks must run before exclusions.
	/// </summary>
	public virtual void CheckMousePos(Rect CheckRect, bool TargetWindow, bool FlipY)
	{	
		Vector2 TempTouchPos = Vector2.zero;	
		
		if(FlipY)
			TempTouchPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		else
			TempTouchPos = Input.mousePosition;
		
		if(TargetWindow)
		{
			if(CheckRect.Contains(TempTouchPos))
				MouseOverScreen = true;
			else
				MouseOverScreen = false;
		}
		else
		{
			if(CheckRect.Contains(TempTouchPos))
				MouseOverScreen = false;
		}	
	}
	
	/// <summary>
	/// Same rules as CheckMousePos, applied to a given touch position and TouchOverScreen.
	/// </summary>
	public virtual void CheckTouchPos(Vector2 TouchPos, Rect CheckRect, bool TargetWindow, bool FlipY)
	{	
		Vector2 TempTouchPos = Vector2.zero;
		
		if(FlipY)
			TempTouchPos = new Vector2(TouchPos.x, Screen.height - TouchPos.y);
		else
			TempTouchPos = TouchPos;
		
		if(TargetWindow)
		{
			if(CheckRect.Contains(TempTouchPos))
				TouchOverScreen = true;
			else
				TouchOverScreen = false;
		}
		else
		{	
			if(CheckRect.Contains(TempTouchPos))
					TouchOverScreen = false;
		}
		
	}
}
