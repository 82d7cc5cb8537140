/*
 * Locks a menu entry until the player has reached it. In Start, the entry's Selectable is made
 * non-interactable when ThisScene is above the progress stored under "User Progress".
 */
using UnityEngine;
using UnityEngine.UI;

public enum FallOff { Gauss, Linear, Needle }

[System.Serializable]
public class MenuSelectableProgress : MonoBehaviour
{
	//initialize where this scene actually exists
	//But we have to do this weird odd way because we can't store floats on the webserver for some reason
	public float ThisScene = 1.1f;

	// Use this for initialization
	void Start ()
	{
		float UserProgress = 0;
		//Get the player's progress from the PlayerPrefs, then enable or disable this button depending
		//on if they've reached the scene it represents
		float.TryParse(PlayerPrefs.GetString("User Progress"), out UserProgress);
		
		// A missing or unparsable progress string leaves UserProgress at 0, so any entry above 0
		// is locked. For example, with progress "1.1", an entry with ThisScene 1.2 is locked,
		// while one with ThisScene 1.1 stays interactable.
		if (ThisScene > UserProgress)
		{
			((Selectable)gameObject.GetComponent(typeof(Selectable))).interactable = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
}
