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
            float value;
            // For example, TankSize.y 4 gives -(4 / 2 × 10) = -20.
            var previous = value = -(UserInterface.TankSize.y / 2 * 10);
            var value0 = transform.position;
            Vector3 value1;
            transform.position = value1 = ((Func<Vector3, Vector3>)(value2 =>
            {
                value2.y = value;
                return value2;
            }))(value0);
        }
        else
        {
            float value;
            // A horizontal tank uses x as its height, but the result is still written to the y
            // axis.
            var previous0 = value = -(UserInterface.TankSize.x / 2 * 10);
            var value0 = transform.position;
            Vector3 value1;
            transform.position = value1 = ((Func<Vector3, Vector3>)(value2 =>
            {
                value2.y = value;
                return value2;
            }))(value0);
        }
    }

    public virtual void Main()
    {
    }

    public UserInterface UserInterface;
}
