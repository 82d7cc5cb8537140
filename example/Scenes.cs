// The scenes the scripts name, built in code with their inspector values (no scene files): what the
// engine's editor would hold. Each URL points at the local stand-in server.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static string Server = "http://localhost:8080";
    /// <summary>Frames RenderVideo saves before it quits; 0 leaves it off.</summary>
    public static int RecordFrames;
    /// <summary>Build order: level 0 is the licence scene; "Home" (Controls' home button) is the home screen too.</summary>
    public static readonly string[] Names = { "Licence", "ProductSelection", "SelectionTool", "SimulatorMasterScene", "Controls", "Training", "Home", "Logout" };
    static string DataPath(string file)
    {
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (File.Exists(Path.Combine(dir, "data", file))) return Path.Combine(dir, "data", file);
        return Path.Combine("data", file);
    }

    static T Add<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }
    static GameObject Child(string name, Transform parent, Vector3 at, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = at;
        return g;
    }
    static GameObject Hidden(string name, params Type[] types) { var g = new GameObject(name, types); g.SetActive(false); return g; }
    static GameObject Box(string name, Vector3 position, Vector3 size, params Type[] types)
    {
        var g = new GameObject(name, new[] { typeof(BoxCollider), typeof(MeshRenderer), typeof(MeshFilter) }.Concat(types).ToArray());
        g.transform.position = position;
        g.transform.localScale = size;
        return g;
    }
    static Camera MainCamera(Vector3 position)
    {
        Camera c = Add<Camera>("Main Camera");
        c.tag = "MainCamera";
        c.transform.position = position;
        return c;
    }
    static LoadScene Loader()
    {
        GameObject text = new GameObject("ProgressText", typeof(TextMesh)), level = new GameObject("LevelName", typeof(TextMesh));
        LoadScene l = Add<LoadScene>("Loading", s => { s.ProgressText = text; s.LevelNameObject = level; });
        l.gameObject.SetActive(false);
        return l;
    }

    public static void Build(string name)
    {
        switch (name)
        {
            case "Licence":
                Add<ProgramVersionControl>("VersionControl", v => v.URL = Server + "/version");
                Add<Popups>("Popups");
                Add<LicenseCheck>("LicenseCheck", l => { l.URL = Server + "/licence"; l.CreateHashedLicense = l.gameObject.AddComponent<CreateHashedLicense>(); });
                break;
            case "ProductSelection":
            case "Home":
                MainCamera(new Vector3(0, 0, -10));
                LoadScene loader = Loader();
                var tooltip = new GameObject("Tooltip", typeof(TextMesh));
                Box("Product JM 100", new Vector3(0, 0, 0), Vector3.one, typeof(ProductButton)).GetComponent<ProductButton>().Set(x =>
                {
                    x.NormalColour = Color.white; x.HighlightColour = Color.red; x.TargetScene = "SimulatorMasterScene";
                    x.ThisProduct = "DALRAVEX JM 100"; x.Tooltip = tooltip; x.LoadingObject = loader.gameObject;
                });
                var eng = Add<ShowOnLanguage>("English", s => { s.ThisLanguage = "ENG"; s.ObjectsToShow = new[] { new GameObject("Welcome") }; });
                var ger = Add<ShowOnLanguage>("German", s => { s.ThisLanguage = "GER"; s.ObjectsToShow = new[] { new GameObject("Willkommen") }; });
                Add<TopRightButtons>("TopRightButtons", t => t.CheckLanguage = new[] { eng, ger });
                Add<WindowControls>("WindowControls", w => w.ControlGraphics = new GameObject("ControlGraphics"));
                Add<Login>("Login");
                Add<Release_Info>("ReleaseInfo");
                Decoration();
                Add<HomeScreen>("Home", h =>
                {
                    h.selectionScene = new[] { "SelectionTool", "SimulatorMasterScene", "Controls", "Training", "Training", "Training" };
                    h.selectionImages = h.selectionScene.Select((s, i) => new GUIContent("Button " + (i + 1) + " " + s)).ToArray();
                    h.MonthWarningMessage = Hidden("MonthWarning"); h.MonthWarningMessageGER = Hidden("MonthWarningGER");
                    h.VersionWarningMessage = Hidden("VersionWarning"); h.VersionWarningMessageGER = Hidden("VersionWarningGER");
                    h.LogoutPopup = Hidden("LogoutPopup"); h.LogoutPopupGER = Hidden("LogoutPopupGER");
                });
                break;
            case "SelectionTool":
                var blank = Enumerable.Range(0, 8).Select(i => new Texture2D(400, 300) { name = "image" }).ToArray();
                Add<LoadDatabase>("LoadDatabase", l =>
                {
                    l.ProductDatabase = new TextAsset(File.ReadAllText(DataPath("ProductDatabase.txt")));
                    l.ProductDatabaseGER = new TextAsset(File.ReadAllText(DataPath("ProductDatabaseGER.txt")));
                    l.ProductImages = l.ProductDimensions = l.ProductGraphs = l.ProductGraphsGER = blank;
                    l.SprayPattern = Enumerable.Range(0, 5).Select(i => new GUIContent("Pattern " + i)).ToArray();
                    l.SelectedProductSprayPattern = new string[5];
                    l.ProductCatalogues = Enumerable.Range(0, 8).Select(i => "Datasheet " + i + ".pdf").ToArray();
                    l.LoadingObject = Loader().gameObject;
                    l.LoadScene = l.LoadingObject.GetComponent<LoadScene>();
                });
                break;
            case "SimulatorMasterScene": Simulator(); break;
            case "Controls": ControlsScene(); break;
            case "Training":
                Add<UpdateProgress>("Progress");
                Add<MenuSelectableProgress>("Menu Entry 2", m => { m.ThisScene = 1.2f; m.gameObject.AddComponent<UnityEngine.UI.Selectable>(); });
                Add<StoreResults>("Results", s => { s.URL = Server + "/results"; s.ThisQuestion = "Question 1"; s.QuestionType = 1; s.Result = 1; s.NextScene = "ProductSelection"; s.LoadSceneOnClick = s.gameObject.AddComponent<LoadSceneOnClick>(); });
                // The menu's logout button: its OnClick calls LoadNewScene("Logout").
                Add<LoadSceneOnClick>("LogoutMenuButton");
                break;
            case "Logout":
                Add<LogoutSystem>("Logout", s =>
                {
                    s.ProgressURL = Server + "/progress";
                    s.LogoutButton = new GameObject("LogoutButton"); s.ReturnedText = new GameObject("ReturnedText", typeof(UnityEngine.UI.Text));
                    s.ContinueButton = Hidden("ContinueButton"); s.QuitButton = Hidden("QuitButton");
                });
                break;
        }
    }

    static void Set<T>(this T c, Action<T> set) => set(c);

    /// <summary>The home screen's moving parts.</summary>
    static void Decoration()
    {
        AnimateMenu menu = Add<AnimateMenu>("Menu", m => m.StartPos = new Vector3(-10, -5, 0));
        Add<HomeScreenAnimation>("Spinner", h => h.gameObject.AddComponent<Animation>());
        Add<SpinLight>("SpinLight", s => s.gameObject.AddComponent<Light>());
        Add<SpinUIItem>("Logo", s => s.Direction = Vector3.forward * 90);
        Add<CrumpleMesh>("Crumple", c => c.gameObject.AddComponent<MeshFilter>().mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right });
        Add<ChangeProduct>("Products", c => c.Products = new[] { new GameObject("Product 1", typeof(SpinObjectWithDrag)), Hidden("Product 2") });
        Add<LookAtCamera>("Label", l => l.transform.position = new Vector3(0, 0, 5));
        Add<MatchPosition>("MenuShadow", m => m.PosToMatch = menu.transform);
        Add<OnAwakeHide>("Hint");
        var banner = new GameObject("Banner", typeof(GUITexture));
        banner.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 200, 100);
        banner.AddComponent<ScaleGUITextureWithRatio>();
        Add<DontDestroyOnLoad>("Music");
    }

    static void Simulator()
    {
        Camera cam = MainCamera(new Vector3(0, 2, -12));
        // The tank model: 2 m by 4 m at 10 units a metre, hanging from its top at the origin; a few points of its mesh.
        GameObject tank = Box("Tank", Vector3.zero, Vector3.one);
        tank.layer = 8;
        tank.GetComponent<BoxCollider>().Set(b => { b.center = new Vector3(0, -20, 0); b.size = new Vector3(20, 40, 20); });
        tank.GetComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(0, -31, 0), new Vector3(1, -31, 0), new Vector3(0, -31, 1), new Vector3(1, -31, 1), new Vector3(0, -40, 0) };
        ProductSettings product = Add<ProductSettings>("ProductSettings", p =>
        {
            p.ProductName = "DALRAVEX JM 100"; p.MinPressure = 2; p.MaxPressure = 6; p.MinRPM = 1; p.MaxRPM = 10;
            p.SpinSpeed = 120; p.CompleteCycle = 45; p.HToNRatio = 0.977778f; p.MaxThrowDiameter = 6;
        });
        UserInterface ui = Add<UserInterface>("UserInterface");
        ui.ProductSettings = product;
        ui.PlayerPrefsProductName = product.ProductName;
        ui.WasherNames = new[] { "DALRAVEX JM 100", "DALRAVEX MX 125", "DALRAVEX JM 500" };
        ui.WasherDefaultPresures = new[] { 4f, 5f, 6f };
        ui.RetractorNames = new[] { "DALRAVEX CR 40" };
        ui.RetractorDefaultPresures = new[] { 3f };
        // A trail's full pieces are copied into clones of a hidden holder beside the trail.
        GameObject Holder(Transform parent)
        {
            GameObject h = Child("TrailPiece", parent, Vector3.zero, typeof(MeshFilter), typeof(MeshRenderer), typeof(AdditionalTrailObjects));
            h.GetComponent<AdditionalTrailObjects>().UserInterface = ui;
            h.SetActive(false);
            return h;
        }
        // A washer's jet on the nozzles leaves a trail where it hits the tank; the second type also sweeps a fan from its head.
        GameObject Washer(bool fan)
        {
            GameObject washer = GameObject.Prefab("Washer", typeof(CleanerDataHolder), typeof(RotateCleaner), typeof(CleanerPosition));
            Transform head = Child("Head", washer.transform, Vector3.zero).transform, nozzles = Child("Nozzles", head, Vector3.zero).transform;
            WaterTrail Trail(string name)
            {
                GameObject marker = Child(name + "Marker", washer.transform, Vector3.zero), trail = Child(name + "Trail", washer.transform, Vector3.zero, typeof(MeshFilter), typeof(MeshRenderer));
                WaterTrail t = trail.AddComponent<WaterTrail>();
                t.Set(w => { w.UserInterface = ui; w.TargetObject = marker.transform; w.RightObject = Child(name + "Right", marker.transform, Vector3.right).transform; w.ProductSettings = product; w.MeshHolderPrefab = Holder(washer.transform); w.PressureColor = new Color32[] { Color.blue, Color.green, Color.red }; });
                marker.AddComponent<MarkerControls>().Set(m => { m.UserInterface = ui; m.TrailObject = trail; });
                return t;
            }
            WaterTrail jetTrail = Trail("Jet"), fanTrail = fan ? Trail("Fan") : null;
            GameObject particles = Child("WaterParticles", washer.transform, Vector3.zero, typeof(ParticleSystem), typeof(MeshRenderer), typeof(OptimiseParticles));
            particles.GetComponent<OptimiseParticles>().UserInterface = ui;
            GameObject jet = Child("Jet", nozzles, Vector3.forward * 0.2f, typeof(LineRenderer), typeof(Raycaster));
            jet.GetComponent<Raycaster>().Set(r => { r.UserInterface = ui; r.TankCurved = r.TankPointed = r.TankSquare = tank; r.Marker = jetTrail.TargetObject.gameObject; r.Trail = jetTrail.gameObject; r.WaterParticles = particles; r.ForwardObject = Child("JetForward", jet.transform, Vector3.forward); r.ProductSettings = product; });
            if (fan)
            {
                fanTrail.gameObject.AddComponent<FanHitController>().Trail = fanTrail;
                Child("Fan", head, Vector3.back * 0.2f, typeof(LineRenderer), typeof(FanRaycaster)).GetComponent<FanRaycaster>().Set(f =>
                {
                    f.FanStart = Child("FanStart", head, new Vector3(-0.2f, 0, -0.2f)).transform; f.FanEnd = Child("FanEnd", head, new Vector3(0.2f, 0, -0.2f)).transform;
                    f.ForwardObject = Child("FanForward", head, Vector3.zero); f.Tank = tank; f.Marker = fanTrail.TargetObject.gameObject; f.Trail = fanTrail; f.Spray = particles; f.UserInterface = ui; f.LyrMask = new LayerMask { value = -1 };
                });
            }
            washer.GetComponent<RotateCleaner>().Set(r => { r.UserInterface = ui; r.ProductSettings = product; r.Head = head; r.Nozzles = nozzles; r.Trails = fan ? new[] { jetTrail, fanTrail } : new[] { jetTrail }; });
            Child("Gear", washer.transform, Vector3.zero, typeof(Animation), typeof(PresureSpeedControl)).Set(g => { g.GetComponent<PresureSpeedControl>().UserInterface = ui; g.GetComponent<Animation>().Play("Spin"); });
            washer.GetComponent<CleanerPosition>().Set(c => { c.UserInterface = ui; c.PointLight = washer.AddComponent<Light>(); c.Cleaner = washer; });
            return washer;
        }
        GameObject washer = Washer(false), fanWasher = Washer(true);
        // The retractor: spinning heads whose spray sweeps a fan trail, its particles, and the patch of tank it reaches.
        GameObject retractor = GameObject.Prefab("Retractor", typeof(CleanerDataHolder), typeof(Animation));
        GameObject heads = Child("Heads", retractor.transform, Vector3.down * 2, typeof(SpinRetractorHeads)), hit = Child("HitObject", retractor.transform, Vector3.zero);
        heads.GetComponent<SpinRetractorHeads>().Set(h => { h.ParentAnimation = retractor; h.UserInterface = ui; });
        GameObject rtTrail = Child("RTTrail", retractor.transform, Vector3.zero, typeof(MeshFilter), typeof(MeshRenderer), typeof(WaterTrailFan));
        rtTrail.GetComponent<WaterTrailFan>().Set(t => { t.UserInterface = ui; t.ProductSettings = product; t.MeshHolderPrefab = Holder(retractor.transform); t.PressureColor = new[] { new Color(0, 0, 1, 0.2f), new Color(1, 0, 0, 0.2f) }; });
        Child("Spray", heads.transform, Vector3.zero, typeof(MeshFilter), typeof(RetractorSpray)).GetComponent<RetractorSpray>().Set(r =>
        {
            r.FanPos = Child("FanPos", heads.transform, Vector3.zero).transform; r.FanFwd = Child("FanFwd", heads.transform, Vector3.down).transform;
            r.FanStart = Child("FanStart", heads.transform, Vector3.left * 0.5f).transform; r.FanEnd = Child("FanEnd", heads.transform, Vector3.right * 0.5f).transform;
            r.ParentAnimation = retractor; r.Trail = rtTrail; r.UserInterface = ui; r.TankCurved = r.TankPointed = r.TankSquare = tank;
            r.ParentRotation = heads.GetComponent<SpinRetractorHeads>(); r.HitObject = hit.transform; r.HitObjectRight = Child("HitObjectRight", hit.transform, Vector3.right).transform;
        });
        Child("RTParticles", heads.transform, Vector3.zero, typeof(ParticleSystem), typeof(MeshRenderer), typeof(RTParticleControl)).GetComponent<RTParticleControl>().Set(r => { r.Parent = retractor; r.UserInterface = ui; });
        Child("RTTrailCreator", retractor.transform, Vector3.zero, typeof(MeshFilter), typeof(RTTrailCreator)).GetComponent<RTTrailCreator>().Set(r => { r.TrailCreatorAnimation = retractor; r.TrailCreatorCenter = heads.transform; r.TankMesh = tank; r.UserInterface = ui; });
        // The scene's washers hang on mounts that a restart moves along z; the second shows when chosen.
        GameObject Mount(string name, bool second) { var m = new GameObject(name, typeof(MoveRetractor)); m.GetComponent<MoveRetractor>().Set(r => { r.UserInterface = ui; r.IsSecondCleaner = second; }); return m; }
        ui.Washer = UnityEngine.Object.Instantiate(washer, Vector3.zero, Quaternion.identity, Mount("WasherMount", false).transform) as GameObject;
        ui.Washer.name = "Washer";
        GameObject secondMount = Mount("SecondWasherMount", true), secondWasher = UnityEngine.Object.Instantiate(washer, Vector3.zero, Quaternion.identity, secondMount.transform) as GameObject;
        secondWasher.name = "SecondWasher";
        secondWasher.GetComponent<CleanerPosition>().enabled = false;
        secondMount.AddComponent<SecondCleaner>().Set(c => { c.UserInterface = ui; c.Cleaner = secondWasher; });
        foreach (GameObject w in new[] { washer, fanWasher })
            w.AddComponent<ProductWaterflowControl>().Set(c => { c.UserInterface = ui; c.ProductSettings = product; c.RotateCleaner = w.GetComponent<RotateCleaner>(); });
        cam.gameObject.AddComponent<ScreenRecord>();
        cam.gameObject.AddComponent<glLinesTest>().mat = new Material();
        cam.gameObject.AddComponent<RenderVideo>().Set(r => { r.Record = RecordFrames > 0; r.TotalFrames = RecordFrames; });
        ClickAndDragSpin spin = cam.gameObject.AddComponent<ClickAndDragSpin>();
        // The camera orbits a pivot at the tank, which ZoomTo moves (to the washer and back to its start).
        GameObject pivot = new GameObject("CameraPivot");
        spin.target = pivot.transform; spin.UserInterface = ui; spin.MaxDistance = 200; spin.InputControls = Add<InputControls>("InputControls"); spin.RightObject = Child("Right", cam.transform, Vector3.right).transform;
        ui.ZoomTo = pivot.AddComponent<ZoomTo>();
        ui.ZoomTo.ThisCamera = cam.gameObject; ui.ZoomTo.UserInterface = ui; ui.ZoomTo.target = ui.ZoomTo.resetTarget = new GameObject("PivotStart").transform;
        cam.gameObject.AddComponent<CameraResetAdjust>().Set(c => { c.UserInterface = ui; c.ZoomTo = ui.ZoomTo; });
        // The other views (v or the options grid): an inside orbit on the plain mouse and an orthographic front view.
        GameObject inside = Hidden("Inside", typeof(Camera), typeof(ClickAndDragSpinOriginal)), front = Hidden("Front", typeof(Camera), typeof(OrthographicZoom));
        inside.GetComponent<ClickAndDragSpinOriginal>().target = tank.transform;
        front.GetComponent<Camera>().orthographic = true;
        front.transform.position = new Vector3(0, 0, -20);
        front.GetComponent<OrthographicZoom>().Set(z => { z.InputControls = spin.InputControls; z.UserInterface = ui; z.Right = Child("Right", front.transform, Vector3.right).transform; z.Up = Child("Up", front.transform, Vector3.up).transform; });
        front.AddComponent<OrthographicCameraResetAdjust>().UserInterface = ui;
        front.AddComponent<CameraCenters>().UserInterface = ui;
        ui.cameras = new[] { cam.gameObject, inside, front };
        ui.CameraText = new[] { "Free", "Inside", "Front" };
        Add<CameraSwitcher>("CameraSwitcher", c => c.cameras = ui.cameras);
        new GameObject("Overlay", typeof(Camera)).AddComponent<MatchCameraRect>().CameraToMatch = cam;
        ui.ConnectObject = new GameObject("ConnectObject").transform;
        ui.RetractorObject = new[] { new GameObject("RetractorObject").transform };
        ui.RetractorObject[0].position = new Vector3(0, 0, 5);
        // The fixed retractor slot (0): its connector and eight models, of which a restart shows and plays the chosen one.
        Add<RetractorControl>("RetractorControl", r =>
        {
            GameObject Model(string name) => Child(name, r.transform, Vector3.zero, typeof(Animation));
            r.UserInterface = ui; r.ThisRetractor = 0; r.RetractorPosition = ui.RetractorObject[0]; r.ConnectObject = ui.ConnectObject.gameObject;
            r.RT100 = Model("RT 100"); r.RT150 = Model("RT 150"); r.RT250 = Model("RT 250"); r.RT500 = Model("RT 500");
            r.ThreeA100 = Model("3A 100"); r.ThreeA150 = Model("3A 150"); r.ThreeA250 = Model("3A 250"); r.ThreeA500 = Model("3A 500");
        });
        ui.WasherPrefabs = new[] { washer, fanWasher, washer };
        ui.RetractorPrefabs = new[] { retractor };
        ui.Washers = new GameObject[0];
        ui.ManholePrefab = GameObject.Prefab("Manhole", typeof(CleanerDataHolder));
        ui.FloodFillObject = new GameObject("FloodFill");
        ui.FindAllPositioners = new GameObject("Positioners");
        ui.FindAllLocalPositioners = new GameObject("LocalPositioners");
        ui.AgitatorParent = new GameObject("Agitators");
        ui.HODS = new GameObject("HODS");
        var tc = tank.AddComponent<TankController>();
        tc.UserInterface = ui; tc.Baffles = new GameObject("Baffles", typeof(MeshRenderer)); tc.Agitators = new[] { new GameObject("Agitator", typeof(MeshRenderer), typeof(RotateAgitator)) };
        tc.Agitators[0].GetComponent<RotateAgitator>().Set(r => { r.UserInterface = ui; r.Speed = 30; });
        tc.RoundedTankEnd = new GameObject("RoundedEnd", typeof(MeshRenderer)); tc.PointedTankEnd = new GameObject("PointedEnd", typeof(MeshRenderer)); tc.SquareTankEnd = new GameObject("SquareEnd", typeof(MeshRenderer));
        Add<VisualShadow>("Light", v => { v.UserInterface = ui; v.gameObject.AddComponent<Light>(); });
        Add<ExhibitionMode>("ExhibitionMode", e => { e.UserInterface = ui; e.CameraControl = spin; e.ZoomTo = ui.ZoomTo; e.Cleaner = ui.Washer; e.RotateCleaner = ui.Washer.GetComponent<RotateCleaner>(); e.Scenes = new[] { "SimulatorMasterScene", "Controls" }; e.gameObject.AddComponent<GUITexture>(); });
    }

    static void ControlsScene()
    {
        // The camera scripts serve here only as the values that Go refits; they are not run.
        GameObject[] cams = { MainCamera(new Vector3(0, 2, -12)).gameObject, new GameObject("Inside", typeof(Camera)), new GameObject("Front", typeof(Camera)), new GameObject("Side", typeof(Camera)), new GameObject("Top", typeof(Camera)) };
        for (int i = 0; i < cams.Length; i++) ((MonoBehaviour)cams[i].AddComponent(i < 2 ? typeof(ClickAndDragSpin) : typeof(OrthographicZoom))).enabled = false;
        // The tank model at 10 units a metre: 3 m across and 5 m high (its z), upright and centred on the origin.
        GameObject tank = Box("Tank", Vector3.zero, Vector3.one);
        tank.layer = 8;
        tank.transform.eulerAngles = new Vector3(90, 0, 0);
        tank.GetComponent<BoxCollider>().size = new Vector3(30, 30, 50);
        Add<Controls>("Controls", c =>
        {
            c.cameras = cams; c.CameraText = new[] { "Free", "Inside", "Front", "Side", "Top" };
            c.Tank = tank; c.Spray = new GameObject("Spray", typeof(Animation)); c.Spray2 = new GameObject("Spray2", typeof(Animation));
            c.Spray.GetComponent<Animation>().Set(a => a["Spin"].speed = 1); c.Spray2.GetComponent<Animation>().Set(a => a["Spin"].speed = 1);
            c.WasherPosition = new GameObject("WasherPosition"); c.Washer2 = new GameObject("Washer2");
            c.ScalePipeScript = new GameObject("DownPipe").AddComponent<ResizeDownPipe>();
            c.ScalePipeScript.Set(p => { p.Origin = c.WasherPosition.transform; p.Connect = new GameObject("PipeConnect"); });
            c.TankNoShadow = new GameObject("TankNoShadow", typeof(MeshRenderer)); c.TankShadowBaffles = new GameObject("TankShadowBaffles", typeof(MeshRenderer));
            c.TankShadowAgitator = new GameObject("TankShadowAgitator", typeof(MeshRenderer)); c.TankShadowAgitator2 = new GameObject("TankShadowAgitator2", typeof(MeshRenderer));
            c.ShadowLights = new[] { new GameObject("ShadowLight").AddComponent<Light>() };
            c.DirectionalLight = new GameObject("DirectionalLight").AddComponent<Light>();
            c.Agitator = new GameObject("Agitator"); c.Baffle = new GameObject("Baffle");
            c.WaterTrail = new[] { new GameObject("Trail").AddComponent<TrailRenderer>() };
            c.WaterTrailLines = new[] { new GameObject("TrailLine").AddComponent<LineRenderer>() };
            c.WaterTrailParticle = new[] { new GameObject("TrailParticles").AddComponent<ParticleEmitter>() };
            c.gameObject.AddComponent<StartMarkers>().WaterTrail = c.WaterTrail;
            Child("Nozzle", c.Spray.transform, Vector3.forward * 0.2f, typeof(LineRenderer), typeof(Raycaster2)).GetComponent<Raycaster2>().Set(r => { r.Tank = tank; r.ForwardObject = c.Spray; });
            c.Agitator.AddComponent<AgitatorPos>().Set(a => { a.Controls = c; a.UpDirection = new GameObject("Up").transform; a.UpDirection.position = new Vector3(0, 10, 0); });
            Add<Projectors>("Projector", p => { p.Controls = c; p.prefab = GameObject.Prefab("Drop"); });
        });
    }
}
