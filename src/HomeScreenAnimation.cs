/*
 * Restarts the attached Animation whenever it stops and sets its Spin speed each frame.
 */
using UnityEngine;

[System.Serializable]
public class HomeScreenAnimation : MonoBehaviour {
	public float PlaybackSpeed  = 0.5f;
	
	public virtual void Update()
	{
		if(!GetComponent<Animation>().isPlaying)
		{
			GetComponent<Animation>().Play(); 
		}
		GetComponent<Animation>()["Spin"].speed = PlaybackSpeed;
	}
}
