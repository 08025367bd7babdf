// Stand-in for ToLua (LuaInterface.LuaDLL, MonoPInvokeCallbackAttribute, Lua_Debug) on KeraLua:
// the stack calls the generated bindings make. The luaL_check* calls throw a LuaException instead of
// raising a Lua error, and luaL_throw / toluaL_exception push the error marker and the message and
// return 2; the Lua trampoline around every bound function then raises the error in Lua.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            Lua.FromIntPtr(L).PushNumber(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Lua.FromIntPtr(L).PushString(value);
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return Lua.FromIntPtr(L).ToBoolean(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return Lua.FromIntPtr(L).ToNumber(index);
        }

        public static double luaL_checknumber(IntPtr L, int index)
        {
            var l = Lua.FromIntPtr(L);
            if (!l.IsNumber(index))
            {
                throw ToLua.ArgError(l, index, "number");
            }

            return l.ToNumber(index);
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            var l = Lua.FromIntPtr(L);
            if (l.Type(index) != LuaType.Boolean)
            {
                throw ToLua.ArgError(l, index, "boolean");
            }

            return l.ToBoolean(index);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            var l = Lua.FromIntPtr(L);
            l.PushLightUserData(LuaState.ErrorMarker);
            l.PushString(message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string message = null)
        {
            bool missing = o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null);
            return luaL_throw(L, message != null && missing ? message : e.Message);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public struct Lua_Debug
    {
    }
}
