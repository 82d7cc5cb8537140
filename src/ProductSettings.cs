/*
 * Holds per-product limits and rates set in the inspector; Raycaster reads MaxThrowDiameter from
 * it.
 */
using UnityEngine;

[System.Serializable]
public class ProductSettings : MonoBehaviour
{
    public string ProductName;
    public float MinPressure;
    public float MaxPressure;
    public float MinRPM;
    public float MaxRPM;
    public float SpinSpeed;
    public int CompleteCycle;
    public float HToNRatio;
    public float MaxThrowDiameter;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }
}
