/*
 * Drives the simulator's immediate-mode GUI and applies its settings to the scene each frame.
 * OnGUI only edits strings, toggles and the Go and Reset flags. Update reads those flags. On Go it
 * parses and clamps the field text, scales and rotates the tank, places one or two washers from a
 * raycast against the tank, restarts the spin animations at the chosen speed and refits five
 * cameras. Reset returns the tank, washer and toggles to defaults. A frame counter, restarted by
 * both, first turns the particle emitters on and then makes the water trails permanent; HasReset
 * stays raised for several frames so other scripts can see the change.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class Controls : MonoBehaviour
{
        public GUISkin Skin;
        public string Title = "Activ-Trac - Typhoon";
        /// <summary>
        /// The Tank toggle switches its renderer in every Update, and Go and Reset rotate and scale
        /// its transform. Its name is matched against raycast hits to find the tank's reference
        /// height.
        /// </summary>
        public GameObject Tank; 
        public GameObject Spray;
        public GameObject Spray2;
        /// <summary>
        /// Main washer holder: Go and Reset set its y from the washer height and its z from the
        /// agitator and second-washer choices.
        /// </summary>
        public GameObject WasherPosition;
        /// <summary>
        /// Its active state decides which light levels Update uses: intensity 0.3 with a second
        /// washer, 0.6 without.
        /// </summary>
        public GameObject Washer2;
        public ResizeDownPipe ScalePipeScript;
        public GameObject TankNoShadow;
        public GameObject TankShadowBaffles;
        public GameObject TankShadowAgitator;
        public GameObject TankShadowAgitator2;
        /// <summary>
        /// The shadow toggle changes only the entries that are already enabled; disabled lights are
        /// skipped and never switched on.
        /// </summary>
        public Light[] ShadowLights;
        public Light DirectionalLight;
        /// <summary>
        /// Picks the shadow strength and the directional light state when shadows are on and the
        /// second washer is active.
        /// </summary>
        public bool IsFanJet;
        
        /// <summary>
        /// Size in metres of the tank at scale 1. Go divides the entered sizes by these, and Reset
        /// returns the scale to 1.
        /// </summary>
        public float TankOriginalDiameter = 3;
        public float TankOriginalHeight = 5;
        
        public float TankDiameter = 3;
        public float TankHeight = 5;
        
        /// <summary>
        /// Raw text of the GUI fields. It is parsed only on Go, and Go rewrites it only when a
        /// value is clamped.
        /// </summary>
        public string TankDiameterString = "3";
        public string TankHeightString = "5";
               
        public string WasherHeightString = "2.5";
        public float WasherHeight = 2.5f; 
        public float OriginalWasherHeight = 2.5f;
        
        /// <summary>
        /// Clamped to 0.5–10 on Go. It sets both spin animation speeds and how fast CycleTime
        /// advances.
        /// </summary>
        public string SimSpeedString = "1";
        public float SimSpeed = 1f;
        
        public float WaterPressure = 50;
        public string WaterPressureString = "50";
        
        public GameObject Agitator;
        public GameObject Baffle;

        public TrailRenderer[] WaterTrail;
        public LineRenderer[] WaterTrailLines;
        public ParticleEmitter[] WaterTrailParticle;
        /// <summary>
        /// Width given back to every trail and line when trails are shown again; hiding them sets
        /// the widths to zero.
        /// </summary>
        public float WaterTrailWidth = 0.2f;
        
        
        /// <summary>
        /// Button captions swapped by the toggles. Every Update rewrites TankText and ShadowText
        /// from TankGo and ShadowGo.
        /// </summary>
        public string TankText = "Hide Tank";
        public string AgitatorText = "Hide Agitator";
        public string BaffleText = "Hide Baffles";
        public string TrailText = "Hide Water Trails";
        public string ShadowText = "Show Visual Shadow";
        public int layerMask = 1<<8;
        
        /// <summary>
        /// Current visibility choices, flipped by the menu buttons.
        /// </summary>
        bool TankGo = true;
        bool AgitatorGo = true;
        bool BaffleGo = true;
        bool WaterGo = true;
        
        /// <summary>
        /// Requests set by the Go and Reset buttons and cleared by Update in the frame that handles
        /// them.
        /// </summary>
        public bool Go = false;
        public bool Reset = false; 
        
        /// <summary>
        /// Raised by Go and Reset and lowered by Update once ResetCount passes 10, so other scripts
        /// have several frames to see it.
        /// </summary>
        public bool HasReset = false;
        
        int ResetCount = 0;
        
        /// <summary>
        /// Hard shadows on. This is forced off whenever neither baffles nor agitators are chosen.
        /// </summary>
        bool ShadowGo = false;
        
        /// <summary>
        /// Checkbox states that the next Go applies. The agitator, baffle and shadow buttons read
        /// UseAgitators and UseBaffles at once.
        /// </summary>
        bool SecondWasher = false;
        
        bool UseAgitators = false;
        
        bool UseBaffles = false;
        
        /// <summary>
        /// Ratios of entered size to original size. For example, a 6 m diameter on a 3 m original
        /// gives 2.
        /// </summary>
        public float TankScaleD = 1;
        public float TankScaleH = 1;
        int width=1920;
        int height=1080;
        /// <summary>
        /// Frames since the last Go or Reset; it drives the delayed emitter start and the permanent
        /// trails.
        /// </summary>
        int Count = 0;
        
        bool Horizontal = false;
        
        RaycastHit[] hits;
        /// <summary>
        /// Last tank hit above the origin. When a raycast misses the tank it keeps its previous
        /// value, starting at Vector3.up.
        /// </summary>
        Vector3 hitPosition = Vector3.up;
        
        /// <summary>
        /// Height of the top menu in pixels. OnGUI sets it to 26 or 52 depending on screen width,
        /// and the other areas are laid out below it.
        /// </summary>
        int MenuHeight = 25;
        
        /// <summary>
        /// Needs at least five entries: the first two with ClickAndDragSpin and the next three with
        /// OrthographicZoom, since Go tunes them by index.
        /// </summary>
        public GameObject[] cameras;
        public string[] CameraText;
        /// <summary>
        /// One-based index of the shown camera. CameraText is read at CameraNumber-1, so it must be
        /// as long as cameras.
        /// </summary>
        public int CameraNumber = 1;
        
        public Texture2D LogoRight;
        
        /// <summary>
        /// Simulated seconds of the current cycle. Go clears it, and OnGUI shows it as mm:ss.
        /// </summary>
        public float CycleTime = 0;
        public float CycleTime1 = 0;
        
        public int GoTime;
        
        /// <summary>
        /// Leaves a 273-pixel strip on the left for the settings panel and room above for the menu.
        /// On a 1920×1080 screen with MenuHeight 25 the view is 1612×925. The rect is recomputed
        /// only here and when the camera is switched.
        /// </summary>
        public void Awake()
        {
        cameras[0].GetComponent<Camera>().pixelRect = new Rect(273,18,Screen.width-308,Screen.height-(MenuHeight+130));
        }
        
        /// <summary>
        /// Unity may call this several times per frame. It only changes fields and leaves scene
        /// changes to Update, apart from camera switching and trail, agitator and baffle
        /// visibility.
        /// </summary>
        public void OnGUI()
        {    
            GUI.skin = Skin;
            
            // Toggles full-screen mode.
            if (GUI.Button (new Rect (Screen.width-75,-1,20, 13), string.Empty, "Minimise")){
                Screen.fullScreen = !Screen.fullScreen;                
            }
            if (GUI.Button (new Rect (Screen.width-55, -1, 20, 13), string.Empty,"Close")){
                Application.Quit();                
            }
            // Uses the MenuHeight left by the previous OnGUI call, since the menu code below may
            // change it.
            GUI.Box (new Rect (273,MenuHeight+111,Screen.width-298,Screen.height-(MenuHeight+119)), CameraText[CameraNumber-1],"CameraBorder");
                        
            GUI.Label(new Rect(35,38, 230, 35), "Activ-Trac", "ZalnonexLogo2");
            
            GUI.Label(new Rect(Screen.width-147,38, 112, 35), LogoRight, "ZalnonexLogo");
            
            //Navigation menu with colums for easy mobile viewing
            GUILayout.BeginArea(new Rect(35,91, Screen.width-70, MenuHeight),string.Empty,"Box");
            GUILayout.BeginHorizontal();
                if(GUILayout.Button("Home")){
                    Application.LoadLevel("Home");
                }
                if(GUILayout.Button("Reset")){
                    Reset = true;
                }
                if(GUILayout.Button("Change Camera")){
                    // Cycles through 1 to cameras.Length; with five cameras, 5 wraps to 1.
                    CameraNumber += 1;
                    if (CameraNumber > cameras.Length){CameraNumber = 1;}
                    // Exactly one camera ends up active. It gets the same pixel rect as in Awake,
                    // because each camera keeps its own.
                    for (var i = 0; i < cameras.Length; i++)
                    {
                        if (i == CameraNumber-1){
                            cameras[i].active = true;
                            //Set margins for webplayer
        					cameras[i].GetComponent<Camera>().pixelRect = new Rect(273,18,Screen.width-308,Screen.height-(MenuHeight+130));
                        }
                        else{
                            cameras[i].active = false;
                        }
                    }
                }
                // On screens 800 pixels wide or less the menu breaks onto a second row and the
                // menu height doubles to 52. The area already begun above keeps the old height
                // until the next call.
                if (Screen.width <= 800){
                MenuHeight = 52;
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                }
                else{
                MenuHeight = 26;
                }
                    // Only the flag flips here; Update applies the renderer state and the caption.
                    if(GUILayout.Button(TankText)){
                        if (TankGo == true ) TankGo = false; else TankGo = true;
                    }
                    
                    // Trails are hidden by setting their width to zero while their renderers stay
                    // enabled; showing them restores WaterTrailWidth.
                    if(GUILayout.Button(TrailText)){
                        if (WaterGo == true ) WaterGo = false; else WaterGo = true;
                        if (WaterGo == true) {
                            for(var i = 0; i < WaterTrail.Length; i++)
                            {
                                WaterTrail[i].startWidth = WaterTrailWidth;
                                WaterTrail[i].endWidth = WaterTrailWidth;
                            }
                            for(var i2 = 0; i2 < WaterTrailLines.Length; i2++)
                            {
                                WaterTrailLines[i2].SetWidth(WaterTrailWidth,WaterTrailWidth);
                            }
                            TrailText = "Hide Water Trails";
                        }
                        else{
                            for(var i = 0; i < WaterTrail.Length; i++)
                            {
                                WaterTrail[i].startWidth = 0;
                                WaterTrail[i].endWidth = 0;
                            }
                            for(var i2 = 0; i2 < WaterTrailLines.Length; i2++)
                            {
                                WaterTrailLines[i2].SetWidth(0,0);
                            }
                            TrailText = "Show Water Trails";
                        }
                    }
                    
                    //Agitator and baffle toggle GUI objects - Greyed out if not in use
                    if(UseAgitators == true){
                        // Toggles only the Agitator object's own renderer; Go and Reset activate
                        // or deactivate the object itself.
                        if (GUILayout.Button(AgitatorText)){
                            if (AgitatorGo == true ) AgitatorGo = false; else AgitatorGo = true;
                            if (AgitatorGo == true) {
                                Agitator.GetComponent<Renderer>().enabled = true;
                                AgitatorText = "Hide Agitator";
                            }
                            else{
                                Agitator.GetComponent<Renderer>().enabled = false;
                                AgitatorText = "Show Agitator";
                            }
                        }
                    }
                    else{
                        // A greyed, unclickable copy keeps the menu layout stable. GUI.enabled is
                        // restored so later controls stay usable.
                        GUI.enabled = false;
                        GUILayout.Button(AgitatorText);
                        GUI.enabled = true;
                    }
                    if(UseBaffles == true){
                        if (GUILayout.Button(BaffleText)){
                            if (BaffleGo == true ) BaffleGo = false; else BaffleGo = true;
                            if (BaffleGo == true) {
                                Baffle.GetComponent<Renderer>().enabled = true;
                                BaffleText = "Hide Baffles";
                            }
                            else{
                                Baffle.GetComponent<Renderer>().enabled = false;
                                BaffleText = "Show Baffles";
                            }
                        }
                    }
                    else{
                        GUI.enabled = false;
                        GUILayout.Button(BaffleText);
                        GUI.enabled = true;
                    }
                    
                    if(UseBaffles == true || UseAgitators == true){
                       
                        
                       // Sets the flag only; Update sets the light shadows and the caption.
                       if(GUILayout.Button(ShadowText)){
                        if (ShadowGo == true ) ShadowGo = false; else ShadowGo = true;
                       } 
                    }
                    else{
                        GUI.enabled = false;
                        GUILayout.Button(ShadowText);
                        GUI.enabled = true;
                        // Forces shadows off as soon as both checkboxes are cleared, without
                        // waiting for Go.
                        ShadowGo = false;
                    }
            GUILayout.EndHorizontal();
            GUILayout.EndArea(); 
            
            //luo dyamic nav items
            GUILayout.BeginArea(new Rect(35,MenuHeight+99,Screen.width-70,16),string.Empty);
            GUILayout.BeginHorizontal();
                GUILayout.Label("You are here:", "Breadcrum");
                GUILayout.Label(Title,"BreadcrumBlue");
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            
            GUILayout.BeginArea(new Rect(35,MenuHeight+121,230,Screen.height-(MenuHeight+139)),string.Empty,"OutlineBox");
                GUILayout.Label("Customise Simulation","SubTitle");
                GUILayout.Label(string.Empty,"spacer");
                
                GUILayout.BeginHorizontal();
                // The fields accept any text. Parsing, clamping and writing corrected values back
                // into the string all happen on Go.
                TankDiameterString = GUILayout.TextField(TankDiameterString);
                GUILayout.Label("Tank Diameter (m)");
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                TankHeightString = GUILayout.TextField(TankHeightString);
                GUILayout.Label("Tank Height (m)");
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                WasherHeightString = GUILayout.TextField(WasherHeightString);
                GUILayout.Label("Washer Height (m)");
                GUILayout.EndHorizontal();
                
                // The scene takes on the orientation and the checkboxes below only at the next Go.
                Horizontal = GUILayout.Toggle(Horizontal, "Horizontal Tank");
                
                GUILayout.Label(string.Empty,"spacer");
                
                UseBaffles = GUILayout.Toggle(UseBaffles, "Use Baffles");
                
                UseAgitators = GUILayout.Toggle(UseAgitators, "Use Agitators");
                
                SecondWasher = GUILayout.Toggle(SecondWasher, "Add second washer");
                
                GUILayout.Label(string.Empty,"spacer");
                
                GUILayout.BeginHorizontal();
                SimSpeedString = GUILayout.TextField(SimSpeedString);
                GUILayout.Label("Simulation Speed (x)");
                GUILayout.EndHorizontal();
                
                GUILayout.Label(string.Empty,"spacer");
                
            GUILayout.EndArea();
            // Only raises the flag; Update does the setup on its next run.
            if (GUI.Button (new Rect (40, Screen.height-75, 220, 25), "Go", "GreyButton")) {
                Go = true;
                
            }
            // For example, CycleTime 125.7 gives 2 minutes and 5 seconds, shown as 02:05. Past 99
            // minutes the minutes part grows to three digits.
            int elapsedMinutes = (int)(CycleTime / 60);
            int elapsedSeconds = (int)(CycleTime % 60);
            string ourTime = string.Format("{0:00}:{1:00}",elapsedMinutes,elapsedSeconds);
            
            GUI.Label (new Rect (40, Screen.height-50, 220, 25), "Current Cycle Time: " + ourTime,"Time");

        }
        
        //Updates once per frame
        public void Update()
        {
            
            //Allows out time counter to run
            if (Spray.GetComponent<Animation>().IsPlaying("Spin")){
                // Scaled by SimSpeed so the clock tracks simulated time: at speed 2, half a real
                // second adds one second. It runs only while the main spray's Spin animation
                // plays.
                CycleTime += Time.deltaTime * SimSpeed;
            }

            
            
            //Shows or hides the tank
            if( TankGo == true ) {
                // Applied every frame from TankGo, so the toggle in OnGUI only has to flip the
                // flag.
                TankText = "Hide Tank";
                Tank.GetComponent<Renderer>().enabled = true;
            }
            else {
                TankText = "Show Tank";
                Tank.GetComponent<Renderer>().enabled = false;
            }
            
            //A GUI toggle main visual shadow and lights associated with that
            if( ShadowGo == true ) {
                // Each enabled light gets hard shadows. With the second washer active, intensity
                // drops to 0.3; strength is 0.1 with the directional light on when not a fan jet,
                // 0.3 with it off for a fan jet. With one washer, strength is 0.3 and intensity
                // 0.6.
                for (var i = 0; i < ShadowLights.Length; i++)
                {
                    if (ShadowLights[i].enabled == true){
                        ShadowLights[i].shadows = LightShadows.Hard;
                        if (Washer2.active == true){
                            if (!IsFanJet){
                                ShadowLights[i].shadowStrength = 0.1f;
                                DirectionalLight.enabled = true;
                            }
                            else{
                                ShadowLights[i].shadowStrength = 0.3f;
                                DirectionalLight.enabled = false;
                            }
                            ShadowLights[i].intensity = 0.3f;
                        }
                        else{
                            ShadowLights[i].shadowStrength = 0.3f;
                            ShadowLights[i].intensity = 0.6f;
                        }
                    }
                }
                ShadowText = "Hide Visual Shadow";
            }
            else{
                // Shadows go off, but the intensities keep the same washer-dependent levels.
                // DirectionalLight is left as it was.
                for (var i2 = 0; i2 < ShadowLights.Length; i2++)
                {
                    if (ShadowLights[i2].enabled == true){
                        ShadowLights[i2].shadows = LightShadows.None;
                        if (Washer2.active == true){
                            ShadowLights[i2].intensity = 0.3f;
                        }
                        else{
                            ShadowLights[i2].intensity = 0.6f;
                        }
                    }
                }
                ShadowText = "Show Visual Shadow";
            }
            
            //Resets a boolean which dependant scripts read. So they check this parameter, acknowledge a change occurred
            //Then return it to default
            if(HasReset == true){
                // Trace: Go or Reset sets HasReset in frame N, after this check has run. Frames
                // N+1 to N+10 count 1 to 10, and frame N+11 reaches 11 and clears it. A new Go or
                // Reset inside that window does not restart ResetCount.
                ResetCount += 1;
                if(ResetCount > 10){
                    HasReset = false;
                    ResetCount = 0;
                }
            }
            
            //If "Go" is true all the values will be taken from the GUI fields
            //And objects will be scaled, repositioned, emitters turned on and cameras focused
            
            if( Go == true ) {
            
                HasReset = true;
                CycleTime = 0;
                
                // For text that is not a number, the previous value is kept while the field still
                // shows what was typed.
                TankDiameter = ParseFloat(TankDiameterString, TankDiameter);
                TankHeight = ParseFloat(TankHeightString, TankHeight);
                WasherHeight = ParseFloat(WasherHeightString, WasherHeight);
                SimSpeed = ParseFloat(SimSpeedString, SimSpeed);

                // For example, 25 becomes 10 and the field is rewritten to show it; 0.1 becomes
                // 0.5.
                if (SimSpeed > 10){
                    SimSpeed = 10;
                    SimSpeedString = SimSpeed.ToString();
                }
                
                if (SimSpeed < 0.5f){
                    SimSpeed = 0.5f;
                    SimSpeedString = SimSpeed.ToString();
                }
                
                // For example, 6 m by 10 m gives scales of 2 and 2 against a 3 m by 5 m original.
                TankScaleD = TankDiameter / TankOriginalDiameter;
                TankScaleH = TankHeight / TankOriginalHeight;
                
                if (Horizontal == true){
                //Ensures all transforms inside dependent containers are set to 0
                Agitator.transform.eulerAngles = new Vector3(0,0,0);
                Tank.transform.eulerAngles = new Vector3(0,0,0);
                TankNoShadow.transform.eulerAngles = new Vector3(0,0,0);
                Baffle.transform.eulerAngles = new Vector3(0,0,0);
                
                
                
                // With the tank lying flat, washer height is measured across the diameter: a 4 m
                // washer in a 3 m tank drops to 2.5 m.
                if (WasherHeight > TankDiameter){
                    WasherHeight = TankDiameter - 0.5f;
                    WasherHeightString = WasherHeight.ToString();
                }
                //If agitator is checked and user has entered a value which would pose this problem, gives the user some feedback that this is not possible
                if (UseAgitators == true){
                    // With agitators the washer must sit below about mid-diameter. In a 3 m tank,
                    // 2.5 m exceeds 1.45 and becomes 0.8. The string is rewritten even when the
                    // value is unchanged.
                    if (WasherHeight > (TankDiameter/2 - 0.05f)){
                        WasherHeight = (TankDiameter/2 - 0.7f); 
                    }
                    WasherHeightString = WasherHeight.ToString();
                }
                }
                else{
                // Upright tank: turning 90° about X makes the model's z axis vertical.
                Agitator.transform.eulerAngles = new Vector3(90,0,0);
                Tank.transform.eulerAngles = new Vector3(90,0,0);
                TankNoShadow.transform.eulerAngles = new Vector3(90,0,0);
                Baffle.transform.eulerAngles = new Vector3(90,0,0);
                
                // For example, height 5 with washer 4.98 exceeds 4.95, so the washer becomes 4.8.
                if (WasherHeight > TankHeight -0.05f){ 
                    WasherHeight = TankHeight -0.2f;
                    WasherHeightString = WasherHeight.ToString();
                }
                }
                
                // Runs after the orientation limits, which can go below it. Agitators in a 1 m
                // horizontal tank give -0.2, which is raised here to 0.2.
                if (WasherHeight < 0.2f){ 
                    WasherHeight = 0.2f;
                    WasherHeightString = WasherHeight.ToString();
                }
                
                // x and y carry the diameter and z the height. The tank is scaled before the
                // raycast below.
                Tank.transform.localScale = new Vector3(TankScaleD,TankScaleD,TankScaleH);
                TankNoShadow.transform.localScale = new Vector3(TankScaleD,TankScaleD,TankScaleH);
                
                //Used to determine tank height in new scale
                //Creates a ray at zero and raycasts along the y axis. 
                //Finds the tank, and sets the tanks hit position to that number
                hits = Physics.RaycastAll(Vector3.zero, Vector3.up, 150);
                // Only hits on a collider named like Tank count, and the last such entry wins.
                // With none, hitPosition keeps its old value.
                for ( var i = 0; i < hits.Length; i++ ) {
                    var hit = hits[i];
                    if (hit.collider.name == Tank.name){ 
                           hitPosition = hit.point;
                    }
                }
                
                //Sets the position of the washer to negative (washer height * 10) 
                //This is relative to the hit position (which designates 0.0m on each)
                var washerPosition = WasherPosition.transform.position;
                washerPosition.y = hitPosition.y - (WasherHeight*10);
                WasherPosition.transform.position = washerPosition;
                
                //Resets water emitters bug relating to end points of line renderer that change bewteen scene refreshes
                for(var i = 0; i < WaterTrail.Length; i++)
                {
                    // Zero time drops every stored trail point. The end of Update sets it back to
                    // infinity after ten frames.
                    WaterTrail[i].time = 0;
                }
                for(var i2 = 0; i2 < WaterTrailLines.Length; i2++)
                {
                    var tmpLine = WaterTrailLines[i2].GetComponent<LineRenderer>();
                    // Clears the line so no vertices from the previous run remain.
                    tmpLine.SetVertexCount(0);
                }
                
                //If UseAgitators is true make the agitators visible, scale the outter guides and position outter washers
                if (UseAgitators == true){
                    Agitator.SetActiveRecursively(true);
                    
                    //Resets agitator boundaries
                    washerPosition = WasherPosition.transform.position;
                    washerPosition.z = (TankDiameter*2.5f);
                    WasherPosition.transform.position = washerPosition;
                    var washer2Position = Washer2.transform.position;
                    washer2Position.z = -(TankDiameter*2.5f);
                    Washer2.transform.position = washer2Position;
                }
                else {//If agitator is not being viewed, deselect, hide shadow and reset position of outter limit resting to agitators internal position
                    Agitator.SetActiveRecursively(false);
                    // Turns TankNoShadow's renderer back on. The ShadowText set here lasts only
                    // until the next Update rewrites it from ShadowGo.
                    TankNoShadow.GetComponent<Renderer>().enabled = true;
                    ShadowText = "Show Visual Shadow";
                    
                    // Centres the main washer on z.
                    washerPosition = WasherPosition.transform.position;
                    washerPosition.z = 0;
                    WasherPosition.transform.position = washerPosition;
                }
                //If the baffle toggle GUI is checked show baffle and enable change visual shadow button in GUI 
                if (UseBaffles == true){
                    Baffle.active = true; 
                }
                else {//If baffle is not being viewed - deselect, hide shadow
                    Baffle.active = false;
                    TankNoShadow.GetComponent<Renderer>().enabled = true;
                    ShadowText = "Show Visual Shadow";
                }
                
                    //Check to ensure the second washer is needed, if activate as many functionalities as above
                    if (SecondWasher == true){
                        Washer2.SetActiveRecursively(true);
                        var washer2Position = Washer2.transform.position;
                        washer2Position.y = hitPosition.y - (WasherHeight*10);
                        Washer2.transform.position = washer2Position;
                        
                        //We reset the second washer and play it relative to the sim speed or y opers
                        Spray2.GetComponent<Animation>().Stop();
                        Spray2.GetComponent<Animation>().Play();
                        
                        Spray2.GetComponent<Animation>()["Spin"].speed = SimSpeed;
                        
                        if (Horizontal == true){

                            //Resets max - min of agitator movement
                            washerPosition = WasherPosition.transform.position;
                            washerPosition.z = (TankHeight*2.5f);
                            WasherPosition.transform.position = washerPosition;
                            washer2Position = Washer2.transform.position;
                            washer2Position.z = -(TankHeight*2.5f);
                            Washer2.transform.position = washer2Position;
                        }
                        else{
                            //Resets max - min of agitator movement
                            washerPosition = WasherPosition.transform.position;
                            washerPosition.z = (TankDiameter*2.5f);
                            WasherPosition.transform.position = washerPosition;
                            washer2Position = Washer2.transform.position;
                            washer2Position.z = -(TankDiameter*2.5f);
                            Washer2.transform.position = washer2Position;
                        }
                    }
                    else {//Otherwise make the second washer set to invisible 
                        // Stopped before the object is deactivated.
                        Spray2.GetComponent<Animation>().Stop();
                        Washer2.SetActiveRecursively(false);
                    }
                    
                //We reset the washer and play it relative to the sim speed or y opers       
                Spray.GetComponent<Animation>().Stop();
                Spray.GetComponent<Animation>().Play();
                
                // Count restarts after this, so the emitters come on again at the third frame and
                // the trails become permanent after ten.
                Spray.GetComponent<Animation>()["Spin"].speed = SimSpeed;
                
                //Resets count of time
                Count = 0;
                
                //Resets camera views first in array is rotating type
                if (TankHeight > TankDiameter){
                    // Distance is 12× the larger entered size and the limit 15×, truncated: height
                    // 5 over diameter 3 gives 60 and 75. Orientation is not taken into account.
                    cameras[0].GetComponent<ClickAndDragSpin>().distance = TankHeight*12;
                    cameras[0].GetComponent<ClickAndDragSpin>().MaxDistance = (int)(TankHeight*15);
                }
                else{
                    cameras[0].GetComponent<ClickAndDragSpin>().distance = TankDiameter*12;
                    cameras[0].GetComponent<ClickAndDragSpin>().MaxDistance = (int)(TankDiameter*15);
                }
                
                // Equal sizes override the else branch with 14×: a 4 m by 4 m tank gives 56 and
                // 60.
                if (TankHeight == TankDiameter){
                    cameras[0].GetComponent<ClickAndDragSpin>().distance = TankHeight*14;
                    cameras[0].GetComponent<ClickAndDragSpin>().MaxDistance = (int)(TankHeight*15);
                }
                
                cameras[0].GetComponent<ClickAndDragSpin>().zdist = 0;
                
                //Second rotating camera type a close up one
                cameras[1].GetComponent<ClickAndDragSpin>().distance = TankDiameter*5;
                // The close camera starts at its limit, 5× the diameter, which is 15 for a 3 m
                // tank.
                cameras[1].GetComponent<ClickAndDragSpin>().zdist = 0;
                cameras[1].GetComponent<ClickAndDragSpin>().MaxDistance = (int)(TankDiameter*5);
                
                //Orthographic zoom does not have the MaxDistance parameter so we bolster the distance to zoom a bit further
                //Camera 4 = Side Camera
                if (TankHeight > TankDiameter){
                    // Zoom is 6.5× and the limit 7.5× the larger size, truncated: height 5 gives
                    // 32.5 and 37.
                    cameras[2].GetComponent<OrthographicZoom>().zoom = TankHeight*6.5f;
                    cameras[2].GetComponent<OrthographicZoom>().MaxZoom = (int)(TankHeight*7.5f);
                    //Camera 5 = Opposite of Side camera
                    cameras[3].GetComponent<OrthographicZoom>().zoom = TankHeight*6.5f;
                    cameras[3].GetComponent<OrthographicZoom>().MaxZoom = (int)(TankHeight*7.5f);
                }
                else{
                    cameras[2].GetComponent<OrthographicZoom>().zoom = TankDiameter*6.5f;
                    cameras[2].GetComponent<OrthographicZoom>().MaxZoom = (int)(TankDiameter*7.5f);
                    //Camera 5 = Opposite of Side camera
                    cameras[3].GetComponent<OrthographicZoom>().zoom = TankDiameter*6.5f;
                    cameras[3].GetComponent<OrthographicZoom>().MaxZoom = (int)(TankDiameter*7.5f);
                }
                
                //Camera six is Opposite top camera
                cameras[4].GetComponent<OrthographicZoom>().zoom = TankDiameter*5.5f;
                // The top camera uses the diameter alone: 3 m gives zoom 16.5 and limit 19.
                cameras[4].GetComponent<OrthographicZoom>().MaxZoom = (int)(TankDiameter*6.5f);
                
                //Resets Go
                Go = false;
            }
            

            //Resets animations and sets all parameters to default
            if( Reset == true ) {
                
                // HasReset is raised as for Go. The text fields, Horizontal, SecondWasher,
                // SimSpeed and CycleTime keep their values, so a later Go reads the fields again.
                HasReset = true;
                Reset = false;
                
                UseAgitators = false;
                UseBaffles = false;
                ShadowGo = false;
                
                TankScaleD = 1;
                TankScaleH = 1;
                // Returns to the upright orientation and scale 1. Agitator keeps its rotation but
                // is deactivated below.
                Tank.transform.eulerAngles = new Vector3(90,0,0);
                TankNoShadow.transform.eulerAngles = new Vector3(90,0,0);
                Baffle.transform.eulerAngles = new Vector3(90,0,0);
                Baffle.active = false;
                Tank.transform.localScale = new Vector3(TankScaleD,TankScaleD,TankScaleH);
                TankNoShadow.transform.localScale = new Vector3(TankScaleD,TankScaleD,TankScaleH);
                
                for(var i = 0; i < WaterTrail.Length; i++)
                {
                    WaterTrail[i].time = 0;
                }
                
                Agitator.active = false;
                TankNoShadow.GetComponent<Renderer>().enabled = true;
                ShadowText = "Show Visual Shadow";
                
                // The raycast runs after the scale reset and matches the tank by name, as on Go.
                hits = Physics.RaycastAll(Vector3.zero, Vector3.up, 150);
                for ( var i = 0; i < hits.Length; i++ ) {
                    var hit = hits[i];
                    if (hit.collider.name == Tank.name){ 
                           hitPosition = hit.point;
                    }
                }
                
                //Sets the washer back to its default height
                var washerPosition = WasherPosition.transform.position;
                washerPosition.y = hitPosition.y - 25;
                WasherPosition.transform.position = washerPosition;
                
                //Resets wash line extents / boundaries
                washerPosition = WasherPosition.transform.position;
                washerPosition.z = 0;
                WasherPosition.transform.position = washerPosition;
                
                Spray.GetComponent<Animation>().Stop();
                Spray.GetComponent<Animation>().Play();
                
                // Plays at normal speed even though SimSpeed keeps its last value.
                Spray.GetComponent<Animation>()["Spin"].speed = 1;
                
                Count = 0;
                
                Washer2.SetActiveRecursively(false);
            }
           
            // Trace after Go or Reset zeroes Count: this line makes it 1 in that frame, and the
            // third Update turns every particle emitter on.
            Count += 1;
            if (Count == 3){
                for (var i5 = 0; i5 < WaterTrailParticle.Length; i5 ++){
                    WaterTrailParticle[i5].emit = true;
                }
            }
            
            // From the eleventh Update on, every trail gets infinite time. It keeps all its points
            // until the next Go or Reset clears it.
            if (Go == false && Count > 10){
                for (var i4 = 0; i4 < WaterTrail.Length; i4 ++){
                    WaterTrail[i4].time = Mathf.Infinity;
                }
            }
        }
        
        //Reads a number from a GUI field, keeping the previous value when the text is not a number
        private static float ParseFloat(string text, float fallback)
        {
            float value;
            // With the invariant culture, 2.5 parses whatever the system locale. Text like 2,5, an
            // empty string or letters fail and return fallback, since NumberStyles.Float allows no
            // thousands separators.
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)){
                return value;
            }
            return fallback;
        }
}
