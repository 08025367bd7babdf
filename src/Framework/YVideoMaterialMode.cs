using UnityEngine;
using UnityEngine.Video;

namespace Framework
{
    /// <summary>
    /// Shows the video as a material's main texture once the clip is loaded. Init's args: the
    /// material.
    /// </summary>
    public class YVideoMaterialMode : IYVideoRenderMode
    {
        private Material _material;

        public void Init(object[] args)
        {
            _material = (Material)args[0];
        }

        public void Play(VideoPlayer videoPlayer)
        {
            videoPlayer.renderMode = VideoRenderMode.APIOnly;
        }

        public void Stop(VideoPlayer videoPlayer)
        {
            _material.mainTexture = null;
        }

        public void OnPrepared(VideoPlayer videoPlayer)
        {
            _material.mainTexture = videoPlayer.texture;
        }
    }
}
