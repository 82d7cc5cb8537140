/// <summary>
/// Runs the unattended showcase while UserInterface.Exhibition is true. It orbits the camera a
/// little each frame and alternates between a zoom onto the cleaner and a reset view every
/// ChangeCameraEvery seconds. After RotateCleaner reports a finished cycle, it waits, fades a
/// GUITexture and loads another entry of Scenes. The current scene index is stored under a
/// PlayerPrefs key while exhibiting, and is set to -1 when exhibition is off or the application
/// quits. All timers use unscaled frame time, so they keep running when Time.timeScale changes.
/// </summary>
[System.Serializable]
public class ExhibitionMode : UnityEngine.MonoBehaviour {
    public UserInterface UserInterface;
    
    public ClickAndDragSpin CameraControl;
    
    public UnityEngine.GameObject Cleaner;
    
    public float CleanerSize;
    
    public RotateCleaner RotateCleaner;
    
    public ZoomTo ZoomTo;
    
    public string[] Scenes;
    
    /// <summary>
    /// Index of the loaded scene within Scenes; it sets both the stored preference and which scene
    /// loads next.
    /// </summary>
    public int ThisScene;
    
    private bool SetPref;
    
    public float RotateSpeed;
    
    public float YRotateSpeed;
    
    /// <summary>
    /// Target vertical speed, switched between -YRotateSpeed and +YRotateSpeed at the pitch limits;
    /// ActualYRotateSpeed eases toward it.
    /// </summary>
    private float newYRotateSpeed;
    
    private float ActualYRotateSpeed;

    public float ChangeCameraEvery;
    
    private bool Zoomed;
    
    private float Counter;
    
    public float smoothTime;
    
    private float smoothVelocity;
    
    public float TimeBetweenLoop;
    
    private float LoopCounter;
    
    private bool AnimationFinished;
    
    private bool ResetCamera;
    
    private float NewDelta;
    
    private float PrevTime;
    
    private float DeltaTime;
    
    private bool LoadNextScene;
    
    private float FadeLerp;
    
    private float FadeSpeed;
    
    public ExhibitionMode() {
        this.CleanerSize = 5.0f;
        this.SetPref = true;
        this.RotateSpeed = 10.0f;
        this.YRotateSpeed = 10.0f;
        this.ChangeCameraEvery = 30.0f;
        this.smoothTime = 1.0f;
        this.TimeBetweenLoop = 30.0f;
        this.ResetCamera = true;
        this.FadeSpeed = 1.0f;
    }
    
    public virtual void Start() {
        // The first target speed is negative, so the first vertical sweep heads toward the lower
        // limit of -20.
        this.newYRotateSpeed = -this.YRotateSpeed;
    }
    
    public virtual void Update() {
        this.NewDelta = UnityEngine.Time.unscaledDeltaTime;
        // Once set, this flag stays true, so each later frame of this instance rewrites the
        // preference and requests the load again. With four entries in Scenes, ThisScene 0, 1 or 2
        // loads the following entry, while 3 loads Scenes[0].
        if (this.LoadNextScene) {
            UnityEngine.PlayerPrefs.SetInt("ExbhibitionModeScene", this.ThisScene + 1);
            UnityEngine.PlayerPrefs.Save();
            if (this.ThisScene < this.Scenes.Length - 1) {
                UnityEngine.Application.LoadLevel(this.Scenes[this.ThisScene + 1]);
            } else {
                UnityEngine.Application.LoadLevel(this.Scenes[0]);
            }
        }
        if (this.UserInterface.Exhibition) {
            // Records the scene index once per entry into exhibition; the else branch below
            // re-arms SetPref when exhibition ends.
            if (this.SetPref) {
                UnityEngine.PlayerPrefs.SetInt("ExbhibitionModeScene", this.ThisScene);
                UnityEngine.PlayerPrefs.Save();
                UnityEngine.MonoBehaviour.print(UnityEngine.PlayerPrefs.GetInt("ExbhibitionModeScene"));
                this.SetPref = false;
            }
            this.Counter += this.NewDelta;
            this.SlowlyRotateCamera(this.CameraControl);
            // Each period flips between the two shots. Zooming in sets DestZDist to the negated
            // gap between camera distance and CleanerSize, so distance 20 and size 5 give -15;
            // zooming out returns to resetTarget with 0.
            if (this.Counter > this.ChangeCameraEvery) {
                this.Zoomed = !this.Zoomed;
                if (!this.Zoomed) {
                    this.ZoomTo.target = this.ZoomTo.resetTarget;
                    this.ZoomTo.ZoomNow = true;
                    this.ZoomTo.Reset = true;
                    this.ZoomTo.DestZDist = 0;
                } else {
                    this.ZoomTo.target = this.Cleaner.transform;
                    this.ZoomTo.ZoomNow = true;
                    this.ZoomTo.DestZDist = -(this.CameraControl.distance - this.CleanerSize);
                    this.ZoomTo.Reset = true;
                }
                this.Counter = 0;
            }
            // CycleComplete is latched into AnimationFinished, so the wait and the fade carry on
            // even if the cleaner's flag clears.
            if (this.RotateCleaner.CycleComplete) {
                this.AnimationFinished = true;
            }
            if (this.AnimationFinished) {
                this.LoopCounter += this.NewDelta;
                if (this.LoopCounter > this.TimeBetweenLoop) {
                    // FadeLerp climbs by FadeSpeed per second while alpha goes from 0 to 0.5. With
                    // FadeSpeed 1 the fade takes one second, then the next scene is requested. A
                    // GUITexture must be on this GameObject.
                    this.FadeLerp += this.FadeSpeed * this.NewDelta;
                    if (!(this.FadeLerp <= 1)) {
                        this.FadeLerp = 1;
                        this.LoadNextScene = true;
                    }
                    float fadeAlpha = UnityEngine.Mathf.Lerp(0, 0.5f, this.FadeLerp);
                    UnityEngine.Color fadeColor = this.GetComponent<UnityEngine.GUITexture>().color;
                    fadeColor.a = fadeAlpha;
                    this.GetComponent<UnityEngine.GUITexture>().color = fadeColor;
                }
            }
        } else if (UnityEngine.PlayerPrefs.GetInt("ExbhibitionModeScene") >= 0) {
            // Runs only while the stored value is non-negative, so leaving exhibition writes -1
            // once rather than every frame.
            UnityEngine.PlayerPrefs.SetInt("ExbhibitionModeScene", -1);
            UnityEngine.PlayerPrefs.Save();
            UnityEngine.MonoBehaviour.print(UnityEngine.PlayerPrefs.GetInt("ExbhibitionModeScene"));
            this.SetPref = true;
        }
    }
    
    /// <summary>
    /// Works on any object through late-bound access to its x and y properties, adding RotateSpeed
    /// per second to x. Above 30 on y the target speed turns negative, and below -20 it turns
    /// positive. SmoothDamp eases the actual speed over smoothTime, so each turn is gradual and y
    /// passes slightly beyond a limit before reversing.
    /// </summary>
    public virtual void SlowlyRotateCamera(object OperatingCam) {
        Boo.Lang.Runtime.RuntimeServices.SetProperty(OperatingCam, "x", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(OperatingCam, "x"), this.RotateSpeed * this.NewDelta));
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(OperatingCam, "y"), 30))) {
            this.newYRotateSpeed = -this.YRotateSpeed;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(OperatingCam, "y"), -20))) {
            this.newYRotateSpeed = this.YRotateSpeed;
        }
        this.ActualYRotateSpeed = UnityEngine.Mathf.SmoothDamp(this.ActualYRotateSpeed, this.newYRotateSpeed, ref this.smoothVelocity, this.smoothTime);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(OperatingCam, "y", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(OperatingCam, "y"), this.ActualYRotateSpeed * this.NewDelta));
    }
    
    /// <summary>
    /// Leaves -1 stored, the same value written when exhibition is off.
    /// </summary>
    public virtual void OnApplicationQuit() {
        UnityEngine.PlayerPrefs.SetInt("ExbhibitionModeScene", -1);
        UnityEngine.PlayerPrefs.Save();
    }
    
    public virtual void Main() {
    }
}
