using System;

namespace Raltanex.MyRepositoryData.CBO
{
    /// <summary>
    /// One change made in the repository: when, by whom and what.
    /// </summary>
    [Serializable]
    public class GlobalHistory
    {
        public DateTime Date { get; set; }

        public ushort UserId { get; set; }

        /// <summary>
        /// Filled in by the client from its list of users.
        /// </summary>
        public string UserName { get; set; }

        public string Description { get; set; }
    }
}
