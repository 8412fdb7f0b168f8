using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.Errors;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Logs in to a repository server, or opens the cache of an earlier session offline. Closes
    /// with OK once connected, with Abort when the user quits the program, and with Cancel when
    /// the user stays without a connection.
    /// </summary>
    public partial class ConnectForm : BaseClientForm
    {
        public ConnectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The folder under which each repository keeps its cache, in a folder named by its
        /// identity.
        /// </summary>
        public static string CacheDirRoot
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MyRepositoryClient", "Cache") + Path.DirectorySeparatorChar;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            UserItem user = new UserItem(txbUserName.Text, txbPassword.Text);
            try
            {
                Cursor = Cursors.WaitCursor;
                CurrentClientLogic.StopService();
                if (chbOffline.Checked)
                {
                    CurrentClientLogic.StartService_Offline(user, CacheDirRoot, GetLastCachedRepository());
                }
                else
                {
                    CurrentClientLogic.StartService(txbServer.Text, (int)numPort.Value, user, CacheDirRoot);
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (AuthenticationException ex)
            {
                MessageBoxUtils.WarningOk(ex.Message);
                txbPassword.SelectAll();
                txbPassword.Focus();
            }
            catch (Exception ex)
            {
                MessageBoxUtils.ErrorOk(ex.AddInnerMessages());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The identity of the repository whose cached users were written last; 0 when no cache
        /// holds any.
        /// </summary>
        private static uint GetLastCachedRepository()
        {
            uint identity;
            DirectoryInfo cache = new DirectoryInfo(CacheDirRoot);
            return !cache.Exists ? 0 : cache.GetFiles("Users.dat", SearchOption.AllDirectories)
                .Where(users => uint.TryParse(users.Directory.Name, out identity))
                .OrderByDescending(users => users.LastWriteTime)
                .Select(users => uint.Parse(users.Directory.Name))
                .FirstOrDefault();
        }

        private void chbOffline_CheckedChanged(object sender, EventArgs e)
        {
            txbServer.Enabled = numPort.Enabled = !chbOffline.Checked;
        }
    }
}
