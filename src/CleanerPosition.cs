/*
 * On each restart, moves the cleaner along local y to ten times the confirmed washer height below
 * its parent's origin. Awake replaces the constructor's default intensity with the point light's
 * actual intensity.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CleanerPosition : MonoBehaviour
{
    public CleanerPosition()
    {
        StartIntensity = .6f;
    }

    public virtual void Awake()
    {
        StartIntensity = PointLight.intensity;
    }

    public virtual void Update()
    {
        if (UserInterface.HasRestarted > CurrentRestarted)
        {
            // For example, WasherHeightConfirmed 1.5 gives a local y of -15. The x and z values
            // are kept.
            var position = transform.localPosition;
            position.y = -(UserInterface.WasherHeightConfirmed * 10);
            transform.localPosition = position;
            CurrentRestarted = UserInterface.HasRestarted;
        }
    }

    public virtual void Main()
    {
    }

    public UserInterface UserInterface;
    private int CurrentRestarted;
    public GameObject Cleaner;
    public Light PointLight;
    private float StartIntensity;
}
