/*
 * Points the player at a caller's RenderTexture on Play and detaches it on Stop; frames are
 * written straight into that texture, so OnPrepared has nothing to do.
 */
using UnityEngine;
using UnityEngine.Video;

namespace Framework
{
    /// <summary>
    /// Draws the video into a RenderTexture. Init's args: the texture.
    /// </summary>
    public class YVideoRenderTextureMode : IYVideoRenderMode
    {
        private RenderTexture _texture;

        public void Init(object[] args)
        {
            _texture = (RenderTexture)args[0];
        }

        public void Play(VideoPlayer videoPlayer)
        {
            videoPlayer.renderMode = VideoRenderMode.RenderTexture;
            videoPlayer.targetTexture = _texture;
        }

        public void Stop(VideoPlayer videoPlayer)
        {
            videoPlayer.targetTexture = null;
        }

        public void OnPrepared(VideoPlayer videoPlayer)
        {
        }
    }
}
