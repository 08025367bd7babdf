using Framework;
using UnityEngine;

/// <summary>
/// Puts the engine stand-in and the project's process-wide state back to a fresh start before a test.
/// </summary>
public static class TestWorld
{
    public static void Reset()
    {
        EngineLoop.Reset();
        YResource.ClearAll();
        Singleton<ResManager>.instance.Dispose();
        Singleton<AppEventDispatcher>.instance.Dispose();
        Singleton<HttpManager>.instance.Dispose();
    }
}
