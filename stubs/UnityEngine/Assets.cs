// Stand-in for the Unity engine's assets (UnityEngine.AssetBundle, TextAsset). A
// bundle is a folder holding files at their asset paths (e.g.
// "Assets/Res/UI/Open.prefab"). By extension a file becomes:
//   .prefab                               GameObject (the stand-in JSON tree, see Prefab.cs)
//   .txt .json .lua .xml .bytes .csv      TextAsset (text + bytes)
//   .shader                               Shader: name from a first line `Shader "Name"` (or the first
//                                         line itself, or the file name); properties are the
//                                         `_Name (` declarations found in the file
//   .mat                                  Material (shader named on the file's first line, if loaded)
//   .png .jpg .tga                        Texture2D (blank)
//   .mp3 .wav .ogg                        AudioClip (blank)
//   .mp4 .webm .mov                       UnityEngine.Video.VideoClip (blank)
// Assets are named after the file name without extension; LoadAsset takes the asset path (any case)
// or that name. A bundle already loaded cannot be loaded again until unloaded, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private static readonly Dictionary<string, AssetBundle> _loaded = new Dictionary<string, AssetBundle>();
        private readonly string _path;
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private AssetBundle(string path)
        {
            _path = path;
            name = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                _files[Path.GetRelativePath(path, file).Replace('\\', '/')] = File.ReadAllBytes(file);
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (_loaded.ContainsKey(full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            if (!Directory.Exists(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = new AssetBundle(full);
            _loaded[full] = bundle;
            return bundle;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle bundle in _loaded.Values.ToArray())
            {
                bundle.Unload(unloadAllObjects);
            }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            _loaded.Remove(_path);
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in _assets.Values)
                {
                    Object.DestroyImmediate(asset);
                }
            }
            _assets.Clear();
            _destroyed = true;
        }

        private string FindPath(string assetName)
        {
            if (_files.ContainsKey(assetName))
            {
                return assetName;
            }
            foreach (string key in _files.Keys)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(key), assetName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(key), assetName, StringComparison.OrdinalIgnoreCase))
                {
                    return key;
                }
            }
            return null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            string path = FindPath(name);
            if (path == null)
            {
                return null;
            }
            Object asset = GetAsset(path);
            // Only the first file matched by FindPath is tried, so for a bundle holding both
            // Open.png and Open.prefab, LoadAsset<GameObject>("Open") can give null, unlike Unity,
            // which picks the asset of the requested type.
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public Object[] LoadAllAssets()
        {
            return _files.Keys.Select(GetAsset).Where(a => a != null).ToArray();
        }

        internal Object GetAsset(string path)
        {
            if (!_assets.TryGetValue(path, out Object asset))
            {
                asset = Read(path, _files[path]);
                if (asset != null)
                {
                    if (asset is GameObject || string.IsNullOrEmpty(asset.name))
                    {
                        asset.name = Path.GetFileNameWithoutExtension(path);
                    }
                    _assets[path] = asset;
                }
            }
            return asset;
        }

        private Object Read(string path, byte[] bytes)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".prefab":
                    return Prefab.Read(Encoding.UTF8.GetString(bytes), this);
                case ".txt":
                case ".json":
                case ".lua":
                case ".xml":
                case ".bytes":
                case ".csv":
                    return new TextAsset(bytes);
                case ".shader":
                    return ReadShader(path, Encoding.UTF8.GetString(bytes));
                case ".mat":
                    string shaderName = Encoding.UTF8.GetString(bytes).Split('\n')[0].Trim();
                    // The shader is looked up by name among shaders already read, so a material
                    // read before its shader file gets no matching shader, unlike Unity, where a
                    // material keeps its own reference to its shader.
                    return new Material(Shader.Find(shaderName));
                case ".png":
                case ".jpg":
                case ".tga":
                    return new Texture2D(0, 0);
                case ".mp3":
                case ".wav":
                case ".ogg":
                    return new AudioClip("");
                case ".mp4":
                case ".webm":
                case ".mov":
                    Type clip = Prefab.FindType("UnityEngine.Video.VideoClip");
                    return clip != null ? (Object)Activator.CreateInstance(clip, true) : null;
                default:
                    return null;
            }
        }

        private static Shader ReadShader(string path, string content)
        {
            string first = content.Split('\n')[0].Trim();
            Match m = Regex.Match(first, "^Shader\\s+\"([^\"]+)\"");
            string name = m.Success ? m.Groups[1].Value : first.Length > 0 ? first : Path.GetFileNameWithoutExtension(path);
            var shader = new Shader(name);
            foreach (Match p in Regex.Matches(content, "(?m)^\\s*(?:\\[[^\\]]*\\]\\s*)*(_\\w+)\\s*\\("))
            {
                shader.properties.Add(p.Groups[1].Value);
            }
            Shader.loaded.Add(shader);
            return shader;
        }
    }

    public sealed class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get
            {
                bool bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(_bytes, 3, _bytes.Length - 3) : Encoding.UTF8.GetString(_bytes);
            }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }
    }
}
