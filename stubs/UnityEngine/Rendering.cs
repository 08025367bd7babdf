// Stand-in for the Unity engine's rendering objects (UnityEngine.Shader, Material, Texture, Texture2D,
// RenderTexture, SortingLayer, Renderer, SpriteRenderer, TextMesh): nothing is drawn; they hold the values set on
// them. A Shader's property names come from its placeholder file (see Assets.cs); Shader.Find finds
// the built-in UI/Sprites defaults and the shaders loaded from bundles.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly string[] _builtIn = { "UI/Default", "UI/DefaultETC1", "Sprites/Default" };
        private static readonly Dictionary<string, Shader> _builtInShaders = new Dictionary<string, Shader>();
        internal static readonly List<Shader> loaded = new List<Shader>();
        internal readonly HashSet<string> properties = new HashSet<string>();

        internal Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name)
        {
            foreach (Shader s in loaded)
            {
                if (s != null && s.name == name)
                {
                    return s;
                }
            }
            if (System.Array.IndexOf(_builtIn, name) < 0)
            {
                return null;
            }
            if (!_builtInShaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader(name);
                shader.properties.Add("_MainTex");
                shader.properties.Add("_Color");
                _builtInShaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly HashSet<string> _keywords = new HashSet<string>();

        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mainTexture = source.mainTexture;
            _keywords = new HashSet<string>(source._keywords);
        }

        public bool HasProperty(string propertyName)
        {
            return shader != null && shader.properties.Contains(propertyName);
        }

        public void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return _keywords.Contains(keyword);
        }
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    // Sorting layers are defined in the project's settings; here each new name gets the next id.
    public static class SortingLayer
    {
        private static readonly List<string> _names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            if (!_names.Contains(name))
            {
                _names.Add(name);
            }
            return _names.IndexOf(name);
        }
    }

    public class Renderer : Component
    {
        public int sortingLayerID;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component
    {
        public Color color = Color.white;
    }
}
