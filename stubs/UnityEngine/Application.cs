// Stand-in for the Unity engine (UnityEngine.Application, NetworkReachability): paths
// and state as plain static values that the host and tests set; OpenURL and Quit are recorded.
using System.Collections.Generic;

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
        public static string dataPath = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;

        // Stand-in only: the URLs passed to OpenURL and whether Quit was called.
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitCalled;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }

        public static void Quit()
        {
            quitCalled = true;
        }

        internal static void Reset()
        {
            streamingAssetsPath = persistentDataPath = temporaryCachePath = dataPath = "";
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
            openedURLs.Clear();
            quitCalled = false;
        }
    }
}
