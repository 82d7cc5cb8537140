/*
 * Moves this object onto a target's position every physics step while a target is set.
 */
using UnityEngine;

[System.Serializable]
public class MatchPosition : MonoBehaviour {
	
	
	public Transform PosToMatch;
	
	public virtual void Start () {
	}
	
	public virtual void FixedUpdate () {
	
		if(PosToMatch != null)
			transform.position = PosToMatch.position;
	}
} 
