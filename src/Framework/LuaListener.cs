/*
 * Wraps a Lua function and its self table so C# can call it later. Invoke builds an argument array
 * of the table, the stored arguments and an optional extra value, then calls the function. Equals
 * finds a listener by the same function and table, and Dispose releases both Lua references.
 */
using LuaInterface;

namespace Framework
{
    /// <summary>
    /// A Lua callback with its self table. The call passes the table first, then the stored
    /// arguments, then the argument of Invoke.
    /// </summary>
    public class LuaListener
    {
        private LuaFunction _callback;
        private LuaTable _callObject;
        private object[] _args;

        public LuaListener(LuaFunction callback, LuaTable callObject)
            : this(callback, callObject, new object[0])
        {
        }

        public LuaListener(LuaFunction callback, LuaTable callObject, object[] args)
        {
            _callback = callback;
            _callObject = callObject;
            // A null args array becomes empty so GetCallArgs can always copy it.
            _args = args ?? new object[0];
        }

        public void Invoke()
        {
            _callback.Call(GetCallArgs(0));
        }

        public void Invoke<T>(T arg)
        {
            var callArgs = GetCallArgs(1);
            callArgs[callArgs.Length - 1] = arg;
            _callback.Call(callArgs);
        }

        public bool Equals(LuaFunction callback, LuaTable callObject)
        {
            return Equals(_callback, callback) && Equals(_callObject, callObject);
        }

        public void Dispose()
        {
            _callback.Dispose();
            if (_callObject != null)
            {
                _callObject.Dispose();
            }
        }

        private object[] GetCallArgs(int extra)
        {
            // Example: with two stored arguments and one extra, the array has 4 slots: table,
            // arg1, arg2, then the slot Invoke<T> fills last.
            var callArgs = new object[1 + _args.Length + extra];
            callArgs[0] = _callObject;
            _args.CopyTo(callArgs, 1);
            return callArgs;
        }
    }
}
