/*
 * Builds a fan-shaped spray trail for a retracting head. Each physics step it sweeps a sample
 * point between two end transforms, casts a ray from each sample and appends the hit points to the
 * WaterTrailFan section list on the Trail object. It reads accumulated spin from a
 * SpinRetractorHeads component, stops sampling once that spin passes a limit, and marks the trail
 * finished a few steps later. While a parent animation plays, nothing is sampled and the counters
 * reset; a change in the interface's restart counter clears the completion state in LateUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(MeshFilter))]
public class RetractorSpray : MonoBehaviour
{
    public Transform FanPos;
    public Transform FanFwd;
    public Transform FanStart;
    public Transform FanEnd;
    public GameObject ParentAnimation;
    public GameObject Trail;
    RaycastHit hit;
    RaycastHit hitTwo;
    List<Vector3> sections = new List<Vector3>();
    List<Vector3> meshVertices = new List<Vector3>();
    List<Vector2> meshUV = new List<Vector2>();
    List<int> meshTriangles = new List<int>();
    public UserInterface UserInterface;
    public int HasRestarted;
    public GameObject TankCurved;
    public GameObject TankPointed;
    public GameObject TankSquare;
    private GameObject Tank;
    /// <summary>
    /// Object struck by the previous sample. It persists across steps and is left unchanged when a
    /// ray misses, so trail breaks compare against the last real hit.
    /// </summary>
    private GameObject PreviousHit;
    public float CreateTrailFor = 5;
    public float Timer;
    public bool RotationComplete;
    public SpinRetractorHeads ParentRotation;
    public Transform HitObject;
    public Transform HitObjectRight;
    /// <summary>
    /// Counts consecutive fixed steps past the spin limit. The trail is flagged finished only once
    /// this exceeds 2, which is on the fourth such step.
    /// </summary>
    private int FinishedFrame;
    private int LoopNo;
    public float ThrowDistance = 30;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        Timer += Time.deltaTime;
        if (ParentAnimation != null && ParentAnimation.GetComponent<Animation>().isPlaying)
        {
            Timer = 0;
            FinishedFrame = 0;
            return;
        }

        if (ParentRotation.TotalSpin > 1440)
        {
            RotationComplete = true;
            if (FinishedFrame > 2) ((WaterTrailFan)Trail.GetComponent(typeof(WaterTrailFan))).FinishedTrail = true;
            FinishedFrame++;
        }
        else
        {
            RotationComplete = false;
            FinishedFrame = 0;
            ((WaterTrailFan)Trail.GetComponent(typeof(WaterTrailFan))).FinishedTrail = false;
        }


        if (RotationComplete) return;

        if (this.UserInterface.TankShapeConfirmed == "Curved")
        {
            Tank = TankCurved;
        }

        if (this.UserInterface.TankShapeConfirmed == "Pointed")
        {
            Tank = TankPointed;
        }

        if (this.UserInterface.TankShapeConfirmed == "Square")
        {
            Tank = TankSquare;
        }

        var newRotation = new Quaternion();
        var newPosition = Vector3.zero;
        WaterTrailFanSection newsection = null;
        float i;
        // Steps of 0.03 give 34 samples per sweep (0 to 0.99), moving FanPos from FanEnd toward
        // FanStart.
        for (i = 0; i <= 1; i += 0.03f)
        {
            newsection = new WaterTrailFanSection();

            newRotation = Quaternion.Lerp(FanEnd.rotation, FanStart.rotation, i);
            newPosition = Vector3.Lerp(FanEnd.position, FanStart.position, i);
            FanPos.rotation = newRotation;
            FanPos.position = newPosition;

            Vector3 FanDir = FanPos.position - FanFwd.position;
            FanDir.Normalize();

            ///////////////////////RAYCAST START
            if (Physics.Raycast(FanPos.position, -FanDir, out hit, ThrowDistance))
            {
                if (hit.collider.gameObject == PreviousHit && hit.collider.gameObject == Tank)
                    newsection.breakTrailPoint = false;

                // Together with the line above, the trail stays joined only when this hit and the
                // previous one are both the current tank. Any other object, or a change of object,
                // starts a break.
                if (PreviousHit != Tank || hit.collider.gameObject != PreviousHit) newsection.breakTrailPoint = true;


                // Pulls the trail point 0.2 units back from the surface toward the nozzle.
                HitObject.position = hit.point + FanDir * 0.2f;
                HitObject.rotation = FanPos.rotation;

                newsection.point = HitObject.position;
                newsection.upDir = HitObjectRight.position;

                Debug.DrawLine(FanPos.position, HitObject.position, Color.red);

                PreviousHit = hit.collider.gameObject;
            }
            else
            {
                if (LoopNo > 0) newsection.breakTrailPoint = true;
                else newsection.breakTrailPoint = false;

                // On a miss, the point is placed 30 units out along the ray and faces further
                // along it. Only the first sample of a sweep joins to it.
                HitObject.position = FanPos.position - FanDir*30;
                HitObject.LookAt(FanPos.position - FanDir*29);

                newsection.point = HitObject.position;
                newsection.upDir = HitObjectRight.position;

                Debug.DrawLine(FanPos.position, HitObject.position, Color.red);
            }

            ///////////////////////RAYCAST END

            LoopNo++;

            newsection.time = Time.time;
            if (!RotationComplete) ((WaterTrailFan)Trail.GetComponent(typeof(WaterTrailFan))).sections.Add(newsection);
        }

        LoopNo = 0;
        // newsection is the last sample and was already added in the loop. Because it is one
        // object, setting the flag here also changes that earlier entry, and both copies end this
        // sweep's strip.
        newsection.breakTrailPoint = true;
        ((WaterTrailFan)Trail.GetComponent(typeof(WaterTrailFan))).sections.Add(newsection);
    }

    public virtual void LateUpdate()
    {
        if (this.UserInterface.HasRestarted != HasRestarted)
        {
            RotationComplete = false;
            Timer = 0;
            FinishedFrame = 0;
            HasRestarted = this.UserInterface.HasRestarted;
        }
    }
}
