using System;

namespace Raltanex.Common.Enums
{
    public static class IntegratedPropertyHelper
    {
        /// <summary>
        /// The type of the values of an integrated property; it decides which editor and which
        /// operators the search offers.
        /// </summary>
        public static TypeCode GetType(IntegratedPropertyEnum property)
        {
            switch (property)
            {
                case IntegratedPropertyEnum.Category:
                case IntegratedPropertyEnum.FileSize:
                    return TypeCode.UInt32;
                case IntegratedPropertyEnum.HasVoiceComment:
                    return TypeCode.Boolean;
                case IntegratedPropertyEnum.DateOfInsertToSystem:
                case IntegratedPropertyEnum.DateOfLastUpdate:
                    return TypeCode.DateTime;
                case IntegratedPropertyEnum.LastVersionNumber:
                    return TypeCode.Int16;
                case IntegratedPropertyEnum.CreatedBy:
                    return TypeCode.UInt16;
                default:
                    return TypeCode.String;
            }
        }
    }
}
