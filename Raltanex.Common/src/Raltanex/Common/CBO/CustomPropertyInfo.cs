using System;
using System.Text.RegularExpressions;

namespace Raltanex.Common.CBO
{
    /// <summary>
    /// A property that users define for album members: text or number, optionally checked
    /// against a regular expression.
    /// </summary>
    [Serializable]
    public class CustomPropertyInfo
    {
        public ushort Id { get; set; }

        public DateTime TimeStamp { get; set; }

        public string Name { get; set; }

        public TypeCode Type { get; set; }

        public string RegularExpression { get; set; }

        public RegexOptions RegExOptions { get; set; }

        public string RegExErrorMessage { get; set; }
    }
}
