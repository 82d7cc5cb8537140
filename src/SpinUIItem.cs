/*
 * Rotates a UI item each frame by Direction times Speed degrees per second in local space.
 */
using System;
using UnityEngine;

[Serializable]
public class SpinUIItem : MonoBehaviour
{
    public float Speed = 1;
    public Vector3 Direction;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(Direction*Speed*Time.deltaTime);
    }
}
