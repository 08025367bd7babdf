/*
 * Fans out pointer press, drag and release on a UI object to registered callbacks, kept in
 * separate Lua and C# lists for each of the three phases. Pointer down runs the begin listeners
 * and pointer up runs the end listeners, because the class hooks IPointerDownHandler and
 * IPointerUpHandler rather than the begin/end drag interfaces. OnDrag is fed by IDragHandler.
 * Registration is deduplicated per list, and OnDestroy disposes the Lua listeners and drops all
 * lists.
 */
using System;

using System.Collections.Generic;

using LuaInterface;

using UnityEngine;

using UnityEngine.EventSystems;



namespace Framework

{

    public class DragTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler

    {

        /// <summary>
        /// Lua wrappers are disposed on removal and in OnDestroy; the C# lists only drop their
        /// entries.
        /// </summary>
        private List<LuaListener> _listLuaBeginListener = new List<LuaListener>();



        private List<LuaListener> _listLuaDragListener = new List<LuaListener>();



        private List<LuaListener> _listLuaEndListener = new List<LuaListener>();



        private List<UIClickListener> _listCsharpBeginListener = new List<UIClickListener>();



        private List<UIClickListener> _listCsharpDragListener = new List<UIClickListener>();



        private List<UIClickListener> _listCsharpEndListener = new List<UIClickListener>();



        /// <summary>
        /// Returns the trigger already on the object, adding one only if none exists, so repeated
        /// calls share one set of lists.
        /// </summary>
        public static DragTrigger Get(Transform transform)

        {

            DragTrigger listener = transform.GetComponent<DragTrigger>();

            if (listener == null) listener = transform.gameObject.AddComponent<DragTrigger>();



            return listener;

        }



        /// <summary>
        /// Only the Lua wrappers get Dispose; C# entries are dropped with their lists, and every
        /// list is set to null afterwards.
        /// </summary>
        private void OnDestroy()

        {

            for (int i = 0; i < _listLuaBeginListener.Count; i++)

            {

                _listLuaBeginListener[i].Dispose();

            }

            _listLuaBeginListener = null;

            _listCsharpBeginListener = null;



            for (int i = 0; i < _listLuaDragListener.Count; i++)

            {

                _listLuaDragListener[i].Dispose();

            }

            _listLuaDragListener = null;

            _listCsharpDragListener = null;



            for (int i = 0; i < _listLuaEndListener.Count; i++)

            {

                _listLuaEndListener[i].Dispose();

            }

            _listLuaEndListener = null;

            _listCsharpEndListener = null;

        }



        /// <summary>
        /// A callback already registered with the same call object is ignored, so a second call
        /// cannot change the stored args; remove it first to replace them.
        /// </summary>
        public void AddBeginListener(LuaFunction callback, LuaTable callObject, params object[] args)

        {

            if (FindLuaListener(_listLuaBeginListener, callback, callObject) == -1)

            {

                LuaListener luaListener = new LuaListener(callback, callObject, args);

                _listLuaBeginListener.Add(luaListener);

            }

        }



        /// <summary>
        /// Disposes the wrapper before removing it; nothing happens when the pair was never added.
        /// </summary>
        public void RemoveBeginListener(LuaFunction callback, LuaTable callObject)

        {

            var index = FindLuaListener(_listLuaBeginListener, callback, callObject);

            if (index != -1)

            {

                _listLuaBeginListener[index].Dispose();

                _listLuaBeginListener.RemoveAt(index);

            }

        }



        /// <summary>
        /// Deduplicated on the delegate alone; the args are stored in the wrapper created for it.
        /// </summary>
        public void AddBeginListener(Action<object[]> callback, params object[] args)

        {

            if (FindCSharpListener(_listCsharpBeginListener, callback) == -1)

            {

                UIClickListener CsharpListener = new UIClickListener(callback, args);

                _listCsharpBeginListener.Add(CsharpListener);

            }

        }



        /// <summary>
        /// C# wrappers are removed without Dispose.
        /// </summary>
        public void RemoveBeginListener(Action<object[]> callback)

        {

            var index = FindCSharpListener(_listCsharpBeginListener, callback);

            if (index != -1)

            {

                _listCsharpBeginListener.RemoveAt(index);

            }

        }



        /// <summary>
        /// Same registration rules as AddBeginListener, for the drag phase.
        /// </summary>
        public void AddDragListener(LuaFunction callback, LuaTable callObject, params object[] args)

        {

            if (FindLuaListener(_listLuaDragListener, callback, callObject) == -1)

            {

                LuaListener luaListener = new LuaListener(callback, callObject, args);

                _listLuaDragListener.Add(luaListener);

            }

        }



        public void RemoveDragListener(LuaFunction callback, LuaTable callObject)

        {

            var index = FindLuaListener(_listLuaDragListener, callback, callObject);

            if (index != -1)

            {

                _listLuaDragListener[index].Dispose();

                _listLuaDragListener.RemoveAt(index);

            }

        }



        public void AddDragListener(Action<object[]> callback, params object[] args)

        {

            if (FindCSharpListener(_listCsharpDragListener, callback) == -1)

            {

                UIClickListener CsharpListener = new UIClickListener(callback, args);

                _listCsharpDragListener.Add(CsharpListener);

            }

        }



        public void RemoveDragListener(Action<object[]> callback)

        {

            var index = FindCSharpListener(_listCsharpDragListener, callback);

            if (index != -1)

            {

                _listCsharpDragListener.RemoveAt(index);

            }

        }



        /// <summary>
        /// End listeners run on pointer up, whether or not the pointer moved.
        /// </summary>
        public void AddEndListener(LuaFunction callback, LuaTable callObject, params object[] args)

        {

            if (FindLuaListener(_listLuaEndListener, callback, callObject) == -1)

            {

                LuaListener luaListener = new LuaListener(callback, callObject, args);

                _listLuaEndListener.Add(luaListener);

            }

        }



        public void RemoveEndListener(LuaFunction callback, LuaTable callObject)

        {

            var index = FindLuaListener(_listLuaEndListener, callback, callObject);

            if (index != -1)

            {

                _listLuaEndListener[index].Dispose();

                _listLuaEndListener.RemoveAt(index);

            }

        }



        public void AddEndListener(Action<object[]> callback, params object[] args)

        {

            if (FindCSharpListener(_listCsharpEndListener, callback) == -1)

            {

                UIClickListener CsharpListener = new UIClickListener(callback, args);

                _listCsharpEndListener.Add(CsharpListener);

            }

        }



        public void RemoveEndListener(Action<object[]> callback)

        {

            var index = FindCSharpListener(_listCsharpEndListener, callback);

            if (index != -1)

            {

                _listCsharpEndListener.RemoveAt(index);

            }

        }



        //响应指针按下事件

        public void OnPointerDown(PointerEventData eventData)

        {

            // A press counts as the start of a drag, so begin listeners fire on every press, even
            // one that never moves.
            OnBeginDrag(eventData);

        }



        //响应指针抬起事件

        public void OnPointerUp(PointerEventData eventData)

        {

            // Release always ends the gesture, including after a press with no drag.
            OnEndDrag(eventData);



        }



        //响应开始拖拽

        public void OnBeginDrag(PointerEventData eventData)

        {

            // Each list is copied first, so a listener added during dispatch waits for the next
            // event, and one removed during it is skipped.
            // Lua listeners are always called before native ones.
            foreach (var listener in _listLuaBeginListener.ToArray())

            {

                if (_listLuaBeginListener.Contains(listener))

                    listener.Invoke(eventData);

            }



            foreach (var listener in _listCsharpBeginListener.ToArray())

            {

                if (_listCsharpBeginListener.Contains(listener))

                    listener.Invoke(eventData);

            }

        }



        //响应拖拽

        public void OnDrag(PointerEventData eventData)

        {

            // Same snapshot and recheck as OnBeginDrag: a listener removed by an earlier one in
            // this pass does not run.
            foreach (var listener in _listLuaDragListener.ToArray())

            {

                if (_listLuaDragListener.Contains(listener))

                    listener.Invoke(eventData);

            }



            foreach (var listener in _listCsharpDragListener.ToArray())

            {

                if (_listCsharpDragListener.Contains(listener))

                    listener.Invoke(eventData);

            }

        }



        //响应结束拖拽

        public void OnEndDrag(PointerEventData eventData)

        {

            // Runs on pointer up, with the same snapshot rule.
            foreach (var listener in _listLuaEndListener.ToArray())

            {

                if (_listLuaEndListener.Contains(listener))

                    listener.Invoke(eventData);

            }



            foreach (var listener in _listCsharpEndListener.ToArray())

            {

                if (_listCsharpEndListener.Contains(listener))

                    listener.Invoke(eventData);

            }

        }



        /// <summary>
        /// Linear search comparing each stored listener with the callback and call object. Returns
        /// its index or -1, which the Add methods use to reject duplicates and the Remove methods
        /// use to skip absent ones.
        /// </summary>
        private int FindLuaListener(List<LuaListener> listListener, LuaInterface.LuaFunction callback, LuaInterface.LuaTable callObject)

        {

            int count = listListener.Count;

            for (int i = 0; i < count; i++)

            {

                if (listListener[i].Equals(callback, callObject))

                {

                    return i;

                }

            }



            return -1;

        }



        /// <summary>
        /// Same as FindLuaListener, matching on the delegate only.
        /// </summary>
        private int FindCSharpListener(List<UIClickListener> listListener, Action<object[]> callback)

        {

            int count = listListener.Count;

            for (int i = 0; i < count; i++)

            {

                if (listListener[i].Equals(callback))

                {

                    return i;

                }

            }



            return -1;

        }

    }

}
