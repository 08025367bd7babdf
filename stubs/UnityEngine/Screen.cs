// Stand-in for the Unity engine (UnityEngine.Screen, SleepTimeout): screen size settable by the host
// (default 1280x720).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
