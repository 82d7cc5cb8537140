/*
 * Moves this object from its position towards a target over time while easing the camera
 * controller's zdist to DestZDist; this runs while ZoomNow is set and clears the flag when done.
 */
using UnityEngine;

[System.Serializable]
public class ZoomTo: MonoBehaviour {

	public GameObject ThisCamera;

	public UserInterface UserInterface;

	public Transform target;

	public Transform resetTarget;

	public float smoothSpeed = 1.0f;

	private Vector3 StartPos = Vector3.zero;

	private Transform PreviousTarget;

	private float newDeltaTime;
	
	private float PreviousTime;

	public float t;

	private float StartZDist;

	public float DestZDist;

	public bool ZoomNow;

	public bool Reset = true;

	public float ZoomIn;	

	public bool HardReset;
	
	// Use this for initialization
	public virtual void Start () {

		ClickAndDragSpin controller = (ClickAndDragSpin)ThisCamera.GetComponent(typeof(ClickAndDragSpin));

		StartPos = transform.position;

		ZoomIn = -(controller.distance - controller.MinDistance);

	}

	
	// Update is called once per frame
	public virtual void Update () {

		// Real time since the previous frame, so the move keeps its pace whatever Time.timeScale
		// is.
		newDeltaTime = Time.realtimeSinceStartup - PreviousTime;
		PreviousTime = Time.realtimeSinceStartup;

    	if (ZoomNow)
		{

			ClickAndDragSpin controller = (ClickAndDragSpin)ThisCamera.GetComponent(typeof(ClickAndDragSpin));

			if (Reset){
				StartPos = transform.position;
				t = 0;
				StartZDist = controller.zdist;
				Reset = false;
			}

			// A hard reset jumps straight to resetTarget and sets t to 1, so the increment below
			// pushes t past 1 and the zoom ends in this same frame.
			if (HardReset){

				target = resetTarget;

				StartPos = target.position;

				t = 1;

				StartZDist = DestZDist;

				transform.position = resetTarget.position;

				controller.zdist = 0;
 	
				HardReset = false;
			}

			// With smoothSpeed 1 the move lasts about one second; position changes linearly while
			// zdist eases in and out.
			t = t + smoothSpeed * newDeltaTime;

			if (t <= 1)
			{

				transform.position = Vector3.Lerp(StartPos, target.position, t);

				controller.zdist = Mathf.SmoothStep(StartZDist, DestZDist, t);

			}

			else{
							ZoomNow = false;
						t = 0;
						Reset = true;
						
					}

			PreviousTarget = target;

		}

	}

	public virtual void Main () {}
}
