// Stand-in for the Unity engine (UnityEngine.Time): frame-driven time, advanced by EngineLoop.RunFrame
// by a fixed 1/30 s per frame, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        private const float frameStep = 1f / 30f;

        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Advance()
        {
            deltaTime = frameStep;
            realtimeSinceStartup += frameStep;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
