/*
 * Boot component for the game. Awake adds the manager components, applies screen settings and
 * sizes the camera; Start shows the splash and runs the startup commands in order with a shared
 * StartContext. When they finish, the loading object and resource left in the context are handed
 * to Lua's main entry. It also relays Escape, pause and resume to the app event dispatcher and
 * manages the optional log reporter.
 */
using Core;
using DragonBones;
using Framework;
using ResUpdate;
using Start;
using UnityEngine;
using GalmeVia;
using GalmeVia.Scripts.Start;

public class Starter : MonoSingleton<Starter>
{
    public GameObject splash;
    public GameObject logReporter;
    private GameObject _gameObjectSplash;
    private GameObject _gameObjectLogReporter;
    private YResource _resourceLoading;
    private GameObject _gameObjectLoading;
    private StartContext _startContext;

    public override void Awake()
    {
        base.Awake();
        TryStartupLogReporter();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = Config.TargetFrameRate;
        gameObject.AddComponent<UILayerManager>();
        gameObject.AddComponent<Scheduler>();
        gameObject.AddComponent<AudioManager>();
        gameObject.AddComponent<VideoManager>();
        gameObject.AddComponent<LuaManager>();
        gameObject.AddComponent<GalmeVia.NativeManager>();
        YBUnityFactory.factory.Init(gameObject);
        // Runs after UILayerManager is added, because it calls that manager.
        AdjustResolution();
    }

    public void Start()
    {
        MonoSingleton<GalmeVia.NativeManager>.instance.InitNotifyBridge();
        MonoSingleton<GalmeVia.NativeManager>.instance.SetupAudio();
        AddSplashToUILayer();
        StartApp();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<AppEventDispatcher>.instance.TriggerEscape();
        }
    }

    public void StartApp()
    {
        // Commands run in the order added. Resource manager and config setup run in parallel after
        // the local version step, and the version and resource update steps are skipped in dev
        // mode.
        var commandMacro = new MacroCommand();
        commandMacro.AddComand(new InitLocalVersionCommand());
        // Cleared before commandMacro.Start runs any command; StartMain reads the flag after all
        // of them complete.
        Config.IsInAudit = false;
        commandMacro.AddParallelCommands(new InitResManagerCommand(), new InitConfigCommand());
        commandMacro.AddComand(new CheckIsInAuditCommand());
        commandMacro.AddComand(new ShowSplashCommand());
        commandMacro.AddComand(new RemoveUnuseAddonPackageData());
        commandMacro.AddComand(new InitConfigFromServer());
        if (!Config.IsDevMode)
        {
            commandMacro.AddComand(new CheckVersionCommand());
            commandMacro.AddComand(new UpdateResVersionCommand());
        }

        commandMacro.AddComand(new WaitForSplashAnimEndCommand());
        commandMacro.AddComand(new InitManagerCommand());
        _startContext = new StartContext();
        _startContext.splash = _gameObjectSplash;
        commandMacro.completedEvent += OnStartCommandCompleted;
        commandMacro.Start(_startContext);
    }

    /// <summary>
    /// Flips the stored preference. Turning it on also creates the reporter if none exists, while
    /// turning it off only changes the stored value.
    /// </summary>
    public void ToggleLogReporterOpenState()
    {
        bool isOpen = PlayerPrefs.GetInt("Open_Log_Reporter", 0) != 1;

        if (isOpen)
        {
            PlayerPrefs.SetInt("Open_Log_Reporter", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Open_Log_Reporter", 0);
        }

        PlayerPrefs.Save();

        if (isOpen && _gameObjectLogReporter == null)
        {
            _gameObjectLogReporter = Instantiate(logReporter);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Singleton<AppEventDispatcher>.instance.TriggerPause();
        }
        else
        {
            Singleton<AppEventDispatcher>.instance.TriggerResume();
        }
    }

    private void OnStartCommandCompleted(Command command)
    {
        command.completedEvent -= OnStartCommandCompleted;
        _gameObjectLoading = _startContext.loadingInstance;
        _resourceLoading = _startContext.loadingResource;
        StartMain();
    }

    /// <summary>
    /// In audit mode Lua gets the splash object and a progress of 0; otherwise it gets the loading
    /// instance and the loading view's current percent.
    /// </summary>
    private void StartMain()
    {
        if (Config.IsInAudit)
        {
            LuaManager.instance.StartMain(_gameObjectSplash, _resourceLoading, 0);
        }
        else
        {
            LuaManager.instance.StartMain(_gameObjectLoading, _resourceLoading, _startContext.loadingView.GetPercent());
        }
    }

    /// <summary>
    /// The reporter is always created in the test environment, and elsewhere only when the stored
    /// preference is 1; an existing instance is not duplicated.
    /// </summary>
    public void TryStartupLogReporter()
    {
        if (Config.Env == "test")
        {
            if (_gameObjectLogReporter == null)
            {
                _gameObjectLogReporter = Instantiate(logReporter);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Open_Log_Reporter", 0) == 1)
            {
                if (_gameObjectLogReporter == null)
                {
                    _gameObjectLogReporter = Instantiate(logReporter);
                }
            }
        }
    }
    
    /// <summary>
    /// Clamps the camera aspect into Config's range and sets the orthographic half-height from a
    /// 1280 by 720 layout. Wider than 16:9 keeps 720 units of height, narrower keeps 1280 of width,
    /// so 4:3 gives 0.5 × UnitPerPixel × 960; both branches agree at exactly 16:9.
    /// </summary>
    private void AdjustResolution()
    {
        var aspectOrig = Camera.main.aspect;
        var aspect = aspectOrig;

        if (aspect < Config.MinAspect)
        {
            aspect = Config.MinAspect;
        }
        else if (aspect > Config.MaxAspect)
        {
            aspect = Config.MaxAspect;
        }

        if (aspectOrig > 16.0f / 9.0f)
        {
            Camera.main.orthographicSize = 0.5f * Config.UnitPerPixel * 720f;
        }
        else
        {
            Camera.main.orthographicSize = 0.5f * Config.UnitPerPixel * (1280f / aspectOrig);
        }


        // The world point at orthographic height and clamped-aspect width is projected to the
        // screen, and that gives the preferred pixel size stored in ScreenUtil.
        var pos = GlobalCache.Vector3;
        pos.y = Camera.main.orthographicSize;
        pos.x = pos.y * aspect;
        pos.z = 0;
        var posResolution = Camera.main.WorldToScreenPoint(pos);
        ScreenUtil.Width = Screen.width;
        ScreenUtil.Height = Screen.height;
        ScreenUtil.PreferWidth = posResolution.x;
        ScreenUtil.PreferHeight = posResolution.y;
        ScreenUtil.PreferAspect = aspect;
        UILayerManager.instance.SetPreferResolution(Config.MinAspect, Config.MaxAspect);
    }

    /// <summary>
    /// Resizes the splash's Image child to the UI layer height while keeping the image's own
    /// aspect, so 1920 by 1080 at height 720 becomes 1280 by 720, then adds it to the top layer.
    /// </summary>
    private void AddSplashToUILayer()
    {
        var layer = UILayerManager.instance.GetLayer(UILayerName.Top);
        _gameObjectSplash = Instantiate(splash);
        var image = _gameObjectSplash.transform.Find("Image") as RectTransform;
        var aspect = image.sizeDelta.x / image.sizeDelta.y;
        var height = UILayerManager.instance.height;
        var width = aspect * height;
        image.sizeDelta = new Vector2(width, height);
        layer.AddChild(_gameObjectSplash.transform, false);
    }
}
