// Stand-in for the Unity engine (UnityEngine.Application, NetworkReachability): paths
// and state as plain static values that the host and tests set; OpenURL and Quit do nothing.

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string streamingAssetsPath = "";
        public static string persistentDataPath = "";
        public static string temporaryCachePath = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;

        public static void OpenURL(string url)
        {
        }

        public static void Quit()
        {
        }

        internal static void Reset()
        {
            streamingAssetsPath = persistentDataPath = temporaryCachePath = "";
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
        }
    }
}
