using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Forms
{
    // SKELETON: to be written.
    public partial class UserDetail : BaseClientForm
    {
        public UserDetail(UserItem userItem, bool isNewUser)
        {
        }

        public UserItem UserItem { get; private set; }

        public bool ChangePassword { get; private set; }
    }
}
