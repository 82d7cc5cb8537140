using System.Linq;
using UnityEngine;
using Xunit;

public class LicenceAndHomeTests
{
    [Fact]
    public void LoginPostsTheLicenceAndShowsTheServersRefusal()
    {
        Host.Start("Licence");
        Host.Run("type Your Email Address:=me@example.com", "type Your License Number:=ABC-123", "click Submit", "frames 2");
        Assert.Contains("Error: This licence could not be verified.", Host.Screen);
        Assert.False(Host.Find<LicenseCheck>().Active);
        Assert.Equal("Licence", Application.loadedLevelName);
    }

    [Fact]
    public void HomeScreenButtonsLoadTheirScenesAndTheFooterOpensTheLogoutPopup()
    {
        Host.Start("ProductSelection");
        PlayerPrefs.SetString("Language", "ENG");
        Host.Run("frames 1");
        Assert.Contains("Current Version:", Host.Screen);
        // The footer label is found by its text rather than spelled out, because it carries the
        // version; its first drawn character is dropped before it is named in the click command.
        Host.Run("click " + GUI.Drawn.First(t => t.Contains("Current Version:")).Substring(1));
        Assert.True(GameObject.Find("LogoutPopup") != null);
        Host.Run("click Button 1 SelectionTool");
        Assert.Equal("SelectionTool", Application.loadedLevelName);
    }

    [Fact]
    public void TheStartUpCheckOfAStoredLicenceIsRefusedAndSendsTheUserToTheLogin()
    {
        Host.Start("Training");
        // These keys stand for a licence stored by an earlier install, so loading Licence runs the
        // start-up check against the server instead of waiting for a login.
        foreach (var (key, value) in new[] { ("PreviousInstall", "True"), ("LastCheck", "01/12/2026"), ("LicenseValid", "True"), ("Email", "me@example.com"), ("LicenseNo", "hash"), ("Language", "ENG") })
            PlayerPrefs.SetString(key, value);
        Host.Run("load Licence", "frames 5");
        // The refusal overwrites the stored flag with the text "False" and keeps the user on the
        // Licence scene, with the stored email already filled into its field.
        Assert.Equal("False", PlayerPrefs.GetString("LicenseValid"));
        Assert.Equal("Licence", Application.loadedLevelName);
        Assert.Contains("[Your Email Address:: me@example.com]", Host.Screen);
        Assert.Contains("Error: This licence could not be verified.", Host.Screen);
    }

    [Fact]
    public void ANewerServerVersionAndTheExpiryMonthWarnUntilHidden()
    {
        // The server's dotted version reads the same on a machine whose decimal separator is a comma.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // The finally restores the culture even if the start throws, so later tests do not parse
        // numbers under the German culture; Host starts the server with version 9.5, which must
        // still read as 9.5f and not as 95.
        try { Host.Start("Licence"); Host.Run("frames 3"); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        // Today's date as the expiry lies inside the month warning window, the same rule
        // LicenceRuleTests checks directly.
        PlayerPrefs.SetString("ExpireDate", System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("Language", "ENG");
        Host.Run("load ProductSelection");
        Assert.Equal(9.5f, ProgramVersionControl.ServerVersion);
        Assert.True(GameObject.Find("VersionWarning") != null && GameObject.Find("MonthWarning") != null);
        Assert.Contains("License Expires on: <color=red>", Host.Screen);
        Host.Run("press Home HideVersionMessage", "press Home HideWarningMessage", "frames 2");
        Assert.True(GameObject.Find("VersionWarning") == null && GameObject.Find("MonthWarning") == null);
        Host.Run("press ReleaseInfo OpenDownloadLink");
        // OpenURL only records the address here, so the download link is checked through
        // OpenedURLs.
        Assert.StartsWith("http", Application.OpenedURLs.Last());
    }

    [Fact]
    public void HoveringAProductShowsItsNameAndAClickLoadsItsSceneThroughTheLoader()
    {
        Host.Start("ProductSelection");
        // The pointer at (960, 540) is expected to rest over the first product, whose name the
        // tooltip shows.
        Host.Run("mouse 960 540", "frames 1");
        Assert.Equal("DALRAVEX JM 100", GameObject.Find("Tooltip").GetComponent<TextMesh>().text);
        // A press and release of mouse0 counts as the click on the hovered product; the loader
        // names the product at once and reaches the simulator scene a few frames later.
        Host.Run("key mouse0", "key mouse0 up", "frames 1");
        Assert.Equal("DALRAVEX JM 100", GameObject.Find("LevelName").GetComponent<TextMesh>().text);
        Host.Run("mouse 0 0", "frames 1");
        Assert.Equal("", GameObject.Find("Tooltip").GetComponent<TextMesh>().text);
        Host.Run("frames 3");
        Assert.Equal("SimulatorMasterScene", Application.loadedLevelName);
    }

    [Fact]
    public void TheSettingsBarSwitchesLanguageScreenAndQualityAndQuits()
    {
        Host.Start("ProductSelection");
        Host.Run("click Deutsch", "frames 2");
        Assert.Equal("GER", PlayerPrefs.GetString("Language"));
        Assert.True(GameObject.Find("Willkommen") != null && GameObject.Find("Welcome") == null);
        Host.Run("click Settings", "click 1024x768", "click Fantastic", "click Maximise");
        // Fantastic is index 5 of QualitySettings.names, and the stub's SetResolution changes
        // Screen at once, so all three values can be read right after the clicks.
        Assert.Equal((1024, 768, 5), (Screen.width, Screen.height, QualitySettings.GetQualityLevel()));
        Assert.True(Screen.fullScreen);
        Assert.Contains("[x]Settings", Host.Screen);
        Assert.Contains("Hilfe-Bedienelemente", Host.Screen);
        Host.Run("click Close");
        // Close is expected to quit through Engine rather than to load a scene, so only the Quit
        // flag shows it.
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void LogoutDeletesTheLicenceKeysAndReturnsToLevelZero()
    {
        Host.Start("ProductSelection");
        PlayerPrefs.SetString("LicenseValid", "True");
        Host.Run("press Login Logout");
        Assert.False(PlayerPrefs.HasKey("LicenseValid"));
        // The test expects level zero to be the Licence scene.
        Assert.Equal("Licence", Application.loadedLevelName);
    }
}

public class LicenceRuleTests
{
    [Fact]
    public void RepliesSplitIntoActiveAndMessageAndExpiryWarnsOnlyWithinTheSameYear()
    {
        // No scene is loaded here; the component is built directly and its reply parsing is fed by
        // hand.
        var check = new GameObject("Check").AddComponent<LicenseCheck>();
        // The reply is split on '|' into fields: Active decides the flag, and the second field's
        // value, here the Time, ends up in ErrorMessage just as Error does below.
        check.formText = "Active=TRUE|Time=2027-03-31";
        Assert.True(check.GetFormActive());
        check.GetFormData(true);
        Assert.True(check.Active);
        Assert.Equal("2027-03-31", check.ErrorMessage);
        check.formText = "Active=FALSE|Error=Expired";
        Assert.False(check.GetFormActive());
        check.GetFormData(true);
        Assert.False(check.Active);
        Assert.Equal("Expired", check.ErrorMessage);
        // An expiry dated today warns, the same day a year later does not.
        foreach (var (expiry, warns) in new[] { (System.DateTime.Now, true), (System.DateTime.Now.AddYears(1), false) })
        {
            PlayerPrefs.SetString("ExpireDate", expiry.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            // A fresh HomeScreen is made for each date because Start reads ExpireDate only once.
            var home = new GameObject("Home").AddComponent<HomeScreen>();
            home.Start();
            Assert.Equal(warns, home.ShowExpireMessage);
        }
    }
}

public class SelectionToolTests
{
    [Fact]
    public void SuggestProductsFillsTheListsFromTheProductTable()
    {
        Host.Start("SelectionTool");
        // The default options already fill the lists; drawn entries ending in x2 or x3 are
        // products suggested in twos or threes, per the multiple and triple lists of
        // SelectionRuleTests.
        Host.Run("click Suggest Products");
        Assert.Contains("<View DALRAVEX JM 500", Host.Screen);
        Assert.Contains("DALRAVEX JM 100 x2", Host.Screen);
        Assert.Contains("DALRAVEX S10 360 x3", Host.Screen);
    }
}

public class SelectionToolViewTests
{
    [Fact]
    public void ViewShowsTheProductTheDatasheetOpensAsAFileAndGermanReadsItsOwnTable()
    {
        Host.Start("SelectionTool");
        Host.Run("click Suggest Products", "click View DALRAVEX JM 500", "click View In Catalogue");
        Assert.Contains("Maximum Cleaning Diameter (m): <color=#0073b9ff>8</color>", Host.Screen);
        // The datasheet is opened as a local file URL, with spaces escaped as %20 and the folder
        // chosen by language, so the pattern ties both together.
        Assert.Matches("^file:///.*/Product%20Datasheets/ENG/Datasheet%204.pdf$", Application.OpenedURLs.Last());
        Host.Run("click Reset", "frames 1");
        Assert.Contains("Please select the options above to view suggested products", Host.Screen);
        PlayerPrefs.SetString("Language", "GER");
        // Reloading the scene with GER set makes it read the German table, so button labels and
        // product text change language.
        Host.Run("load SelectionTool", "click Produkte vorschlagen", "click Ansicht DALRAVEX JM 500");
        Assert.Contains("Selbstreinigend,wenige bewegliche Teile", Host.Screen);
        Host.Run("click Home", "frames 1");
        Assert.Equal("ProductSelection", Application.loadedLevelName);
    }

    [Fact]
    public void ViewSimulationHandsItsPresetToTheSimulatorOnce()
    {
        Host.Start("SelectionTool");
        // The typed tank size 3 by 4 goes with the product into the simulator as a preset.
        Host.Run("type Tank Size <i>(diameter, height)</i>=3", "type (m)=4", "click Suggest Products", "click View DALRAVEX JM 100", "click View Simulation", "frames 4");
        Assert.Equal("SimulatorMasterScene", Application.loadedLevelName);
        Assert.Contains("3m x 4m", Host.Screen);
        Assert.Contains("In Progress", Host.Screen);
        // The preset key is deleted once the simulator has read it, so the preset applies only
        // once.
        Assert.False(PlayerPrefs.HasKey("RENVOMEXTankSizeX"));
        Host.Run("load SimulatorMasterScene");
        // Loading the simulator again therefore falls back to its own default size.
        Assert.DoesNotContain("3m x 4m", Host.Screen);
    }
}

public class SelectionRuleTests
{
    /// <summary>
    /// The four lists are compared as int arrays whatever their element type: each element is cast
    /// to object and converted with Convert.ToInt32. Their order is single, multiple, triple,
    /// quadruple.
    /// </summary>
    static int[][] Lists(LoadDatabase l) => new[] { l.SelectedProducts, l.MultipleSelectedProducts, l.TriSelectedProducts, l.QuadSelectedProducts }
        .Select(a => a.Cast<object>().Select(System.Convert.ToInt32).ToArray()).ToArray();

    [Fact]
    public void SizeOrientationTypeSoilAndAgitatorsSortTheRowsIntoTheFourLists()
    {
        Host.Start("SelectionTool");
        var tool = Host.Find<LoadDatabase>();
        Host.Run("click Suggest Products");
        // With the default vertical tank, rows 3, 4 and 5 suffice alone, rows 1 and 2 are needed
        // twice and row 0 three times.
        Assert.Equal(new[] { new[] { 3, 4, 5 }, new[] { 1, 2 }, new[] { 0 }, new int[0] }, Lists(tool));
        Host.Run("click Horizontal", "click Suggest Products");
        // Horizontal moves every row one list further along, so row 0 now needs four.
        Assert.Equal(new[] { new[] { 4, 5 }, new[] { 2, 3 }, new[] { 1 }, new[] { 0 } }, Lists(tool));
        Host.Run("click Vertical", "click Jet Cleaner", "click Suggest Products");
        // Clicking Vertical brings the orientation back; the jet cleaner type then leaves only
        // rows 4 and 5, each alone.
        Assert.Equal(new[] { new[] { 4, 5 }, new int[0], new int[0], new int[0] }, Lists(tool));
        Host.Run("click None", "click Easily Soluble", "click Suggest Products");
        // Options stay chosen between suggestions, so clicking None and the easier soil brings
        // back exactly the default lists.
        Assert.Equal(new[] { new[] { 3, 4, 5 }, new[] { 1, 2 }, new[] { 0 }, new int[0] }, Lists(tool));
        Host.Run("click Agitators", "click Suggest Products");
        // With agitators, rows 1 to 5 all suffice alone while row 0 still needs three.
        Assert.Equal(new[] { new[] { 1, 2, 3, 4, 5 }, new int[0], new[] { 0 }, new int[0] }, Lists(tool));
    }
}

public class TrainingTests
{
    [Fact]
    public void AResultThatCannotBePostedIsKeptAndTheNextSceneLoads()
    {
        // Nothing listens on port 1, so posting the result fails; the result must still be kept in
        // prefs and the next scene loaded.
        Host.Start("Training", "http://localhost:1");
        Host.Run("press Results StoreResultsNow", "frames 3");
        Assert.Equal("1", PlayerPrefs.GetString("Question 1"));
        Assert.Equal("ProductSelection", Application.loadedLevelName);
    }
}

public class TrainingProgressTests
{
    /// <summary>Training opened with the given progress; returns whether its menu entry 1.2 is open, then logs out from the menu.</summary>
    static bool TrainAndLogOut(string progress, string server = null)
    {
        Host.Start("ProductSelection", server);
        PlayerPrefs.SetString("User Progress", progress);
        PlayerPrefs.SetString("UserID", "42");
        Host.Run("load Training", "frames 3");
        // Menu entry 2 is entry 1.2, read before logout because the Training scene is left
        // afterwards.
        bool open = GameObject.Find("Menu Entry 2").GetComponent<UnityEngine.UI.Selectable>().interactable;
        Assert.Equal("42", PlayerPrefs.GetString("UserID"));
        Host.Run("press LogoutMenuButton LoadNewScene Logout", "frames 3");
        Assert.Equal("Logout", Application.loadedLevelName);
        return open;
    }

    [Fact]
    public void LogoutPostsTheRaisedProgressAndOnSuccessDeletesTheUserKeys()
    {
        // Progress 1.0 keeps entry 1.2 closed; the logout raises it to 1.1 and posts it.
        Assert.False(TrainAndLogOut("1.0"));
        Assert.Contains("successfully logged out", Host.Find<LogoutSystem>().Notice);
        Assert.False(PlayerPrefs.HasKey("UserID"));
        Assert.NotNull(GameObject.Find("ContinueButton"));
        // The server appends each accepted post as the path, a space and its needed keys joined by
        // '&' in the order Progress, UserId, Test, which gives this text; posts.txt only grows, so
        // Contains is used.
        Assert.Contains("progress Progress=1.1&UserId=42", System.IO.File.ReadAllText("posts.txt"));
    }

    [Fact]
    public void ProgressIsNeverLoweredAndAFailedPostKeepsTheKeys()
    {
        // Progress 1.5 already opens entry 1.2; the post then goes to port 1, where it fails.
        Assert.True(TrainAndLogOut("1.5", "http://localhost:1"));
        // The stored 1.5 is not lowered to the 1.1 a logout would post.
        Assert.Equal("1.5", PlayerPrefs.GetString("User Progress"));
        Assert.StartsWith("There was an error", Host.Find<LogoutSystem>().Notice);
        Assert.Equal("42", PlayerPrefs.GetString("UserID"));
        Assert.Null(GameObject.Find("ContinueButton"));
    }
}

public class CaptureTests
{
    [Fact]
    public void CSavesTheNextFreeNumberAndRecordingQuitsAfterItsFrames()
    {
        // A fresh temporary folder makes the screenshot numbering start from a known state; the
        // stub writes its blank PNGs under dataPath.
        Application.dataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
        // With number 1 taken, pressing C must choose number 2.
        System.IO.File.WriteAllBytes(Application.dataPath + "/RENVOMEX_TANKO_Simulator_Screenshot_1.png", new byte[0]);
        Host.Start("SimulatorMasterScene");
        Host.Run("key c", "key c up");
        Assert.True(System.IO.File.Exists(Application.dataPath + "/RENVOMEX_TANKO_Simulator_Screenshot_2.png"));
        // Recording two frames should save frames 1 and 2 and then quit, so no number 3 appears.
        Scenes.RecordFrames = 2;
        Host.Run("load SimulatorMasterScene", "frames 5");
        // Both statics are reset so later tests run at normal frame times; a captureFramerate
        // above 0 fixes each Time.Advance step at 1/captureFramerate.
        Scenes.RecordFrames = Time.captureFramerate = 0;
        Assert.True(System.IO.File.Exists(Application.dataPath + "/ScreenRecord-2.png"));
        Assert.False(System.IO.File.Exists(Application.dataPath + "/ScreenRecord-3.png"));
        Assert.True(Engine.Quit);
    }
}

public class SimulatorTests
{
    [Fact]
    public void StartRunsTheCycleToTheEndAndTotalsTimeAndWater()
    {
        Host.StartSimulator("frames 1");
        UserInterface ui = Host.Find<UserInterface>();
        // Twenty thousand frames run the whole cycle, and the single frame after that draws the
        // Finished state.
        Host.Run("type Washer Height <i>(From top)</i>=9", "click Start", "frames 20000", "frames 1");
        Assert.Contains("Finished", Host.Screen);
        Assert.True(ui.WaterUsed > 0);
        // The typed height 9 is expected to be confirmed as 4.5 and to place the washer at -45 in
        // local y.
        Assert.Equal(4.5f, ui.WasherHeightConfirmed);
        Assert.Equal(-45f, GameObject.Find("Washer(Clone)").transform.localPosition.y, 3);
    }
}

public class SimulatorViewTests
{
    [Fact]
    public void RestartAppliesTheShapeOrientationSizeAndAdditionsChosenInTheOptions()
    {
        Host.StartSimulator("click Cone Bottom", "click Horizontal", "click Baffles", "click Agitators", "type Tank Size <i>(diameter, height)</i>=3", "type (m)=6", "click Start", "frames 3");
        Transform tank = GameObject.Find("Tank").transform;
        // A horizontal tank lies turned 90 degrees about x; the 3 by 6 size is expected to give a
        // y scale of 1.5.
        Assert.Equal(90f, tank.eulerAngles.x, 1);
        Assert.Equal(1.5f, tank.localScale.y, 3);
        Assert.True(GameObject.Find("PointedEnd") != null && GameObject.Find("RoundedEnd") == null && GameObject.Find("Baffles") != null);
        Assert.Contains("3m x 6m", Host.Screen);
    }

    [Fact]
    public void ViewTogglesSpeedAndPauseChangeTheRunningSimulation()
    {
        Host.StartSimulator("click Start", "frames 2", "click View Options", "click 5x", "click Washer Trails", "frames 2");
        // The speed button sets Time.timeScale itself, and Pause sets it to 0; Host.Start resets
        // it to 1 for later tests.
        Assert.Equal(5f, Time.timeScale);
        Assert.False(GameObject.Find("JetTrail").GetComponent<Renderer>().enabled);
        Host.Run("click Pause Simulation", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Paused", Host.Screen);
    }
}

public class WaterUseTests
{
    [Fact]
    public void EachFrameAddsFlowTimesNewCycleTimeUntilTheCycleCompletesAndARestartResetsTheBaseline()
    {
        var ui = new GameObject("UI").AddComponent<UserInterface>();
        var flow = new GameObject("Flow").AddComponent<ProductWaterflowControl>();
        // Only the fields the flow reads are filled in: the interface, the product and a pressure
        // of 1.
        flow.UserInterface = ui;
        flow.ProductSettings = new GameObject("Product").AddComponent<ProductSettings>();
        flow.ProductSettings.ProductName = "DALRAVEX JM 100";
        ui.WaterPressureConfirmed = 1;
        // Two steps of 36 s each add 1.5252 times 0.01, which equals 36 s expressed in hours; the
        // first step counts from a baseline of 0.
        foreach (float t in new[] { 36f, 72f }) { ui.CycleTime = t; flow.Update(); }
        Assert.Equal(2 * 1.5252f * 0.01f, ui.WaterUsed, 5);
        flow.isRetractor = true;
        ui.CycleTime = 108;
        flow.Update();
        // While retracting, the next 36 s step adds a flat 0.034 instead.
        Assert.Equal(2 * 1.5252f * 0.01f + 0.034f, ui.WaterUsed, 5);
        flow.isRetractor = false;
        flow.RotateCleaner = new GameObject("Cleaner").AddComponent<RotateCleaner>();
        flow.RotateCleaner.CycleComplete = true;
        ui.CycleTime = 144;
        flow.Update();
        // A completed cycle adds nothing, even though the cycle time moves on by 36 s.
        Assert.Equal(2 * 1.5252f * 0.01f + 0.034f, ui.WaterUsed, 5);
        flow.RotateCleaner.CycleComplete = false;
        // The restart flag resets the baseline, so CycleTime 36 after it adds one 36 s step rather
        // than counting back from 144.
        ui.HasRestarted = 1;
        ui.WaterUsed = 0;
        ui.CycleTime = 36;
        flow.Update();
        Assert.Equal(1.5252f * 0.01f, ui.WaterUsed, 5);
    }
}

public class ControlsTests
{
    [Fact]
    public void GoClampsTheFieldsScalesTheTankAndPlacesBothWashersAndResetReturnsTheDefaults()
    {
        Host.Start("Controls");
        Controls controls = Host.Find<Controls>();
        // The field labelled "=6" has no name; the 20 typed into field #4 is expected to be
        // clamped, giving height 9.8 and speed 10.
        Host.Run("type =6", "type Tank Diameter (m)=10", "type Tank Height (m)=12", "type #4=20", "click Add second washer", "click Go", "frames 2");
        Assert.Equal("9.8", controls.WasherHeightString);
        Assert.Equal("10", controls.SimSpeedString);
        Assert.Equal(new Vector3(2, 2, 2), controls.Tank.transform.localScale);
        Assert.True(controls.Washer2.activeSelf);
        // The second washer sits 98 below y 50, the clamped height of 9.8 scaled by ten.
        Assert.Equal(50 - 98f, controls.Washer2.transform.position.y, 3);
        Assert.True(controls.Spray.GetComponent<Animation>().IsPlaying("Spin"));
        Assert.Equal(120, controls.cameras[0].GetComponent<ClickAndDragSpin>().distance);
        Host.Run("click Reset", "frames 1");
        Assert.Equal(Vector3.one, controls.Tank.transform.localScale);
        Assert.False(controls.Washer2.activeSelf);
        // Loading an unknown scene name leaves the current scene loaded.
        Host.Run("load Nowhere");
        Assert.Equal("Controls", Application.loadedLevelName);
        Host.Run("click Home");
        Assert.NotNull(Host.Find<HomeScreen>());
    }
}

public class ExhibitionTests
{
    [Fact]
    public void ExhibitionModeRunsTheCycleThenLoadsTheNextSceneAndQuittingClearsTheKey()
    {
        Host.Start("SimulatorMasterScene");
        // Host.Start does not set the exhibition key, so the mode is off until its button is
        // clicked.
        Assert.False(Host.Find<UserInterface>().Exhibition);
        Host.Run("click Exhibition Mode", "click Start");
        Assert.True(Host.Find<UserInterface>().Exhibition);
        Host.Run("frames 20000");
        Assert.Equal("Controls", Application.loadedLevelName);
        // After its cycle, exhibition mode loads the next scene and stores its index 1; quitting
        // the simulator sets the key back to -1.
        Assert.Equal(1, PlayerPrefs.GetInt("ExbhibitionModeScene"));
        Host.Run("load SimulatorMasterScene", "quit");
        Assert.Equal(-1, PlayerPrefs.GetInt("ExbhibitionModeScene"));
    }
}

public class DecorationTests
{
    [Fact]
    public void HomeScreenDecorationMovesEachFrame()
    {
        Host.Start("ProductSelection");
        // Thirty frames bring the menu into its expected range; the Select key is expected to
        // remove the hint.
        Host.Run("frames 30", "key Select", "key Select up");
        float x = Host.Find<AnimateMenu>().transform.position.x;
        Assert.InRange(x, -9.9f, -9f);
        // The shadow trails the menu by at most 0.05 on x.
        Assert.InRange(GameObject.Find("MenuShadow").transform.position.x, x - 0.05f, x);
        Vector3[] crumpled = GameObject.Find("Crumple").GetComponent<MeshFilter>().mesh.vertices;
        Assert.NotEqual(Vector3.up, crumpled[1]);
        // Vertex 1 of the crumple mesh starts at Vector3.up and must have moved, but by no more
        // than 2.
        Assert.InRange((crumpled[1] - Vector3.up).magnitude, 0.01f, 2f);
        Assert.True(GameObject.Find("Product 2").activeSelf);
        Assert.Null(GameObject.Find("Hint"));
        Host.Run("load Controls");
        // The music object is expected to survive the scene change.
        Assert.NotNull(GameObject.Find("Music"));
    }

    [Fact]
    public void FittingsFollowTheTankWallsTheProjectorDripsAndTheLightCastsShadows()
    {
        Host.Start("Controls");
        Host.Run("frames 30");
        // The agitator and the pipe connection sit on the tank's bottom and top walls at y -25 and
        // 25.
        Assert.Equal(new Vector3(0, -25, 0), GameObject.Find("Agitator").transform.position);
        Assert.Equal(new Vector3(0, 25, 0), GameObject.Find("PipeConnect").transform.position);
        Assert.NotNull(GameObject.Find("Drop(Clone)"));
        Host.Run("load SimulatorMasterScene");
        Assert.Equal(LightShadows.Hard, GameObject.Find("Light").GetComponent<Light>().shadows);
    }
}

public class CameraTests
{
    [Fact]
    public void RestartRefitsTheCamerasAndMouseKeysAndGesturesMoveThem()
    {
        Host.StartSimulator("click Start", "frames 3", "mouse 500 300");
        Transform cam = GameObject.Find("Main Camera").transform;
        // After the restart the camera is expected to stand at z -110.
        Assert.Equal(-110f, cam.position.z, 3);
        Host.Run("axis Mouse ScrollWheel 2", "axis Mouse ScrollWheel 0", "gesture pinch 1.5", "gesture end");
        // The scroll step and a pinch of 1.5 together bring the camera 25 closer; each axis value
        // is followed by 0 so it acts only once.
        Assert.Equal(-85f, cam.position.z, 3);
        Host.Run("key mouse0", "axis Mouse X 2", "axis Mouse X 0", "key mouse0 up");
        // Dragging with mouse0 by 2 on Mouse X turns the camera 10 degrees about y.
        Assert.Equal(10f, cam.eulerAngles.y, 3);
        Host.Run("key mouse2", "axis Mouse Y 1", "axis Mouse Y 0", "key mouse2 up");
        Assert.True(GameObject.Find("CameraPivot").transform.position.y < -1);
        // Pressing v twice switches to the front orthographic camera, which is expected to take
        // size 27.
        Host.Run("key v", "key v up", "key v", "key v up", "frames 1");
        GameObject front = GameObject.Find("Front");
        Assert.False(cam.gameObject.activeSelf);
        Assert.Equal(27f, front.GetComponent<Camera>().orthographicSize);
        Host.Run("gesture pan 40 0", "gesture end");
        // A pan of 40 pixels moves the front camera by -2.16 on x; r puts it back at x 0.
        Assert.Equal(new Vector3(-2.16f, -25, -20), front.transform.position);
        Host.Run("key r", "key r up");
        Assert.Equal(new Vector3(0, -25, -20), front.transform.position);
        float size = front.GetComponent<Camera>().orthographicSize;
        Host.Run("gesture pinch 1.5", "gesture end");
        // A pinch of 1.5 on the orthographic camera shrinks its size by 0.5.
        Assert.Equal(size - 0.5f, front.GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void AProductModelTurnsOnceForEachDragStepAndStaysWhileTheFingerRests()
    {
        Host.Start("ProductSelection");
        Host.Run("gesture pan 0.1 0");
        // One small drag step turns the product by 25 degrees; the five frames after it must add
        // nothing while the finger rests.
        Assert.Equal(25f, GameObject.Find("Product 1").transform.eulerAngles.y, 3);
        Host.Run("frames 5");
        Assert.Equal(25f, GameObject.Find("Product 1").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void AnglesWrapOnceThenClampAndOptionWindowsHideThePointer()
    {
        // 370 wraps once by -360 to 10, which lies inside the range; -400 wraps to -40 and is
        // clamped to -20; 100 is clamped to 80.
        Assert.Equal(10f, ClickAndDragSpin.ClampAngle(370, -20, 80));
        Assert.Equal(-20f, ClickAndDragSpin.ClampAngle(-400, -20, 80));
        Assert.Equal(80f, SpinObjectWithDrag.ClampAngle(100, -20, 80));
        var input = new GameObject("Input").AddComponent<InputControls>();
        // The pointer is placed at x 100, 50 pixels below the top of the screen.
        Input.mousePosition = new Vector3(100, Screen.height - 50, 0);
        // With the first flag set, a rect covering the left half of the screen counts the pointer
        // as over the screen.
        input.CheckMousePos(new Rect(0, 0, 500, Screen.height), true, false);
        Assert.True(input.MouseOverScreen);
        // A 200 by 100 option window passed with the second flag is expected to clear
        // MouseOverScreen, hiding the pointer.
        input.CheckMousePos(new Rect(0, 0, 200, 100), false, true);
        Assert.False(input.MouseOverScreen);
        input.CheckMousePos(new Rect(300, 0, 200, 100), false, true);
        // A rect at x 300 misses the pointer, and the test expects MouseOverScreen still to stay
        // false afterwards.
        input.CheckMousePos(new Rect(300, 0, 200, 100), true, false);
        Assert.False(input.MouseOverScreen);
    }
}

public class SprayTests
{
    static int Vertices(string name) => GameObject.Find(name).GetComponent<MeshFilter>().mesh.vertices.Length;

    [Fact]
    public void SprayHitsTheTankWallsAndLeavesTrailsThatARestartClears()
    {
        Host.StartSimulator("click Select Washer", "click DALRAVEX MX 125", "click Add new Washer", "click Add new retractor", "click Start", "frames 400");
        // The marker is expected just inside the wall at 20, while the jet line's second point
        // lands on the wall itself.
        Vector3 marker = GameObject.Find("JetMarker").transform.position, hit = GameObject.Find("Jet").GetComponent<LineRenderer>().positions[1];
        Assert.InRange(Mathf.Max(Mathf.Abs(marker.x), Mathf.Abs(marker.z)), 19.8f, 19.95f);
        Assert.Equal(20f, Mathf.Max(Mathf.Abs(hit.x), Mathf.Abs(hit.z)), 2);
        // Every fan trail vertex is expected to lie on a tank wall, at 20 on x or z.
        Assert.All(GameObject.Find("FanTrail").GetComponent<MeshFilter>().mesh.vertices, v => Assert.Equal(20f, Mathf.Max(Mathf.Abs(v.x), Mathf.Abs(v.z)), 0));
        int jet = Vertices("JetTrail");
        Assert.True(jet > 20 && Vertices("FanTrail") > 20 && Vertices("RTTrail") > 20);
        // The retractor trail creator is expected to hold exactly four vertices, one quad.
        Assert.Equal(4, Vertices("RTTrailCreator"));
        Assert.NotNull(GameObject.Find("TrailPiece(Clone)"));
        Host.Run("click Restart Simulation", "frames 3");
        // The restart must shrink the jet trail by at least ten vertices and remove the trail
        // pieces.
        Assert.InRange(Vertices("JetTrail"), 0, jet - 10);
        Assert.Null(GameObject.Find("TrailPiece(Clone)"));
        Host.Run("load Controls", "frames 10");
        // In the Controls scene the nozzle line is expected to reach 15 on z, and the trail never
        // fades.
        Assert.Equal(15f, GameObject.Find("Nozzle").GetComponent<LineRenderer>().positions[1].z, 3);
        Assert.Equal(float.PositiveInfinity, GameObject.Find("Trail").GetComponent<TrailRenderer>().time);
    }

    [Fact]
    public void AFanTrailRebuildStopsRevealingOnceEverySectionIsOpaque()
    {
        var trail = new GameObject("ShortFanTrail", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<WaterTrailFan>();
        trail.UserInterface = new GameObject("UI").AddComponent<UserInterface>();
        trail.PressureColor = new[] { new Color(0, 0, 1, 0.2f) };
        trail.timer = 5;
        trail.UpdateViewEvery = 1;
        trail.sections.Add(new WaterTrailFanSection());
        trail.sections.Add(new WaterTrailFanSection { point = Vector3.forward });
        // LateUpdate runs on a task with a five-second wait, so a reveal that never stops fails
        // the test instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(trail.LateUpdate).Wait(5000));
        // The colour starts at alpha 0.2, and the rebuild is expected to leave every section fully
        // opaque.
        Assert.All(trail.GetComponent<MeshFilter>().mesh.colors, c => Assert.Equal(1f, c.a));
    }

    [Fact]
    public void TheRetractorPatchTakesTheTankVerticesNearItsCenterWhereverTheTankStands()
    {
        var tank = new GameObject("MovedTank", typeof(MeshFilter));
        // The tank is moved to x 100, so the patch must be found relative to the tank and not at
        // the world origin.
        tank.transform.position = new Vector3(100, 0, 0);
        // Vertex (0, 1, 0) lies near the tank's centre and (50, 0, 0) far from it, so only the
        // first should be taken.
        tank.GetComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(0, 1, 0), new Vector3(50, 0, 0) };
        var creator = new GameObject("Creator", typeof(MeshFilter)).AddComponent<RTTrailCreator>();
        creator.TankMesh = tank;
        creator.TrailCreatorCenter = tank.transform;
        creator.TrailCreatorAnimation = new GameObject("Animation", typeof(Animation));
        creator.UserInterface = new GameObject("UI").AddComponent<UserInterface>();
        creator.UserInterface.HasRestarted = 1;
        // FixedUpdate is called before Update, with the restart flag set.
        creator.FixedUpdate();
        creator.Update();
        Assert.Equal(new[] { new Vector3(0, 1, 0) }, creator.GetComponent<MeshFilter>().mesh.vertices);
    }

    [Fact]
    public void SectionsSpanTheMarkerTakeThePressureColourAndBlankAroundABreak()
    {
        var target = new GameObject("Target").transform;
        var right = new GameObject("Right").transform;
        right.SetParent(target, false);
        // The right marker sits 2 to the side of the target, and the sections are expected to span
        // 1 on either side.
        right.localPosition = new Vector3(2, 0, 0);
        var trail = new GameObject("Trail", typeof(MeshFilter)).AddComponent<WaterTrail>();
        Color32 first = new Color32(255, 0, 0, 255), second = new Color32(0, 255, 0, 255);
        trail.TargetObject = target;
        trail.RightObject = right;
        trail.PressureColor = new[] { first, first, second, first, second };
        trail.ProductSettings = new GameObject("Product").AddComponent<ProductSettings>();
        trail.ProductSettings.MaxThrowDiameter = 2;
        trail.Pressure = 1.5f;
        trail.BreakTrail = false;
        trail.timer = 5;
        trail.UpdateViewEvery = 1;
        // Each AddSection stores two vertices at the target's position and current pressure; the
        // second section is one unit forward at pressure 3.
        trail.AddSection();
        target.position = Vector3.forward;
        trail.Pressure = 3;
        trail.AddSection();
        trail.LateUpdate();
        Mesh mesh = trail.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(-1, 0, 1), new Vector3(1, 0, 1) }, mesh.vertices);
        // Two sections make one quad of two triangles, and the whole strip is expected to take the
        // second colour.
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
        Assert.All(mesh.colors32, c => Assert.Equal(second, c));
        trail.BreakTrail = true;
        target.position = Vector3.forward * 2;
        trail.AddSection();
        trail.LateUpdate();
        // After the break a third section adds two more vertices; only the first section keeps
        // alpha 255, and the two around the break are blanked.
        Assert.Equal(new byte[] { 255, 255, 0, 0, 0, 0 }, mesh.colors32.Select(c => c.a).ToArray());
    }
}

public class NumberpadTests
{
    [Fact]
    public void TheKeypadWritesIntoTheFocusedFieldOfTheSelectionToolAndTheSimulator()
    {
        Host.Start("SelectionTool");
        // Three Del presses clear the field before 9 is entered, and a 9 m tank then needs the
        // product twice.
        Host.Run("focus Tank Size <i>(diameter, height)</i>", "click Open Touch Keypad", "click Del", "click Del", "click Del", "click 9", "click Suggest Products");
        Assert.Equal("9", Host.Find<LoadDatabase>().TankSizeX);
        Assert.Contains("DALRAVEX JM 500 x2", Host.Screen);
        Host.StartSimulator("focus (m)", "click Open Touch Keypad", "click Del", "click Del", "click Del", "click 8", "click Start", "frames 2");
        // The simulator's height field takes 8, shown next to its default diameter of 4.
        Assert.Contains("4m x 8m", Host.Screen);
    }
}

public class SimulatorPartsTests
{
    [Fact]
    public void AMultiWasherPresetShowsTheSecondWasherAndRestartPlacesMountsAndRetractorModels()
    {
        Host.Start("SelectionTool");
        // The first product's preset is expected to bring a second washer, a 4 by 5 tank and two
        // mounts.
        Host.Run("click Suggest Products", "click View DALRAVEX JM 100", "click View Simulation", "frames 6");
        Assert.Equal("4m x 5m", Host.Screen.Split(" / ").SkipWhile(t => t != "Tank Size: ").Skip(1).First());
        Assert.True(GameObject.Find("SecondWasher").activeSelf);
        // The two mounts are expected to sit at z 20/3 and -20/3, at y -10.
        Assert.Equal(new Vector3(0, -10, 20 / 3f), GameObject.Find("SecondWasherMount").transform.position);
        Assert.Equal(-20 / 3f, GameObject.Find("WasherMount").transform.position.z, 3);
        Assert.True(GameObject.Find("RT 100").GetComponent<Animation>().IsPlaying("Extend"));
        Assert.Null(GameObject.Find("RT 150"));
    }

    [Fact]
    public void ViewTogglesHideTheTankPartsTheAgitatorTurnsAndTheWasherSpinFollowsThePressure()
    {
        Host.StartSimulator("click Agitators", "type Water Presure=2", "click Start", "frames 2", "click View Options", "click Show Tank", "click Show Agitators", "frames 2");
        Assert.False(GameObject.Find("RoundedEnd").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("Agitator").GetComponent<Renderer>().enabled);
        Assert.True(GameObject.Find("Agitator").transform.eulerAngles.y > 0);
        // With pressure 2 the spin is 0.8824 × 2 + 2.3529 = 4.1177, turned into degrees per second
        // by /60 × 360, about 24.7.
        Assert.Equal((0.8824f * 2 + 2.3529f) / 60 * 360, GameObject.Find("Washer").GetComponent<RotateCleaner>().SpinSpeed, 3);
    }

    [Fact]
    public void AlternateAxisNozzlesTurnAboutXAlonePastNinetyDegrees()
    {
        Host.StartSimulator("click Start", "frames 2");
        RotateCleaner cleaner = GameObject.Find("Washer").GetComponent<RotateCleaner>();
        cleaner.AlternateAxis = true;
        bool past = false;
        // Over 300 frames the nozzle's right vector must stay (1, 0, 0), so it turns about x
        // alone, and at some frame its forward z must go below 0, past 90 degrees.
        for (int i = 0; i < 300; i++)
        {
            Host.Run("frames 1");
            past |= (cleaner.Nozzles.localRotation * Vector3.forward).z < 0;
            Assert.Equal(1f, (cleaner.Nozzles.localRotation * Vector3.right).x, 3);
        }
        Assert.True(past);
    }

    [Fact]
    public void TheJM800sAnimationSpeedFollowsThePressure()
    {
        var ui = new GameObject("UI").AddComponent<UserInterface>();
        var part = new GameObject("Part", typeof(Animation)).AddComponent<PresureSpeedControl>();
        part.UserInterface = ui;
        ui.ProductName = "DALRAVEX JM 800";
        ui.WaterPressureConfirmed = 10;
        part.GetComponent<Animation>().Play("Spin");
        part.Update();
        // With pressure 10 the speed is 135 / (793.12 - 506.25) = 135 / 286.87, about 0.4706.
        Assert.Equal(135 / (-50.625f * 10 + 793.12f), part.GetComponent<Animation>()["Spin"].speed, 4);
    }
}

public class PostRenderTests
{
    [Fact]
    public void TheCameraDrawsARedLineFromTheSpacePointToTheMouse()
    {
        // Space fixes the point at mouse (0, 0); the line then runs to the mouse at x 600.
        Host.StartSimulator("mouse 0 0", "key space", "key space up", "mouse 600 0", "frames 1");
        // The x is divided by Screen.width rather than written as a number, since an earlier test
        // may have changed the width from 1280 to 1024.
        Assert.Equal(new[] { Vector3.zero, new Vector3(600f / Screen.width, 0, 0) }, GL.Vertices);
    }
}
