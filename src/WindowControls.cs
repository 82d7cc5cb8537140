/*
 * Button handlers that toggle fullscreen, or save PlayerPrefs to disk and then quit.
 */
using UnityEngine;

[System.Serializable]
public class WindowControls : MonoBehaviour 
{
	public GameObject ControlGraphics;
	
	public void SwitchFullscreen()
	{
		Screen.fullScreen = !Screen.fullScreen;
	}
	public void QuitProgram()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }
}
