using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class AlbumDetailForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlbumDetailForm));
            lblCategory = new Label();
            lblName = new Label();
            txbName = new TextBox();
            lblComment = new Label();
            txbComment = new TextBox();
            btnSave = new Button();
            btnCancel = new Button();
            SuspendLayout();

            resources.ApplyResources(lblCategory, "lblCategory");
            lblCategory.Name = "lblCategory";

            resources.ApplyResources(lblName, "lblName");
            lblName.Name = "lblName";

            resources.ApplyResources(txbName, "txbName");
            txbName.Name = "txbName";

            resources.ApplyResources(lblComment, "lblComment");
            lblComment.Name = "lblComment";

            resources.ApplyResources(txbComment, "txbComment");
            txbComment.Name = "txbComment";

            resources.ApplyResources(btnSave, "btnSave");
            btnSave.Name = "btnSave";
            btnSave.Click += new EventHandler(btnSave_Click);

            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";

            resources.ApplyResources(this, "$this");
            AcceptButton = btnSave;
            CancelButton = btnCancel;
            Controls.Add(lblCategory);
            Controls.Add(lblName);
            Controls.Add(txbName);
            Controls.Add(lblComment);
            Controls.Add(txbComment);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AlbumDetailForm";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblCategory;
        private Label lblName;
        private TextBox txbName;
        private Label lblComment;
        private TextBox txbComment;
        private Button btnSave;
        private Button btnCancel;
    }
}
