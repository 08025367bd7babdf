/*
 * Exposes the UILayerManager singleton to Lua through ToLua. Register builds a Lua class with five
 * methods, an equality metamethod and three read-only properties. Each static callback unpacks the
 * Lua stack, calls the matching C# member and pushes any result. Methods expect the manager itself
 * as argument 1, as a Lua colon call supplies it, so their argument counts include it. Each
 * callback returns the number of values it left on the Lua stack, and a C# exception is handed to
 * toluaL_exception instead of being left to propagate.
 */
using System;
using LuaInterface;

public class Framework_UILayerManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registrations must sit between BeginClass and EndClass; the second type is registered as
		// the Lua base class.
		L.BeginClass(typeof(Framework.UILayerManager), typeof(Framework.MonoSingleton<Framework.UILayerManager>));
		L.RegFunction("Awake", Awake);
		L.RegFunction("SetPreferResolution", SetPreferResolution);
		L.RegFunction("GetLayer", GetLayer);
		L.RegFunction("GetCanvas", GetCanvas);
		L.RegFunction("SetCanvasToPreferResolution", SetCanvasToPreferResolution);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter makes camera, width and height readable but not assignable
		// from Lua.
		L.RegVar("camera", get_camera, null);
		L.RegVar("width", get_width, null);
		L.RegVar("height", get_height, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Awake(IntPtr L)
	{
		try
		{
			// The count covers only the receiver, so a call with extra arguments raises a Lua
			// error before Awake runs.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UILayerManager obj = (Framework.UILayerManager)LuaInterface.ToLua.CheckObject<Framework.UILayerManager>(L, 1);
			obj.Awake();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPreferResolution(IntPtr L)
	{
		try
		{
			// There are three slots: the receiver and then two numbers, which arrive as double and
			// are narrowed to float.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Framework.UILayerManager obj = (Framework.UILayerManager)LuaInterface.ToLua.CheckObject<Framework.UILayerManager>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetPreferResolution(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetLayer(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UILayerManager obj = (Framework.UILayerManager)LuaInterface.ToLua.CheckObject<Framework.UILayerManager>(L, 1);
			// The cast from double to int truncates toward zero, so a Lua 2.7 selects layer 2 and
			// -0.5 selects layer 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Framework.UILayer o = obj.GetLayer(arg0);
			// Returning 1 tells Lua that one value, the layer, is on the stack.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetCanvas(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UILayerManager obj = (Framework.UILayerManager)LuaInterface.ToLua.CheckObject<Framework.UILayerManager>(L, 1);
			UnityEngine.Canvas o = obj.GetCanvas();
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetCanvasToPreferResolution(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UILayerManager obj = (Framework.UILayerManager)LuaInterface.ToLua.CheckObject<Framework.UILayerManager>(L, 1);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Canvas));
			obj.SetCanvasToPreferResolution(arg0);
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
			// ToObject does no type check, so an operand that is not a UnityEngine.Object makes
			// the cast throw, and the catch passes that exception to toluaL_exception.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == applies here, so a destroyed object compares equal to a null
			// operand.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_camera(IntPtr L)
	{
		// The variable is declared outside try so the catch can pass the receiver, which may be
		// null, along with the nil-index message.
		object o = null;

		try
		{
			// The receiver is not type-checked here. A nil receiver leaves obj null, and reading
			// camera then throws into the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Framework.UILayerManager obj = (Framework.UILayerManager)o;
			UnityEngine.Camera ret = obj.camera;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index camera on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_width(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Framework.UILayerManager obj = (Framework.UILayerManager)o;
			float ret = obj.width;
			// The float widens to a Lua number without any loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Framework.UILayerManager obj = (Framework.UILayerManager)o;
			float ret = obj.height;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index height on a nil value");
		}
	}
}
