/*
 * Maps resource paths to the names of the bundles that hold them, in one dictionary. The map is
 * filled by merging another instance or by decoding a MessagePack string-to-string map, and Encode
 * packs it in the same format. A later entry for the same path replaces the earlier one. A lookup
 * for a missing path logs it and returns an empty string.
 */
using System.Collections.Generic;
using LuaInterface;
using MsgPack.Serialization;
using UnityEngine;

namespace Framework 
{
    public class ResPathData
    {
        private Dictionary<string, string> _mapName2bundle = new Dictionary<string, string>();

        /// <summary>
        /// Returns the dictionary itself, so changes made by the caller change this instance.
        /// </summary>
        public Dictionary<string, string> GetAllDatas()
        {
            return _mapName2bundle;
        }

        public void Add(ResPathData pathData)
        {
            foreach (var pair in pathData.GetAllDatas())
            {
                AddBundleName(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Last write wins: adding "a.prefab"→"x" and then "a.prefab"→"y" leaves "y".
        /// </summary>
        public void AddBundleName(string resPath, string bundleName)
        {
            if (!_mapName2bundle.ContainsKey(resPath))
            {
                _mapName2bundle.Add(resPath, bundleName);
            }
            else
            {
                _mapName2bundle[resPath] = bundleName;
            }
        }

        public string GetBundleName(string assetPath)
        {
            string bundleName;
            if(!_mapName2bundle.TryGetValue(assetPath, out bundleName))
            {
                Debug.Log("can not find bundle name, " + assetPath);
                bundleName = string.Empty;
            }

            return bundleName;
        }

        public bool ContainsBundleName(string bundleName)
        {
            // Searches values, so it scans every entry.
            return _mapName2bundle.ContainsValue(bundleName);
        }

        public void Decode(byte[] stream)
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, string>>();
            var resList = serializer.UnpackSingleObject(stream);
            // Decoded entries merge into any existing ones and override them for matching paths.
            foreach (var pair in resList)
            {
                AddBundleName(pair.Key, pair.Value);
            }
        }

        public byte[] Encode()
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, string>>();
            return serializer.PackSingleObject(_mapName2bundle);
        }
    }
}
