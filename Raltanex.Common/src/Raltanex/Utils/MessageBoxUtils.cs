/*
 * Shows standard message boxes captioned with the application's product name. Each method fixes
 * the buttons and the icon and returns the button the user pressed. The Format variants build the
 * text with string.Format and hand it to the plain ones. A text containing braces must therefore
 * use a plain variant or have its braces doubled.
 */
using System.Windows.Forms;

namespace Raltanex.Utils
{
    public static class MessageBoxUtils
    {
        public static DialogResult InfoOk(string text)
        {
            // Application.ProductName gives every box in the program the same caption.
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ErrorOk(string text)
        {
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult WarningOk(string text)
        {
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult WarningOkCancel(string text)
        {
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        public static DialogResult InfoOkCancel(string text)
        {
            return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

        public static DialogResult InfoOkFormat(string format, params object[] args)
        {
            // A format naming more placeholders than args throws FormatException before any box
            // appears.
            return InfoOk(string.Format(format, args));
        }

        public static DialogResult ErrorOkFormat(string format, params object[] args)
        {
            return ErrorOk(string.Format(format, args));
        }

        public static DialogResult InfoOkCancelFormat(string format, params object[] args)
        {
            return InfoOkCancel(string.Format(format, args));
        }

        public static DialogResult WarningOkCancelFormat(string format, params object[] args)
        {
            return WarningOkCancel(string.Format(format, args));
        }
    }
}
