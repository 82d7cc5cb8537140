/*
 * Each frame gives this object's Light hard shadows while the interface's ViewVS is on and
 * ActivateSecondWasher is off, and no shadows otherwise.
 */
using UnityEngine;

[System.Serializable]
public class VisualShadow: MonoBehaviour {

	public UserInterface UserInterface;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if (UserInterface.ViewVS && !UserInterface.ActivateSecondWasher) GetComponent<Light>().shadows = LightShadows.Hard; else GetComponent<Light>().shadows = LightShadows.None;

	}

	public virtual void Main () {}
}
