/*
 * Does nothing, because its Start and Update callbacks have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class Inputs : MonoBehaviour {
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
}
