// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): keys kept in
// Application.persistentDataPath/playerprefs.json ({"ints":{}}), read on
// first use; Save() writes the file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        private static Store _store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (_store == null)
                {
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return _store;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        internal static void Reset()
        {
            _store = null;
        }
    }
}
