/*
 * A serializable holder for a single Vector3 point, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class WaterSpraySection
{
    public Vector3 point;
}
