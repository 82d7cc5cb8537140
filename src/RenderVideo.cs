/*
 * While Record is set, advances game time by 1/25 second per frame and saves each frame as
 * FilePath-N.png, counting N up from FrameNumber.
 */
using UnityEngine;

[System.Serializable]
public class RenderVideo : MonoBehaviour
{
    public bool Record = false;
    public string FilePath = "ScreenRecord";
    public int FrameNumber = 1;
    public int SuperSizePercent = 1;

    public int TotalFrames = 9718;

    public virtual void LateUpdate()
    {
        if (Record == true)
        {
            UnityEngine.Time.captureFramerate = 25;
            UnityEngine.Application.CaptureScreenshot(FilePath + "-" + FrameNumber + ".png", SuperSizePercent);
            FrameNumber += 1;

            // The file numbered TotalFrames is the last one saved before the application quits.
            if (FrameNumber == TotalFrames + 1)
            {
                UnityEngine.Application.Quit();
            }
        }
    }
}
