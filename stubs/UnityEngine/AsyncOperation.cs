// Stand-in for the Unity engine (UnityEngine.AsyncOperation): an operation whose completion (the
// `completed` event) is raised on the main thread during EngineLoop.RunFrame once its work is
// ready; a handler added after completion is called at once, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        private static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();
        private Action<AsyncOperation> _completed;
        private readonly Func<bool> _ready;

        internal AsyncOperation(Func<bool> ready)
        {
            _ready = ready;
            _pending.Add(this);
        }

        private bool _done;

        public virtual float progress
        {
            get { return _done ? 1f : 0f; }
        }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (_done)
                {
                    value(this);
                }
                else
                {
                    _completed += value;
                }
            }
            remove { _completed -= value; }
        }

        internal static void RaiseFinished()
        {
            foreach (AsyncOperation op in _pending.ToArray())
            {
                if (op._ready())
                {
                    _pending.Remove(op);
                    op._done = true;
                    try
                    {
                        op._completed?.Invoke(op);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        internal static void ResetAll()
        {
            _pending.Clear();
        }
    }
}
