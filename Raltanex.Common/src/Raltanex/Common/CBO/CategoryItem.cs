using System;
using System.Collections.Generic;

namespace Raltanex.Common.CBO
{
    [Serializable]
    public class CategoryItem
    {
        public CategoryItem()
        {
            UserRights = new Dictionary<ushort, bool>();
        }

        public uint Id { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public DateTime DateOfInsertToSystem { get; set; }

        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// A private category is open only to the users in UserRights.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// The users with a right on the category, each with whether the right includes changes.
        /// </summary>
        public Dictionary<ushort, bool> UserRights { get; set; }

        /// <summary>
        /// The right of the user on this category, or null when the user has none.
        /// </summary>
        public bool? GetUserRight(ushort userId)
        {
            bool right;
            if (UserRights.TryGetValue(userId, out right))
            {
                return right;
            }
            return null;
        }
    }
}
