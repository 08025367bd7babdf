/*
 * Lifts a container so that a reference UI element stays above the Android on-screen keyboard. Get
 * attaches the component to the reference and records the container's rest position and the
 * reference's position in the parent's local space. Each frame, Update reads the keyboard height
 * through JNI and maps the keyboard's top edge into the parent. It then shifts the container by
 * how far the reference must rise. OnDisable puts the container back at its recorded position.
 */
using UnityEngine;

namespace Framework
{
    public class TouchKeyboardAdjuster : MonoBehaviour
    {
        private RectTransform _transfReference;
        private Vector2 _localPositionReference;
        private float _halfHeightReference;
        private RectTransform _transfParent;
        private float _halfHeightParent;
        private RectTransform _transfContainer;
        private Vector3 _localPositionContainer;
        /// <summary>
        /// Margin kept above the keyboard. Awake adds half the reference height, so the margin is
        /// measured to the reference's centre.
        /// </summary>
        private float offsetY = 120;

        public static TouchKeyboardAdjuster Get(Transform transfReference, Transform transfContainer)
        {
            var adjuster = transfReference.GetComponent<TouchKeyboardAdjuster>();

            // Only a newly added component receives the container; an existing one keeps the
            // container it already had.
            if (adjuster == null)
            {
                adjuster = transfReference.gameObject.AddComponent<TouchKeyboardAdjuster>();
                // AddComponent on an active object has already run Awake, so _transfReference is
                // set when SetTransfContainer reads it.
                adjuster.SetTransfContainer(transfContainer);
            }

            return adjuster;
        }

        public void SetTransfContainer(Transform transfContainer)
        {
            _transfContainer = transfContainer as RectTransform;
            _localPositionContainer = _transfContainer.localPosition;
            _transfParent = _transfContainer.parent as RectTransform;
            _halfHeightParent = _transfParent.rect.height * 0.5f;

            var camera = MonoSingleton<UILayerManager>.instance.camera;
            Vector2 screenPoint = camera.WorldToScreenPoint(_transfReference.position);
            // The reference's rest position in parent space. Update never moves the reference
            // below this.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_transfParent, screenPoint, camera, out _localPositionReference);
        }

        public void Awake()
        {
            _transfReference = transform as RectTransform;
            _halfHeightReference = _transfReference.rect.height * 0.5f;
            offsetY += _halfHeightReference;
        }

        public void Update()
        {
            var camera = MonoSingleton<UILayerManager>.instance.camera;
            Vector2 screenPoint = camera.WorldToScreenPoint(_transfReference.position);
            // Replaces the height with the keyboard height in screen pixels, which is the
            // keyboard's top edge on screen.
            screenPoint.y = GetKeyboardHeight();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_transfParent, screenPoint, camera, out var localPosition);
            localPosition.y += offsetY;

            // Keeps the reference's top inside the parent and never below its rest position. For
            // example, take a parent half-height of 500, a reference half-height of 40, a keyboard
            // top mapped to -200 and offsetY 160. That gives -40, and with a rest y of -300,
            // deltaY is 260.
            if (localPosition.y + _halfHeightReference > _halfHeightParent)
            {
                localPosition.y = _halfHeightParent - _halfHeightReference;
            }
            else if (localPosition.y < _localPositionReference.y)
            {
                localPosition.y = _localPositionReference.y;
            }

            float deltaY = localPosition.y - _localPositionReference.y;
            var localPositionContainer = _transfContainer.localPosition;
            // Applied from the recorded rest position, so the shift does not accumulate across
            // frames.
            localPositionContainer.y = _localPositionContainer.y + deltaY;
            _transfContainer.localPosition = localPositionContainer;
        }

        private void OnEnable()
        {
            
        }

        private void OnDisable()
        {
            _transfContainer.localPosition = _localPositionContainer;
        }

        public float GetKeyboardHeight()
        {
            using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject unityPlayer = activity.Get<AndroidJavaObject>("mUnityPlayer"))
            using (AndroidJavaObject view = unityPlayer.Call<AndroidJavaObject>("getView"))
            {
                using (AndroidJavaObject viewRect = new AndroidJavaObject("android.graphics.Rect"))
                {
                    view.Call("getWindowVisibleDisplayFrame", viewRect);
                    // Screen height minus the visible window height. Anything else that shrinks
                    // the visible frame also counts as keyboard.
                    return UnityEngine.Screen.height - viewRect.Call<int>("height");
                }
            }
        }
    }
}
