/*
 * Tests the Lua bindings through a LuaState bound by LuaBinder.Bind. Each test puts C# objects
 * into Lua globals, runs a script with DoString, then reads globals back in C# or asserts inside
 * Lua. The constructor points streaming assets at the installed app and persistent data at a fresh
 * temp folder, sets up FileConfig for version 1.0.0, then creates and binds the state; Dispose
 * closes the state and deletes that folder. Lua numbers come back to C# as double, hence the 1d,
 * 2d and (double) comparisons.
 */
using System;
using System.IO;
using Core;
using DragonBones;
using Framework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LuaTests : System.IDisposable
{
    private readonly string _persistentPath;
    private readonly LuaState _lua;

    public LuaTests()
    {
        TestWorld.Reset();
        Application.streamingAssetsPath = Path.Combine(TestWorld.App, "StreamingAssets");
        // A new Guid per test keeps files saved by one test out of every other test's folder.
        _persistentPath = Path.Combine(Path.GetTempPath(), "lua-tests-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = _persistentPath;
        FileConfig.SetupPathByVersion("1.0.0");
        _lua = new LuaState();
        // Binding must happen before any DoString, since the scripts reach Framework, Core,
        // DragonBones, System and UnityEngine types by these namespace tables.
        LuaBinder.Bind(_lua);
    }

    public void Dispose()
    {
        _lua.Dispose();
        FileUtil.DeleteDirectory(_persistentPath);
    }

    private string DataUrl(string name)
    {
        return "file://" + Path.Combine(TestWorld.Root, "tests", "data", "lua", name);
    }

    [Fact]
    public void ScriptsReachTheStartedManagersThroughInstance()
    {
        // The managers must be started for the scripts' instance lookups to find them.
        TestWorld.StartProgram(_persistentPath);
        var child = new GameObject("Child").transform;
        _lua["child"] = child;

        _lua.DoString(@"
            local mgr = Framework.UILayerManager.instance
            mgr:GetLayer(Framework.UILayerName.View):AddChild(child, false)
            width = mgr.width
            owner = {}
            function owner:OnEnd() ended = self end
            Framework.VideoManager.instance:PlayFullScreenVideoFile('Video/Logo.mp4', owner.OnEnd, owner)");

        Assert.Same(UILayerManager.instance.GetLayer(UILayerName.View).GetTransform(), child.parent);
        // The width arrives in Lua as a number and so reads back as a double.
        Assert.Equal((double)UILayerManager.instance.width, _lua["width"]);
        Assert.True(EngineLoop.RunUntil(() => _lua["ended"] != null, 300));
        _lua.DoString("assert(ended == owner)");
    }

    [Fact]
    public void CoreSystemAndDragonBonesBindingsWork()
    {
        // A fresh ResPathData is installed so that the mapping added from Lua is the only one it
        // holds.
        Singleton<ResManager>.instance.resPathData = new ResPathData();
        var added = new ResPathData();
        added.AddBundleName("Assets/Res/UI/Open.prefab", "ui.ab");
        _lua["added"] = added;

        _lua.DoString(@"
            Core.ResManagerUtil.AddResPathData(added)
            major = System.Version.New('1.2.3').Major
            factory = DragonBones.YBUnityFactory.factory");

        Assert.Equal("ui.ab", Singleton<ResManager>.instance.resPathData.GetBundleName("Assets/Res/UI/Open.prefab"));
        Assert.Equal(1d, _lua["major"]);
        Assert.Same(YBUnityFactory.factory, _lua["factory"]);
    }

    [Fact]
    public void UnityEngineBindingsWork()
    {
        var go = new GameObject("Body");
        var collider = go.AddComponent<CircleCollider2D>();
        var joint = go.AddComponent<Joint2D>();
        _lua["collider"] = collider;
        _lua["joint"] = joint;

        _lua.DoString(@"
            collider.radius = 2.5
            joint.breakForce = 7
            blend = UnityEngine.AnimationBlendMode.Blend");

        Assert.Equal(2.5f, collider.radius);
        Assert.Equal(7f, joint.breakForce);
        // Enum values read back from Lua as the C# enum, which is why they compare equal to
        // AnimationBlendMode.Blend.
        Assert.Equal(AnimationBlendMode.Blend, _lua["blend"]);
    }

    [Fact]
    public void PureColorFilterBindingSetsTheColor()
    {
        var go = new GameObject("Panel", typeof(RectTransform), typeof(Image));
        var filter = go.AddComponent<UIPureColorFilter>();
        _lua["filter"] = filter;

        // The Lua table with r, g, b and a fields becomes a Color, and the test expects it on the
        // UIPureColor component beside the filter.
        _lua.DoString("filter:SetPureColor({ r = 1, g = 0, b = 0, a = 1 })");

        Assert.Equal(new Color(1, 0, 0, 1), go.GetComponent<UIPureColor>().color);
    }

    [Fact]
    public void DragTriggerCallsTheLuaListenerWithSelfArgsAndEvent()
    {
        var go = new GameObject("Drag", typeof(RectTransform));
        var eventData = new PointerEventData(null);
        _lua["target"] = go.transform;

        _lua.DoString(@"
            owner = {}
            function owner:OnBegin(tag, e) calls = (calls or 0) + 1 got = { self = self, tag = tag, e = e } end
            trigger = Framework.DragTrigger.Get(target)
            trigger:AddBeginListener(owner.OnBegin, owner, 'tag')");
        var trigger = (DragTrigger)_lua["trigger"];
        trigger.OnBeginDrag(eventData);
        // Removal uses the same function and owner. The second OnBeginDrag must then not reach
        // Lua, so calls stays 1.
        _lua.DoString("trigger:RemoveBeginListener(owner.OnBegin, owner)");
        trigger.OnBeginDrag(eventData);

        _lua["sent"] = eventData;
        // got.e == sent checks that the very PointerEventData object passed to OnBeginDrag reached
        // Lua.
        _lua.DoString("assert(calls == 1 and got.self == owner and got.tag == 'tag' and got.e == sent)");
    }

    [Fact]
    public void AppEventResourceAndHttpCallLuaListeners()
    {
        _lua.DoString(@"
            owner = {}
            function owner:OnEscape() escaped = self end
            function owner:OnResource(res) loaded = res end
            function owner:OnResponse(response) answered = response end");
        var owner = (LuaTable)_lua["owner"];
        string url = DataUrl("hello.txt");

        Singleton<AppEventDispatcher>.instance.AddListener(AppEvent.Escape, GetMethod("OnEscape"), owner);
        Singleton<AppEventDispatcher>.instance.TriggerEscape();
        Singleton<ResManager>.instance.Load(url, ResStorageType.Remote, GetMethod("OnResource"), owner);
        Singleton<HttpManager>.instance.Request(new HttpRequest(url, HttpRequestType.GET), GetMethod("OnResponse"), owner);
        // Resource and HTTP loads finish on later frames, so up to 3000 frames are run. On failure
        // the message lists everything Debug logged.
        Assert.True(EngineLoop.RunUntil(() => _lua["loaded"] != null && _lua["answered"] != null, 3000), string.Join("\n", Debug.logged));

        _lua.DoString("assert(escaped == owner)");
        Assert.Equal("hello", ((YResource)_lua["loaded"]).GetText());
        Assert.Equal("hello", ((HttpResponse_Lua)_lua["answered"]).text);
    }

    /// <summary>
    /// Copies owner.&lt;name&gt; into the Lua global 'method' and returns it as a LuaFunction. Each
    /// call overwrites that global.
    /// </summary>
    private LuaFunction GetMethod(string name)
    {
        _lua.DoString("method = owner." + name);
        return (LuaFunction)_lua["method"];
    }

    [Fact]
    public void BindingErrorsAreCaughtByPcall()
    {
        _lua.DoString(@"
            okCount, errCount = pcall(function() return System.Version.New(1, 2, 3, 4, 5) end)
            okType, errType = pcall(function() Framework.DragTrigger.Get('not a transform') end)
            okThrow, errThrow = pcall(function() return System.Version.Parse('x.y') end)
            after = System.Version.New(2, 0).Major");

        Assert.False((bool)_lua["okCount"]);
        Assert.Contains("invalid arguments to ctor method: System.Version.New", (string)_lua["errCount"]);
        Assert.False((bool)_lua["okType"]);
        Assert.Contains("Transform expected, got string", (string)_lua["errType"]);
        Assert.False((bool)_lua["okThrow"]);
        Assert.Contains("format", (string)_lua["errThrow"]);
        Assert.Equal(2d, _lua["after"]);
    }
}
