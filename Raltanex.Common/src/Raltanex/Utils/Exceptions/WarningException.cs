/*
 * An exception told apart by its type alone, built from a message and optionally the exception
 * that caused it.
 */
using System;

namespace Raltanex.Utils.Exceptions
{
    [Serializable]
    public class WarningException : Exception
    {
        public WarningException(string message)
            : base(message)
        {
        }

        public WarningException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
