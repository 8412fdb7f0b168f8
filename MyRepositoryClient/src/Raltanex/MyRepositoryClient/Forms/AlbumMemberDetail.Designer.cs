namespace Raltanex.MyRepositoryClient.Forms
{
    partial class AlbumMemberDetail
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlbumMemberDetail));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.txbComment = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.customPropertiesUserControl = new Raltanex.MyRepositoryClient.Controls.CustomPropertiesUserControl();
            this.tabFileDetails = new System.Windows.Forms.TabPage();
            this.listViewDetails = new System.Windows.Forms.ListView();
            this.colCaption = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.tabVoiceComment = new System.Windows.Forms.TabPage();
            this.btnRecord = new System.Windows.Forms.Button();
            this.btnStopRecording = new System.Windows.Forms.Button();
            this.btnRemoveVoiceComment = new System.Windows.Forms.Button();
            this.playbackUserControl = new Raltanex.MyRepositoryClient.Controls.PlaybackUserControl();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.tabFileDetails.SuspendLayout();
            this.tabVoiceComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.Controls.Add(this.tabFileDetails);
            this.tabControl.Controls.Add(this.tabVoiceComment);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.lblName);
            this.tabProperties.Controls.Add(this.txbName);
            this.tabProperties.Controls.Add(this.lblComment);
            this.tabProperties.Controls.Add(this.txbComment);
            this.tabProperties.Controls.Add(this.lblVersion);
            this.tabProperties.Controls.Add(this.cmbVersion);
            this.tabProperties.Controls.Add(this.customPropertiesUserControl);
            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Name = "tabProperties";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            // 
            // lblComment
            // 
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // txbComment
            // 
            resources.ApplyResources(this.txbComment, "txbComment");
            this.txbComment.Name = "txbComment";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // cmbVersion
            // 
            resources.ApplyResources(this.cmbVersion, "cmbVersion");
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.Name = "cmbVersion";
            // 
            // customPropertiesUserControl
            // 
            resources.ApplyResources(this.customPropertiesUserControl, "customPropertiesUserControl");
            this.customPropertiesUserControl.Name = "customPropertiesUserControl";
            // 
            // tabFileDetails
            // 
            this.tabFileDetails.Controls.Add(this.listViewDetails);
            resources.ApplyResources(this.tabFileDetails, "tabFileDetails");
            this.tabFileDetails.Name = "tabFileDetails";
            // 
            // listViewDetails
            // 
            resources.ApplyResources(this.listViewDetails, "listViewDetails");
            this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCaption,
            this.colValue});
            this.listViewDetails.FullRowSelect = true;
            this.listViewDetails.UseCompatibleStateImageBehavior = false;
            this.listViewDetails.Name = "listViewDetails";
            // 
            // colCaption
            // 
            resources.ApplyResources(this.colCaption, "colCaption");
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            // 
            // tabVoiceComment
            // 
            this.tabVoiceComment.Controls.Add(this.btnRecord);
            this.tabVoiceComment.Controls.Add(this.btnStopRecording);
            this.tabVoiceComment.Controls.Add(this.btnRemoveVoiceComment);
            this.tabVoiceComment.Controls.Add(this.playbackUserControl);
            resources.ApplyResources(this.tabVoiceComment, "tabVoiceComment");
            this.tabVoiceComment.Name = "tabVoiceComment";
            // 
            // btnRecord
            // 
            resources.ApplyResources(this.btnRecord, "btnRecord");
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
            // 
            // btnStopRecording
            // 
            resources.ApplyResources(this.btnStopRecording, "btnStopRecording");
            this.btnStopRecording.Name = "btnStopRecording";
            this.btnStopRecording.Click += new System.EventHandler(this.btnStopRecording_Click);
            // 
            // btnRemoveVoiceComment
            // 
            resources.ApplyResources(this.btnRemoveVoiceComment, "btnRemoveVoiceComment");
            this.btnRemoveVoiceComment.Name = "btnRemoveVoiceComment";
            this.btnRemoveVoiceComment.Click += new System.EventHandler(this.btnRemoveVoiceComment_Click);
            // 
            // playbackUserControl
            // 
            resources.ApplyResources(this.playbackUserControl, "playbackUserControl");
            this.playbackUserControl.Name = "playbackUserControl";
            this.playbackUserControl.PlayClicked += new System.EventHandler(this.playbackUserControl_PlayClicked);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Image = Raltanex.MyRepositoryClient.Properties.Resources.save16;
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Image = Raltanex.MyRepositoryClient.Properties.Resources.close;
            this.btnClose.Name = "btnClose";
            // 
            // AlbumMemberDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AlbumMemberDetail";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AlbumMemberDetail_FormClosing);
            this.Load += new System.EventHandler(this.AlbumMemberDetail_Load);
            this.tabControl.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.tabProperties.PerformLayout();
            this.tabFileDetails.ResumeLayout(false);
            this.tabVoiceComment.ResumeLayout(false);
            this.tabVoiceComment.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabProperties;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox txbComment;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.ComboBox cmbVersion;
        private Raltanex.MyRepositoryClient.Controls.CustomPropertiesUserControl customPropertiesUserControl;
        private System.Windows.Forms.TabPage tabFileDetails;
        private System.Windows.Forms.ListView listViewDetails;
        private System.Windows.Forms.ColumnHeader colCaption;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.TabPage tabVoiceComment;
        private System.Windows.Forms.Button btnRecord;
        private System.Windows.Forms.Button btnStopRecording;
        private System.Windows.Forms.Button btnRemoveVoiceComment;
        private Raltanex.MyRepositoryClient.Controls.PlaybackUserControl playbackUserControl;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
    }
}
