/*
 * Exposes the base MonoSingleton<VideoManager> to Lua with one read-only property, instance; an
 * exception thrown while reading it becomes a Lua error.
 */
using System;
using LuaInterface;

public class Framework_MonoSingleton_Framework_VideoManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Framework.MonoSingleton<Framework.VideoManager>), typeof(UnityEngine.MonoBehaviour), "MonoSingleton_Framework_VideoManager");
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, Framework.MonoSingleton<Framework.VideoManager>.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
