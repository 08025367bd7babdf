// Stand-in for Unity UI (UnityEngine.UI.CanvasScaler, GraphicRaycaster): the scaler sets its
// canvas's scaleFactor from the screen size each frame (ScaleWithScreenSize blends the width and
// height ratios to the reference resolution in log space by matchWidthOrHeight).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : EventSystems.UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0
        }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float matchWidthOrHeight;

        protected override void OnEnable()
        {
            Handle();
        }

        protected virtual void Update()
        {
            Handle();
        }

        private void Handle()
        {
            var canvas = GetComponent<Canvas>();
            if (uiScaleMode != ScaleMode.ScaleWithScreenSize)
            {
                canvas.scaleFactor = 1f;
                return;
            }
            float logWidth = (float)System.Math.Log(Screen.width / referenceResolution.x, 2);
            float logHeight = (float)System.Math.Log(Screen.height / referenceResolution.y, 2);
            canvas.scaleFactor = Mathf.Pow(2f, Mathf.Lerp(logWidth, logHeight, matchWidthOrHeight));
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : EventSystems.UIBehaviour
    {
    }
}
