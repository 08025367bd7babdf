/*
 * Tests startup with no network: the constructor resets the world, points streaming assets at the
 * installed app and the persistent and cache folders at a fresh temp folder, marks the network
 * NotReachable, sets up FileConfig for version 1.0.0 and clears IsInstallNewApp. Tests either run
 * the full starter until main starts or run single commands through TestWorld.Run. The other tests
 * exercise ResManager loading, shared loads, cancellation and failure, the splash loading view,
 * app events and the log reporter. Dispose resets the engine loop and deletes the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core;
using Framework;
using ResUpdate;
using Start;
using UnityEngine;
using Xunit;

public class StartupTests : System.IDisposable
{
    private const string OpenPrefab = "Assets/GalmeVia/Res/Open/Open.prefab";
    private readonly string _persistent = Path.Combine(Path.GetTempPath(), "startup-" + Guid.NewGuid().ToString("N"));

    public StartupTests()
    {
        TestWorld.Reset();
        Application.streamingAssetsPath = Path.Combine(TestWorld.App, "StreamingAssets");
        Application.persistentDataPath = _persistent;
        Application.temporaryCachePath = Path.Combine(_persistent, "cache");
        Application.internetReachability = NetworkReachability.NotReachable;
        // The cache folder is created up front because the later tests check files and folders
        // inside it.
        Directory.CreateDirectory(Application.temporaryCachePath);
        FileConfig.SetupPathByVersion("1.0.0");
        // Cleared here so that true after startup can only have been set by the starter.
        Config.IsInstallNewApp = false;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(_persistent, true);
    }

    private static void LoadIndexes()
    {
        // InitResManagerCommand must run before any local asset load. Without it an asset path has
        // no bundle name, which fails the load.
        Assert.True(TestWorld.Run(new InitResManagerCommand(), null));
    }

    [Fact]
    public void StartupRunsEveryCommandToStartMain()
    {
        var starter = TestWorld.CreateStarter();

        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, 3000));
        Assert.Contains("Open(Clone)", TestWorld.MainLine());
        Assert.True(Config.IsInstallNewApp);
        Assert.Equal("official", Config.ChannelId);
        // The first clip played by the starter's AudioSource is expected to be m-count-0001.
        Assert.Equal("m-count-0001", starter.GetComponent<AudioSource>().playedClips[0].name);
        // Only calls on classes ending in NativeBridge are kept, and exactly these three methods
        // are expected in this order.
        Assert.Equal(new[] { "new", "initNotifyBridge", "setupAudio" }, AndroidJavaObject.calls.FindAll(c => c.className.EndsWith("NativeBridge")).ConvertAll(c => c.method));
    }

    [Fact]
    public void StarterFitsTheCameraAndPreferredResolutionToTheClampedAspect()
    {
        // 1800/720 = 2.5 is wider than allowed. The asserts give a preferred 1700 by 720, so
        // Config.MaxAspect is about 1700/720 = 2.361 and the width is cut while the height stays.
        Screen.width = 1800;
        Screen.height = 720;
        TestWorld.CreateStarter();

        Assert.Equal(3.6f, Camera.main.orthographicSize, 3);
        Assert.Equal(1700f, ScreenUtil.PreferWidth, 1);
        Assert.Equal(720f, ScreenUtil.PreferHeight, 1);
        Assert.Equal(Config.MaxAspect, ScreenUtil.PreferAspect, 3);
    }

    [Fact]
    public void InstalledVersionIsKeptAndADifferentOneClearsTheCache()
    {
        FileUtil.SaveFile(FileConfig.LocalPath + "/version.txt", "{\"version\":\"1.0.0\",\"listResVersion\":[{\"version\":\"1.0.0.2\",\"url\":\"a.bytes\",\"size\":1}]}");
        FileUtil.SaveFile(FileConfig.AppCache + "/image.png", "cached");
        Assert.True(TestWorld.Run(new InitLocalVersionCommand(), new StartContext()));
        Assert.False(Config.IsInstallNewApp);
        Assert.Equal("1.0.0.2", Config.ResVersion);
        Assert.True(File.Exists(FileConfig.AppCache + "/image.png"));

        // The local version is now 0.9.0, which differs from the app. This counts as a new
        // install: the resource version falls back to 1.0.0 and the whole AppCache folder is
        // removed.
        FileUtil.SaveFile(FileConfig.LocalPath + "/version.txt", "{\"version\":\"0.9.0\"}");
        // Loaded resources are cleared between the two runs of the command.
        YResource.ClearAll();
        Assert.True(TestWorld.Run(new InitLocalVersionCommand(), new StartContext()));
        Assert.True(Config.IsInstallNewApp);
        Assert.Equal("1.0.0", Config.ResVersion);
        Assert.False(Directory.Exists(FileConfig.AppCache));
    }

    [Fact]
    public void BuiltInAddonPackagesAreRemovedFromTheSharedFolder()
    {
        var packData = new AddonPackData();
        var stream = MsgPack.Serialization.MessagePackSerializer.Get<Dictionary<string, string>>()
            .PackSingleObject(new Dictionary<string, string> { { "story", "0.9.0" }, { "music", "1.0.0" } });
        packData.Decode(stream);
        FileUtil.SaveFile(FileConfig.LocalSharePath + "/Res/addon/addonPackageData.bytes", packData.Encode());
        FileUtil.SaveFile(FileConfig.LocalShareResPath + "/addon/story/story.ab", "bundle");
        FileUtil.SaveFile(FileConfig.LocalShareAddonProgramPath + "/addon/story/main.lua", "return 1");

        Assert.True(TestWorld.Run(new RemoveUnuseAddonPackageData(), null));

        Assert.False(Directory.Exists(FileConfig.LocalShareResPath + "/addon/story"));
        Assert.False(Directory.Exists(FileConfig.LocalShareAddonProgramPath + "/addon/story"));
        var saved = MsgPack.Serialization.MessagePackSerializer.Get<Dictionary<string, string>>()
            .UnpackSingleObject(File.ReadAllBytes(FileConfig.LocalSharePath + "/Res/addon/addonPackageData.bytes"));
        Assert.Equal(new[] { "music" }, saved.Keys);
    }

    [Fact]
    public void BundleLoadRetainsItsDependencySharesALoadAndCancels()
    {
        LoadIndexes();
        YResource open = null;
        ResManager.instance.Load(OpenPrefab, ResStorageType.Local, r => open = r);
        // The result of this wait is not checked. The next line needs open to be set within 10
        // frames.
        EngineLoop.RunUntil(() => open != null, 10);
        Assert.Equal("Open", open.GetAsset<GameObject>().name);
        // While Open is loaded, the common.ab bundle it depends on must stay in use.
        Assert.False(YResource.Find("common.ab").IsUnuse());

        var url = FileUtil.GetAppFileUrl("version.txt");
        var calls = 0;
        var loader = ResManager.instance.Load(url, ResStorageType.Remote, r => calls++);
        // A second Load of the same URL returns the same loader, and both callbacks run once: 1 +
        // 10 = 11.
        Assert.Same(loader, ResManager.instance.Load(url, ResStorageType.Remote, r => calls += 10));
        Assert.True(EngineLoop.RunUntil(() => calls == 11, 1000));

        var version = YResource.Find(url);
        // After Dispose, loading the same URL must create a new YResource, not return the disposed
        // one.
        version.Dispose();
        YResource again = null;
        ResManager.instance.Load(url, ResStorageType.Remote, r => again = r);
        Assert.True(EngineLoop.RunUntil(() => again != null, 1000));
        Assert.NotSame(version, again);

        var channelUrl = FileUtil.GetAppFileUrl("channel.txt");
        Action<YResource> callback = r => calls++;
        ResManager.instance.Load(channelUrl, ResStorageType.Remote, callback);
        // Cancelling with the same callback before any frame runs means it never fires. After 20
        // frames calls is still 11 and no loader is left for that resource.
        ResManager.instance.Cancel(channelUrl, callback);
        EngineLoop.RunFrames(20);
        Assert.Equal(11, calls);
        Assert.Null(ResLoader.Find(YResource.Find(channelUrl)));
        YResource.ClearAll();
    }

    [Fact]
    public void LoadingViewBarEasesToTheTargetAndTheSplashWaitEndsOnce()
    {
        new GameObject("Managers", typeof(UILayerManager), typeof(Scheduler));
        LoadIndexes();
        YResource open = null;
        ResManager.instance.Load(OpenPrefab, ResStorageType.Local, r => open = r);
        var view = new SplashLoadingView(UnityEngine.Object.Instantiate(open.GetAsset<GameObject>()));
        var context = new StartContext { loadingView = view };
        // SetProgress(1, 2) sets a target of 0.5 that the bar eases toward. CloseSplashCommand is
        // expected not to complete within 20 frames but within the next 20, by which time the
        // percent is 0.5.
        view.SetProgress(1, 2);

        var completed = false;
        var close = new CloseSplashCommand();
        close.completedEvent += c => completed = true;
        close.Start(context);
        EngineLoop.RunFrames(20);
        Assert.False(completed);
        Assert.True(EngineLoop.RunUntil(() => completed, 20));
        Assert.Equal(0.5f, view.GetPercent(), 3);

        // The splash armature loops; its end completes the wait once only.
        Config.IsInAudit = false;
        var waits = 0;
        var wait = new WaitForSplashAnimEndCommand();
        wait.completedEvent += c => waits++;
        wait.Start(context);
        EngineLoop.RunFrames(150);
        Assert.Equal(1, waits);
        // Expected percent after the wait is 2/3, about 0.667.
        Assert.Equal(2f / 3, view.GetPercent(), 3);
    }

    [Fact]
    public void EscapePauseAndResumeReachAppEventListeners()
    {
        TestWorld.CreateStarter();
        var events = new List<AppEvent>();
        foreach (var appEvent in new[] { AppEvent.Escape, AppEvent.Pause, AppEvent.Resume })
        {
            Singleton<AppEventDispatcher>.instance.AddListener(appEvent, () => events.Add(appEvent));
        }

        // The key press is read during the next frame, while the pause and resume events are sent
        // directly, so the three events arrive in this order.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.RunFrame();
        EngineLoop.SendApplicationPause(true);
        EngineLoop.SendApplicationPause(false);

        Assert.Equal(new[] { AppEvent.Escape, AppEvent.Pause, AppEvent.Resume }, events);
    }

    [Fact]
    public void LogReporterToggleOpensItAndStoresTheFlag()
    {
        var starter = TestWorld.CreateStarter();
        Assert.Null(GameObject.Find("LogReporter(Clone)"));

        starter.ToggleLogReporterOpenState();
        // Opening stores 1 under Open_Log_Reporter and instantiates the LogReporter prefab; the
        // second toggle stores 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Open_Log_Reporter", 0));
        Assert.NotNull(GameObject.Find("LogReporter(Clone)"));

        starter.ToggleLogReporterOpenState();
        Assert.Equal(0, PlayerPrefs.GetInt("Open_Log_Reporter", 0));
    }

    [Fact]
    public void FailedLoadReportsItsErrorAndLoadsAgainLater()
    {
        var url = FileUtil.GetAppFileUrl("missing.txt");
        YResource failed = null;
        ResManager.instance.Load(url, ResStorageType.Remote, r => failed = r);
        // A missing file still calls back, with a non-empty error.
        Assert.True(EngineLoop.RunUntil(() => failed != null, 1000));
        Assert.False(string.IsNullOrEmpty(failed.error));

        // A later Load of the failed URL still returns a loader.
        Assert.NotNull(ResManager.instance.Load(url, ResStorageType.Remote, r => { }));
    }

    [Fact]
    public void AssetWithoutBundleNameFailsTheLoad()
    {
        LoadIndexes();
        YResource resource = null;
        ResManager.instance.Load("Assets/GalmeVia/Res/Missing.prefab", ResStorageType.Local, r => resource = r);
        // No frames run before this check, so the failed local load must call back during the Load
        // call itself.
        Assert.NotNull(resource);
        Assert.StartsWith("can not find bundle name", resource.error);
    }
}
