/*
 * Exposes UnityEngine.Joint2D to Lua. Register declares the class as a child of Behaviour and maps
 * each Lua name to a static callback. Each callback reads the joint from Lua stack index 1 and any
 * value from index 2, then calls the Unity member. It pushes any result and returns how many
 * values it pushed: 1 for methods and getters, 0 for setters. Every exception is caught and handed
 * to toluaL_exception, which turns it into a Lua error instead of letting it cross the native
 * boundary.
 */
using System;
using LuaInterface;

public class UnityEngine_Joint2DWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass is attached to
		// Joint2D. Naming Behaviour as the base lets Lua reach the inherited members, which are
		// registered elsewhere.
		L.BeginClass(typeof(UnityEngine.Joint2D), typeof(UnityEngine.Behaviour));
		L.RegFunction("GetReactionForce", GetReactionForce);
		L.RegFunction("GetReactionTorque", GetReactionTorque);
		L.RegFunction("New", _CreateUnityEngine_Joint2D);
		// Lua's == on two joints goes through op_Equality, which uses UnityEngine.Object equality
		// rather than Lua reference identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes the property read-only from Lua. The same holds for reactionForce
		// and reactionTorque below.
		L.RegVar("attachedRigidbody", get_attachedRigidbody, null);
		L.RegVar("connectedBody", get_connectedBody, set_connectedBody);
		L.RegVar("enableCollision", get_enableCollision, set_enableCollision);
		L.RegVar("breakForce", get_breakForce, set_breakForce);
		L.RegVar("breakTorque", get_breakTorque, set_breakTorque);
		L.RegVar("reactionForce", get_reactionForce, null);
		L.RegVar("reactionTorque", get_reactionTorque, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_Joint2D(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the no-argument form is accepted. A call with any arguments falls through to
			// luaL_throw.
			if (count == 0)
			{
				UnityEngine.Joint2D obj = new UnityEngine.Joint2D();
				// The cast to UnityEngine.Object selects the Push overload for Unity objects.
				ToLua.Push(L, (UnityEngine.Object)obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Joint2D.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetReactionForce(IntPtr L)
	{
		try
		{
			// Exactly two values are required: the joint at index 1 and the time step at index 2.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)ToLua.CheckObject<UnityEngine.Joint2D>(L, 1);
			// luaL_checknumber returns a double, which is narrowed to float to match the Unity
			// signature.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector2 o = obj.GetReactionForce(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetReactionTorque(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)ToLua.CheckObject<UnityEngine.Joint2D>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float o = obj.GetReactionTorque(arg0);
			// The torque is a single float, so it is pushed as a plain Lua number rather than as a
			// struct.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so either side may be nil. A non-Unity
			// value makes the cast throw, and the catch reports it.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// UnityEngine.Object's overloaded == is used here, so a destroyed object compares
			// equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}


	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_attachedRigidbody(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the target, possibly still null, to
		// the error handler along with a message naming the member.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A value that is not a Joint2D makes this cast throw. A nil target gives a null obj,
			// and the member access on the next line throws, which reaches the catch.
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			UnityEngine.Rigidbody2D ret = obj.attachedRigidbody;
			// Rigidbody2D is pushed with PushSealed rather than the general object push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attachedRigidbody on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_connectedBody(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			UnityEngine.Rigidbody2D ret = obj.connectedBody;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index connectedBody on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_enableCollision(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			bool ret = obj.enableCollision;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enableCollision on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_breakForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			float ret = obj.breakForce;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index breakForce on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_breakTorque(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			float ret = obj.breakTorque;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index breakTorque on a nil value");
		}
	}


	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_reactionForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			UnityEngine.Vector2 ret = obj.reactionForce;
			// Vector2 goes through the ToLua.Push overload for that struct, not through
			// lua_pushnumber.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index reactionForce on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_reactionTorque(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			float ret = obj.reactionTorque;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index reactionTorque on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_connectedBody(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			// CheckObject checks that argument 2 has type Rigidbody2D. A value of another type
			// raises an error before the assignment happens.
			UnityEngine.Rigidbody2D arg0 = (UnityEngine.Rigidbody2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Rigidbody2D));
			obj.connectedBody = arg0;
			// Setters return 0 because they leave no results on the Lua stack.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index connectedBody on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_enableCollision(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			// luaL_checkboolean requires argument 2 to be usable as a boolean before
			// enableCollision is changed.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.enableCollision = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enableCollision on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_breakForce(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			// The Lua number is read as a double and narrowed to float before it is assigned to
			// breakForce.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.breakForce = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index breakForce on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_breakTorque(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Joint2D obj = (UnityEngine.Joint2D)o;
			// breakTorque follows the same double-to-float narrowing as breakForce.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.breakTorque = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index breakTorque on a nil value");
		}
	}
}
