/*
 * Saves numbered screenshots when C is pressed. Numbers whose file already exists under the data
 * folder are skipped, one number per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenRecord : MonoBehaviour
{
    public bool Record = true;
    public string FilePath = "RENVOMEX_TANKO_Simulator_Screenshot_";
    public int FrameNumber = 1;
    public float Upscale = 1;

    public virtual void LateUpdate()
    {
        if (Record)
            if (System.IO.File.Exists(Application.dataPath + "/" + FilePath + FrameNumber + ".png"))
                FrameNumber++;
            else
                if (Input.GetKeyDown("c"))
                {
                    // Upscale is cast to an int, so a fractional factor is truncated.
                    // Saved under the data folder, where the check above looks.
                    Application.CaptureScreenshot(Application.dataPath + "/" + FilePath + FrameNumber + ".png", (int) Upscale);
                    FrameNumber++;
                }
    }
}
