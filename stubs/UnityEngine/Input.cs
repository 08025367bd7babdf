// Stand-in for the Unity engine (UnityEngine.Input, KeyCode, Touch): no device, so no touches, mouse
// or axes; the stand-in-only Input.PressKey(key) makes GetKeyDown(key) true during the next
// EngineLoop frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key)
        {
            _pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// Always 0 here, whatever the name, unlike Unity, which returns the axis value and throws
        /// ArgumentException for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_pressed);
            _pressed.Clear();
        }

        internal static void EndFrame()
        {
            _down.Clear();
        }

        internal static void Reset()
        {
            _pressed.Clear();
            _down.Clear();
        }
    }
}
