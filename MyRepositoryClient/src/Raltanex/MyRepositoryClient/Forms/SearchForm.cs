/*
 * A search dialog that collects either a full-text phrase or a set of parameter conditions and
 * closes with OK once one is given. Full-text mode stores the phrase. Parameter mode fills
 * Searcher from the condition control, together with the AND/OR choice and case sensitivity. The
 * two radio buttons decide which group of controls is enabled, and full text is offered only while
 * CurrentClientLogic is connected.
 */
namespace Raltanex.MyRepositoryClient.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Raltanex.MyRepositoryClient.Properties;
    using Raltanex.MyRepositoryData;
    using Raltanex.Utils;

    public partial class SearchForm : BaseClientForm
    {
        /// <summary>
        /// Created once in the constructor and filled again on each parameter search; it can only
        /// be set from inside the form.
        /// </summary>
        public AlbumMemberSearcher Searcher
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the phrase after an OK full-text search and is null after a parameter search.
        /// </summary>
        public string phrase = "";

        public SearchForm()
        {
            InitializeComponent();
            Searcher = new AlbumMemberSearcher();
        }

        //.............................................................
        private void SearchForm_Load(object sender, EventArgs e)
        {
            // A form narrower than 940 is resized to 940 by 550, height included.
            if (this.Width < 940)
            {
                this.Size = new Size(940, 550);
            }
            rdBtnFullText.Enabled = txbFullTextSearch.Enabled = CurrentClientLogic.Connected;
            // Without a connection full text is disabled, so parameter mode is selected instead.
            if (!CurrentClientLogic.Connected)
            {
                rdBtnParameters.Checked = true;
            }
            // Both handlers are called because each acts only when its own button is checked;
            // together they apply whichever mode is selected, even if no CheckedChanged was
            // raised.
            rdBtnFullText_CheckedChanged(this, null);
            rdBtnParameters_CheckedChanged(this, null);
        }

        //.............................................................
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (rdBtnFullText.Checked)
            {
                // Only an empty box is refused; whitespace-only text passes as a phrase.
                if (String.IsNullOrEmpty(txbFullTextSearch.Text))
                {
                    MessageBoxUtils.InfoOk(Resources.T060);
                    return;
                }
                phrase = txbFullTextSearch.Text;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            phrase = null;
            // Under Mono a value control may not have taken a one-keystroke edit yet, so its typed
            // text is read.
            foreach (Control control in searchConditionUserControl.Controls)
            {
                // Each direct-child NumericUpDown takes its parsed text clamped to its range. With
                // Minimum 0 and Maximum 100, a typed "150" becomes 100; text that does not parse
                // leaves the value as it is.
                NumericUpDown number = control as NumericUpDown;
                decimal typed;
                if (number != null && decimal.TryParse(number.Text, out typed))
                    number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, typed));
            }
            // The criteria go from the control into Searcher. An empty result shows the same
            // message as an empty phrase and keeps the dialog open.
            searchConditionUserControl.SetAlbumMemberSearcher(Searcher);
            Searcher.doOR = rdBtnOR.Checked;
            if (Searcher.searchCriteria.Count == 0)
            {
                MessageBoxUtils.InfoOk(Resources.T060);
                return;
            }
            // Case sensitivity is recorded only once there is at least one criterion.
            Searcher.CaseSensitiveSearch = chbCaseSensitive.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        //.............................................................
        private void rdBtnFullText_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnFullText.Checked)
            {
                txbFullTextSearch.Enabled = true;
                searchConditionUserControl.Enabled = chbCaseSensitive.Enabled = btnAddCondition.Enabled = rdBtnAND.Enabled = rdBtnOR.Enabled = false;
            }
        }

        //.............................................................
        private void rdBtnParameters_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnParameters.Checked)
            {
                searchConditionUserControl.Enabled = chbCaseSensitive.Enabled = btnAddCondition.Enabled = rdBtnAND.Enabled = rdBtnOR.Enabled = true;
                txbFullTextSearch.Enabled = false;
            }
        }

        //.............................................................
        private void btnAddCondition_Click(object sender, EventArgs e)
        {
            searchConditionUserControl.AddConditionsRow();
        }
    }
}
