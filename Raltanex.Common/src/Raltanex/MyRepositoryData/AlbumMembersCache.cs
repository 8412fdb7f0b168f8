using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryData
{
    /// <summary>
    /// Album members in their binary form, for the network and the client's file cache. A list of
    /// members is an OrderedDictionary of AlbumMember keyed by AlbumMember.Id.
    /// </summary>
    public static class AlbumMembersCache
    {
        public static OrderedDictionary BinaryDeserializeAlbumMembers(byte[] data)
        {
            return (OrderedDictionary)ArrayTools.BinaryDeserializeObject(data);
        }

        public static OrderedDictionary BinaryDeserializeAlbumMembers(Stream stream)
        {
            return (OrderedDictionary)new BinaryFormatter().Deserialize(stream);
        }

        public static void BinarySerializeAlbumMembers(OrderedDictionary albumMembers, Stream stream)
        {
            new BinaryFormatter().Serialize(stream, albumMembers);
        }

        public static byte[] BinarySerializeAlbumMember(AlbumMember albumMember)
        {
            return ArrayTools.BinarySerializeObject(albumMember);
        }

        public static AlbumMember BinaryDeserializeAlbumMember(byte[] data)
        {
            return (AlbumMember)ArrayTools.BinaryDeserializeObject(data);
        }
    }
}
