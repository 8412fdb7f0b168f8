using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class SettingsForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
            chbCache = new CheckBox();
            lblTimeout = new Label();
            numTimeout = new NumericUpDown();
            lblMaxResults = new Label();
            numMaxResults = new NumericUpDown();
            lblTree = new Label();
            btnTreeColor = new Button();
            btnTreeFont = new Button();
            lblList = new Label();
            btnListColor = new Button();
            btnListFont = new Button();
            lblMainFont = new Label();
            btnMainFont = new Button();
            btnClearCache = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            ((ISupportInitialize)(numTimeout)).BeginInit();
            ((ISupportInitialize)(numMaxResults)).BeginInit();
            SuspendLayout();
            resources.ApplyResources(chbCache, "chbCache");
            chbCache.AutoSize = true;
            resources.ApplyResources(lblTimeout, "lblTimeout");
            lblTimeout.AutoSize = true;
            resources.ApplyResources(numTimeout, "numTimeout");
            numTimeout.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            numTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(lblMaxResults, "lblMaxResults");
            lblMaxResults.AutoSize = true;
            resources.ApplyResources(numMaxResults, "numMaxResults");
            numMaxResults.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            numMaxResults.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(lblTree, "lblTree");
            lblTree.AutoSize = true;
            resources.ApplyResources(btnTreeColor, "btnTreeColor");
            btnTreeColor.Click += btnColor_Click;
            resources.ApplyResources(btnTreeFont, "btnTreeFont");
            btnTreeFont.AutoSize = true;
            btnTreeFont.Click += btnFont_Click;
            resources.ApplyResources(lblList, "lblList");
            lblList.AutoSize = true;
            resources.ApplyResources(btnListColor, "btnListColor");
            btnListColor.Click += btnColor_Click;
            resources.ApplyResources(btnListFont, "btnListFont");
            btnListFont.AutoSize = true;
            btnListFont.Click += btnFont_Click;
            resources.ApplyResources(lblMainFont, "lblMainFont");
            lblMainFont.AutoSize = true;
            resources.ApplyResources(btnMainFont, "btnMainFont");
            btnMainFont.AutoSize = true;
            btnMainFont.Click += btnFont_Click;
            resources.ApplyResources(btnClearCache, "btnClearCache");
            btnClearCache.AutoSize = true;
            btnClearCache.Click += btnClearCache_Click;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Click += btnOK_Click;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.Add(chbCache);
            Controls.Add(lblTimeout);
            Controls.Add(numTimeout);
            Controls.Add(lblMaxResults);
            Controls.Add(numMaxResults);
            Controls.Add(lblTree);
            Controls.Add(btnTreeColor);
            Controls.Add(btnTreeFont);
            Controls.Add(lblList);
            Controls.Add(btnListColor);
            Controls.Add(btnListFont);
            Controls.Add(lblMainFont);
            Controls.Add(btnMainFont);
            Controls.Add(btnClearCache);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ((ISupportInitialize)(numTimeout)).EndInit();
            ((ISupportInitialize)(numMaxResults)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private CheckBox chbCache;
        private Label lblTimeout;
        private NumericUpDown numTimeout;
        private Label lblMaxResults;
        private NumericUpDown numMaxResults;
        private Label lblTree;
        private Button btnTreeColor;
        private Button btnTreeFont;
        private Label lblList;
        private Button btnListColor;
        private Button btnListFont;
        private Label lblMainFont;
        private Button btnMainFont;
        private Button btnClearCache;
        private Button btnOK;
        private Button btnCancel;
    }
}
