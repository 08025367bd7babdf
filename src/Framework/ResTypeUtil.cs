/*
 * Chooses a resource type from a file's extension, using a fixed table. Any extension not in the
 * table, and a path with no extension, falls back to Text.
 */
using System.Collections.Generic;
using System.IO;

namespace Framework
{
    public static class ResTypeUtil
    {
        static readonly Dictionary<string, ResType> _mapExt2resType = new Dictionary<string, ResType>
        {
            {".ab", ResType.AssetBundle},
            {".jpg", ResType.Texture},
            {".png", ResType.Texture},
            {".txt", ResType.Text},
            {".prefab", ResType.Prefab},
            {".mat", ResType.Material},
            {".bytes", ResType.Bytes},
            {".json", ResType.Text},
            {".asset", ResType.Bytes},
            {".mp3", ResType.AudioClip},
            {".wav", ResType.AudioClip},
            {".mp4", ResType.VideoClip},
            {".avi", ResType.VideoClip}
        };

        public static ResType GetFileResType(string path)
        {
            ResType resType;
            string ext = Path.GetExtension(path);
            // The lookup keeps the dot and the case: "ui/icon.png" gives ".png", which is Texture,
            // while "a.PNG" and "config" both fall back to Text.
            if (!_mapExt2resType.TryGetValue(ext, out resType))
            {
                resType = ResType.Text;
            }

            return resType;
        }
    }
}
