/*
 * Lists the comparison operators offered in searches. The attributes give each value a default
 * label and an sk-SK label. Values 1 to 6 are symbolic comparisons, and values 7 to 10 are text
 * matches.
 */
using Raltanex.Utils;
namespace Raltanex.Common.Enums
{
    /// <summary>
    /// Numbering starts at 1, so no operator has the value 0.
    /// </summary>
    [EnumDescriptor(1, "=")]
    [EnumDescriptor(1, "=", "sk-SK")]
    [EnumDescriptor(2, "!= (Not equal)")]
    [EnumDescriptor(2, "!= (Rôzny od)", "sk-SK")]
    [EnumDescriptor(3, "<  (Less than)")]
    [EnumDescriptor(3, "<  (Menší ako)", "sk-SK")]
    [EnumDescriptor(4, "<= (Less than or equal)")]
    [EnumDescriptor(4, "<= (menší, rovný ako)", "sk-SK")]
    [EnumDescriptor(5, ">  (Greater than)")]
    [EnumDescriptor(5, ">  (väčší ako)", "sk-SK")]
    [EnumDescriptor(6, ">= (Greater than or equal)")]
    [EnumDescriptor(6, ">= (väčší, rovný ako)", "sk-SK")]
    [EnumDescriptor(7, "   Contains")]
    [EnumDescriptor(7, "   Obsahuje", "sk-SK")]
    [EnumDescriptor(8, "   Not contains")]
    [EnumDescriptor(8, "   Neobsahuje", "sk-SK")]
    [EnumDescriptor(9, "   Starts with")]
    [EnumDescriptor(9, "   Začína na", "sk-SK")]
    [EnumDescriptor(10, "   Ends with")]
    [EnumDescriptor(10, "   Končí na", "sk-SK")]
    public enum SearchOperatorEnum
    {
        Equal = 1,

        NotEqual = 2,

        LessThan = 3,

        LessThanOrEqual = 4,

        GreaterThan = 5,

        GreaterThanOrEqual = 6,

        /// <summary>
        /// Labels 7 to 10 start with three spaces, the width of the two-character symbol column
        /// plus its space in labels 1 to 6.
        /// </summary>
        Contains = 7,

        NotContains = 8,

        /// <summary>
        /// Value 9 pairs with the "Starts with" labels.
        /// </summary>
        StarstWith = 9,

        EndsWith = 10
    }
}
