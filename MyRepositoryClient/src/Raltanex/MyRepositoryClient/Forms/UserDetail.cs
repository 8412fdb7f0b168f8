using System;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Edits a user's full name and password (left empty = kept); the user name only for a new
    /// user. OK makes an edited copy: the given user is not changed.
    /// </summary>
    public partial class UserDetail : BaseClientForm
    {
        private readonly UserItem userItem;

        public UserDetail(UserItem userItem, bool isNewUser)
        {
            InitializeComponent();
            this.userItem = userItem;
            txbUserName.Text = userItem.Identity.Name;
            txbUserName.ReadOnly = !isNewUser;
            txbFullName.Text = userItem.FullName;
        }

        public UserItem UserItem { get; private set; }

        public bool ChangePassword { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txbPassword.Text != txbPasswordAgain.Text)
            {
                MessageBoxUtils.WarningOk(Properties.Resources.T105);
                return;
            }
            ChangePassword = txbPassword.Text.Length > 0;
            UserItem = new UserItem(txbUserName.Text, txbPassword.Text) { Id = userItem.Id, FullName = txbFullName.Text };
            if (!ChangePassword)
            {
                UserItem.PasswordAsHash = userItem.PasswordAsHash;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
