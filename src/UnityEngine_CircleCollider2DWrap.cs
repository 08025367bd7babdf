/// <summary>
/// Exposes CircleCollider2D to Lua through the ToLua binding. Register declares the class as a
/// subtype of Collider2D and binds a constructor, equality, string conversion and a radius property
/// to the static callbacks below. Each callback reads its arguments from the Lua stack at L and
/// returns how many values it pushed. Any .NET exception is turned into a Lua error by
/// toluaL_exception.
/// </summary>
public class UnityEngine_CircleCollider2DWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CircleCollider2D), typeof(UnityEngine.Collider2D), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_CircleCollider2D));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("radius", new LuaInterface.LuaCSFunction(get_radius), new LuaInterface.LuaCSFunction(set_radius));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_CircleCollider2D(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; any other argument count raises a
			// Lua error instead.
			if (count == 0)
			{
				UnityEngine.CircleCollider2D obj = new UnityEngine.CircleCollider2D();
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.CircleCollider2D.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both values are typed as UnityEngine.Object, so the comparison uses Unity's
			// overloaded == operator rather than plain reference equality.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_radius(System.IntPtr L)
	{
		object o = null;

		try
		{
			// o is assigned before the cast so the catch can hand the fetched value to
			// toluaL_exception with the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.CircleCollider2D obj = (UnityEngine.CircleCollider2D)o;
			float ret = obj.radius;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index radius on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_radius(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.CircleCollider2D obj = (UnityEngine.CircleCollider2D)o;
			// The Lua number arrives as a double and is narrowed to float; the setter pushes
			// nothing, hence the return of 0.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.radius = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index radius on a nil value");
		}
	}
}
