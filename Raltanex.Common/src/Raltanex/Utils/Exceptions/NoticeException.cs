/*
 * An exception told apart by its type alone; it carries only a message.
 */
using System;

namespace Raltanex.Utils.Exceptions
{
    [Serializable]
    public class NoticeException : Exception
    {
        public NoticeException(string message)
            : base(message)
        {
        }
    }
}
