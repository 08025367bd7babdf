using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Calls listeners every given number of frames from its Update, passing the time since their
    /// last call. A repeat of 0 keeps a listener until it is removed.
    /// </summary>
    public class Scheduler : MonoSingleton<Scheduler>
    {
        private class FrameListener
        {
            public Action<float> action;
            public int frames;
            public int repeat;
            public int frameCount;
            public float elapsed;
            public bool isRemoved;
        }

        private List<FrameListener> _listListener = new List<FrameListener>();

        public void AddFrameListener(int frames, Action<float> listener, int repeat = 0)
        {
            var frameListener = new FrameListener();
            frameListener.action = listener;
            frameListener.frames = frames;
            frameListener.repeat = repeat;
            _listListener.Add(frameListener);
        }

        public void RemoveFrameListener(Action<float> listener)
        {
            for (int i = 0; i < _listListener.Count; i++)
            {
                if (_listListener[i].action == listener)
                {
                    _listListener[i].isRemoved = true;
                }
            }
        }

        void Update()
        {
            // Listeners added while this runs wait for the next frame; removed ones are dropped
            // after the walk.
            for (int i = 0, n = _listListener.Count; i < n; i++)
            {
                var frameListener = _listListener[i];
                if (frameListener.isRemoved)
                    continue;

                frameListener.frameCount++;
                frameListener.elapsed += Time.deltaTime;
                if (frameListener.frameCount < frameListener.frames)
                    continue;

                var elapsed = frameListener.elapsed;
                frameListener.frameCount = 0;
                frameListener.elapsed = 0;
                if (frameListener.repeat > 0 && --frameListener.repeat == 0)
                {
                    frameListener.isRemoved = true;
                }

                frameListener.action(elapsed);
            }

            _listListener.RemoveAll(frameListener => frameListener.isRemoved);
        }
    }
}
