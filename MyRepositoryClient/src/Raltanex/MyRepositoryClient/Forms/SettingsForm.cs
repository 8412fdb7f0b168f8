/*
 * Copies the application settings into the controls, lets the user pick colours and fonts, and
 * writes them all back when OK is pressed. Colour buttons hold their choice as BackColor and font
 * buttons show the font name as text, so btnOK_Click reads every choice straight from the buttons.
 * After saving, each open form re-reads its bindings to Settings.Default so other windows pick up
 * the new values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Properties;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Edits the settings no other window writes; OK saves them. A font button keeps its font in
    /// Tag.
    /// </summary>
    public partial class SettingsForm : BaseClientForm
    {
        public SettingsForm()
        {
            InitializeComponent();
            Settings s = Settings.Default;
            // Any nonzero cache level shows as checked, and saving writes back only 0 or 1, so a
            // stored level of 2 comes back as 1 after OK.
            chbCache.Checked = s.CacheLevel != 0;
            numTimeout.Value = s.ConnectionTimeout;
            numMaxResults.Value = s.MaxSearchResultsInOfflineMode;
            btnTreeColor.BackColor = s.TreeViewBackColor;
            btnListColor.BackColor = s.ListViewBackColor;
            SetFont(btnTreeFont, s.TreeViewFont);
            SetFont(btnListFont, s.AlbumMembersListFont);
            SetFont(btnMainFont, s.MainWindowFont);
            // Clearing is offered only when there is client logic and it has a file cache.
            btnClearCache.Enabled = CurrentClientLogic != null && CurrentClientLogic.FileCache != null;
        }

        private static void SetFont(Button button, Font font)
        {
            button.Tag = font;
            button.Text = font.Name;
        }

        /// <summary>
        /// Reads the settings into the controls bound to them: Mono's bindings miss changes.
        /// </summary>
        private static void ReadBindings(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                // Only bindings whose source is Settings.Default are re-read; any other binding is
                // left as it is.
                if (binding.DataSource == Settings.Default)
                {
                    binding.ReadValue();
                }
            }
            foreach (Control child in control.Controls)
            {
                // Recurses into every child, so controls nested inside containers are reached too.
                ReadBindings(child);
            }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog { Color = button.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    button.BackColor = dialog.Color;
                }
            }
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The dialog opens on the font the button currently holds, not the saved setting.
            using (FontDialog dialog = new FontDialog { Font = (Font)button.Tag })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SetFont(button, dialog.Font);
                }
            }
        }

        private void btnClearCache_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first; Cancel leaves the cache untouched.
            if (MessageBoxUtils.WarningOkCancel(Resources.T106) == DialogResult.OK)
            {
                CurrentFileCache.ClearCache();
                // Makes the cache's folders anew for the rest of the session.
                CurrentClientLogic.CacheDirRoot = CurrentClientLogic.CacheDirRoot;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings s = Settings.Default;
            s.CacheLevel = (byte)(chbCache.Checked ? 1 : 0);
            s.ConnectionTimeout = numTimeout.Value;
            s.MaxSearchResultsInOfflineMode = numMaxResults.Value;
            s.TreeViewBackColor = btnTreeColor.BackColor;
            s.ListViewBackColor = btnListColor.BackColor;
            s.TreeViewFont = (Font)btnTreeFont.Tag;
            s.AlbumMembersListFont = (Font)btnListFont.Tag;
            s.MainWindowFont = (Font)btnMainFont.Tag;
            s.Save();
            // Runs only after every setting is assigned, so each binding reads the new value.
            foreach (Form form in Application.OpenForms)
            {
                ReadBindings(form);
            }
            // btnOK has no DialogResult of its own, so the dialog closes only here, after the
            // settings have been saved.
            DialogResult = DialogResult.OK;
        }
    }
}
