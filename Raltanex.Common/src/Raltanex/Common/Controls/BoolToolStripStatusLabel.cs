using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Raltanex.Common.Controls
{
    /// <summary>
    /// A status label showing one of two images and texts.
    /// </summary>
    public class BoolToolStripStatusLabel : ToolStripStatusLabel
    {
        private Image trueImage;
        private Image falseImage;
        private string trueText;
        private string falseText;
        private bool state;

        public BoolToolStripStatusLabel(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Setting it shows the image and text of that state.
        /// </summary>
        public bool Value
        {
            get { return state; }
            set
            {
                state = value;
                Image = value ? trueImage : falseImage;
                Text = value ? trueText : falseText;
            }
        }

        public void Init(Image trueImage, Image falseImage, string trueText, string falseText)
        {
            this.trueImage = trueImage;
            this.falseImage = falseImage;
            this.trueText = trueText;
            this.falseText = falseText;
            Value = state;
        }
    }
}
