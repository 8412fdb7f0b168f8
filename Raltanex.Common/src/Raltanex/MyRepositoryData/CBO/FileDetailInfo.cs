using System;
using System.Collections.Generic;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryData.CBO
{
    /// <summary>
    /// What the repository knows about a member's file, as pairs of caption and value.
    /// </summary>
    [Serializable]
    public class FileDetailInfo
    {
        public FileDetailInfo()
        {
            Details = new List<GenericDuoCBO<string, string>>();
        }

        public List<GenericDuoCBO<string, string>> Details { get; private set; }
    }
}
