/*
 * Static pass-throughs to Unity's legacy Input class for touches, axes, mouse buttons and the
 * mouse position. Each returns whatever Input reports for the current frame.
 */
using UnityEngine;

namespace Framework
{
    public class InputUtil
    {
        public static Touch[] GetTouches()
        {
            // Input.touches builds a new array on each call; GetTouchCount with GetTouch reads the
            // same data without that allocation.
            return Input.touches;
        }

        public static int GetTouchCount()
        {
            return Input.touchCount;
        }

        public static Touch GetTouch(int index)
        {
            // The index must be below GetTouchCount().
            return Input.GetTouch(index);
        }

        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }

        public static bool GetMouseButton(int button)
        {
            return Input.GetMouseButton(button);
        }


        /// <summary>
        /// This is true only in the frame the button went down. Button 0 is left, 1 is right and 2
        /// is middle.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return Input.GetMouseButtonDown(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return Input.GetMouseButtonUp(button);
        }

        public static Vector3 GetMousePosition()
        {
            return Input.mousePosition;
        }
    } 
}
