/*
 * Each frame it shows or hides the second washer from the interface, and places it along z and y
 * from the confirmed tank size and washer height.
 */
using System;
using UnityEngine;

[Serializable]
public class SecondCleaner : MonoBehaviour
{
    public UserInterface UserInterface;
    private int CurrentRestarted;
    public GameObject Cleaner;

    public virtual void Update()
    {
        if (this.UserInterface.HasRestarted > CurrentRestarted) CurrentRestarted = this.UserInterface.HasRestarted;

        if (this.UserInterface.ActivateSecondWasher) Cleaner.SetActive(true);
        else Cleaner.SetActive(false);

        // Example: a TankSize.x of 6 gives 6/2/3*10 = 10. With agitators on a vertical tank, the
        // next block uses 6/2/2*10 = 15 instead.
        var newZ = (this.UserInterface.TankSize.x/2f/3)*10; //10f is a world DM modelling ratio, tank length / 2, 
        var pos = transform.position;
        pos.z = newZ;
        transform.position = pos;

        if (this.UserInterface.AddAgConfirmed && this.UserInterface.TankVertical)
        {
            var newZ2 = (this.UserInterface.TankSize.x/2f/2)*10;
            pos = transform.position;
            pos.z = newZ2;
            transform.position = pos;
        }

        var newY = -(this.UserInterface.SecondWasherHeightConfirmed*10);
        pos = transform.position;
        pos.y = newY;
        transform.position = pos;
    }
}
