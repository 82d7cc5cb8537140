/*
 * Turns the object each frame by adding Speed degrees per second, about the normalised Axis, to
 * its local Euler angles.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinLight : MonoBehaviour
{
    public float Speed = 100;
    public Vector3 Axis = Vector3.up;

    public virtual void Update()
    {
        Quaternion TmpRot = transform.localRotation;
        TmpRot.eulerAngles = transform.localRotation.eulerAngles + Axis.normalized*Speed*Time.deltaTime;
        transform.localRotation = TmpRot;
    }
}
