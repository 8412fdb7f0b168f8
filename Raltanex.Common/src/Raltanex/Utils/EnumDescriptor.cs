using System;
using System.Collections.Generic;
using System.Globalization;

namespace Raltanex.Utils
{
    /// <summary>
    /// The label of one enum value, in the default language or in the culture it names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = true)]
    public class EnumDescriptorAttribute : Attribute
    {
        public EnumDescriptorAttribute(int value, string description)
            : this(value, description, null)
        {
        }

        public EnumDescriptorAttribute(int value, string description, string cultureName)
        {
            Value = value;
            Description = description;
            CultureName = cultureName;
        }

        public int Value { get; private set; }

        public string Description { get; private set; }

        public string CultureName { get; private set; }
    }

    public static class EnumDescriptor
    {
        /// <summary>
        /// Gives each value of the enum with its label for the current UI culture, in the order of
        /// the enum; a value with no label in that culture takes its default label.
        /// </summary>
        public static List<GenericDuoCBO<int, string>> EnumAsCollection<TEnum>()
        {
            string culture = CultureInfo.CurrentUICulture.Name;
            EnumDescriptorAttribute[] descriptors = (EnumDescriptorAttribute[])typeof(TEnum).GetCustomAttributes(typeof(EnumDescriptorAttribute), false);
            List<GenericDuoCBO<int, string>> collection = new List<GenericDuoCBO<int, string>>();
            foreach (object value in Enum.GetValues(typeof(TEnum)))
            {
                int number = Convert.ToInt32(value);
                string label = value.ToString();
                foreach (EnumDescriptorAttribute descriptor in descriptors)
                {
                    if (descriptor.Value == number && descriptor.CultureName == null)
                    {
                        label = descriptor.Description;
                    }
                }
                foreach (EnumDescriptorAttribute descriptor in descriptors)
                {
                    if (descriptor.Value == number && descriptor.CultureName == culture)
                    {
                        label = descriptor.Description;
                    }
                }
                collection.Add(new GenericDuoCBO<int, string>(number, label));
            }
            return collection;
        }
    }
}
