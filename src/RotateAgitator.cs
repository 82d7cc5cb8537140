/*
 * Turns the agitator each frame by Direction times Speed degrees per second, but only while
 * agitator rotation is confirmed in the interface.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateAgitator : MonoBehaviour
{
    public Vector3 Direction = Vector3.up;
    public float Speed = 1;
    public UserInterface UserInterface;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.UserInterface.RotAgConfirmed) transform.Rotate(Direction*Time.deltaTime*Speed);
    }
}
