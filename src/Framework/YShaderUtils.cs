/*
 * Holds one retained shader bundle and a name-to-shader map built from it. Find looks a shader up
 * by name, trying Shader.Find before the map, and Clear releases the bundle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class YShaderUtils
    {
        private static YResource _resourceShader;
        private static Dictionary<string, Shader> _mapName2shader;

        public static void SetResource(YResource resource)
        {
            _resourceShader = resource;
            _resourceShader.Retain();
            
            _mapName2shader = new Dictionary<string, Shader>();
            
            // Every asset in the bundle must be a Shader with a unique name, or the foreach cast
            // or Dictionary.Add throws.
            Object[] arrayAsset = _resourceShader.GetAsset<AssetBundle>().LoadAllAssets();
            foreach (Shader shader in arrayAsset)
            {
                _mapName2shader.Add(shader.name, shader);
            }
        }

        public static void Clear()
        {
            if (_resourceShader != null)
            {
                _resourceShader.Release();
                _resourceShader = null;
                _mapName2shader = null;
            }
        }

        public static Shader Find(string shaderName)
        {
            Shader shader = Shader.Find(shaderName);
            if (shader == null)
            {
                // The indexer throws KeyNotFoundException for an unknown name and needs
                // SetResource to have run first.
                shader = _mapName2shader[shaderName];
            }

            return shader;
        }
    }
}
