/*
 * When the scene starts, raises the stored "User Progress" string to ThisScene but never lowers
 * it. This leaves the highest scene reached for LogoutSystem to post and for
 * MenuSelectableProgress to unlock entries by.
 */
using UnityEngine;

[System.Serializable]
public class UpdateProgress : MonoBehaviour
{
	//initialize where this scene actually exists
	//But we have to do this weird odd way because we can't store floats on the webserver for some reason
	public float ThisScene = 1.1f;

	// Use this for initialization
	void Start ()
	{
		float CompareProgress = 0;
		//Get the player's progress from the PlayerPrefs, since we aren't permitted to store floats,
		//we have to store it as a string, and then call string.parse to get it as a float so we can
		//compare it to our float variable which needs to remain a float for what we are using it for
		float.TryParse(PlayerPrefs.GetString("User Progress"), out CompareProgress);
		
		//Check to see if their latest level is below this scene's actual progress level, since they can only reach 
		//scenes after they are recorded as have passed them, assuming that they are below this one, we'll update the actual
		//value of their progress
		if (CompareProgress < ThisScene)
		{
			// A missing or unreadable value parses as 0, so any positive ThisScene replaces it.
			// For example, stored "1.1" with ThisScene 1.2 is overwritten with "1.2".
			//Update the player's CURRENT progress here so when we log out we can store it
			PlayerPrefs.SetString("User Progress", "" + ThisScene);
			PlayerPrefs.Save();
		}
	}
}
