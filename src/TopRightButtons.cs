/*
 * Draws a settings toggle and English/German flag buttons at the top-left, fullscreen and quit
 * buttons at the top-right, and, while the toggle is on, a settings and help window in the chosen
 * language. Start builds the resolution labels, applies a windowed resolution when no first-launch
 * flag is stored, and sizes the window from a 1920x1080 reference. OnGUI redraws every control on
 * each GUI event. A window function sets ResizeSettings from the corner handle, and LateUpdate
 * then moves the window's right and bottom edges with the mouse until the button is released. Both
 * language versions of the window share the selection and scroll state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TopRightButtons : MonoBehaviour
{
	public GUISkin mySkin;
	public GUISkin SettingsSkin;
	/// <summary>
	/// Assigned to GUI.depth in OnGUI; lower depth values draw on top, so -100 places these
	/// controls above GUI drawn at greater depths.
	/// </summary>
	public int guiDepth = -100;

	public float FullsizeWidth = 1920.0f;
	public float FullsizeHeight = 1080.0f;

	/// <summary>
	/// Overwritten in Start with half the actual screen size, so the inspector value only matters
	/// before Start runs.
	/// </summary>
	public int HalfWidth = 960;
	public int HalfHeight = 540;

	public float WidthAdjustmentRatio; // Used to calculate the font size ratio to accommodate for the screen's current size.
	public float HeightAdjustmentRatio; // Used to calculate the font size ratio to accommodate for the screen's current size.

	/// <summary>
	/// Multiplying the screen width by this gives the height a 16:9 screen of that width would
	/// have. That height is then compared with FullsizeHeight to get HeightAdjustmentRatio.
	/// </summary>
	public float OriginalAspectRatio = 0.5625f; // 9:16
	public float HeaderHeight = 157.0f;

	public int PopupWindowWidth = 600;
	public int PopupWindowHeight = 600;

	public Vector2 PopupWindowPos = Vector2.zero;

	/// <summary>
	/// Holds the settings window's position and size between frames. GUI.Window dragging,
	/// ClampToScreen and the resize code in LateUpdate all read and write it.
	/// </summary>
	public Rect SettingsWindowRect = new Rect (0,0,0,0);

	public bool SettingsWindow = false;
	/// <summary>
	/// Set while the corner handle is held, and cleared in LateUpdate once MouseDown is false.
	/// While it is set, LateUpdate applies the mouse movement to the window size.
	/// </summary>
	private bool ResizeSettings = false;
	private bool MouseDown = false;

	private Vector2 SettingsWindowScrollPosition = Vector2.zero;

	private Event e;

	//
	// We always keep an eye on mouse location and mouse down state.
	//
	private Vector2 prevMousePos = Vector2.zero;
	private Vector2 currentMousePos = Vector2.zero;
	/// <summary>
	/// Mouse movement since the previous LateUpdate in GUI coordinates, where y grows downward.
	/// </summary>
	private Vector2 MouseDelta = Vector2.zero;

	//
	// We need arrays for all the resolutions to put them in, so we can then put them on the screen smartly.
	//
	private Resolution[] resolutions;

	/// <summary>
	/// Index into resolutions and ScreenResolutions, which hold the same entries in the same order.
	/// The resolution is only applied when it differs from PrevSelectedResolution, so redrawing the
	/// grid does not reapply it every frame.
	/// </summary>
	private int SelectedResolution;
	private int PrevSelectedResolution;
	/// <summary>
	/// Holds the "WIDTHxHEIGHT" label for each entry of resolutions, used as the resolution grid's
	/// button texts.
	/// </summary>
	private ArrayList ScreenResolutions = new ArrayList ();

	public bool IsFullscreen;
	/// <summary>
	/// After a flag click, CheckLanguage() is called on each element of this array.
	/// </summary>
	public ShowOnLanguage[] CheckLanguage;
	public string CurrentLanguage = "ENG";

	public virtual void Start()
	{
		// Store all the resolutions in the array
		resolutions = Screen.resolutions;
		foreach (var res in resolutions)
			ScreenResolutions.Add (res.width + "x" + res.height);

		// Starts with the second-to-last entry of Screen.resolutions highlighted in the grid.
		// Because both indices are equal, no resolution change happens until the user picks
		// another entry.
		SelectedResolution = resolutions.Length - 2;
		PrevSelectedResolution = resolutions.Length - 2;

		// GetInt returns 0 when the key is absent. On such a start the game switches to windowed
		// mode using the last listed resolution, 40 pixels shorter, and then stores the flag.
		if (PlayerPrefs.GetInt ("FirstTimeLoad") == 0)
		{
			Screen.SetResolution (resolutions [resolutions.Length - 1].width, resolutions [resolutions.Length - 1].height - 40, false);
			PlayerPrefs.SetInt ("FirstTimeLoad", 1);
			
			PlayerPrefs.Save ();
		}

		HalfWidth = Screen.width / 2;
		HalfHeight = Screen.height / 2;

		// Worked example: on a 1920x1080 screen, 1920 * 0.5625 = 1080, so the ratio is 1. The
		// window is then 1080 - (157 + 80) = 843 tall, capped to 800 below, and placed at x = 960
		// - 300 = 660, y = 157 + 55 = 212.
		float TempAspectRatio = Screen.width * OriginalAspectRatio;
		HeightAdjustmentRatio = TempAspectRatio / FullsizeHeight;

		PopupWindowWidth = 600;
		PopupWindowHeight = (int)(Screen.height - ((HeaderHeight * HeightAdjustmentRatio) + 80));
		// Subtracting 300, half of the fixed 600 width, centres the window horizontally.
		PopupWindowPos.x = ((Screen.width / 2) - 300);
		PopupWindowPos.y = (HeaderHeight * HeightAdjustmentRatio) + 55;

		if (PopupWindowHeight > 800)
		{
			SettingsWindowRect = new Rect (PopupWindowPos.x, PopupWindowPos.y, PopupWindowWidth, 800);
		}
		else
		{
			SettingsWindowRect = new Rect (PopupWindowPos.x, PopupWindowPos.y, PopupWindowWidth, PopupWindowHeight);
		}

		// An empty or missing stored value falls back to English.
		if (PlayerPrefs.GetString ("Language") != string.Empty)
			CurrentLanguage = PlayerPrefs.GetString ("Language");
		else
			CurrentLanguage = "ENG";
	}
	
	public virtual void OnGUI()
	{
		// Recomputed on every GUI event so the ratios follow window resizes and resolution
		// changes. For example, a width of 1280 gives 1280 / 1920 = 0.667 here and 1280 * 0.5625 /
		// 1080 = 0.667 for the height ratio.
		WidthAdjustmentRatio = (Screen.width / FullsizeWidth);

		float TempAspectRatio = Screen.width * OriginalAspectRatio;
		HeightAdjustmentRatio = TempAspectRatio / FullsizeHeight;

		GUI.depth = guiDepth;
		GUI.skin = mySkin;

		//
		// Draw Settings Button
		//
		SettingsWindow = GUI.Toggle(new Rect(-4, -4, 32, 32),SettingsWindow, new GUIContent(string.Empty, "Settings"), "Settings");


		//
		// Show the flag buttons for the different languages
		//
		if (GUI.Button (new Rect (32, 4, 22, 16), new GUIContent (string.Empty, "English"), "EnglishFlag"))
		{
			// The language preference is only set here, not saved. The PlayerPrefs.Save in
			// OnApplicationQuit writes it to disk.
			PlayerPrefs.SetString ("Language", "ENG");
			CurrentLanguage = "ENG";

			// CurrentLanguage and the stored preference are updated before this loop, so every
			// listener is notified after the new value is already in place.
			for (int i = 0; i < CheckLanguage.Length; i++)
			{
				CheckLanguage[i].CheckLanguage();
			}
		}

		if (GUI.Button (new Rect (62, 4, 22, 16), new GUIContent (string.Empty, "Deutsch"), "GermanFlag"))
		{
			PlayerPrefs.SetString ("Language", "GER");
			CurrentLanguage = "GER";

			for (int i = 0; i < CheckLanguage.Length; i++)
			{
				CheckLanguage[i].CheckLanguage();
			}
		}

		//
		// Draw Maximise or Minimise Button depending on the state the Player is already in
		//
		if (Screen.fullScreen == true)
		{
			// The button style and tooltip follow the current mode. Clicking the button flips the
			// mode in both cases.
			if (GUI.Button (new Rect (Screen.width - 49, -1, 24, 24), new GUIContent(string.Empty, "Minimise"), "Minimise"))
			{
				Screen.fullScreen = !Screen.fullScreen;
			}
			// Records the mode as it was when drawn. Screen.SetResolution in the window functions
			// passes this value, so changing the resolution keeps the current windowed or
			// fullscreen mode.
			IsFullscreen = true;
		}
		else
		{
			if (GUI.Button (new Rect (Screen.width - 49, -1, 24, 24), new GUIContent(string.Empty, "Maximise"), "Maximise"))
			{
				Screen.fullScreen = !Screen.fullScreen;
			}
			IsFullscreen = false;
		}

		//
		// Draw Close Button, letting the player quit the application
		//
		if(GUI.Button (new Rect(Screen.width - 25, -1, 24, 24), new GUIContent(string.Empty, "Close"), "Close"))
		{
			Application.Quit();
		}

		if( Input.GetKeyUp("escape"))
		{
			Application.Quit();
		}

		// The skin is switched after the strip is drawn, so the settings window and its content
		// use SettingsSkin.
		GUI.skin = SettingsSkin;

		if (SettingsWindow)
		{
			// Both language versions use window id 10 and the same rect, so switching language
			// keeps the window's position and size. A CurrentLanguage other than "ENG" or "GER"
			// draws no window.
			if (CurrentLanguage == "ENG")
				SettingsWindowRect = GUI.Window (10, SettingsWindowRect, this.SettingsWindowF, "Program Settings/Help", "Outline");
			if (CurrentLanguage == "GER")
				SettingsWindowRect = GUI.Window (10, SettingsWindowRect, this.SettingsWindowGER, "Programmeinstellungen/Hilfe", "Outline");
			// Runs after GUI.Window has applied any drag, so a window dragged past an edge is
			// pulled back in the same GUI event.
			SettingsWindowRect = ClampToScreen (SettingsWindowRect);
		}
	}

	public virtual void LateUpdate ()
	{
		currentMousePos = Input.mousePosition;

		// Input.mousePosition has y = 0 at the bottom of the screen, while GUI rects have y = 0 at
		// the top. Flipping y makes MouseDelta match SettingsWindowRect.
		currentMousePos.y = Screen.height - currentMousePos.y;

		MouseDelta = currentMousePos - prevMousePos;

		// Stores the current position for the next frame's delta. The y value is flipped the same
		// way so both ends of the subtraction use GUI coordinates.
		prevMousePos = Input.mousePosition;

		prevMousePos.y = Screen.height - prevMousePos.y;

		if (Input.GetMouseButtonDown (0))
		{
			MouseDown = true;
		}

		if (ResizeSettings == true && MouseDown == false)
		{
			ResizeSettings = false;
		}

		// Only xMax and yMax change, so the top-left corner stays fixed and the window grows
		// toward the handle. The clamps then hold the width between 250 and Screen.width + 20, and
		// the height between 300 and Screen.height + 20.
		if (ResizeSettings)
		{
			// Resize down window
			SettingsWindowRect.yMax += MouseDelta.y;
			
			// Resize right window
			SettingsWindowRect.xMax += MouseDelta.x;
			
			// Don't allow shrinking down the window to smaller than 250 pixels in width
			if (SettingsWindowRect.width < 250)
				SettingsWindowRect.width = 250;
			
			// Don't allow window to be wider than the current screen width (give a little wiggle room for the edge of the
			// screen).
			if (SettingsWindowRect.width > Screen.width + 20)
				SettingsWindowRect.width = Screen.width + 20;
			
			// Don't allow shrinking down the window to smaller than 300 pixels in height
			if (SettingsWindowRect.height < 300)
				SettingsWindowRect.height = 300;
			
			// Don't allow window to be wider than the current screen height (give a little wiggle room for the edge of the
			// screen).
			if (SettingsWindowRect.height > Screen.height + 20)
				SettingsWindowRect.height = Screen.height + 20;

			MouseDown = true;
		}

		// Checked after the resize step, so the frame in which the button is released still
		// applies its movement. The next LateUpdate then clears ResizeSettings.
		if (Input.GetMouseButtonUp (0))
		{
			MouseDown = false;
		}
	}

	/// <summary>
	/// This keeps all rectangles clamped to the screen size, so they can never get lost off of it.
	/// </summary>
	/// <param name="RectToClamp">Rect to clamp.</param>
	public virtual Rect ClampToScreen (Rect RectToClamp)
	{
		// Each edge may extend 10 pixels past the screen. For example, a 600-wide window on a 1920
		// screen keeps x within -10 to 1330. If the rect is more than 20 pixels wider than the
		// screen, the upper limit falls below -10.
		RectToClamp.x = Mathf.Clamp (RectToClamp.x, -10, Screen.width - RectToClamp.width + 10);
		
		RectToClamp.y = Mathf.Clamp (RectToClamp.y, -10, Screen.height - RectToClamp.height + 10);
		
		return RectToClamp;
	}

	/// <summary>
	/// Draws the settings window content.
	/// </summary>
	/// <param name="windowID">Window ID.</param>
	public virtual void SettingsWindowF (int windowID)
	{
		// Positions inside a window function are relative to the window, so this button follows
		// the window's right edge as it is resized.
		if (GUI.Button (new Rect (SettingsWindowRect.width - 35, 10, 25, 25), string.Empty, "CloseButtonNone"))
		{
			SettingsWindow = false;
		}

		// RepeatButton returns true on every frame the 15x15 corner handle is held. This keeps
		// ResizeSettings set while LateUpdate applies the drag.
		if (GUI.RepeatButton (new Rect (SettingsWindowRect.width - 25, SettingsWindowRect.height - 25, 15, 15), string.Empty, "CloseButtonNone"))
		{
			ResizeSettings = true;
		}

		GUILayout.BeginArea (new Rect (10, 35, SettingsWindowRect.width - 20, (SettingsWindowRect.height - 70)));
		// The scroll view has the same height as the area, leaving the 35-pixel title strip at the
		// top and room for the resize handle at the bottom. Content taller than this scrolls.
		SettingsWindowScrollPosition = GUILayout.BeginScrollView (SettingsWindowScrollPosition, GUILayout.Height (SettingsWindowRect.height - 70));
		

		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();

		GUILayout.BeginVertical(GUILayout.Width (170));
		GUILayout.Label ("Quality Settings",GUILayout.Width(170));
		GUILayout.Label (string.Empty,GUILayout.Width(170),GUILayout.Height(40));
		GUILayout.EndVertical();

		string[] names = QualitySettings.names;
		// The grid shows the active quality level. SetQualityLevel is only called when a click
		// changes it, and passing true also applies the expensive changes such as anti-aliasing.
		int sel = QualitySettings.GetQualityLevel ();
		int oldSel = sel;
		sel = GUILayout.SelectionGrid (sel, names, 3, "OptionsButton");

		if (sel != oldSel)
		{
			QualitySettings.SetQualityLevel(sel, true);
		}
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();

		GUILayout.BeginVertical(GUILayout.Width (170));
		GUILayout.Label ("Set Screen Resolution",GUILayout.Width(170));
		GUILayout.EndVertical();
		
		// Rebuilds the label array on every GUI event. The positions match resolutions, so the
		// chosen grid index can be used directly on that array.
		string[] ResolutionLabels = ScreenResolutions.ToArray (typeof(string)) as string[];
		SelectedResolution = GUILayout.SelectionGrid(SelectedResolution, ResolutionLabels, 3, "OptionsButton");

		if (SelectedResolution != PrevSelectedResolution)
		{
			Screen.SetResolution (resolutions [SelectedResolution].width, resolutions [SelectedResolution].height, IsFullscreen);
			PrevSelectedResolution = SelectedResolution;
		}
		
		GUILayout.EndHorizontal ();

		GUILayout.Box(string.Empty, "HorizontalLine");

		GUILayout.Space (20);

		GUILayout.Box(string.Empty, "HorizontalLine");
		GUILayout.Label("Help - Controls", GUILayout.Width (430));

		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Spin around the view", GUILayout.Width (170));
		GUILayout.Label ("Left Mouse Button & Drag", GUILayout.Width (250));
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Move around the view", GUILayout.Width (170));
		GUILayout.Label ("Middle Mouse Button & Drag", GUILayout.Width (250));
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Zoom the view", GUILayout.Width (170));
		GUILayout.Label ("Scroll Wheel", GUILayout.Width (250));
		GUILayout.EndHorizontal ();

		GUILayout.Box(string.Empty, "HorizontalLine");

		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Move a Window", GUILayout.Width (170));
		GUILayout.Label ("Click & Drag the Blue Bar of a Window", GUILayout.Width (250));
		GUILayout.EndHorizontal ();

		GUILayout.Box(string.Empty, "HorizontalLine");

		GUI.enabled = true;
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		
		// Called last so that the controls above receive mouse events first. With no rect
		// argument, any remaining part of the window acts as a drag handle.
		GUI.DragWindow();
	}

	/// <summary>
	/// Lays out the same window as SettingsWindowF with German labels, sharing its resize flag,
	/// scroll position and resolution selection. A layout or behaviour change made in one function
	/// needs the same change in the other.
	/// </summary>
	public virtual void SettingsWindowGER(int windowID)
	{
		if (GUI.Button (new Rect (SettingsWindowRect.width - 35, 10, 25, 25), string.Empty, "CloseButtonNone"))
		{
			SettingsWindow = false;
		}

		if (GUI.RepeatButton (new Rect (SettingsWindowRect.width - 25, SettingsWindowRect.height - 25, 15, 15), string.Empty, "CloseButtonNone"))
		{
			ResizeSettings = true;
		}

		GUILayout.BeginArea (new Rect (10, 35, SettingsWindowRect.width - 20, (SettingsWindowRect.height - 70)));
		SettingsWindowScrollPosition = GUILayout.BeginScrollView (SettingsWindowScrollPosition, GUILayout.Height (SettingsWindowRect.height - 70));


		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();

		GUILayout.BeginVertical(GUILayout.Width (170));
		GUILayout.Label ("Qualitätseinstellungen",GUILayout.Width(170));
		GUILayout.Label (string.Empty,GUILayout.Width(170),GUILayout.Height(40));
		GUILayout.EndVertical();

		string[] names = QualitySettings.names;
		int sel = QualitySettings.GetQualityLevel ();
		int oldSel = sel;
		sel = GUILayout.SelectionGrid (sel, names, 3, "OptionsButton");

		if (sel != oldSel)
		{
			QualitySettings.SetQualityLevel(sel, true);
		}
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();

		GUILayout.BeginVertical(GUILayout.Width (170));
		GUILayout.Label ("Bildschirmauflösung einstellen",GUILayout.Width(170));
		GUILayout.EndVertical();
		
		string[] ResolutionLabels = ScreenResolutions.ToArray (typeof(string)) as string[];
		SelectedResolution = GUILayout.SelectionGrid(SelectedResolution, ResolutionLabels, 3, "OptionsButton");

		if (SelectedResolution != PrevSelectedResolution)
		{
			Screen.SetResolution (resolutions [SelectedResolution].width, resolutions [SelectedResolution].height, IsFullscreen);
			PrevSelectedResolution = SelectedResolution;
		}
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");

		GUILayout.Space (20);

		GUILayout.Box(string.Empty, "HorizontalLine");
		GUILayout.Label("Hilfe-Bedienelemente", GUILayout.Width (430));

		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Die Ansicht drehen", GUILayout.Width (170));
		GUILayout.Label ("Linke Maustaste & Ziehen", GUILayout.Width (250));
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Die Ansicht bewegen", GUILayout.Width (170));
		GUILayout.Label ("Mittlere Maustaste & Ziehen", GUILayout.Width (250));
		GUILayout.EndHorizontal ();
		
		GUILayout.Box(string.Empty, "HorizontalLine");
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Ansicht zoomen", GUILayout.Width (170));
		GUILayout.Label ("Mausrad", GUILayout.Width (250));
		GUILayout.EndHorizontal ();

		GUILayout.Box(string.Empty, "HorizontalLine");

		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Ein Fenster verschieben", GUILayout.Width (170));
		GUILayout.Label ("Die blaue Leiste eines Fensters anklicken und ziehen", GUILayout.Width (250));
		GUILayout.EndHorizontal ();

		GUILayout.Box(string.Empty, "HorizontalLine");

		GUI.enabled = true;
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		
		GUI.DragWindow();
	}
	
	public virtual void OnApplicationQuit()
	{
		// Removing the flag makes GetInt return 0 in the next Start, so the windowed resolution
		// setup runs on each launch. Save also writes the language preference set by the flag
		// buttons.
		PlayerPrefs.DeleteKey ("FirstTimeLoad");
		
		PlayerPrefs.Save ();
	}
}
