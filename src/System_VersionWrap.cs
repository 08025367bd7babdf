/*
 * Exposes System.Version to Lua scripts through LuaInterface. Register declares the class and
 * binds each static callback under a Lua-visible name, with properties registered as getters only.
 * Each callback reads its arguments from the Lua stack by position, calls the matching
 * System.Version member, pushes the results and returns how many values it pushed. Exceptions
 * raised inside a callback are caught and reported through toluaL_exception, so a bad argument
 * shows up as a Lua error.
 */
using System;
using LuaInterface;

public class System_VersionWrap {
	public static void Register(LuaInterface.LuaState L) {
		// Everything registered between BeginClass and EndClass attaches to System.Version, which
		// is declared with object as its base type.
		L.BeginClass(typeof(System.Version), typeof(object), null);
		L.RegFunction("Clone", new LuaInterface.LuaCSFunction(Clone));
		L.RegFunction("CompareTo", new LuaInterface.LuaCSFunction(CompareTo));
		L.RegFunction("Equals", new LuaInterface.LuaCSFunction(Equals));
		L.RegFunction("GetHashCode", new LuaInterface.LuaCSFunction(GetHashCode));
		L.RegFunction("ToString", new LuaInterface.LuaCSFunction(ToString));
		L.RegFunction("Parse", new LuaInterface.LuaCSFunction(Parse));
		L.RegFunction("TryParse", new LuaInterface.LuaCSFunction(TryParse));
		// Lua code constructs a Version through "New", which routes every overload through the
		// single count-based dispatcher below.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateSystem_Version));
		// "__eq" is the Lua equality metamethod, so comparing two Version values with == in Lua
		// runs op_Equality.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter leaves each of these properties read-only from Lua.
		L.RegVar("Major", new LuaInterface.LuaCSFunction(get_Major), null);
		L.RegVar("Minor", new LuaInterface.LuaCSFunction(get_Minor), null);
		L.RegVar("Build", new LuaInterface.LuaCSFunction(get_Build), null);
		L.RegVar("Revision", new LuaInterface.LuaCSFunction(get_Revision), null);
		L.RegVar("MajorRevision", new LuaInterface.LuaCSFunction(get_MajorRevision), null);
		L.RegVar("MinorRevision", new LuaInterface.LuaCSFunction(get_MinorRevision), null);
		L.EndClass();
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSystem_Version(IntPtr L) {
		try {
			// The constructor overload is chosen only by argument count. For example, New(1, 2, 3)
			// takes the three-argument branch and builds 1.2.3. Any count above four falls through
			// to the "invalid arguments" error.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				System.Version obj = new System.Version();
				LuaInterface.ToLua.PushSealed<System.Version>(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// A single argument is treated as a version string and parsed by the Version
				// constructor, so a malformed string throws and is reported by the catch.
				System.Version obj = new System.Version(LuaInterface.ToLua.CheckString(L, 1));
				LuaInterface.ToLua.PushSealed<System.Version>(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				// Lua numbers are truncated by the int cast, so New(1.9, 2) builds 1.2. Negative
				// components make the Version constructor throw, which the catch reports.
				var arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				var arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Version obj = new System.Version(arg0, arg1);
				LuaInterface.ToLua.PushSealed<System.Version>(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				var arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				var arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				var arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Version obj = new System.Version(arg0, arg1, arg2);
				LuaInterface.ToLua.PushSealed<System.Version>(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				var arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				var arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				var arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				var arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Version obj = new System.Version(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushSealed<System.Version>(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Version.New");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Clone(IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
			object o = obj.Clone();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CompareTo(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			
			// The Version-typed overload is tried first. Any other value falls to the object
			// overload, where Version.CompareTo(object) returns 1 for null and throws for a
			// non-Version argument.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Version>(L, 2))
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				System.Version arg0 = (System.Version)LuaInterface.ToLua.ToObject(L, 2);
				LuaDLL.lua_pushinteger(L, obj.CompareTo(arg0));
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<object>(L, 2))
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
				LuaDLL.lua_pushinteger(L, obj.CompareTo(arg0));
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Version.CompareTo");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Equals(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Version>(L, 2))
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				System.Version arg0 = (System.Version)LuaInterface.ToLua.ToObject(L, 2);
				// If obj is null, the result is true only when arg0 is also null; otherwise
				// Version.Equals decides.
				LuaDLL.lua_pushboolean(L, obj == null ? arg0 == null : obj.Equals(arg0));
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<object>(L, 2))
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
				LuaDLL.lua_pushboolean(L, obj == null ? arg0 == null : obj.Equals(arg0));
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Version.Equals");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetHashCode(IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
			LuaDLL.lua_pushinteger(L, obj.GetHashCode());
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ToString(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				LuaDLL.lua_pushstring(L, obj.ToString());
				return 1;
			}
			else if (count == 2)
			{
				System.Version obj = (System.Version)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Version));
				var arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				LuaDLL.lua_pushstring(L, obj.ToString(arg0));
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Version.ToString");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Parse(IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// Parse throws on malformed input rather than returning null, and the catch turns that
			// into a Lua error.
			System.Version o = System.Version.Parse(arg0);
			LuaInterface.ToLua.PushSealed<System.Version>(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TryParse(IntPtr L) {
		try {
			// Lua has no out parameters, so the caller must still pass two arguments, but the
			// second is never read. Two results come back instead: the success flag, then the
			// parsed Version, or null when parsing failed.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Version arg1;
			bool o = System.Version.TryParse(arg0, out arg1);
			LuaDLL.lua_pushboolean(L, o);
			LuaInterface.ToLua.PushSealed<System.Version>(L, arg1);
			return 2;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Neither argument is type-checked here. The Version == operator compares by value and
			// accepts null on either side.
			System.Version arg0 = (System.Version)LuaInterface.ToLua.ToObject(L, 1);
			System.Version arg1 = (System.Version)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Major(IntPtr L) {
		// o is declared outside the try so the catch can hand it to toluaL_exception along with
		// the nil-index message.
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((System.Version)o).Major;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Major on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Minor(IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((System.Version)o).Minor;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Minor on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Build(IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Build and Revision are -1 when the Version was created without them. For example,
			// New(1, 2).Build returns -1.
			int ret = ((System.Version)o).Build;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Build on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Revision(IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((System.Version)o).Revision;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Revision on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MajorRevision(IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// MajorRevision is the high 16 bits of Revision, and MinorRevision is the low 16 bits.
			// For example, a Revision of 65537 gives 1 and 1. Both are pushed as Lua numbers
			// rather than integers.
			short ret = ((System.Version)o).MajorRevision;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MajorRevision on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MinorRevision(IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			short ret = ((System.Version)o).MinorRevision;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MinorRevision on a nil value");
		}
	}
}
