// Runs the example host's scenes and commands in-process, with the stand-in server on a free port.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    static readonly int port = FreePort();
    public static string Server { get; } = "http://localhost:" + port;

    static Host()
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        var entry = System.Reflection.Assembly.Load("Server").EntryPoint;
        new Thread(() => entry.Invoke(null, new object[] { new[] { port.ToString(), "9.5" } })) { IsBackground = true }.Start();
        Thread.Sleep(500);
        Engine.SceneBuilder = Scenes.Build;
        Engine.Levels = Scenes.Names;
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    /// <summary>Fresh prefs, the given scene loaded, then each command run as the user types it.</summary>
    public static void Start(string scene, string server = null)
    {
        Scenes.Server = server ?? Server;
        PlayerPrefs.DeleteAll();
        Engine.Quit = false;
        Time.timeScale = 1;
        Engine.LoadLevel(scene);
        Engine.Frame();
    }
    /// <summary>The simulator opened from the home screen, exhibition mode off, then the commands.</summary>
    public static void StartSimulator(params string[] commands)
    {
        Start("ProductSelection");
        PlayerPrefs.SetInt("ExbhibitionModeScene", -1);
        Run(commands.Prepend("load SimulatorMasterScene").ToArray());
    }
    public static void Run(params string[] commands) { foreach (string c in commands) Program.Run(c); }
    public static string Screen => string.Join(" / ", GUI.Drawn);
    public static T Find<T>() where T : Component => Engine.AllObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
}
