/*
 * Runs startup commands and HTTP requests against a local GameServer that serves a data folder
 * from stubs/Server on a free loopback port. The constructor resets the world, points the
 * Application paths at a fresh temp folder and writes the app's config.txt into
 * FileConfig.LocalPath with its server address changed to this test's port. Tests call Serve
 * before starting the starter or a command, then step EngineLoop until main starts, clicking
 * dialog buttons on the way. Dispose stops the server, restores GAME_HOSTS, resets the loop and
 * deletes the folder, which also holds any copied server data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Core;
using Framework;
using GalmeVia.Scripts.Start;
using ResUpdate;
using Server;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetworkTests : System.IDisposable
{
    private const int Frames = 5000;
    private static readonly string ServerData = Path.Combine(TestWorld.Root, "stubs", "Server");
    private readonly string _persistent = Path.Combine(Path.GetTempPath(), "network-" + Guid.NewGuid().ToString("N"));
    private readonly int _port = FreePort();
    /// <summary>
    /// The environment is process-wide, so the value found at construction is put back in Dispose.
    /// </summary>
    private readonly string _hosts = Environment.GetEnvironmentVariable("GAME_HOSTS");
    private GameServer _server;

    public NetworkTests()
    {
        TestWorld.Reset();
        SetPaths();
        // The installed config.txt takes the app's place and points the program at this test's port.
        var config = File.ReadAllText(Path.Combine(TestWorld.App, "StreamingAssets", "config.txt"));
        FileUtil.SaveFile(FileConfig.LocalPath + "/config.txt", config.Replace("127.0.0.1:18080", "127.0.0.1:" + _port));
    }

    public void Dispose()
    {
        _server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_HOSTS", _hosts);
        EngineLoop.Reset();
        Directory.Delete(_persistent, true);
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick an unused port. The listener is stopped at once, so the port is
        // only known free at that moment.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void SetPaths()
    {
        Application.streamingAssetsPath = Path.Combine(TestWorld.App, "StreamingAssets");
        Application.persistentDataPath = _persistent;
        Application.temporaryCachePath = Path.Combine(_persistent, "cache");
        FileConfig.SetupPathByVersion("1.0.0");
    }

    private void Serve(string data)
    {
        _server = new GameServer(Path.Combine(ServerData, data), _port);
    }

    private void PointAuditHostAtTheServer()
    {
        // Sets GAME_HOSTS in the form host=address:port so that res.example points at this test's
        // server.
        Environment.SetEnvironmentVariable("GAME_HOSTS", "res.example=127.0.0.1:" + _port);
    }

    private string CopyServerData()
    {
        var data = Path.Combine(_persistent, "server");
        Directory.CreateDirectory(data);
        // Only settings.json and version.txt are copied, so any other file the full data folder
        // serves gets no answer from a server started on this copy.
        File.Copy(Path.Combine(ServerData, "data", "settings.json"), Path.Combine(data, "settings.json"));
        File.Copy(Path.Combine(ServerData, "data", "version.txt"), Path.Combine(data, "version.txt"));
        return data;
    }

    private string Url(string path)
    {
        return "http://127.0.0.1:" + _port + path;
    }

    private static GameObject WaitForButton(string name)
    {
        Assert.True(EngineLoop.RunUntil(() => GameObject.Find(name) != null, Frames));
        return GameObject.Find(name);
    }

    private static void Click(GameObject button)
    {
        button.GetComponent<ClickTrigger>().OnPointerClick(null);
    }

    private static StartContext AppVersionContext()
    {
        var version = new Framework.Version();
        // The same installed version object is used as both the app and the local version.
        version.Decode(File.ReadAllText(Path.Combine(TestWorld.App, "StreamingAssets", "version.txt")));
        return new StartContext { appVersion = version, localVersion = version };
    }

    private static HttpResponse Request(HttpRequest request)
    {
        HttpResponse response = null;
        // The callback sets response on a later frame; RunUntil fails the test if none comes
        // within Frames.
        HttpManager.instance.Request(request, r => response = r);
        Assert.True(EngineLoop.RunUntil(() => response != null, Frames));
        return response;
    }

    [Fact]
    public void ServerSettingsReplaceTheLocalOnes()
    {
        Serve("data");
        Config.UrlConfig = Url("/config");
        // Set to false first so that true afterwards can only come from the server's settings.
        Config.IsFamilyAppsOn = false;

        Assert.True(TestWorld.Run(new InitConfigFromServer(), null));
        Assert.Equal(Url("/version.txt"), Config.GetUrl("appVersionFile"));
        Assert.Equal(Url("/res/"), Config.GetHttpServer("res"));
        Assert.True(Config.IsFamilyAppsOn);
    }

    [Fact]
    public void VersionCheckTakesTheServersLatestVersion()
    {
        Serve("data");
        Config.Urls = new Dictionary<string, object> { { "appVersionFile", Url("/version.txt") } };
        var context = AppVersionContext();

        Assert.True(TestWorld.Run(new CheckVersionCommand(), context));
        // The served version file lists two resource versions.
        Assert.Equal(2, context.latestVersion.listResVersion.Count);
        Assert.Equal(Url("/app/download.html"), Config.GetAppUrl());
    }

    [Fact]
    public void AuditPathHandsTheSplashToStartMain()
    {
        Serve("data");
        PointAuditHostAtTheServer();
        TestWorld.CreateStarter();

        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        Assert.True(Config.IsInAudit);
        // In audit the main line is expected to name the Splash clone, and the Open clone must not
        // exist.
        Assert.Contains("Splash(Clone)", TestWorld.MainLine());
        Assert.Null(GameObject.Find("Open(Clone)"));
    }

    [Fact]
    public void StartupWithTheServerStoppedReachesMainWithTheAppVersion()
    {
        // Nothing is served here, so every request to the port fails and startup falls back to the
        // app's own version 1.0.0.
        TestWorld.CreateStarter();

        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        Assert.Equal("1.0.0", Config.LatestVersion);
        Assert.Equal("1.0.0", Config.ResVersion);
    }

    [Fact]
    public void AcceptedUpdateIsDownloadedUnzippedAndRecorded()
    {
        Serve("data");
        TestWorld.CreateStarter();
        var confirm = WaitForButton("Btn_Confirm");
        // The confirm dialog's text is expected to show the update size, 557B.
        Assert.Contains("557B", confirm.transform.parent.Find("Text").GetComponent<Text>().text);

        Click(confirm);
        var bar = GameObject.Find("Img_Progress").GetComponent<Image>();
        var fill = 0f;
        // fill keeps the largest fillAmount seen, so the bar's value is still checked even if it
        // changes or resets before main starts. It must reach 1.
        Assert.True(EngineLoop.RunUntil(() => (fill = Math.Max(fill, bar.fillAmount)) > 0 && TestWorld.MainStarted(), Frames));
        Assert.Equal(1f, fill);
        Assert.Equal("1.0.2", Config.ResVersion);
        Assert.Contains("1.0.2", File.ReadAllText(FileConfig.LocalPath + "/version.txt"));
        Assert.True(File.Exists(FileConfig.LocalPath + "/Res/common.ab/Assets/GalmeVia/Res/Common/Textures/Common.png"));

        // The second start finds nothing to update and runs the installed script.
        TestWorld.Reset();
        // The same _persistent folder is reused, so the installed update and config.txt from the
        // first start are still there.
        SetPaths();
        TestWorld.CreateStarter();
        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        // The script installed by the update reports res 1.0.1 while Config.ResVersion is 1.0.2.
        Assert.Contains("(res 1.0.1)", TestWorld.MainLine());
        Assert.Equal("1.0.2", Config.ResVersion);
    }

    [Fact]
    public void CancelledUpdateGoesOnWithTheInstalledResources()
    {
        Serve("data");
        TestWorld.CreateStarter();
        Click(WaitForButton("Btn_Cancel"));

        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        Assert.Equal("1.0.0", Config.ResVersion);
        Assert.False(File.Exists(FileConfig.LocalPath + "/version.txt"));
    }

    [Fact]
    public void ForcedUpdateOffersOnlyTheConfirmView()
    {
        Serve("data-forced");
        TestWorld.CreateStarter();
        // The forced data set shows a Dialog whose Button child confirms, and no cancel button is
        // expected.
        var confirm = WaitForButton("Dialog").transform.Find("Button").gameObject;
        Assert.Null(GameObject.Find("Btn_Cancel"));

        Click(confirm);
        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        Assert.Equal("1.0.1", Config.ResVersion);
        Assert.True(File.Exists(FileConfig.LocalPath + "/Lua/main.lua"));
    }

    [Fact]
    public void JsonRequestAnswersTheCSharpCallback()
    {
        Serve("data");
        var request = new HttpRequest_JsonData(Url("/config"));
        request.AddParameter("env", "prod");

        // The response to a JSON request is expected to be an HttpResponse_Lua.
        var response = (HttpResponse_Lua)Request(request);
        Assert.Null(response.error);
        Assert.Contains(Url("/version.txt"), response.text);
    }

    [Fact]
    public void DownloadErrorEndsTheUpdateAndStartupGoesOn()
    {
        // No audit status file is served, so the normal path runs.
        Serve(CopyServerData());
        PointAuditHostAtTheServer();
        TestWorld.CreateStarter();
        Click(WaitForButton("Btn_Confirm"));

        Assert.True(EngineLoop.RunUntil(TestWorld.MainStarted, Frames));
        Assert.Equal("1.0.0", Config.ResVersion);
        Assert.False(File.Exists(FileConfig.LocalPath + "/version.txt"));
    }

    [Fact]
    public void RequestTimeoutSetsTheError()
    {
        // Connections are accepted but never answered.
        var silent = new TcpListener(IPAddress.Loopback, _port);
        silent.Start();
        var request = new HttpRequest_JsonData(Url("/config"));
        // With a one-second limit the request must end with the "Request timeout" error within
        // Frames.
        request.TimeOutSecond = 1;

        var response = Request(request);
        silent.Stop();
        Assert.Equal("Request timeout", response.error);
    }
}
