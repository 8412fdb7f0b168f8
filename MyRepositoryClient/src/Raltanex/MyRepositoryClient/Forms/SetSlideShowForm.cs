using System;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// The slide show options; OK saves them, Cancel changes nothing (and aborts the slide show).
    /// </summary>
    public partial class SetSlideShowForm : BaseClientForm
    {
        public SetSlideShowForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read on every showing: the browser reuses one instance.
        /// </summary>
        private void SetSlideShowForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            numSeconds.Value = Math.Max(numSeconds.Minimum, Math.Min(numSeconds.Maximum, Settings.Default.TimeToNextSlide / 1000m));
            rbRandom.Checked = Settings.Default.SlideShowType == 1;
            rbInOrder.Checked = !rbRandom.Checked;
            chbDisabled.Checked = Settings.Default.SetSlideShowFormDisabled;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Under Mono the control may not have taken a one-keystroke edit yet, so the typed text is read.
            decimal typed;
            if (decimal.TryParse(numSeconds.Text, out typed))
            {
                numSeconds.Value = Math.Max(numSeconds.Minimum, Math.Min(numSeconds.Maximum, typed));
            }
            Settings.Default.TimeToNextSlide = (int)(numSeconds.Value * 1000);
            Settings.Default.SlideShowType = rbRandom.Checked ? 1 : 0;
            Settings.Default.SetSlideShowFormDisabled = chbDisabled.Checked;
            Settings.Default.Save();
        }
    }
}
