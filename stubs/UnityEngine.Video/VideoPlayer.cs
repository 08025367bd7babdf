// Stand-in for the Unity engine (UnityEngine.Video.VideoPlayer): plays a placeholder clip from a url.
// A placeholder video's text is its frame count. A file path (or file://) is read when Play is
// called; an http url is fetched in the background and only from 127.0.0.1 or localhost, any other
// host fails without connecting. The content is ready at the player's next Update; from then the
// frame advances by one each Update, and at the last frame loopPointReached is raised and playback
// stops. A url that cannot be read raises errorReceived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1,
    }

    public enum VideoRenderMode
    {
        CameraNearPlane = 1,
        RenderTexture = 2,
        APIOnly = 4,
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private static readonly HttpClient _http = new HttpClient();

        private Task<string> _loading;
        private bool _playing;
        private ulong _frameCount;
        private readonly Dictionary<ushort, float> _volumes = new Dictionary<ushort, float>();
        private readonly Dictionary<ushort, bool> _mutes = new Dictionary<ushort, bool>();

        public VideoSource source;
        public string url;
        /// <summary>
        /// renderMode, targetCamera, targetCameraAlpha and targetTexture are only stored and
        /// nothing is drawn, unlike Unity, which renders frames to the chosen target.
        /// </summary>
        public VideoRenderMode renderMode;
        public Camera targetCamera;
        public float targetCameraAlpha = 1f;
        public RenderTexture targetTexture;

        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public long frame { get; private set; } = -1;

        public Texture texture { get; private set; }

        public void Play()
        {
            if (_playing || _loading != null)
            {
                return;
            }
            // With source set to VideoClip, Load gets null and the next Update raises
            // errorReceived, since this stub has no clip to play, unlike Unity, which plays the
            // assigned clip.
            _loading = Load(source == VideoSource.Url ? url : null);
        }

        public void Stop()
        {
            _loading = null;
            _playing = false;
            frame = -1;
            texture = null;
        }

        public void SetDirectAudioVolume(ushort trackIndex, float volume)
        {
            _volumes[trackIndex] = Mathf.Clamp01(volume);
        }

        public float GetDirectAudioVolume(ushort trackIndex)
        {
            float volume;
            return _volumes.TryGetValue(trackIndex, out volume) ? volume : 1f;
        }

        public void SetDirectAudioMute(ushort trackIndex, bool mute)
        {
            _mutes[trackIndex] = mute;
        }

        public bool GetDirectAudioMute(ushort trackIndex)
        {
            bool mute;
            return _mutes.TryGetValue(trackIndex, out mute) && mute;
        }

        private static Task<string> Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return Task.FromException<string>(new IOException("No video url set"));
            }
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
            {
                // Any host other than the local machine fails without a request, unlike Unity,
                // which fetches from any reachable url.
                if (uri.Host != "127.0.0.1" && uri.Host != "localhost")
                {
                    return Task.FromException<string>(new HttpRequestException("Cannot resolve destination host"));
                }
                return _http.GetStringAsync(uri);
            }
            try
            {
                return Task.FromResult(File.ReadAllText(uri != null && uri.IsFile ? uri.LocalPath : path));
            }
            catch (Exception e)
            {
                return Task.FromException<string>(e);
            }
        }

        private void Update()
        {
            if (_loading != null)
            {
                if (!_loading.IsCompleted)
                {
                    return;
                }
                Task<string> loaded = _loading;
                _loading = null;
                ulong count;
                if (loaded.IsFaulted || !ulong.TryParse(loaded.Result.Trim(), out count))
                {
                    string reason = loaded.IsFaulted ? loaded.Exception.GetBaseException().Message : "not a video";
                    if (errorReceived != null)
                    {
                        errorReceived(this, "Cannot play " + url + ": " + reason);
                    }
                    return;
                }
                _frameCount = count;
                texture = new Texture2D(16, 9);
                _playing = true;
                frame = 0;
                return;
            }
            if (!_playing)
            {
                return;
            }
            if (frame + 1 < (long)_frameCount)
            {
                frame++;
                return;
            }
            // Playback always stops at the last frame, since this stub has no looping, unlike
            // Unity, which restarts from the first frame when isLooping is set.
            _playing = false;
            if (loopPointReached != null)
            {
                loopPointReached(this);
            }
        }
    }
}
