/*
 * Turns this object every frame so it faces the main camera's position.
 */
using UnityEngine;

[System.Serializable]
public class LookAtCamera : MonoBehaviour {

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		transform.LookAt(Camera.main.transform.position); //loOk at camera
	}
}
