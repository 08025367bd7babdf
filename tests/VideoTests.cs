/*
 * Tests VideoManager on one GameObject that also carries a UILayerManager and a Scheduler; the
 * VideoPlayer components it uses are read back from that same object. Each test starts a play in
 * some mode, steps frames through EngineLoop, and checks the players' targets, whether they are
 * playing, and how many times completion listeners are called. The constructor resets shared state
 * before every test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Framework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class VideoTests
{
    private const string Clip = "Video/Logo.mp4";
    private readonly GameObject _starter;
    private readonly VideoManager _manager;

    public VideoTests()
    {
        TestWorld.Reset();
        // Points streaming assets at the app folder, where the relative Clip path is looked up.
        Application.streamingAssetsPath = Path.Combine(TestWorld.App, "StreamingAssets");
        _starter = new GameObject("Starter");
        _starter.AddComponent<UILayerManager>();
        _starter.AddComponent<Scheduler>();
        _manager = _starter.AddComponent<VideoManager>();
    }

    private VideoPlayer[] Players()
    {
        return _starter.GetComponents<VideoPlayer>();
    }

    [Fact]
    public void FullScreenFileEndsCallsListenerOnceAndFreesPlayer()
    {
        // A camera tagged MainCamera exists before the play, and the full-screen player targets
        // that camera.
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        int calls = 0;
        _manager.PlayFullScreenVideoFile(Clip, () => calls++);
        Assert.Same(camera.GetComponent<Camera>(), Players()[0].targetCamera);

        Assert.True(EngineLoop.RunUntil(() => calls > 0, 200));
        // Extra frames after completion show that the listener runs only once and the player
        // stops.
        EngineLoop.RunFrames(3);
        Assert.Equal(1, calls);
        Assert.False(Players()[0].isPlaying);

        int replays = 0;
        // This completion listener starts another play while it is running. The first play still
        // uses a single player, and the replay's listener fires only on a later completion, not
        // during the first one.
        _manager.PlayFullScreenVideoFile(Clip, () =>
        {
            calls++;
            _manager.PlayFullScreenVideoFile(Clip, () => replays++);
        });
        Assert.Single(Players());
        Assert.True(EngineLoop.RunUntil(() => calls > 1, 200));
        Assert.Equal(0, replays);
        Assert.True(EngineLoop.RunUntil(() => replays > 0, 200));
    }

    [Fact]
    public void OtherModesPlayWithTheirTargets()
    {
        var texture = new RenderTexture(64, 36, 0);
        var material = new Material(Shader.Find("UI/Default"));
        _manager.PlayTextureVideoFile(Clip, texture, () => { });
        _manager.PlayMaterialVideoFile(Clip, material, () => { });
        _manager.PlaySceneVideoFile(Clip, () => { });
        // Each mode gets its own player in call order: texture, material, then scene.
        EngineLoop.RunFrames(4);

        VideoPlayer[] players = Players();
        Assert.Same(texture, players[0].targetTexture);
        // The material's main texture is the second player's output, and the scene mode shows the
        // third player's output on an active RawImage in the SceneMovie layer.
        Assert.Same(players[1].texture, material.mainTexture);
        Transform layer = UILayerManager.instance.GetLayer(UILayerName.SceneMovie).GetTransform();
        var image = layer.GetChild(0).GetComponent<RawImage>();
        Assert.True(image.gameObject.activeSelf);
        Assert.Same(players[2].texture, image.texture);
    }

    [Fact]
    public void UrlPlaysFromLocalServer()
    {
        // Binding to port 0 makes the system pick a free port, which is released again and then
        // used for the HTTP server.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/intro.mp4";
        using (var server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Answers one request with a one-byte body and closes the response.
            server.GetContextAsync().ContinueWith(task =>
            {
                byte[] body = Encoding.ASCII.GetBytes("5");
                task.Result.Response.OutputStream.Write(body, 0, body.Length);
                task.Result.Response.Close();
            });
            int calls = 0;
            bool played = false;
            _manager.PlayFullScreenVideoUrl(url, () => calls++);
            // Up to 2000 frames with a 1 ms sleep each give the server, which answers on another
            // thread, time to respond. A play that is seen even once counts.
            for (int i = 0; i < 2000 && calls == 0; i++)
            {
                EngineLoop.RunFrame();
                played |= Players()[0].isPlaying;
                Thread.Sleep(1);
            }
            Assert.True(played);
            Assert.Equal(1, calls);
        }
    }

    [Fact]
    public void StopVideoWithListenerStopsWhenNoListenerIsLeft()
    {
        int calls = 0;
        Action listener = () => calls++;
        _manager.PlayFullScreenVideoFile(Clip, listener);
        EngineLoop.RunFrames(2);
        // A listener that was never registered does not stop the video.
        _manager.StopVideo(Clip, () => { });
        Assert.True(Players()[0].isPlaying);

        // Removing the only registered listener stops the player within two frames and does not
        // call that listener.
        _manager.StopVideo(Clip, listener);
        EngineLoop.RunFrames(2);
        Assert.False(Players()[0].isPlaying);
        Assert.Equal(0, calls);
    }

    [Fact]
    public void StopVideoWithoutListenerStopsAtOnce()
    {
        int calls = 0;
        _manager.PlayFullScreenVideoFile(Clip, () => calls++);
        EngineLoop.RunFrames(2);
        // Without a listener the stop takes effect at once, and no completion call follows.
        _manager.StopVideo(Clip);
        Assert.False(Players()[0].isPlaying);
        EngineLoop.RunFrames(2);
        Assert.Equal(0, calls);
    }

    [Fact]
    public void VolumeAndMuteReachPlayingPlayers()
    {
        _manager.PlayFullScreenVideoFile(Clip);
        _manager.PlaySceneVideoFile(Clip);
        _manager.SetVolume(0.25f);
        _manager.SetMute(true);
        foreach (VideoPlayer player in Players())
        {
            // Volume and mute are checked on audio track 0 of both the full-screen and the scene
            // player.
            Assert.Equal(0.25f, player.GetDirectAudioVolume(0));
            Assert.True(player.GetDirectAudioMute(0));
        }
    }

    [Fact]
    public void EleventhRequestCallsItsListenerAtOnce()
    {
        // Ten plays are accepted. The eleventh calls its listener at once and creates no player,
        // so the count stays at 10.
        for (int i = 0; i < 10; i++)
        {
            Assert.True(_manager.PlayFullScreenVideoFile(Clip));
        }
        int calls = 0;
        _manager.PlayFullScreenVideoFile(Clip, () => calls++);
        Assert.Equal(1, calls);
        Assert.Equal(10, Players().Length);
    }

    [Fact]
    public void MissingFileReportsThroughListener()
    {
        int calls = 0;
        _manager.PlayFullScreenVideoFile("Video/Missing.mp4", () => calls++);
        // A file that does not exist is reported through the listener within five frames, and only
        // once.
        Assert.True(EngineLoop.RunUntil(() => calls > 0, 5));
        EngineLoop.RunFrames(2);
        Assert.Equal(1, calls);
    }
}
