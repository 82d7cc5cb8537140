/*
 * Waits ten frames, then makes every listed trail renderer keep its points forever. The count
 * keeps rising afterward, so this runs only once.
 */
using System;
using UnityEngine;

[Serializable]
public class StartMarkers : MonoBehaviour
{
    private int Count;
    public TrailRenderer[] WaterTrail;

    //This script sets the trails to infinity after the first frames,
    //once the trails have been created.
    public virtual void Update()
    {
        Count++;

        if (Count == 10)
        {
            for (var i = 0; i < WaterTrail.Length; i++)
            {
                WaterTrail[i].time = Mathf.Infinity;
            }
        }
    }
}
