/*
 * Builds a RawImage stretched over the SceneMovie layer on each Play, keeps it hidden until
 * OnPrepared gives it the player's texture, and destroys it on Stop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Framework
{
    /// <summary>
    /// Shows the video full size on the SceneMovie UI layer, under every other layer. Init takes no
    /// args. The image is hidden until the clip is loaded.
    /// </summary>
    public class YVideoSceneMovieMode : IYVideoRenderMode
    {
        private GameObject _gameObject;
        private RawImage _image;

        public void Init(object[] args)
        {
        }

        public void Play(VideoPlayer videoPlayer)
        {
            // With APIOnly the player draws nowhere itself; the RawImage shows videoPlayer.texture
            // instead.
            videoPlayer.renderMode = VideoRenderMode.APIOnly;

            _gameObject = new GameObject("SceneMovie", typeof(RectTransform), typeof(RawImage));
            // Kept inactive so an empty image is not drawn before a frame exists.
            _gameObject.SetActive(false);
            _image = _gameObject.GetComponent<RawImage>();
            var transform = _gameObject.transform as RectTransform;
            UILayerManager.instance.GetLayer(UILayerName.SceneMovie).AddChild(transform, false);
            // Anchors from 0 to 1 with zero offsets make the image fill its layer at any layer
            // size.
            transform.anchorMin = Vector2.zero;
            transform.anchorMax = Vector2.one;
            transform.offsetMin = Vector2.zero;
            transform.offsetMax = Vector2.zero;
        }

        public void Stop(VideoPlayer videoPlayer)
        {
            // The null check lets Stop run twice, or with no Play before it, without error.
            if (_gameObject != null)
            {
                UILayerManager.instance.GetLayer(UILayerName.SceneMovie).RemoveChild(_gameObject.transform);
                Object.Destroy(_gameObject);
                _gameObject = null;
            }
        }

        public void OnPrepared(VideoPlayer videoPlayer)
        {
            _image.texture = videoPlayer.texture;
            _gameObject.SetActive(true);
        }
    }
}
