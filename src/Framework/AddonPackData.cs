/*
 * Holds add-on package versions in one map that only grows by merging. Add and Decode both copy
 * entries in, and a later version for a name replaces the earlier one. Encode packs the whole map
 * back into MsgPack bytes.
 */
using System.Collections.Generic;
using MsgPack.Serialization;

namespace Framework
{
    /// <summary>
    /// Installed add-on packages: package name to its version (MsgPack map).
    /// </summary>
    public class AddonPackData
    {
        private Dictionary<string, string> _mapPack2version = new Dictionary<string, string>();

        public void Add(AddonPackData packData)
        {
            foreach (var pair in packData._mapPack2version)
            {
                _mapPack2version[pair.Key] = pair.Value;
            }
        }

        public void RemovePack(string packName)
        {
            _mapPack2version.Remove(packName);
        }

        /// <summary>
        /// Entries already held stay unless the stream names the same package, so Decode merges
        /// rather than resets.
        /// </summary>
        public void Decode(byte[] stream)
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, string>>();
            foreach (var pair in serializer.UnpackSingleObject(stream))
            {
                _mapPack2version[pair.Key] = pair.Value;
            }
        }

        public byte[] Encode()
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, string>>();
            return serializer.PackSingleObject(_mapPack2version);
        }
    }
}
