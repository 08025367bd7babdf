/*
 * Lua C API constants: thread status codes, hook events and masks, plus native call delegates.
 */
using System;

namespace LuaInterface
{
    /*
    ** thread status; 0 is OK
    */
    public enum LuaThreadStatus
    {
        /// <summary>
        /// Starts at 1 because 0 means OK, so LUA_ERRRUN is 2 and LUA_ERRERR is 5.
        /// </summary>
        LUA_YIELD = 1,
        LUA_ERRRUN,
        LUA_ERRSYNTAX,
        LUA_ERRMEM,
        LUA_ERRERR,
    }

    /* 
    ** Event codes
    */
    public enum LuaHookFlag
    {
        LUA_HOOKCALL,
        LUA_HOOKRET,
        LUA_HOOKLINE,
        LUA_HOOKCOUNT,
        LUA_HOOKTAILRET,
    }

    /*
    ** Event masks
    */
    public enum LuaMask
    {
        /// <summary>
        /// Each mask is 1 shifted by its event code: 1, 2, 4, 8; LUA_HOOKTAILRET has none.
        /// </summary>
        LUA_MASKCALL = (1 << (int)LuaHookFlag.LUA_HOOKCALL),
        LUA_MASKRET = (1 << (int)LuaHookFlag.LUA_HOOKRET),
        LUA_MASKLINE = (1 << (int)LuaHookFlag.LUA_HOOKLINE),
        LUA_MASKCOUNT = (1 << (int)LuaHookFlag.LUA_HOOKCOUNT),
    }

    /// <summary>
    /// Lua calls it with its raw state and takes the int as the count of returned values.
    /// </summary>
    public delegate int LuaCSFunction(IntPtr luaState);

    public delegate void LuaHookFunc(IntPtr L, ref Lua_Debug ar);

    public static class ToLuaFlags
    {
        /// <summary>
        /// Separate bits, so both flags can be set together.
        /// </summary>
        public const int INDEX_ERROR = 1;
        public const int USE_INT64 = 2;
    }
}
