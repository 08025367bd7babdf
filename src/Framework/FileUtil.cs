using System.IO;

namespace Framework
{
    public static class FileUtil
    {
        public static string GetAppFileUrl(string path)
        {
            return ToUrl(Path.Combine(FileConfig.AppPath, path));
        }

        public static string GetLocalFileUrl(string path)
        {
            return ToUrl(Path.Combine(FileConfig.LocalPath, path));
        }

        public static string GetLocalShareFileUrl(string path)
        {
            return ToUrl(Path.Combine(FileConfig.LocalSharePath, path));
        }

        /// <summary>
        /// The installed copy replaces the app's copy when it exists.
        /// </summary>
        public static string GetFileUrl(string path)
        {
            // The check uses the relative path under LocalPath, so a file such as "Lua/main.lua"
            // comes from the installed tree when it exists there, and from streamingAssetsPath
            // otherwise.
            if (File.Exists(Path.Combine(FileConfig.LocalPath, path)))
            {
                return GetLocalFileUrl(path);
            }

            return GetAppFileUrl(path);
        }

        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public static void SaveFile(string path, string text)
        {
            // Missing parent folders are created first so a write to a new nested path does not
            // fail; an existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public static void SaveFile(string path, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        private static string ToUrl(string path)
        {
            return "file://" + Path.GetFullPath(path);
        }
    }
}
