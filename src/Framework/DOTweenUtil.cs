/*
 * Wraps DOTween so a caller, including Lua code through LuaFunction and LuaTable, can tween a
 * float into a callback or move a Transform along a quadratic Bezier curve. Each Bezier method
 * captures an elapsed-time variable and tweens it from 0 to duration over duration seconds. Each
 * update divides that time by duration to get the curve parameter passed to
 * BezierUtil.CalcBezierPoint. The returned Tweener is the live DOTween tween, so the caller can
 * still set easing, add callbacks or kill it.
 */
using UnityEngine;
using DG.Tweening;
using LuaInterface;

namespace Framework
{
    public class DOTweenUtil
    {
        /// <summary>
        /// The getter reads the captured fromValue and the setter writes it back before calling the
        /// Lua function, so each update starts from the value the tween last set. callObject is
        /// passed as the first Lua argument, ahead of the new value.
        /// </summary>
        public static Tweener To(float fromValue, float toValue, float duration, LuaFunction callback, LuaTable callObject)
        {
            return DOTween.To(() => fromValue, (newValue) => {
                fromValue = newValue;
                callback.Call(callObject, newValue);
            }, toValue, duration);
        }

        public static Tweener BezierTo2(Transform transform, Vector3 middlePoint, Vector3 targetPoint, float duration)
        {
            float time = 0;
            // The start point is read once, when the tween is created, not when it begins playing.
            Vector3 startPoint = transform.position;
            return DOTween.To(() => time, (newValue) => {
                time = newValue;
                // time / duration runs from 0 to 1. For example, with duration 2, an elapsed time
                // of 1 gives t = 0.5.
                transform.position = BezierUtil.CalcBezierPoint(startPoint, middlePoint, targetPoint, time / duration);
            }, duration, duration);
        }

        public static Tweener BezierLocalTo2(Transform transform, Vector3 middlePoint, Vector3 targetPoint, float duration)
        {
            float time = 0;
            // This is the same as BezierTo2 but reads and writes localPosition, so all three
            // points are in the parent's space.
            Vector3 startPoint = transform.localPosition;
            return DOTween.To(() => time, (newValue) => {
                time = newValue;
                transform.localPosition = BezierUtil.CalcBezierPoint(startPoint, middlePoint, targetPoint, time / duration);
            }, duration, duration);
        }

        public static Tweener BezierTo2_WithPos(Transform transform, Vector3 middlePoint, Vector3 targetPoint, float duration, Vector3 pos)
        {
            float time = 0;
            // The curve starts at pos instead of the transform's current position, so the object
            // moves away from pos rather than from where it stands.
            Vector3 startPoint = pos;
            return DOTween.To(() => time, (newValue) => {
                time = newValue;
                transform.position = BezierUtil.CalcBezierPoint(startPoint, middlePoint, targetPoint, time / duration);
            }, duration, duration);
        }

        public static Tweener BezierLocalTo2_WithPos(Transform transform, Vector3 middlePoint, Vector3 targetPoint, float duration, Vector3 pos)
        {
            float time = 0;
            // This is the local-space variant of BezierTo2_WithPos: pos, middlePoint and
            // targetPoint are all treated as localPosition values.
            Vector3 startPoint = pos;
            return DOTween.To(() => time, (newValue) => {
                time = newValue;
                transform.localPosition = BezierUtil.CalcBezierPoint(startPoint, middlePoint, targetPoint, time / duration);
            }, duration, duration);
        }
    } 
}
