/*
 * Singleton that builds the UI stack when it wakes. It creates an orthographic UI camera, a
 * screen-space-camera Canvas with a CanvasScaler and GraphicRaycaster, and an EventSystem. Under
 * the canvas's RectTransform it creates one UILayer per UILayerName id, plus a fill layer.
 * SetPreferResolution fits a 1280x720 reference to the camera's aspect and records the resulting
 * logical width and height. When the screen is wider than 1600 or taller than 960 logical units,
 * it tells the fill layer and every UILayer how much extra space to fill.
 * SetCanvasToPreferResolution applies the same reference and match setting to another canvas,
 * insetting that canvas's Container child instead.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Framework
{
    public class UILayerManager : MonoSingleton<UILayerManager>
    {
        private GameObject _gameObject;
        private RectTransform _transform;
        private Canvas _canvas;
        /// <summary>
        /// The array index equals the layer id; InitLayers fills it.
        /// </summary>
        private UILayer[] _listUILayer;

        private GameObject _goEventSystem;
        private EventSystem _eventSystem;
        private CanvasScaler _scaler;
        private Camera _camera;

        private UIFillLayer _fillLayer;

        /// <summary>
        /// These hold the logical UI size set by SetPreferResolution and stay 0 until it is called.
        /// </summary>
        private float _width;
        private float _height;

        public Camera camera
        {
            get
            {
                return _camera;
            }
        }

        public float width
        {
            get
            {
                return _width;
            }
        }

        public float height
        {
            get
            {
                return _height;
            }
        }

        public override void Awake()
        {
            base.Awake();

            // The camera must exist before the canvas, which uses it as worldCamera. The canvas
            // transform must exist before the layers, which are created under it.
            InitCamera();
            InitCanvas();
            InitEventSystem();

            InitLayers();
            InitFillLayer();
        }

        public void SetPreferResolution(float minAspect, float maxAspect)
        {
            // Camera.aspect is width divided by height, taken from the UI camera created in
            // InitCamera.
            float aspect = _camera.aspect;
            _width = 1280f;
            _height = 720f;
            _scaler.referenceResolution = new Vector2(1280f, 720f);

            // For screens wider than 16:9, the scaler matches height, so 720 logical units span
            // the screen and the width grows. For example, aspect 2.5 gives width 1800, which is
            // 200 over 1600, so SetFillWidth(200, 1800) is called.
            if (aspect > 1280f / 720f)
            {
                _scaler.matchWidthOrHeight = 1;
                float width = 720f * aspect;
                _width = width;
                // Up to 1600 units wide (aspect about 2.22) the extra width stays visible; only
                // the part beyond 1600 is filled.
                if (width > 1280f + 320.0f)
                {
                    SetFillWidth(width - (1280f + 320.0f), width);
                }
            }
            else
            {
                // At 16:9 or narrower, the scaler matches width, so the height grows. Aspect 4:3
                // gives height 960, exactly the limit, so nothing is filled. Aspect 1.2 gives
                // about 1066.7 and fills about 106.7.
                _scaler.matchWidthOrHeight = 0;
                float height = 1280f / aspect;
                _height = height;
                if (height > 720f + 240.0f)
                {
                    SetFillHeight(height - (720f + 240.0f), height);
                }
            }
        }

        /// <summary>
        /// name is a UILayerName id, used directly as the array index.
        /// </summary>
        public UILayer GetLayer(int name)
        {
            return _listUILayer[name];
        }

        public Canvas GetCanvas()
        {
            return _canvas;
        }

        /// <summary>
        /// The canvas needs a CanvasScaler and a child RectTransform named Container.
        /// matchWidthOrHeight is copied from the main scaler, so SetPreferResolution should run
        /// first for the two to agree.
        /// </summary>
        public void SetCanvasToPreferResolution(Canvas canvas)
        {
            float aspect = _camera.aspect;
            CanvasScaler scaler = canvas.GetComponent<CanvasScaler>();
            RectTransform container = canvas.transform.Find("Container") as RectTransform;
            scaler.referenceResolution = new Vector2(1280f, 720f);
            scaler.matchWidthOrHeight = _scaler.matchWidthOrHeight;
            // 1600/720 is the same threshold at which SetPreferResolution starts filling width.
            if (aspect > (1280f + 320.0f) / 720f)
            {
                float width = 720f * aspect;
                // Half the excess goes on each side, as an anchor fraction. For example, aspect
                // 2.5 gives width 1800 and 0.5 * 200 / 1800 ≈ 0.056. The anchors then run from
                // about 0.056 to 0.944, and the container spans 1600 units.
                float fillWidth = 0.5f * (width - (1280f + 320.0f)) / width;
                // Vector2 is a struct, so the cached value is copied into the local variable,
                // edited there and then assigned as the anchor.
                Vector2 anchor = GlobalCache.Vector2;
                anchor.x = fillWidth;
                anchor.y = 0;
                container.anchorMin = anchor;
                anchor = GlobalCache.Vector2;
                anchor.x = 1.0f - fillWidth;
                anchor.y = 1.0f;
                container.anchorMax = anchor;
            }
            else
            {
                float height = 1280f / aspect;
                // The value is clamped at 0 because this branch also covers every aspect up to
                // 1600/720. In that range, 1280 / aspect is often under 960, and the excess would
                // be negative: for example, aspect 2.0 gives 640.
                float fillHeight = Mathf.Max(0f, 0.5f * (height - (720f + 240.0f)) / height);
                Vector2 anchor = GlobalCache.Vector2;
                anchor.x = 0;
                anchor.y = fillHeight;
                container.anchorMin = anchor;
                anchor = GlobalCache.Vector2;
                anchor.x = 1;
                anchor.y = 1f - fillHeight;
                container.anchorMax = anchor;
            }
        }

        private void InitCamera()
        {
            var gameObject = new GameObject("UICamera", typeof(Camera));
            gameObject.transform.position = new Vector3(-1000, -1000, -1000);
            _camera = gameObject.GetComponent<Camera>();
            // The camera clears only depth, so it draws on top of whatever cameras rendered before
            // it.
            _camera.clearFlags = CameraClearFlags.Depth;
            _camera.backgroundColor = Color.black;
            // The camera renders only layer 5, Unity's built-in UI layer; InitCanvas puts the
            // canvas on that same layer.
            _camera.cullingMask = (1 << 5);
            _camera.farClipPlane = 200;
            _camera.depth = 0;
            _camera.orthographic = true;
        }

        private void InitCanvas()
        {
            _gameObject = new GameObject("Canvas", typeof(RectTransform));
            _gameObject.layer = 5;
            _transform = _gameObject.transform as RectTransform;
            _canvas = _gameObject.AddComponent<Canvas>();
            // In Screen Space - Camera mode the canvas is drawn through the UI camera, which is
            // why InitCamera must run first.
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;
            _canvas.worldCamera = _camera;
            // These channels send extra vertex data to UI shaders; without them, shaders reading
            // TEXCOORD1 to 3, normals or tangents get no values from UI meshes.
            _canvas.additionalShaderChannels = AdditionalCanvasShaderChannels.TexCoord1
                                             | AdditionalCanvasShaderChannels.TexCoord2
                                             | AdditionalCanvasShaderChannels.TexCoord3
                                             | AdditionalCanvasShaderChannels.Normal
                                             | AdditionalCanvasShaderChannels.Tangent;
            _canvas.sortingLayerID = SortingLayer.NameToID("UI");

            _scaler = _gameObject.AddComponent<CanvasScaler>();
            _scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // The reference resolution and match value are left to SetPreferResolution.
            _scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // The GraphicRaycaster lets the EventSystem hit UI graphics on this canvas.
            _gameObject.AddComponent<GraphicRaycaster>();

        }

        private void InitEventSystem()
        {
            _goEventSystem = new GameObject("EventSystem");
            // Unity's input modules require an EventSystem, so adding the module also adds one,
            // which GetComponent then fetches.
            _goEventSystem.AddComponent<StandaloneInputModule>();
            _eventSystem = _goEventSystem.GetComponent<EventSystem>();
        }

        private void InitLayers()
        {
            // Layers are stored by their id, not by loop position. The array is sized to the
            // number of ids, so the ids must be exactly 0..count-1.
            var listName = UILayerName.AllName;
            int count = listName.Length;
            _listUILayer = new UILayer[count];
            for (int i = 0; i < count; i++)
            {
                var layerName = listName[i];
                var layer = UILayerFcatory.CreateUILayer(layerName, _transform);
                _listUILayer[layerName] = layer;
            }
        }

        private void InitFillLayer()
        {
            _fillLayer = new UIFillLayer("Fill", _transform);
        }

        private void SetFillWidth(float fillWidth, float width)
        {
            // The fill layer is set first, then every UILayer in id order, all with the same
            // excess and total width; SetFillHeight follows the same pattern.
            _fillLayer.SetFillWidth(fillWidth, width);
            int count = _listUILayer.Length;
            for (int i = 0; i < count; i++)
            {
                _listUILayer[i].SetFillWidth(fillWidth, width);
            }
        }

        private void SetFillHeight(float fillHeight, float height)
        {
            _fillLayer.SetFillHeight(fillHeight, height);
            int count = _listUILayer.Length;
            for (int i = 0; i < count; i++)
            {
                _listUILayer[i].SetFillHeight(fillHeight, height);
            }
        }
    } 
}
