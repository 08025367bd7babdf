/*
 * Video render targets, and the contract each render mode implements around a Unity VideoPlayer.
 */
using UnityEngine.Video;

namespace Framework
{
    public enum YVideoRenderMode
    {
        RenderTexture,
        SceneMovie,
        Overlay,
        Material,
    }

    public interface IYVideoRenderMode
    {
        /// <summary>
        /// Setup arguments come in as an untyped object array.
        /// </summary>
        void Init(object[] args);
        void Play(VideoPlayer videoPlayer);
        void Stop(VideoPlayer videoPlayer);
        void OnPrepared(VideoPlayer videoPlayer);
    }
}
