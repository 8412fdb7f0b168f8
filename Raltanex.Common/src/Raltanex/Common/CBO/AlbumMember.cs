using System;
using System.Collections.Generic;

namespace Raltanex.Common.CBO
{
    /// <summary>
    /// A file of an album with its versions (numbered from 1), its custom property values keyed
    /// by CustomPropertyInfo.Id, and its voice comment.
    /// </summary>
    [Serializable]
    public class AlbumMember
    {
        public AlbumMember()
        {
            CustomProperties = new Dictionary<ushort, object>();
        }

        public uint Id { get; set; }

        public uint AlbumId { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public long FileSize { get; set; }

        public DateTime DateOfInsertToSystem { get; set; }

        public DateTime TimeStamp { get; set; }

        public ushort CreatedBy { get; set; }

        public short CurrentVersionNumber { get; set; }

        public short LastVersionNumber { get; set; }

        /// <summary>
        /// When the voice comment was recorded; null while the member has none.
        /// </summary>
        public DateTime? VoiceCommentTimeStamp { get; set; }

        public bool HasVoiceComment
        {
            get { return VoiceCommentTimeStamp.HasValue; }
        }

        public Dictionary<ushort, object> CustomProperties { get; set; }

        /// <summary>
        /// The member's value of each of the given properties (null where it has none), keyed by
        /// the property, as plug-ins see them.
        /// </summary>
        public static Dictionary<CustomPropertyInfo, object> WrapCustomProp(AlbumMember albumMember, List<CustomPropertyInfo> customProperties)
        {
            Dictionary<CustomPropertyInfo, object> wrapped = new Dictionary<CustomPropertyInfo, object>();
            if (customProperties != null)
            {
                foreach (CustomPropertyInfo customProperty in customProperties)
                {
                    object value;
                    albumMember.CustomProperties.TryGetValue(customProperty.Id, out value);
                    wrapped.Add(customProperty, value);
                }
            }
            return wrapped;
        }

        /// <summary>
        /// Writes the document's property values back into the member; a null value removes it.
        /// </summary>
        public static void UnwrapCustomProp(AlbumMember albumMember, Document document)
        {
            foreach (KeyValuePair<CustomPropertyInfo, object> property in document.CustomProperties)
            {
                if (property.Value == null)
                {
                    albumMember.CustomProperties.Remove(property.Key.Id);
                }
                else
                {
                    albumMember.CustomProperties[property.Key.Id] = property.Value;
                }
            }
        }
    }
}
