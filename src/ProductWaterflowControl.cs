/*
 * Adds each frame's water use to a running total held on the user interface. A frame's use is the
 * selected product's flow rate multiplied by the cycle time that passed since the last frame,
 * divided by 3600. For most products the flow rate is a curve in the confirmed pressure. A
 * retractor uses a fixed rate of 3.4 and ignores pressure. When the user interface's restart count
 * rises, the cycle baseline resets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProductWaterflowControl : MonoBehaviour
{
    public ProductWaterflowControl()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Runs once per restart. The baseline goes back to zero, so the first frame afterwards
        // measures cycle time from zero instead of from the value before the restart.
        if (UserInterface.HasRestarted > CurrentRestarted)
        {
            CurrentRestarted = UserInterface.HasRestarted;
            PreviousCycleTime = 0;
            WaterUsed = 0;
        }

        // Only the change in cycle time since the last frame is used, so elapsed time is never
        // counted twice. For example, CycleTime 136 after 100 gives 36, and dividing by 3600 gives
        // 0.01.
        var CycleDifference = UserInterface.CycleTime - PreviousCycleTime;
        PreviousCycleTime = UserInterface.CycleTime;
        var pressure = UserInterface.WaterPressureConfirmed;
        // A retractor uses a constant rate: a change of 36 gives 3.4 × 0.01 = 0.034. The
        // cycle-complete check below does not apply to it.
        if (isRetractor) WaterUsed = 3.4f * (CycleDifference / 60 / 60);
        else
        {
            // Once the rotating cleaner reports its cycle complete, the method returns before the
            // add, so the total stops growing.
            if (RotateCleaner != null && RotateCleaner.CycleComplete) return;
            var ProductName = ProductSettings.ProductName;
            // Product names must match exactly. Power curves compute a × pressure^b × change /
            // 3600. For example, the second line at pressure 1 with a change of 36 gives 1.5252 ×
            // 1 × 0.01 ≈ 0.0153.
            if (ProductName == "DALRAVEX JM 800")
                WaterUsed = 8.511f * Mathf.Pow(pressure, 0.4552f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX JM 100")
                WaterUsed = 1.5252f * Mathf.Pow(pressure, 0.4548f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX JM 500")
                WaterUsed = 7.9755f * Mathf.Pow(pressure, 0.5095f) * (CycleDifference / 60 / 60);
            // Two products use a quadratic in pressure instead. At pressure 10 this one gives 0.51
            // + 0.931 + 0.5854 = 2.0264 before the time factor is applied.
            if (ProductName == "DALRAVEX JX 70")
                WaterUsed = (0.0051f * Mathf.Pow(pressure, 2) + 0.0931f * pressure + 0.5854f) * (CycleDifference / 60 /
                                                                                                 60);
            if (ProductName == "DALRAVEX JX 75")
                WaterUsed = (0.0003f * Mathf.Pow(pressure, 2) + 0.00546f * pressure + 0.3042f) * (CycleDifference / 60 /
                                                                                                  60);
            if (ProductName == "DALRAVEX RT")
                WaterUsed = 2.0681f * Mathf.Pow(pressure, 0.4577f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX CP2 360")
                WaterUsed = 2.1961f * Mathf.Pow(pressure, 0.4402f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX CP2 180")
                WaterUsed = 1.9055f * Mathf.Pow(pressure, 0.4226f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX CP3 360")
                WaterUsed = 3.8811f * Mathf.Pow(pressure, 0.431f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX MX 125")
                WaterUsed = 4.7575f * Mathf.Pow(pressure, 0.3241f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX CR 40")
                WaterUsed = 2.1589f * Mathf.Pow(pressure, 0.4879f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX S10 360")
                WaterUsed = 0.1916f * Mathf.Pow(pressure, 0.4464f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX S20 360")
                WaterUsed = 0.6835f * Mathf.Pow(pressure, 0.5151f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX S30 360")
                WaterUsed = 1.5998f * Mathf.Pow(pressure, 0.4299f) * (CycleDifference / 60 / 60);
            if (ProductName == "DALRAVEX S40 360")
                WaterUsed = 2.9948f * Mathf.Pow(pressure, 0.4072f) * (CycleDifference / 60 / 60);
        }
        // The shared total accumulates here. The WaterUsed field on this component holds only the
        // latest frame's share.
        UserInterface.WaterUsed = UserInterface.WaterUsed + WaterUsed;
    }

    public virtual void Main()
    {
    }

    public ProductSettings ProductSettings;
    public UserInterface UserInterface;
    public float WaterUsed;
    private float PreviousCycleTime;
    public RotateCleaner RotateCleaner;
    /// <summary>
    /// Last restart count seen. It is compared with the user interface's count to detect a new
    /// restart.
    /// </summary>
    private int CurrentRestarted;
    public bool isRetractor;
}
