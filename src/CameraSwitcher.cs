/*
 * Cycles through the cameras array on the V key and activates only the camera at index
 * CameraNumber - 1.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraSwitcher : MonoBehaviour
{
    public CameraSwitcher()
    {
        CameraNumber = 1;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("v"))
        {
            CameraNumber++;
            // CameraNumber is one-based. With three cameras, 3 goes to 4 and wraps to 1, which
            // activates cameras[0].
            if (CameraNumber > cameras.Length) CameraNumber = 1;
            for (var i = 0; i < cameras.Length; i++)
                if (i == CameraNumber - 1) cameras[i].active = true;
                else cameras[i].active = false;
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] cameras;
    public int CameraNumber;
}
