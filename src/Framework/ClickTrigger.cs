/*
 * Relays pointer down, up and click events on a UI object to registered Lua and C# callbacks, each
 * of which receives the PointerEventData. Six lists hold the listeners: one Lua list and one C#
 * list per event kind. The Add/Remove pairs for click, down and up differ only in which list they
 * touch, and the shared Find helpers take that list as a parameter. Each handler runs its Lua list
 * and then its C# list over a snapshot. There is no animation or interactable check, so callbacks
 * run as soon as the EventSystem delivers the event.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Framework
{
    /// <summary>
    /// Unlike ButtonTrigger, this component requires no Button.
    /// </summary>
    public class ClickTrigger : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
    {
        /// <summary>
        /// Lua listeners for each event kind; this component disposes them when they are removed
        /// and on destroy.
        /// </summary>
        private List<LuaListener> _listLuaDownListener = new List<LuaListener>();
        private List<LuaListener> _listLuaUpListener = new List<LuaListener>();
        private List<LuaListener> _listLuaClickListener = new List<LuaListener>();
        
        /// <summary>
        /// C# listeners for each event kind; removed entries are simply dropped, not disposed.
        /// </summary>
        private List<UIClickListener> _listCsharpDownListener = new List<UIClickListener>();
        private List<UIClickListener> _listCsharpUpListener = new List<UIClickListener>();
        private List<UIClickListener> _listCsharpClickListener = new List<UIClickListener>();

        /// <summary>
        /// Returns the existing component or adds one, so repeated calls share one set of lists.
        /// </summary>
        public static ClickTrigger Get(Transform transform)
        {
            ClickTrigger trigger = transform.GetComponent<ClickTrigger>();
            if (trigger == null)
            {
                trigger = transform.gameObject.AddComponent<ClickTrigger>();
            }

            return trigger;
        }

        private void OnDestroy()
        {
            // Disposes the Lua listeners of all three kinds and nulls all six lists, so no Add,
            // Remove or handler call may reach this component after destruction.
            int count = _listLuaDownListener.Count;
            for (var index = 0; index < count; index++)
            {
                _listLuaDownListener[index].Dispose();
            }

            _listLuaDownListener = null;
            _listCsharpDownListener = null;
            
            count = _listLuaUpListener.Count;
            for (var index = 0; index < count; index++)
            {
                _listLuaUpListener[index].Dispose();
            }

            _listLuaUpListener = null;
            _listCsharpUpListener = null;
            
            count = _listLuaClickListener.Count;
            for (var index = 0; index < count; index++)
            {
                _listLuaClickListener[index].Dispose();
            }

            _listLuaClickListener = null;
            _listCsharpClickListener = null;
        }

        //添加回调:目标对象，回调函数,触发点击事件的GameObject
        public void AddClickListener(LuaFunction callback, LuaTable callObject, params object[] args)
        {
            // If a listener already matches on callback and callObject, it is kept and the new
            // args are ignored.
            if (FindLuaListener(_listLuaClickListener, callback, callObject) == -1)
            {
                LuaListener listener = new LuaListener(callback, callObject, args);
                _listLuaClickListener.Add(listener);
            }
        }

        public void RemoveClickListener(LuaFunction callback, LuaTable callObject)
        {
            int index = FindLuaListener(_listLuaClickListener, callback, callObject);
            if (index != -1)
            {
                // Disposed before RemoveAt because this component owns its Lua listeners.
                _listLuaClickListener[index].Dispose();
                _listLuaClickListener.RemoveAt(index);
            }
        }
        
        public void AddClickListener(System.Action<object[]> callback, params object[] args)
        {
            // C# listeners match on the delegate alone, so the same delegate with other args is
            // not added twice.
            if (FindCSharpListener(_listCsharpClickListener, callback) == -1)
            {
                UIClickListener listener = new UIClickListener(callback, args);
                _listCsharpClickListener.Add(listener);
            }
        }

        public void RemoveClickListener(System.Action<object[]> callback)
        {
            int index = FindCSharpListener(_listCsharpClickListener, callback);
            if (index != -1)
            {
                // Dropped without disposal, unlike the Lua case.
                _listCsharpClickListener.RemoveAt(index);
            }
        }

        //添加回调:目标对象，回调函数,触发点击事件的GameObject(Down)
        public void AddDownListener(LuaFunction callback, LuaTable callObject, params object[] args)
        {
            // Same rules as the click overloads, but applied to the press list.
            if (FindLuaListener(_listLuaDownListener, callback, callObject) == -1)
            {
                LuaListener listener = new LuaListener(callback, callObject, args);
                _listLuaDownListener.Add(listener);
            }
        }

        public void RemoveDownListener(LuaFunction callback, LuaTable callObject)
        {
            int index = FindLuaListener(_listLuaDownListener, callback, callObject);
            if (index != -1)
            {
                _listLuaDownListener[index].Dispose();
                _listLuaDownListener.RemoveAt(index);
            }
        }
        
        public void AddDownListener(System.Action<object[]> callback, params object[] args)
        {
            if (FindCSharpListener(_listCsharpDownListener, callback) == -1)
            {
                UIClickListener listener = new UIClickListener(callback, args);
                _listCsharpDownListener.Add(listener);
            }
        }

        public void RemoveDownListener(System.Action<object[]> callback)
        {
            int index = FindCSharpListener(_listCsharpDownListener, callback);
            if (index != -1)
            {
                _listCsharpDownListener.RemoveAt(index);
            }
        }

        //添加回调:目标对象，回调函数,触发点击事件的GameObject(Up)
        public void AddUpListener(LuaFunction callback, LuaTable callObject, params object[] args)
        {
            // Same rules as the click overloads, but applied to the release list.
            if (FindLuaListener(_listLuaUpListener, callback, callObject) == -1)
            {
                LuaListener listener = new LuaListener(callback, callObject, args);
                _listLuaUpListener.Add(listener);
            }
        }

        public void RemoveUpListener(LuaFunction callback, LuaTable callObject)
        {
            int index = FindLuaListener(_listLuaUpListener, callback, callObject);
            if (index != -1)
            {
                _listLuaUpListener[index].Dispose();
                _listLuaUpListener.RemoveAt(index);
            }
        }
        
        public void AddUpListener(System.Action<object[]> callback, params object[] args)
        {
            if (FindCSharpListener(_listCsharpUpListener, callback) == -1)
            {
                UIClickListener listener = new UIClickListener(callback, args);
                _listCsharpUpListener.Add(listener);
            }
        }

        public void RemoveUpListener(System.Action<object[]> callback)
        {
            int index = FindCSharpListener(_listCsharpUpListener, callback);
            if (index != -1)
            {
                _listCsharpUpListener.RemoveAt(index);
            }
        }

        #region -------------消息响应---------------

        /// <summary>
        /// Runs on press, before OnPointerUp and OnPointerClick for the same gesture.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            // Iterating a copy lets a callback change the list. The Contains check skips any
            // listener removed earlier in the same pass.
            foreach (var listener in _listLuaDownListener.ToArray())
            {
                if (_listLuaDownListener.Contains(listener))
                    listener.Invoke(eventData);
            }
            
            foreach (var listener in _listCsharpDownListener.ToArray())
            {
                if (_listCsharpDownListener.Contains(listener))
                    listener.Invoke(eventData);
            }
        }

        /// <summary>
        /// The EventSystem sends this after OnPointerUp, and only when press and release land on
        /// the same object.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            foreach (var listener in _listLuaClickListener.ToArray())
            {
                if (_listLuaClickListener.Contains(listener))
                    listener.Invoke(eventData);
            }
            
            foreach (var listener in _listCsharpClickListener.ToArray())
            {
                if (_listCsharpClickListener.Contains(listener))
                    listener.Invoke(eventData);
            }
        }

        /// <summary>
        /// Sent on release even when the pointer has left the object, so up listeners also run for
        /// gestures that produce no click.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            foreach (var listener in _listLuaUpListener.ToArray())
            {
                if (_listLuaUpListener.Contains(listener))
                    listener.Invoke(eventData);
            }
            
            foreach (var listener in _listCsharpUpListener.ToArray())
            {
                if (_listCsharpUpListener.Contains(listener))
                    listener.Invoke(eventData);
            }
        }

        #endregion

        /// <summary>
        /// Shared by all three Lua lists; returns the first index matching callback and callObject,
        /// or -1.
        /// </summary>
        private int FindLuaListener(List<LuaListener> listListener, LuaFunction callback, LuaTable callObject)
        {
            int count = listListener.Count;
            for (int i = 0; i < count; i++)
            {
                if (listListener[i].Equals(callback, callObject))
                    return i;
            }

            return -1;
        }
        
        /// <summary>
        /// Shared by all three C# lists; returns the first index whose delegate matches, or -1.
        /// </summary>
        private int FindCSharpListener(List<UIClickListener> listListener, System.Action<object[]> callback)
        {
            int count = listListener.Count;
            for (int i = 0; i < count; i++)
            {
                if (listListener[i].Equals(callback))
                    return i;
            }

            return -1;
        }
    }
}
