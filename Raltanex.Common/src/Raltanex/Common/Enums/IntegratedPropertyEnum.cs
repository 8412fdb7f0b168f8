/*
 * Lists the built-in document properties. Each EnumDescriptor attribute pairs an integer with a
 * display text, and adds a culture name when the text is the sk-SK variant.
 */
using Raltanex.Utils;
namespace Raltanex.Common.Enums
{
    /// <summary>
    /// Descriptors are matched to members only by integer value, so renumbering a member means
    /// updating both of its attribute lines.
    /// </summary>
    [EnumDescriptor(0, "Category")]
    [EnumDescriptor(0, "Kategória", "sk-SK")]
    [EnumDescriptor(1, "Name")]
    [EnumDescriptor(1, "Názov", "sk-SK")]
    [EnumDescriptor(2, "HasVoiceComment")]
    [EnumDescriptor(2, "Obsahuje hlasovú poznámku", "sk-SK")]
    [EnumDescriptor(3, "DateOfInsertToSystem")]
    [EnumDescriptor(3, "Dátum vloženia do systému", "sk-SK")]
    [EnumDescriptor(4, "DateOfLastUpdate")]
    [EnumDescriptor(4, "Dátum poslednej zmeny", "sk-SK")]
    [EnumDescriptor(5, "LastVersionNumber")]
    [EnumDescriptor(5, "Počet verzií", "sk-SK")]
    [EnumDescriptor(6, "CreatedBy")]
    [EnumDescriptor(6, "Vytvorené užívateľom", "sk-SK")]
    [EnumDescriptor(7, "File size")]
    [EnumDescriptor(7, "Veľkosť súboru", "sk-SK")]
    public enum IntegratedPropertyEnum
    {
        Category = 0,

        Name = 1,

        HasVoiceComment = 2,

        DateOfInsertToSystem = 3,

        DateOfLastUpdate = 4,

        LastVersionNumber = 5,

        CreatedBy = 6,

        /// <summary>
        /// The default label here is "File size", with a space, so it is not a copy of the member
        /// name.
        /// </summary>
        FileSize = 7,

    }
}
