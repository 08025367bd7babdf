// Stand-in for MsgPack-CLI (MsgPack.Serialization.MessagePackSerializer): typed serializers that pack
// and unpack single objects, handing on to the MessagePack package (contractless resolver).
using MessagePack.Resolvers;

namespace MsgPack.Serialization
{
    public static class MessagePackSerializer
    {
        public static MessagePackSerializer<T> Get<T>()
        {
            return new MessagePackSerializer<T>();
        }
    }

    public class MessagePackSerializer<T>
    {
        public byte[] PackSingleObject(T objectTree)
        {
            return global::MessagePack.MessagePackSerializer.Serialize(objectTree, ContractlessStandardResolver.Options);
        }

        public T UnpackSingleObject(byte[] buffer)
        {
            return global::MessagePack.MessagePackSerializer.Deserialize<T>(buffer, ContractlessStandardResolver.Options);
        }
    }
}
