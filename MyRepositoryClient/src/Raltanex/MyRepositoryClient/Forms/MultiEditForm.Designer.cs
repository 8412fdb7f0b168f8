namespace Raltanex.MyRepositoryClient.Forms
{
    partial class MultiEditForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiEditForm));
            this.btnUpdateAlbumMember = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.customPropertiesUserControl = new MyRepositoryClient.Controls.CustomPropertiesUserControl();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpdateAlbumMember
            // 
            resources.ApplyResources(this.btnUpdateAlbumMember, "btnUpdateAlbumMember");
            this.btnUpdateAlbumMember.Image = Raltanex.MyRepositoryClient.Properties.Resources.save16;
            this.btnUpdateAlbumMember.Name = "btnUpdateAlbumMember";
            this.btnUpdateAlbumMember.UseVisualStyleBackColor = true;
            this.btnUpdateAlbumMember.Click += new System.EventHandler(this.btnUpdateAlbumMember_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Image = Raltanex.MyRepositoryClient.Properties.Resources.close;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // customPropertiesUserControl
            // 
            resources.ApplyResources(this.customPropertiesUserControl, "customPropertiesUserControl");
            this.customPropertiesUserControl.Name = "customPropertiesUserControl";
            this.customPropertiesUserControl.ShowCheckBoxes = true;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnClose);
            this.panelBottom.Controls.Add(this.btnUpdateAlbumMember);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // MultiEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.customPropertiesUserControl);
            this.Controls.Add(this.panelBottom);
            this.Name = "MultiEditForm";
            this.Load += new System.EventHandler(this.MultiEditForm_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        private MyRepositoryClient.Controls.CustomPropertiesUserControl customPropertiesUserControl;
        private System.Windows.Forms.Button btnUpdateAlbumMember;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panelBottom;
    }
}
