/*
 * Turns a UI Button press into a short scale pulse, and fires the registered Lua and C# click
 * callbacks only after that pulse ends. The pointer handlers only set flags (_isClickDown,
 * _isClickUp, _isClick, _isPlay). Update reads those flags each frame: it grows the scale for the
 * press, shrinks it back for the release, then calls InvokeClickListener if a click arrived. A new
 * press is ignored while a pulse is playing or while the Button is not interactable. Listeners
 * live in two lists, are deduplicated on add, and Lua ones are invoked before C# ones.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Framework
{
    [RequireComponent(typeof(Button))]
    public class ButtonTrigger : MonoBehaviour, IPointerClickHandler,
     IPointerDownHandler, IPointerUpHandler
    {
        [HideInInspector] 
        public Button button;
        /// <summary>
        /// Lua listeners are owned by this component: they are disposed when removed and in
        /// OnDestroy.
        /// </summary>
        private List<LuaListener> _listLuaListener = new List<LuaListener>();
        /// <summary>
        /// C# listeners are only dropped from the list, never disposed.
        /// </summary>
        private List<UIClickListener> _listCsharpListener = new List<UIClickListener>();

        private const float ClickDownAnimationDuration = 0.1f;
        private const float ClickUpAnimationDuration = 0.05f;
        
        /// <summary>
        /// Both keyframes have zero tangents, so the curve eases in and out. At 0.05 s it gives
        /// 1.05, halfway between 1 and 1.1.
        /// </summary>
        private static readonly AnimationCurve ClickDownAnimationCurve = new AnimationCurve(new Keyframe(0f, 1f),new Keyframe(ClickDownAnimationDuration, 1.1f));
        /// <summary>
        /// Starts at 1.1, where the press curve ends, so the release has no jump. It returns to 1
        /// in half the press time.
        /// </summary>
        private static readonly AnimationCurve ClickUpAnimationCurve = new AnimationCurve(new Keyframe(0f, 1.1f),new Keyframe(ClickUpAnimationDuration, 1f));
        
        /// <summary>
        /// Phase flags set by the pointer handlers and cleared by Update when the matching
        /// animation finishes.
        /// </summary>
        private bool _isClickDown;
        /// <summary>
        /// Only records that a click arrived; it is consumed when the release animation ends.
        /// </summary>
        private bool _isClick;
        private bool _isClickUp;

        /// <summary>
        /// True while Update still has a phase to play; while it is true, new presses are ignored.
        /// </summary>
        private bool _isPlay;
        /// <summary>
        /// Start time of the current phase; -1 means the phase has not started yet, and Update
        /// stamps it on its next pass.
        /// </summary>
        private float _lastAnimateTime = -1f;
        /// <summary>
        /// Scale captured once in Awake and multiplied by the curve, so scale changes made after
        /// Awake are overwritten while a pulse plays.
        /// </summary>
        private Vector3 _sourceScale;
        
        /// <summary>
        /// Returns the existing component or adds one; because of RequireComponent, adding it also
        /// adds a Button if the object has none.
        /// </summary>
        public static ButtonTrigger Get(Transform transform)
        {
            ButtonTrigger trigger = transform.GetComponent<ButtonTrigger>();
            if (trigger == null)
            {
                trigger = transform.gameObject.AddComponent<ButtonTrigger>();
            }

            return trigger;
        }
        
        public void Awake()
        {
            button = GetComponent<Button>();
            // Every tint is white and fadeDuration is 0, so the Button's own colour transition
            // gives no press feedback. Only the disabled state dims to gray; the scale pulse takes
            // over the press feedback.
            ColorBlock c = Core.GlobalCache.ColorBlock;
            c.normalColor = Color.white;
            c.highlightedColor = Color.white;
            c.pressedColor = Color.white;
            c.disabledColor = Color.gray;
            c.colorMultiplier = 1;
            c.fadeDuration = 0;
            button.colors = c;
            _sourceScale = transform.localScale;
        }

        private void Update()
        {
            if (_isPlay)
            {
                if (_isClickDown)
                {
                    // The first frame of a phase only records the time and leaves the scale as is;
                    // scaling starts on the following frame.
                    if (_lastAnimateTime < 0)
                    {
                        _lastAnimateTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        // Uses real time, so the pulse still runs when Time.timeScale is 0.
                        float animationTime = Time.realtimeSinceStartup - _lastAnimateTime;
                        // Clamping makes the last value exactly the curve end even after a long
                        // frame. For example, 0.13 s elapsed is treated as 0.1 s, which gives 1.1
                        // times the source scale.
                        if (animationTime > ClickDownAnimationDuration)
                        {
                            animationTime = ClickDownAnimationDuration;
                        }

                        float rate = ClickDownAnimationCurve.Evaluate(animationTime);
                        Vector3 v = Core.GlobalCache.Vector3;
                        v.x = rate * _sourceScale.x;
                        v.y = rate * _sourceScale.y;
                        v.z = rate * _sourceScale.z;
                        transform.localScale = v;
                
                        if (animationTime >= ClickDownAnimationDuration)
                        {
                            _isClickDown = false;
                            // Resetting to -1 lets the release block below stamp its own start
                            // time in this same frame.
                            _lastAnimateTime = -1;
                        }
                    }   
                }

                // The release waits for the press phase to finish, so even a quick tap plays the
                // full 0.1 s growth before shrinking.
                if (!_isClickDown && _isClickUp)
                {
                    if (_lastAnimateTime < 0)
                    {
                        _lastAnimateTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        float animationTime = Time.realtimeSinceStartup - _lastAnimateTime;
                        if (animationTime > ClickUpAnimationDuration)
                        {
                            animationTime = ClickUpAnimationDuration;
                        }

                        float rate = ClickUpAnimationCurve.Evaluate(animationTime);
                        Vector3 v = Core.GlobalCache.Vector3;
                        v.x = rate * _sourceScale.x;
                        v.y = rate * _sourceScale.y;
                        v.z = rate * _sourceScale.z;
                        transform.localScale = v;

                        if (animationTime >= ClickUpAnimationDuration)
                        {
                            _isClickUp = false;
                            _lastAnimateTime = -1;
                            // Callbacks run only here, once the scale is back to its source. A
                            // release that brought no click, such as pointer up off the object,
                            // just shrinks back.
                            if (_isClick)
                            {
                                _isClick = false;
                                InvokeClickListener();
                            }
                        }
                    }
                }
                
                //完成动画退出
                if (!_isClickDown && !_isClickUp)
                {
                    // This also ends a held press: after the growth, _isPlay drops to false while
                    // the scale stays at 1.1. OnPointerUp then restarts playing for the release.
                    _isPlay = false;
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Ignored while any pulse is playing or while the Button is not interactable.
            if (button.interactable && !_isPlay)
            {
                _isClickDown = true;
                _isPlay = true;
                _lastAnimateTime = -1f;
            }
        }
    
        public void OnPointerClick(PointerEventData eventData)
        {
            // Accepted while a phase is still pending, even if the Button became non-interactable.
            // The EventSystem sends up before click, so _isClickUp is normally still set here.
            if ((button.interactable && !_isPlay) 
                || _isClickDown || _isClickUp)
            {
                _isClick = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // The _isClickDown case queues a release that comes during the growth. For a held
            // press, _isPlay is already false by now, so it takes the first branch.
            if ((button.interactable && !_isPlay) 
                || _isClickDown)
            {
                _isClickUp = true;
                _isPlay = true;
            }
        }

        private void OnDestroy()
        {
            int count = _listLuaListener.Count;
            for (var index = 0; index < count; index++)
            {
                _listLuaListener[index].Dispose();
            }

            _listLuaListener = null;
            _listCsharpListener = null;
        }

        public void InvokeClickListener()
        {
            // Iterating a copy lets a callback add or remove listeners. The Contains check skips
            // any listener removed by an earlier callback in the same pass.
            foreach (var listener in _listLuaListener.ToArray())
            {
                if (_listLuaListener.Contains(listener))
                    listener.Invoke();
            }

            foreach (var listener in _listCsharpListener.ToArray())
            {
                if (_listCsharpListener.Contains(listener))
                    listener.Invoke();
            }
        }

        public void AddClickListener(LuaFunction callback, LuaTable callObject, params object[] args)
        {
            // If a listener already matches on callback and callObject, it is kept as is and the
            // new args are not stored.
            if (FindLuaListener(callback, callObject) == -1)
            {
                LuaListener listener = new LuaListener(callback, callObject, args);
                _listLuaListener.Add(listener);
            }
        }

        public void RemoveClickListener(LuaFunction callback, LuaTable callObject)
        {
            int index = FindLuaListener(callback, callObject);
            if (index != -1)
            {
                // Disposed before RemoveAt because this component owns its Lua listeners.
                _listLuaListener[index].Dispose();
                _listLuaListener.RemoveAt(index);
            }
        }

        public void AddClickListener(System.Action<object[]> callback, params object[] args)
        {
            if (FindCSharpListener(callback) == -1)
            {
                UIClickListener listener = new UIClickListener(callback, args);
                _listCsharpListener.Add(listener);
            }
        }

        public void RemoveClickListener(System.Action<object[]> callback)
        {
            int index = FindCSharpListener(callback);
            if (index != -1)
            {
                _listCsharpListener.RemoveAt(index);
            }
        }
        
        /// <summary>
        /// Linear search returning the first index matching callback and callObject, or -1 if none
        /// does.
        /// </summary>
        private int FindLuaListener(LuaFunction callback, LuaTable callObject)
        {
            int count = _listLuaListener.Count;
            for (int i = 0; i < count; i++)
            {
                if (_listLuaListener[i].Equals(callback, callObject))
                    return i;
            }

            return -1;
        }
    
        private int FindCSharpListener(System.Action<object[]> callback)
        {
            int count = _listCsharpListener.Count;
            for (int i = 0; i < count; i++)
            {
                if (_listCsharpListener[i].Equals(callback))
                    return i;
            }

            return -1;
        }
    }
}
