/*
 * Each frame, moves this object onto the first collider hit by a ray cast from the world origin
 * directly away from UpDirection. It also stretches the object's local z by the tank height scale.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AgitatorPos : MonoBehaviour
{
    public AgitatorPos()
    {
    }

    public virtual void Update()
    {
        // Resetting to the origin first makes every cast start from the same point. If the ray
        // hits nothing, the object stays at the origin.
        transform.position = Vector3.zero;
        var fwd = transform.position - UpDirection.position;
        if (Physics.Raycast(transform.position, fwd, out hit)) transform.position = hit.point;
        transform.localScale = new Vector3(1, 1, Controls.TankScaleH);
    }

    public virtual void Main()
    {
    }

    private RaycastHit hit;
    public Controls Controls;
    public Transform UpDirection;
}
