/*
 * Declares a serializable record holding a point, a matrix and a time.
 */
using UnityEngine;

[System.Serializable]
public class ExtrudedTrailSection {

	public Vector3 point;

	public Matrix4x4 matrix;

	public float time;
}
