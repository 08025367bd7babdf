using System.IO;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Where files live: the app's own files under streamingAssetsPath, the installed files of the
    /// current app version under persistentDataPath/&lt;version&gt;, and the files shared by all
    /// versions (add-on packages) under persistentDataPath/Share. Both installed trees mirror the
    /// app's layout.
    /// </summary>
    public static class FileConfig
    {
        public static string LocalPath { get; private set; }

        public static string AppPath
        {
            get { return Application.streamingAssetsPath; }
        }

        public static string AppCache
        {
            get { return Application.temporaryCachePath; }
        }

        public static string LocalSharePath
        {
            get { return Path.Combine(Application.persistentDataPath, "Share"); }
        }

        public static string LocalShareResPath
        {
            get { return LocalSharePath + "/Res"; }
        }

        public static string LocalShareAddonProgramPath
        {
            get { return LocalSharePath + "/Lua"; }
        }

        public static void SetupPathByVersion(string version)
        {
            LocalPath = Path.Combine(Application.persistentDataPath, version);
        }
    }
}
