using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Interfaces;
using Raltanex.Utils.Exceptions;

namespace Raltanex.Common.Controls
{
    /// <summary>
    /// A picture box in a scrolling panel: shows its Image fitted into the panel, zooms it around
    /// the centre of the view, and paints the progress of a download over itself.
    /// </summary>
    public class ScallablePictureBox : PictureBox, IProgressable
    {
        private Panel container;
        private bool zoomed;
        private bool resizing;
        private bool downloading;
        private int maximum;
        private int value;

        public ScallablePictureBox(IContainer container)
        {
            container.Add(this);
            SizeMode = PictureBoxSizeMode.StretchImage;
        }

        public bool Cancel { get; set; }

        public string Title { set { } }

        public string ProgressInfo { set { } }

        /// <summary>
        /// Set when the owner is resized: the picture is fitted again, unless the user zoomed it.
        /// </summary>
        public bool Resizing
        {
            get { return resizing; }
            set
            {
                resizing = value;
                Refit();
            }
        }

        public void Init(int maximum, string progressInfo)
        {
            Cancel = false;
            downloading = true;
            this.maximum = Math.Max(1, maximum);
            value = 0;
            if (container != null)
            {
                container.AutoScrollPosition = Point.Empty;
                Bounds = new Rectangle(Point.Empty, container.ClientSize);
            }
            Refresh();
        }

        public void SetMax()
        {
            value = maximum;
            Refresh();
        }

        public void PerformStep()
        {
            if (Cancel)
            {
                throw new NoticeException("The download was cancelled.");
            }
            value = Math.Min(value + 1, maximum);
            Refresh();
            Application.DoEvents();
        }

        public void StopAndClose()
        {
            downloading = false;
            Invalidate();
        }

        public void InitScalablePictureBox(Form owner, Panel container)
        {
            this.container = container;
            container.AutoScroll = true;
            container.Resize += delegate { Refit(); };
        }

        /// <summary>
        /// Zooms the picture by factor, keeping the centre of the view in place.
        /// </summary>
        public void ShowPictureScale(float factor)
        {
            if (Image != null && container != null)
            {
                zoomed = true;
                ShowScaled(Math.Min(Math.Max(Width * factor / Image.Width, 0.01f), 20f));
            }
        }

        /// <summary>
        /// Shows the Image centred and fitted into the panel, never beyond 100 %; resets the zoom.
        /// </summary>
        public void SetSize()
        {
            if (Image != null && container != null)
            {
                zoomed = false;
                Size client = container.ClientSize;
                ShowScaled(Math.Min(1f, Math.Min((float)client.Width / Image.Width, (float)client.Height / Image.Height)));
            }
        }

        private void Refit()
        {
            if (resizing && !zoomed && !downloading)
            {
                SetSize();
            }
        }

        private void ShowScaled(float scale)
        {
            Size client = container.ClientSize;
            // The point of the picture at the centre of the view, as fractions of its size.
            float x = (client.Width / 2f - Left) / Math.Max(1, Width);
            float y = (client.Height / 2f - Top) / Math.Max(1, Height);
            int width = Math.Max(1, (int)(Image.Width * scale));
            int height = Math.Max(1, (int)(Image.Height * scale));
            container.AutoScrollPosition = Point.Empty;
            Bounds = new Rectangle(Math.Max(0, (client.Width - width) / 2), Math.Max(0, (client.Height - height) / 2), width, height);
            // Mono shows the scroll bars only after a layout.
            container.PerformLayout();
            container.AutoScrollPosition = new Point((int)(x * width - client.Width / 2f), (int)(y * height - client.Height / 2f));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (downloading)
            {
                Rectangle bar = new Rectangle(Width / 2 - 100, Height / 2, 200, 12);
                TextRenderer.DrawText(pe.Graphics, string.Format("Downloading {0} %", value * 100 / maximum), Font,
                    new Point(bar.X, bar.Y - 20), ForeColor);
                pe.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
                pe.Graphics.FillRectangle(SystemBrushes.Highlight, bar.X + 1, bar.Y + 1, (bar.Width - 1) * value / maximum, bar.Height - 1);
            }
        }
    }
}
