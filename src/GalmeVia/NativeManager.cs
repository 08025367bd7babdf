using Framework;
using UnityEngine;

namespace GalmeVia
{
    /// <summary>
    /// Bridge to the native Android side: tells it which object receives its notifications and sets
    /// up the audio session.
    /// </summary>
    public class NativeManager : MonoSingleton<NativeManager>
    {
        private AndroidJavaClass _nativeBridge;

        public void InitNotifyBridge()
        {
            GetNativeBridge().CallStatic("initNotifyBridge", gameObject.name);
        }

        public void SetupAudio()
        {
            GetNativeBridge().CallStatic("setupAudio");
        }

        private AndroidJavaClass GetNativeBridge()
        {
            if (_nativeBridge == null)
            {
                _nativeBridge = new AndroidJavaClass("com.galmevia.xbladdsub.service.NativeBridge");
            }

            return _nativeBridge;
        }
    }
}
