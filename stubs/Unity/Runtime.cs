// Stand-in for Unity's Time, Input, Application, Screen, QualitySettings, PlayerPrefs, Debug and
// WWW/WWWForm: not the engine, only the members the project's scripts call. Input is set by the host
// for a frame; PlayerPrefs are kept in a file; WWW does a real HTTP POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, unscaledDeltaTime, unscaledTime, realtimeSinceStartup, fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount, captureFramerate;
        internal static void Advance(float dt)
        {
            if (captureFramerate > 0) dt = 1f / captureFramerate;
            unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime; frameCount++;
        }
    }

    public enum KeyCode { None, Space, Escape, Return, Mouse0, Mouse1, Mouse2 }

    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Host: presses (true) or releases (false) a key, button or mouse button ("mouse0").</summary>
        public static void Set(string key, bool pressed)
        {
            key = key.ToLowerInvariant();
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }
        /// <summary>Host: the value of an axis ("Mouse X", "Mouse ScrollWheel") for the next frame.</summary>
        public static void SetAxis(string axis, float value) => axes[axis] = value;
        internal static void EndFrame() { down.Clear(); up.Clear(); axes.Clear(); }
        static string K(KeyCode k) => k == KeyCode.Return ? "return" : k.ToString().ToLowerInvariant();
        /// <summary>
        /// An unknown key name simply gives false here, unlike Unity, which throws for a key name
        /// it does not know.
        /// </summary>
        public static bool GetKey(string k) => held.Contains(k.ToLowerInvariant());
        public static bool GetKeyDown(string k) => down.Contains(k.ToLowerInvariant());
        public static bool GetKeyUp(string k) => up.Contains(k.ToLowerInvariant());
        public static bool GetKey(KeyCode k) => GetKey(K(k));
        public static bool GetKeyDown(KeyCode k) => GetKeyDown(K(k));
        public static bool GetKeyUp(KeyCode k) => GetKeyUp(K(k));
        /// <summary>
        /// Buttons are read as plain key names here, with no Input Manager mapping, unlike Unity,
        /// where GetButton takes a virtual button defined in the Input Manager.
        /// </summary>
        public static bool GetButton(string b) => GetKey(b);
        public static bool GetButtonDown(string b) => GetKeyDown(b);
        public static bool GetButtonUp(string b) => GetKeyUp(b);
        public static bool GetMouseButton(int i) => GetKey("mouse" + i);
        public static bool GetMouseButtonDown(int i) => GetKeyDown("mouse" + i);
        public static bool GetMouseButtonUp(int i) => GetKeyUp("mouse" + i);
        /// <summary>
        /// An axis the host did not set gives 0 here, unlike Unity, which throws for an axis that
        /// is not set up; values are raw, with no smoothing, and EndFrame clears them after one
        /// frame.
        /// </summary>
        public static float GetAxis(string a) => axes.TryGetValue(a, out float v) ? v : 0;
        public static bool anyKeyDown => down.Count > 0;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName = "";
        public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        public static string persistentDataPath = Directory.GetCurrentDirectory();
        public static bool isPlaying = true;
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static AsyncOperation LoadLevelAsync(string name) => Async(name);
        public static AsyncOperation LoadLevelAsync(int index) => Async(index);
        static AsyncOperation Async(object level)
        {
            var op = new AsyncOperation { level = level };
            Engine.loading.Add(op);
            return op;
        }
        /// <summary>There is no browser here: the address is printed and kept.</summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("[OpenURL] " + url); }
        public static void Quit() => Engine.QuitApplication();
        /// <summary>There is no renderer: the file is a blank placeholder PNG, kept under dataPath.</summary>
        public static void CaptureScreenshot(string file)
        {
            Directory.CreateDirectory(dataPath);
            Texture2D.WriteBlankPng(Path.Combine(dataPath, file), Screen.width, Screen.height);
            Console.WriteLine("[CaptureScreenshot] " + Path.Combine(dataPath, file));
        }
        /// <summary>
        /// superSize is ignored here; Unity multiplies the capture's resolution by it.
        /// </summary>
        public static void CaptureScreenshot(string file, int superSize) => CaptureScreenshot(file);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1024, height = 768, refreshRate = 60 }, new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        /// <summary>
        /// The new size takes effect at once here, while Unity applies a resolution change only
        /// after the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class QualitySettings
    {
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = 3;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int i) => level = Mathf.Clamp(i, 0, names.Length - 1);
        public static void SetQualityLevel(int i, bool applyExpensiveChanges) => SetQualityLevel(i);
    }

    public static class PlayerPrefs
    {
        /// <summary>The file the keys are saved to; the host may point it elsewhere.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, string> keys;
        static Dictionary<string, string> Keys
        {
            get
            {
                if (keys != null) return keys;
                keys = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) keys[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return keys;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
        static string Unescape(string s) => s.Replace("\\e", "=").Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\\\", "\\");
        /// <summary>Forgets the loaded keys so that they are read from FilePath again.</summary>
        public static void Reload() => keys = null;
        public static IReadOnlyDictionary<string, string> All => Keys;
        public static string GetString(string k) => GetString(k, "");
        public static string GetString(string k, string d) => Keys.TryGetValue(k, out string v) ? v : d;
        public static int GetInt(string k) => GetInt(k, 0);
        /// <summary>
        /// Every value is kept as text, so GetInt also reads a number stored with SetString, unlike
        /// Unity, which keeps int, float and string entries apart and gives the default for a
        /// mismatched type.
        /// </summary>
        public static int GetInt(string k, int d) => Keys.TryGetValue(k, out string v) && int.TryParse(v, out int i) ? i : d;
        public static float GetFloat(string k, float d = 0) => Keys.TryGetValue(k, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : d;
        public static void SetString(string k, string v) => Keys[k] = v ?? "";
        public static void SetInt(string k, int v) => Keys[k] = v.ToString();
        public static void SetFloat(string k, float v) => Keys[k] = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public static bool HasKey(string k) => Keys.ContainsKey(k);
        public static void DeleteKey(string k) => Keys.Remove(k);
        public static void DeleteAll() => Keys.Clear();
        public static void Save() => File.WriteAllLines(FilePath, Keys.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
    }

    public static class Debug
    {
        public static readonly List<string> Lines = new List<string>();
        public static bool Echo = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        public static void Log(object m) { Lines.Add(m?.ToString()); if (Echo) Console.WriteLine("[log] " + m); }
        /// <summary>
        /// Warnings are recorded and echoed exactly like ordinary log lines here, with no separate
        /// level.
        /// </summary>
        public static void LogWarning(object m) => Log(m);
        public static void LogError(object m) { Lines.Add(m?.ToString()); Console.Error.WriteLine("[error] " + m); }
        public static void LogException(Exception e) => LogError(e);
        /// <summary>
        /// The debug drawing calls draw nothing here; in Unity these lines appear only in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        public void AddField(string name, string value, Encoding e) => AddField(name, value);
        public void AddField(string name, int value) => AddField(name, value.ToString());
    }

    /// <summary>A real HTTP request: a POST of the form's fields, or a GET without one.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string data => text;
        public bool isDone => task.IsCompleted;
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Run(form);
            open.Add(task);
        }
        static readonly List<Task> open = new List<Task>();
        /// <summary>The frame loop lets each request end before the coroutines step, so a reply is seen on the next frame.</summary>
        internal static void WaitAll() { Task.WhenAll(open.ToArray()).Wait(TimeSpan.FromSeconds(15)); open.Clear(); }
        async Task Run(WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                bytes = await r.Content.ReadAsByteArrayAsync();
                text = Encoding.UTF8.GetString(bytes);
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }
        /// <summary>Blocks until the request has ended (the host's frame loop does not wait).</summary>
        public void Wait() => task.Wait();
        public void Dispose() { }
    }
}
