using System.IO;
using DragonBones;
using Framework;
using ResUpdate;
using Start;
using UnityEngine;
using Xunit;

public class DragonBonesTests
{
    /// <summary>
    /// xunit constructs the class again for every test, so each test gets its own factory and
    /// nothing registered by one test is seen by another.
    /// </summary>
    private readonly YBUnityFactory _factory = new YBUnityFactory(null);
    private readonly UnityDragonBonesData _hero;

    public DragonBonesTests()
    {
        // Reset comes first so the bundle, game objects and managers left by an earlier test do
        // not leak into this one.
        TestWorld.Reset();
        var bundle = AssetBundle.LoadFromFile(Path.Combine(TestWorld.Root, "tests", "data", "dragonbones"));
        _hero = new UnityDragonBonesData();
        _hero.dataName = "hero";
        _hero.dragonBonesJSON = bundle.LoadAsset<TextAsset>("hero_ske.json");
        _hero.textureAtlas = new[] { new UnityDragonBonesData.TextureAtlas() };
        _hero.textureAtlas[0].textureAtlasJSON = bundle.LoadAsset<TextAsset>("hero_tex.json");
        _hero.textureAtlas[0].texture = bundle.LoadAsset<Texture2D>("hero_tex.png");
        // Unload(false) releases only the bundle, so the TextAssets and the texture that _hero now
        // refers to stay usable.
        bundle.Unload(false);
    }

    [Fact]
    public void LoadDataSyncThenBuildOnANewGameObject()
    {
        var data = _factory.LoadDataSync(_hero);
        // With null in place of a game object, the component is built on a new game object named
        // after the armature, which the name assertion checks.
        var component = _factory.BuildArmatureComponent("hero", "hero", "", "", null, false);

        Assert.Equal(new[] { "hero" }, data.armatureNames);
        Assert.Equal("hero", component.gameObject.name);
        var slot = component.armature.GetSlot("body");
        Assert.Same(component.transform, slot.display.transform.parent);
        Assert.Equal("hero/body", slot.displayData.name);
        // The slot's material must use the atlas texture object itself, not a copy, which is why
        // Assert.Same is used.
        Assert.Same(_hero.textureAtlas[0].texture, slot.material.mainTexture);
        // The test expects "walk" to be the last animation right after building, with no frames
        // run.
        Assert.Equal("walk", component.animation.lastAnimationName);
    }

    [Fact]
    public void LoadDataAsyncCallsBackOnALaterFrame()
    {
        // A Scheduler component must exist before the async load, since the callback is expected
        // only once a frame has run.
        new GameObject("Managers", typeof(Scheduler));
        DragonBonesData loaded = null;

        _factory.LoadDataAsync(_hero, data => loaded = data);

        Assert.Null(loaded);
        EngineLoop.RunFrame();
        Assert.Equal("hero", loaded.name);
    }

    [Fact]
    public void BuildsOnAGivenGameObjectAndUnderIt()
    {
        _factory.LoadDataSync(_hero);
        var given = new GameObject("Given");

        var component = _factory.BuildArmatureComponent("hero", "hero", "", "", given, false);
        // The last argument is true here, and the child is then expected to get a RectTransform
        // under the given game object.
        var child = _factory.BuildChildArmatureComponent("hero", "", "", "", given, true);

        Assert.Same(given, component.gameObject);
        Assert.Same(given.transform, child.transform.parent);
        Assert.IsType<RectTransform>(child.transform);
    }

    [Fact]
    public void ReplacesASlotDisplayByNameAndByTexture()
    {
        _factory.LoadDataSync(_hero);
        var armature = _factory.BuildArmatureComponent("hero", "hero", "", "", null, false).armature;
        var body = armature.GetSlot("body");
        var hand = armature.GetSlot("hand");
        var texture = new Texture2D(4, 4);

        // The by-name overload reports success as a bool. The texture overload at the next line is
        // checked only through the slot's display name and material afterwards.
        Assert.True(_factory.ReplaceSlotDisplay("hero", "hero", "body", "hero/body_alt", body, -1));
        _factory.ReplaceSlotDisplay("hero", "hero", "hand", "glove", hand, texture, null, false, -1);

        Assert.Equal("hero/body_alt", body.displayData.name);
        Assert.Equal("glove", hand.displayData.name);
        Assert.Same(texture, hand.material.mainTexture);
    }

    [Fact]
    public void ClearForgetsDataAtlasesAndCache()
    {
        _factory.LoadDataSync(_hero);
        // The data is also put in the cache so that Clear(true) can be checked to empty the cache
        // together with the data and atlases.
        _factory.AddCacheUnityDragonBonesData(_hero);

        _factory.Clear(true);

        Assert.Null(_factory.BuildArmatureComponent("hero", "hero", "", "", null, false));
        Assert.Null(_factory.GetTextureDisplay("hero/body", null));
        Assert.Null(_factory.GetCacheUnityDragonBonesData("hero"));
    }

    [Fact]
    public void UnknownNamesGiveNullOrFalse()
    {
        _factory.LoadDataSync(_hero);
        var slot = _factory.BuildArmatureComponent("hero", "hero", "", "", null, false).armature.GetSlot("body");

        Assert.Null(_factory.BuildArmatureComponent("nobody", "hero", "", "", null, false));
        Assert.Null(_factory.BuildChildArmatureComponent("hero", "nodata", "", "", null, false));
        // An unknown data name makes ReplaceSlotDisplay return false rather than throw.
        Assert.False(_factory.ReplaceSlotDisplay("nodata", "hero", "body", "hero/body_alt", slot, -1));
        Assert.Null(_factory.GetTextureDisplay("hero/nothing", null));
        Assert.Null(_factory.GetCacheUnityDragonBonesData("nodata"));
    }

    private static SplashLoadingView CreateLoadingView()
    {
        // The Managers object with UILayerManager and Scheduler is created before the prefab is
        // instantiated and wrapped in the view.
        new GameObject("Managers", typeof(UILayerManager), typeof(Scheduler));
        var bundle = AssetBundle.LoadFromFile(Path.Combine(TestWorld.App, "StreamingAssets", "Res", "open.ab"));
        var open = bundle.LoadAsset<GameObject>("Assets/GalmeVia/Res/Open/Open.prefab");
        return new SplashLoadingView(Object.Instantiate(open));
    }

    // Runs the command to its end and 70 frames on; gives the frame it completed on and how often.
    private static int RunWaitForSplashAnimEnd(SplashLoadingView view, out int completions)
    {
        Core.Config.IsInAudit = false;
        var command = new WaitForSplashAnimEndCommand();
        int completed = 0;
        command.completedEvent += c => completed++;
        command.Start(new StartContext { loadingView = view });
        // RunUntil gives true once the command has completed within 100 frames, and
        // Time.frameCount is then the completing frame; otherwise -1. The 70 further frames give a
        // second completion time to show up in the count.
        int frame = EngineLoop.RunUntil(() => completed > 0, 100) ? Time.frameCount : -1;
        EngineLoop.RunFrames(70);
        completions = completed;
        return frame;
    }

    [Fact]
    public void WaitForSplashAnimEndCompletesOnItsTimeout()
    {
        var view = CreateLoadingView();
        // With the clock removed the splash animation never advances, so only the timeout can
        // complete the command. Frame 60 is 2 s of Time at the fixed 1/30 s step, and the count of
        // 1 shows it does not fire again.
        view.armatureComponent.armature.clock = null;

        int completions;
        int frame = RunWaitForSplashAnimEnd(view, out completions);

        Assert.Equal(60, frame);
        Assert.Equal(1, completions);
    }
}
