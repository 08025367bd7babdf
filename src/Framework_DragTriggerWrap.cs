/*
 * Exposes Framework.DragTrigger to Lua scripts through the ToLua binding layer. Register must run
 * against a LuaState before Lua can see any of it; it records the class with MonoBehaviour as its
 * base and maps each Lua-visible name to a static callback here. Each callback reads its arguments
 * from the Lua stack behind the pointer it receives, checks them, and forwards the call to the
 * static Get or to the trigger instance. It then pushes any result and returns how many values it
 * pushed. Listener methods pick an overload from the argument types or count, and every callback
 * turns a C# exception into a Lua error.
 */
using System;
using LuaInterface;

public class Framework_DragTriggerWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction call must stay between BeginClass and EndClass, and each string is the
		// exact name Lua code uses.
		L.BeginClass(typeof(Framework.DragTrigger), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Get", Get);
		L.RegFunction("AddBeginListener", AddBeginListener);
		L.RegFunction("RemoveBeginListener", RemoveBeginListener);
		L.RegFunction("AddDragListener", AddDragListener);
		L.RegFunction("RemoveDragListener", RemoveDragListener);
		L.RegFunction("AddEndListener", AddEndListener);
		L.RegFunction("RemoveEndListener", RemoveEndListener);
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnDrag", OnDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		// Binding __eq makes Lua's == on two such userdata run op_Equality below instead of plain
		// userdata comparison.
		L.RegFunction("__eq", op_Equality);
		// String conversion reuses the shared ToLua helper rather than a wrapper in this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so it can be handed to Lua on
	/// ahead-of-time platforms; each wrapper below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
	{
		try
		{
			// Exactly one argument, a Transform, is accepted; a wrong count or type throws and the
			// catch below reports it to Lua.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			Framework.DragTrigger o = Framework.DragTrigger.Get(arg0);
			ToLua.Push(L, o);
			// Returning 1 tells Lua that one value, the pushed trigger, is the call's result.
			return 1;
		}
		catch(Exception e)
		{
			// The exception becomes a Lua error here so it never unwinds through native Lua
			// frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddBeginListener(IntPtr L)
	{
		try
		{
			// count includes the trigger itself at index 1, so explicit Lua arguments start at
			// index 2.
			int count = LuaDLL.lua_gettop(L);

			// The Lua-function overload is tried first, with trailing values from index 4 packed
			// as params. For trigger:AddBeginListener(fn, tbl, 5, "a") count is 5, so count - 3 =
			// 2 values become arg2; with no extras the count is 0 and arg2 is empty.
			if (TypeChecker.CheckTypes<Framework.DragTrigger, LuaFunction, LuaTable>(L, 1) && TypeChecker.CheckParamsType<object>(L, 4, count - 3))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				LuaFunction arg0 = ToLua.ToLuaFunction(L, 2);
				LuaTable arg1 = ToLua.ToLuaTable(L, 3);
				object[] arg2 = ToLua.ToParamsObject(L, 4, count - 3);
				obj.AddBeginListener(arg0, arg1, arg2);
				return 0;
			}
			else if (TypeChecker.CheckTypes<Framework.DragTrigger, Action<object[]>>(L, 1) && TypeChecker.CheckParamsType<object>(L, 3, count - 2))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.ToObject(L, 2);
				object[] arg1 = ToLua.ToParamsObject(L, 3, count - 2);
				obj.AddBeginListener(arg0, arg1);
				return 0;
			}

			// Neither shape matched, so Lua gets an error naming the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.AddBeginListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveBeginListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Removal chooses its overload by argument count alone: two values mean a delegate,
			// three mean a function plus table. The Check calls then raise an error on a wrong
			// type instead of trying the other overload.
			if (count == 2)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.CheckDelegate<Action<object[]>>(L, 2);
				obj.RemoveBeginListener(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				obj.RemoveBeginListener(arg0, arg1);
				return 0;
			}

			// Any other count, such as extra trailing values, ends in this error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.RemoveBeginListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddDragListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same dispatch and packing as AddBeginListener, forwarding to AddDragListener.
			if (TypeChecker.CheckTypes<Framework.DragTrigger, LuaFunction, LuaTable>(L, 1) && TypeChecker.CheckParamsType<object>(L, 4, count - 3))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				LuaFunction arg0 = ToLua.ToLuaFunction(L, 2);
				LuaTable arg1 = ToLua.ToLuaTable(L, 3);
				object[] arg2 = ToLua.ToParamsObject(L, 4, count - 3);
				obj.AddDragListener(arg0, arg1, arg2);
				return 0;
			}
			else if (TypeChecker.CheckTypes<Framework.DragTrigger, Action<object[]>>(L, 1) && TypeChecker.CheckParamsType<object>(L, 3, count - 2))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.ToObject(L, 2);
				object[] arg1 = ToLua.ToParamsObject(L, 3, count - 2);
				obj.AddDragListener(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.AddDragListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveDragListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Count-based choice as in RemoveBeginListener, forwarding to RemoveDragListener.
			if (count == 2)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.CheckDelegate<Action<object[]>>(L, 2);
				obj.RemoveDragListener(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				obj.RemoveDragListener(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.RemoveDragListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddEndListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same two shapes as AddBeginListener, forwarding to AddEndListener.
			if (TypeChecker.CheckTypes<Framework.DragTrigger, LuaFunction, LuaTable>(L, 1) && TypeChecker.CheckParamsType<object>(L, 4, count - 3))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				LuaFunction arg0 = ToLua.ToLuaFunction(L, 2);
				LuaTable arg1 = ToLua.ToLuaTable(L, 3);
				object[] arg2 = ToLua.ToParamsObject(L, 4, count - 3);
				obj.AddEndListener(arg0, arg1, arg2);
				return 0;
			}
			else if (TypeChecker.CheckTypes<Framework.DragTrigger, Action<object[]>>(L, 1) && TypeChecker.CheckParamsType<object>(L, 3, count - 2))
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.ToObject(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.ToObject(L, 2);
				object[] arg1 = ToLua.ToParamsObject(L, 3, count - 2);
				obj.AddEndListener(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.AddEndListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveEndListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Count-based choice as in RemoveBeginListener, forwarding to RemoveEndListener.
			if (count == 2)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				Action<object[]> arg0 = (Action<object[]>)ToLua.CheckDelegate<Action<object[]>>(L, 2);
				obj.RemoveEndListener(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				obj.RemoveEndListener(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.DragTrigger.RemoveEndListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		try
		{
			// Exactly two values, the trigger and a PointerEventData, so Lua can drive the pointer
			// handler directly with an event object.
			ToLua.CheckArgsCount(L, 2);
			Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerUp(IntPtr L)
	{
		try
		{
			// Same two-argument check as OnPointerDown, forwarding to OnPointerUp.
			ToLua.CheckArgsCount(L, 2);
			Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		try
		{
			// Same two-argument check, forwarding to OnBeginDrag.
			ToLua.CheckArgsCount(L, 2);
			Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		try
		{
			// Same two-argument check, forwarding to OnDrag.
			ToLua.CheckArgsCount(L, 2);
			Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		try
		{
			// Same two-argument check, forwarding to OnEndDrag.
			ToLua.CheckArgsCount(L, 2);
			Framework.DragTrigger obj = (Framework.DragTrigger)ToLua.CheckObject<Framework.DragTrigger>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so whatever sits at each index reaches the cast; a
			// value that is not a UnityEngine.Object throws InvalidCastException, which the catch
			// turns into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed UnityEngine.Object, so Unity's overloaded == applies and a
			// destroyed object compares equal to null.
			bool o = arg0 == arg1;
			// The comparison result goes back as a Lua boolean, and returning 1 reports that
			// single value.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
