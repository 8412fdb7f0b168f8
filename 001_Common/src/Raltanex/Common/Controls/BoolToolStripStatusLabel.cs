using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Interfaces;

namespace Raltanex.Common.Controls
{
    // SKELETON: to be written.
    public class BoolToolStripStatusLabel : ToolStripStatusLabel
    {
        public BoolToolStripStatusLabel(IContainer container)
        {
        }

        public bool Value { get; set; }

        public void Init(Image trueImage, Image falseImage, string trueText, string falseText)
        {
        }
    }
}
