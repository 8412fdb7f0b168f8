/*
 * A serializable album record: its category, name and comment, with the time it was inserted and
 * the time it was last stamped.
 */
using System;

namespace Raltanex.Common.CBO
{
    [Serializable]
    public class AlbumItem
    {
        public uint Id { get; set; }

        public uint CategoryId { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public DateTime DateOfInsertToSystem { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
