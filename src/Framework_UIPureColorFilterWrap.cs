/*
 * Exposes UIPureColorFilter, a MonoBehaviour, to Lua: a color setter, the Unity callbacks
 * OnEnable, OnDisable and OnTransformChildrenChanged as methods Lua can call, and Unity-aware
 * equality. Each method callback checks the argument count, resolves the component from argument 1
 * and forwards the call. None of them returns a value to Lua, except equality, which pushes one
 * boolean.
 */
using System;
using LuaInterface;

public class Framework_UIPureColorFilterWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// With MonoBehaviour registered as the base, Lua can reach the members registered for
		// MonoBehaviour through this class.
		L.BeginClass(typeof(Framework.UIPureColorFilter), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SetPureColor", SetPureColor);
		L.RegFunction("OnEnable", OnEnable);
		L.RegFunction("OnDisable", OnDisable);
		L.RegFunction("OnTransformChildrenChanged", OnTransformChildrenChanged);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPureColor(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UIPureColorFilter obj = (Framework.UIPureColorFilter)LuaInterface.ToLua.CheckObject<Framework.UIPureColorFilter>(L, 1);
			// Slot 2 is converted to a UnityEngine.Color, and since Color is a struct the filter
			// receives its own copy.
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 2);
			obj.SetPureColor(color);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnEnable(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UIPureColorFilter obj = (Framework.UIPureColorFilter)LuaInterface.ToLua.CheckObject<Framework.UIPureColorFilter>(L, 1);
			// Calling this from Lua runs the handler at once, separately from Unity's own call
			// when the component is enabled.
			obj.OnEnable();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDisable(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UIPureColorFilter obj = (Framework.UIPureColorFilter)LuaInterface.ToLua.CheckObject<Framework.UIPureColorFilter>(L, 1);
			obj.OnDisable();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnTransformChildrenChanged(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UIPureColorFilter obj = (Framework.UIPureColorFilter)LuaInterface.ToLua.CheckObject<Framework.UIPureColorFilter>(L, 1);
			// The handler runs on demand here, whether or not the children actually changed.
			obj.OnTransformChildrenChanged();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object, so comparing the filter with a destroyed
			// component uses Unity's lifetime-aware ==.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			// The single boolean pushed here is the result of the Lua == test.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
