using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class AboutForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            lblAbout = new Label();
            lblThanks = new Label();
            btnOK = new Button();
            SuspendLayout();
            resources.ApplyResources(lblAbout, "lblAbout");
            lblAbout.AutoSize = true;
            resources.ApplyResources(lblThanks, "lblThanks");
            lblThanks.AutoSize = true;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOK;
            CancelButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.Add(lblAbout);
            Controls.Add(lblThanks);
            Controls.Add(btnOK);
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblAbout;
        private Label lblThanks;
        private Button btnOK;
    }
}
