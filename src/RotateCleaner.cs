/*
 * Spins a cleaning head about its local y axis and its nozzle block at a geared rate each physics
 * step. It counts head turns until the configured cycle count is reached, then flags every listed
 * trail finished and returns both parts to zero. Speed comes from the product settings, or for two
 * product names from a linear function of the confirmed water pressure. A rise in the interface's
 * restart counter resets angles and counts, and one product name skips the method entirely.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateCleaner : MonoBehaviour
{
    public UserInterface UserInterface;
    /// <summary>
    /// Last restart count seen. It is set in Awake, so only later increases trigger a reset.
    /// </summary>
    private int CurrentRestarted;
    public ProductSettings ProductSettings;
    public Transform Nozzles;
    public bool SecondNozzleSystem;
    public Transform SecondNozzle;
    public bool ReverseSecondNozzle = true;
    public Transform Head;
    public float SpinSpeed = 120;
    public float HToNRatio = 0.977778f;
    float Pressure;
    float SpeedAdjustment;
    float FlowRate;
    float NewTime;
    public int NumberOfRotations;
    public int CompleteCycle = 45;
    public bool CycleComplete;
    /// <summary>
    /// Head angle counting down from 360. Each drop below 0 wraps by 360 and counts one turn.
    /// </summary>
    float NewRotation = 360;
    float NozzleRotation = 360;
    float RPM;
    public float PressureAdjustment=1;
    public WaterTrail[] Trails;
    public bool AlternateAxis;

    /// <summary>
    /// Overwrites the inspector values for cycle length, gear ratio and spin speed with the
    /// product's values, so ProductSettings and UserInterface must be assigned before Awake runs.
    /// </summary>
    public virtual void Awake()
    {
        CurrentRestarted = this.UserInterface.HasRestarted;

        CompleteCycle = this.ProductSettings.CompleteCycle;
        HToNRatio = this.ProductSettings.HToNRatio;
        SpinSpeed = this.ProductSettings.SpinSpeed;
    }

    public virtual void FixedUpdate()
    {
        if (this.ProductSettings.ProductName == "DALRAVEX RT") return;

        if (this.UserInterface.HasRestarted > CurrentRestarted)
        {
            Vector3 TempRot = Head.localEulerAngles;
            TempRot.y = 0;
            Head.localEulerAngles = TempRot;

            Vector3 TempRotHead = Nozzles.localEulerAngles;
            TempRotHead.y = 0;
            Nozzles.localEulerAngles = TempRotHead;

            NumberOfRotations = 0;
            NewRotation = 360;
            NozzleRotation = 360;
            CurrentRestarted = this.UserInterface.HasRestarted;
            CycleComplete = false;
        }

        Pressure =  this.UserInterface.WaterPressureConfirmed;

        var speed = 0f;

        if (this.ProductSettings.ProductName == "DALRAVEX JM 800")
        {
            // Example: pressure 10 gives 1.875*10-4.375 = 14.375 RPM, so SpinSpeed = 14.375/60*360
            // = 86.25 degrees per second. Below a pressure of about 2.33 the RPM is negative, the
            // head angle rises instead of falling, and no turns are counted.
            RPM = 1.875f * Pressure - 4.375f;
            SpinSpeed = (RPM/60)*360;
        }

        if (this.ProductSettings.ProductName == "DALRAVEX JM 100")
        {
            // Example: pressure 10 gives 0.8824*10+2.3529 = 11.18 RPM, about 67.1 degrees per
            // second. Other products keep the SpinSpeed set in Awake.
            RPM = 0.8824f * Pressure + 2.3529f;
            SpinSpeed = (RPM / 60) * 360;
        }

        // NumberOfRotations rises only when NewRotation wraps, so the cycle lasts CompleteCycle
        // full head turns after a reset.
        if (NumberOfRotations < CompleteCycle)
        {
            speed = SpinSpeed;

            NewRotation -= speed*Time.deltaTime;
            if (NewRotation < 0)
            {
                NewRotation += 360;
                NumberOfRotations += 1;
            }


            Vector3 TempRot = Head.localEulerAngles;
            TempRot.y = NewRotation;
            Head.localEulerAngles = TempRot;

            /////////////////////
            speed = speed*HToNRatio;
                
            // The nozzles count up while the head counts down, at SpinSpeed times HToNRatio. For
            // 86.25 degrees per second and a ratio of 0.977778 that is about 84.33, wrapping above
            // 360.
            NozzleRotation += speed*Time.deltaTime;
            if (NozzleRotation > 360) NozzleRotation -= 360;
            // With AlternateAxis the nozzles turn about local x with their y and z angles pinned to
            // 0; otherwise they turn about y. The angles are written whole, not read back, since a
            // read-back past 90 degrees about x comes back as the same turn with y and z at 180.
            if (AlternateAxis)
            {
                Vector3 TempNozzleRot = Vector3.zero;
                TempNozzleRot.x = NozzleRotation;
                Nozzles.localEulerAngles = TempNozzleRot;

                /////

                Vector3 TempNozzleRot2 = TempNozzleRot;
                TempNozzleRot2.y = 0;
                Nozzles.localEulerAngles = TempNozzleRot2;

                // A second nozzle set follows the same angle, negated when ReverseSecondNozzle is
                // set so that it turns the other way.
                if (SecondNozzleSystem)
                    if (ReverseSecondNozzle)
                    {
                        Vector3 TempNozzleRotSecond = Vector3.zero;
                        TempNozzleRotSecond.x = -NozzleRotation;
                        SecondNozzle.localEulerAngles = TempNozzleRotSecond;
                    }
                    else
                    {
                        Vector3 TempNozzleRotSecond = Vector3.zero;
                        TempNozzleRotSecond.x = NozzleRotation;
                        SecondNozzle.localEulerAngles = TempNozzleRotSecond;
                    }
            }
            else
            {
                Vector3 TempNozzleRot = Nozzles.localEulerAngles;
                TempNozzleRot.y = NozzleRotation;
                Nozzles.localEulerAngles = TempNozzleRot;

                ///

                if (SecondNozzleSystem)
                    if (ReverseSecondNozzle)
                    {
                        Vector3 TempNozzleRotSecond = SecondNozzle.localEulerAngles;
                        TempNozzleRotSecond.y = -NozzleRotation;
                        SecondNozzle.localEulerAngles = TempNozzleRotSecond;
                    }
                    else
                    {
                        Vector3 TempNozzleRotSecond = SecondNozzle.localEulerAngles;
                        TempNozzleRotSecond.y = NozzleRotation;
                        SecondNozzle.localEulerAngles = TempNozzleRotSecond;
                    }

            }
            //////////////////////NOZZLE ROTATION END
        }
        else
        {
            // Runs every step after the cycle ends, holding the y angles of the head and nozzles
            // at 0 until a restart.
            CycleComplete = true;
            for (var i = 0; i < Trails.Length; i++)
            {
                Trails[i].FinishedTrail = true;
            }
            
            Vector3 TempNozzleRot = Nozzles.localEulerAngles;
            TempNozzleRot.y = 0;
            Nozzles.localEulerAngles = TempNozzleRot;

            Vector3 TempRotHead = Head.localEulerAngles;
            TempRotHead.y = 0;
            Head.localEulerAngles = TempRotHead;
        }
    }
}
