/*
 * Deactivates its own game object as soon as it starts.
 */
using UnityEngine;

[System.Serializable]
public class OnAwakeHide : MonoBehaviour {
	
	
	public virtual void Start () {
		gameObject.SetActive(false);
	}

	public virtual void Update () {
	
	}
}
