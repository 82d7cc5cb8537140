/*
 * Shows or hides this trail object's renderer each frame according to the user interface's ViewWT
 * flag. The object destroys itself once the restart count rises above the value captured in Start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AdditionalTrailObjects : MonoBehaviour
{
    public AdditionalTrailObjects()
    {
    }

    public virtual void Start()
    {
        CurrentRestarted = UserInterface.HasRestarted;
    }

    public virtual void Update()
    {
        // Destroy takes effect at the end of the frame, so the renderer toggle below still runs
        // this frame.
        if (UserInterface.HasRestarted > CurrentRestarted) UnityEngine.Object.Destroy(gameObject);
        if (UserInterface.ViewWT) GetComponent<Renderer>().enabled = true;
        else GetComponent<Renderer>().enabled = false;
    }

    public virtual void Main()
    {
    }

    public UserInterface UserInterface;
    private int CurrentRestarted;
}
