/*
 * Resource enums covering synchronous or asynchronous loading, local or remote storage, and the
 * asset kind.
 */
namespace Framework
{
    public enum ResLoadType
    {
        Synchronize,
        Asynchronize,
    }

    public enum ResStorageType
    {
        Local,
        Remote,
    }

    public enum ResType
    {
        AssetBundle,
        Texture,
        Text,
        Prefab,
        Material,
        Bytes,
        AudioClip,
        VideoClip,
    }
}
