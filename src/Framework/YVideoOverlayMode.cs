using UnityEngine;
using UnityEngine.Video;

namespace Framework
{
    /// <summary>
    /// Draws the video over a camera's picture. Init's args: the camera. The picture stays
    /// transparent until the clip is loaded.
    /// </summary>
    public class YVideoOverlayMode : IYVideoRenderMode
    {
        private Camera _camera;

        public void Init(object[] args)
        {
            _camera = (Camera)args[0];
        }

        public void Play(VideoPlayer videoPlayer)
        {
            videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;
            videoPlayer.targetCamera = _camera;
            videoPlayer.targetCameraAlpha = 0f;
        }

        public void Stop(VideoPlayer videoPlayer)
        {
            videoPlayer.targetCamera = null;
        }

        public void OnPrepared(VideoPlayer videoPlayer)
        {
            videoPlayer.targetCameraAlpha = 1f;
        }
    }
}
