/*
 * Shows the home screen footer and the licence and version warnings, picking English or German
 * objects from the stored Language preference. Start parses the stored expiry date and sets the
 * near-expiry flags. Update then activates the matching warning every frame until a Hide method
 * sets the Popups flag that suppresses it. OnGUI rescales a 1920-wide layout to the current screen
 * width and draws the footer, whose centre button opens the logout popup. LineOne and LineTwo each
 * draw three scene buttons using the same scale values.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class HomeScreen : MonoBehaviour {
	public GUISkin Skin;
	public float FullsizeWidth = 1920;
	public float FullsizeHeight = 1080;
	public float OriginalAspectRatio = 0.5625f; // original height/width ration: 1080/1920
	public float HalfWidth  = 960;
	public float HalfHeight  = 540;
	public GUIContent[] selectionImages;
	public String[] selectionScene;
	public String[] selectionTooltip;
	public int selGridInt  = -1; // NOT using it now
	public Vector2 lineSize  = new Vector2(755,195);
	public Vector2 lineOnePos  = new Vector2(640,345);
	public Vector2 lineTwoPos  = new Vector2(525,540);
	public Rect ToolTipRect  = new Rect (0,0,160,25);
	public int ContainerHeight; 
	public float Version=0.1f;
	/// <summary>
	/// Set on each OnGUI call: the width scale, the height scale at the original aspect, and the
	/// vertical offset that centres that height on screen.
	/// </summary>
	public float WidthAdjustmentRatio;
	public float HeightAdjustmentRatio;
	public float HeightDifference;

	private bool keyboardOpen = false;
	public String KeyboardFocus  = string.Empty;
	public String OSKInputString  = string.Empty;
	private String PreviousGUIFocus  = string.Empty;
	
	/// <summary>
	/// Read from the ExpireDate preference in Start and expected as day/month/year separated by
	/// slashes.
	/// </summary>
	public String LicenseExpire  = string.Empty;
	public bool ExpireWithinMonth = false;
	public bool ShowExpireMessage=false;
	public GameObject MonthWarningMessage=null;
	public GameObject MonthWarningMessageGER=null;
	
	public bool ShowVersionWarning=false;
	public GameObject VersionWarningMessage=null;
	public GameObject VersionWarningMessageGER=null;
	
	/// <summary>
	/// Set only by HideVersionMessage. It keeps Update from reactivating the version warning,
	/// because ShowVersionWarning is set again every frame while the running version is older.
	/// </summary>
	public bool CloseVersionWarning=false;
	
	public GameObject LogoutPopup=null;
	public GameObject LogoutPopupGER=null;
	
	public virtual void Start()
	{
		PlayerPrefs.SetInt("ExbhibitionModeScene", -1);
		PlayerPrefs.Save();
		
		LicenseExpire = PlayerPrefs.GetString("ExpireDate");
		
		// The invariant culture keeps the separator a slash, so the split yields day, month and
		// year at indices 0, 1 and 2.
		String CurrentDate = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		String[] rawCurrentDate = CurrentDate.Split("/"[0]);
		
		int CD_Year = int.Parse(rawCurrentDate[2]);
		int CD_Month = int.Parse(rawCurrentDate[1]);
		int CD_Day = int.Parse(rawCurrentDate[0]);
		
		// A missing or malformed stored date makes the indexing or int.Parse throw, which ends
		// Start before the flags are set.
		String[] rawLicenseExpire = LicenseExpire.Split("/"[0]);
		
		int LE_Year = int.Parse(rawLicenseExpire[2]);
		int LE_Month = int.Parse(rawLicenseExpire[1]);
		int LE_Day = int.Parse(rawLicenseExpire[0]);
		
		// Days are ignored. With expiry in month 6, today in month 5 or later of the same year
		// sets the flags (5 >= 5), month 4 does not, and no month of another year ever does.
		if(CD_Month >= (LE_Month-1) && CD_Year == LE_Year) 
		{
			ExpireWithinMonth = true;
			ShowExpireMessage = true;	
		}
		
	}
	
	public virtual void Update()
	{	
		// Runs every frame, and languages other than ENG and GER activate no warning.
		if(ShowExpireMessage && !Popups.LicenseWarningShown)
		{
			if(PlayerPrefs.GetString("Language") == "ENG")
				MonthWarningMessage.SetActive(true);
			if(PlayerPrefs.GetString("Language") == "GER")
				MonthWarningMessageGER.SetActive(true);
		}
		
		if(ProgramVersionControl.ThisVersion < ProgramVersionControl.ServerVersion)
			ShowVersionWarning = true;
		
		if(ShowVersionWarning && !CloseVersionWarning && !Popups.VersionWarningShown)
		{
			if(PlayerPrefs.GetString("Language") == "ENG")
				VersionWarningMessage.SetActive(true);
			if(PlayerPrefs.GetString("Language") == "GER")
				VersionWarningMessageGER.SetActive(true);
		}
	}
	
	public virtual void OnGUI(){
		
		HalfWidth  = Screen.width / 2;
		HalfHeight  = Screen.height / 2;
		WidthAdjustmentRatio = Screen.width / FullsizeWidth;
		float NewScreenHeight = Screen.width * OriginalAspectRatio;
		HeightAdjustmentRatio = NewScreenHeight/ FullsizeHeight;
		HeightDifference = (Screen.height-NewScreenHeight)/2;
		
		GUI.skin=Skin;
		LineOne();
		LineTwo();

	   // The footer is drawn only for ENG or GER.
	   if(PlayerPrefs.GetString("Language")!= string.Empty)
		{
			if(PlayerPrefs.GetString("Language")=="ENG") 
				HeaderENG();
			if(PlayerPrefs.GetString("Language")=="GER") 
				HeaderGER();
		}
	}
	
	public virtual void HeaderENG(){
		GUILayout.BeginArea(new Rect(5,Screen.height-25,Screen.width-10,25));
		GUILayout.BeginHorizontal();
		GUILayout.Label("Member of Northwind-Group", "FooterLeft");
		// Both branches give the same button, and near expiry only wraps the date in a red colour
		// tag. Clicking it opens the logout popup for the stored language.
		if(ExpireWithinMonth)
		{
			if(GUILayout.Button("Current Version: " + ProgramVersionControl.ThisVersion + "    License Expires on: <color=red>" + LicenseExpire + "</color>", "FooterCenter"))
			{
				if(PlayerPrefs.GetString("Language") == "ENG")
					LogoutPopup.SetActive(true);
				if(PlayerPrefs.GetString("Language") == "GER")
					LogoutPopupGER.SetActive(true);
			}	
		}
		else
		{
			if(GUILayout.Button("Current Version: " + ProgramVersionControl.ThisVersion + "    License Expires on: " + LicenseExpire, "FooterCenter"))
			{
				if(PlayerPrefs.GetString("Language") == "ENG")
					LogoutPopup.SetActive(true);
				if(PlayerPrefs.GetString("Language") == "GER")
					LogoutPopupGER.SetActive(true);
			}	
		}
		
		
		// The year comes from the current clock on every draw.
		GUILayout.Label("Copyright © " + System.DateTime.Now.ToString("yyyy") + " Sample Fittings GmbH", "FooterRight");
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	public virtual void HeaderGER(){
		GUILayout.BeginArea(new Rect(5,Screen.height-25,Screen.width-10,25));
		GUILayout.BeginHorizontal();
		GUILayout.Label("Ein Unternehmen der Northwind-Gruppe", "FooterLeft");
		if(ExpireWithinMonth)
		{
			if(GUILayout.Button("Aktuelle Version: " + ProgramVersionControl.ThisVersion + "    Lizenzablaufdatum: <color=red>" + LicenseExpire + "</color>", "FooterCenter"))
			{
				if(PlayerPrefs.GetString("Language") == "ENG")
					LogoutPopup.SetActive(true);
				if(PlayerPrefs.GetString("Language") == "GER")
					LogoutPopupGER.SetActive(true);
			}
		}
		else
		{
			if(GUILayout.Button("Aktuelle Version: " + ProgramVersionControl.ThisVersion + "    Lizenzablaufdatum: " + LicenseExpire, "FooterCenter"))
			{
				if(PlayerPrefs.GetString("Language") == "ENG")
					LogoutPopup.SetActive(true);
				if(PlayerPrefs.GetString("Language") == "GER")
					LogoutPopupGER.SetActive(true);
			}	
		}
		
		GUILayout.Label("Copyright © " + System.DateTime.Now.ToString("yyyy") + " Sample Fittings GmbH", "FooterRight");
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	public virtual void LineOne(){
		// Example: on a 1920x1200 screen both ratios are 1 and HeightDifference is (1200-1080)/2 =
		// 60, so the area sits at (640, 405) with a size of 755x195.
		GUILayout.BeginArea(new Rect(lineOnePos.x*WidthAdjustmentRatio,HeightDifference+lineOnePos.y*HeightAdjustmentRatio,lineSize.x*WidthAdjustmentRatio,lineSize.y*HeightAdjustmentRatio));
		GUILayout.BeginHorizontal();
		// Button i loads the scene named selectionScene[i], so both arrays need entries 0 to 2
		// here and 3 to 5 in LineTwo.
		for(int i =0;i<3;i++)
			if (GUILayout.Button (selectionImages[i], "HomeButtons")){
				Application.LoadLevel(selectionScene[i]);
			}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	public virtual void LineTwo(){
		GUILayout.BeginArea(new Rect(lineTwoPos.x*WidthAdjustmentRatio,HeightDifference+lineTwoPos.y*HeightAdjustmentRatio,lineSize.x*WidthAdjustmentRatio,lineSize.y*HeightAdjustmentRatio));
		GUILayout.BeginHorizontal();
		for(int i =3;i<6;i++)
			if (GUILayout.Button (selectionImages[i], "HomeButtons")){
				Application.LoadLevel(selectionScene[i]);
			}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Hides both language variants whatever the current language is. Setting
	/// Popups.LicenseWarningShown is what stops Update from showing the warning again.
	/// </summary>
	public virtual void HideWarningMessage()
	{
		ShowExpireMessage = false;
		Popups.LicenseWarningShown = true;
		MonthWarningMessage.SetActive(false);
		MonthWarningMessageGER.SetActive(false);
	}
	
	/// <summary>
	/// Sets CloseVersionWarning and Popups.VersionWarningShown so that Update's check fails, even
	/// though the version comparison sets ShowVersionWarning again on the next frame.
	/// </summary>
	public virtual void HideVersionMessage()
	{
		ShowVersionWarning = false;
		CloseVersionWarning = true;
		Popups.VersionWarningShown = true;
		VersionWarningMessage.SetActive(false);
		VersionWarningMessageGER.SetActive(false);
	}
	
	public virtual void HideLogoutPopup()
	{
		LogoutPopup.SetActive(false);
		LogoutPopupGER.SetActive(false);
	}
}
