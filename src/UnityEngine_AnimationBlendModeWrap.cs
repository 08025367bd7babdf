/*
 * Exposes the AnimationBlendMode enum to Lua. Register adds a read-only field for each member plus
 * an IntToEnum converter. It then installs CheckType and Push as this enum's handlers in
 * TypeTraits and StackTraits. Values always cross into Lua boxed as System.Enum.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_AnimationBlendModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AnimationBlendMode));
		L.RegVar("Blend", get_Blend, null);
		L.RegVar("Additive", get_Additive, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        // From here on, generic marshalling of AnimationBlendMode uses this file's checker and
        // pusher.
        TypeTraits<UnityEngine.AnimationBlendMode>.Check = CheckType;
        StackTraits<UnityEngine.AnimationBlendMode>.Push = Push;
	}

    static void Push(System.IntPtr L, UnityEngine.AnimationBlendMode arg)
    {
        LuaInterface.ToLua.Push(L, (System.Enum)arg);
    }

    static bool CheckType(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.AnimationBlendMode), L, pos);
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Blend(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UnityEngine.AnimationBlendMode.Blend);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Additive(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UnityEngine.AnimationBlendMode.Additive);
		return 1;
	}

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber performs no type check and yields 0 for a value it cannot convert. The cast
		// accepts any int, so 7 produces an AnimationBlendMode with no named member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.AnimationBlendMode o = (UnityEngine.AnimationBlendMode)arg0;
		LuaInterface.ToLua.Push(L, (System.Enum)o);
		return 1;
	}
}
