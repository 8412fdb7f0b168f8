using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class CategoryDetailForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CategoryDetailForm));
            lblName = new Label();
            txbName = new TextBox();
            lblComment = new Label();
            txbComment = new TextBox();
            chbPublic = new CheckBox();
            lblUsers = new Label();
            chlbUsers = new CheckedListBox();
            btnSave = new Button();
            btnCancel = new Button();
            SuspendLayout();

            resources.ApplyResources(lblName, "lblName");
            lblName.Name = "lblName";

            resources.ApplyResources(txbName, "txbName");
            txbName.Name = "txbName";

            resources.ApplyResources(lblComment, "lblComment");
            lblComment.Name = "lblComment";

            resources.ApplyResources(txbComment, "txbComment");
            txbComment.Name = "txbComment";

            resources.ApplyResources(chbPublic, "chbPublic");
            chbPublic.Name = "chbPublic";
            chbPublic.CheckedChanged += new EventHandler(chbPublic_CheckedChanged);

            resources.ApplyResources(lblUsers, "lblUsers");
            lblUsers.Name = "lblUsers";

            resources.ApplyResources(chlbUsers, "chlbUsers");
            chlbUsers.CheckOnClick = true;
            chlbUsers.Name = "chlbUsers";

            resources.ApplyResources(btnSave, "btnSave");
            btnSave.Name = "btnSave";
            btnSave.Click += new EventHandler(btnSave_Click);

            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";

            resources.ApplyResources(this, "$this");
            AcceptButton = btnSave;
            CancelButton = btnCancel;
            Controls.Add(lblName);
            Controls.Add(txbName);
            Controls.Add(lblComment);
            Controls.Add(txbComment);
            Controls.Add(chbPublic);
            Controls.Add(lblUsers);
            Controls.Add(chlbUsers);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CategoryDetailForm";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblName;
        private TextBox txbName;
        private Label lblComment;
        private TextBox txbComment;
        private CheckBox chbPublic;
        private Label lblUsers;
        private CheckedListBox chlbUsers;
        private Button btnSave;
        private Button btnCancel;
    }
}
