// Stand-in for ToLua (LuaInterface.LuaFunction, LuaTable, LuaException) on KeraLua: a C# handle on
// a Lua function or table kept in the Lua registry. Two handles are equal when they hold the same
// Lua value. Call runs the function in protected mode; a Lua error comes back as a LuaException.
using System;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        internal LuaState _state;
        internal int _reference;

        internal LuaBaseRef(LuaState state, int reference)
        {
            _state = state;
            _reference = reference;
        }

        internal bool IsAlive
        {
            get { return _state != null && _state.lua != null; }
        }

        internal void Push(Lua l)
        {
            l.RawGetInteger(LuaRegistry.Index, _reference);
        }

        public void Dispose()
        {
            if (IsAlive)
            {
                _state.lua.Unref(LuaRegistry.Index, _reference);
            }

            _state = null;
        }

        public override bool Equals(object obj)
        {
            var other = obj as LuaBaseRef;
            if (other == null || !IsAlive || other._state != _state)
            {
                return false;
            }

            Lua l = _state.lua;
            Push(l);
            other.Push(l);
            bool equal = l.RawEqual(-1, -2);
            l.Pop(2);
            return equal;
        }

        public override int GetHashCode()
        {
            if (!IsAlive)
            {
                return 0;
            }

            Push(_state.lua);
            int hash = _state.lua.ToPointer(-1).GetHashCode();
            _state.lua.Pop(1);
            return hash;
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        /// <summary>
        /// Call here returns nothing and takes no result from Lua, while ToLua's LuaFunction also
        /// has Invoke overloads that return a result.
        /// </summary>
        public void Call(params object[] args)
        {
            if (!IsAlive)
            {
                throw new LuaException("the Lua function was disposed");
            }

            Lua l = _state.lua;
            int top = l.GetTop();
            l.CheckStack(args.Length + 3);
            Push(l);
            foreach (object arg in args)
            {
                ToLua.Push(l.Handle, arg);
            }

            try
            {
                _state.PCall(args.Length, 0);
            }
            finally
            {
                l.SetTop(top);
            }
        }
    }

    /// <summary>
    /// This LuaTable is only a handle with no members, while ToLua's LuaTable also reads and writes
    /// fields through indexers.
    /// </summary>
    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
