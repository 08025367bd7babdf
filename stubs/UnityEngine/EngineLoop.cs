// Stand-in only (no Unity counterpart): the engine's player loop, run by the host and the tests.
// RunFrame: Time advances 1/30 s, Input takes the keys pressed since the last frame, pending Start()
// calls, Update(), finished UnityWebRequests raise `completed`, onFrame subscribers, LateUpdate(),
// then objects destroyed during the frame are destroyed and the Input key flags cleared.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Object> _destroys = new List<Object>();

        public static event Action onFrame;

        internal static bool inFrame { get; private set; }

        internal static void Register(Component c)
        {
            _components.Add(c);
        }

        internal static void ScheduleDestroy(Object obj)
        {
            _destroys.Add(obj);
        }

        public static void RunFrame()
        {
            inFrame = true;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                _components.RemoveAll(c => c._destroyed);
                Component[] snapshot = _components.ToArray();
                foreach (Component c in snapshot)
                {
                    if (c.isLive && !c._started)
                    {
                        c._started = true;
                        c.SendMessageLocal("Start");
                    }
                }
                foreach (Component c in snapshot)
                {
                    if (c.isLive && c._started)
                    {
                        c.SendMessageLocal("Update");
                    }
                }
                AsyncOperation.RaiseFinished();
                onFrame?.Invoke();
                foreach (Component c in snapshot)
                {
                    if (c.isLive && c._started)
                    {
                        c.SendMessageLocal("LateUpdate");
                    }
                }
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            Object[] destroys = _destroys.ToArray();
            _destroys.Clear();
            foreach (Object obj in destroys)
            {
                Object.DestroyImmediate(obj);
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        // Runs frames until the condition holds (true) or maxFrames have run (false); sleeps 1 ms per
        // frame so background reads (web requests, unzip) can progress.
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                RunFrame();
                Thread.Sleep(1);
            }
            return condition();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c.isLive)
                {
                    c.SendMessageLocal("OnApplicationPause", paused);
                }
            }
        }

        // Destroys every live GameObject and puts the engine's static state back to its start.
        public static void Reset()
        {
            inFrame = false;
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            GameObject.live.Clear();
            _components.Clear();
            _destroys.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Camera.main = null;
            Debug.logged.Clear();
            AndroidJavaObject.calls.Clear();
            AndroidJavaObject.answers.Clear();
            AsyncOperation.ResetAll();
            AssetBundle.UnloadAllAssetBundles(false);
        }
    }
}
