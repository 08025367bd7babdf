using System.Collections.Generic;
using MsgPack.Serialization;

namespace Framework
{
    /// <summary>
    /// Add-on packages built into the app: package name to the resource paths it installs (MsgPack
    /// map).
    /// </summary>
    public class BuildInAddonData
    {
        private Dictionary<string, List<string>> _mapPack2listResPath = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> GetAllListResPath()
        {
            return _mapPack2listResPath;
        }

        public void Decode(byte[] stream)
        {
            var serializer = MessagePackSerializer.Get<Dictionary<string, List<string>>>();
            _mapPack2listResPath = serializer.UnpackSingleObject(stream);
        }
    }
}
