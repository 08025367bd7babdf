// Stand-in for the Unity engine (UnityEngine.Video.VideoClip): the blank placeholder asset that
// AssetBundle gives for a video file; it holds only its name.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private VideoClip()
        {
        }
    }
}
