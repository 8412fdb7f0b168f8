using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// The base of the client's windows.
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
        }
    }
}
