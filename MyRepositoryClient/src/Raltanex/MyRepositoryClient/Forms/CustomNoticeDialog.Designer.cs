using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class CustomNoticeDialog
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomNoticeDialog));
            btnOK = new Button();
            txbMessage = new TextBox();
            SuspendLayout();
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            txbMessage.Multiline = true;
            resources.ApplyResources(txbMessage, "txbMessage");
            txbMessage.ReadOnly = true;
            txbMessage.ScrollBars = ScrollBars.Vertical;
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOK;
            CancelButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.Add(btnOK);
            Controls.Add(txbMessage);
            ResumeLayout(false);
            PerformLayout();
        }

        private Button btnOK;
        private TextBox txbMessage;
    }
}
