/*
 * Checks the framework's UI components by building small RectTransform trees, calling their
 * pointer and drag handlers directly and stepping frames through EngineLoop, then asserting
 * positions, colors, materials and listener calls. The constructor resets process-wide state and
 * clears both material caches before every test. A few tests start the whole program with their
 * own data folder, and Dispose deletes that folder afterwards. The private helpers build nodes and
 * pointer data, compare vectors with a tolerance and read private fields by reflection, so tests
 * can check internal results such as the rich-text output.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Framework;
using GalmeVia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTests : System.IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder name and tests
    /// that start the program never share persistent data.
    /// </summary>
    private readonly string _persistent = Path.Combine(Path.GetTempPath(), "ui-" + Guid.NewGuid().ToString("N"));

    public UiTests()
    {
        TestWorld.Reset();
        // The material caches are cleared here as well as the shared state, so materials cached by
        // an earlier test do not carry into the Same assertions on UIMaterialCache members.
        UIMaterialCache.Clear();
        GrayMaterials.Clear();
    }

    public void Dispose()
    {
        // Runs after each test. Tests that call StartProgram write under this folder.
        FileUtil.DeleteDirectory(_persistent);
    }

    /// <summary>
    /// Builds a GameObject that carries a RectTransform. Passing false to SetParent keeps the local
    /// layout values instead of preserving the world position. A null parent makes the node a scene
    /// root, and the default size is 100 by 100.
    /// </summary>
    private static RectTransform Node(string name, Transform parent, float width = 100f, float height = 100f)
    {
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.SetParent(parent, false);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// Only the y value goes into delta, and it is also the y of the position. For example,
    /// Pointer(0, -30) gives position (0, -30) and delta (0, -30). Set dragging to true so that a
    /// pointer-up ends a drag rather than a tap.
    /// </summary>
    private static PointerEventData Pointer(float x, float y = 0f, bool dragging = false)
    {
        return new PointerEventData(null) { position = new Vector2(x, y), delta = new Vector2(0f, y), dragging = dragging };
    }

    /// <summary>
    /// Allows a vector error below 0.01 for layout results that come from float arithmetic. The
    /// message prints both vectors when the check fails.
    /// </summary>
    private static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// Looks for a private instance field on the object's runtime type. If the name is wrong,
    /// GetField returns null and the GetValue call throws.
    /// </summary>
    private static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// SetPreferResolution is followed by one frame, as the layer test does after each call, so
    /// layer sizes are settled before a test reads them.
    /// </summary>
    private static UILayerManager CreateLayerManager()
    {
        var manager = new GameObject("UI").AddComponent<UILayerManager>();
        manager.SetPreferResolution(4f / 3f, 2.5f);
        EngineLoop.RunFrame();
        return manager;
    }

    [Fact]
    public void SliderDragMovesPagesReleaseSnapsAndTabClickSelects()
    {
        CreateLayerManager();
        var root = Node("Slider", null, 720f, 400f);
        var pages = Node("Pages", root, 720f, 400f);
        var progress = Node("Progress", root);
        // Two Tab_ nodes, each with Select and UnSelect children. The test adds no Tab components
        // itself, so the Tab components found later come from the slider setup.
        for (int i = 1; i <= 2; i++)
        {
            var tab = Node("Tab_" + i, progress, 20f, 20f);
            tab.anchoredPosition = new Vector2(i * 40f, 0f);
            Node("Select", tab);
            Node("UnSelect", tab);
        }
        var slider = root.gameObject.AddComponent<HorizonalSliderComponent>();
        var units = new PageUnit[3];
        for (int i = 0; i < 3; i++)
        {
            units[i] = Node("Page" + i, null, 720f, 400f).gameObject.AddComponent<PageUnit>();
            slider.AddPage(units[i]);
        }

        var drag = root.GetComponent<DragTrigger>();
        // Dragging from x 1000 to 900 moves the pages by exactly the pointer distance, to -100.
        drag.OnPointerDown(Pointer(1000f));
        drag.OnDrag(Pointer(900f));
        Assert.Equal(-100f, pages.anchoredPosition.x, 3);
        // Releasing after a 100 px drag still turns to page 1 once frames run, which puts the
        // pages at -720, one page width of 720.
        drag.OnPointerUp(Pointer(900f, 0f, true));
        EngineLoop.RunFrames(10);
        Assert.Equal(-720f, pages.anchoredPosition.x, 3);
        Assert.Equal(1, slider.SelectIndex);
        Assert.True(units[1].IsFocusing);

        var tabs = progress.GetComponentsInChildren<Tab>();
        // Clicking the first tab returns to page 0, moves focus from unit 1 to unit 0 and shows
        // only that tab's Select child.
        tabs[0].GetComponent<ClickTrigger>().OnPointerClick(Pointer(0f));
        EngineLoop.RunFrames(10);
        Assert.Equal(0f, pages.anchoredPosition.x, 3);
        Assert.True(units[0].IsFocusing && !units[1].IsFocusing);
        Assert.True(tabs[0].transform.Find("Select").gameObject.activeSelf);
        Assert.False(tabs[1].transform.Find("Select").gameObject.activeSelf);

        // A 400 px drag from page 0 still lands on index 1, one page over.
        drag.OnPointerDown(Pointer(1000f));
        drag.OnDrag(Pointer(600f));
        drag.OnPointerUp(Pointer(600f, 0f, true));
        EngineLoop.RunFrames(10);
        Assert.Equal(1, slider.SelectIndex);
        Assert.Equal(-720f, pages.anchoredPosition.x, 3);

        // Down at 1000 and up at 1001 with no OnDrag call and dragging false leaves the selection
        // unchanged.
        drag.OnPointerDown(Pointer(1000f));
        drag.OnPointerUp(Pointer(1001f));
        EngineLoop.RunFrames(10);
        Assert.Equal(1, slider.SelectIndex);
    }

    [Fact]
    public void ButtonPressReleaseAndClickPlayTheAnimationThenCallTheListener()
    {
        var button = Node("Button", null);
        var trigger = ButtonTrigger.Get(button);
        float maxScale = 0f;
        float scaleAtClick = 0f;
        int clicks = 0;
        // The listener records the button scale at the moment it runs, so the test can tell
        // whether the press animation had finished by then.
        trigger.AddClickListener(args =>
        {
            clicks++;
            scaleAtClick = button.localScale.x;
        });

        var data = Pointer(0f);
        trigger.OnPointerDown(data);
        trigger.OnPointerUp(data);
        trigger.OnPointerClick(data);
        // Press, release and click are all sent before any frame runs, and the listener has not
        // fired yet. Frames run until it fires, for at most 20, and the loop keeps the largest
        // scale seen.
        for (int i = 0; i < 20 && clicks == 0; i++)
        {
            EngineLoop.RunFrame();
            maxScale = Math.Max(maxScale, button.localScale.x);
        }

        Assert.Equal(1, clicks);
        // The scale peaked at 1.1 and was back at 1 when the listener ran, so the click is
        // reported only after the animation ends.
        Assert.Equal(1.1f, maxScale, 3);
        Assert.Equal(1f, scaleAtClick, 3);
    }

    /// <summary>
    /// Each unit gets a child named Preset that holds a Text, plus an empty desc.
    /// </summary>
    private static DateTimeUnit CreateUnit(Transform parent, ItemType type)
    {
        var rect = Node(type.ToString(), parent, 100f, 100f);
        Node("Preset", rect, 100f, 40f).gameObject.AddComponent<Text>();
        var unit = rect.gameObject.AddComponent<DateTimeUnit>();
        unit.itemType = type;
        unit.desc = "";
        return unit;
    }

    private static DateTimePicker CreatePicker()
    {
        var root = Node("Picker", null, 300f, 100f);
        // AddComponent on an inactive object delays the components' Awake and OnEnable until
        // activation, so the picker sees its units and curves already assigned when it starts. The
        // scale curve stays flat at 1, and the color curve rises from 0 to 1.
        root.gameObject.SetActive(false);
        var picker = root.gameObject.AddComponent<DateTimePicker>();
        picker.unitYear = CreateUnit(root, ItemType.Year);
        picker.unitMonth = CreateUnit(root, ItemType.Month);
        picker.unitDay = CreateUnit(root, ItemType.Day);
        picker.scaleCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
        picker.colorCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        root.gameObject.SetActive(true);
        return picker;
    }

    /// <summary>
    /// A single drag step of deltaY between begin and end, then 10 frames so the unit settles. In
    /// the tests, -30 moves the month back and +30 moves the year forward.
    /// </summary>
    private static void Drag(DateTimeUnit unit, float deltaY)
    {
        unit.OnBeginDrag(Pointer(0f));
        unit.OnDrag(Pointer(0f, deltaY));
        unit.OnEndDrag(Pointer(0f));
        EngineLoop.RunFrames(10);
    }

    [Fact]
    public void DatePickerLimitsDaysToTheMonthAndFollowsMonthAndYear()
    {
        var picker = CreatePicker();
        // Worked case: 31 March 2024. Moving to February of the leap year 2024 clamps the day to
        // 29 on both the picker and the day unit. Moving on to 2025 clamps it to 28. SetDate(2023,
        // 2, 31) is clamped to 28 as well.
        picker.SetDate(2024, 3, 31);
        EngineLoop.RunFrames(10);
        Assert.Equal(31, picker.day);

        Drag(picker.unitMonth, -30f);
        Assert.Equal(2, picker.month);
        Assert.Equal(29, picker.day);
        Assert.Equal(29, picker.unitDay.currentValue);

        Drag(picker.unitYear, 30f);
        Assert.Equal(2025, picker.year);
        Assert.Equal(28, picker.day);

        picker.SetDate(2023, 2, 31);
        EngineLoop.RunFrames(10);
        Assert.Equal(28, picker.day);
    }

    [Fact]
    public void DateUnitBelowItsMinimumSettlesOnTheMinimum()
    {
        var picker = CreatePicker();
        picker.SetDate(2010, 1, 1);
        picker.unitYear.SetLimitRange(2000, 2100);
        // A value of 1999 is below the range 2000 to 2100, and after the frames the picker's year
        // settles on the minimum, 2000.
        picker.unitYear.ResetCurrentValue(1999);
        EngineLoop.RunFrames(10);
        Assert.Equal(2000, picker.year);

        picker.unitYear.SetLimitRange(2050, 2100);
        picker.unitYear.ResetCurrentValue(2000);
        EngineLoop.RunFrames(10);
        Assert.Equal(2003, picker.year);
    }

    [Fact]
    public void GrayFilterGreysEveryGraphicAndRestoresThem()
    {
        TestWorld.StartProgram(_persistent);
        var root = Node("Root", null);
        var image = root.gameObject.AddComponent<Image>();
        var text = Node("Label", root).gameObject.AddComponent<Text>();
        // This icon is given its own premultiplied material, unlike the other two graphics, which
        // keep the default material.
        var custom = Node("Icon", text.transform).gameObject.AddComponent<Image>();
        custom.material = UIMaterialCache.premultipliedMaterial;

        var filter = root.gameObject.AddComponent<UIGrayFilter>();
        // After one frame, graphics on the default material are switched to the shared gray
        // material. The icon keeps its own material, and its rendering material has the
        // UNITY_UI_GRAY keyword enabled.
        EngineLoop.RunFrame();
        Assert.Same(UIMaterialCache.grayMaterial, image.material);
        Assert.Same(UIMaterialCache.grayMaterial, text.material);
        Assert.True(custom.materialForRendering.IsKeywordEnabled("UNITY_UI_GRAY"));

        // Disabling restores the materials at once, with no frame in between.
        filter.enabled = false;
        Assert.Same(Graphic.defaultGraphicMaterial, image.material);
        Assert.Same(Graphic.defaultGraphicMaterial, text.material);
        Assert.Same(UIMaterialCache.premultipliedMaterial, custom.materialForRendering);
        // The ETC1 gray material and the OPAQUE material use different shaders.
        Assert.NotSame(UIMaterialCache.etc1GrayMaterial.shader,
            UIMaterialCache.GetMaterial(UIMaterialCache.UIMaterialType.OPAQUE).shader);
    }

    [Fact]
    public void PureColorFilterTintsTheTreeAndRestoresIt()
    {
        TestWorld.StartProgram(_persistent);
        var root = Node("Root", null);
        var image = root.gameObject.AddComponent<Image>();
        image.color = new Color(0.2f, 0.4f, 0.6f, 1f);
        var text = Node("Label", root).gameObject.AddComponent<Text>();

        var filter = root.gameObject.AddComponent<UIPureColorFilter>();
        // SetPureColor takes effect at once: every graphic in the tree turns red, and the text is
        // switched to the pure-color material.
        filter.SetPureColor(new Color(1f, 0f, 0f, 1f));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), image.color);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), text.color);
        Assert.Same(UIMaterialCache.pureColorMaterial, text.material);

        filter.enabled = false;
        // Disabling restores each graphic's own color. The text had no color set, so it returns to
        // white.
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1f), image.color);
        Assert.Equal(Color.white, text.color);
        Assert.Same(Graphic.defaultGraphicMaterial, text.material);

        // After the image is changed to green, enabling and disabling the filter again restores
        // green, not the first color. The saved colors are taken again on enable.
        image.color = new Color(0f, 1f, 0f, 1f);
        filter.enabled = true;
        filter.enabled = false;
        Assert.Equal(new Color(0f, 1f, 0f, 1f), image.color);
    }

    [Fact]
    public void AddColorFilterMultipliesTheTreeAndRestoresIt()
    {
        var root = Node("Root", null);
        var image = root.gameObject.AddComponent<Image>();
        image.color = new Color(1f, 0.5f, 1f, 1f);
        var child = Node("Child", root).gameObject.AddComponent<Image>();

        var filter = root.gameObject.AddComponent<UIAddColorFilter>();
        // The colors are multiplied channel by channel: (1, 0.5, 1) times (0.5, 0.5, 0.5) gives
        // (0.5, 0.25, 0.5). The child's default white gives 0.5 gray.
        filter.SetAddColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        Assert.Equal(new Color(0.5f, 0.25f, 0.5f, 1f), image.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), child.color);

        filter.enabled = false;
        Assert.Equal(new Color(1f, 0.5f, 1f, 1f), image.color);
        Assert.Equal(Color.white, child.color);
    }

    [Fact]
    public void RichTextGivesOutputLinkBoundsAndSprites()
    {
        var canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.scaleFactor = 1.5f;
        var rich = Node("Rich", canvas.transform, 400f, 100f).gameObject.AddComponent<RichTextExt>();
        rich.font = new Font();
        rich.fontSize = 20;
        rich.text = "a<b>b</b> <i>c</i><font size=\"30\" color=\"#ff0000\">d</font><u>e</u>"
            + "<a type=\"url\" value=\"x\">link</a><quad type=\"emoji\" value=\"1\" size=\"32\"/>";
        // Expected output: font size and color become nested size and color tags, u tags are
        // dropped leaving e, the a tag leaves only the word link, and the quad is written back
        // with a space before its closing slash.
        Assert.Equal("a<b>b</b> <i>c</i><size=30><color=#ff0000>d</color></size>elink"
            + "<quad type=\"emoji\" value=\"1\" size=\"32\" />", Field(rich, "_outputText"));

        // Link bounds and the sprite child are read only after two frames have run.
        EngineLoop.RunFrames(2);
        var link = (RichTextExt.HrefTagInfo)((IList)Field(rich, "_listHrefTag"))[0];
        Assert.Equal("x", link.value);
        // The link bound is 40 wide (-135 to -95) and 20 high (30 to 50).
        Assert.Equal(new Vector4(-135f, -95f, 30f, 50f), new Vector4(link.bound.xMin, link.bound.xMax, link.bound.yMin, link.bound.yMax));
        var sprite = (RectTransform)rich.transform.Find("Sprites/Sprite_0");
        // The sprite's size comes from the quad's size attribute, 32.
        Assert.Equal(new Vector2(32f, 32f), sprite.sizeDelta);
        Near(new Vector2(-79f, 38f), sprite.anchoredPosition);
    }

    [Fact]
    public void MalformedRichTextThrows()
    {
        var rich = Node("Rich", null).gameObject.AddComponent<RichTextExt>();
        // The setter parses the markup as XML, so an unclosed b tag makes it throw. ThrowsAny also
        // accepts XmlException subclasses.
        Assert.ThrowsAny<XmlException>(() => rich.text = "<b>open");
    }

    [Fact]
    public void LayersLeaveFillMarginsByAspect()
    {
        Screen.width = 1280;
        Screen.height = 960;
        // 1280 by 960 is exactly 4:3, so the view layer covers the whole screen.
        var manager = CreateLayerManager();
        var canvas = manager.GetCanvas().transform;
        var view = manager.GetLayer(UILayerName.View).GetTransform();
        Near(new Vector2(1280f, 960f), view.rect.size);

        Screen.height = 720;
        // At 1280 by 720 the view still fills the screen and the left fill is empty, so a popup
        // container set to the preferred resolution spans anchors 0 to 1.
        manager.SetPreferResolution(4f / 3f, 2.5f);
        EngineLoop.RunFrame();
        Near(new Vector2(1280f, 720f), view.rect.size);
        Assert.Equal(Vector2.zero, ((RectTransform)canvas.Find("Fill/Left")).sizeDelta);
        var popup = Node("Popup", null).gameObject.AddComponent<Canvas>();
        popup.gameObject.AddComponent<CanvasScaler>();
        var container = Node("Container", popup.transform);
        manager.SetCanvasToPreferResolution(popup);
        Assert.Equal(Vector2.zero, container.anchorMin);
        Assert.Equal(Vector2.one, container.anchorMax);

        // At 1800 wide the view is limited to 1600, and each side fill takes (1800 - 1600) / 2 =
        // 100. A UIStretch child placed in the view measures 1280 wide.
        Screen.width = 1800;
        manager.SetPreferResolution(4f / 3f, 2.5f);
        EngineLoop.RunFrame();
        Near(new Vector2(1600f, 720f), view.rect.size);
        Assert.Equal(100f, ((RectTransform)canvas.Find("Fill/Left")).sizeDelta.x, 3);
        Assert.Equal(1280f, Node("Stretch", view).gameObject.AddComponent<UIStretch>().GetComponent<RectTransform>().rect.width, 3);

        manager.SetCanvasToPreferResolution(popup);
        // The popup container's side margins are given as fractions of the screen width: 100/1800
        // on the left and 1 - 100/1800 on the right.
        Assert.Equal(new Vector2(100f / 1800f, 1f - 100f / 1800f), new Vector2(container.anchorMin.x, container.anchorMax.x));
        Assert.Equal(new Vector2(0.5f, 0.5f), ((RectTransform)canvas).anchorMin);

        // Creating and destroying a second manager leaves the first one as the instance.
        UnityEngine.Object.Destroy(new GameObject("UI2").AddComponent<UILayerManager>().gameObject);
        Assert.Same(manager, UILayerManager.instance);
    }

    [Fact]
    public void KeyboardAdjusterLiftsTheContainerByTheKeyboardHeight()
    {
        var manager = CreateLayerManager();
        var container = Node("Container", manager.GetLayer(UILayerName.View).GetTransform(), 600f, 400f);
        var input = Node("Input", container, 300f, 50f);
        input.anchoredPosition = new Vector2(0f, -250f);
        // The keyboard height of 420 is read through AndroidJavaObject, whose answers are prepared
        // by the test.
        AndroidJavaObject.answers["height"] = 420;

        var adjuster = TouchKeyboardAdjuster.Get(input, container);
        EngineLoop.RunFrame();
        // After one frame the container is lifted to y = -60 + 120 + 25 + 250 = 335, and x stays
        // 0. The adjuster also asks for the visible display frame.
        Near(new Vector2(0f, -60f + 120f + 25f + 250f), container.localPosition);
        Assert.Contains(AndroidJavaObject.calls, c => c.method == "getWindowVisibleDisplayFrame");

        // Disabling the adjuster puts the container back at zero straight away.
        adjuster.enabled = false;
        Near(Vector2.zero, container.localPosition);
    }

    [Fact]
    public void BaiduStatCallsReachTheDevice()
    {
        Singleton<BaiduStatManager>.instance.OnEvent("login", "ok");
        Singleton<BaiduStatManager>.instance.OnEventDuration("load", "res", 1500L);
        // Keeps only the onEvent calls to the stat service class, in the order they were made.
        var calls = AndroidJavaObject.calls.FindAll(c => c.className == "com.galmevia.xbladdsub.service.BaiduStatService" && c.method.StartsWith("onEvent"));
        // OnEvent sends its two strings plus a third argument of 1, while OnEventDuration passes
        // its long duration through unchanged.
        Assert.Equal(new object[] { "login", "ok", 1 }, calls[0].args);
        Assert.Equal(new object[] { "load", "res", 1500L }, calls[1].args);
    }

    [Fact]
    public void BezierTweenReachesItsTarget()
    {
        var mover = new GameObject("Mover").transform;
        float highest = 0f;
        // Control point (50, 100) and end point (100, 0) over 0.3 s. The path bends upward, so the
        // highest y recorded over 15 frames must pass 40, and the mover must end exactly on the
        // target.
        DOTweenUtil.BezierLocalTo2(mover, new Vector3(50f, 100f, 0f), new Vector3(100f, 0f, 0f), 0.3f);
        for (int i = 0; i < 15; i++)
        {
            EngineLoop.RunFrame();
            highest = Math.Max(highest, mover.localPosition.y);
        }
        Assert.Equal(new Vector3(100f, 0f, 0f), mover.localPosition);
        Assert.True(highest > 40f);
    }

    [Fact]
    public void DuplicateListenersAreIgnoredAndRemovingAnAbsentOneDoesNothing()
    {
        var trigger = ClickTrigger.Get(Node("Button", null));
        int clicks = 0;
        Action<object[]> callback = args => clicks++;
        // Adding the same delegate twice registers it once, and removing a lambda that was never
        // added changes nothing, so one click gives one call.
        trigger.AddClickListener(callback);
        trigger.AddClickListener(callback);
        trigger.RemoveClickListener(args => { });
        trigger.OnPointerClick(Pointer(0f));
        Assert.Equal(1, clicks);

        // After removal, further clicks reach no listener.
        trigger.RemoveClickListener(callback);
        trigger.OnPointerClick(Pointer(0f));
        Assert.Equal(1, clicks);
    }

    /// <summary>
    /// Each of the seven dispatchers gets a first listener that removes itself while it is being
    /// called. The second listener must still run in the same dispatch, in the order of
    /// registration, which the combined list checks at the end.
    /// </summary>
    [Fact]
    public void ListenersRemovedDuringDispatchLetTheOthersRun()
    {
        var calls = new System.Collections.Generic.List<string>();
        var click = ClickTrigger.Get(Node("Click", null));
        Action<object[]> onClick = null;
        onClick = args => { calls.Add("click"); click.RemoveClickListener(onClick); };
        click.AddClickListener(onClick);
        click.AddClickListener(args => calls.Add("click2"));
        click.OnPointerClick(Pointer(0f));

        var button = ButtonTrigger.Get(Node("Button", null));
        Action<object[]> onButton = null;
        onButton = args => { calls.Add("button"); button.RemoveClickListener(onButton); };
        button.AddClickListener(onButton);
        button.AddClickListener(args => calls.Add("button2"));
        button.InvokeClickListener();

        var drag = DragTrigger.Get(Node("Drag", null));
        Action<object[]> onBegin = null;
        onBegin = args => { calls.Add("begin"); drag.RemoveBeginListener(onBegin); };
        drag.AddBeginListener(onBegin);
        drag.AddBeginListener(args => calls.Add("begin2"));
        drag.OnBeginDrag(Pointer(0f));

        var events = Singleton<AppEventDispatcher>.instance;
        Action onEscape = null;
        onEscape = () => { calls.Add("escape"); events.RemoveListener(AppEvent.Escape, onEscape); };
        events.AddListener(AppEvent.Escape, onEscape);
        events.AddListener(AppEvent.Escape, () => calls.Add("escape2"));
        events.TriggerEscape();

        var action = new EventAction();
        Action onAction = null;
        onAction = () => { calls.Add("action"); action.RemoveListener(onAction); };
        action.AddListener(onAction);
        action.AddListener(() => calls.Add("action2"));
        action.Invoke();

        var actionT1 = new EventActionT1<int>();
        Action<int> onT1 = null;
        onT1 = arg => { calls.Add("t1"); actionT1.RemoveListener(onT1); };
        actionT1.AddListener(onT1);
        actionT1.AddListener(arg => calls.Add("t1b"));
        actionT1.Invoke(1);

        var actionTn = new EventActionTn();
        Action<object[]> onTn = null;
        onTn = args => { calls.Add("tn"); actionTn.RemoveListener(onTn); };
        actionTn.AddListener(onTn);
        actionTn.AddListener(args => calls.Add("tnb"));
        actionTn.Invoke();

        Assert.Equal(new[] { "click", "click2", "button", "button2", "begin", "begin2", "escape", "escape2",
            "action", "action2", "t1", "t1b", "tn", "tnb" }, calls);
    }

    [Fact]
    public void UtilitiesSetLayersFormatSizesAndTypeFiles()
    {
        var root = new GameObject("Root");
        new GameObject("Child").transform.SetParent(root.transform, false);
        // Passing true applies the layer to the child as well as to the root.
        GameObjectUtil.SetLayer(root, 5, true);
        Assert.Equal(5, root.transform.GetChild(0).gameObject.layer);
        // 1536 bytes is 1.5 × 1024, giving 1.5KB, and 3145728 is 3 × 1024 × 1024, giving 3MB.
        Assert.Equal("1.5KB/3MB", ResUpdate.DownloadSizeUtil.GetSizeFormatString(1536) + "/" + ResUpdate.DownloadSizeUtil.GetSizeFormatString(3145728));
        Assert.Equal(ResType.AssetBundle, ResTypeUtil.GetFileResType("Res/shaders.ab"));
    }
}
