/*
 * Declares tank-dimension and scale fields, but Start is empty, so the component does nothing at
 * run time.
 */
using UnityEngine;

[System.Serializable]
public class RaiseHeightOfWater : MonoBehaviour
{
    public UserInterface UserInterface;
    public Transform TankScale;

    private float Offset = 40f;
    private float Scale= 10f;
    private float Vol;
    private float TankHeight;
    private float TankRadius;
    private float TankWidth;
    private float Height;
    private float ConeOffset;
    private float distanceToHit;
    private float NewScale;

    public virtual void Start()
    {

    }
}
