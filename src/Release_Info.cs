/*
 * Opens the configured download page in the system browser when OpenDownloadLink is called.
 */
using UnityEngine;

[System.Serializable]
public class Release_Info : MonoBehaviour {
	
	public string LinkToDownload = "http://192.168.1.5:8888/RENVOMEXLicenseSystemWeb/";
	
	public virtual void Start () {
	}

	public virtual void Update () {
	}
	
	public virtual void OpenDownloadLink ()
	{
		Application.OpenURL(LinkToDownload);
	}
}
