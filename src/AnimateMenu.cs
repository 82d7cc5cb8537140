/*
 * Slides a menu in from StartPos to the position it was placed at in the scene, moving along x
 * first and then along y. Start stores the placed position in WantedPos and jumps to StartPos.
 * Update then advances a separate lerp factor for each axis.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AnimateMenu : MonoBehaviour
{
    public AnimateMenu()
    {
        XSpeed = .1f;
        YSpeed = .1f;
        WantedPos = Vector3.zero;
        StartPos = Vector3.zero;
    }

    public virtual void Start()
    {
        WantedPos = transform.localPosition;
        transform.localPosition = StartPos;
    }

    public virtual void Update()
    {
        // Exact equality is reached because Mathf.Lerp clamps its factor at 1. With XSpeed 0.1 the
        // x slide takes 10 seconds, and only then does the y slide begin.
        if (transform.localPosition.x != WantedPos.x)
        {
            lerpX += XSpeed * Time.deltaTime;
            // The position is copied with only x replaced, because a Vector3 read from transform
            // cannot be changed in place.
            var position = transform.localPosition;
            position.x = Mathf.Lerp(StartPos.x, WantedPos.x, lerpX);
            transform.localPosition = position;
        }
        else if (transform.localPosition.y != WantedPos.y)
        {
            // During the x slide, y stays at StartPos.y, so the y slide interpolates from there.
            lerpY += YSpeed * Time.deltaTime;
            var position = transform.localPosition;
            position.y = Mathf.Lerp(StartPos.y, WantedPos.y, lerpY);
            transform.localPosition = position;
        }
    }

    public virtual void Main()
    {
    }

    public float XSpeed;
    public float YSpeed;
    public Vector3 WantedPos;
    private float lerpX;
    private float lerpY;
    public Vector3 StartPos;
}
