/*
 * Drives a single-screen product picker drawn with immediate-mode GUI. Start sizes four windows
 * from the screen and loads the product table, and OnGUI then redraws every window each frame from
 * the shared selection fields. Pressing Suggest Products runs ReferenceDatabase, which sorts table
 * rows into four index lists: single units, and pairs, threes or fours of units. DataOutput lists
 * those rows, and each View button calls GrabSelectedObject to copy one row's columns into the
 * SelectedProduct fields that ProductWindow shows. LateUpdate turns mouse movement into resizing
 * once a window's corner handle has set a resize flag.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class LoadDatabase : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// English product table, split on carriage returns into rows of comma-separated columns.
	/// ReferenceDatabase always filters against this table, and the row indices it finds are also
	/// used against the German table, so both tables must list products in the same row order.
	/// </summary>
	public UnityEngine.TextAsset ProductDatabase;
	
	/// <summary>
	/// German table, loaded into DatabaseContent only when the language is "GER". Its rows supply
	/// the text that is displayed, while filtering still reads the English table.
	/// </summary>
	public UnityEngine.TextAsset ProductDatabaseGER;
	
	public UnityEngine.GUISkin Skin;
	
	/// <summary>
	/// One string per table row for the current language. Start reloads it, and ReferenceDatabase
	/// reloads it after filtering. DataOutput reads it through the stored row indices, and each row
	/// is split on commas into columns such as 0 name, 1 cleaner type, 3 maximum cleaning diameter,
	/// 20 pressure and 21 flow.
	/// </summary>
	public UnityScript.Lang.Array DatabaseContent = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Indexed by table row number through SelectedProduct, like ProductDimensions,
	/// ProductCatalogues, ProductGraphs and ProductGraphsGER. Each array needs an entry for every
	/// row that can be viewed, or ProductWindow indexes past its end.
	/// </summary>
	public UnityEngine.Texture2D[] ProductImages;
	
	/// <summary>
	/// Entries may be null. ProductWindow draws a dimension drawing only when the entry for the
	/// selected row is set.
	/// </summary>
	public UnityEngine.Texture2D[] ProductDimensions;
	
	public string[] ProductDatasheets;
	
	/// <summary>
	/// File names inside the ENG or GER subfolder of the Product Datasheets folder under the data
	/// path. The catalogue button opens them as a file URL.
	/// </summary>
	public string[] ProductCatalogues;
	
	/// <summary>
	/// The English graph at the selected index is read for its width and height even in German
	/// mode, so this entry must be set for every viewable row.
	/// </summary>
	public UnityEngine.Texture2D[] ProductGraphs;
	
	public UnityEngine.Texture2D[] ProductGraphsGER;
	
	/// <summary>
	/// Row indices of products that cover the tank dimension with one unit. When agitators are
	/// selected, rows that cover half the dimension also land here and are labelled "x2".
	/// </summary>
	public UnityScript.Lang.Array SelectedProducts = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Row indices of products that need two units, each covering half the tank dimension. This
	/// list is used only when agitators are not selected.
	/// </summary>
	public UnityScript.Lang.Array MultipleSelectedProducts = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Row indices of products that need three units, each covering a third of the dimension.
	/// </summary>
	public UnityScript.Lang.Array TriSelectedProducts = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Row indices of products that need four units, each covering a quarter of the dimension.
	/// </summary>
	public UnityScript.Lang.Array QuadSelectedProducts = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Reference layout width. WidthAdjustmentRatio is the screen width divided by this value, so a
	/// 1920-wide screen gives 1.
	/// </summary>
	public float FullsizeWidth = 1920f;
	
	public float FullsizeHeight = 1080f;
	
	public int HalfWidth = 960;
	
	public int HalfHeight = 540;
	
	/// <summary>
	/// Recomputed in Start and on every OnGUI pass from the current screen width.
	/// </summary>
	public float WidthAdjustmentRatio;
	
	/// <summary>
	/// Derived from the screen width times 9/16, not from the real screen height, so vertical
	/// offsets scale with width. On a 1280-wide screen this gives 720 / 1080 ≈ 0.667, which puts
	/// the scaled header at about 104.7 pixels.
	/// </summary>
	public float HeightAdjustmentRatio;
	
	public float OriginalAspectRatio = 9f / 16f;
	
	/// <summary>
	/// Header height at the reference size. It is multiplied by HeightAdjustmentRatio wherever
	/// windows or the nav bar are placed below it.
	/// </summary>
	public float HeaderHeight = 157f;
	
	public int PopupWindowWidth = 600;
	
	/// <summary>
	/// Reused by Start: first it holds the space below the header, which is split between the input
	/// and output windows, and then it is set to 500 for the product window.
	/// </summary>
	public int PopupWindowHeight = 600;
	
	/// <summary>
	/// Scratch position that Start rewrites before placing each window.
	/// </summary>
	public UnityEngine.Vector2 PopupWindowPos = UnityEngine.Vector2.zero;
	
	/// <summary>
	/// The window rects are passed to GUI.Window each frame and written back. This keeps drags,
	/// clamping and LateUpdate resizing across frames.
	/// </summary>
	public UnityEngine.Rect DataInputRect = new UnityEngine.Rect(0, 0, 0, 0);
	
	public UnityEngine.Rect DataOutputRect = new UnityEngine.Rect(0, 0, 0, 0);
	
	public UnityEngine.Rect ProductWindowRect = new UnityEngine.Rect(0, 0, 0, 0);
	
	public UnityEngine.Rect DiagramWindowRect = new UnityEngine.Rect(0, 0, 0, 0);
	
	/// <summary>
	/// The 200×200 starting rect is replaced in Start by a 220×300 rect centred near the bottom of
	/// the screen.
	/// </summary>
	public UnityEngine.Rect OSKWindowRect = new UnityEngine.Rect(0f, 0f, 200f, 200f);
	
	UnityEngine.Vector2 DataInputScrollPos = UnityEngine.Vector2.zero;
	
	UnityEngine.Vector2 DataOutputScrollPos = UnityEngine.Vector2.zero;
	
	/// <summary>
	/// Scroll position of the product window, kept across frames.
	/// </summary>
	UnityEngine.Vector2 ProductWindowPos = UnityEngine.Vector2.zero;
	
	public int guiDepth;
	
	UnityEngine.Event e;
	
	/// <summary>
	/// Mouse position from the previous LateUpdate, with y flipped into GUI coordinates (origin at
	/// the top left).
	/// </summary>
	UnityEngine.Vector2 prevMousePos = UnityEngine.Vector2.zero;
	
	UnityEngine.Vector2 currentMousePos = UnityEngine.Vector2.zero;
	
	/// <summary>
	/// Per-frame mouse movement that LateUpdate adds to a window's right and bottom edges while
	/// resizing.
	/// </summary>
	UnityEngine.Vector2 MouseDelta = UnityEngine.Vector2.zero;
	
	/// <summary>
	/// The four resize flags are set by each window's bottom-right RepeatButton during OnGUI.
	/// LateUpdate applies them and clears them once the mouse button is no longer held.
	/// </summary>
	bool ResizeInput;
	
	bool ResizeOutput;
	
	bool ResizeDiagram;
	
	bool ResizeProductWindow;
	
	/// <summary>
	/// Tracks the left button between press and release, so a resize keeps going even after the
	/// pointer leaves the small handle.
	/// </summary>
	bool MouseDown;
	
	/// <summary>
	/// Set by GrabSelectedObject and cleared by the product window's close button. While it is set,
	/// OnGUI draws window 4.
	/// </summary>
	public bool ProductWindowOpen;
	
	/// <summary>
	/// Table row index of the product on show. It indexes the image, graph, dimension and catalogue
	/// arrays.
	/// </summary>
	public int SelectedProduct;
	
	/// <summary>
	/// Display name, which carries an " xN" suffix when more than one unit was chosen.
	/// </summary>
	public string SelectedProductName = string.Empty;
	
	/// <summary>
	/// Name without the unit suffix. It is saved under the selected-name key, but a later write to
	/// the same key replaces it.
	/// </summary>
	public string SelectedProductSimName = string.Empty;
	
	public string SelectedProductDescription = string.Empty;
	
	/// <summary>
	/// True when column 12 of the row reads exactly "Yes". It controls whether the simulation
	/// button is drawn.
	/// </summary>
	public bool SelectedProductSimAvailable;
	
	public string SelectedProductDataSheet = string.Empty;
	
	public string SelectedProductDesignPrinciples = string.Empty;
	
	public string SelectedProductApplications = string.Empty;
	
	/// <summary>
	/// Seven preformatted technical-data lines filled from columns 20, 21, 3, 22, 23, 24 and 25. An
	/// empty column leaves its slot empty, and ProductWindow skips empty slots.
	/// </summary>
	public string[] SelectedProductTechnicalData = new string[] {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
	
	/// <summary>
	/// Assigned outside this code. It needs at least five entries, because indices 0–4 are written
	/// and read. Slot 0 is always "Y"; slots 1–4 copy columns 14–17 and line up with SprayPattern
	/// entries 1–4.
	/// </summary>
	public string[] SelectedProductSprayPattern;
	
	/// <summary>
	/// Kept as typed text and parsed with float.TryParse only when filtering. Text that does not
	/// parse gives 0, so every row passes the single-unit diameter test.
	/// </summary>
	public string TankSizeX = "4.0";
	
	public string TankSizeY = "5.0";
	
	/// <summary>
	/// 0 means vertical, 1 horizontal. Vertical tanks filter on the diameter field and horizontal
	/// tanks on the height field. The value is also passed to the simulation.
	/// </summary>
	int TankOrientationSel;
	
	string[] TankOrientation = new string[] {"Vertical", "Horizontal"};
	
	string[] TankOrientationGER = new string[] {"Vertikal", "Horizontal"};
	
	/// <summary>
	/// 0 means standard and 1 cone bottom. It picks the diagram background and is passed to the
	/// simulation.
	/// </summary>
	int TankShapeSel;
	
	public string[] TankShapes = new string[] {"Standard", "Cone Bottom"};
	
	public string[] TankShapesGER = new string[] {"Standard", "Konusboden"};
	
	bool AddBaf;
	
	/// <summary>
	/// Besides the diagram and simulation flag, the agitator choice makes the next search count
	/// half-size products as single-row suggestions (see DoubleCleaner).
	/// </summary>
	bool AddAg;
	
	/// <summary>
	/// Indices 0–4 pick range columns 4–8 for filtering. The default 5, "Unknown", switches
	/// filtering to the diameter in column 3.
	/// </summary>
	int ViscositySel = 5;
	
	public string[] Viscosity = new string[] {"Easily Soluble", "Slightly Soluble", "Slightly Adhering", "Heavily Adhering", "Crusty/Baked On", "Unknown"};
	
	public string[] ViscosityGER = new string[] {"Leicht löslich", "Schwer löslich", "Leicht haftend", "Stark haftend", "Krustig/Angebacken", "Unbekannt"};
	
	/// <summary>
	/// The default 4, "None", accepts every cleaner type. Other values require column 1 to equal
	/// the English label, even while German labels are displayed.
	/// </summary>
	int WasherTypeSel = 4;
	
	public string[] WasherType = new string[] {"Static Ball", "Surge", "Rotating Ball", "Jet Cleaner", "None"};
	
	public string[] WasherTypeGER = new string[] {"Statischer Sprühkopf", "Schwallreiniger", "Rotierender Sprühkopf", "Zielstrahlreiniger", "Keine"};
	
	/// <summary>
	/// 0 applies no pattern filter. Values 1–4 require column 13 + value, that is columns 14–17, to
	/// be "Y".
	/// </summary>
	int SprayPatternSel;
	
	/// <summary>
	/// Drawn as a five-column grid. Entries 0–4 are also shown in the product window as available
	/// patterns.
	/// </summary>
	public UnityEngine.GUIContent[] SprayPattern;
	
	/// <summary>
	/// Home and Reset are toggles. The scene load they request happens on the next OnGUI pass, at
	/// the top of the nav bar code.
	/// </summary>
	bool Home;
	
	bool Reset;
	
	/// <summary>
	/// Copy of AddAg taken at the last search. The result labels follow the search that built the
	/// lists, not the current toggle.
	/// </summary>
	bool DoubleCleaner;
	
	/// <summary>
	/// The diagram layers are drawn over one another in the same rect. Background, product and
	/// agitator images need matching sizes and transparency to combine.
	/// </summary>
	public UnityEngine.Texture2D DiagramBackground;
	
	public UnityEngine.Texture2D DiagramBackgroundCone;
	
	public UnityEngine.Texture2D DiagramProduct;
	
	public UnityEngine.Texture2D DiagramOffsetProduct;
	
	public UnityEngine.Texture2D DiagramSecondProduct;
	
	public UnityEngine.Texture2D DiagramAgitators;
	
	public UnityEngine.Texture2D DiagramBaffles;
	
	public UnityEngine.Texture2D DiagramBackgroundHorizontal;
	
	public UnityEngine.Texture2D DiagramBackgroundConeHorizontal;
	
	public UnityEngine.Texture2D DiagramProductHorizontal;
	
	public UnityEngine.Texture2D DiagramOffsetProductHorizontal;
	
	public UnityEngine.Texture2D DiagramSecondProductHorizontal;
	
	public UnityEngine.Texture2D DiagramAgitatorsHorizontal;
	
	public UnityEngine.Texture2D DiagramBafflesHorizontal;
	
	/// <summary>
	/// Activated when the simulation button is pressed, after the settings have been saved.
	/// </summary>
	public UnityEngine.GameObject LoadingObject;
	
	public LoadScene LoadScene;
	
	public string[] Simulations;
	
	string GUITooltip;
	
	/// <summary>
	/// Toggled from the nav bar and cleared by the keypad's close button.
	/// </summary>
	bool keyboardOpen;
	
	/// <summary>
	/// Name of the text field the keypad writes into: "TankDiameter" or "TankHeight". Any other
	/// name makes keypad input go nowhere.
	/// </summary>
	public string KeyboardFocus = string.Empty;
	
	/// <summary>
	/// Keypad text buffer. It is seeded from the focused field when focus changes and copied back
	/// into that field every frame while the keypad is open.
	/// </summary>
	public string OSKInputString = string.Empty;
	
	/// <summary>
	/// Focused-control name seen on the previous pass, used to notice when focus changes.
	/// </summary>
	string PreviousGUIFocus = string.Empty;
	
	public int NoOfTouches;
	
	/// <summary>
	/// Unit count (1–4) of the product last viewed. It is saved as the washer count for the
	/// simulation.
	/// </summary>
	int NoOfSelectedProduct;
	
	/// <summary>
	/// Only "ENG" and "GER" are handled. Any other value leaves the language-gated windows and
	/// labels undrawn.
	/// </summary>
	public string CurrentLanguage = "ENG";
	
	public virtual void  Start()
	{
		//ENGLISH FIRST
		CurrentLanguage = "ENG";

		// PlayerPrefs.GetString returns an empty string for a missing key, so English stays in
		// place until a language has been stored.
		if(UnityEngine.PlayerPrefs.GetString("Language") != "" && UnityEngine.PlayerPrefs.GetString("Language") != string.Empty)
			CurrentLanguage = UnityEngine.PlayerPrefs.GetString("Language");
		HalfWidth = UnityEngine.Screen.width / 2;
		HalfHeight = UnityEngine.Screen.height / 2;
		
		// Start computes the layout below. OnGUI recomputes only the ratios, so window sizes are
		// set once per scene load.
		WidthAdjustmentRatio = UnityEngine.Screen.width / FullsizeWidth;
		
		float ScreenAspectRatio = UnityEngine.Screen.width * OriginalAspectRatio;
		
		HeightAdjustmentRatio = ScreenAspectRatio / FullsizeHeight;
		
		PopupWindowWidth = 750;
		// Space left under the scaled header, minus an 80-pixel margin. At 1920×1080 the ratio is
		// 1, so this gives 1080 − (157 + 80) = 843.
		PopupWindowHeight = ( int ) ( UnityEngine.Screen.height - ( this.HeaderHeight * this.HeightAdjustmentRatio + 80 ) );
		
		
		//Data Entry Window (Bottom Left Under Logo)
		PopupWindowPos.x = 0;
		PopupWindowPos.y = this.HeaderHeight * this.HeightAdjustmentRatio + 45;
		// Sits just under the nav bar and spans three quarters of the width. At 1920×1080 it
		// starts at y = 202 and is 843/2 + 15 = 436 high (integer division).
		DataInputRect = new UnityEngine.Rect( PopupWindowPos.x, PopupWindowPos.y, UnityEngine.Screen.width*0.75f, this.PopupWindowHeight / 2 + 15 );
		
		//Temporary Diagram Window (Aligns with data entry to match)
		PopupWindowPos.x = UnityEngine.Screen.width*0.75f;
		// Fills the remaining quarter of the width and spans both left windows. At 1920×1080 it is
		// 480 wide and 863 high.
		DiagramWindowRect = new UnityEngine.Rect( PopupWindowPos.x, PopupWindowPos.y, UnityEngine.Screen.width*0.25f, this.PopupWindowHeight + 20 );
		
		//My Data Output (Bottom Left Beyond Data Entry)
		PopupWindowPos.x = 0;
		// Starts half the available height below the input window, so the two overlap by the extra
		// 15 pixels given to the input window. At 1920×1080 it sits at y = 623 and is 441 high.
		DataOutputRect = new UnityEngine.Rect( PopupWindowPos.x, PopupWindowPos.y + this.PopupWindowHeight / 2, UnityEngine.Screen.width*0.75f, this.PopupWindowHeight / 2 + 20 );
		
		//Product Weather Floating Window (will come out of middle)
		PopupWindowPos.x = ( UnityEngine.Screen.width / 2 ) - 300;
		PopupWindowPos.y = ( UnityEngine.Screen.height / 2 ) - 200;
		// The shared height field is reset here, so the product window is 750 × 500. At 1920×1080
		// its top-left corner is (660, 340).
		PopupWindowHeight = 500;
		ProductWindowRect = new UnityEngine.Rect( PopupWindowPos.x, PopupWindowPos.y, this.PopupWindowWidth, this.PopupWindowHeight );
		
		// Keypad rect, 220 × 300, centred horizontally with its top 300 pixels above the bottom
		// edge.
		OSKWindowRect = new UnityEngine.Rect((UnityEngine.Screen.width/2)-110, UnityEngine.Screen.height-300, 220, 300);
		
		//Read the file into an array of strings. The split string will be on the carriage return character.
		DatabaseContent = ((UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabase.text, "\r" ) );
		// The line above always loads the English rows. These checks replace them with the German
		// rows when the language is "GER".
		if( CurrentLanguage == "ENG")
			DatabaseContent = ((UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabase.text, "\r" ) );
		if( CurrentLanguage == "GER")
			DatabaseContent = ((UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabaseGER.text, "\r" ) );
		
			
		//Ensures that the simulator doesn't choose 'Exhibition Mode' as a scene to run
		UnityEngine.PlayerPrefs.SetInt("ExbhibitionModeScene", -1);
		// Persists the key right away rather than waiting for the application to quit.
		UnityEngine.PlayerPrefs.Save();
	}
	
	public virtual void  Update()
	{
		//Empty

	}
	
	/// <summary>
	/// Runs for every IMGUI event. It reads the language, redraws the header and windows, handles
	/// the nav bar, then syncs the keypad buffer with the focused text field.
	/// </summary>
	public virtual void  OnGUI()
	{
		// Read on every pass, so a language stored elsewhere takes effect without reloading the
		// scene.
		CurrentLanguage = UnityEngine.PlayerPrefs.GetString("Language");
		if(CurrentLanguage == string.Empty)
			CurrentLanguage = "ENG";
		
		//Set the GUI display depth and skin
		HalfWidth = UnityEngine.Screen.width / 2;
		HalfHeight = UnityEngine.Screen.height / 2;
		
		WidthAdjustmentRatio = UnityEngine.Screen.width / FullsizeWidth;
		
		float ScreenAspectRatio = UnityEngine.Screen.width * OriginalAspectRatio;
		
		HeightAdjustmentRatio = ScreenAspectRatio / FullsizeHeight;
		
		// GUI.depth orders this component's GUI against other OnGUI scripts; a lower depth draws
		// on top.
		UnityEngine.GUI.depth = this.guiDepth;
		
		UnityEngine.GUI.skin = this.Skin;
		
		//Display the header for the window, as well as some relevent or necessary labels for the project
		this.Header();
		
		//Add main product selection window
		if( CurrentLanguage == "ENG")
			DataInputRect = UnityEngine.GUI.Window (0, DataInputRect, DataInput, "Data Entry", "Outline");
		if( CurrentLanguage == "GER")
			DataInputRect = UnityEngine.GUI.Window (0, DataInputRect, DataInput, "Dateneingabe", "Outline");
		// Each window rect is clamped after its window function may have dragged it, so no window
		// can be pushed more than 10 pixels off screen.
		DataInputRect = ClampToScreen(DataInputRect);
		
		
		if( CurrentLanguage == "ENG")
			DataOutputRect = UnityEngine.GUI.Window (1, DataOutputRect, DataOutput, "Suggested Products", "Outline");
		if( CurrentLanguage == "GER")
			DataOutputRect = UnityEngine.GUI.Window (1, DataOutputRect, DataOutput, "Produkte vorschlagen", "Outline");
		DataOutputRect = ClampToScreen(DataOutputRect);
		
		
		if( CurrentLanguage == "ENG")
			DiagramWindowRect = UnityEngine.GUI.Window (2, DiagramWindowRect, DiagramWindow, "Basic Visualisation", "Outline");
		if( CurrentLanguage == "GER")
			DiagramWindowRect = UnityEngine.GUI.Window (2, DiagramWindowRect, DiagramWindow, "Basisvisualisierung", "Outline");
		DiagramWindowRect = ClampToScreen(DiagramWindowRect);
		
		//Create the navbar for the 'Main UI'
		UnityEngine.GUILayout.BeginArea( new UnityEngine.Rect( 10, this.HeaderHeight * this.HeightAdjustmentRatio + 10, UnityEngine.Screen.width - 20, 35 ) );
		UnityEngine.GUILayout.BeginHorizontal();
		if (this.Home) {
			// Reloads the scene by name, which discards every selection held in this component.
			UnityEngine.Application.LoadLevel ("ProductSelection");
		}
	
		if( CurrentLanguage == "ENG")
			this.Home = UnityEngine.GUILayout.Toggle (this.Home, "Home", "NavBarButton");
		if( CurrentLanguage == "GER")
			this.Home = UnityEngine.GUILayout.Toggle (this.Home, "Home", "NavBarButton");
		
		UnityEngine.GUILayout.Label ("", "NavBarSpacer");
	
		if( this.Reset ) {
			// Reloading the current scene restores every field to its inspector and initial
			// values, which is how Reset clears the form.
			UnityEngine.Application.LoadLevel (UnityEngine.Application.loadedLevel);
		}
	
		if( CurrentLanguage == "ENG")
			this.Reset = UnityEngine.GUILayout.Toggle (this.Reset, "Reset", "NavBarButton");
		if( CurrentLanguage == "GER")
			this.Reset = UnityEngine.GUILayout.Toggle (this.Reset, "Zurücksetzen", "NavBarButton");
		UnityEngine.GUILayout.Label ("", "NavBarSpacer");
		
		if( CurrentLanguage == "ENG")
			keyboardOpen = UnityEngine.GUILayout.Toggle(keyboardOpen, "Open Touch Keypad","NavBarButton");
		if( CurrentLanguage == "GER")
			keyboardOpen = UnityEngine.GUILayout.Toggle(keyboardOpen, "Touch-Tastatur öffnen","NavBarButton");
		UnityEngine.GUILayout.Label("", "NavBarSpacer");
		
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndArea();
		
		
		//This is the product window popup, taking a seperate function so that it can be placed on a top layer
		if (this.ProductWindowOpen) {
			if( CurrentLanguage == "ENG")
				this.ProductWindowRect = UnityEngine.GUI.Window (4, this.ProductWindowRect, this.ProductWindow, "Product Description", "Outline");
			if( CurrentLanguage == "GER")
				this.ProductWindowRect = UnityEngine.GUI.Window (4, this.ProductWindowRect, this.ProductWindow, "Produktbeschreibung", "Outline");
			this.ProductWindowRect = this.ClampToScreen (this.ProductWindowRect);
			
		}
		
		// Detects a change of focused control. It seeds the keypad buffer from the newly focused
		// field so typing continues from the field's current text.
		if(PreviousGUIFocus != UnityEngine.GUI.GetNameOfFocusedControl())
		{
			if(UnityEngine.GUI.GetNameOfFocusedControl() == "TankDiameter")
				OSKInputString = TankSizeX;
			if(UnityEngine.GUI.GetNameOfFocusedControl() == "TankHeight")
				OSKInputString = TankSizeY;
			
			// Unrelated focus targets also become KeyboardFocus. Keypad input is then kept in the
			// buffer but not written to any field.
			KeyboardFocus = UnityEngine.GUI.GetNameOfFocusedControl();
			PreviousGUIFocus = UnityEngine.GUI.GetNameOfFocusedControl();
		}
		
		if(keyboardOpen)
		{
			if( CurrentLanguage == "ENG")
				OSKWindowRect = UnityEngine.GUI.Window(100, OSKWindowRect, OSK, "Numberpad", "Outline");
			if( CurrentLanguage == "GER")
				OSKWindowRect = UnityEngine.GUI.Window(100, OSKWindowRect, OSK, "Zahlentastatur", "Outline");
			OSKWindowRect = ClampToScreen(OSKWindowRect);
			// Keeps the keypad above the product window, which GrabSelectedObject focuses.
			UnityEngine.GUI.BringWindowToFront(100);
			
			// Copies the buffer into the field every frame while the keypad is open, so keypad
			// presses show up in the form straight away.
			if(KeyboardFocus == "TankDiameter")
				TankSizeX = OSKInputString;
			if(KeyboardFocus == "TankHeight")
				TankSizeY = OSKInputString;
		}
	}
	
	/// <summary>
	/// Draws a numeric keypad that edits only OSKInputString. OnGUI moves the buffer into the
	/// focused tank field. Digits and "." are appended without checks, so the result may not parse;
	/// parsing then yields 0 in ReferenceDatabase.
	/// </summary>
	public virtual void  OSK(int windowID)
	{
		// Invisible close button in the window's top-right corner; it hides the keypad on the next
		// pass.
		if ( UnityEngine.GUI.Button( new UnityEngine.Rect( 175, 10, 25 , 25 ) , "" , "CloseButtonNone" ) )
		{
			keyboardOpen = false;
			
		}
		
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, 35, 200, 255));
		
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginHorizontal();
		
		UnityEngine.GUILayout.FlexibleSpace();
		if(UnityEngine.GUILayout.Button("7", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "7";
		}
		if(UnityEngine.GUILayout.Button("8", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "8";
		}
		if(UnityEngine.GUILayout.Button("9", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "9";
		}
		
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		
		if(UnityEngine.GUILayout.Button("4", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "4";
		}
		if(UnityEngine.GUILayout.Button("5", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "5";
		}
		if(UnityEngine.GUILayout.Button("6", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "6";
		}
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		
		if(UnityEngine.GUILayout.Button("1", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "1";
		}
		if(UnityEngine.GUILayout.Button("2", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "2";
		}
		if(UnityEngine.GUILayout.Button("3", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "3";
		}
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		
		if(UnityEngine.GUILayout.Button("0", "OSKbutton"))
		{
			OSKInputString = OSKInputString + "0";
		}
		if(UnityEngine.GUILayout.Button(".", "OSKbutton"))
		{
			OSKInputString = OSKInputString + ".";
		}
		// Removes the last character. The length check keeps an empty buffer from throwing on
		// Substring.
		if(UnityEngine.GUILayout.Button("Del", "OSKbutton"))
		{
			if(OSKInputString.Length > 0)
				OSKInputString = OSKInputString.Substring(0, OSKInputString.Length-1);
		}
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndArea();
		
		// Must come after the buttons so a press on them is not taken as the start of a drag.
		UnityEngine.GUI.DragWindow();
	}

	/// <summary>
	/// Draws the tank form. Each control writes its selection straight into the shared fields that
	/// ReferenceDatabase, DiagramWindow and the simulation button read. Nothing is filtered until
	/// one of the two Suggest Products buttons is pressed.
	/// </summary>
	public virtual void  DataInput(int windowID)
	{
		// Bottom-right resize handle. RepeatButton reports true while the handle is held, and
		// LateUpdate does the actual resizing.
		if ( UnityEngine.GUI.RepeatButton( new UnityEngine.Rect( this.DataInputRect.width-25, this.DataInputRect.height-25, 15, 15 ) , "" , "CloseButtonNone" ) )
	 	{
			this.ResizeInput = true;
		}
		
		// Inner area inset 35 pixels below the title and 23 above the bottom, which leaves room
		// for the resize handle.
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, 35, this.DataInputRect.width - 20, this.DataInputRect.height - 58));
		this.DataInputScrollPos = UnityEngine.GUILayout.BeginScrollView (this.DataInputScrollPos);
		
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label("Please enter the details of your tank below to view a list of suggested products", UnityEngine.GUILayout.Width(this.DataInputRect.width-190));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label("Bitte geben Sie nachstehend die Details zu Ihrem Behälter ein, um eine Liste vorgeschlagener Produkte zu erhalten", UnityEngine.GUILayout.Width(this.DataInputRect.width-190));
		
		// One label serves both suggest buttons, at the top and bottom of the form, so the button
		// stays reachable after scrolling.
		string AutoRequest = "Suggest Products";
		if( CurrentLanguage == "ENG")
			AutoRequest = "Suggest Products";
		if( CurrentLanguage == "GER")
			AutoRequest = "Produkte vorschlagen";
		if (UnityEngine.GUILayout.Button( AutoRequest, "OptionsButton"))
			this.ReferenceDatabase();
		UnityEngine.GUILayout.EndHorizontal();
		
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		//Option 1: Tank shape select (standard or cone bottom)
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label ("Tank Shape", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label ("Behälterform", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "ENG")
			this.TankShapeSel = UnityEngine.GUILayout.SelectionGrid (this.TankShapeSel, this.TankShapes, 2, "OptionsButton");
		if( CurrentLanguage == "GER")
			this.TankShapeSel = UnityEngine.GUILayout.SelectionGrid (this.TankShapeSel, this.TankShapesGER, 2, "OptionsButton");
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		//Option 2: Tank size input for simulator dimensions
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label ("Tank Size <i>(diameter, height)</i>", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label ("Behältergröße <i>(Durchmesser, Höhe)</i>", UnityEngine.GUILayout.Width(150));
		// Control names let OnGUI detect which tank field has focus and route keypad input into
		// it.
		UnityEngine.GUI.SetNextControlName("TankDiameter");
		// The field accepts at most 5 typed characters. Its text is parsed only when filtering.
		TankSizeX = UnityEngine.GUILayout.TextField(this.TankSizeX, 5, UnityEngine.GUILayout.Width(50), UnityEngine.GUILayout.Height(38));
		UnityEngine.GUILayout.Label("(m)", UnityEngine.GUILayout.Height(58));
		
		UnityEngine.GUI.SetNextControlName("TankHeight");
		TankSizeY = UnityEngine.GUILayout.TextField( this.TankSizeY, 5, UnityEngine.GUILayout.Width(50), UnityEngine.GUILayout.Height(38));
		UnityEngine.GUILayout.Label("(m)", UnityEngine.GUILayout.Height(58));
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		//Option 3: Tank Orientation (vert or horiz)
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label ("Tank Orientation", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label ("Behälterausrichtung", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "ENG")
			this.TankOrientationSel = UnityEngine.GUILayout.SelectionGrid (this.TankOrientationSel, this.TankOrientation, 2, "OptionsButton");
		if( CurrentLanguage == "GER")
			this.TankOrientationSel = UnityEngine.GUILayout.SelectionGrid (this.TankOrientationSel, this.TankOrientationGER, 2, "OptionsButton");
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		//Option 4: Tank Additions
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label ("Tank Additions", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label ("Behältererweiterungen", UnityEngine.GUILayout.Width(150));
		if( CurrentLanguage == "ENG")
			this.AddBaf = UnityEngine.GUILayout.Toggle (this.AddBaf, "Baffles", "OptionsButton");
		if( CurrentLanguage == "GER")
			this.AddBaf = UnityEngine.GUILayout.Toggle (this.AddBaf, "Prallbleche", "OptionsButton");
		
		if( CurrentLanguage == "ENG")
			this.AddAg = UnityEngine.GUILayout.Toggle (this.AddAg, "Agitators", "OptionsButton");
		if( CurrentLanguage == "GER")
			this.AddAg = UnityEngine.GUILayout.Toggle (this.AddAg, "Rührwerke", "OptionsButton");
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndVertical();
		
		UnityEngine.GUILayout.Label("", "VerticalLines", UnityEngine.GUILayout.Width(10));
		
		UnityEngine.GUILayout.BeginVertical();
		//Option 5: Add Viscosity Options
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label("Viscosity", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(83));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label("Viskosität", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(83));
		
		if( CurrentLanguage == "ENG")
			this.ViscositySel = UnityEngine.GUILayout.SelectionGrid (this.ViscositySel, this.Viscosity, 3, "OptionsButton");
		if( CurrentLanguage == "GER")
			this.ViscositySel = UnityEngine.GUILayout.SelectionGrid (this.ViscositySel, this.ViscosityGER, 3, "OptionsButton");
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		//Option 6: Washer Options
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label("Desired Cleaner Type", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(83));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label("Gewünschte Reinigerart", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(83));
			
		if( CurrentLanguage == "ENG")
			this.WasherTypeSel = UnityEngine.GUILayout.SelectionGrid (this.WasherTypeSel, this.WasherType, 3, "OptionsButton");
		if( CurrentLanguage == "GER")
			this.WasherTypeSel = UnityEngine.GUILayout.SelectionGrid (this.WasherTypeSel, this.WasherTypeGER, 3, "OptionsButton");
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");

		//Option 8: Spray Pattern
		UnityEngine.GUILayout.Space(20);
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label("Desired Spray Pattern", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(118));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label("Gewünschte Spritzbild", UnityEngine.GUILayout.Width(150), UnityEngine.GUILayout.Height(118));
		
		// The grid's width follows the window's width minus the 230 pixels taken by the label and
		// margins.
		this.SprayPatternSel = UnityEngine.GUILayout.SelectionGrid (this.SprayPatternSel, this.SprayPattern, 5, "OptionsButton", UnityEngine.GUILayout.Width(this.DataInputRect.width - 230), UnityEngine.GUILayout.Height(100));

		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		UnityEngine.GUILayout.Space(20);
		
		if (UnityEngine.GUILayout.Button( AutoRequest, "OptionsButton", UnityEngine.GUILayout.Width(170)))
			this.ReferenceDatabase();
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndArea();
		
		
		UnityEngine.GUI.DragWindow();
	}
	
	/// <summary>
	/// Draws a fixed header row and a scrolling list built from the four index lists. Every row
	/// re-splits its table line each frame and shows columns 0, 1, 3, 21 and 20. A View button
	/// hands the row and its unit count to GrabSelectedObject.
	/// </summary>
	public virtual void  DataOutput(int windowID)
	{
		if ( UnityEngine.GUI.RepeatButton( new UnityEngine.Rect( this.DataOutputRect.width-25, this.DataOutputRect.height-25, 15, 15 ) , "" , "CloseButtonNone" ) )
	 	{
			//Resize from bottom right of window
			this.ResizeOutput = true;
		}
		
		// Header area kept outside the scroll view so the header stays in place when scrolling
		// vertically.
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, 35, this.DataOutputRect.width - 20, 50));
		// The nested area is shifted left by the horizontal scroll offset, which keeps the column
		// headings in line with the scrolled rows below them.
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(0 - this.DataOutputScrollPos.x, 0f, this.DataOutputRect.width - 20 + this.DataOutputScrollPos.x, 50));
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
		{
			UnityEngine.GUILayout.Label("Product Name", UnityEngine.GUILayout.Width(135));
			UnityEngine.GUILayout.Label("Cleaner Type", UnityEngine.GUILayout.Width(90));
			UnityEngine.GUILayout.Label("Max Cleaning Diameter (m)", UnityEngine.GUILayout.Width(180));
			UnityEngine.GUILayout.Label("Flow Rate (m³/h)", UnityEngine.GUILayout.Width(100));
			UnityEngine.GUILayout.Label("Recommended Pressure Range (bar)", UnityEngine.GUILayout.Width(225));
		}
		if( CurrentLanguage == "GER")
		{
			UnityEngine.GUILayout.Label("Produktname", UnityEngine.GUILayout.Width(135));
			UnityEngine.GUILayout.Label("Reinigerart", UnityEngine.GUILayout.Width(90));
			UnityEngine.GUILayout.Label("Max. Reinigungsdurchmesser (m)", UnityEngine.GUILayout.Width(180));
			UnityEngine.GUILayout.Label("Durchflussrate (m³/h)", UnityEngine.GUILayout.Width(100));
			UnityEngine.GUILayout.Label("Empfohlener Druckbereich (bar)", UnityEngine.GUILayout.Width(225));
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		UnityEngine.GUILayout.EndArea();
		UnityEngine.GUILayout.EndArea();
			
		// List area starts at y = 81, just under the header. Its height leaves 24 pixels at the
		// bottom for the resize handle.
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, 81, this.DataOutputRect.width - 22, this.DataOutputRect.height - 105));
		this.DataOutputScrollPos = UnityEngine.GUILayout.BeginScrollView (this.DataOutputScrollPos);
		
		string ViewButton = "View";
		if( CurrentLanguage == "ENG")
			ViewButton = "View";
		if( CurrentLanguage == "GER")
			ViewButton = "Ansicht";
		
		int i;
		for(i = 0; i < SelectedProducts.length; i++)
		{
			object ProductID = SelectedProducts[i];
			
			// The stored index selects a row in the current-language table, so displayed text
			// follows the language while the index came from the English table.
			string[] Row = ((string)DatabaseContent[((int)ProductID)]).Split(","[0]);
			
			UnityEngine.GUILayout.BeginHorizontal();
			
			string ProductName = Row[0];
			// With "\r\n" line endings, splitting on "\r" leaves a "\n" at the start of each row.
			// Removing it from the name column keeps labels and buttons on one line.
			ProductName = ProductName.Replace("\n", string.Empty);
			
			// With agitators in the last search, half-dimension matches share this list, so every
			// single-list row is shown and selected as two units.
			if(DoubleCleaner)
				UnityEngine.GUILayout.Label(ProductName + " x2", UnityEngine.GUILayout.Width(135));
			else
				UnityEngine.GUILayout.Label(ProductName, UnityEngine.GUILayout.Width(135));
			
			UnityEngine.GUILayout.Label(Row[1], UnityEngine.GUILayout.Width(90));
			UnityEngine.GUILayout.Label(Row[3], UnityEngine.GUILayout.Width(180));
			UnityEngine.GUILayout.Label(Row[21], UnityEngine.GUILayout.Width(100));
			UnityEngine.GUILayout.Label(Row[20], UnityEngine.GUILayout.Width(225));
			
			if(UnityEngine.GUILayout.Button(ViewButton + " " + ProductName, "OptionsButton"))
			{
				if(DoubleCleaner)
					NoOfSelectedProduct = 2;
				else
					NoOfSelectedProduct = 1;
				GrabSelectedObject(NoOfSelectedProduct, ProductID, Row, ProductName);
			}
			
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.Box("", "HorizontalLine");
		}
		
		// Alternative rows and the prompt are drawn only while the single list holds fewer than
		// 100 entries.
		if(SelectedProducts.length < 100) {
			
			// The prompt is shown whenever all three alternative lists are empty, whatever the
			// single list contains.
			if(MultipleSelectedProducts.length > 0 || TriSelectedProducts.length > 0 || QuadSelectedProducts.length > 0) {
				UnityEngine.GUILayout.Space(20);
				
				if( CurrentLanguage == "ENG")
					UnityEngine.GUILayout.Label(" Alternative Deployments", "InfoDisplay");
				if( CurrentLanguage == "GER")
					UnityEngine.GUILayout.Label(" Alternative Deployments", "InfoDisplay");
				UnityEngine.GUILayout.Box("", "HorizontalLine");
			} else {
			if( CurrentLanguage == "ENG")
					UnityEngine.GUILayout.Label(" Please select the options above to view suggested products", "InfoDisplay");
			if( CurrentLanguage == "GER")
					UnityEngine.GUILayout.Label(" Bitte wählen Sie vorstehende Optionen, um vorgeschlagene Produkte anzuzeigen", "InfoDisplay");
			}
			
			for(i = 0; i < MultipleSelectedProducts.length; i++)
			{
				object ProductID = MultipleSelectedProducts[i];
				
				string[] Row = ((string)DatabaseContent[((int)ProductID)]).Split(","[0]);
				
				UnityEngine.GUILayout.BeginHorizontal();
				
				string ProductName = Row[0];
				ProductName = ProductName.Replace("\n", string.Empty);
				
				UnityEngine.GUILayout.Label(ProductName + " x2", UnityEngine.GUILayout.Width(135));
				UnityEngine.GUILayout.Label(Row[1], UnityEngine.GUILayout.Width(90));
				UnityEngine.GUILayout.Label(Row[3], UnityEngine.GUILayout.Width(180));
				UnityEngine.GUILayout.Label(Row[21], UnityEngine.GUILayout.Width(100));
				UnityEngine.GUILayout.Label(Row[20], UnityEngine.GUILayout.Width(225));
				
				if(UnityEngine.GUILayout.Button(ViewButton + " " + ProductName, "OptionsButton"))
				{
					NoOfSelectedProduct = 2;
					GrabSelectedObject(2, ProductID, Row, ProductName);
				}
					
				UnityEngine.GUILayout.EndHorizontal();
				UnityEngine.GUILayout.Box("", "HorizontalLine");
			}
			for(i = 0; i < TriSelectedProducts.length; i++)
			{
				object ProductID = TriSelectedProducts[i];
				
				string[] Row = ((string)DatabaseContent[((int)ProductID)]).Split(","[0]);
				
				UnityEngine.GUILayout.BeginHorizontal();
				
				string ProductName = Row[0];
				ProductName = ProductName.Replace("\n", string.Empty);
				
				UnityEngine.GUILayout.Label(ProductName + " x3", UnityEngine.GUILayout.Width(135));
				UnityEngine.GUILayout.Label(Row[1], UnityEngine.GUILayout.Width(90));
				UnityEngine.GUILayout.Label(Row[3], UnityEngine.GUILayout.Width(180));
				UnityEngine.GUILayout.Label(Row[21], UnityEngine.GUILayout.Width(100));
				UnityEngine.GUILayout.Label(Row[20], UnityEngine.GUILayout.Width(225));
				
				if(UnityEngine.GUILayout.Button(ViewButton + " " + ProductName, "OptionsButton"))
				{
					NoOfSelectedProduct = 3;
					GrabSelectedObject(3, ProductID, Row, ProductName);
				}
					
				UnityEngine.GUILayout.EndHorizontal();
				UnityEngine.GUILayout.Box("", "HorizontalLine");
			}
			for(i = 0; i < QuadSelectedProducts.length; i++)
			{
				object ProductID = QuadSelectedProducts[i];
				
				string[] Row = ((string)DatabaseContent[((int)ProductID)]).Split(","[0]);
				
				UnityEngine.GUILayout.BeginHorizontal();
				
				string ProductName = Row[0];
				ProductName = ProductName.Replace("\n", string.Empty);
				
				UnityEngine.GUILayout.Label(ProductName + " x4", UnityEngine.GUILayout.Width(135));
				UnityEngine.GUILayout.Label(Row[1], UnityEngine.GUILayout.Width(90));
				UnityEngine.GUILayout.Label(Row[3], UnityEngine.GUILayout.Width(180));
				UnityEngine.GUILayout.Label(Row[21], UnityEngine.GUILayout.Width(100));
				UnityEngine.GUILayout.Label(Row[20], UnityEngine.GUILayout.Width(225));
				
				if(UnityEngine.GUILayout.Button(ViewButton + " " + ProductName, "OptionsButton"))
				{
					NoOfSelectedProduct = 4;
					GrabSelectedObject(4, ProductID, Row, ProductName);
				}
				
				UnityEngine.GUILayout.EndHorizontal();
				UnityEngine.GUILayout.Box("", "HorizontalLine");
			}
		}
		
		UnityEngine.GUILayout.EndScrollView();
	 	UnityEngine.GUILayout.EndArea();
		UnityEngine.GUI.DragWindow();
	}
	
	/// <summary>
	/// Takes boxed arguments from DataOutput: a unit count (an int from 1 to 4), the row index, the
	/// split row as a string array and the cleaned name. It copies the row's columns into the
	/// SelectedProduct fields and opens the product window. Text is chosen by the current language
	/// when the View button is pressed, so switching language later leaves these strings as they
	/// were built.
	/// </summary>
	public virtual void  GrabSelectedObject(object NoOfCleaners, object ProductID, object ProductRowContent, object ProductName)
	{
		string[] ProductRow = (string[])ProductRowContent;
		
		this.ProductWindowOpen = true;
		// Parses the row index from its text form. DataOutput passes a boxed int taken from the
		// index list.
		this.SelectedProduct = UnityScript.Lang.UnityBuiltins.parseInt(ProductID.ToString());
		this.SelectedProductSimName = (string)ProductName;
		
		this.SelectedProductDescription = ProductRow[11];
		// Commas separate columns in the table, so "|" stands in for commas inside text and "}"
		// for line breaks. Both are turned back here.
		this.SelectedProductDescription = this.SelectedProductDescription.Replace("|", ",");
		this.SelectedProductDescription = this.SelectedProductDescription.Replace("}", "\n");
		
		// Slot 0 is forced to "Y", so the first spray pattern always shows as available. Slots 1–4
		// come from columns 14–17.
		this.SelectedProductSprayPattern[0] = "Y";
		this.SelectedProductSprayPattern[1] = ProductRow[14];
		this.SelectedProductSprayPattern[2] = ProductRow[15];
		this.SelectedProductSprayPattern[3] = ProductRow[16];
		this.SelectedProductSprayPattern[4] = ProductRow[17];

		this.SelectedProductDesignPrinciples = ProductRow[18];
		this.SelectedProductDesignPrinciples = this.SelectedProductDesignPrinciples.Replace("|", ",");
		this.SelectedProductApplications = ProductRow[19];
		this.SelectedProductApplications = this.SelectedProductApplications.Replace("|", ",");

		// A count of 3 gives, for example, "Name x3". A count of 1 leaves the name unchanged.
		if(((int)NoOfCleaners) > 1)
			this.SelectedProductName = "" + ProductName + " x" + NoOfCleaners;
		else
			this.SelectedProductName = "" + ProductName;
		
		if( ProductRow[12] == "Yes")
			this.SelectedProductSimAvailable = true;
		else
			this.SelectedProductSimAvailable = false;

		// Each technical line is built only when its column has text. An empty column clears the
		// slot, so nothing from the previous product remains.
		if( ProductRow[20] != "" )
		{
			if(CurrentLanguage == "ENG")	
				this.SelectedProductTechnicalData[0] = "Recommended Presure Range (bar): <color=#0073b9ff>" + ProductRow[20] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[0] = "Empfohlener Druckbereich (bar): <color=#0073b9ff>" + ProductRow[20] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[0] = "";

		if( ProductRow[21] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[1] = "Flow Rate (m³/h): <color=#0073b9ff>" + ProductRow[21] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[1] = "Durchflussrate (m³/h): <color=#0073b9ff>" + ProductRow[21] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[1] = "";

		if( ProductRow[3] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[2] = "Maximum Cleaning Diameter (m): <color=#0073b9ff>" + ProductRow[3] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[2] = "Maximale Reinigungsdurchmesser (m): <color=#0073b9ff>" + ProductRow[3] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[2] = "";

		if( ProductRow[22] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[3] = "Maximum Working Temperature (°C): <color=#0073b9ff>" + ProductRow[22] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[3] = "Maximale Arbeitstemperatur (°C): <color=#0073b9ff>" + ProductRow[22] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[3] = "";

		if( ProductRow[23] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[4] = "Minimum Insertion Opening (mm): <color=#0073b9ff>" + ProductRow[23] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[4] = "Mindest Einführöffnung (mm): <color=#0073b9ff>" + ProductRow[23] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[4] = "";

		if( ProductRow[24] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[5] = "Approx. Weight (kg): <color=#0073b9ff>" + ProductRow[24] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[5] = "Ca. Gewicht (kg): <color=#0073b9ff>" + ProductRow[24] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[5] = "";

		if( ProductRow[25] != "" )
		{
			if(CurrentLanguage == "ENG")
				this.SelectedProductTechnicalData[6] = "Connection Type: <color=#0073b9ff>" + ProductRow[25] + "</color>";
			if(CurrentLanguage == "GER")
				this.SelectedProductTechnicalData[6] = "Verbindungstyp: <color=#0073b9ff>" + ProductRow[25] + "</color>";
		}
		else
			this.SelectedProductTechnicalData[6] = "";

		// Brings window 4 to the front so the new details appear above the input and output
		// windows.
		UnityEngine.GUI.FocusWindow(4);
	}
	
	/// <summary>
	/// Draws the tank sketch by stacking transparent textures in one rect. Orientation picks the
	/// vertical or horizontal set and shape picks the background. Agitators swap the centred
	/// product image for an offset pair plus agitator arms, and baffles draw last so they sit on
	/// top.
	/// </summary>
	public virtual void  DiagramWindow(int windowID)
	{
		if ( UnityEngine.GUI.RepeatButton( new UnityEngine.Rect( this.DiagramWindowRect.width-25, this.DiagramWindowRect.height-25, 15, 15 ) , "" , "CloseButtonNone" ) )
	 	{
			//Resize from bottom right of window
			this.ResizeDiagram = true;
		}
		
		// Inset 15 pixels at the sides, 40 at the top for the title and 25 at the bottom for the
		// resize handle.
		UnityEngine.Rect BackgroundRect = new UnityEngine.Rect(15, 40, this.DiagramWindowRect.width-30, this.DiagramWindowRect.height-65);
		
		if(this.TankOrientationSel == 0)
		{
			if(this.TankShapeSel == 0)
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBackground, "Blank");
			else
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBackgroundCone, "Blank");
			
			if(!this.AddAg)
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramProduct, "Blank");
			else
			{
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramOffsetProduct, "Blank");
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramSecondProduct, "Blank");
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramAgitators, "Blank");
			}
			
			if(this.AddBaf)
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBaffles, "Blank");
		}
		else
		{
			if(this.TankShapeSel == 0)
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBackgroundHorizontal, "Blank");
			else
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBackgroundConeHorizontal, "Blank");
			
			if(!this.AddAg)		
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramProductHorizontal, "Blank");
			else
			{
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramOffsetProductHorizontal, "Blank");
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramSecondProductHorizontal, "Blank");
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramAgitatorsHorizontal, "Blank");
			}
			
			if(this.AddBaf)
				UnityEngine.GUI.Label(BackgroundRect, this.DiagramBafflesHorizontal, "Blank");
		}
		UnityEngine.GUI.DragWindow();
	}
	
	/// <summary>
	/// Shows the selected product: a name row with catalogue and simulation buttons, then
	/// description or design text, technical data, image, available spray patterns, a performance
	/// graph scaled to the window width, and an optional dimension drawing. Everything it shows
	/// comes from fields filled by GrabSelectedObject.
	/// </summary>
	public virtual void  ProductWindow(int windowID)
	{
		// Close button in the top-right corner. Clearing the flag stops OnGUI drawing this window
		// from the next pass on.
		if ( UnityEngine.GUI.Button( new UnityEngine.Rect( this.ProductWindowRect.width - 35, 10, 25 , 25 ) , "" , "CloseButtonNone" ) )
			this.ProductWindowOpen = false;
		if ( UnityEngine.GUI.RepeatButton( new UnityEngine.Rect( this.ProductWindowRect.width-25, this.ProductWindowRect.height-25, 15, 15 ) , "" , "CloseButtonNone" ) )
	 	{
			//Resize from bottom right of window
			this.ResizeProductWindow = true;
		}

		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, 35, this.ProductWindowRect.width - 20, this.ProductWindowRect.height - 70));
		this.ProductWindowPos = UnityEngine.GUILayout.BeginScrollView (this.ProductWindowPos, UnityEngine.GUILayout.Height(this.ProductWindowRect.height - 70));
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.Label (this.SelectedProductName, "ProductTitle");
		
		string ViewButton = "View In Catalogue";
		if( CurrentLanguage == "ENG")
			ViewButton = "View In Catalogue";
		if( CurrentLanguage == "GER")
			ViewButton = "Blick In Katalog";
		
		string CompleteURL;
		if(UnityEngine.GUILayout.Button( ViewButton, "OptionsButton")) {
			// Builds a file URL to the catalogue for the current language. Spaces become "%20" so
			// the path with "Product Datasheets" stays a valid URL.
			CompleteURL = "file:///" + UnityEngine.Application.dataPath + "/Product Datasheets/ENG/" + ProductCatalogues[SelectedProduct];
			if(CurrentLanguage == "ENG")
				CompleteURL = "file:///" + UnityEngine.Application.dataPath + "/Product Datasheets/ENG/" + ProductCatalogues[SelectedProduct];
			if(CurrentLanguage == "GER")
				CompleteURL = "file:///" + UnityEngine.Application.dataPath + "/Product Datasheets/GER/" + ProductCatalogues[SelectedProduct];

			CompleteURL = CompleteURL.Replace(" ", "%20");
			UnityEngine.Application.OpenURL(CompleteURL); }

		if(this.SelectedProductSimAvailable)
		{
			
			string ViewButtonText = "View Simulation";
			if( CurrentLanguage == "ENG")
				ViewButtonText = "View Simulation";
			if( CurrentLanguage == "GER")
				ViewButtonText = "Simulation anzeigen";
		
	
			if (UnityEngine.GUILayout.Button( ViewButtonText, "OptionsButton" ) )
			{
				// The tank settings are saved as strings: shape and orientation as their selection
				// indices, sizes as typed, and additions as "True" or "False".
				UnityEngine.PlayerPrefs.SetString("RENVOMEXSelectedProductName", this.SelectedProductSimName);
				
				UnityEngine.PlayerPrefs.SetString("RENVOMEXTankShape", "" + this.TankShapeSel);
				UnityEngine.PlayerPrefs.SetString("RENVOMEXTankSizeX", "" + this.TankSizeX);
				UnityEngine.PlayerPrefs.SetString("RENVOMEXTankSizeY", "" + this.TankSizeY);
				UnityEngine.PlayerPrefs.SetString("RENVOMEXTankOrientation", "" + this.TankOrientationSel);
				
				if(this.AddBaf)
					UnityEngine.PlayerPrefs.SetString("RENVOMEXBaffles", "True");
				else
					UnityEngine.PlayerPrefs.SetString("RENVOMEXBaffles", "False");
				if(this.AddAg)
					UnityEngine.PlayerPrefs.SetString("RENVOMEXAgitators", "True");
				else
					UnityEngine.PlayerPrefs.SetString("RENVOMEXAgitators", "False");
				
				UnityEngine.PlayerPrefs.SetInt("RENVOMEXNoOfWashers", this.NoOfSelectedProduct);
				UnityEngine.PlayerPrefs.Save();
				
				UnityEngine.Debug.Log(UnityEngine.PlayerPrefs.GetInt("RENVOMEXNoOfWashers"));
				
				this.LoadingObject.SetActive(true);	
				// The scene name is handed to the LoadScene component. The loading object is
				// switched on just before that.
				this.LoadScene.LevelToLoad = "SimulatorMasterScene";
			}			
		}
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		// Rows with design-principle text show that text and the applications column. Other rows
		// fall back to the description column.
		if(this.SelectedProductDesignPrinciples != string.Empty) {
			if( CurrentLanguage == "ENG")
				UnityEngine.GUILayout.Label("<size=14>Design Principles:</size>\n\n" + this.SelectedProductDesignPrinciples, "ProductDescription");
			if( CurrentLanguage == "GER")
				UnityEngine.GUILayout.Label("<size=14>Design-Prinzipien:</size>\n\n" + this.SelectedProductDesignPrinciples, "ProductDescription");
			if( CurrentLanguage == "ENG")
				UnityEngine.GUILayout.Label("<size=14>Applications:</size>\n\n" + this.SelectedProductApplications, "ProductDescription");
			if( CurrentLanguage == "GER")
				UnityEngine.GUILayout.Label("<size=14>Anwendungen:</size>\n\n" + this.SelectedProductApplications, "ProductDescription");
		} else {
			UnityEngine.GUILayout.Label(this.SelectedProductDescription, "ProductDescription");
		}
		if (this.SelectedProduct < 12) {
			if( CurrentLanguage == "ENG")
				UnityEngine.GUILayout.Label("See catalogue for full dimensions.", "ProductDescription");
			if( CurrentLanguage == "GER")
				UnityEngine.GUILayout.Label("Siehe Katalog für volle Größe.", "ProductDescription");
		}
		// Draws only the technical lines that hold text, keeping a count of how many were drawn.
		int SelectedProductDataCounter = 0;
		foreach( string Data in this.SelectedProductTechnicalData )
		{
			if( Data != string.Empty)
			{
				UnityEngine.GUILayout.Label( Data, "ProductData" );
				SelectedProductDataCounter++;
			}
		}
		UnityEngine.GUILayout.EndVertical();
		
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label( this.ProductImages[this.SelectedProduct], "ProductImage" );
		UnityEngine.GUILayout.EndVertical();
		
		UnityEngine.GUILayout.EndHorizontal();
		
		UnityEngine.GUILayout.Space(20);
		
		UnityEngine.GUILayout.Box("", "HorizontalLine");
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label("Wash Pattern Available in:", UnityEngine.GUILayout.Height(80));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label("Wash Muster erhältlich:", UnityEngine.GUILayout.Height(80));
		// Shows the pattern icon for each of the first five slots marked "Y". Slot 0 always shows,
		// because GrabSelectedObject sets it.
		for(int i = 0; i < 5; i++)
		{
			if( this.SelectedProductSprayPattern[i] == "Y")
				UnityEngine.GUILayout.Label( this.SprayPattern[i], UnityEngine.GUILayout.Width(110), UnityEngine.GUILayout.Height(80));
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Box("", "HorizontalLine");
			
		// Usable width inside the scroll view, after the window border, area inset and scrollbar.
		float maxWidth = this.ProductWindowRect.width - 47f;
		float graphsWidth = this.ProductGraphs[this.SelectedProduct].width;
		float graphsHeight = this.ProductGraphs[this.SelectedProduct].height;
		
		if( CurrentLanguage == "GER")
		{
			graphsWidth = this.ProductGraphsGER[this.SelectedProduct].width;
			graphsHeight = this.ProductGraphsGER[this.SelectedProduct].height;
		}
		
		float ratioHW = 0;
		// The height is the width times the graph's own height-to-width ratio. For an 800×600
		// graph in a 750-wide window, 703 × 0.75 = 527.25 rounds to 527.
		ratioHW = graphsHeight/graphsWidth;
		
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label( this.ProductGraphs[this.SelectedProduct], "Graphs", UnityEngine.GUILayout.Width(maxWidth), UnityEngine.GUILayout.Height(UnityEngine.Mathf.RoundToInt(maxWidth*ratioHW)));
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label( this.ProductGraphsGER[this.SelectedProduct], "Graphs", UnityEngine.GUILayout.Width(maxWidth), UnityEngine.GUILayout.Height(UnityEngine.Mathf.RoundToInt(maxWidth*ratioHW)));

		//Testing the new product dimension drawings
		if (this.ProductDimensions[this.SelectedProduct] != null) {
			// The dimension drawing is given a 16:9 box: its height is 0.5625 times the usable
			// width.
			UnityEngine.GUILayout.Label(this.ProductDimensions[this.SelectedProduct],"Graphs", UnityEngine.GUILayout.Width(maxWidth), UnityEngine.GUILayout.Height(maxWidth*0.5625f));
		}
		
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndArea();
		
		UnityEngine.GUI.DragWindow ();
	}
	
	public virtual void  Header()
	{
		// The title is vertically centred on the scaled header: half its scaled height minus half
		// the 60-pixel label.
		if( CurrentLanguage == "ENG")
			UnityEngine.GUI.Label (new UnityEngine.Rect (20, this.HeaderHeight * this.HeightAdjustmentRatio / 2 - 30, 165, 60), "Product Selection Tool", "ProductLabel");
		if( CurrentLanguage == "GER")
			UnityEngine.GUI.Label (new UnityEngine.Rect (20, this.HeaderHeight * this.HeightAdjustmentRatio / 2 - 30, 165, 60), "Tool für Produktauswahl", "ProductLabel");
		
		//Custom Footer Arrangements
		
		UnityEngine.GUILayout.BeginArea ( new UnityEngine.Rect( 5, UnityEngine.Screen.height - 25, UnityEngine.Screen.width - 10, 25) );
		UnityEngine.GUILayout.BeginHorizontal();
		if( CurrentLanguage == "ENG")
			UnityEngine.GUILayout.Label( "Member of Contoso Holdings", "FooterLeft" );
		if( CurrentLanguage == "GER")
			UnityEngine.GUILayout.Label( "Ein Unternehmen der Contoso Holdings", "FooterLeft" );
		UnityEngine.GUILayout.Label( "Copyright © " + System.DateTime.Now.ToString("yyyy") + " Fabrikam Fittings", "FooterRight" );
		UnityEngine.GUILayout.EndHorizontal ();
		UnityEngine.GUILayout.EndArea ();
	}
	
	/// <summary>
	/// Runs after the frame's GUI events. It turns mouse movement into window resizing for
	/// whichever resize flag a corner handle set during OnGUI. The order matters: flags are cleared
	/// before resizing when the button is not held, and the release check comes last, so the frame
	/// in which the button lifts still applies its movement.
	/// </summary>
	public virtual void  LateUpdate()
	{
		this.currentMousePos = (UnityEngine.Vector2)(UnityEngine.Input.mousePosition);
		// Input.mousePosition has its origin at the bottom left. Flipping y matches the top-left
		// origin used by the GUI rects.
		this.currentMousePos.y = UnityEngine.Screen.height - this.currentMousePos.y;
		// For example, moving from (100, 200) to (112, 195) gives (12, −5): the window grows 12
		// pixels wider and 5 pixels shorter.
		this.MouseDelta = this.currentMousePos - this.prevMousePos;
		this.prevMousePos = (UnityEngine.Vector2)(UnityEngine.Input.mousePosition);
		this.prevMousePos.y = UnityEngine.Screen.height - this.prevMousePos.y;
		
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			this.MouseDown = true;
		}
		
		// A resize flag left set after release is dropped here, so a later mouse move does not
		// resize a window.
		if (this.ResizeInput && !this.MouseDown)
		{
			this.ResizeInput = false;
		}
		
		if (this.ResizeOutput && !this.MouseDown)
		{
			this.ResizeOutput = false;
		}
		
		if (this.ResizeDiagram && !this.MouseDown)
		{
			this.ResizeDiagram = false;
		}
		
		if (this.ResizeProductWindow && !this.MouseDown)
		{
			this.ResizeProductWindow = false;
		}
		
		if (this.ResizeInput)
		{
			// Moving the right and bottom edges keeps the top-left corner fixed while the handle
			// follows the pointer.
			this.DataInputRect.yMax += this.MouseDelta.y;
			this.DataInputRect.xMax += this.MouseDelta.x;
			// The width is kept between 250 and the screen width plus 20, and the height between
			// 200 and the screen height plus 20, which are the limits ClampToScreen allows for.
			if(!(this.DataInputRect.width >= 250))
				this.DataInputRect.width = 250;
			if(!(this.DataInputRect.width <= UnityEngine.Screen.width + 20))
				this.DataInputRect.width = UnityEngine.Screen.width + 20;
			if(!(this.DataInputRect.height >= 200))
				this.DataInputRect.height = 200;
			if(!(this.DataInputRect.height <= UnityEngine.Screen.height + 20))
				this.DataInputRect.height = UnityEngine.Screen.height + 20;
			
			// Keeps the held state set while resizing, so the flag survives until the button is
			// released.
			this.MouseDown = true;
		}
		
		if (this.ResizeOutput)
		{
			this.DataOutputRect.yMax += this.MouseDelta.y;
			this.DataOutputRect.xMax += this.MouseDelta.x;
			if(!(this.DataOutputRect.width >= 250))
				this.DataOutputRect.width = 250;
			if(!(this.DataOutputRect.width <= UnityEngine.Screen.width + 20))
				this.DataOutputRect.width = UnityEngine.Screen.width + 20;
			if(!(this.DataOutputRect.height >= 200))
				this.DataOutputRect.height = 200;
			if(!(this.DataOutputRect.height <= UnityEngine.Screen.height + 20))
				this.DataOutputRect.height = UnityEngine.Screen.height + 20;
			
			this.MouseDown = true;
		}
		
		if (this.ResizeDiagram)
		{
			this.DiagramWindowRect.yMax += this.MouseDelta.y;
			this.DiagramWindowRect.xMax += this.MouseDelta.x;
			if(!(this.DiagramWindowRect.width >= 250))
				this.DiagramWindowRect.width = 250;
			if(!(this.DiagramWindowRect.width <= UnityEngine.Screen.width + 20))
				this.DiagramWindowRect.width = UnityEngine.Screen.width + 20;
			if(!(this.DiagramWindowRect.height >= 200))
				this.DiagramWindowRect.height = 200;
			if(!(this.DiagramWindowRect.height <= UnityEngine.Screen.height + 20))
				this.DiagramWindowRect.height = UnityEngine.Screen.height + 20;
			
			this.MouseDown = true;
		}
		
		if (this.ResizeProductWindow)
		{
			this.ProductWindowRect.yMax += this.MouseDelta.y;
			this.ProductWindowRect.xMax += this.MouseDelta.x;
			if(!(this.ProductWindowRect.width >= 250))
				this.ProductWindowRect.width = 250;
			if(!(this.ProductWindowRect.width <= UnityEngine.Screen.width + 20))
				this.ProductWindowRect.width = UnityEngine.Screen.width + 20;
			if(!(this.ProductWindowRect.height >= 200))
				this.ProductWindowRect.height = 200;
			if(!(this.ProductWindowRect.height <= UnityEngine.Screen.height + 20))
				this.ProductWindowRect.height = UnityEngine.Screen.height + 20;
			
			this.MouseDown = true;
		}
		
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			this.MouseDown = false;
		}
	}
	
	/// <summary>
	/// Keeps a window's top-left corner on screen with a 10-pixel allowance on each side. On a
	/// 1920-wide screen, a 750-wide window gets x in [−10, 1180]. At the largest width LateUpdate
	/// allows, 1940, both bounds are −10, so the window is pinned.
	/// </summary>
	public virtual UnityEngine.Rect ClampToScreen( UnityEngine.Rect RectToClamp ){
		RectToClamp.x = UnityEngine.Mathf.Clamp( RectToClamp.x, -10, UnityEngine.Screen.width  - RectToClamp.width + 10 );
		RectToClamp.y = UnityEngine.Mathf.Clamp( RectToClamp.y, -10, UnityEngine.Screen.height - RectToClamp.height + 10 );
		return RectToClamp;
	}
	
	/// <summary>
	/// Rebuilds the four suggestion lists from the English table. It compares each row's range
	/// column, or its diameter in column 3, with the tank dimension taken whole, then halved,
	/// thirded and quartered. The first scale that fits decides the list, and the cleaner type and
	/// spray pattern filter the rows first. It ends by reloading the rows for the current language
	/// for display.
	/// </summary>
	public virtual void  ReferenceDatabase()
	{
		// Clearing all four lists first means a search that matches nothing leaves no suggestions
		// from a previous search.
		this.SelectedProducts.Clear();
		this.MultipleSelectedProducts.Clear();
		this.TriSelectedProducts.Clear();
		this.QuadSelectedProducts.Clear();
		float TankPeremiter =0;
		
		// Vertical tanks compare against the diameter field and horizontal tanks against the
		// height field. Text that fails to parse leaves the value at 0.
		if(this.TankOrientationSel == 0)
			float.TryParse(TankSizeX, out TankPeremiter);
		else
			float.TryParse(TankSizeY, out TankPeremiter);
		
		float DatabaseMaxDiameter = TankPeremiter;
		
		
		// Captured so DataOutput labels its single-list rows in the same way this search filled
		// them.
		if(this.AddAg)
			this.DoubleCleaner = true;
		else
			this.DoubleCleaner = false;
		
		//Read the file into an array of strings. The split string will be on the carriage return character.
		this.DatabaseContent = (UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabase.text, "\r" );
		
		for(int i = 0; i < this.DatabaseContent.length; i++)
		{
			string[] Row = ((string)this.DatabaseContent[i]).Split(","[0]);
			
			if( Row.Length > 0 ) 
			{
				// Column 1 must equal the English label of the chosen type. Selection 4 ("None")
				// skips this check.
				if( Row[1] == WasherType[WasherTypeSel] || WasherTypeSel == 4)
				{
				
					if(ViscositySel < 5)
					{
						// Selections 0–4 read range columns 4–8. A range is written as two numbers
						// joined by "-". A cell without "-" gives one part, and the row is then
						// skipped.
						string[] ViscosityRangeSplit = Row[(ViscositySel + 4)].Split("-"[0]);
						
						if(ViscosityRangeSplit.Length > 1)
						{
							float MaxViscosity = 0;				
							float.TryParse(ViscosityRangeSplit[0], out MaxViscosity);
							float MinViscosity = 0;
							float.TryParse(ViscosityRangeSplit[1], out MinViscosity);
							
							// The row fits when the dimension is at least the first number and at
							// most the second. For the range "2-6" and a dimension of 4 the row is
							// a single-unit match. For a dimension of 10 it is not, but 10/2 = 5
							// fits, so the row goes to the two-unit list, or to the single list
							// when agitators are selected.
							if(!(DatabaseMaxDiameter < MaxViscosity) && !(DatabaseMaxDiameter > MinViscosity))
							{
								// Only the loop pass whose index equals the chosen pattern can
								// push, so a row is added at most once. Pattern 0 adds the row
								// with no pattern check.
								if(SprayPatternSel != 0)
								{
									for(int sp = 1; sp < 5; sp++)
									{
										if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
											this.SelectedProducts.Push(i);
									}
								}
								else
									this.SelectedProducts.Push(i);
							}
							else if(DoubleCleaner && !(DatabaseMaxDiameter/2 < MaxViscosity) && !(DatabaseMaxDiameter/2 > MinViscosity))
							{
								if(SprayPatternSel != 0)
								{
									for(int sp = 1; sp < 5; sp++)
									{
										if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
											this.SelectedProducts.Push(i);
									}
								}
								else
									this.SelectedProducts.Push(i);
							}
							else if(!(DatabaseMaxDiameter/2 < MaxViscosity) && !(DatabaseMaxDiameter/2 > MinViscosity))
							{
								if(SprayPatternSel != 0)
								{
									for(int sp = 1; sp < 5; sp++)
									{
										if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
											this.MultipleSelectedProducts.Push(i);
									}
								}
								else
									this.MultipleSelectedProducts.Push(i);
							}
							else if(!(DatabaseMaxDiameter/3 < MaxViscosity) && !(DatabaseMaxDiameter/3 > MinViscosity))
							{
								if(SprayPatternSel != 0)
								{
									for(int sp = 1; sp < 5; sp++)
									{
										if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
											this.TriSelectedProducts.Push(i);
									}
								}
								else
									this.TriSelectedProducts.Push(i);
							}
							else if(!(DatabaseMaxDiameter/4 < MaxViscosity) && !(DatabaseMaxDiameter/4 > MinViscosity))
							{
								if(SprayPatternSel != 0)
								{
									for(int sp = 1; sp < 5; sp++)
									{
										if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
											this.QuadSelectedProducts.Push(i);
									}
								}
								else
									this.QuadSelectedProducts.Push(i);
							}
						}
					}
					else
					{
						// Unknown soil: the test uses the product's maximum cleaning diameter in
						// column 3. A cell that does not parse gives 0, which fits only a tank
						// dimension of 0 or less.
						float tempproductdiameter = 0;
						
						float.TryParse( Row[3], out tempproductdiameter);
						
						// For a 5.0 m tank: a 6.0 m product is a single match; a 3.0 m product
						// covers 5/2 = 2.5 and goes to the two-unit list; a 1.5 m product misses
						// 2.5 and 1.67 but covers 1.25 and goes to the four-unit list; a 1.0 m
						// product fits no list.
						if(!(tempproductdiameter < DatabaseMaxDiameter))
						{
							if(SprayPatternSel != 0)
							{
								for(int sp = 1; sp < 5; sp++)
								{
									if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
										this.SelectedProducts.Push(i);
								}
							}
							else
								this.SelectedProducts.Push(i);
						}
						else if(DoubleCleaner && !(tempproductdiameter < DatabaseMaxDiameter/2))
						{	
							if(SprayPatternSel != 0)
							{
								for(int sp = 1; sp < 5; sp++)
								{
									if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
										this.SelectedProducts.Push(i);
								}
							}
							else
								this.SelectedProducts.Push(i);
						}
						else if(!(tempproductdiameter < DatabaseMaxDiameter/2))
						{
							if(SprayPatternSel != 0)
							{
								for(int sp = 1; sp < 5; sp++)
								{
									if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
										this.MultipleSelectedProducts.Push(i);
								}
							}
							else
								this.MultipleSelectedProducts.Push(i);
						}
						else if(!(tempproductdiameter < DatabaseMaxDiameter/3))
						{
							if(SprayPatternSel != 0)
							{
								for(int sp = 1; sp < 5; sp++)
								{
									if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
										this.TriSelectedProducts.Push(i);
								}
							}
							else
								this.TriSelectedProducts.Push(i);
						}
						else if(!(tempproductdiameter < DatabaseMaxDiameter/4))
						{
							if(SprayPatternSel != 0)
							{
								for(int sp = 1; sp < 5; sp++)
								{
									if( SprayPatternSel == sp && Row[(sp+13)] == "Y" )
										this.QuadSelectedProducts.Push(i);
								}
							}
							else
								this.QuadSelectedProducts.Push(i);
						}
					}
				}
			}
		}
		// Restores the display rows for the current language. The indices pushed above stay valid
		// only if both tables have the same row order.
		if( CurrentLanguage == "ENG")
			DatabaseContent = ((UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabase.text, "\r" ) );
		if( CurrentLanguage == "GER")
			DatabaseContent = ((UnityScript.Lang.Array)(System.Array)System.Text.RegularExpressions.Regex.Split( this.ProductDatabaseGER.text, "\r" ) );
	}
	

	/// <summary>
	/// Gesture callback taking a TouchScript Gesture. It records how many touches the gesture is
	/// tracking, and OnRelease resets the count to zero.
	/// </summary>
	public virtual void  OnPress(TouchScript.Gestures.Gesture sender)
	{
		NoOfTouches = sender.ActiveTouches.Count;
		print("Pressed");
	}
	

	public virtual void  OnRelease(TouchScript.Gestures.Gesture sender)
	{
		NoOfTouches = 0;
		print("Released");
	}
}
