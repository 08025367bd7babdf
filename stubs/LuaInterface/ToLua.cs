// Stand-in for ToLua (LuaInterface.ToLua, TypeChecker, TypeTraits, StackTraits) on KeraLua: moves
// values between the Lua stack and C#. Strings, numbers, booleans, functions and tables map to their
// C# forms; a Vector2 goes to Lua as a table {x, y} and a Color comes from a table {r, g, b, a};
// every other object is a userdata carrying the object (registered or not). Failed checks throw a
// LuaException, which the bindings turn into a Lua error.
using System;
using System.Reflection;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = Lua.FromIntPtr(L).GetTop();
            if (top != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
            }
        }

        public static object CheckObject<T>(IntPtr L, int pos)
        {
            return CheckObject(L, pos, typeof(T));
        }

        public static object CheckObject(IntPtr L, int pos, Type type)
        {
            var l = Lua.FromIntPtr(L);
            object obj = l.Type(pos) == LuaType.UserData ? LuaState.Get(L).GetUserData(l, pos) : null;
            if (!type.IsInstanceOfType(obj))
            {
                throw ArgError(l, pos, type.Name);
            }

            return obj;
        }

        public static string CheckString(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            var luaType = l.Type(pos);
            if (luaType != LuaType.String && luaType != LuaType.Nil)
            {
                throw ArgError(l, pos, "string");
            }

            return ToString(L, pos);
        }

        public static object CheckDelegate<T>(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            switch (l.Type(pos))
            {
                case LuaType.Nil:
                    return null;
                case LuaType.Function:
                    return MakeDelegate(typeof(T), ToLuaFunction(L, pos));
                default:
                    return CheckObject(L, pos, typeof(T));
            }
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            var luaType = Lua.FromIntPtr(L).Type(pos);
            if (luaType != LuaType.Function && luaType != LuaType.Nil)
            {
                throw ArgError(Lua.FromIntPtr(L), pos, "function");
            }

            return ToLuaFunction(L, pos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int pos)
        {
            var luaType = Lua.FromIntPtr(L).Type(pos);
            if (luaType != LuaType.Table && luaType != LuaType.Nil)
            {
                throw ArgError(Lua.FromIntPtr(L), pos, "table");
            }

            return ToLuaTable(L, pos);
        }

        public static void Push(IntPtr L, object obj)
        {
            var l = Lua.FromIntPtr(L);
            if (obj == null || (obj is UnityEngine.Object && (UnityEngine.Object)obj == null))
            {
                l.PushNil();
            }
            else if (obj is string)
            {
                l.PushString((string)obj);
            }
            else if (obj is bool)
            {
                l.PushBoolean((bool)obj);
            }
            else if (obj is float || obj is double)
            {
                l.PushNumber(Convert.ToDouble(obj));
            }
            else if (obj.GetType().IsPrimitive)
            {
                l.PushInteger(Convert.ToInt64(obj));
            }
            else if (obj is LuaBaseRef)
            {
                ((LuaBaseRef)obj).Push(l);
            }
            else if (obj is Vector2)
            {
                // The vector goes to Lua as a plain table with number fields x and y and no
                // metatable, so Lua code cannot call Vector2 methods on it. ToLua pushes a Vector2
                // with its Lua-side Vector2 metatable.
                var v = (Vector2)obj;
                l.NewTable();
                l.PushNumber(v.x);
                l.SetField(-2, "x");
                l.PushNumber(v.y);
                l.SetField(-2, "y");
            }
            else
            {
                // A Color has no case above and arrives here as userdata, though ToColor reads
                // either form back. ToLua pushes a Color as a table with its Lua-side Color
                // metatable.
                LuaState.Get(L).PushUserData(l, obj);
            }
        }

        public static void PushObject(IntPtr L, object obj)
        {
            if (obj == null)
            {
                Lua.FromIntPtr(L).PushNil();
                return;
            }

            LuaState.Get(L).PushUserData(Lua.FromIntPtr(L), obj);
        }

        public static void PushSealed<T>(IntPtr L, T obj)
        {
            StackTraits<T>.Push(L, obj);
        }

        public static Color ToColor(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            if (l.Type(pos) != LuaType.Table)
            {
                return (Color)CheckObject(L, pos, typeof(Color));
            }

            pos = l.AbsIndex(pos);
            float[] rgba = new float[4];
            string[] names = { "r", "g", "b", "a" };
            for (int i = 0; i < 4; i++)
            {
                l.PushString(names[i]);
                l.RawGet(pos);
                rgba[i] = (float)l.ToNumber(-1);
                l.Pop(1);
            }

            return new Color(rgba[0], rgba[1], rgba[2], rgba[3]);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            if (l.Type(pos) != LuaType.Function)
            {
                return null;
            }

            l.PushCopy(pos);
            return new LuaFunction(LuaState.Get(L), l.Ref(LuaRegistry.Index));
        }

        public static LuaTable ToLuaTable(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            if (l.Type(pos) != LuaType.Table)
            {
                return null;
            }

            l.PushCopy(pos);
            return new LuaTable(LuaState.Get(L), l.Ref(LuaRegistry.Index));
        }

        public static object ToObject(IntPtr L, int pos)
        {
            return ToVarObject(L, pos);
        }

        public static object[] ToParamsObject(IntPtr L, int pos, int count)
        {
            var list = new object[Math.Max(count, 0)];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = ToVarObject(L, pos + i);
            }

            return list;
        }

        public static string ToString(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            var luaType = l.Type(pos);
            return luaType == LuaType.String || luaType == LuaType.Number ? l.ToString(pos, false) : null;
        }

        public static object ToVarObject(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            switch (l.Type(pos))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(pos);
                case LuaType.Number:
                    return l.ToNumber(pos);
                case LuaType.String:
                    return l.ToString(pos, false);
                case LuaType.Function:
                    return ToLuaFunction(L, pos);
                case LuaType.Table:
                    return ToLuaTable(L, pos);
                case LuaType.UserData:
                    return LuaState.Get(L).GetUserData(l, pos);
                default:
                    return null;
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            Lua.FromIntPtr(L).PushString(obj != null ? obj.ToString() : "null");
            return 1;
        }

        internal static LuaException ArgError(Lua l, int pos, string expected)
        {
            string got = l.Type(pos) == LuaType.UserData ? "userdata" : l.TypeName(l.Type(pos));
            object obj = l.Type(pos) == LuaType.UserData ? LuaState.Get(l.Handle).GetUserData(l, pos) : null;
            if (obj != null)
            {
                got = obj.GetType().Name;
            }

            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, got));
        }

        private static Delegate MakeDelegate(Type type, LuaFunction func)
        {
            if (type == typeof(Action))
            {
                return new Action(() => func.Call());
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Action<>))
            {
                var method = typeof(ToLua).GetMethod("MakeAction", BindingFlags.NonPublic | BindingFlags.Static);
                return (Delegate)method.MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { func });
            }

            // Only Action and Action<T> are converted, and any other delegate type throws here,
            // whereas ToLua builds delegates of registered types through its DelegateFactory.
            throw new LuaException("no Lua function conversion to " + type.Name);
        }

        private static Action<T> MakeAction<T>(LuaFunction func)
        {
            return arg => func.Call(new object[] { arg });
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1);
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2);
        }

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3);
        }

        public static bool CheckParamsType<T>(IntPtr L, int begin, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!TypeTraits<T>.Check(L, begin + i))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool CheckEnumType(Type type, IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            object obj = l.Type(pos) == LuaType.UserData ? LuaState.Get(L).GetUserData(l, pos) : null;
            return obj != null && obj.GetType() == type;
        }

        internal static bool CheckType(Type type, IntPtr L, int pos)
        {
            if (type == typeof(object))
            {
                return true;
            }

            var l = Lua.FromIntPtr(L);
            switch (l.Type(pos))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !type.IsValueType;
                case LuaType.String:
                    return type == typeof(string);
                case LuaType.Number:
                    return type.IsPrimitive && type != typeof(bool);
                case LuaType.Boolean:
                    return type == typeof(bool);
                case LuaType.Function:
                    return type == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(type);
                case LuaType.Table:
                    // Only LuaTable accepts a Lua table here, so a table passed where a Color or
                    // Vector2 is expected fails the check. ToLua's checker accepts such tables for
                    // its value types.
                    return type == typeof(LuaTable);
                case LuaType.UserData:
                    return type.IsInstanceOfType(LuaState.Get(L).GetUserData(l, pos));
                default:
                    return false;
            }
        }
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = (L, pos) => TypeChecker.CheckType(typeof(T), L, pos);
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, value) => ToLua.Push(L, value);
    }
}
