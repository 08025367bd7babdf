/*
 * Three listener holders for events with no argument, one typed argument, or an object array, each
 * keeping C# delegates and Lua callback pairs in separate linked lists. Adding ignores a delegate
 * equal to one already present, or a Lua pair that LuaListener.Equals matches. Invoke walks the C#
 * list and then the Lua list front to back, saving each next node before the call.
 * InvokeAndCleanup fires once and then swaps in fresh empty lists.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

namespace Framework
{
    public class EventAction
    {
        private LinkedList<Action> _listCsharpListener = new LinkedList<Action>();
        private LinkedList<LuaListener> _listLuaListener = new LinkedList<LuaListener>();

        /// <summary>
        /// True when either list has an entry, so Lua-only registrations count.
        /// </summary>
        public bool HasListener()
        {
            return _listCsharpListener.Count > 0 || _listLuaListener.Count > 0;
        }

        public void AddListener(Action listener)
        {
            // Contains uses delegate equality, so the same method on the same target counts as a
            // duplicate even when wrapped in a new delegate instance.
            if (!_listCsharpListener.Contains(listener))
                _listCsharpListener.AddLast(listener);
        }

        public void RemoveListener(Action listener)
        {
            // Remove deletes the first equal node; because adds reject duplicates there is at most
            // one.
            if (_listCsharpListener.Contains(listener))
                _listCsharpListener.Remove(listener);
        }

        public void AddListener(LuaFunction callback, LuaTable callObject)
        {
            // FindLuaListener does the matching scan, so adding and removing share one notion of a
            // match.
            if (FindLuaListener(callback, callObject) == null)
                _listLuaListener.AddLast(new LuaListener(callback, callObject));
        }

        public void RemoveListener(LuaFunction callback, LuaTable callObject)
        {
            // Removing a pair that was never added finds no node and does nothing.
            var node = FindLuaListener(callback, callObject);
            if (node != null)
                _listLuaListener.Remove(node);
        }

        public void RemoveAllListener()
        {
            // New lists are created rather than cleared, so an Invoke already walking the old
            // nodes can still follow their links to the end.
            _listCsharpListener = new LinkedList<Action>();
            _listLuaListener = new LinkedList<LuaListener>();
        }

        public void Invoke()
        {
            var node = _listCsharpListener.First;
            while (node != null)
            {
                var next = node.Next;
                // Next is read before the call, so a listener that removes its own node during the
                // call does not end the walk.
                node.Value();
                node = next;
            }

            // Lua listeners run after all C# ones, with the same saved-next walk.
            var node2 = _listLuaListener.First;
            while (node2 != null)
            {
                var next2 = node2.Next;
                node2.Value.Invoke();
                node2 = next2;
            }
        }

        public void InvokeAndCleanup()
        {
            // Any listener registered during this Invoke is dropped too by the reset that follows.
            Invoke();
            RemoveAllListener();
        }

        /// <summary>
        /// Linear scan returning the first node whose LuaListener.Equals accepts the pair, or null
        /// when none does.
        /// </summary>
        private LinkedListNode<LuaListener> FindLuaListener(LuaFunction callback, LuaTable callObject)
        {
            var node = _listLuaListener.First;
            while (node != null)
            {
                if (node.Value.Equals(callback, callObject))
                    return node;
                node = node.Next;
            }

            return null;
        }
    }

    /// <summary>
    /// Same scheme as EventAction, with every C# listener and Lua callback receiving the one
    /// argument passed to Invoke.
    /// </summary>
    public class EventActionT1<T>
    {
        private LinkedList<Action<T>> _listCsharpListener = new LinkedList<Action<T>>();
        private LinkedList<LuaListener> _listLuaListener = new LinkedList<LuaListener>();

        public bool HasListener()
        {
            return _listCsharpListener.Count > 0 || _listLuaListener.Count > 0;
        }

        public void AddListener(Action<T> listener)
        {
            if (!_listCsharpListener.Contains(listener))
                _listCsharpListener.AddLast(listener);
        }

        public void RemoveListener(Action<T> listener)
        {
            if (_listCsharpListener.Contains(listener))
                _listCsharpListener.Remove(listener);
        }

        public void AddListener(LuaFunction callback, LuaTable callObject)
        {
            if (FindLuaListener(callback, callObject) == null)
                _listLuaListener.AddLast(new LuaListener(callback, callObject));
        }

        public void RemoveListener(LuaFunction callback, LuaTable callObject)
        {
            var node = FindLuaListener(callback, callObject);
            if (node != null)
                _listLuaListener.Remove(node);
        }

        public void RemoveAllListener()
        {
            _listCsharpListener = new LinkedList<Action<T>>();
            _listLuaListener = new LinkedList<LuaListener>();
        }

        public void Invoke(T arg)
        {
            var node = _listCsharpListener.First;
            while (node != null)
            {
                var next = node.Next;
                node.Value(arg);
                node = next;
            }

            var node2 = _listLuaListener.First;
            while (node2 != null)
            {
                var next2 = node2.Next;
                // The argument reaches Lua through the generic Invoke, with T as its type
                // parameter.
                node2.Value.Invoke<T>(arg);
                node2 = next2;
            }
        }

        public void InvokeAndCleanup(T arg)
        {
            Invoke(arg);
            RemoveAllListener();
        }

        private LinkedListNode<LuaListener> FindLuaListener(LuaFunction callback, LuaTable callObject)
        {
            var node = _listLuaListener.First;
            while (node != null)
            {
                if (node.Value.Equals(callback, callObject))
                    return node;
                node = node.Next;
            }

            return null;
        }
    }

    /// <summary>
    /// Same scheme for a variable argument list: the params array from Invoke is handed as the same
    /// instance to every C# listener and to each Lua callback as one object array.
    /// </summary>
    public class EventActionTn
    {
        private LinkedList<Action<object[]>> _listCsharpListener = new LinkedList<Action<object[]>>();
        private LinkedList<LuaListener> _listLuaListener = new LinkedList<LuaListener>();

        public bool HasListener()
        {
            return _listCsharpListener.Count > 0 || _listLuaListener.Count > 0;
        }

        public void AddListener(Action<object[]> listener)
        {
            if (!_listCsharpListener.Contains(listener))
                _listCsharpListener.AddLast(listener);
        }

        public void RemoveListener(Action<object[]> listener)
        {
            if (_listCsharpListener.Contains(listener))
                _listCsharpListener.Remove(listener);
        }

        public void AddListener(LuaFunction callback, LuaTable callObject)
        {
            if (FindLuaListener(callback, callObject) == null)
                _listLuaListener.AddLast(new LuaListener(callback, callObject));
        }

        public void RemoveListener(LuaFunction callback, LuaTable callObject)
        {
            var node = FindLuaListener(callback, callObject);
            if (node != null)
                _listLuaListener.Remove(node);
        }

        public void RemoveAllListener()
        {
            _listCsharpListener = new LinkedList<Action<object[]>>();
            _listLuaListener = new LinkedList<LuaListener>();
        }

        public void Invoke(params object[] arg)
        {
            var node = _listCsharpListener.First;
            while (node != null)
            {
                var next = node.Next;
                // All listeners share this one array, so a listener that writes into it changes
                // what later listeners see.
                node.Value(arg);
                node = next;
            }

            var node2 = _listLuaListener.First;
            while (node2 != null)
            {
                var next2 = node2.Next;
                node2.Value.Invoke<object[]>(arg);
                node2 = next2;
            }
        }

        /// <summary>
        /// A call with no arguments passes an empty array, not null.
        /// </summary>
        public void InvokeAndCleanup(params object[] arg)
        {
            Invoke(arg);
            RemoveAllListener();
        }

        private LinkedListNode<LuaListener> FindLuaListener(LuaFunction callback, LuaTable callObject)
        {
            var node = _listLuaListener.First;
            while (node != null)
            {
                if (node.Value.Equals(callback, callObject))
                    return node;
                node = node.Next;
            }

            return null;
        }
    }
}
