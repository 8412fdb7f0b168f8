using System.Collections.Generic;
using Raltanex.Common.Types;

namespace Raltanex.Common.CBO
{
    /// <summary>
    /// An album member as plug-ins see it: where it is filed, who works with it, its custom
    /// property values by property, and either the path of its file or the retriever that
    /// downloads it.
    /// </summary>
    public class Document
    {
        public Document(UserItem user, AlbumMember albumMember, string filePath, string albumName, string categoryName, Dictionary<CustomPropertyInfo, object> customProperties, IRetreiveAlbumMemberFile fileRetriever)
        {
            User = user;
            Id = albumMember.Id;
            AlbumId = albumMember.AlbumId;
            Name = albumMember.Name;
            CurrentVersionNumber = albumMember.CurrentVersionNumber;
            FilePath = filePath;
            AlbumName = albumName;
            CategoryName = categoryName;
            CustomProperties = customProperties;
            FileRetriever = fileRetriever;
        }

        public UserItem User { get; private set; }

        public uint Id { get; private set; }

        public uint AlbumId { get; private set; }

        public string Name { get; private set; }

        public short CurrentVersionNumber { get; private set; }

        public string FilePath { get; private set; }

        public string AlbumName { get; private set; }

        public string CategoryName { get; private set; }

        public Dictionary<CustomPropertyInfo, object> CustomProperties { get; private set; }

        public IRetreiveAlbumMemberFile FileRetriever { get; private set; }
    }
}
