/*
 * Spins a retracting head at RPM/60*355.5 degrees per second and totals that spin, which
 * RetractorSpray compares against 1440 to end its trail.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinRetractorHeads : MonoBehaviour
{
    public GameObject ParentAnimation;
    public Vector3 Direction = new Vector3(1, 0, 0);
    public float RPM = 2000;
    float Speed;
    public float TotalSpin;
    public UserInterface UserInterface;
    public int HasRestarted;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        // While the parent animation plays, the total is held at 0. The default of 2000 RPM gives
        // 11850 degrees per second, which passes 1440 after about 0.12 s of running.
        if (ParentAnimation != null && ParentAnimation.GetComponent<Animation>().isPlaying)
        {
            TotalSpin = 0;
            return;
        }

        Direction.Normalize();

        Speed = RPM/60*355.5f;
        
        TotalSpin += Speed*Time.deltaTime;

        transform.Rotate(Direction*Speed*Time.deltaTime);


        if (this.UserInterface.HasRestarted != HasRestarted)
        {
            TotalSpin = 0;
            HasRestarted = this.UserInterface.HasRestarted;
        }
    }
}
