namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Shows a message that may be too long for a message box.
    /// </summary>
    public partial class CustomNoticeDialog : BaseForm
    {
        public CustomNoticeDialog(string message)
        {
            InitializeComponent();
            txbMessage.Text = message;
        }
    }
}
