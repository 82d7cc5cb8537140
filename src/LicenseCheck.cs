using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

[System.Serializable]
public class LicenseCheck : MonoBehaviour {
	
	public GUISkin Skin;
	
	//Gui scale adjustment stuff
	public float FullsizeWidth = 1920f; //Full screen width
	public float FullsizeHeight = 1080f; //Full screen height
	public float OriginalAspectRatio = 0.5625f; //Original Aspect Ratio
	
	public float HalfWidth = 960f; //Half width of screen
	public float HalfHeight = 540f; //Half height of Screen
	
	public int ContainerHeight;
	
	public float Version = 0.1f; //Versioninformation for compability with WebSite
	public float WidthAdjustmentRatio; //Current Width adjustment
	public float HeightAdjustmentRatio; //Current Height adjustment
	
	public float HeightDifference; //CHeck how much extra space exists for grey areas
	
	public string formEmailAddress = string.Empty; //Text entry for Email address
	public string formLicenseNo = string.Empty; //Text entry for License Number
	public string formHashedLicenseNo = string.Empty; //Hashed License Number
	public string formPreviousInstall = "False"; //Checks to see if previous install exists
	
	public string formText = string.Empty; //Response text from the license server
	
	public string URL = "http://license-server.example/licenseCheck/LicenseCheck.php"; //URL For PHP File
	public string hash = "hashcode";
	
	 private Rect textrect = new Rect (10, 150, 500, 500);  
	
	public int PopupWindowWidth = 400; //How wide should the Popup window be
	public int PopupWindowHeight = 400; //How high should the Popup window be
	 
	public Vector2 PopupWindowPos = Vector2.zero; //Vector2 position for Popup window to calculate rect
	
	public Rect PopupWindowRect = new Rect(0, 0, 0, 0); //Rect to hold positional euclidean vector for popup window
	
	public string ErrorMessage = string.Empty; //Error from login system
	public string DownloadError = string.Empty; //Download error from if not internet etc
	public string Notice = string.Empty; //Notice to display user or for internet connection
	
	public bool Active = false; //Is the license active
	
	public bool InitialCheck = true; //First time check connection
	
	public bool FormDataRetrieved = false; //Has form data been retrieved
	
	public CreateHashedLicense CreateHashedLicense;
	
	public bool TimeOut = false; //Variable to check if timed out or not
	public float TimeOutTime = 60f; //How long to wait before timing out
	
	private float TimeOutTimer = 0f; //Timer for Time out
	
	public string CurrentLanguage = "ENG";

	public virtual void Start () {
		
		//Attach correct language
		if(PlayerPrefs.GetString("Language") != string.Empty)
			CurrentLanguage = PlayerPrefs.GetString("Language");
		else
			CurrentLanguage = "ENG";
		
		//Set Halfwidth based on the current users screen, so if user resizes screensize we will adapt
		HalfWidth = Screen.width/2;
		HalfHeight = Screen.height/2;

		
		//Calculate adjustment ratios so GUIScale remains the same across screen sizes
		WidthAdjustmentRatio = Screen.width/FullsizeWidth;
		
		var CalcHeight = Screen.width*OriginalAspectRatio;
		HeightAdjustmentRatio =  CalcHeight/FullsizeHeight;
		
		
		
		//Setup popup window and detailing
		PopupWindowPos.x = Screen.width/2 - 200; //Set to exact centre when window loads
		PopupWindowPos.y = Screen.height/2 - 150;
		
		PopupWindowWidth = 450;
		PopupWindowHeight = 400;
		
		 
		PopupWindowRect = new Rect(PopupWindowPos.x, PopupWindowPos.y, PopupWindowWidth, PopupWindowHeight);//Set popup window x,y position, width and height
		
	}
	
	public virtual void Update () {
		
		InitialChecks();
	}
	
	public virtual void OnGUI () {
		
		CurrentLanguage = PlayerPrefs.GetString("Language");
		
		if(CurrentLanguage == string.Empty)
			CurrentLanguage = "ENG";
		
		//calculate new half width based on current screen resolution
		HalfWidth = Screen.width/2;
		HalfHeight = Screen.height/2;
		
		//CHECK SCREEN ADJUST RATIOS
		WidthAdjustmentRatio = Screen.width/FullsizeWidth;
		
		float CalcHeight = Screen.width*OriginalAspectRatio;
		HeightAdjustmentRatio = CalcHeight/FullsizeHeight;
		HeightDifference = (Screen.height - CalcHeight)/2;

		//Assign Correct Skin to use for UI
		GUI.skin = Skin;
		
		//Show footnote on all screens
		Header();
		
		if(InitialCheck == false)
		{
			//Show Login Window
			if(CurrentLanguage == "ENG")
				PopupWindowRect = GUI.Window(4, PopupWindowRect, id => LoginWindow(), "License Login", "Outline"); //Use popup window for all error checking
			if(CurrentLanguage == "GER")
				PopupWindowRect = GUI.Window(4, PopupWindowRect, id => LoginWindow(), "Lizenz Login", "Outline"); //Use popup window for all error checking
			
			
			PopupWindowRect = ClampToScreen(PopupWindowRect); //Clamp to screen
		}
	}
	
	public virtual void LoginWindow () {

		//Show close button
		if(GUI.Button (new Rect(PopupWindowRect.width - 35, 10, 25, 25), string.Empty ,"CloseButtonNone"))
		{
		}
			
		//Setup Login Window Area
		GUILayout.BeginArea(new Rect(10, 35, PopupWindowRect.width - 20, PopupWindowRect.height - 70));
		
		if(CurrentLanguage == "ENG")
			GUILayout.Label("Your license needs to be checked, please enter your details below \n\nAn internet connection will be required to continue", GUILayout.Width(PopupWindowRect.width));
		if(CurrentLanguage == "GER")
			GUILayout.Label("Ihre Lizenz muss überprüft werden, bitte geben Sie Ihre Daten ein. \n\nEine Internetverbindung ist erforderlich", GUILayout.Width(PopupWindowRect.width));
				
		GUILayout.Space(20);
		
		//Show Login Form
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal();
			if(CurrentLanguage == "ENG")
				GUILayout.Label("Your Email Address:", GUILayout.Width(PopupWindowRect.width/2 - 50));
			if(CurrentLanguage == "GER")
				GUILayout.Label("Ihre E-Mail-Adresse:", GUILayout.Width(PopupWindowRect.width/2 - 50));
			
			formEmailAddress = GUILayout.TextField(formEmailAddress, GUILayout.Width(PopupWindowRect.width/2));
	
		GUILayout.EndHorizontal();
		
		GUILayout.Box(string.Empty, "HorizontalLine"); //Show nice box line across
		
		GUILayout.BeginHorizontal();
			if(CurrentLanguage == "ENG")
				GUILayout.Label("Your License Number:", GUILayout.Width(PopupWindowRect.width/2 - 50));
			if(CurrentLanguage == "GER")
				GUILayout.Label("Ihre Lizenznummer:", GUILayout.Width(PopupWindowRect.width/2 - 50));
			
			formLicenseNo = GUILayout.TextField(formLicenseNo, GUILayout.Width(PopupWindowRect.width/2));
	
		GUILayout.EndHorizontal();
			
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		if(Active == false)
		{			
			string label = "Submit";
			
			if(CurrentLanguage == "ENG")
				label = "Submit";
			if(CurrentLanguage == "GER")
				label = "Senden";
			
			if(GUILayout.Button(label, "OptionsButton"))
			{
				
				if(CurrentLanguage == "ENG")
					Notice = "Connecting ... Please Wait";
				if(CurrentLanguage == "GER")
					Notice = "Verbindung wird hergestellt... Bitte warten";
				
				ErrorMessage = string.Empty;
				DownloadError = string.Empty;
				formText = string.Empty;
				FormDataRetrieved = false;
				
				formHashedLicenseNo = CreateHashedLicense.HashLicense(formLicenseNo);
				
				StartCoroutine(Login());
			}
	
			if(ErrorMessage != string.Empty || DownloadError != string.Empty)
			{
				
				if(CurrentLanguage == "ENG")
					GUILayout.Label("<color=#ff0000ff>Error: " + ErrorMessage + "\n" + Notice + "</color> \n\nIf problems continue please contact your RENVOMEX representive.", GUILayout.Width(PopupWindowRect.width - 20));
				if(CurrentLanguage == "GER")
					GUILayout.Label("<color=#ff0000ff>Error: " + ErrorMessage + "\n" + Notice + "</color> \n\nFalls weiterhin Probleme auftreten kontaktieren Sie bitte eine RENVOMEX-Vertretung", GUILayout.Width(PopupWindowRect.width - 20));
			}
			
			if(Notice != string.Empty)
				GUILayout.Label("" + Notice, GUILayout.Width(PopupWindowRect.width - 20));
		}
	
		//Show data if its available
		if(formText != string.Empty)
			GetFormData(false);
		
		
		GUILayout.EndArea();
		
		
		//Make popup window draggable
		GUI.DragWindow();

	}
	
	public virtual void Header()
	{
		GUILayout.BeginArea(new Rect(5, Screen.height - 25, Screen.width - 10, 25));
		
		GUILayout.BeginHorizontal();
			if(CurrentLanguage == "ENG")
				GUILayout.Label("Member of Example Group", "FooterLeft");
			if(CurrentLanguage == "GER")
				GUILayout.Label("Ein Unternehmen der Example-Gruppe", "FooterLeft");
			GUILayout.Label("Copyright © 2014 Example Valve Works Ltd", "FooterRight");
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
	}

	//Login system
	public virtual IEnumerator Login()
	{
		WWWForm form = new WWWForm();
		//Add request data to form
		form.AddField("emailAddress", formEmailAddress, System.Text.Encoding.UTF8);
		form.AddField("CodeNoCrypt", formHashedLicenseNo, System.Text.Encoding.UTF8);
		form.AddField("previousInstall", formPreviousInstall, System.Text.Encoding.UTF8);
		
		//Setup WWW request
		WWW downloadPage = new WWW(URL,  form);
		
		//Wait until download task is completed
		yield return downloadPage;
		
		//Login Errors etc handled 
		if(downloadPage.error != null)
		{
			//Possibly user has no internet, try again all login code
			DownloadError = downloadPage.error;
			downloadPage.Dispose();
			
			//Dispose of notice if there was something there
			Notice = string.Empty;
			
			if(DownloadError == "Could not resolve host: license-server.example; Host not found")
			{
				if(CurrentLanguage == "ENG")
					Notice = "It appears you are not connected to the internet, please try again.";
				if(CurrentLanguage == "GER")
					Notice = "Es scheint, dass Sie nicht mit dem Internet verbunden sind, versuchen Sie es erneut.";
			}
		} 
		else
		{
			//Authenticate and eventually load scene
			Notice = string.Empty; 
			formText = downloadPage.data;
			
			print(formText);
			
			
			downloadPage.Dispose(); //Data was grabbed, dispose of it
		}
		 
	}
	
	//Form Data
	public virtual void GetFormData(object StartUp)
	{
		//Replace text with useful column data
		string[] DataSplit =  formText.Split("|"[0]); //Split by seperation of sections & Data from Error
		
		//Split into individual information
		//DataArray1 = Active
		//DataArray2 = Time
	
		
		//Split data of error
		string[] Error = DataSplit[1].Split("="[0]);
		ErrorMessage = Error[1]; //Has error

		string[] FirstSplit = DataSplit[0].Split("="[0]);
		
		if(FirstSplit[1] == "TRUE")
			Active = true;
		if(FirstSplit[1] == "FALSE")
			Active = false;
		
		if(System.Convert.ToBoolean(StartUp))
		{
			//Don't need to display any messages, this is a startup check and not called from GUI
		}
		else
		{
			FormDataRetrieved = true; //Raise issue that form data was retrieved
			
			if(Active == true)
			{
				//Retrieve expire time

				string[] Time = DataSplit[1].Split("="[0]);
				string[] Calender = Time[1].Split("-"[0]);
				
				if(CurrentLanguage == "ENG")
					GUILayout.Label("License valid. Your license expires on " + Calender[2] + "/" + Calender[1] + "/" + Calender[0] + ".", GUILayout.Width(PopupWindowRect.width - 20));
				if(CurrentLanguage == "GER")
					GUILayout.Label("Lizenz gültig. Ihre Lizenz ist gültig bis " + Calender[2] + "/" + Calender[1] + "/" + Calender[0] + ".", GUILayout.Width(PopupWindowRect.width - 20));
				
				string label = "Continue";
			
				if(CurrentLanguage == "ENG")
					label = "Continue";
				if(CurrentLanguage == "GER")
					label = "Weiter";
				
				if(GUILayout.Button(label, "OptionsButton"))
				{
					//Push to player prefs / store data
					PlayerPrefs.SetString("Email", formEmailAddress);
					PlayerPrefs.SetString("LicenseNo", formHashedLicenseNo);
					
					var SaveDate = System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
					
					PlayerPrefs.SetString("LastCheck", SaveDate);
					
					var ExpireInfo = Calender[2] + "/" + Calender[1] + "/" + Calender[0];
					
					PlayerPrefs.SetString("ExpireDate", ExpireInfo);
					PlayerPrefs.SetString("LicenseValid", "True"); //License determined valid
					
					PlayerPrefs.SetString("PreviousInstall", "True");
					
					PlayerPrefs.Save();
					
					//Load the next level
					Application.LoadLevel("ProductSelection");
				}
			}
		}
	}
	
	public virtual bool GetFormActive ()
	{
		//Parse out active license check so can be used without GUI
		//This happens only in auto login
		string[] DataSplit =  formText.Split("|"[0]); //Split by seperation of sections & Data from Error
		
		//Split into individual information
		string[] FirstSplit = DataSplit[0].Split("="[0]);
		
		return(FirstSplit[1] == "TRUE");
	}
	
	public virtual Rect ClampToScreen (Rect RectToClamp)
	{
		//Clamp to screen
		RectToClamp.x = Mathf.Clamp(RectToClamp.x, -10, (Screen.width - RectToClamp.width) + 10);
		RectToClamp.y = Mathf.Clamp(RectToClamp.y, -10, (Screen.height - RectToClamp.height) + 10);

		return RectToClamp;
	}
	
	public virtual void InitialChecks ()
	{
		//Check after they have previously used the app & have valid license
		if(InitialCheck == true)
		{
			//Check formatted date so it can be compared
			var checkDate = System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
			string[] day_month_year = checkDate.Split("/"[0]);
			int year = int.Parse(day_month_year[2]);
			int month = int.Parse(day_month_year[1]);
			int day = int.Parse(day_month_year[0]);
			
			//check prefs
			formEmailAddress = PlayerPrefs.GetString("Email", string.Empty);
			formHashedLicenseNo = PlayerPrefs.GetString("LicenseNo", string.Empty);
			formPreviousInstall = PlayerPrefs.GetString("PreviousInstall", "False");
		
			string LastLicenseCheck = PlayerPrefs.GetString("LastCheck", string.Empty);
			
			if(formPreviousInstall == "False")
				InitialCheck = false; //No previous install, don't perform check
			else
			{
				//Try to perform check
				if(LastLicenseCheck != string.Empty)
				{
					//Convert to year
					string[] LastCheck_day_month_year = LastLicenseCheck.Split("/"[0]);
					int LastCheckyear = int.Parse(LastCheck_day_month_year[2]);
					int LastCheckmonth = int.Parse(LastCheck_day_month_year[1]);
					int LastCheckday = int.Parse(LastCheck_day_month_year[0]);
					
					StartCoroutine(Login());
					
					//Going to check how many days wasted since last check. LastCheck is last successful checkdate
					//Therefore when variables like like download timed out/ had no internet for etc then they will be OK for a month
					if(DownloadError != string.Empty) //Check for any download error
					{
						print("404 Error");
						
						TimeOutTimer += Time.deltaTime; //Start timing out
						
						if(TimeOutTimer > TimeOutTime || DownloadError == "Could not resolve host: license-server.example; Host not found")
						{
							//Timed out due to error, or no internet
							//Check if license still valid from last license check & its still valid for a month otherwise possibly expired
							if(month < LastCheckmonth + 1 && month != 1) //Within the month range, but not in January
							{
								print("Within 1 Month | " + PlayerPrefs.GetString("LicenseValid"));
								
								if(PlayerPrefs.GetString("LicenseValid") == "True")
								{
									//Within a month, within time validity license, display main loading screen
									print("Not Checked as within range, license valid on last check");
									Application.LoadLevel("ProductSelection");
								}
								else
								{
									InitialCheck = false;
								}
							}
							else
							{
								if (CurrentLanguage == "ENG")
									ErrorMessage = "We have not been able to check you license in the last month, please connect to the internet to validate your license.";
								if(CurrentLanguage == "GER")
									ErrorMessage = "Wir waren nicht in der Lage zu überprüfen, die Sie in den letzten Monaten zu lizenzieren , wenden Sie sich bitte an das Internet anschließen , um Ihre Lizenz zu überprüfen.";
								//Old License more than a month, make user reenter details
								InitialCheck = false;							
							}
						}
					}
					
					if(formText != string.Empty)
					{
						print("Checked license"); //Write to debug log that a license has been checked & retrieved from server
					 
						if(GetFormActive() == true)
						{
							
							//Replace text with useful column data
							var DataSplit =  formText.Split("|"[0]); //Split by seperation of sections & Data from Error
							
							//Write to debug log that a license has been checked & will move onto main menu
							print("Checked license valid");
							
							PlayerPrefs.SetString("LastCheck", checkDate); //Last check to valid date
							
							//Split into individual information
							//DataArray1 = Active
							//DataArray2 = Time
							string[] Time = DataSplit[1].Split("="[0]);
							string[] Calender = Time[1].Split("-"[0]);

							PlayerPrefs.SetString("Email", formEmailAddress);
							PlayerPrefs.SetString("LicenseNo", formHashedLicenseNo);
							
							var ExpireInformation = Calender[2] + "/" + Calender[1] + "/" + Calender[0];
							
							PlayerPrefs.SetString("ExpireDate", ExpireInformation);
							PlayerPrefs.SetString("LicenseValid", "True"); //License valid
							
							PlayerPrefs.Save();
							
							Application.LoadLevel("ProductSelection");
						}
						else
						{
							//License Valid is Invalid, send to login
							InitialCheck = false;
							
							PlayerPrefs.SetString("LicenseValid", "False");
							PlayerPrefs.Save();
						}
					}
				}
				else
					InitialCheck = false; //No last check, no checking
			}
		}
	}
    }
