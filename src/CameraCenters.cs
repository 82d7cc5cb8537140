/*
 * Keeps this object's world y at minus ten times half the tank's height and leaves x and z
 * untouched. The height comes from TankSize.y when the tank is vertical and from TankSize.x
 * otherwise.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraCenters : MonoBehaviour
{
    public CameraCenters()
    {
    }

    public virtual void Update()
    {
        if (UserInterface.TankVertical)
        {
            // For example, TankSize.y 4 gives -(4 / 2 × 10) = -20.
            var position = transform.position;
            position.y = -(UserInterface.TankSize.y / 2 * 10);
            transform.position = position;
        }
        else
        {
            // A horizontal tank uses x as its height, but the result is still written to the y
            // axis.
            var position = transform.position;
            position.y = -(UserInterface.TankSize.x / 2 * 10);
            transform.position = position;
        }
    }

    public virtual void Main()
    {
    }

    public UserInterface UserInterface;
}
