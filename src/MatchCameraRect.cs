/*
 * Copies CameraToMatch's pixel rectangle and field of view onto this object's camera in Awake,
 * Start and every Update, so the two cameras stay aligned when the source changes.
 */
using UnityEngine;

[System.Serializable]
public class MatchCameraRect : MonoBehaviour
{
	public Camera CameraToMatch;
	
	void Start()
	{
		GetComponent<Camera>().pixelRect = CameraToMatch.pixelRect;
		GetComponent<Camera>().fieldOfView = CameraToMatch.fieldOfView;
	}
	
	void Awake()
	{
		GetComponent<Camera>().pixelRect = CameraToMatch.pixelRect;
		GetComponent<Camera>().fieldOfView = CameraToMatch.fieldOfView;
	}
	
	void Update()
	{
		GetComponent<Camera>().pixelRect = CameraToMatch.pixelRect;
		GetComponent<Camera>().fieldOfView = CameraToMatch.fieldOfView;
	}
	
	
}
