/*
 * Orbits this camera around a target transform and pans and zooms it, using mouse state from
 * InputControls and touch gestures. The TouchScript callbacks store the touch count, the per-event
 * delta and the pinch scale. LateUpdate turns these and the mouse state into yaw, pitch, a zoom
 * offset and a pan of the target. It then places the camera at the clamped distance behind the
 * target. DisableDrag and EnableDrag switch all of this off and on.
 */
using System;
using Boo.Lang.Runtime;
using TouchScript.Gestures;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class ClickAndDragSpin : MonoBehaviour
{
    public ClickAndDragSpin()
    {
        isInteractable = true;
        AllowCameraSpin = true;
        AllowCameraMovement = true;
        MoveY = true;
        MoveX = true;
        AllowCameraZoom = true;
        distance = 10f;
        MinDistance = 2;
        MaxDistance = 10;
        ZoomSpeed = 10;
        xSpeed = 250f;
        ySpeed = 120f;
        xSpeedmove = 20f;
        ySpeedmove = 20f;
        yMinLimit = -20;
        yMaxLimit = 80;
        resetposition = new Vector3(0, 0, 0);
        LookDamping = 6f;
        TouchDelta = Vector2.zero;
        CurrentTouchPos = Vector2.zero;
    }

    public virtual void Start()
    {
        // Seeds yaw and pitch from the camera's current angles so the first frame does not jump.
        // The target's start position becomes the reset point.
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        if (target) resetposition = target.position;
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;
    }

    public virtual void LateUpdate()
    {
        // While disabled, the camera stays exactly where it is, and even the timing fields are not
        // updated.
        if (!isInteractable) return;
        // The camera's own rect is checked first, with the second argument true. The option window
        // rects follow with the last argument true, and only while those windows are open.
        InputControls.CheckMousePos(GetComponent<Camera>().pixelRect, true, false);
        InputControls.CheckTouchPos(CurrentTouchPos, GetComponent<Camera>().pixelRect, true, false);
        if (UserInterface.ViewerOptions)
            InputControls.CheckMousePos(UserInterface.ViewWindowRect, false, true);
        if (UserInterface.ViewerOptions)
            InputControls.CheckTouchPos(CurrentTouchPos, UserInterface.ViewWindowRect, false, true);
        if (UserInterface.SimOptions)
            InputControls.CheckMousePos(UserInterface.SimWindowRect, false, true);
        if (UserInterface.SimOptions)
            InputControls.CheckTouchPos(CurrentTouchPos, UserInterface.SimWindowRect, false, true);
        newDeltaTime = Time.realtimeSinceStartup - PreviousTime;
        PreviousTime = Time.realtimeSinceStartup;
        if (target)
        {
            if (InputControls.ResetCamera) target.position = resetposition;
            if (InputControls.LeftClick && InputControls.MouseOverScreen && AllowCameraSpin)
            {
                // Mouse spin: each unit of MouseMoveX turns the yaw by 250 × 0.02 = 5 degrees.
                x += InputControls.MouseMoveX * xSpeed * 0.02f;
                y -= InputControls.MouseMoveY * ySpeed * 0.02f;
            }
            if (InputControls.TouchOverScreen && NoOfTouches == 1)
            {
                // A one-finger drag spins per pixel of delta: 250 × 0.001 = 0.25 degrees of yaw
                // and 120 × 0.001 = 0.12 degrees of pitch.
                x += TouchDelta.x * xSpeed * 0.001f;
                y -= TouchDelta.y * ySpeed * 0.001f;
            }
            // Middle-click panning is skipped while a pinch is in progress, that is, while
            // ScaleFactor is non-zero.
            if (InputControls.MiddleClick && InputControls.MouseOverScreen && ScaleFactor == 0)
            {
                movex = -InputControls.MouseMoveX * xSpeedmove * 0.04f;
                movey = InputControls.MouseMoveY * ySpeedmove * 0.04f;
            }
            else if (InputControls.TouchOverScreen && NoOfTouches > 1)
            {
                // Two or more touches pan instead of spin, at a tenth of the mouse rate per unit.
                movex = -TouchDelta.x * xSpeedmove * 0.004f;
                movey = TouchDelta.y * ySpeedmove * 0.004f;
            }
            else
            {
                // Pan values are set per frame and not accumulated, so the target stops moving as
                // soon as input stops.
                movex = 0;
                movey = 0;
            }
            if (AllowCameraZoom && InputControls.MouseOverScreen)
                zdist -= InputControls.ScrollWheel * ZoomSpeed;
            // Spreading the fingers gives a positive ScaleFactor and pulls the camera in. The
            // value is applied every frame until OnScaleComplete zeroes it.
            zdist -= ScaleFactor;
            // Keeps distance + zdist between MinDistance and MaxDistance. With distance 10 and
            // MinDistance 2, zdist cannot go below -8, and with MaxDistance 10 it cannot rise
            // above 0.
            if (!(-zdist <= distance - MinDistance)) zdist = -(distance - MinDistance);
            if (!(distance + zdist <= MaxDistance)) zdist = MaxDistance - distance;
            // Limits pitch to yMinLimit through yMaxLimit so the camera cannot tip over the top.
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            var rotation = Quaternion.Euler(y, x, 0.0f);
            // The camera sits distance + zdist back from the target along the rotated -Z axis, so
            // it faces the target.
            var position = rotation * new Vector3(0.0f, 0.0f, -(distance + zdist)) + target.position;
            transform.position = position;
            transform.rotation = rotation;
            // Pan speed grows with zoom. At an effective distance of 10 the factor is 20 / 100 =
            // 0.2.
            var ZDistValue = (distance + zdist) * 2;
            if (AllowCameraMovement)
            {
                // Translate moves the target in its own local space by default.
                if (MoveY) target.Translate(Vector3.up * -movey * (ZDistValue / 100));
                // The sideways direction is the vector from the camera to RightObject, not
                // normalised, so its length also scales the pan.
                if (MoveX)
                    target.Translate((RightObject.position - transform.position) * movex * (ZDistValue / 100));
            }
        }
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps the angle once into -360 to 360 and then clamps it. For example, 370 becomes 10,
        // and -400 becomes -40, which the default limits clamp to -20.
        if (!(angle >= -360)) angle += 360;
        if (!(angle <= 360)) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void OnPan(Gesture sender)
    {
        // The touch count decides between spin (one touch) and pan (more than one) in LateUpdate.
        // The delta is the movement since the gesture's previous event.
        NoOfTouches = sender.ActiveTouches.Count;
        TouchDelta = sender.ScreenPosition - sender.PreviousScreenPosition;
        CurrentTouchPos = sender.ScreenPosition;
    }

    public virtual void OnPanComplete(Gesture sender)
    {
        TouchDelta = Vector2.zero;
        // (-1000, -1000) puts the stored touch point off screen once the gesture ends.
        CurrentTouchPos = new Vector2(-1000, -1000);
    }

    public virtual void OnScale(Gesture sender)
    {
        // LocalDeltaScale is read by name at run time. For example, 1.05 gives (1.05 - 1) × 10 =
        // 0.5.
        ScaleFactor = ((float)UnityRuntimeServices.GetProperty(sender, "LocalDeltaScale") - 1) * 10;
    }

    public virtual void OnScaleComplete(Gesture sender)
    {
        ScaleFactor = 0;
    }

    public virtual void DisableDrag()
    {
        isInteractable = false;
    }

    public virtual void EnableDrag()
    {
        isInteractable = true;
    }

    public virtual void Main()
    {
    }

    public InputControls InputControls;
    public bool isInteractable;
    public bool AllowCameraSpin;
    public bool AllowCameraMovement;
    public bool MoveY;
    public bool MoveX;
    public bool AllowCameraZoom;
    public Transform target;
    public float distance;
    public int MinDistance;
    public int MaxDistance;
    public int ZoomSpeed;
    public float xSpeed;
    public float ySpeed;
    public float xSpeedmove;
    public float ySpeedmove;
    public int yMinLimit;
    public int yMaxLimit;
    /// <summary>
    /// Yaw in degrees, accumulated without wrapping.
    /// </summary>
    public float x;
    /// <summary>
    /// Pitch in degrees, clamped every frame.
    /// </summary>
    public float y;
    private float movex;
    private float movey;
    /// <summary>
    /// Zoom offset added to distance. CameraResetAdjust sets it back to 0.
    /// </summary>
    public float zdist;
    private Vector3 resetposition;
    private float newDeltaTime;
    private float PreviousTime;
    public float LookDamping;
    public UserInterface UserInterface;
    public Vector2 TouchDelta;
    public Vector2 CurrentTouchPos;
    public int NoOfTouches;
    /// <summary>
    /// Pinch amount, held from the last OnScale until OnScaleComplete.
    /// </summary>
    public float ScaleFactor;
    public Transform RightObject;
}
