/*
 * Logout deletes every PlayerPrefs key the license check writes, saves, then loads the scene at
 * build index 0.
 */
using UnityEngine;

[System.Serializable]
public class Login : MonoBehaviour {
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
	}

	public virtual void Logout()
	{
		PlayerPrefs.DeleteKey("Email");
		PlayerPrefs.DeleteKey("LicenseNo");
		PlayerPrefs.DeleteKey("LastCheck");
		
		PlayerPrefs.DeleteKey("ExpireDate");
		PlayerPrefs.DeleteKey("LicenseValid");
		
		// Without PreviousInstall, the license check reads its default "False" and shows the login
		// form instead of checking automatically.
		PlayerPrefs.DeleteKey("PreviousInstall");
		
		PlayerPrefs.Save();
		
		Application.LoadLevel(0);
	}
    }
