/*
 * Registers UILayerName for Lua as a class with seven integer constants, a constructor that takes
 * no arguments and a read-only AllName array.
 */
using System;

public class Framework_UILayerNameWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Framework.UILayerName), typeof(System.Object));
		L.RegFunction("New", _CreateFramework_UILayerName);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The values are literals written here, so a change on the C# side does not change what
		// Lua sees.
		L.RegConstant("SceneMovie", 0);
		L.RegConstant("Base", 1);
		L.RegConstant("View", 2);
		L.RegConstant("Top", 3);
		L.RegConstant("Tips", 4);
		L.RegConstant("Mask", 5);
		L.RegConstant("Warn", 6);
		L.RegVar("AllName", get_AllName, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFramework_UILayerName(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed, and any count other than zero
			// raises a Lua error.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Framework.UILayerName obj = new Framework.UILayerName();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Framework.UILayerName.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_AllName(IntPtr L)
	{
		try
		{
			// The value is pushed as a System.Array so that ToLua converts it through its array
			// path.
			LuaInterface.ToLua.Push(L, (System.Array)Framework.UILayerName.AllName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
