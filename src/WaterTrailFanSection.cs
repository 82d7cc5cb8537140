/*
 * Serializable per-point record of position, up direction, time, colour and a trail-break flag.
 */
using UnityEngine;

[System.Serializable]
public class WaterTrailFanSection
{
    public Vector3 point;
    public Vector3 upDir;
    public float time;
    public Color32 vertcolor;    
    public bool breakTrailPoint;
}
