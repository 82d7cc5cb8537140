/*
 * On each restart, fits the orbit camera to the tank. It sets the ClickAndDragSpin distance to the
 * larger tank dimension times AdjustmentRatio, clears the zoom offset, and tells ZoomTo to reset
 * and zoom now.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraResetAdjust : MonoBehaviour
{
    public CameraResetAdjust()
    {
        AdjustmentRatio = 22f;
    }

    public virtual void Update()
    {
        if (UserInterface.HasRestarted > CurrentRestarted)
        {
            // Both properties are set by name at run time. For example, TankSize (3, 5) gives a
            // distance of 5 × 22 = 110, and equal sides take x.
            if (UserInterface.TankSize.y <= UserInterface.TankSize.x)
                RuntimeServices.SetProperty(GetComponent("ClickAndDragSpin"), "distance",
                                            UserInterface.TankSize.x * AdjustmentRatio);
            else
                RuntimeServices.SetProperty(GetComponent("ClickAndDragSpin"), "distance",
                                            UserInterface.TankSize.y * AdjustmentRatio);
            // Clearing zdist drops any zoom the user had applied, so the new distance is used as
            // it stands.
            RuntimeServices.SetProperty(GetComponent("ClickAndDragSpin"), "zdist", 0);
            ZoomTo.HardReset = true;
            ZoomTo.ZoomNow = true;
            // Recording the count makes this block run only once per restart.
            CurrentRestarted = UserInterface.HasRestarted;
        }
    }

    public virtual void Main()
    {
    }

    public UserInterface UserInterface;
    private int CurrentRestarted;
    public ZoomTo ZoomTo;
    public float AdjustmentRatio;
}
