/*
 * Merges bundle dependency maps from MsgPack streams or other instances, with later entries
 * replacing a bundle's earlier list. GetDepends answers with that list, or with a shared empty
 * array for an unknown bundle.
 */
using System.Collections.Generic;
using MsgPack.Serialization;

namespace Framework
{
    /// <summary>
    /// Bundle name to the names of every bundle it depends on (MsgPack map).
    /// </summary>
    public class ResDependData
    {
        private static readonly string[] NoDepends = new string[0];

        private Dictionary<string, string[]> _mapBundle2depends = new Dictionary<string, string[]>();

        public void Add(ResDependData dependData)
        {
            foreach (var pair in dependData._mapBundle2depends)
            {
                _mapBundle2depends[pair.Key] = pair.Value;
            }
        }

        public string[] GetDepends(string bundleName)
        {
            string[] depends;
            // The shared empty array lets callers loop over the result without a null check.
            return _mapBundle2depends.TryGetValue(bundleName, out depends) ? depends : NoDepends;
        }

        public void Decode(byte[] stream)
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, string[]>>();
            foreach (var pair in serializer.UnpackSingleObject(stream))
            {
                _mapBundle2depends[pair.Key] = pair.Value;
            }
        }
    }
}
