using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// The product name and version, and a thank-you to the holder of a donation ticket.
    /// </summary>
    public partial class AboutForm : BaseClientForm
    {
        public AboutForm(string firstName)
        {
            InitializeComponent();
            lblAbout.Text = string.Format(lblAbout.Text, Application.ProductVersion);
            lblThanks.Text = string.Format(lblThanks.Text, firstName);
            lblThanks.Visible = firstName != null;
        }
    }
}
