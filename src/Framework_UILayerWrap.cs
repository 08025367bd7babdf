/*
 * Binds UILayer to Lua. Register declares a constructor and seven instance methods. Each callback
 * checks the argument count, converts the Lua values to C# types and calls the layer, and only New
 * and GetTransform push a result. Instance methods take the layer as argument 1, so their counts
 * include it. Failed type checks and exceptions thrown by the layer are both caught and passed to
 * toluaL_exception.
 */
using System;

public class Framework_UILayerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Framework.UILayer), typeof(System.Object));
		L.RegFunction("GetTransform", GetTransform);
		L.RegFunction("AddChild", AddChild);
		L.RegFunction("RemoveChild", RemoveChild);
		L.RegFunction("SetAsFirstSibling", SetAsFirstSibling);
		L.RegFunction("SetAsLastSibling", SetAsLastSibling);
		L.RegFunction("SetFillWidth", SetFillWidth);
		L.RegFunction("SetFillHeight", SetFillHeight);
		L.RegFunction("New", _CreateFramework_UILayer);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFramework_UILayer(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the two-argument form exists: a name string and a parent Transform. Any other
			// count throws, so New("Top") with one argument fails.
			if (count == 2)
			{
				// CheckString and CheckObject raise a Lua error when a slot holds the wrong type,
				// so the constructor is never reached with bad arguments.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				Framework.UILayer obj = new Framework.UILayer(arg0, arg1);
				// Returning 1 makes the new layer the result of New on the Lua side.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Framework.UILayer.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTransform(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			// The layer's transform comes back typed as RectTransform, not plain Transform.
			UnityEngine.RectTransform o = obj.GetTransform();
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddChild(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			// The third slot must hold a Lua boolean, which becomes AddChild's second argument.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.AddChild(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveChild(IntPtr L)
	{
		try
		{
			// There are two slots: the layer and the Transform to detach. SetAsFirstSibling and
			// SetAsLastSibling below use the same layout.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.RemoveChild(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAsFirstSibling(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.SetAsFirstSibling(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAsLastSibling(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.SetAsLastSibling(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetFillWidth(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			// Both numbers are narrowed from double to float before the call, so large values lose
			// precision; for example, 16777217 becomes 16777216.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetFillWidth(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetFillHeight(IntPtr L)
	{
		try
		{
			// Like SetFillWidth, this takes the receiver plus two numbers, both narrowed to float.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Framework.UILayer obj = (Framework.UILayer)LuaInterface.ToLua.CheckObject<Framework.UILayer>(L, 1);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetFillHeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
