/*
 * Sets an orthographic camera's size from scroll-wheel and pinch input, and pans the camera from
 * middle-mouse drags or touch drags. The gesture handlers only store values (touch delta, touch
 * position, scale factor), and Update reads them every frame, so each stored value keeps acting
 * until its completion handler clears it. Update first passes the camera and option-window rects
 * to InputControls, then reads its scroll, reset, click and pointer-over values.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript;

[System.Serializable]
public class OrthographicZoom : MonoBehaviour
{
    public InputControls InputControls;
    public UserInterface UserInterface;

    public float ZoomSpeed = 1f;
    public float zoom = 30;
    public float MinZoom;
    public int MaxZoom = 100;

    public bool AllowPan = true;
    public int PanMouseButton = 2;
    public float x;
    public float y;
    private float movex;
    private float movey;
    public float moveSpeed = 20;

    public Transform Right;
    public Transform Up;

    public Vector3 ResetPos = Vector3.zero;
    public bool Reset;

    public Vector2 TouchDelta = Vector2.zero;
    public Vector2 CurrentTouchPos = Vector2.zero;
    public int NoOfTouches;
    public float ScaleFactor;

    public virtual void Start()
    {
        // Captures the starting camera position as the reset target.
        ResetPos = transform.position;
    }

    public virtual void Update()
    {
        InputControls.CheckMousePos(GetComponent<Camera>().pixelRect, true, false);

        InputControls.CheckTouchPos(CurrentTouchPos, GetComponent<Camera>().pixelRect, true, false);

        //Two ifs to allow outside pixelrect..
        if (UserInterface.ViewerOptions)
        {
            InputControls.CheckMousePos(UserInterface.ViewWindowRect, false, true);
        }

        if (UserInterface.ViewerOptions)
        {
            InputControls.CheckTouchPos(CurrentTouchPos, UserInterface.ViewWindowRect, false, true);
        }

        if (UserInterface.SimOptions)
        {
            InputControls.CheckMousePos(UserInterface.SimWindowRect, false, true);
        }

        if (UserInterface.SimOptions)
        {
            InputControls.CheckTouchPos(CurrentTouchPos, UserInterface.SimWindowRect, false, true);
        }

        //ScrollWheel && Multitouch
        zoom -= InputControls.ScrollWheel * ZoomSpeed;
        // Pinching out gives a LocalDeltaScale above 1 and so lowers zoom. For example, 1.02 gives
        // a ScaleFactor of 0.2, which at ZoomSpeed 1 removes 0.02 every frame until
        // OnScaleComplete runs.
        zoom -= ScaleFactor * 0.1f * ZoomSpeed;

        // Clamping after both inputs are applied stops a fast scroll exactly at the limit.
        if(zoom > MaxZoom)
        {
            zoom = MaxZoom;
        }

        if (zoom < MinZoom)
        {
            zoom = MinZoom;
        }

        if (InputControls.ResetCamera || Reset == true)
        {
            transform.position = ResetPos;
            // Reset is a one-shot flag and is cleared here; the InputControls flag is not.
            Reset = false;
        }

        GetComponent<Camera>().orthographicSize = zoom;

        if (AllowPan)
        {
            // Cleared each frame so the camera stops when no drag is active.
            movex = 0;
            movey = 0;

            if (InputControls.MiddleClick && InputControls.MouseOverScreen)
            {
                movex = InputControls.MouseMoveX * moveSpeed * 0.04f;
                movey = InputControls.MouseMoveY * moveSpeed * 0.04f;
            }

            // Checked after the mouse, so a touch drag overrides a middle-click drag in the same
            // frame.
            if (InputControls.TouchOverScreen)
            {
                movex = TouchDelta.x * moveSpeed * 0.001f;
                movey = TouchDelta.y * moveSpeed * 0.001f;
            }

            Vector3 fwd = transform.position - Up.position;
            Vector3 side = transform.position - Right.position;

            // Translate takes these vectors in local space. Scaling by zoom/10 means a pan at zoom
            // 30 moves three times as far as at zoom 10.
            transform.Translate(fwd.normalized * movey * (zoom / 10));
            transform.Translate(side.normalized * movex * (zoom / 10));
        }
    }

    public virtual void OnPan(Gesture sender)
    {
        NoOfTouches = sender.ActiveTouches.Count;
        TouchDelta = sender.ScreenPosition - sender.PreviousScreenPosition;
        CurrentTouchPos = sender.ScreenPosition;  
    }

    public virtual void OnPanComplete(Gesture sender)
    {
        TouchDelta = Vector2.zero;
        // Parks the touch position off screen until the next pan.
        CurrentTouchPos = new Vector2(-1000, -1000);
    }

    public virtual void OnScale(Gesture sender)
    {
        // A LocalDeltaScale of 1 means no change and yields 0.
        ScaleFactor = ((float)sender.GetType().GetProperty("LocalDeltaScale").GetValue(sender, null) - 1) * 10;
    }

    public virtual void OnScaleComplete(Gesture sender)
    {
        ScaleFactor = 0;
    }
}
