/*
 * Exposes the static resource-data operations of Core.ResManagerUtil to Lua through ToLua.
 * Register binds each Lua-visible name to a callback. Each callback reads its arguments from the
 * Lua stack by position and type-checks them. It then forwards them to the matching static method
 * and returns how many values it pushed back to Lua. Any exception from argument checking or from
 * the called method is caught and converted by toluaL_exception into a Lua error, so it does not
 * propagate back through the native call boundary.
 */
using System;
using LuaInterface;

public class Core_ResManagerUtilWrap
{
	public static void Register(LuaState L)
	{
		// Registers the class with object as its base type, so Lua sees it as a plain class with
		// no further base wrapper.
		L.BeginClass(typeof(Core.ResManagerUtil), typeof(object), null);
		L.RegFunction("ResetAssetBundleSetting", ResetAssetBundleSetting);
		L.RegFunction("ResetResPathData", ResetResPathData);
		L.RegFunction("ResetResDependData", ResetResDependData);
		L.RegFunction("ResetAddonPackData", ResetAddonPackData);
		L.RegFunction("AddResPathData", AddResPathData);
		L.RegFunction("AddResDependData", AddResDependData);
		L.RegFunction("AddAddonPackData", AddAddonPackData);
		// Lua calls New to construct an instance, which routes to the constructor wrapper below.
		L.RegFunction("New", _CreateCore_ResManagerUtil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback under
	/// ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCore_ResManagerUtil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the no-argument constructor is exposed; passing any argument raises a Lua error
			// instead of creating an object.
			if (count == 0)
			{
				Core.ResManagerUtil obj = new Core.ResManagerUtil();
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one value, the new object, was pushed.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Core.ResManagerUtil.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetAssetBundleSetting(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by argument count, for example two values call the
			// two-parameter form and three add the addon pack data; any other count raises a Lua
			// error.
			if (count == 2)
			{
				Framework.ResPathData arg0 = (Framework.ResPathData)ToLua.CheckObject<Framework.ResPathData>(L, 1);
				Framework.ResDependData arg1 = (Framework.ResDependData)ToLua.CheckObject<Framework.ResDependData>(L, 2);
				Core.ResManagerUtil.ResetAssetBundleSetting(arg0, arg1);
				// Returning 0 tells Lua that no results were pushed.
				return 0;
			}
			else if (count == 3)
			{
				Framework.ResPathData arg0 = (Framework.ResPathData)ToLua.CheckObject<Framework.ResPathData>(L, 1);
				Framework.ResDependData arg1 = (Framework.ResDependData)ToLua.CheckObject<Framework.ResDependData>(L, 2);
				Framework.AddonPackData arg2 = (Framework.AddonPackData)ToLua.CheckObject<Framework.AddonPackData>(L, 3);
				Core.ResManagerUtil.ResetAssetBundleSetting(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Core.ResManagerUtil.ResetAssetBundleSetting");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetResPathData(IntPtr L)
	{
		try
		{
			// This raises a Lua error unless exactly one argument was passed, and CheckObject then
			// raises if that argument is not a ResPathData.
			ToLua.CheckArgsCount(L, 1);
			Framework.ResPathData arg0 = (Framework.ResPathData)ToLua.CheckObject<Framework.ResPathData>(L, 1);
			Core.ResManagerUtil.ResetResPathData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetResDependData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.ResDependData arg0 = (Framework.ResDependData)ToLua.CheckObject<Framework.ResDependData>(L, 1);
			Core.ResManagerUtil.ResetResDependData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetAddonPackData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.AddonPackData arg0 = (Framework.AddonPackData)ToLua.CheckObject<Framework.AddonPackData>(L, 1);
			Core.ResManagerUtil.ResetAddonPackData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddResPathData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.ResPathData arg0 = (Framework.ResPathData)ToLua.CheckObject<Framework.ResPathData>(L, 1);
			Core.ResManagerUtil.AddResPathData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddResDependData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.ResDependData arg0 = (Framework.ResDependData)ToLua.CheckObject<Framework.ResDependData>(L, 1);
			Core.ResManagerUtil.AddResDependData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddAddonPackData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.AddonPackData arg0 = (Framework.AddonPackData)ToLua.CheckObject<Framework.AddonPackData>(L, 1);
			Core.ResManagerUtil.AddAddonPackData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
