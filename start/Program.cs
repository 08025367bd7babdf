// The start program: does Unity's part for the scene that holds Starter, on the engine stand-in.
// Usage: Start [persistent data folder]  (default: a fresh temporary folder; run it twice with the
// same folder to keep the installed version). Start the server stand-in first (stubs/Server).
using System;
using System.IO;
using Core;
using Framework;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var app = FindAppFolder();
        Application.streamingAssetsPath = Path.Combine(app, "StreamingAssets");
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "galmevia-" + Guid.NewGuid().ToString("N")));
        Application.temporaryCachePath = Application.persistentDataPath + "-cache";
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(Application.temporaryCachePath);
        Console.WriteLine("persistent data: " + Application.persistentDataPath);

        CreateStarter(app);
        var started = EngineLoop.RunUntil(() =>
        {
            ClickUpdateConfirm();
            return Debug.logged.Exists(line => line.Contains("Lua main started"));
        }, 3000);

        Console.WriteLine(Config.IsInstallNewApp ? "fresh install: app cache cleared" : "installed version kept");
        Console.WriteLine("app " + Config.AppVersion + ", res " + Config.ResVersion + ", frames " + Time.frameCount);
        Console.WriteLine(started ? "Lua main started with the loading view" : "Lua main was not reached");
        return started ? 0 : 1;
    }

    /// <summary>
    /// The scene's part: the main camera, and the Starter object with its splash and log-reporter
    /// prefabs set before it wakes.
    /// </summary>
    public static Starter CreateStarter(string app)
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographic = true;

        var scene = AssetBundle.LoadFromFile(app);
        var gameObject = new GameObject("Starter");
        gameObject.SetActive(false);
        var starter = gameObject.AddComponent<Starter>();
        starter.splash = scene.LoadAsset<GameObject>("Splash.prefab");
        starter.logReporter = scene.LoadAsset<GameObject>("LogReporter.prefab");
        scene.Unload(false);
        gameObject.SetActive(true);
        return starter;
    }

    private static void ClickUpdateConfirm()
    {
        var button = GameObject.Find("Btn_Confirm") ?? GameObject.Find("Button");
        var trigger = button == null ? null : button.GetComponent<ClickTrigger>();
        if (trigger != null)
        {
            Console.WriteLine("update offered: confirm clicked");
            trigger.OnPointerClick(null);
        }
    }

    private static string FindAppFolder()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "app", "StreamingAssets")))
                    return Path.Combine(dir.FullName, "app");
            }
        }

        throw new DirectoryNotFoundException("app/StreamingAssets not found above " + Directory.GetCurrentDirectory());
    }
}
