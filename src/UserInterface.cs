/*
 * Draws the whole on-screen interface of the tank-cleaning simulation with Unity IMGUI, and turns
 * the edited text fields and selection indices into the confirmed values that other components
 * read. Start loads the language and an optional preset from PlayerPrefs, may randomise settings
 * for exhibition mode, and spawns the first washer. OnGUI redraws the header, statistics panels,
 * navigation bar and pop-up windows on every GUI event. LateUpdate handles window resizing, scene
 * switching and showing or hiding objects. Update drives the camera viewport, wash timer and time
 * scale, and applies the pending settings when ReStartPressed is set. UpdateTank applies the same
 * settings without a restart and tells a TankController to rebuild.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

[Serializable]
public class UserInterface : MonoBehaviour
{
  public GUISkin Skin;
  public Texture2D GradientImage;
  /// <summary>
  /// Reference resolution for scaling. WidthAdjustmentRatio is Screen.width divided by
  /// FullsizeWidth. HeightAdjustmentRatio is also derived from the width: Screen.width times
  /// OriginalAspectRatio, divided by FullsizeHeight. At 1280 pixels wide that gives 1280/1920 =
  /// 0.667 and 720/1080 = 0.667.
  /// </summary>
  public float FullsizeWidth = 1920;
  public float FullsizeHeight = 1080;
  public int HalfWidth = 960;
  public int HalfHeight = 540;
  public float WidthAdjustmentRatio;
  public float HeightAdjustmentRatio;
  /// <summary>
  /// Height-to-width ratio of the reference layout, 1080/1920. It converts the current width into
  /// the height the layout would have at that aspect.
  /// </summary>
  public float OriginalAspectRatio = 0.5625f;
  /// <summary>
  /// Header height at reference size. It is multiplied by HeightAdjustmentRatio wherever panels,
  /// the navigation bar, pop-ups and camera viewports are placed below the header.
  /// </summary>
  public float HeaderHeight = 157;
  /// <summary>
  /// Home, ProductSelection and Reset are toggles used as one-shot buttons. A click sets the flag,
  /// the next OnGUI pass acts on it and clears it, so the action runs one GUI pass after the click.
  /// </summary>
  public bool Home;
  public bool ProductSelection;
  public bool Reset;
  public bool ViewerOptions;
  /// <summary>
  /// Visibility of the simulation options window. PrevSim holds the value from the last LateUpdate,
  /// so ShowObjects or HideObjects is sent only when this changes.
  /// </summary>
  public bool SimOptions = true;
  bool PrevSim = true;
  /// <summary>
  /// True while the options window is shrunk to its title bar. SimWindowRestoreRect holds the size
  /// and position to return to.
  /// </summary>
  public bool SimOptionsMinimised;
  /// <summary>
  /// Exhibition mode hides the normal navigation buttons, shows a Return toggle instead, and widens
  /// the main camera viewport in Update.
  /// </summary>
  public bool Exhibition;
  public bool ChangeCamera;
  public bool ViewTank = true;
  public bool ViewWT = true;
  public bool ViewWD = true;
  public bool ViewRTWT = true;
  public bool ViewAg = true;
  /// <summary>
  /// Last applied agitator visibility. Agitator renderers are switched only when ViewAg differs
  /// from this.
  /// </summary>
  bool prevViewAg = true;
  public bool ViewBaf = true;
  public bool ViewVS = true;
  /// <summary>
  /// Camera objects indexed by CameraNumber. Element 0 is the main camera: Start, Update and Reset
  /// View size its viewport, and the zoom button reads its ClickAndDragSpin. CameraText and
  /// CameraTextGER are indexed by the same number.
  /// </summary>
  public GameObject[] cameras;
  public string[] CameraText;
  public string[] CameraTextGER = new string[5]{"Frei","Innen","Vorne","Seite","Oben"};
  public int CameraNumber;
  public int guiDepth;
  Vector2 OptionsScrollPosition = Vector2.zero;
  Vector2 ViewOptionsScrollPosition = Vector2.zero;
  /// <summary>
  /// Edit buffers for the tank size in metres: X is the diameter and Y the height. They are parsed
  /// into TankSize when settings are applied, then rewritten with the clamped values. Z is parsed
  /// from its own string only when TankShapeSel is 2; otherwise Z copies X.
  /// </summary>
  public string TankSizeX = "4.0";
  public string TankSizeY = "5.0";
  public string TankSizeZ = "4.0";
  /// <summary>
  /// Index into TankOrientation: 0 is vertical and 1 is horizontal. When settings are applied it
  /// becomes TankVertical.
  /// </summary>
  int TankOrientationSel;
  string[] TankOrientation = new string[2]{"Vertical","Horizontal"};
  string[] TankOrientationGER = new string[2]{"Vertikal","Horizontal"};
  public string WasherHeight = "2.0";
  public string SecondWasherHeight = "1.0";
  /// <summary>
  /// Index 0, 1 or 2 maps to TankShapeConfirmed "Curved", "Pointed" or "Square" when settings are
  /// applied.
  /// </summary>
  int TankShapeSel;
  public string[] TankShapes = new string[2]{"Standard","Cone Bottom"};
  public string[] TankShapesGER = new string[2]{"Standard","Konusboden"};
  string[] SecondWasherOptions = new string[2]{"Yes","No"};
  string[] SecondWasherOptionsGER = new string[2]{"Ja","Nein"};
  /// <summary>
  /// Index into the Yes/No options, so 0 means a second washer and the default 1 means none. It is
  /// copied to ActivateSecondWasher in the restart path of Update.
  /// </summary>
  int SecondWasher = 1;
  public string WaterPressure = "13";
  /// <summary>
  /// Playback speed labels. Update maps indices 0 to 4 onto SimSpeedConfirmed values 0.5, 1, 2, 5
  /// and 10.
  /// </summary>
  string[] SimSpeed = new string[5]{"0.5x","1x","2x","5x","10x"};
  int SimSpeedSel = 1;
  string[] FloodFill = new string[2]{"Yes","No"};
  string[] FloodFillGER = new string[2]{"Ja","Nein"};
  /// <summary>
  /// Yes/No index where 0 enables flood fill. The default 1 means no flood fill.
  /// </summary>
  int FloodFillSel = 1;
  /// <summary>
  /// Yes/No index where 0 sets RotAgConfirmed true when settings are applied.
  /// </summary>
  int RotAg;
  string[] RotAgOptions = new string[2]{"Yes","No"};
  string[] RotAgOptionsGER = new string[2]{"Ja","Nein"};
  int AgitatorType;
  string[] AgitatorTypeOptions = new string[3]{"Blades","Helix","Anchor"};
  string[] AgitatorTypeOptionsGER = new string[3]{"Klingen","Wendel","Anker"};
  int RetractorType;
  string[] RetractorTypeOptions = new string[8]{"RT 100","RT 150","RT 250","RT 500","3A 100","3A 150","3A 250","3A 500"};
  /// <summary>
  /// Pending tank extras chosen in the options window. They take effect only when copied into the
  /// matching Confirmed fields by Update or UpdateTank.
  /// </summary>
  bool AddBaf;
  bool AddAg;
  bool AddRT;
  /// <summary>
  /// Starts paused. While true, Update holds Time.timeScale at 0, which freezes the wash timer as
  /// well as everything driven by scaled time.
  /// </summary>
  public bool Paused = true;
  /// <summary>
  /// Request flag consumed by the next Update. That Update applies every pending edit, resets time
  /// and water, and clears the flag.
  /// </summary>
  public bool ReStartPressed;
  /// <summary>
  /// Counts how many times the restart block in Update has run. The options window shows Start
  /// while it is below 1 and Restart afterwards.
  /// </summary>
  public int HasRestarted;
  /// <summary>
  /// Parsed tank size in metres. Each axis is raised to at least 1 when settings are applied.
  /// </summary>
  public Vector3 TankSize = Vector3.zero;
  public bool TankVertical = true;
  /// <summary>
  /// Washer heights as parsed and clamped, measured from the top of the tank according to the
  /// options label.
  /// </summary>
  public float WasherHeightConfirmed = 2;
  public float SecondWasherHeightConfirmed = 1;
  /// <summary>
  /// Shape keyword derived from TankShapeSel. Its initial value matches index 0.
  /// </summary>
  public string TankShapeConfirmed = "Curved";
  public bool ActivateSecondWasher;
  public float WaterPressureConfirmed = 13;
  public float SimSpeedConfirmed = 1;
  public bool AddBafConfirmed;
  public bool AddAgConfirmed;
  public bool AddRTConfirmed;
  public bool FloodFillConfirmed = true;
  public GameObject FloodFillObject;
  public bool RotAgConfirmed = true;
  public string RetractorTypeConfirmed = "RT 100";
  /// <summary>
  /// Elapsed wash time in seconds of scaled game time. It grows only while the washer's cycle is
  /// incomplete, and it is reset on restart and on UpdateTank.
  /// </summary>
  public float CycleTime;
  int CycleTimeMins;
  int CycleTimeSecs;
  string CycleTimeText = string.Empty;
  /// <summary>
  /// Water used in cubic metres. This class resets it to zero and shows it in both m³ and litres.
  /// </summary>
  public float WaterUsed;
  public string ProductName = "TANKO JM800";
  public string PlayerPrefsProductName = "JM800";
  public float ProductSpecificWaterRatio = 1;
  /// <summary>
  /// Washer whose RotateCleaner.CycleComplete stops the timer and selects the status text. It is
  /// also the target of the zoom-inside button.
  /// </summary>
  public GameObject Washer;
  public int PopupWindowWidth = 600;
  public int PopupWindowHeight = 600;
  public Vector2 PopupWindowPos = Vector2.zero;
  /// <summary>
  /// Screen rectangles of the view and simulation option windows. They are set in Start, changed by
  /// dragging, resizing and minimising, and clamped every GUI pass.
  /// </summary>
  public Rect ViewWindowRect = new Rect(0,0,0,0);
  public Rect SimWindowRect = new Rect(0,0,0,0);
  public Rect SimWindowRestoreRect = new Rect(0,0,0,0);
  public ProductSettings ProductSettings;
  /// <summary>
  /// Set in Start to half of ProductSettings.MaxThrowDiameter.
  /// </summary>
  public float MaxDistance;
  public ZoomTo ZoomTo;
  public Transform ConnectObject;
  public Transform[] RetractorObject;
  public bool Finished;

  //ResizeWindow
  Event    e;
  /// <summary>
  /// Mouse positions converted to GUI coordinates, where y grows downward. MouseDelta is the
  /// per-frame movement used to resize windows.
  /// </summary>
  Vector2  prevMousePos   = Vector2.zero;
  Vector2  currentMousePos= Vector2.zero;
  Vector2  MouseDelta     = Vector2.zero;
  /// <summary>
  /// Set while the corner grip of the view or options window is held. They are kept only while
  /// MouseDown stays true.
  /// </summary>
  bool     ResizeView;
  bool     ResizeSim;
  bool     MouseDown;
	
	//RetractorMask
	bool    RTOne;
  /// <summary>
  /// Retractor flags copied into the public RT...Confirmed fields whenever settings are applied.
  /// </summary>
  bool    RTTwo;
  bool    RTThree;
  bool    RTFour;
  bool    RTFive;
  bool    RTSix;
  public bool    RTOneConfirmed;
  public bool    RTTwoConfirmed;
  public bool    RTThreeConfirmed;
  public bool    RTFourConfirmed;
  public bool    RTFiveConfirmed;
  public bool    RTSixConfirmed;
  
  public string[] PlayerPrefsResults;

  /// <summary>
  /// Pending asynchronous scene load started by the Home or Product Selection buttons. LateUpdate
  /// calls LoadLevel with LevelToLoad once it reports done.
  /// </summary>
  AsyncOperation async;
  string LevelToLoad = string.Empty;
  /// <summary>
  /// Whether the touch numberpad window is open. While it is open, its buffer is written into the
  /// focused text field on every GUI pass.
  /// </summary>
  bool keyboardOpen;
  /// <summary>
  /// Name of the focused IMGUI control and the text the keypad edits. The names come from the
  /// SetNextControlName calls in the options window.
  /// </summary>
  public string KeyboardFocus = string.Empty;
  public string OSKInputString = string.Empty;
  /// <summary>
  /// Focused control name from the last check. A change loads the newly focused field into
  /// OSKInputString.
  /// </summary>
  string PreviousGUIFocus = string.Empty;
  public Rect OSKWindowRect = new Rect(0,0,200,200);

  public string CurrentLanguage = "ENG";

  /// <summary>
  /// Parallel arrays indexed by SelectedWasher: the prefab to spawn, the name to list and the
  /// default pressure. They must have matching lengths.
  /// </summary>
  public GameObject[] WasherPrefabs;
  public string[] WasherNames;
  public float[] WasherDefaultPresures;
  public int SelectedWasher;
  /// <summary>
  /// Selection seen on the previous options pass. A difference reloads WaterPressure from the
  /// default for the new choice.
  /// </summary>
  int prevSelWasher;

  /// <summary>
  /// Parallel arrays indexed by SelectedRetractor, used in the same way as the washer arrays.
  /// </summary>
  public GameObject[] RetractorPrefabs;
  public string[] RetractorNames;
  public float[] RetractorDefaultPresures;
  public int SelectedRetractor;
  int prevSelRetractor;

  public bool SelectWasherType;
  public Rect WasherSelWindowRect = new Rect(0,0,200,200);
  public Vector2 WasherSelScrollPosition = Vector2.zero;
  public bool SelectRetractorType;
  public Rect RetractorSelWindowRect = new Rect(0,0,200,200);
  public Vector2 RetractorSelScrollPosition = Vector2.zero;

  /// <summary>
  /// Spawned washer instances. AddNewWasher grows this array and RebuildWashers removes destroyed
  /// entries. NoOfWashers is the length used when growing it.
  /// </summary>
  public GameObject[] Washers;
  public int NoOfWashers = 1;

  public GameObject ManholePrefab;
  /// <summary>
  /// Edit buffers for the nozzle size in metres. They are parsed only when Add is pressed.
  /// </summary>
  public string ManholeSizeX = "1.0";
  public string ManholeSizeY = "1.0";
  public string AgitatorSize = "3.75";

  /// <summary>
  /// Receivers of TurnAllOn when the options window first draws, and of TurnAllOff when it closes
  /// or the simulation starts.
  /// </summary>
  public GameObject FindAllPositioners;
  public GameObject FindAllLocalPositioners;

  /// <summary>
  /// Set on the first options-window draw after opening, so TurnAllOn is sent once per opening.
  /// Close, Cancel and restart clear it.
  /// </summary>
  public bool OptionsWindowPoppedUp;

  public GameObject AgitatorParent;

	public GameObject HODS;

  public void Start()
  {
		// The language is read here and again on every OnGUI pass, so a change stored by another
		// scene still takes effect. An empty value falls back to English.
		if(PlayerPrefs.GetString("Language")!=string.Empty)
			CurrentLanguage = PlayerPrefs.GetString("Language");
		else
			CurrentLanguage = "ENG";

    HalfWidth = Screen.width/2;
    HalfHeight = Screen.height/2;

    // Same scaling as in OnGUI, needed here because the camera and window rectangles below are
    // built before the first GUI pass.
    WidthAdjustmentRatio = Screen.width / FullsizeWidth;
    float PixelCurrentHeight = Screen.width * OriginalAspectRatio;
    HeightAdjustmentRatio = PixelCurrentHeight / FullsizeHeight;

    // Main camera viewport: 10 pixels in from each side and 25 from the bottom. The height leaves
    // room for the scaled header plus 80 pixels of bars.
    cameras[0].GetComponent<Camera>().pixelRect = new Rect(10,25, Screen.width-20, Screen.height - (HeaderHeight * HeightAdjustmentRatio+80));
    ProductName = ProductSettings.ProductName;
    MaxDistance = ProductSettings.MaxThrowDiameter/2;

    // Keypad and selection windows start 220 by 300 pixels, centred horizontally and resting on
    // the bottom edge.
    OSKWindowRect = new Rect(Screen.width/2-110,Screen.height-300,220,300);
    WasherSelWindowRect = new Rect(Screen.width/2-110,Screen.height-300,220,300);
    RetractorSelWindowRect = new Rect(Screen.width/2-110,Screen.height-300,220,300);

    PopupWindowWidth = 600;
    // At 1920 by 1080 the ratio is 1, so the pop-up is 1080 − (157 + 80) = 843 pixels high and
    // sits at y = 157 + 45 = 202. The simulation window goes at the left edge and the view window
    // flush with the right.
    PopupWindowHeight = (int)(Screen.height - (HeaderHeight * HeightAdjustmentRatio + 80));
    PopupWindowPos.x = 0;
    PopupWindowPos.y = HeaderHeight * HeightAdjustmentRatio + 45;
    SimWindowRect = new Rect(PopupWindowPos.x,PopupWindowPos.y,PopupWindowWidth,PopupWindowHeight);
    PopupWindowPos.x = Screen.width - PopupWindowWidth;
    ViewWindowRect = new Rect(PopupWindowPos.x,PopupWindowPos.y,PopupWindowWidth,PopupWindowHeight);

    print(PlayerPrefs.GetString("RENVOMEXSelectedProductName"));
    //Below is used to auto configure certain product types depending of what product you selected in the product selection tool;
    string SelectedProductName = PlayerPrefs.GetString("RENVOMEXSelectedProductName");
    // Spaces are stripped so the stored name can be matched by substring against washer names
    // stripped the same way below.
    SelectedProductName = Regex.Replace(SelectedProductName, @"( )+", string.Empty);

    // A preset from the selection tool is applied only when the stored name, not the stripped
    // copy, equals this product's PlayerPrefs name. The simulation then starts at once, and the
    // keys are deleted so the preset applies a single time.
    if (PlayerPrefs.GetString("RENVOMEXSelectedProductName") == PlayerPrefsProductName)
    {
      TankSizeX = PlayerPrefs.GetString("RENVOMEXTankSizeX");
      print(PlayerPrefs.GetString("RENVOMEXTankSizeX"));
      TankSizeY = PlayerPrefs.GetString("RENVOMEXTankSizeY");
      print(PlayerPrefs.GetString("RENVOMEXTankSizeY"));
      // A missing or non-numeric value makes TryParse write 0, which selects the first option.
      int.TryParse(PlayerPrefs.GetString("RENVOMEXTankOrientation"),out TankOrientationSel);
      print(PlayerPrefs.GetString("RENVOMEXTankOrientation"));
      int.TryParse(PlayerPrefs.GetString("RENVOMEXTankShape"),out TankShapeSel);
      print(PlayerPrefs.GetString("RENVOMEXTankShape"));
      if (PlayerPrefs.GetString("RENVOMEXBaffles") == "True")
        AddBaf = true;
      print(PlayerPrefs.GetString("RENVOMEXBaffles"));
      if (PlayerPrefs.GetString("RENVOMEXAgitators") == "True")
        AddAg = true;
      print(PlayerPrefs.GetString("RENVOMEXAgitators"));
      // GetInt returns 0 for a missing key. Only a count above 1 switches the second washer on.
      int TempInt = PlayerPrefs.GetInt("RENVOMEXNoOfWashers");
      if (TempInt > 1)
      {
        SecondWasher = 0;
        ActivateSecondWasher = true;
      }
      print(PlayerPrefs.GetInt("RENVOMEXNoOfWashers"));
      // Together with Paused false, this makes the next Update apply the loaded settings and run
      // immediately with the options window closed.
      ReStartPressed = true;
      Paused = false;
      SimOptions = false;
      PlayerPrefs.DeleteKey("RENVOMEXSelectedProductName");
      PlayerPrefs.DeleteKey("RENVOMEXSelectedProductName");
      PlayerPrefs.DeleteKey("RENVOMEXTankShape");
      PlayerPrefs.DeleteKey("RENVOMEXTankSizeX");
      PlayerPrefs.DeleteKey("RENVOMEXTankSizeY");
      PlayerPrefs.DeleteKey("RENVOMEXTankOrientation");
      PlayerPrefs.DeleteKey("RENVOMEXBaffles");
      PlayerPrefs.DeleteKey("RENVOMEXAgitators");
      PlayerPrefs.DeleteKey("RENVOMEXNoOfWashers");
    }

    //Randomises simluation settings for use in exhibition mode.
    print(PlayerPrefs.GetInt("ExbhibitionModeScene"));
    // Exhibition settings are randomised whenever the stored integer is at least 0; a missing key
    // counts as -1, so an ordinary launch stays out of exhibition mode.
    if(PlayerPrefs.GetInt("ExbhibitionModeScene", -1) >= 0)
    {
      // Diameter between 1 and 10 m, rounded to one decimal: 6.37 becomes 63.7, then 64, then 6.4.
      // The height is the diameter times a factor in [1, 2), for example 6.4 × 1.5 = 9.6. The
      // washer height is half the diameter, 3.2.
      float tempSize = Mathf.Round(UnityEngine.Random.Range(1.0f,10f)*10)/10;
      TankSizeX = string.Empty +tempSize;
      TankSizeY = string.Empty +Mathf.Round(tempSize*UnityEngine.Random.Range(1,2f)*10)/10;
      WasherHeight = string.Empty +Mathf.Round(tempSize/2*10)/10;
      // Rounding a random value in [0, 1] yields 0 or 1, so each choice is a coin flip. Baffles
      // and agitators are only ever switched on here, never off.
      TankOrientationSel = Mathf.RoundToInt(UnityEngine.Random.Range(0f,1f));
      TankShapeSel = Mathf.RoundToInt(UnityEngine.Random.Range(0f,1f));
      int BafMask = Mathf.RoundToInt(UnityEngine.Random.Range(0f,1f));
      if (BafMask == 1) AddBaf = true;
      int AgMask = Mathf.RoundToInt(UnityEngine.Random.Range(0f,1f));
      if (AgMask == 1) 
        AddAg = true;
      Exhibition = true;
      ReStartPressed = true;
      SimOptions = false;
      Paused = false;
    }
    

    // Picks the washer whose space-stripped name occurs in the selected product name. When several
    // match, the last one wins; when none match, SelectedWasher keeps its value.
    for(int i=0;i<WasherNames.Length;i++)
    {
      string WasherName = Regex.Replace(WasherNames[i], @"( )+", string.Empty);

      if (SelectedProductName.Contains(WasherName))
        SelectedWasher = i;
    }

    // Spawns the chosen washer so the scene has an instance before the first Update scans Washers.
    AddNewWasher();
  }

  public void LateUpdate()
  {
    // Input.mousePosition counts y from the bottom, but GUI rectangles count from the top, so both
    // samples are flipped before the frame's delta is taken.
    currentMousePos = Input.mousePosition;
    currentMousePos.y = Screen.height - currentMousePos.y;
    MouseDelta = currentMousePos - prevMousePos;
    prevMousePos = Input.mousePosition;
    prevMousePos.y = Screen.height - prevMousePos.y;

    // MouseDown is set on press and cleared on release at the end of this method. A resize flag
    // raised by a corner grip is dropped as soon as no press is being tracked.
    if(Input.GetMouseButtonDown(0))
      MouseDown = true;

    if(ResizeSim && !MouseDown)
      ResizeSim = false;

    if(ResizeView && !MouseDown)
      ResizeView = false;   

    if(ResizeView)
    {
      // Dragging moves the bottom-right corner. The width is kept between 250 and Screen.width +
      // 20, and the height between 300 and Screen.height + 20. With a 600-wide window and a
      // 30-pixel rightward move, the width becomes 630.
      ViewWindowRect.yMax += MouseDelta.y;
      ViewWindowRect.xMax += MouseDelta.x;
      if(ViewWindowRect.width < 250)
        ViewWindowRect.width = 250;
      if(ViewWindowRect.width > Screen.width+20)
        ViewWindowRect.width = Screen.width +20;
      if(ViewWindowRect.height < 300)
        ViewWindowRect.height = 300;
      if(ViewWindowRect.height > Screen.height+20)
        ViewWindowRect.height = Screen.height +20;

      // Reasserted so that a drag begun with the grip's RepeatButton survives until
      // GetMouseButtonUp below ends it.
      MouseDown=true;
    }
    if(ResizeSim)
    {
      SimWindowRect.yMax += MouseDelta.y;
      SimWindowRect.xMax += MouseDelta.x;
      if(SimWindowRect.width < 250)
        SimWindowRect.width = 250;
      if(SimWindowRect.width > Screen.width+20)
        SimWindowRect.width = Screen.width +20;
      if(SimWindowRect.height < 300)
        SimWindowRect.height = 300;
      if(SimWindowRect.height > Screen.height+20)
        SimWindowRect.height = Screen.height +20;
        
      MouseDown=true;
    }



    if(Input.GetMouseButtonUp(0))
      MouseDown = false;

    // LoadLevelAsync has already loaded the scene in the background. This by-name LoadLevel is
    // issued once the operation reports done.
    if(async != null && async.isDone)
      Application.LoadLevel(LevelToLoad);

    // HODS objects are shown or hidden only on the frame the options window opens or closes, not
    // every frame.
    if (PrevSim != SimOptions)
			if (SimOptions)
				HODS.SendMessage("ShowObjects", SendMessageOptions.DontRequireReceiver);
			else
				HODS.SendMessage("HideObjects", SendMessageOptions.DontRequireReceiver);
		PrevSim = SimOptions;
  }

  public void OnGUI()
  {
    e = Event.current;
		// Re-read on every GUI event. Each text below is drawn only when the language is exactly
		// "ENG" or "GER", so any other stored value shows neither.
		CurrentLanguage = PlayerPrefs.GetString("Language");
		if(CurrentLanguage == string.Empty)
			CurrentLanguage = "ENG";

    HalfWidth = Screen.width/2;
    HalfHeight = Screen.height/2;

    // Recomputed each pass so the layout follows window resizes.
    WidthAdjustmentRatio = Screen.width / FullsizeWidth;
    float PixelCurrentHeight = Screen.width * OriginalAspectRatio;
    HeightAdjustmentRatio = PixelCurrentHeight / FullsizeHeight;

    GUI.depth = guiDepth;
    GUI.skin = Skin;

    // The header and statistics panels are drawn before the windows, so the windows appear above
    // them.
    Header();
    ActiveSimulationWindow();

    if (ViewerOptions)
    {     
      // Window IDs: 1 for simulation options, 2 for view options, 100 for the keypad and 101 for
      // the washer or retractor list. Each rectangle is clamped after the window call so dragging
      // cannot push it off screen.
      if (CurrentLanguage == "ENG")
        ViewWindowRect = GUI.Window(2, ViewWindowRect, ViewOptionsWindow,"View Options","Outline");
      if (CurrentLanguage == "GER")
        ViewWindowRect = GUI.Window(2, ViewWindowRect, ViewOptionsWindow,"Optionen anzeigen","Outline");
      ViewWindowRect = ClampToScreen(ViewWindowRect);
    }

    if (SimOptions)
    {
      if (CurrentLanguage == "ENG")
        SimWindowRect = GUI.Window(1, SimWindowRect, OptionsWindow,"Simulation Options","Outline");
      if (CurrentLanguage == "GER")
        SimWindowRect = GUI.Window(1, SimWindowRect, OptionsWindow,"Simulationsoptionen","Outline");
      SimWindowRect = ClampToScreen(SimWindowRect);   
    }

    if(SelectWasherType)
    {
      if (CurrentLanguage == "ENG")
        WasherSelWindowRect = GUI.Window(101, WasherSelWindowRect, WasherSelWindow,"Washer Select","Outline");
      if (CurrentLanguage == "GER")
        WasherSelWindowRect = GUI.Window(101, WasherSelWindowRect, WasherSelWindow,"Easher Select","Outline");
      WasherSelWindowRect = ClampToScreen(WasherSelWindowRect);   
      // Keeps the selection list above the options window that opened it.
      GUI.BringWindowToFront(101);
    }
    if(SelectRetractorType)
    {
      if (CurrentLanguage == "ENG")
        RetractorSelWindowRect = GUI.Window(101, RetractorSelWindowRect, RetractorSelWindow,"Retractor Select","Outline");
      RetractorSelWindowRect = ClampToScreen(RetractorSelWindowRect);   
      GUI.BringWindowToFront(101);
    }

    GUILayout.BeginArea (new Rect(10, HeaderHeight * HeightAdjustmentRatio+10, Screen.width-20, 35));
    GUILayout.BeginHorizontal();

    // Navigation bar laid out as one row just under the header.
    if (!Exhibition)
    {
      // Acts on a Home click from the previous pass: it starts the async load, records the scene
      // name for LateUpdate and clears the flag.
      if(Home)
      {
        async = Application.LoadLevelAsync("ProductSelection");
        LevelToLoad = "ProductSelection";
        Home = false;
      }
      if (CurrentLanguage == "ENG")
        Home = GUILayout.Toggle(Home, "Home", "NavBarButton");
      if (CurrentLanguage == "GER")
        Home = GUILayout.Toggle(Home, "Home", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
      if(ProductSelection)
      {
        async = Application.LoadLevelAsync("SelectionTool");
        LevelToLoad = "SelectionTool";
        ProductSelection = false;
      }
      if (CurrentLanguage == "ENG")
        ProductSelection = GUILayout.Toggle(ProductSelection, "Product Selection", "NavBarButton");
      if (CurrentLanguage == "GER")
        ProductSelection = GUILayout.Toggle(ProductSelection, "Produktauswahl", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
      if (CurrentLanguage == "ENG")
        ViewerOptions = GUILayout.Toggle (ViewerOptions, "View Options", "NavBarButton");
      if (CurrentLanguage == "GER")
        ViewerOptions = GUILayout.Toggle (ViewerOptions, "Optionen anzeigen", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
      if (CurrentLanguage == "ENG")
        SimOptions = GUILayout.Toggle (SimOptions, "Simulation Options", "NavBarButton");
      if (CurrentLanguage == "GER")
        SimOptions = GUILayout.Toggle (SimOptions, "Simulationsoptionen", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
      // The label reflects the current state, and the toggle flips Paused. Update turns the new
      // value into Time.timeScale.
      if (Paused)
      {
        if (CurrentLanguage == "ENG")
          Paused = GUILayout.Toggle (Paused, "Resume Simulation", "NavBarButton");
        if (CurrentLanguage == "GER")
          Paused = GUILayout.Toggle (Paused, "Simulation wiederaufnehmen", "NavBarButton");
      }
      else
      {
        if (CurrentLanguage == "ENG")
          Paused = GUILayout.Toggle (Paused, "Pause Simulation", "NavBarButton");
        if (CurrentLanguage == "GER")
          Paused = GUILayout.Toggle (Paused, "Simulation Pause", "NavBarButton");
      }
      GUILayout.Label("","NavBarSpacer");
      string RestartText = "Restart Simulation";
      if (CurrentLanguage == "ENG")
        RestartText = "Restart Simulation";
      if (CurrentLanguage == "GER")
        RestartText = "Simulation neu starten";
      // Restart applies all pending edits on the next Update without pausing.
      if( GUILayout.Button(RestartText, "NavBarButton"))
        ReStartPressed = true;
      GUILayout.Label("","NavBarSpacer");

      // Reset pauses and applies, so the simulation is rebuilt but left stopped.
      if(Reset)
      {
        Paused = true;
        ReStartPressed = true;
        Reset = false;
      }
      if (CurrentLanguage == "ENG")
        Reset = GUILayout.Toggle (Reset, "Reset Simulation", "NavBarButton");
      if (CurrentLanguage == "GER")
        Reset = GUILayout.Toggle (Reset, "Simulation zurücksetzen", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
      if (CurrentLanguage == "ENG")
        Exhibition = GUILayout.Toggle (Exhibition, "Exhibition Mode", "NavBarButton");
      if (CurrentLanguage == "GER")
        Exhibition = GUILayout.Toggle (Exhibition, "Exhibitionsmodus", "NavBarButton");
      GUILayout.Label("","NavBarSpacer");
    }
    else
    {
      // In exhibition mode only this toggle is drawn. Unticking it clears Exhibition and brings
      // the full bar back on the next pass.
      if (CurrentLanguage == "ENG")
        Exhibition = GUILayout.Toggle (Exhibition, "Return", "NavBarButton");
      if (CurrentLanguage == "GER")
        Exhibition = GUILayout.Toggle (Exhibition, "Rückkehr", "NavBarButton");
    }
    GUILayout.EndHorizontal();
    GUILayout.EndArea();

    // When focus moves to a named field, the keypad buffer is seeded with that field's text, so
    // keypad edits continue from what is shown.
    if(PreviousGUIFocus!=GUI.GetNameOfFocusedControl())
    {
      if(GUI.GetNameOfFocusedControl()=="TankDiameter")
        OSKInputString = TankSizeX;
      if(GUI.GetNameOfFocusedControl()=="TankHeight")
        OSKInputString = TankSizeY;
      if(GUI.GetNameOfFocusedControl()=="WasherHeight")
        OSKInputString = WasherHeight;
      if(GUI.GetNameOfFocusedControl()=="SecondWasherHeight")
        OSKInputString = SecondWasherHeight;
      if(GUI.GetNameOfFocusedControl()=="WaterPressure")
        OSKInputString = WaterPressure;
      KeyboardFocus = GUI.GetNameOfFocusedControl();
      PreviousGUIFocus = GUI.GetNameOfFocusedControl();
    }
    if(keyboardOpen)
    {
      if (CurrentLanguage == "ENG")
        OSKWindowRect = GUI.Window(100,OSKWindowRect,OSK,"Numberpad","Outline");
      if (CurrentLanguage == "GER")
        OSKWindowRect = GUI.Window(100,OSKWindowRect,OSK,"Zahlentastatur","Outline");
      OSKWindowRect = ClampToScreen(OSKWindowRect);   
      GUI.BringWindowToFront(100);
      // While the keypad is open, its buffer overwrites the focused field on every pass. Fields
      // with other names, such as the agitator height or nozzle size, are not written back.
      if(KeyboardFocus=="TankDiameter")
        TankSizeX = OSKInputString;
      if(KeyboardFocus=="TankHeight")
        TankSizeY = OSKInputString;
      if(KeyboardFocus=="WasherHeight")
        WasherHeight = OSKInputString;
      if(KeyboardFocus=="SecondWasherHeight")
        SecondWasherHeight = OSKInputString;
      if(KeyboardFocus=="WaterPressure")
        WaterPressure = OSKInputString;

    }
  }

  public void WasherSelWindow(int windowID)
  {
    if (GUI.Button(new Rect(175,10,25,25),"","CloseButtonNone"))
      SelectWasherType = false;

    GUILayout.BeginArea(new Rect(20,45,180,255));
    WasherSelScrollPosition = GUILayout.BeginScrollView(WasherSelScrollPosition,GUILayout.Height(245));
    // Writing SelectedWasher here is all the list does. The options window notices the change
    // through prevSelWasher and loads that washer's default pressure, and AddNewWasher spawns it.
    SelectedWasher = GUILayout.SelectionGrid(SelectedWasher,WasherNames,1,"OptionsButton");
    GUILayout.EndScrollView();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
   
    GUI.DragWindow();
  }

  public void RetractorSelWindow(int windowID)
  {
    if (GUI.Button(new Rect(175,10,25,25),"","CloseButtonNone"))
      SelectRetractorType = false;

    GUILayout.BeginArea(new Rect(20,45,180,255));
    RetractorSelScrollPosition = GUILayout.BeginScrollView(RetractorSelScrollPosition,GUILayout.Height(245));
    // Works like the washer list, with the selection feeding AddNewRetractor and the retractor's
    // default pressure.
    SelectedRetractor = GUILayout.SelectionGrid(SelectedRetractor,RetractorNames,1,"OptionsButton");
    GUILayout.EndScrollView();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
   
    GUI.DragWindow();
  }

  public void OSK(int windowID)
  {
    if (GUI.Button(new Rect(175,10,25,25),"","CloseButtonNone")) 
      keyboardOpen = false;

    GUILayout.BeginArea(new Rect(10,35,200,255));
    GUILayout.FlexibleSpace();

    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    // Each key appends its character to OSKInputString. OnGUI then copies the buffer into the
    // focused field.
    if(GUILayout.Button("7","OSKbutton"))
      OSKInputString += "7";
    if(GUILayout.Button("8","OSKbutton"))
      OSKInputString += "8";
    if(GUILayout.Button("9","OSKbutton"))
      OSKInputString += "9";
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    if(GUILayout.Button("4","OSKbutton"))
      OSKInputString += "4";
    if(GUILayout.Button("5","OSKbutton"))
      OSKInputString += "5";
    if(GUILayout.Button("6","OSKbutton"))
      OSKInputString += "6";
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    if(GUILayout.Button("1","OSKbutton"))
      OSKInputString += "1";
    if(GUILayout.Button("2","OSKbutton"))
      OSKInputString += "2";
    if(GUILayout.Button("3","OSKbutton"))
      OSKInputString += "3";    
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    if(GUILayout.Button("0","OSKbutton"))
      OSKInputString += "0";
    if(GUILayout.Button(".","OSKbutton"))
      OSKInputString += ".";
    // Removes the last character and does nothing on an empty buffer, so Substring never gets a
    // negative length.
    if(GUILayout.Button("Del","OSKbutton") && OSKInputString.Length > 0)
      OSKInputString = OSKInputString.Substring(0,OSKInputString.Length-1);
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();

    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
   
    GUI.DragWindow();

  }

  public void ViewOptionsWindow(int windowID)
  {

    // Close and resize buttons are placed from the window's current size, so they stay in its
    // corners as it is resized.
    if (GUI.Button(new Rect(ViewWindowRect.width-35,10,25,25),"","CloseButtonNone"))
      ViewerOptions = false;

    if (GUI.RepeatButton(new Rect(ViewWindowRect.width-25,ViewWindowRect.height-25,15,15),"","CloseButtonNone"))
      ResizeView = true;

    GUILayout.BeginArea(new Rect(10,35,ViewWindowRect.width-20,ViewWindowRect.height-70));
    ViewOptionsScrollPosition = GUILayout.BeginScrollView(ViewOptionsScrollPosition,GUILayout.Height(ViewWindowRect.height-70));
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label ("Change Camera", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Kamera ändern", GUILayout.Width (180));
    int prevCameraNumber = CameraNumber;
    if (CurrentLanguage == "ENG")
      CameraNumber = GUILayout.SelectionGrid (CameraNumber, CameraText, 5, "OptionsButton");
    if (CurrentLanguage == "GER")
      CameraNumber = GUILayout.SelectionGrid (CameraNumber, CameraTextGER, 5, "OptionsButton");
    // Cameras are switched only when the selection changed this pass. The chosen one is activated
    // and given the standard viewport, and all others are deactivated.
    if (CameraNumber != prevCameraNumber)
    {
      for (int i=0; i<cameras.Length; i++)
      {
        if (i == CameraNumber)
        {
          cameras [i].active = true;
          cameras [i].GetComponent<Camera> ().pixelRect = new Rect (10, 25, Screen.width - 20, Screen.height - (HeaderHeight * HeightAdjustmentRatio + 80));
        }
        else
          cameras [i].active = false;
      }
    }

    GUILayout.EndHorizontal();

    GUILayout.Box(string.Empty,"HorizontalLine");

		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		if (CurrentLanguage == "ENG")
      GUILayout.Label ("Simulation Playback Speed", GUILayout.Width (180));
		if (CurrentLanguage == "GER")
      GUILayout.Label ("Wiedergabe-Geschwindigkeit Simulation", GUILayout.Width (180));
		SimSpeedSel = GUILayout.SelectionGrid (SimSpeedSel, SimSpeed, 5, "OptionsButton");
		GUILayout.EndHorizontal ();
      
		GUILayout.Box(string.Empty,"HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Show Water", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
		ViewWD = GUILayout.Toggle (ViewWD, "Water Droplets", "OptionsButton");
    if (CurrentLanguage == "GER")
    ViewWD = GUILayout.Toggle (ViewWD, "Wassertröpfchen", "OptionsButton");
    if (CurrentLanguage == "ENG")
		ViewWT = GUILayout.Toggle (ViewWT, "Washer Trails", "OptionsButton");
    if (CurrentLanguage == "GER")
		ViewWT = GUILayout.Toggle (ViewWT, "Strahlenverlauf Reinigungsgerät", "OptionsButton");
		
		// Greys out the retractor-trail toggle until a retractor has been confirmed. GUI.enabled
		// is restored right after so later controls stay usable.
		if (!AddRTConfirmed)
			GUI.enabled = false;
		
    if (CurrentLanguage == "ENG")
		ViewRTWT = GUILayout.Toggle (ViewRTWT, "Retractor Trails", "OptionsButton");
    if (CurrentLanguage == "GER")
		ViewRTWT = GUILayout.Toggle (ViewRTWT, "Strahlenverlauf Retraktor", "OptionsButton");
		GUI.enabled = true;
		
		GUILayout.EndHorizontal ();
		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    
    if (CurrentLanguage == "ENG")
		  GUILayout.Label ("Tank", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Behälter", GUILayout.Width (180));
		
    if (CurrentLanguage == "ENG")
		ViewTank = GUILayout.Toggle (ViewTank, "Show Tank", "OptionsButton");
    if (CurrentLanguage == "GER")
		ViewTank = GUILayout.Toggle (ViewTank, "Behälter anzeigen", "OptionsButton");
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Tank Extras", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
        GUILayout.Label ("Behälterextras", GUILayout.Width (180));
		
		if (!AddAgConfirmed)
			GUI.enabled = false;
      
    if (CurrentLanguage == "ENG")
  		ViewAg = GUILayout.Toggle (ViewAg, "Show Agitators", "OptionsButton");
    if (CurrentLanguage == "GER")
        ViewAg = GUILayout.Toggle (ViewAg, "Rührwerke anzeigen", "OptionsButton");

		// Sets the enabled state of every MeshRenderer under AgitatorParent, but only when the
		// toggle changed.
		if(ViewAg!=prevViewAg)
		{
			MeshRenderer[] MeshRenderArray;
			MeshRenderArray = AgitatorParent.GetComponentsInChildren<MeshRenderer>();
			int i = 0;
			if(ViewAg)
			{
				for(i=0;i<MeshRenderArray.Length;i++)
					MeshRenderArray[i].enabled = true;
			}
			else
			{
				for(i=0;i<MeshRenderArray.Length;i++)
					MeshRenderArray[i].enabled = false;
			}
			prevViewAg = ViewAg;
		}
		GUI.enabled = true;
		
		if (!AddBafConfirmed)
			GUI.enabled = false;
    if (CurrentLanguage == "ENG")
		  ViewBaf = GUILayout.Toggle (ViewBaf, "Show Baffles", "OptionsButton");
    if (CurrentLanguage == "GER")
      ViewBaf = GUILayout.Toggle (ViewBaf, "Prallbleche anzeigen", "OptionsButton");
		GUI.enabled = true;
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty,"HorizontalLine");
		GUILayout.Space(20);
		GUILayout.Box(string.Empty,"HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Zoom To", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Zoomen auf", GUILayout.Width (180));
		
		// The zoom target becomes the washer, and the destination distance is the negative of
		// (camera distance − 10). With a distance of 25 that gives −15.
		ClickAndDragSpin tempCameraSetting = (ClickAndDragSpin)cameras [0].GetComponent (typeof(ClickAndDragSpin));
		if (GUILayout.Button ("Inside", "OptionsButton"))		{
			ZoomTo.target = Washer.transform;
			ViewerOptions = false;
			ZoomTo.ZoomNow = true;
			ZoomTo.DestZDist = -(tempCameraSetting.distance - 10);
			ZoomTo.Reset = true;
		}

		GUILayout.EndHorizontal ();
		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Reset View", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Ansicht zurücksetzen", GUILayout.Width (180));
		
		string ResetText = "Reset";
    if (CurrentLanguage == "ENG")
      ResetText = "Reset";
    if (CurrentLanguage == "GER")
      ResetText = "Zurücksetzen";

		// Returns to camera 0 with its standard viewport, closes the window and zooms back to
		// ZoomTo.resetTarget at distance 0.
		if (GUILayout.Button (ResetText, "OptionsButton")) {
			CameraNumber = 0;
			
			for (int i=0; i<cameras.Length; i++) {
				if (i == 0){
					cameras [i].active = true;
					cameras [i].GetComponent<Camera> ().pixelRect = new Rect (10, 25, Screen.width - 20, Screen.height - (HeaderHeight * HeightAdjustmentRatio + 80));
				}else
					cameras [i].active = false;
			}
			
			ViewerOptions = false;
			
			ZoomTo.target = ZoomTo.resetTarget;
			ZoomTo.ZoomNow = true;
			ZoomTo.Reset = true;
			ZoomTo.DestZDist = 0;
		}
		
		GUILayout.EndHorizontal ();
		GUILayout.Box (string.Empty, "HorizontalLine");
    GUILayout.EndScrollView();
    GUILayout.EndArea();

    GUI.DragWindow();
  }
  
  public void Header()
  {
    // Title label centred vertically in the scaled header, with a footer row pinned to the bottom
    // 25 pixels.
    GUI.Label(new Rect(20,HeaderHeight*HeightAdjustmentRatio/2-30,165,60),"Interactive Simulation","ProductLabel");

    GUILayout.BeginArea (new Rect(5,Screen.height-25,Screen.width-10,25));
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label ("Member of Contoso Holdings","FooterLeft");
    if (CurrentLanguage == "GER")
    GUILayout.Label ("Ein Unternehmen der Contoso Holdings","FooterLeft");
    // The year comes from the system clock on each pass.
    GUILayout.Label ("Copyright © " + System.DateTime.Now.ToString("yyyy") + " Fabrikam Industrial Ltd","FooterRight");
    GUILayout.EndHorizontal();
    GUILayout.EndArea();
  }
  
  public void ActiveSimulationWindow()
  {
    
    float tempWindowStretch = 10;
    float tempBoxStretch = 0;
    // In exhibition mode both panels lose their 10-pixel margin and grow by 10 pixels. Their
    // contents shift down by 5 to stay centred.
    if (Exhibition)
    {
      tempWindowStretch = 0;
      tempBoxStretch = 10;
    }
    GUI.Box(new Rect(tempWindowStretch,HeaderHeight*HeightAdjustmentRatio+55,280+tempBoxStretch,180+tempBoxStretch),string.Empty);
    GUILayout.BeginArea(new Rect(15,HeaderHeight*HeightAdjustmentRatio+65+tempBoxStretch/2,270,Screen.height-HeaderHeight+40));

    if (CurrentLanguage == "ENG")
      GUILayout.Label("Simulation Statistics","InfoDisplayHighlight");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Simulationsstatistik","InfoDisplayHighlight");

    GUILayout.Box(string.Empty,"HorizontalLine");
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Water Pressure: ","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Wasserdruck: ","InfoDisplay");
    GUILayout.Label(string.Empty + WaterPressureConfirmed + " bar ","InfoDisplayHighlight");
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Water Consumption: ","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Wasserverbrauch: ","InfoDisplay");
    // Shown with two decimals in m³ and as whole litres: 1.234 reads as 1.23m³ / 1234L.
    GUILayout.Label(string.Empty + WaterUsed.ToString("F2") + "m³ / " + (WaterUsed*1000).ToString("F0") + "L","InfoDisplayHighlight");
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Wash Time: ","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Waschzeit: ","InfoDisplay");
    GUILayout.Label(string.Empty + CycleTimeText,"InfoDisplayHighlight");
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Simulation Status: ","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Simulationsstatus: ","InfoDisplay");

    // Status rules: Paused wins. Otherwise the washer's CycleComplete decides between In Progress
    // and Finished, except for the one special-cased ProductName, which always shows In Progress.
    // Finished is stored for other components.
    if (Paused)
    {
      if (CurrentLanguage == "ENG")
        GUILayout.Label("Paused","InfoDisplayHighlight");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Angehalten","InfoDisplayHighlight");
    }
    else
      if (ProductName != "DALRAVEX RT")
        if (!Washer.GetComponent<RotateCleaner>().CycleComplete)
        {
          if (CurrentLanguage == "ENG")
            GUILayout.Label("In Progress","InfoDisplayHighlight");
          if (CurrentLanguage == "GER")
            GUILayout.Label("In Bearbeitung","InfoDisplayHighlight");
          Finished = false;
        }
        else
        {
          if (CurrentLanguage == "ENG")
            GUILayout.Label("Finished","InfoDisplayHighlight");
          if (CurrentLanguage == "GER")
            GUILayout.Label("Fertig","InfoDisplayHighlight");
          Finished = true;
        }
      else
    {
      if (CurrentLanguage == "ENG")
        GUILayout.Label("In Progress","InfoDisplayHighlight");
      if (CurrentLanguage == "GER")
        GUILayout.Label("In Bearbeitung","InfoDisplayHighlight");
      Finished = false;
    }
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Playback Speed","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Wiedergabe-Geschwindigkeit","InfoDisplay");
    GUILayout.Label(string.Empty + SimSpeedConfirmed + " x","InfoDisplayHighlight");
    GUILayout.EndHorizontal();

    GUILayout.EndArea();

    GUI.Box(new Rect(Screen.width-(290+tempBoxStretch),HeaderHeight*HeightAdjustmentRatio+55,280+tempBoxStretch,180+tempBoxStretch),string.Empty);
    GUILayout.BeginArea(new Rect(Screen.width-280,HeaderHeight*HeightAdjustmentRatio+65+tempBoxStretch/2,260,Screen.height-HeaderHeight+40));
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Simulation Info","InfoDisplayHighlight");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Simulationsinfo","InfoDisplayHighlight");
    GUILayout.Box(string.Empty,"HorizontalLine");

    if (Exhibition)
    {
      GUILayout.BeginHorizontal();
      if (CurrentLanguage == "ENG")
        GUILayout.Label("Exhibition Mode: ","InfoDisplay");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Exhibitionsmodus: ","InfoDisplay");
      if (CurrentLanguage == "ENG")
        GUILayout.Label("On","InfoDisplayHighlight");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Auf","InfoDisplayHighlight");
      GUILayout.EndHorizontal();
    }
    else
    {
      GUILayout.BeginHorizontal();
      if (CurrentLanguage == "ENG")
        GUILayout.Label("Current View: ","InfoDisplay");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Aktuelle Ansicht: ","InfoDisplay");
      // CameraNumber indexes the label arrays directly, so it must stay below their length.
      if (CurrentLanguage == "ENG")
        GUILayout.Label(string.Empty + CameraText[CameraNumber],"InfoDisplayHighlight");
      if (CurrentLanguage == "GER")
        GUILayout.Label(string.Empty + CameraTextGER[CameraNumber],"InfoDisplayHighlight");
      GUILayout.EndHorizontal();
    }
    
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Tank Size: ","InfoDisplay");
    if (CurrentLanguage == "GER")
      GUILayout.Label("Behältergröße: ","InfoDisplay");
    GUILayout.Label(string.Empty + TankSize.x + "m x " + TankSize.y + "m","InfoDisplayHighlight");
    GUILayout.EndHorizontal();

    // The pressure legend gradient is omitted for the same special-cased product.
    if (ProductName != "DALRAVEX RT")
    {
      GUILayout.BeginHorizontal();
      if (CurrentLanguage == "ENG")
        GUILayout.Label("Pressure on Tank Walls: ","InfoDisplay");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Druck auf Behälterwände: ","InfoDisplay");
      GUILayout.EndHorizontal();
      GUILayout.Label(GradientImage,"InfoDisplayHighlight");
      GUILayout.BeginHorizontal();
      if (CurrentLanguage == "ENG")
        GUILayout.Label("| High Pressure ","InfoDisplayHighlight");
      if (CurrentLanguage == "GER")
        GUILayout.Label("| Hoher Druck ","InfoDisplayHighlight");
      if (CurrentLanguage == "ENG")
        GUILayout.Label("Low Pressure |","InfoDisplayHighlightRight");
      if (CurrentLanguage == "GER")
        GUILayout.Label("Niedriger Druck |","InfoDisplayHighlightRight");
      GUILayout.EndHorizontal();
    }
    
    GUILayout.EndArea();
  }

  public void OptionsWindow(int windowID)
  {

    // Runs on the first draw after the window opens. Close, Cancel and the Start or Restart
    // buttons clear the flag and send TurnAllOff.
    if(!OptionsWindowPoppedUp){
      FindAllPositioners.SendMessage("TurnAllOn", SendMessageOptions.DontRequireReceiver);
      FindAllLocalPositioners.SendMessage("TurnAllOn", SendMessageOptions.DontRequireReceiver);
      OptionsWindowPoppedUp = true;
    }
   
    // The first click saves the rectangle and shrinks the window to a 200 by 36 strip at the
    // bottom-left. The next click restores the saved rectangle.
    if (GUI.Button(new Rect(SimWindowRect.width-50,10,25,25),"","MinimiseWindowButton"))
      if (!SimOptionsMinimised)
      {
        SimWindowRestoreRect = SimWindowRect;
        SimWindowRect.width = 200;
        SimWindowRect.height = 36;
        SimWindowRect.x = 0;
        SimWindowRect.y = Screen.height-60;
        SimOptionsMinimised = true;
      }
      else
      {
        SimWindowRect = SimWindowRestoreRect;
        SimOptionsMinimised = false;
      }

    if (GUI.Button(new Rect(SimWindowRect.width-35,10,25,25),"","CloseButtonNone"))
    {
      SimOptions = false;
      Paused = false;
      FindAllPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      FindAllLocalPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      OptionsWindowPoppedUp = false;
    }

    if (GUI.RepeatButton(new Rect(SimWindowRect.width-25,SimWindowRect.height-25,15,15),"","CloseButtonNone"))
      ResizeSim = true;

    // A minimised window keeps only the buttons above, which are drawn before this return.
    if (SimOptionsMinimised)
      return;

    GUILayout.BeginArea(new Rect(10,35,SimWindowRect.width-20,SimWindowRect.height-70));
    OptionsScrollPosition = GUILayout.BeginScrollView(OptionsScrollPosition,GUILayout.Height(SimWindowRect.height-70));

    if (CurrentLanguage == "ENG")
      keyboardOpen = GUILayout.Toggle (keyboardOpen, "Open Touch Keypad", "OptionsButton");
    if (CurrentLanguage == "GER")
      keyboardOpen = GUILayout.Toggle (keyboardOpen, "Touch-Tastatur öffnen", "OptionsButton");
    GUILayout.Box(string.Empty,"HorizontalLine");
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Tank Shape",GUILayout.Width(180));
    if (CurrentLanguage == "GER")
      GUILayout.Label("Behälterform",GUILayout.Width(180));
    if (CurrentLanguage == "ENG")
      TankShapeSel = GUILayout.SelectionGrid(TankShapeSel,TankShapes,3,"OptionsButton");
    if (CurrentLanguage == "GER")
      TankShapeSel = GUILayout.SelectionGrid(TankShapeSel,TankShapesGER,3,"OptionsButton");
    GUILayout.EndHorizontal();
    GUILayout.Box(string.Empty,"HorizontalLine");
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Tank Size <i>(diameter, height)</i>",GUILayout.Width(180));
    if (CurrentLanguage == "GER")
      GUILayout.Label("Behältergröße <i>(Durchmesser, Höhe)</i>",GUILayout.Width(180));
    // These control names let OnGUI link focus to the keypad. A TextField limit of 5 caps typed
    // input at five characters, for example 12.50.
    GUI.SetNextControlName("TankDiameter");
    TankSizeX = GUILayout.TextField(TankSizeX,5,GUILayout.Width(50));
    GUILayout.Label("(m)");
    GUI.SetNextControlName("TankHeight");
    TankSizeY = GUILayout.TextField(TankSizeY,5,GUILayout.Width(50));
    GUILayout.Label("(m)");
    GUILayout.EndHorizontal();
    GUILayout.Box(string.Empty, "HorizontalLine");
    GUILayout.BeginHorizontal();
    if (CurrentLanguage == "ENG")
      GUILayout.Label("Tank Orientation",GUILayout.Width(180));
    if (CurrentLanguage == "GER")
      GUILayout.Label("Behälterausrichtung",GUILayout.Width(180));
    if (CurrentLanguage == "ENG")
      TankOrientationSel = GUILayout.SelectionGrid(TankOrientationSel,TankOrientation,2,"OptionsButton");
    if (CurrentLanguage == "GER")
      TankOrientationSel = GUILayout.SelectionGrid(TankOrientationSel,TankOrientationGER,2,"OptionsButton");
    GUILayout.EndHorizontal();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
      GUILayout.Label ("Tank Additions", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Behältererweiterungen", GUILayout.Width (180));
		// Shape index 2 forces baffles off and greys the toggle.
		if (TankShapeSel == 2) {
			GUI.enabled = false;
			AddBaf = false;
		} 
    if (CurrentLanguage == "ENG")
  		AddBaf = GUILayout.Toggle (AddBaf, "Baffles", "OptionsButton");
    if (CurrentLanguage == "GER")
    AddBaf = GUILayout.Toggle (AddBaf, "Prallbleche", "OptionsButton");
		GUI.enabled = true;
    if (CurrentLanguage == "ENG")
  		AddAg = GUILayout.Toggle (AddAg, "Agitators", "OptionsButton");
    if (CurrentLanguage == "GER")
      AddAg = GUILayout.Toggle (AddAg, "Rührwerke", "OptionsButton");
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
		// With agitators off, the type, rotation and height controls are greyed until GUI.enabled
		// is reset further down.
		if (!AddAg)
			GUI.enabled = false;
		GUILayout.Label ("Agitator Type", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		AgitatorType = GUILayout.SelectionGrid (AgitatorType, AgitatorTypeOptions, 3, "OptionsButton");
    if (CurrentLanguage == "GER")
      AgitatorType = GUILayout.SelectionGrid (AgitatorType, AgitatorTypeOptionsGER, 3, "OptionsButton");
		// Sent on every GUI pass, not only on change. The agitator model therefore tracks the
		// toggle and type immediately, before any apply.
		if(AddAg)
			AgitatorParent.SendMessage("ActivateModel",AgitatorType,SendMessageOptions.DontRequireReceiver);
		else
			AgitatorParent.SendMessage("DeactivateModel",SendMessageOptions.DontRequireReceiver);
		GUILayout.EndHorizontal ();
		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
      GUILayout.Label ("Rotate Agitator", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
		  GUILayout.Label ("Rührwerk drehen", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
		  RotAg = GUILayout.SelectionGrid (RotAg, RotAgOptions, 2, "OptionsButton");
    if (CurrentLanguage == "GER")
		  RotAg = GUILayout.SelectionGrid (RotAg, RotAgOptionsGER, 2, "OptionsButton");
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Height", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
        GUILayout.Label ("Height", GUILayout.Width (180));
    GUI.SetNextControlName("AgitatorHeight");
		AgitatorSize = GUILayout.TextField (AgitatorSize,5,GUILayout.Width(50));
		GUILayout.Label("(m)");
		// The size is parsed and sent to AgitatorParent only when the button is pressed.
		if(GUILayout.Button("Update Size","OptionsButton")){
			float tempAgitatorSize;
			if(!float.TryParse(AgitatorSize,out tempAgitatorSize)) tempAgitatorSize = 1.1f;
			AgitatorParent.SendMessage("SetSize",tempAgitatorSize,SendMessageOptions.DontRequireReceiver);
		}
		GUILayout.EndHorizontal ();
		GUI.enabled = true;
		
		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();

    string tempUpdate = "Update";
    if (CurrentLanguage == "GER")
      tempUpdate = "Update";
		if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Update Tank", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Update Tank", GUILayout.Width (180));
		// Applies the edited tank settings immediately without restarting the run counter. See
		// UpdateTank.
		if (GUILayout.Button (tempUpdate, "OptionsButton"))
			UpdateTank ();
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Add Nozzle", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Add Nozzle", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Size", GUILayout.Width (50));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Size", GUILayout.Width (50));
    GUI.SetNextControlName("Size");
		ManholeSizeX = GUILayout.TextField (ManholeSizeX, 5, GUILayout.Width (50));
		GUILayout.Label ("(m)");
		ManholeSizeY = GUILayout.TextField (ManholeSizeY, 5, GUILayout.Width (50));
		GUILayout.Label ("(m)");
    // Spawns a nozzle scaled from the two size fields. Only one of the two language blocks draws
    // its button.
    if (CurrentLanguage == "ENG")
		if (GUILayout.Button ("Add", "OptionsButton"))
			AddNewManhole ();
    if (CurrentLanguage == "GER")
    if (GUILayout.Button ("Add", "OptionsButton"))
      AddNewManhole ();
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Select Washer Type", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Select Washer Type", GUILayout.Width (180));
		if (CurrentLanguage == "ENG")
      GUILayout.Label ("Selected washer: "+ WasherNames[SelectedWasher]);
		if (CurrentLanguage == "GER")
      GUILayout.Label ("Selected washer: "+ WasherNames[SelectedWasher]);
    if (CurrentLanguage == "ENG")
		  if (GUILayout.Button ("Select Washer", "OptionsButton"))
        SelectWasherType = true;
    if (CurrentLanguage == "GER")
      if (GUILayout.Button ("Select Washer", "OptionsButton"))
        SelectWasherType = true;
		GUILayout.EndHorizontal ();

    if (ProductName != "DALRAVEX RT")
    {
      GUILayout.Box (string.Empty, "HorizontalLine");
      GUILayout.BeginHorizontal ();
      if (CurrentLanguage == "ENG")
        GUILayout.Label ("Washer Height <i>(From top)</i>", GUILayout.Width (180));
      if (CurrentLanguage == "GER")
        GUILayout.Label ("Höhe Reinigungsgerät <i>(von oben)</i>", GUILayout.Width (180));
      GUI.SetNextControlName("WasherHeight");
      WasherHeight = GUILayout.TextField (WasherHeight, 5, GUILayout.Width (50));
      GUILayout.Label ("(m)");
      // The second height field appears only when SecondWasher is 0, which is set by the preset
      // load in Start.
      if (SecondWasher == 0)
      {
        GUI.SetNextControlName("SecondWasherHeight");
        SecondWasherHeight = GUILayout.TextField (SecondWasherHeight, 5, GUILayout.Width (50));
        GUILayout.Label ("(m)");
      }
      GUILayout.EndHorizontal ();
    }

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Add washer", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
  		GUILayout.Label ("Ein zweites Reinigungsgerät hinzufügen", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		if (GUILayout.Button ("Add new Washer", "OptionsButton"))
			AddNewWasher ();
    if (CurrentLanguage == "GER")
  		if (GUILayout.Button ("Neue Scheibe hinzufügen", "OptionsButton"))
  			AddNewWasher ();
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Select Retractor Type", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
  		GUILayout.Label ("Select Retractor Type", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Selected Retractor: "+RetractorNames[SelectedRetractor]);
    if (CurrentLanguage == "GER")
  		GUILayout.Label ("Selected Retractor: "+RetractorNames[SelectedRetractor]);
    if (CurrentLanguage == "ENG")
  		if (GUILayout.Button ("Select Retractor", "OptionsButton"))
  	    SelectRetractorType = true;
    if (CurrentLanguage == "GER")
  		if (GUILayout.Button ("Select Retractor", "OptionsButton"))
  	    SelectRetractorType = true;
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Add retractor", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
  		GUILayout.Label ("Add retractor", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		if (GUILayout.Button ("Add new retractor", "OptionsButton"))
			AddNewRetractor ();
    if (CurrentLanguage == "GER")
  		if (GUILayout.Button ("Add new retractor", "OptionsButton"))
  			AddNewRetractor ();
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
    if (CurrentLanguage == "ENG")
  		GUILayout.Label ("Water Presure", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Wasserdruck", GUILayout.Width (180));
		// A new washer or retractor choice replaces the pressure text with that product's default.
		// The retractor is checked second, so it wins if both changed on the same pass. A typed
		// pressure survives until the next selection change.
		if (prevSelWasher != SelectedWasher)
			WaterPressure = WasherDefaultPresures[SelectedWasher].ToString();
		if (prevSelRetractor != SelectedRetractor)
			WaterPressure = RetractorDefaultPresures[SelectedRetractor].ToString();
		prevSelWasher = SelectedWasher;
		prevSelRetractor = SelectedRetractor;
    GUI.SetNextControlName("WaterPressure");
		WaterPressure = GUILayout.TextField (WaterPressure, 5, GUILayout.Width (50));
		GUILayout.Label ("(bar)");
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.BeginHorizontal ();
		// Flood fill is greyed for horizontal tanks. Applying settings also forces it off for
		// them.
		if (TankOrientationSel == 1)
			GUI.enabled = false;
    if (CurrentLanguage == "ENG")
      GUILayout.Label ("Flood Fill the Tank", GUILayout.Width (180));
    if (CurrentLanguage == "GER")
      GUILayout.Label ("Behälter fluten", GUILayout.Width (180));
    if (CurrentLanguage == "ENG")
  		FloodFillSel = GUILayout.SelectionGrid (FloodFillSel, FloodFill, 2, "OptionsButton");
    if (CurrentLanguage == "GER")
      FloodFillSel = GUILayout.SelectionGrid (FloodFillSel, FloodFillGER, 2, "OptionsButton");
		GUI.enabled = true;
		GUILayout.EndHorizontal ();

		GUILayout.Box (string.Empty, "HorizontalLine");
		GUILayout.Space (20);
		GUILayout.Box (string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		
		
		// Before the first apply the button reads Start and afterwards Restart. Both request an
		// apply, close the window, unpause and switch positioners off.
		if(HasRestarted < 1)
		{
			if (CurrentLanguage == "ENG")
				GUILayout.Label ("Start Simulation", GUILayout.Width (180));
			if (CurrentLanguage == "GER")
				GUILayout.Label ("Simulation starten", GUILayout.Width (180));
			string tempStart = "Start";
			if (CurrentLanguage == "ENG")
  			tempStart = "Start";
  		if (CurrentLanguage == "GER")
  			tempStart = "Starten";
  		if (GUILayout.Button (tempStart, "OptionsButton")) {
  			ReStartPressed = true;
  			SimOptions = false;
  			Paused = false;
  			FindAllPositioners.SendMessage ("TurnAllOff", SendMessageOptions.DontRequireReceiver);
  			FindAllLocalPositioners.SendMessage ("TurnAllOff", SendMessageOptions.DontRequireReceiver);
  		}
		}else
		{
			if (CurrentLanguage == "ENG")
				GUILayout.Label ("Restart Simulation", GUILayout.Width (180));
			if (CurrentLanguage == "GER")
				GUILayout.Label ("Simulation neu starten", GUILayout.Width (180));
				string tempRestart = "Restart";
			if (CurrentLanguage == "ENG")
  			tempRestart = "Restart";
  		if (CurrentLanguage == "GER")
  			tempRestart = "Neustart";
			if (GUILayout.Button(tempRestart,"OptionsButton"))
			{
				ReStartPressed = true;
				SimOptions = false;
				Paused = false;
				FindAllPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
				FindAllLocalPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
			}
		}
    string tempCancel = "Cancel";
    if (CurrentLanguage == "ENG")
      tempCancel = "Cancel";
    if (CurrentLanguage == "GER")
      tempCancel = "Abbrechen";
    // Closes the window without applying pending edits, but it still unpauses the simulation.
    if(GUILayout.Button(tempCancel,"OptionsButton"))
    {
      SimOptions = false;
      Paused = false;
      FindAllPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      FindAllLocalPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      OptionsWindowPoppedUp = false;
    }

    GUILayout.EndHorizontal ();
		GUILayout.Box (string.Empty, "HorizontalLine");

    GUILayout.EndScrollView();
    GUILayout.EndArea();

    GUI.DragWindow();
  }

  public void Update()
  {

    // Exhibition mode uses the full width and a taller viewport. Otherwise it uses the inset
    // viewport set in Start.
    if(Exhibition)
      cameras [0].GetComponent<Camera> ().pixelRect = new Rect (0, 25, Screen.width - 0, Screen.height - (HeaderHeight * HeightAdjustmentRatio + 25));
    else
      cameras [0].GetComponent<Camera> ().pixelRect = new Rect (10, 25, Screen.width - 20, Screen.height - (HeaderHeight * HeightAdjustmentRatio + 80));
    

		// Destroyed washers compare equal to null in Unity. Any such slot triggers a compaction of
		// Washers.
		for (int i=0; i<Washers.Length; i++) {
			if (Washers [i] == null)
				RebuildWashers ();
		}

    // The timer advances by scaled delta time, so it counts faster at higher playback speeds and
    // not at all while paused. For example, 125.7 s gives 2 minutes and 5 seconds, shown as 02:05.
    // A speed choice takes effect only while the cycle is running.
    if (!Washer.GetComponent<RotateCleaner>().CycleComplete)
    {
      CycleTime += Time.deltaTime;
      CycleTimeMins = (int)(CycleTime / 60);
      CycleTimeSecs = (int)(CycleTime % 60);
      CycleTimeText = string.Format("{0:00}:{1:00}",CycleTimeMins,CycleTimeSecs);
      if (SimSpeedSel == 0)
        SimSpeedConfirmed = 0.5f;
      if (SimSpeedSel == 1)
        SimSpeedConfirmed = 1;
      if (SimSpeedSel == 2)
        SimSpeedConfirmed = 2;
      if (SimSpeedSel == 3)
        SimSpeedConfirmed = 5;
      if (SimSpeedSel == 4)
        SimSpeedConfirmed = 10;

    }

    // Pausing is done by the global time scale, so every component using scaled time stops with
    // it.
    if (Paused)
      Time.timeScale = 0;
    else
      Time.timeScale = SimSpeedConfirmed;

    // Applies all pending settings. Positioners are switched off, the statistics reset and each
    // edit buffer parsed. Failed parses become 0 and are then raised to their minimums.
    if (ReStartPressed)
    {
      SelectWasherType = false;
      OptionsWindowPoppedUp = false;
      FindAllPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      FindAllLocalPositioners.SendMessage("TurnAllOff", SendMessageOptions.DontRequireReceiver);
      CycleTime = 0;
      WaterUsed = 0;
      float.TryParse(TankSizeX,out TankSize.x);
      float.TryParse(TankSizeY,out TankSize.y);
      if (TankShapeSel == 2)
        float.TryParse(TankSizeZ,out TankSize.z);
      else
        float.TryParse(TankSizeX,out TankSize.z);
      // Each axis is floored at 1 m, and the fields are rewritten with the result. Entering 0.4 or
      // text that will not parse shows 1 after applying.
      if (TankSize.x < 1)
        TankSize.x = 1;
      if (TankSize.y < 1)
        TankSize.y = 1;
      if (TankSize.z < 1)
        TankSize.z = 1;

      if (SecondWasher == 0)
        ActivateSecondWasher = true;
      else
        ActivateSecondWasher = false;

      if (FloodFillSel == 0)
        FloodFillConfirmed = true;
      else
        FloodFillConfirmed = false;

      TankSizeX = string.Empty + TankSize.x;
      TankSizeY = string.Empty + TankSize.y;
      TankSizeZ = string.Empty + TankSize.z;

      if (TankOrientationSel == 0)
        TankVertical = true;
      else
        TankVertical = false;

      float.TryParse(WasherHeight,out WasherHeightConfirmed);
      float.TryParse(SecondWasherHeight,out SecondWasherHeightConfirmed);
      // Heights are measured from the top, so a washer must sit at least 0.5 m inside the tank's
      // long axis: the height when vertical, the diameter when horizontal. In a 5 m vertical tank,
      // an entered 6 becomes 4.5.
      if (TankVertical)
      {
        if (WasherHeightConfirmed >= TankSize.y)
        {
          WasherHeightConfirmed = TankSize.y - 0.5f;
          WasherHeight = string.Empty + WasherHeightConfirmed;
        }
        if (SecondWasherHeightConfirmed >= TankSize.y)
        {
          SecondWasherHeightConfirmed = TankSize.y - 0.5f;
          SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
        }
      }
      else
      {
        if (WasherHeightConfirmed >= TankSize.x)
        {
          WasherHeightConfirmed = TankSize.x - 0.5f;
          WasherHeight = string.Empty + WasherHeightConfirmed;
        }
        if (SecondWasherHeightConfirmed >= TankSize.x)
        {
          SecondWasherHeightConfirmed = TankSize.x - 0.5f;
          SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
        }
        // Horizontal tanks are never flood filled, whatever FloodFillSel says.
        FloodFillConfirmed = false;
      }

      // Floor applied after the cap. An entry of 0.2, or one that fails to parse, becomes 0.3.
      // Because the tank minimum is 1 m, the cap never produces a value below 0.5.
      if (WasherHeightConfirmed <= 0.3f)
      {
        WasherHeightConfirmed = 0.3f;
        WasherHeight = string.Empty + WasherHeightConfirmed;
      }

      if (SecondWasherHeightConfirmed <= 0.3f)
      {
        SecondWasherHeightConfirmed = 0.3f;
        SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
      }


      if (FloodFillConfirmed)
				FloodFillObject.SetActive (true);
      else
				FloodFillObject.SetActive(false);


      if (TankShapeSel == 0)
        TankShapeConfirmed = "Curved";
      if (TankShapeSel == 1)
        TankShapeConfirmed = "Pointed";
      if (TankShapeSel == 2)
        TankShapeConfirmed = "Square";

      // Pressure is clamped to the product's range and written back. With a range of 2 to 20, an
      // entry of 25 shows 20 and one of 0 shows 2.
      float.TryParse(WaterPressure,out WaterPressureConfirmed);
      if (WaterPressureConfirmed < ProductSettings.MinPressure)
        WaterPressureConfirmed = ProductSettings.MinPressure;
      if (WaterPressureConfirmed > ProductSettings.MaxPressure)
        WaterPressureConfirmed = ProductSettings.MaxPressure;
      WaterPressure = string.Empty + (WaterPressureConfirmed);

      AddBafConfirmed = AddBaf;
      AddAgConfirmed = AddAg;
      if (RotAg == 0)
        RotAgConfirmed = true;
      else
        RotAgConfirmed = false;
        
      AddRTConfirmed = AddRT;

			RTOneConfirmed = RTOne;
			RTTwoConfirmed = RTTwo;
			RTThreeConfirmed = RTThree;
			RTFourConfirmed = RTFour;
			RTFiveConfirmed = RTFive;
			RTSixConfirmed = RTSix;

      // RetractorType indexes the eight-entry option list, so it must stay between 0 and 7.
      RetractorTypeConfirmed = RetractorTypeOptions[RetractorType];

      HasRestarted++; 
    
      ReStartPressed = false;
    }
  }

  public Rect ClampToScreen(Rect RectToClamp)
  {
    // Only the position is clamped, not the size. Each window may overhang any edge by 10 pixels:
    // a 600-wide window on a 1920-wide screen keeps x between −10 and 1330.
    RectToClamp.x = Mathf.Clamp(RectToClamp.x,-10,Screen.width-RectToClamp.width+10);
    RectToClamp.y = Mathf.Clamp(RectToClamp.y,-10,Screen.height-RectToClamp.height+10);
    return RectToClamp;
  }

  public void AddNewWasher()
  {
    // The selected washer prefab is spawned at the origin and activated before being recorded.
    GameObject tempPrefabManhole = Instantiate(WasherPrefabs[SelectedWasher],new Vector3(0,0,0),Quaternion.identity) as GameObject;
    tempPrefabManhole.SetActive(true);

    // Grows the array by copying into a new one of length NoOfWashers. Because NoOfWashers starts
    // at 1, the first call on an empty array makes a length-2 array with slot 0 null and the
    // washer in slot 1. The next Update removes the empty slot through RebuildWashers.
    NoOfWashers++;
    GameObject[] TempArray;
    TempArray = Washers;
    Washers = new GameObject[NoOfWashers];
    for(int i=0;i<TempArray.Length;i++)
      Washers[i] = TempArray[i];

    Washers[NoOfWashers-1] = tempPrefabManhole;

    // The new washer takes the current height text. A failed parse gives it 0, and this path does
    // not apply the 0.3 floor.
    float.TryParse(WasherHeight,out WasherHeightConfirmed);
    tempPrefabManhole.GetComponent<CleanerDataHolder>().CleanerHeight = WasherHeightConfirmed;
    tempPrefabManhole.gameObject.BroadcastMessage("SetPrefabOff", SendMessageOptions.DontRequireReceiver);

  }

  public void AddNewRetractor()
  {
    // Retractors are spawned the same way but not recorded in Washers.
    GameObject tempPrefabManhole = Instantiate(RetractorPrefabs[SelectedRetractor],new Vector3(0,0,0),Quaternion.identity) as GameObject;
    tempPrefabManhole.SetActive(true);
    tempPrefabManhole.gameObject.BroadcastMessage("SetPrefabOff", SendMessageOptions.DontRequireReceiver);

  }

  public void RebuildWashers()
  {
		//Rewrite Washers Array with only non emply objects
    NoOfWashers = 0;
		int i = 0;
		for (i=0; i<Washers.Length; i++)
			if (Washers[i] != null)
				NoOfWashers++;

		GameObject[] TempWashers = new GameObject[NoOfWashers];
		int j = 0;
		for (i=0; i<Washers.Length; i++) {
			if(Washers[i] != null)
			{
				TempWashers[j] = Washers[i];
				j++;
			}
		}
		Washers = TempWashers;
		
  }

  public void UpdateTank()
  {
    // Applies the edited tank settings without the restart bookkeeping. It does not change
    // ActivateSecondWasher or HasRestarted and does not switch positioners off. It also resets
    // FloodFillSel for horizontal tanks, and finally tells the TankController to rebuild.
    Time.timeScale = 0;
    CycleTime = 0;
    WaterUsed = 0;

    //Determine New Tank Size
    float.TryParse(TankSizeX,out TankSize.x);
    float.TryParse(TankSizeY,out TankSize.y);
    if (TankShapeSel == 2)
      float.TryParse(TankSizeZ,out TankSize.z);
    else
      float.TryParse(TankSizeX,out TankSize.z);
    if (TankSize.x < 1)
      TankSize.x = 1;
    if (TankSize.y < 1)
      TankSize.y = 1;
    if (TankSize.z < 1)
      TankSize.z = 1;

    if (FloodFillSel == 0)
      FloodFillConfirmed = true;
    else
      FloodFillConfirmed = false;

    TankSizeX = string.Empty + TankSize.x;
    TankSizeY = string.Empty + TankSize.y;
    TankSizeZ = string.Empty + TankSize.z;

    if (TankOrientationSel == 0)
      TankVertical = true;
    else
      TankVertical = false;

    float.TryParse(WasherHeight,out WasherHeightConfirmed);
    float.TryParse(SecondWasherHeight,out SecondWasherHeightConfirmed);
    // Same 0.5 m cap along the tank's long axis. For a horizontal tank it also moves the
    // flood-fill selector to No, so the options window matches.
    if (TankVertical)
    {
      if (WasherHeightConfirmed >= TankSize.y)
      {
        WasherHeightConfirmed = TankSize.y - 0.5f;
        WasherHeight = string.Empty + WasherHeightConfirmed;
      }
      if (SecondWasherHeightConfirmed >= TankSize.y)
      {
        SecondWasherHeightConfirmed = TankSize.y - 0.5f;
        SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
      }
    }
    else
    {
      if (WasherHeightConfirmed >= TankSize.x)
      {
        WasherHeightConfirmed = TankSize.x - 0.5f;
        WasherHeight = string.Empty + WasherHeightConfirmed;
      }
      if (SecondWasherHeightConfirmed >= TankSize.x)
      {
        SecondWasherHeightConfirmed = TankSize.x - 0.5f;
        SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
      }

      FloodFillConfirmed = false;
      FloodFillSel = 1;
    }

    if (WasherHeightConfirmed <= 0.3f)
    {
      WasherHeightConfirmed = 0.3f;
      WasherHeight = string.Empty + WasherHeightConfirmed;
    }

    if (SecondWasherHeightConfirmed <= 0.3f)
    {
      SecondWasherHeightConfirmed = 0.3f;
      SecondWasherHeight = string.Empty + SecondWasherHeightConfirmed;
    }

    if (FloodFillConfirmed)
      FloodFillObject.SetActive(true);
    else
      FloodFillObject.SetActive(false);


    if (TankShapeSel == 0)
      TankShapeConfirmed = "Curved";
    if (TankShapeSel == 1)
      TankShapeConfirmed = "Pointed";
    if (TankShapeSel == 2)
      TankShapeConfirmed = "Square";

    // Clamped to the product's pressure range and written back, as on restart.
    float.TryParse(WaterPressure,out WaterPressureConfirmed);
		if (WaterPressureConfirmed < ProductSettings.MinPressure)
			WaterPressureConfirmed = ProductSettings.MinPressure;
		if (WaterPressureConfirmed > ProductSettings.MaxPressure)
      WaterPressureConfirmed = ProductSettings.MaxPressure;
    WaterPressure = string.Empty + (WaterPressureConfirmed);

    AddBafConfirmed = AddBaf;
    AddAgConfirmed = AddAg;
    if (RotAg == 0)
      RotAgConfirmed = true;
    else
      RotAgConfirmed = false;

    AddRTConfirmed = AddRT;

		RTOneConfirmed = RTOne;
		RTTwoConfirmed = RTTwo;
		RTThreeConfirmed = RTThree;
		RTFourConfirmed = RTFour;
		RTFiveConfirmed = RTFive;
		RTSixConfirmed = RTSix;

    // FindObjectOfType returns one TankController. Setting UpdateTankNow asks it to rebuild the
    // tank from the confirmed values just written.
    RetractorTypeConfirmed = RetractorTypeOptions[RetractorType];

    ((TankController)FindObjectOfType(typeof(TankController))).UpdateTankNow = true;
  }

  public void AddNewManhole()
  {
    GameObject tempPrefabManhole = Instantiate(ManholePrefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
    tempPrefabManhole.SetActive(true);

    float tempMHX = 0;
    // A size that fails to parse becomes 0. X scales both horizontal axes and Y the vertical one,
    // so 1.0 by 0.5 gives a scale of (1, 0.5, 1).
    float.TryParse(ManholeSizeX,out tempMHX);
    float tempMHY = 0;
    float.TryParse(ManholeSizeY,out tempMHY);
    tempPrefabManhole.transform.localScale = new Vector3(tempMHX,tempMHY,tempMHX);

    tempPrefabManhole.gameObject.BroadcastMessage("SetPrefabOff", SendMessageOptions.DontRequireReceiver);
  }
}
