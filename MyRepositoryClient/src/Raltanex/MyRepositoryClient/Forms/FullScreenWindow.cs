/*
 * Switches one form to a borderless, topmost window covering the screen it is on, and restores it
 * later. SetFullScreen saves the form's look in fields that ExitFullScreen puts back, and
 * IsFullScreen guards both, so repeated calls do nothing and the saved values are never
 * overwritten.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Turns a form into a borderless window over its whole screen, and back.
    /// </summary>
    public class FullScreenWindow
    {
        private readonly Form form;
        private FormBorderStyle borderStyle;
        private FormWindowState windowState;
        private Rectangle bounds;
        private Color backColor;
        private bool topMost;

        public FullScreenWindow(Form form)
        {
            this.form = form;
        }

        public bool IsFullScreen { get; private set; }

        public void SetFullScreen(Color background)
        {
            if (IsFullScreen)
            {
                return;
            }
            borderStyle = form.FormBorderStyle;
            windowState = form.WindowState;
            backColor = form.BackColor;
            topMost = form.TopMost;
            // Returns the form to Normal before reading Bounds, so a maximized form saves its
            // normal bounds rather than the maximized ones.
            form.WindowState = FormWindowState.Normal;
            bounds = form.Bounds;
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackColor = background;
            form.Bounds = Screen.FromControl(form).Bounds;
            form.TopMost = true;
            IsFullScreen = true;
        }

        public void ExitFullScreen()
        {
            if (!IsFullScreen)
            {
                return;
            }
            form.TopMost = topMost;
            form.FormBorderStyle = borderStyle;
            form.BackColor = backColor;
            // Bounds go back before the window state, so a form that was maximized returns to it
            // with its earlier normal size.
            form.Bounds = bounds;
            form.WindowState = windowState;
            IsFullScreen = false;
        }
    }
}
