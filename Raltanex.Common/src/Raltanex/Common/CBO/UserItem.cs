using System;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace Raltanex.Common.CBO
{
    /// <summary>
    /// A user of the repository. The password is kept only as its hash.
    /// </summary>
    [Serializable]
    public class UserItem
    {
        public UserItem(string userName, string password)
        {
            Identity = new GenericIdentity(userName);
            PasswordAsHash = HashPassword(password);
        }

        public ushort Id { get; set; }

        public string FullName { get; set; }

        public IIdentity Identity { get; set; }

        public byte[] PasswordAsHash { get; set; }

        public static byte[] HashPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            }
        }

        /// <summary>
        /// The user stored under userId in a dictionary of users keyed by their ids, or null.
        /// </summary>
        public static UserItem GetUserItem(OrderedDictionary users, ushort userId)
        {
            return users == null ? null : users[(object)userId] as UserItem;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(FullName) ? Identity.Name : FullName + " (" + Identity.Name + ")";
        }
    }
}
