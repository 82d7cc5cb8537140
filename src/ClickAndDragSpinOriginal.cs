/*
 * Orbits, pans and zooms this camera around a target using Unity's Input directly, with no touch
 * handling. DragMouseButton (0 by default, the left button) spins the view. MoveMouseButton (2,
 * the middle button) pans along the target's local axes. The scroll wheel zooms, and R returns the
 * target to its start. MouseOverScreen gates all mouse input, and CheckMousePos can update it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class ClickAndDragSpinOriginal : MonoBehaviour
{
    public ClickAndDragSpinOriginal()
    {
        MoveMouseButton = 2;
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
        MouseOverScreen = true;
    }

    public virtual void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        if (target) resetposition = target.position;
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;
    }

    public virtual void LateUpdate()
    {
        newDeltaTime = Time.realtimeSinceStartup - PreviousTime;
        PreviousTime = Time.realtimeSinceStartup;
        if (target)
        {
            // Resetting the target also recentres the orbit, because the camera is placed relative
            // to the target below.
            if (Input.GetKeyDown("r")) target.position = resetposition;
            if (Input.GetMouseButton(DragMouseButton) && MouseOverScreen)
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            }
            if (Input.GetMouseButton(MoveMouseButton) && MouseOverScreen)
            {
                // Pan moves a fixed 20 × 0.04 = 0.8 units per unit of mouse axis, whatever the
                // zoom distance.
                movex = Input.GetAxis("Mouse X") * xSpeedmove * 0.04f;
                movey = Input.GetAxis("Mouse Y") * ySpeedmove * 0.04f;
            }
            else
            {
                movex = 0;
                movey = 0;
            }
            if (AllowCameraZoom && MouseOverScreen) zdist -= Input.GetAxis("Mouse ScrollWheel") * ZoomSpeed;
            // Holds distance + zdist within MinDistance to MaxDistance. The max check runs last,
            // so it wins if the limits cross.
            if (!(-zdist <= distance - MinDistance)) zdist = -(distance - MinDistance);
            if (!(distance + zdist <= MaxDistance)) zdist = MaxDistance - distance;
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            var rotation = Quaternion.Euler(y, x, 0.0f);
            var position = rotation * new Vector3(0.0f, 0.0f, -(distance + zdist)) + target.position;
            transform.position = position;
            transform.rotation = rotation;
            if (AllowCameraMovement)
            {
                // Both moves use the target's local axes, because Translate defaults to self
                // space.
                if (MoveY) target.Translate(Vector3.up * -movey);
                if (MoveX) target.Translate(Vector3.right * movex);
            }
        }
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // For example, 370 wraps to 10, while -400 wraps to -40 and is then clamped to yMinLimit.
        if (!(angle >= -360)) angle += 360;
        if (!(angle <= 360)) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Updates MouseOverScreen from a screen rect. With TargetWindow true, the flag becomes whether
    /// the pointer is inside the rect. With TargetWindow false, being inside only clears the flag,
    /// so the target rect must be checked before any overlaying windows in the same frame.
    /// </summary>
    public virtual void CheckMousePos(Rect CheckRect, bool TargetWindow, bool FlipY)
    {
        var mousePos = Vector2.zero;
        // FlipY measures y from the top of the screen, as GUI rects do, because
        // Input.mousePosition counts y from the bottom.
        if (FlipY) mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        else mousePos = Input.mousePosition;
        if (TargetWindow)
            if (CheckRect.Contains(mousePos)) MouseOverScreen = true;
            else MouseOverScreen = false;
        else if (CheckRect.Contains(mousePos)) MouseOverScreen = false;
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// 0 by default, which is the left mouse button.
    /// </summary>
    public int DragMouseButton;
    public int MoveMouseButton;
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
    public float x;
    public float y;
    private float movex;
    private float movey;
    public float zdist;
    private Vector3 resetposition;
    private float newDeltaTime;
    private float PreviousTime;
    public float LookDamping;
    public UserInterface UserInterface;
    public bool MouseOverScreen;
}
