/*
 * Wraps one VideoPlayer component for pooled reuse and hands the output side to a render-mode
 * object. Retain adds the component to the given GameObject and subscribes to its end and error
 * events, Release clears only per-use state so the component is kept for the next Retain, and
 * Dispose destroys it. SetRenderMode must come before any Play. Each Play overload goes through
 * PlayVideo, which passes its extra argument to the mode's Init and lets the mode configure the
 * player before the url is set and playback starts. IsLoading stays true until Prepared is called.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Video;

namespace Framework
{
    /// <summary>
    /// Pooled wrapper of a VideoPlayer on the GameObject it is retained with. A file path is relative
    /// to the streaming assets; a url is played as given.
    /// </summary>
    public class YVideoPlayer : IPoolable
    {
        private VideoPlayer _videoPlayer;
        private IYVideoRenderMode _renderMode;
        private string _path;
        private bool _isUrl;
        private bool _isPlaying;

        public bool IsLoading { get; private set; }

        public void Retain(params object[] args)
        {
            // Only the first Retain creates the component; later Retains of a pooled instance
            // ignore args, so the player stays on its first GameObject.
            if (_videoPlayer == null)
            {
                var gameObject = (GameObject)args[0];
                _videoPlayer = gameObject.AddComponent<VideoPlayer>();
                // The Url source matches PlayVideo, which always sets a url and never a clip.
                _videoPlayer.source = VideoSource.Url;
                _videoPlayer.loopPointReached += OnLoopPointReached;
                _videoPlayer.errorReceived += OnErrorReceived;
            }
        }

        public void Release()
        {
            // Only per-use state is cleared; _isUrl, and the volume and mute set on the kept
            // component, carry over to the next use unless set again.
            _path = null;
            _renderMode = null;
            _isPlaying = false;
            IsLoading = false;
        }

        public void Dispose()
        {
            Object.Destroy(_videoPlayer);
            _videoPlayer = null;
        }

        public void SetMute(bool mute)
        {
            _videoPlayer.SetDirectAudioMute(0, mute);
        }

        public void SetVolume(float volume)
        {
            _videoPlayer.SetDirectAudioVolume(0, volume);
        }

        public void SetRenderMode(YVideoRenderMode renderMode)
        {
            switch (renderMode)
            {
                case YVideoRenderMode.RenderTexture:
                    // Every call builds a new mode object, so a mode's state belongs to one play
                    // only.
                    _renderMode = new YVideoRenderTextureMode();
                    break;
                case YVideoRenderMode.SceneMovie:
                    _renderMode = new YVideoSceneMovieMode();
                    break;
                case YVideoRenderMode.Overlay:
                    _renderMode = new YVideoOverlayMode();
                    break;
                case YVideoRenderMode.Material:
                    _renderMode = new YVideoMaterialMode();
                    break;
            }
        }

        public void SetIsUrl(bool isUrl)
        {
            _isUrl = isUrl;
        }

        public void Play(string path)
        {
            PlayVideo(path);
        }

        public void Play(string path, Camera camera)
        {
            PlayVideo(path, camera);
        }

        public void Play(string path, RenderTexture texture)
        {
            PlayVideo(path, texture);
        }

        public void Play(string path, Material material)
        {
            PlayVideo(path, material);
        }

        public void Stop()
        {
            _isPlaying = false;
            IsLoading = false;
            _videoPlayer.Stop();
            _renderMode.Stop(_videoPlayer);
        }

        public bool IsPlaying()
        {
            return _isPlaying;
        }

        public long GetFrame()
        {
            return _videoPlayer.frame;
        }

        public void Prepared()
        {
            IsLoading = false;
            _renderMode.OnPrepared(_videoPlayer);
        }

        public string GetVideoPath()
        {
            return _path;
        }

        private void PlayVideo(string path, params object[] args)
        {
            _path = path;
            _isPlaying = true;
            IsLoading = true;
            _renderMode.Init(args);
            _renderMode.Play(_videoPlayer);
            // The mode has already set the player's render mode and target; a file path such as
            // intro.mp4 becomes streamingAssetsPath/intro.mp4.
            _videoPlayer.url = _isUrl ? path : Path.Combine(Application.streamingAssetsPath, path);
            _videoPlayer.Play();
        }

        private void OnLoopPointReached(VideoPlayer videoPlayer)
        {
            _isPlaying = false;
        }

        private void OnErrorReceived(VideoPlayer videoPlayer, string message)
        {
            Debug.LogError(message);
            _isPlaying = false;
        }
    }
}
