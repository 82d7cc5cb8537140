/*
 * A component whose Start and Update are empty, so attaching it changes nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class ScaleUIAdjustment : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	 
	}
}
