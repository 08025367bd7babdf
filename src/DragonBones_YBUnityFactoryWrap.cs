/// <summary>
/// Exposes DragonBones.YBUnityFactory to Lua through the ToLua binding layer. Register declares the
/// Lua class, its callable methods and two read-only properties. Each other static method is a
/// native callback that reads its arguments from the Lua stack, calls the matching factory member
/// and pushes any result back. Overloads are chosen by the stack size from lua_gettop, which counts
/// the factory itself at index 1 when Lua uses colon syntax, and omitted trailing parameters get
/// fixed defaults. Each callback returns the number of results it left on the Lua stack, and it
/// turns a CLR exception into a Lua error instead of letting it escape into native code.
/// </summary>
public class DragonBones_YBUnityFactoryWrap
{
	/// <summary>
	/// All registration happens between BeginClass and EndClass, so members added here belong to
	/// this class table. BaseFactory is named as the parent type, which ties this Lua class to the
	/// base factory's registration for members not listed below.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DragonBones.YBUnityFactory), typeof(DragonBones.BaseFactory), null);
		L.RegFunction("Init", Init);
		L.RegFunction("BuildArmatureComponent", BuildArmatureComponent);
		L.RegFunction("BuildChildArmatureComponent", BuildChildArmatureComponent);
		L.RegFunction("GetTextureDisplay", GetTextureDisplay);
		L.RegFunction("GenerateMaterial", GenerateMaterial);
		L.RegFunction("Clear", Clear);
		L.RegFunction("LoadDataSync", LoadDataSync);
		L.RegFunction("LoadDataAsync", LoadDataAsync);
		L.RegFunction("LoadDragonBonesData", LoadDragonBonesData);
		L.RegFunction("LoadTextureAtlasData", LoadTextureAtlasData);
		L.RegFunction("RefreshAllTextureAtlas", RefreshAllTextureAtlas);
		L.RegFunction("ReplaceDisplay", ReplaceDisplay);
		L.RegFunction("ReplaceSlotDisplay", ReplaceSlotDisplay);
		L.RegFunction("GetCacheUnityDragonBonesData", GetCacheUnityDragonBonesData);
		L.RegFunction("AddCacheUnityDragonBonesData", AddCacheUnityDragonBonesData);
		// New is the name Lua scripts use to construct the factory, for example
		// YBUnityFactory.New() or YBUnityFactory.New(parser); it is routed to the
		// argument-counting constructor wrapper.
		L.RegFunction("New", _CreateDragonBones_YBUnityFactory);
		// The __tostring metamethod lets Lua's tostring and print show the CLR object's own
		// ToString text.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Both properties pass null as the setter, so Lua can read them but not assign them.
		// factory is static and is read without an instance, while soundEventManager is read from
		// the object at stack index 1.
		L.RegVar("factory", get_factory, null);
		L.RegVar("soundEventManager", get_soundEventManager, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a target for calls from native Lua code under
	/// ahead-of-time compilation, which requires such callbacks to be static methods; every
	/// callback in this class follows that shape.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateDragonBones_YBUnityFactory(System.IntPtr L)
	{
		try
		{
			// New is called with dot syntax on the class, so no factory instance sits on the
			// stack: a count of 0 means no parser was passed and 1 means one DataParser was
			// passed.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// With no arguments the factory is constructed with a null parser, and the
				// constructor decides how to handle that.
				DragonBones.YBUnityFactory obj = new DragonBones.YBUnityFactory(null);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// CheckObject validates the value at index 1 against DataParser before the cast,
				// so a wrong type becomes a Lua error rather than an InvalidCastException.
				DragonBones.DataParser arg0 = (DragonBones.DataParser)LuaInterface.ToLua.CheckObject<DragonBones.DataParser>(L, 1);
				DragonBones.YBUnityFactory obj = new DragonBones.YBUnityFactory(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other count, such as two arguments, is reported to Lua with this message
				// instead of picking an overload.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DragonBones.YBUnityFactory.New");
			}
		}
		catch (System.Exception e)
		{
			// toluaL_exception converts the caught CLR exception into a Lua error, so a failure
			// inside the constructor surfaces in the calling script.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// Init takes exactly the factory and one GameObject. CheckArgsCount raises a Lua error
			// for any other stack size before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
			// This non-generic CheckObject takes the expected type as a runtime argument; the
			// result is then cast to GameObject.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.Init(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BuildArmatureComponent(System.IntPtr L)
	{
		try
		{
			// Counts run from 2 to 7 because index 1 is always the factory. Each extra Lua
			// argument fills one more parameter from the left, and every parameter not supplied
			// keeps the default shown in that branch's call.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				// For example, factory:BuildArmatureComponent("hero") arrives with count 2 and
				// becomes BuildArmatureComponent("hero", "", "", "", null, false). The empty
				// strings, null GameObject and false are the values used whenever Lua leaves those
				// positions out.
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, "", "", "", null, false);
				// One result is pushed, and the 1 returned tells Lua to take it as the call's
				// value.
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// With count 3 only the second string comes from Lua; the last three parameters
				// still take their defaults.
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, arg1, "", "", null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, arg1, arg2, "", null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, arg1, arg2, arg3, null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				// The GameObject is only read at index 6, after four strings, so a Lua caller must
				// supply all four strings before it can pass a GameObject.
				UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 6, typeof(UnityEngine.GameObject));
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, arg1, arg2, arg3, arg4, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 6, typeof(UnityEngine.GameObject));
				// The boolean is read only when seven values are present; every shorter call
				// passes false for the last parameter.
				bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				DragonBones.UnityArmatureComponent o = obj.BuildArmatureComponent(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Counts below 2 or above 7 reach this Lua error; extra arguments are never
				// silently dropped.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.BuildArmatureComponent");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BuildChildArmatureComponent(System.IntPtr L)
	{
		try
		{
			// Uses the same count-based dispatch and the same defaults as BuildArmatureComponent,
			// but every branch forwards to BuildChildArmatureComponent; a change to one wrapper's
			// parameters usually needs the same change in the other.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				// factory:BuildChildArmatureComponent("arm") has count 2 and becomes
				// BuildChildArmatureComponent("arm", "", "", "", null, false).
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, "", "", "", null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, arg1, "", "", null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, arg1, arg2, "", null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, arg1, arg2, arg3, null, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				// As in the other builder, the GameObject is reachable only after all four strings
				// have been given.
				UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 6, typeof(UnityEngine.GameObject));
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, arg1, arg2, arg3, arg4, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 6, typeof(UnityEngine.GameObject));
				// The final flag comes from Lua only at count 7; counts 2 through 6 always pass
				// false.
				bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
				DragonBones.UnityArmatureComponent o = obj.BuildChildArmatureComponent(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Any count outside 2 to 7 ends here with a Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.BuildChildArmatureComponent");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTextureDisplay(System.IntPtr L)
	{
		try
		{
			// With count 2 only the first name comes from Lua, and the second string parameter is
			// passed as null rather than the empty string the builder wrappers use as their
			// default.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject o = obj.GetTextureDisplay(arg0, null);
				// GameObject is sealed in Unity, which fits PushSealed: the object is pushed under
				// GameObject without looking for a more derived runtime type.
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.GameObject o = obj.GetTextureDisplay(arg0, arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else
			{
				// Counts other than 2 and 3 reach this Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.GetTextureDisplay");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GenerateMaterial(System.IntPtr L)
	{
		try
		{
			// The name and the Texture are required, so the shortest call has three stack values
			// including the factory; with three values the boolean parameter defaults to false.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				// The generic CheckObject validates the value at index 3 against Texture before
				// the cast.
				UnityEngine.Texture arg1 = (UnityEngine.Texture)LuaInterface.ToLua.CheckObject<UnityEngine.Texture>(L, 3);
				UnityEngine.Material o = obj.GenerateMaterial(arg0, arg1, false);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.Texture arg1 = (UnityEngine.Texture)LuaInterface.ToLua.CheckObject<UnityEngine.Texture>(L, 3);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// For example, factory:GenerateMaterial(name, tex, true) has count 4 and reaches
				// this call with arg2 set to true.
				UnityEngine.Material o = obj.GenerateMaterial(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.GenerateMaterial");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		try
		{
			// With no argument beyond the factory, Clear is called with true; with one, the Lua
			// boolean decides. This default is true, unlike the false defaults used elsewhere in
			// this class.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				obj.Clear(true);
				return 0;
			}
			else if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				// luaL_checkboolean raises a Lua error if index 2 is not a boolean, so a Clear
				// call cannot proceed with an unchecked flag.
				bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.Clear(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.Clear");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadDataSync(System.IntPtr L)
	{
		try
		{
			// Omitted trailing parameters default to false, 0.01f and 1f in that order, and each
			// extra Lua argument replaces one of them from the left.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				// For example, factory:LoadDataSync(data) arrives with count 2 and becomes
				// LoadDataSync(data, false, 0.01f, 1f).
				DragonBones.DragonBonesData o = obj.LoadDataSync(arg0, false, 0.01f, 1f);
				// PushObject hands the returned DragonBonesData to Lua as one result.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				DragonBones.DragonBonesData o = obj.LoadDataSync(arg0, arg1, 0.01f, 1f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// luaL_checknumber returns a double; the cast to float rounds it, so 0.1 from Lua
				// becomes the nearest float, about 0.100000001.
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				DragonBones.DragonBonesData o = obj.LoadDataSync(arg0, arg1, arg2, 1f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
                float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
                // At count 5 both floats come from Lua and no default value remains in the call.
                DragonBones.DragonBonesData o = obj.LoadDataSync(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.LoadDataSync");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadDataAsync(System.IntPtr L)
	{
		try
		{
			// The callback at index 3 is required, so the shortest call has three values; the same
			// false, 0.01f and 1f defaults as LoadDataSync fill in whatever is omitted.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				// CheckDelegate turns the Lua value at index 3 into an Action<DragonBonesData>, so
				// the factory can invoke the Lua function with a DragonBonesData argument.
				System.Action<DragonBones.DragonBonesData> arg1 = (System.Action<DragonBones.DragonBonesData>)LuaInterface.ToLua.CheckDelegate<System.Action<DragonBones.DragonBonesData>>(L, 3);
				obj.LoadDataAsync(arg0, arg1, false, 0.01f, 1f);
				// Nothing is returned to Lua here; the script can only receive the data through
				// the delegate.
				return 0;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				System.Action<DragonBones.DragonBonesData> arg1 = (System.Action<DragonBones.DragonBonesData>)LuaInterface.ToLua.CheckDelegate<System.Action<DragonBones.DragonBonesData>>(L, 3);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				obj.LoadDataAsync(arg0, arg1, arg2, 0.01f, 1f);
				return 0;
			}
			else if (count == 5)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				System.Action<DragonBones.DragonBonesData> arg1 = (System.Action<DragonBones.DragonBonesData>)LuaInterface.ToLua.CheckDelegate<System.Action<DragonBones.DragonBonesData>>(L, 3);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// At count 5 the fifth value supplies the first float and the second float still
				// defaults to 1f.
				obj.LoadDataAsync(arg0, arg1, arg2, arg3, 1f);
				return 0;
			}
			else if (count == 6)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
				System.Action<DragonBones.DragonBonesData> arg1 = (System.Action<DragonBones.DragonBonesData>)LuaInterface.ToLua.CheckDelegate<System.Action<DragonBones.DragonBonesData>>(L, 3);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
		        float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				// At count 6 every parameter comes from Lua.
				obj.LoadDataAsync(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				// Counts other than 3 to 6 reach this Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.LoadDataAsync");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadDragonBonesData(System.IntPtr L)
	{
		try
		{
			// Dispatch here uses both the count and the types of the values from index 2 onward,
			// because the first parameter can be either a string or a TextAsset.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// CheckTypes only tests the types and raises no error, so a mismatch falls through to
			// the next branch. The string form is tested before the TextAsset form at each count.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<string>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				// ToString is used instead of CheckString because the condition has already
				// confirmed the type.
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				// The omitted second and third parameters default to the empty string and 0.01f.
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, "", 0.01f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.TextAsset>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				// ToObject does no type check of its own; the cast relies on the TextAsset test in
				// the condition.
				UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)LuaInterface.ToLua.ToObject(L, 2);
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, "", 0.01f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<string, string>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, arg1, 0.01f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.TextAsset, string>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)LuaInterface.ToLua.ToObject(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, arg1, 0.01f);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<string, string, float>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
		        // lua_tonumber is used without a check because CheckTypes already confirmed index
		        // 4 as a number; the double is then rounded to float.
		        float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.TextAsset, string, float>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)LuaInterface.ToLua.ToObject(L, 2);
                System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DragonBones.DragonBonesData o = obj.LoadDragonBonesData(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// This error is reached by any other count and by counts 2 to 4 whose value types
				// match neither the string form nor the TextAsset form.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.LoadDragonBonesData");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadTextureAtlasData(System.IntPtr L)
	{
		try
		{
			// Omitted parameters default to 1f for the float and false for the boolean.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The two-value branch has no type test and reads index 2 with CheckString, so with
			// count 2 only a string is accepted; the TextureAtlas overload is reachable only with
			// three or more values.
			if (count == 2)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, "", 1f, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<string, string>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, 1f, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<DragonBones.UnityDragonBonesData.TextureAtlas, string>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				// TextureAtlas is the nested type inside UnityDragonBonesData; ToObject is cast
				// directly because CheckTypes confirmed the type.
				DragonBones.UnityDragonBonesData.TextureAtlas arg0 = (DragonBones.UnityDragonBonesData.TextureAtlas)LuaInterface.ToLua.ToObject(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, 1f, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<string, string, float>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, arg2, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DragonBones.UnityDragonBonesData.TextureAtlas, string, float>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData.TextureAtlas arg0 = (DragonBones.UnityDragonBonesData.TextureAtlas)LuaInterface.ToLua.ToObject(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, arg2, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<string, string, float, bool>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.ToString(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				// lua_toboolean is used unchecked because CheckTypes already confirmed index 5 as
				// a boolean.
				bool arg3 = LuaInterface.LuaDLL.lua_toboolean(L, 5);
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<DragonBones.UnityDragonBonesData.TextureAtlas, string, float, bool>(L, 2))
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.UnityDragonBonesData.TextureAtlas arg0 = (DragonBones.UnityDragonBonesData.TextureAtlas)LuaInterface.ToLua.ToObject(L, 2);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				bool arg3 = LuaInterface.LuaDLL.lua_toboolean(L, 5);
				// At count 5 every parameter comes from Lua and no default remains.
				DragonBones.UnityTextureAtlasData o = obj.LoadTextureAtlasData(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any count outside 2 to 5, or types that match none of the branches, end here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.LoadTextureAtlasData");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAllTextureAtlas(System.IntPtr L)
	{
		try
		{
			// RefreshAllTextureAtlas takes exactly the factory and one UnityArmatureComponent;
			// other stack sizes raise a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
			DragonBones.UnityArmatureComponent arg0 = (DragonBones.UnityArmatureComponent)LuaInterface.ToLua.CheckObject<DragonBones.UnityArmatureComponent>(L, 2);
			// Nothing is pushed, so Lua sees no return value.
			obj.RefreshAllTextureAtlas(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceDisplay(System.IntPtr L)
	{
		try
		{
			// Three values call ReplaceDisplay with -1 for the integer parameter; four values read
			// that integer from Lua.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if(count == 3){
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.Slot arg0 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 2);
				// The local names do not follow stack order: arg2 holds index 3 and arg1 holds
				// index 4, while the call passes slot, display data and integer in that order.
				DragonBones.DisplayData arg2 = (DragonBones.DisplayData)LuaInterface.ToLua.CheckObject<DragonBones.DisplayData>(L, 3);
				obj.ReplaceDisplay(arg0, arg2, -1);
				return 0;
			}
			else if (count == 4)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				DragonBones.Slot arg0 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 2);
				DragonBones.DisplayData arg2 = (DragonBones.DisplayData)LuaInterface.ToLua.CheckObject<DragonBones.DisplayData>(L, 3);
                // The cast to int truncates toward zero, so 2.9 from Lua becomes 2 and -0.5
                // becomes 0.
                int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				obj.ReplaceDisplay(arg0, arg2, arg1);
				return 0;
			}
			else{
				// Counts other than 3 and 4 reach this Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.ReplaceDisplay");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceSlotDisplay(System.IntPtr L)
	{
		try
		{
			// Counts 6 and 7 call an overload that returns a bool, which is pushed to Lua; counts
			// 8 to 10 call an overload that also takes a Texture2D and a Material and pushes
			// nothing.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if(count == 6){
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
                System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
                // The slot is at index 6 in every branch; the optional integer sits at index 7 in
                // the short form but moves to index 10 when texture, material and flag are
                // present.
                DragonBones.Slot arg5 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 6);
                // Without a seventh value the integer parameter is -1, and the bool result reaches
                // Lua through lua_pushboolean.
                bool o = obj.ReplaceSlotDisplay(arg0, arg1, arg2, arg3, arg5, -1);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 7)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
                System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
                DragonBones.Slot arg5 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 6);
                // The cast to int truncates any fractional part of the Lua number, so 1.7 becomes
                // 1.
                int arg4  = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
                bool o = obj.ReplaceSlotDisplay(arg0, arg1, arg2, arg3, arg5, arg4);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 8)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
                System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
                DragonBones.Slot arg5 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 6);
                // The texture is checked with the runtime-type CheckObject against Texture2D, and
                // the material with the generic form.
                UnityEngine.Texture2D arg6 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckObject(L, 7, typeof(UnityEngine.Texture2D));
                UnityEngine.Material arg7 = (UnityEngine.Material)LuaInterface.ToLua.CheckObject<UnityEngine.Material>(L, 8);
                // At count 8 the flag defaults to false and the integer to -1; the 0 returned
                // means Lua gets no result, unlike the count 6 and 7 forms.
                obj.ReplaceSlotDisplay(arg0, arg1, arg2, arg3, arg5, arg6, arg7, false, -1);
				return 0;
			}
			else if (count == 9)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
                System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
                DragonBones.Slot arg5 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 6);
                UnityEngine.Texture2D arg6 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckObject(L, 7, typeof(UnityEngine.Texture2D));
                UnityEngine.Material arg7 = (UnityEngine.Material)LuaInterface.ToLua.CheckObject<UnityEngine.Material>(L, 8);
				bool arg8 = LuaInterface.LuaDLL.luaL_checkboolean(L, 9);
                // At count 9 the flag comes from Lua while the integer still defaults to -1.
                obj.ReplaceSlotDisplay(arg0,arg1,arg2,arg3,arg5,arg6,arg7,arg8,-1);
				return 0;
			}
			else if (count == 10)
			{
				DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
                System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
                DragonBones.Slot arg5 = (DragonBones.Slot)LuaInterface.ToLua.CheckObject<DragonBones.Slot>(L, 6);
                UnityEngine.Texture2D arg6 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckObject(L, 7, typeof(UnityEngine.Texture2D));
                UnityEngine.Material arg7 = (UnityEngine.Material)LuaInterface.ToLua.CheckObject<UnityEngine.Material>(L, 8);
                bool arg8 = LuaInterface.LuaDLL.luaL_checkboolean(L, 9);
                // For example, factory:ReplaceSlotDisplay(a, b, c, d, slot, tex, mat, true, 2) has
                // count 10, and 2 is read from index 10 and passed as the last argument.
                int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 10);
                       obj.ReplaceSlotDisplay(arg0, arg1, arg2, arg3, arg5, arg6, arg7, arg8, arg4);
				return 0;
			}
			else
			{
				// Counts outside 6 to 10 reach this Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.YBUnityFactory.ReplaceSlotDisplay");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCacheUnityDragonBonesData(System.IntPtr L)
	{
		try
		{
			// Exactly the factory and one string key are accepted; any other stack size raises a
			// Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			DragonBones.UnityDragonBonesData o = obj.GetCacheUnityDragonBonesData(arg0);
			// Push sends the returned UnityDragonBonesData to Lua as the single result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddCacheUnityDragonBonesData(System.IntPtr L)
	{
		try
		{
			// Exactly the factory and one UnityDragonBonesData are accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DragonBones.YBUnityFactory obj = (DragonBones.YBUnityFactory)LuaInterface.ToLua.CheckObject<DragonBones.YBUnityFactory>(L, 1);
			DragonBones.UnityDragonBonesData arg0 = (DragonBones.UnityDragonBonesData)LuaInterface.ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 2);
			// Nothing is pushed; the effect is only the factory's own handling of the data.
			obj.AddCacheUnityDragonBonesData(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_factory(System.IntPtr L)
	{
		try
		{
			// The static YBUnityFactory.factory is read without inspecting the stack, so the value
			// is the same whatever object the property is read through.
			LuaInterface.ToLua.PushObject(L, DragonBones.YBUnityFactory.factory);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_soundEventManager(System.IntPtr L)
	{
		// o is declared outside the try so the catch block can pass the indexed object to the
		// error helper.
		object o = null;

		try
		{
			// ToObject does not check the type. If index 1 is nil, o is null and the member access
			// below throws NullReferenceException; a value of another type throws
			// InvalidCastException. The catch reports either one.
			o = LuaInterface.ToLua.ToObject(L, 1);
			DragonBones.IEventDispatcher<DragonBones.EventObject> ret = ((DragonBones.YBUnityFactory)o).soundEventManager;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The object and the nil-index message are passed so the helper can report the failed
			// read of soundEventManager when o is null.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index soundEventManager on a nil value");
		}
	}
}
