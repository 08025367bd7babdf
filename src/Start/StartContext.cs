/*
 * State shared by the startup commands: the splash, the loading screen's resource, instance and
 * view, and the app, latest and local versions.
 */
using Framework;
using ResUpdate;
using UnityEngine;

namespace Start
{
    public class StartContext
    {
        public GameObject splash;
        public YResource loadingResource;
        public GameObject loadingInstance;
        public SplashLoadingView loadingView;

        public Version appVersion;
        public Version latestVersion;
        public Version localVersion;
    }
}
