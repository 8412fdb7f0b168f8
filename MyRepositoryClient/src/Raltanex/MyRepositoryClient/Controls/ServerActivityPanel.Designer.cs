using System.ComponentModel;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Controls
{
    partial class ServerActivityPanel
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerActivityPanel));
            this.pnlTitle = new Panel();
            this.lblTitle = new Label();
            this.btnClose = new Button();
            this.lstActivity = new ListView();
            this.colDate = new ColumnHeader();
            this.colUser = new ColumnHeader();
            this.colChange = new ColumnHeader();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Controls.Add(this.btnClose);
            resources.ApplyResources(this.pnlTitle, "pnlTitle");
            this.pnlTitle.Name = "pnlTitle";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Image = Resources.close;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lstActivity
            // 
            this.lstActivity.Columns.AddRange(new ColumnHeader[] {
            this.colDate,
            this.colUser,
            this.colChange});
            resources.ApplyResources(this.lstActivity, "lstActivity");
            this.lstActivity.FullRowSelect = true;
            this.lstActivity.Name = "lstActivity";
            this.lstActivity.UseCompatibleStateImageBehavior = false;
            // 
            // colDate
            // 
            resources.ApplyResources(this.colDate, "colDate");
            // 
            // colUser
            // 
            resources.ApplyResources(this.colUser, "colUser");
            // 
            // colChange
            // 
            resources.ApplyResources(this.colChange, "colChange");
            // 
            // ServerActivityPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lstActivity);
            this.Controls.Add(this.pnlTitle);
            this.Name = "ServerActivityPanel";
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pnlTitle;
        private Label lblTitle;
        private Button btnClose;
        private ListView lstActivity;
        private ColumnHeader colDate;
        private ColumnHeader colUser;
        private ColumnHeader colChange;
    }
}
