/*
 * Sets the playback speed of every state in this object's Animation from the confirmed water
 * pressure, using a linear cycle-time fit for one product. For other products SpeedAdjustment
 * keeps its last value, which starts at 0.
 */
using UnityEngine;

[System.Serializable]
public class PresureSpeedControl : MonoBehaviour
{
    public UserInterface UserInterface;
    public float OriginalTime = 135;
    public float OriginalPressure = 13;

    private float Pressure;
    private float SpeedAdjustment;
    private float FlowRate;

    private float NewTime;

    public virtual void Update()
    {
        Pressure = UserInterface.WaterPressureConfirmed;

        if (UserInterface.ProductName == "DALRAVEX JM 800")
        {
            //Tankoa ainakin WD 3:ssa 0,5333 
            FlowRate = 0.5333f * Pressure + 2.3333f;

            //Tankoa ainakin WD 3:ssa -50,625 
            NewTime = -50.625f * Pressure + 793.12f;

            // At a pressure of 13, NewTime is about 135, giving a speed of 1. At 10 it is about
            // 286.9, giving about 0.47.
            SpeedAdjustment = OriginalTime / NewTime;
        }


        if (GetComponent<Animation>().isPlaying)
        {
            foreach (AnimationState state in GetComponent<Animation>())
            {
                state.speed = SpeedAdjustment;
            }
        }
    }
}
