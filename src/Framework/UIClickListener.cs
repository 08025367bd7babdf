/*
 * Binds a callback to a fixed argument array. Each Invoke builds a fresh object[] from the bound
 * arguments plus an optional event argument and passes it to the callback.
 */
using System.Collections.Generic;
using System;

namespace Framework
{
    public class UIClickListener
    {
        private Action<object[]> _callback;
        private object[] _args;
        /// <summary>
        /// Reused buffer that PushArgs clears on every call. ToArray gives the callback its own
        /// copy.
        /// </summary>
        private readonly List<object> _listArg = new List<object>(20);


        public UIClickListener(Action<object[]> callback, object[] args)
        {
            _callback = callback;
            _args = args;
        }

        /// <summary>
        /// With bound args {"a",1}, Invoke() passes {"a",1} and Invoke(5) passes {"a",1,5}. Null
        /// bound args contribute nothing.
        /// </summary>
        public void Invoke()
        {
            PushArgs();
            _callback(_listArg.ToArray());
        }

        public void Invoke<T1>(T1 arg)
        {
            PushArgs();
            _listArg.Add(arg);
            _callback(_listArg.ToArray());
        }

        private void PushArgs()
        {
            _listArg.Clear();
            if (_args!= null)
            {
                _listArg.AddRange(_args);
            }
        }

        /// <summary>
        /// Compares delegates by value, meaning the same method and target.
        /// </summary>
        public bool Equals(Action<object[]> callback)
        {
            return this._callback == callback;
        }
    }
}
