// Stand-in for ToLua (LuaInterface.LuaState) on KeraLua 1.4.11 (Lua 5.4): runs Lua chunks and
// registers the generated bindings. BeginModule/BeginClass/RegFunction/RegVar/RegConstant/BeginEnum
// make a class reachable as Module.Class; instances are userdata holding an object id, with the
// class table as metatable, and a base class is searched for inherited members. Bound C# functions
// never raise a Lua error themselves (lua_error would longjmp through managed frames): they return
// an error marker and the message, and a small Lua trampoline turns that into error().
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        internal const int Magic = 0x4C756144;
        internal static readonly IntPtr ErrorMarker = new IntPtr(0x7E770001);

        private const string Bootstrap = @"
local ERR, gc, tostr, log = ...
local rawget, rawequal, error, select, tostring = rawget, rawequal, error, select, tostring
local getters, setters, bases = {}, {}, {}

local function check(...)
    if rawequal((...), ERR) then
        error(select(2, ...), 2)
    end
    return ...
end

local function wrap(cf)
    return function(...) return check(cf(...)) end
end

local function missing(k)
    error('field or property ' .. tostring(k) .. ' does not exist', 3)
end

local H = {}

function H.newclass(module, name)
    local cls = {}
    getters[cls], setters[cls] = {}, {}
    cls.__index = function(obj, k)
        local c = cls
        repeat
            local v = rawget(c, k)
            if v ~= nil then return v end
            local g = getters[c][k]
            if g then return g(obj) end
            c = bases[c]
        until c == nil
        missing(k)
    end
    cls.__newindex = function(obj, k, v)
        local c = cls
        repeat
            local s = setters[c][k]
            if s then return s(obj, v) end
            c = bases[c]
        until c == nil
        missing(k)
    end
    cls.__gc = gc
    cls.__tostring = wrap(tostr)
    cls.__name = name
    setmetatable(cls, { __index = function(t, k)
        local c = cls
        repeat
            local g = getters[c][k]
            if g then return g() end
            c = bases[c]
            local v = c and rawget(c, k)
            if v ~= nil then return v end
        until c == nil
        missing(k)
    end })
    if module then rawset(module, name, cls) end
    return cls
end

function H.setbase(cls, base) bases[cls] = base end
function H.regfunc(cls, name, cf) rawset(cls, name, wrap(cf)) end
function H.regvar(cls, name, get, set)
    getters[cls][name] = get and wrap(get)
    setters[cls][name] = set and wrap(set)
end
function H.traceback(msg)
    if type(msg) ~= 'string' then return msg end
    return debug.traceback(msg, 2)
end

print = function(...)
    local t = {}
    for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
    log(table.concat(t, '\t'))
end

return H
";

        private static readonly Dictionary<IntPtr, LuaState> _states = new Dictionary<IntPtr, LuaState>();
        private static readonly List<LuaCSFunction> _functions = new List<LuaCSFunction>();
        private static readonly Dictionary<LuaCSFunction, int> _functionIds = new Dictionary<LuaCSFunction, int>();
        private static readonly KeraLua.LuaFunction _dispatch = Dispatch;

        internal Lua lua;
        private readonly Dictionary<int, object> _objects = new Dictionary<int, object>();
        private readonly Dictionary<object, int> _objectIds = new Dictionary<object, int>(new ObjectComparer());
        private readonly Dictionary<Type, int> _classRefs = new Dictionary<Type, int>();
        private readonly Dictionary<Type, Type> _classBases = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, int> _metaCache = new Dictionary<Type, int>();
        private readonly List<string> _searchPaths = new List<string>();
        private int _nextId;
        private int _boxesRef;
        private int _helpersRef;
        private int _objectMetaRef;
        private int _tracebackRef;

        public LuaState()
        {
            lua = new Lua(true);
            _states[lua.Handle] = this;

            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            _boxesRef = lua.Ref(LuaRegistry.Index);

            CheckStatus(lua.LoadString(Bootstrap, "=tolua"));
            lua.PushLightUserData(ErrorMarker);
            PushFunction(lua, Collect);
            PushFunction(lua, ToLua.op_ToString);
            PushFunction(lua, Log);
            CheckStatus(lua.PCall(4, 1, 0));
            _helpersRef = lua.Ref(LuaRegistry.Index);

            lua.RawGetInteger(LuaRegistry.Index, _helpersRef);
            lua.GetField(-1, "traceback");
            _tracebackRef = lua.Ref(LuaRegistry.Index);
            lua.Pop(1);

            CallHelper("newclass", () => { lua.PushNil(); lua.PushString("object"); }, 2, 1);
            _objectMetaRef = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// Get and set both treat the name as a single global, so a dotted path such as a.b reads
        /// or writes the global named "a.b". ToLua's LuaState indexer walks dotted paths through
        /// nested tables.
        /// </summary>
        public object this[string name]
        {
            get
            {
                lua.GetGlobal(name);
                object value = ToLua.ToVarObject(lua.Handle, -1);
                lua.Pop(1);
                return value;
            }
            set
            {
                ToLua.Push(lua.Handle, value);
                lua.SetGlobal(name);
            }
        }

        public void AddSearchPath(string path)
        {
            _searchPaths.Add(path);
            lua.GetGlobal("package");
            lua.PushString(string.Join(";", _searchPaths.ConvertAll(p => Path.Combine(p, "?.lua"))));
            lua.SetField(-2, "path");
            lua.Pop(1);
        }

        public void DoFile(string fileName)
        {
            foreach (var path in _searchPaths)
            {
                string fullPath = Path.Combine(path, fileName);
                if (File.Exists(fullPath))
                {
                    DoString(File.ReadAllText(fullPath), "@" + fullPath);
                    return;
                }
            }

            throw new LuaException("cannot open " + fileName);
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            int top = lua.GetTop();
            try
            {
                lua.RawGetInteger(LuaRegistry.Index, _tracebackRef);
                CheckStatus(lua.LoadString(chunk, chunkName));
                CheckStatus(lua.PCall(0, 0, top + 1));
            }
            finally
            {
                lua.SetTop(top);
            }
        }

        public LuaFunction GetFunction(string name)
        {
            // Each call makes a new registry reference and a new handle, and the name is read as a
            // single global with no dotted path. ToLua's GetFunction resolves dotted names and
            // keeps one LuaFunction per name.
            lua.GetGlobal(name);
            if (lua.Type(-1) != LuaType.Function)
            {
                lua.Pop(1);
                return null;
            }

            return new LuaFunction(this, lua.Ref(LuaRegistry.Index));
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
                return;
            }

            lua.PushString(name);
            lua.RawGet(-2);
            if (lua.Type(-1) != LuaType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                lua.PushString(name);
                lua.PushCopy(-2);
                lua.RawSet(-4);
            }
        }

        public void EndModule()
        {
            lua.Pop(1);
        }

        public void BeginClass(Type type, Type baseType, string name = null)
        {
            string className = name ?? type.Name;
            CallHelper("newclass", () => { lua.PushCopy(-2); lua.PushString(className); }, 2, 1);
            lua.PushCopy(-1);
            _classRefs[type] = lua.Ref(LuaRegistry.Index);
            _classBases[type] = baseType;
            _metaCache.Clear();
        }

        public void EndClass()
        {
            lua.Pop(1);
            foreach (var pair in _classBases)
            {
                Type baseType = pair.Value;
                while (baseType != null && !_classRefs.ContainsKey(baseType))
                {
                    baseType = baseType.BaseType;
                }

                if (baseType != null)
                {
                    CallHelper("setbase", () =>
                    {
                        lua.RawGetInteger(LuaRegistry.Index, _classRefs[pair.Key]);
                        lua.RawGetInteger(LuaRegistry.Index, _classRefs[baseType]);
                    }, 2, 0);
                }
            }
        }

        public void BeginEnum(Type type)
        {
            BeginClass(type, null);
        }

        public void EndEnum()
        {
            EndClass();
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            CallHelper("regfunc", () =>
            {
                lua.PushCopy(-2);
                lua.PushString(name);
                PushFunction(lua, func);
            }, 3, 0);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            CallHelper("regvar", () =>
            {
                lua.PushCopy(-2);
                lua.PushString(name);
                PushFunction(lua, get);
                PushFunction(lua, set);
            }, 4, 0);
        }

        public void RegConstant(string name, double value)
        {
            lua.PushString(name);
            if (value == Math.Floor(value))
            {
                lua.PushInteger((long)value);
            }
            else
            {
                lua.PushNumber(value);
            }

            lua.RawSet(-3);
        }

        public void Dispose()
        {
            if (lua == null)
            {
                return;
            }

            lua.Close();
            _states.Remove(lua.Handle);
            _objects.Clear();
            _objectIds.Clear();
            lua = null;
        }

        internal static LuaState Get(IntPtr L)
        {
            var thread = Lua.FromIntPtr(L);
            LuaState state;
            if (thread == null || !_states.TryGetValue(thread.MainThread.Handle, out state))
            {
                throw new LuaException("no LuaState for this thread");
            }

            return state;
        }

        internal void PushUserData(Lua l, object obj)
        {
            int id;
            l.RawGetInteger(LuaRegistry.Index, _boxesRef);
            if (_objectIds.TryGetValue(obj, out id))
            {
                if (l.RawGetInteger(-1, id) != LuaType.Nil)
                {
                    l.Remove(-2);
                    return;
                }

                l.Pop(1);
            }

            id = ++_nextId;
            IntPtr block = l.NewUserData(8);
            Marshal.WriteInt32(block, Magic);
            Marshal.WriteInt32(block, 4, id);
            l.RawGetInteger(LuaRegistry.Index, GetMetaRef(obj.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
            _objects[id] = obj;
            _objectIds[obj] = id;
        }

        internal object GetUserData(Lua l, int index)
        {
            object obj;
            int id = GetUserDataId(l, index);
            return id != 0 && _objects.TryGetValue(id, out obj) ? obj : null;
        }

        internal void PCall(int argCount, int resultCount)
        {
            int handler = lua.GetTop() - argCount;
            lua.RawGetInteger(LuaRegistry.Index, _tracebackRef);
            lua.Insert(handler);
            var status = lua.PCall(argCount, resultCount, handler);
            lua.Remove(handler);
            if (status != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException(message);
            }
        }

        private static int GetUserDataId(Lua l, int index)
        {
            if (l.Type(index) != LuaType.UserData || l.RawLen(index) != 8)
            {
                return 0;
            }

            IntPtr block = l.ToUserData(index);
            return Marshal.ReadInt32(block) == Magic ? Marshal.ReadInt32(block, 4) : 0;
        }

        private int GetMetaRef(Type type)
        {
            int reference;
            if (_metaCache.TryGetValue(type, out reference))
            {
                return reference;
            }

            reference = _objectMetaRef;
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (_classRefs.TryGetValue(t, out reference))
                {
                    break;
                }

                reference = _objectMetaRef;
            }

            _metaCache[type] = reference;
            return reference;
        }

        private void CallHelper(string name, Action pushArgs, int argCount, int resultCount)
        {
            lua.RawGetInteger(LuaRegistry.Index, _helpersRef);
            lua.GetField(-1, name);
            lua.Remove(-2);
            pushArgs();
            CheckStatus(lua.PCall(argCount, resultCount, 0));
        }

        private void CheckStatus(LuaStatus status)
        {
            if (status != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException(message);
            }
        }

        private static void PushFunction(Lua l, LuaCSFunction func)
        {
            if (func == null)
            {
                l.PushNil();
                return;
            }

            int id;
            if (!_functionIds.TryGetValue(func, out id))
            {
                id = _functions.Count;
                _functions.Add(func);
                _functionIds[func] = id;
            }

            l.PushInteger(id);
            l.PushCClosure(_dispatch, 1);
        }

        private static int Dispatch(IntPtr L)
        {
            try
            {
                var l = Lua.FromIntPtr(L);
                return _functions[(int)l.ToInteger(Lua.UpValueIndex(1))](L);
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        private static int Collect(IntPtr L)
        {
            var l = Lua.FromIntPtr(L);
            LuaState state;
            int id = GetUserDataId(l, 1);
            if (id == 0 || !_states.TryGetValue(l.MainThread.Handle, out state))
            {
                return 0;
            }

            object obj;
            if (state._objects.TryGetValue(id, out obj))
            {
                state._objects.Remove(id);
                int current;
                if (state._objectIds.TryGetValue(obj, out current) && current == id)
                {
                    state._objectIds.Remove(obj);
                }
            }

            return 0;
        }

        private static int Log(IntPtr L)
        {
            UnityEngine.Debug.Log(ToLua.ToString(L, 1));
            return 0;
        }

        private class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return a.GetType().IsValueType ? a.Equals(b) : ReferenceEquals(a, b);
            }

            public int GetHashCode(object obj)
            {
                return obj.GetType().IsValueType ? obj.GetHashCode() : RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
