// Stand-in for the Unity engine (UnityEngine.Canvas and its enums): the root of a UI tree. A
// screen-space canvas makes its RectTransform screen-sized (Screen size / scaleFactor) and, for
// ScreenSpaceCamera, sits planeDistance in front of its (orthographic) camera, scaled so the rect fills the
// camera's view.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [System.Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        TexCoord3 = 4,
        Normal = 8,
        Tangent = 16
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        private static Material _defaultMaterial;
        internal static readonly List<Canvas> live = new List<Canvas>();

        private RenderMode _renderMode = RenderMode.ScreenSpaceOverlay;
        private float _scaleFactor = 1f;
        private Camera _worldCamera;
        public AdditionalCanvasShaderChannels additionalShaderChannels;
        public int sortingLayerID;
        public float planeDistance = 100f;

        public RenderMode renderMode
        {
            get { return _renderMode; }
            set { _renderMode = value; Place(); }
        }

        public Camera worldCamera
        {
            get { return _worldCamera; }
            set { _worldCamera = value; Place(); }
        }

        public float scaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value; Place(); }
        }

        public static Material GetDefaultCanvasMaterial()
        {
            if (_defaultMaterial == null)
            {
                _defaultMaterial = new Material(Shader.Find("UI/Default"));
            }
            return _defaultMaterial;
        }

        private void OnEnable()
        {
            live.Add(this);
            UI.Graphic.Hook();
            Place();
        }

        private void OnDisable()
        {
            live.Remove(this);
            var rt = transform as RectTransform;
            rt.sizeDriver = null;
        }

        // Sizes the root rect to the screen and, with a camera, puts the canvas in its view; run
        // again each frame so screen and camera changes are followed.
        internal void Place()
        {
            var rt = transform as RectTransform;
            if (_renderMode == RenderMode.WorldSpace || rt == null || rt.parent != null || !isActiveAndEnabled)
            {
                return;
            }
            rt.sizeDriver = () => new Vector2(Screen.width, Screen.height) / _scaleFactor;
            Camera cam = _renderMode == RenderMode.ScreenSpaceCamera ? _worldCamera : null;
            if (cam == null)
            {
                rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                rt.localScale = new Vector3(_scaleFactor, _scaleFactor, _scaleFactor);
                return;
            }
            rt.position = cam.transform.position + new Vector3(0f, 0f, planeDistance);
            float s = 2f * cam.orthographicSize / Screen.height * _scaleFactor;
            rt.localScale = new Vector3(s, s, s);
        }
    }
}
