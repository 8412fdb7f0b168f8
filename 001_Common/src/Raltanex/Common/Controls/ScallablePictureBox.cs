using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Interfaces;

namespace Raltanex.Common.Controls
{
    // SKELETON: to be written.
    public class ScallablePictureBox : PictureBox, IProgressable
    {
        public ScallablePictureBox(IContainer container)
        {
        }

        public bool Cancel { get; set; }

        public string Title { set { } }

        public string ProgressInfo { set { } }

        public bool Resizing { get; set; }

        public void Init(int maximum, string progressInfo)
        {
        }

        public void SetMax()
        {
        }

        public void PerformStep()
        {
        }

        public void StopAndClose()
        {
        }

        public void InitScalablePictureBox(Form owner, Panel container)
        {
        }

        public void ShowPictureScale(float factor)
        {
        }

        public void SetSize()
        {
        }
    }
}
