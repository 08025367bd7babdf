using System.IO;
using System.Runtime.CompilerServices;
using Framework;
using UnityEngine;

/// <summary>
/// Puts the engine stand-in and the project's process-wide state back to a fresh start before a test,
/// and does the host's part where a test starts the program as the start program does.
/// </summary>
public static class TestWorld
{
    public static readonly string Root = Path.GetDirectoryName(SourceFolder());
    public static readonly string App = Path.Combine(Root, "app");

    public static void Reset()
    {
        EngineLoop.Reset();
        YResource.ClearAll();
        Singleton<ResManager>.instance.Dispose();
        Singleton<AppEventDispatcher>.instance.Dispose();
        Singleton<HttpManager>.instance.Dispose();
    }

    public static Starter CreateStarter()
    {
        return Program.CreateStarter(App);
    }

    /// <summary>
    /// Starts the program as the start program does, with its data in the given folder, and runs
    /// frames until Lua's main has the loading view.
    /// </summary>
    public static void StartProgram(string persistent)
    {
        Application.streamingAssetsPath = Path.Combine(App, "StreamingAssets");
        Application.persistentDataPath = persistent;
        Application.temporaryCachePath = Path.Combine(persistent, "cache");
        Directory.CreateDirectory(Application.temporaryCachePath);
        CreateStarter();
        Xunit.Assert.True(EngineLoop.RunUntil(MainStarted, 3000));
    }

    public static string MainLine()
    {
        return Debug.logged.Find(line => line.Contains("Lua main started"));
    }

    public static bool MainStarted()
    {
        return MainLine() != null;
    }

    /// <summary>
    /// Starts a command and runs frames until it completes; true when it completed exactly once.
    /// </summary>
    public static bool Run(Command command, object context)
    {
        var completed = 0;
        command.completedEvent += c => completed++;
        command.Start(context);
        return EngineLoop.RunUntil(() => completed > 0, 5000) && completed == 1;
    }

    private static string SourceFolder([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(path);
    }
}
