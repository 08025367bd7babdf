/*
 * Forwards analytics calls from Unity to static methods of one Java class on Android through JNI.
 * Start passes the app key and channel id from Config, and the other methods pass event ids,
 * labels or durations on unchanged. Each public method gets the Java class from a handle that is
 * created on first use and reused afterwards.
 */
using Framework;
using UnityEngine;
using Core;

namespace GalmeVia {
    public class BaiduStatManager : Singleton<BaiduStatManager>
    {
        /// <summary>
        /// Stays null until the first call to GetBaiduStatService and is never released here.
        /// </summary>
        private AndroidJavaClass service; 
        public void Start()
        {
            GetBaiduStatService().CallStatic("start", Config.BaiDuAppKey, Config.ChannelId);
        }

        public void OnPause()
        {
            GetBaiduStatService().CallStatic("onPause"); 
        }
        public void OnResume()
        {
            GetBaiduStatService().CallStatic("onResume");
        }
        public void SetDebugOn(bool debug)
        {
            GetBaiduStatService().CallStatic("setDebugOn", debug);
        }
        public void OnEvent(string eventId,string label)
        {
            // The third argument is always the integer 1, so callers cannot choose it.
            GetBaiduStatService().CallStatic("onEvent", eventId, label, 1);
        }
        public void OnEventStart(string eventId, string label)
        {
            GetBaiduStatService().CallStatic("onEventStart", eventId, label);
        }
        public void OnEventEnd(string eventId, string label)
        {
            GetBaiduStatService().CallStatic("onEventEnd", eventId, label);
        }
        public void OnEventDuration(string eventId, string label, long milliseconds)
        {
            // The duration stays a long, so the Java method must take a long in that position.
            GetBaiduStatService().CallStatic("onEventDuration", eventId, label, milliseconds);
        }

        private AndroidJavaClass GetBaiduStatService()
        { 
            // The class is looked up once, on the first call, and later calls reuse the same
            // handle.
            if(service == null)
            {
                service = new AndroidJavaClass("com.galmevia.xbladdsub.service.BaiduStatService");
            }
            return service;
        }

    }

}
