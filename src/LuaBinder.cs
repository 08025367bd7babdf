/*
 * Registers the wrapped C# types with the Lua state, each inside a BeginModule and EndModule pair
 * named after its namespace, so Lua reaches them as Framework.UILayer, UnityEngine.Joint2D and so
 * on.
 */
using LuaInterface;

public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		// The module with a null name is the global table; the last EndModule closes it.
		L.BeginModule(null);
		L.BeginModule("Framework");
		Framework_UILayerNameWrap.Register(L);
		Framework_UILayerWrap.Register(L);
		Framework_MonoSingleton_Framework_UILayerManagerWrap.Register(L);
		Framework_UILayerManagerWrap.Register(L);
		Framework_DragTriggerWrap.Register(L);
		Framework_UIPureColorFilterWrap.Register(L);
		Framework_MonoSingleton_Framework_VideoManagerWrap.Register(L);
		Framework_VideoManagerWrap.Register(L);
		L.EndModule();
		L.BeginModule("Core");
		Core_ResManagerUtilWrap.Register(L);
		L.EndModule();
		L.BeginModule("DragonBones");
		DragonBones_YBUnityFactoryWrap.Register(L);
		L.EndModule();
		L.BeginModule("System");
		System_VersionWrap.Register(L);
		L.EndModule();
		L.BeginModule("UnityEngine");
		UnityEngine_CircleCollider2DWrap.Register(L);
		UnityEngine_Joint2DWrap.Register(L);
		UnityEngine_AnimationBlendModeWrap.Register(L);
		L.EndModule();
		L.EndModule();
	}
}
