using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class UserDetail
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserDetail));
            lblUserName = new Label();
            txbUserName = new TextBox();
            lblFullName = new Label();
            txbFullName = new TextBox();
            lblPassword = new Label();
            txbPassword = new TextBox();
            lblPasswordAgain = new Label();
            txbPasswordAgain = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            resources.ApplyResources(lblUserName, "lblUserName");
            lblUserName.AutoSize = true;
            resources.ApplyResources(txbUserName, "txbUserName");
            resources.ApplyResources(lblFullName, "lblFullName");
            lblFullName.AutoSize = true;
            resources.ApplyResources(txbFullName, "txbFullName");
            resources.ApplyResources(lblPassword, "lblPassword");
            lblPassword.AutoSize = true;
            resources.ApplyResources(txbPassword, "txbPassword");
            txbPassword.UseSystemPasswordChar = true;
            resources.ApplyResources(lblPasswordAgain, "lblPasswordAgain");
            lblPasswordAgain.AutoSize = true;
            resources.ApplyResources(txbPasswordAgain, "txbPasswordAgain");
            txbPasswordAgain.UseSystemPasswordChar = true;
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
            Controls.Add(lblUserName);
            Controls.Add(txbUserName);
            Controls.Add(lblFullName);
            Controls.Add(txbFullName);
            Controls.Add(lblPassword);
            Controls.Add(txbPassword);
            Controls.Add(lblPasswordAgain);
            Controls.Add(txbPasswordAgain);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblUserName;
        private TextBox txbUserName;
        private Label lblFullName;
        private TextBox txbFullName;
        private Label lblPassword;
        private TextBox txbPassword;
        private Label lblPasswordAgain;
        private TextBox txbPasswordAgain;
        private Button btnOK;
        private Button btnCancel;
    }
}
