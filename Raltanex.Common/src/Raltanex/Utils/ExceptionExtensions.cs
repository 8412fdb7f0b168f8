using System;
using System.Text;

namespace Raltanex.Utils
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception followed by the message of each inner exception, a line
        /// each.
        /// </summary>
        public static string AddInnerMessages(this Exception exception)
        {
            StringBuilder messages = new StringBuilder(exception.Message);
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                messages.AppendLine().Append(inner.Message);
            }
            return messages.ToString();
        }
    }
}
