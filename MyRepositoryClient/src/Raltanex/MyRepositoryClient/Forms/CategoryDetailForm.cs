/*
 * Creates or edits a category in one dialog. The constructor lists every known user, ticking those
 * with a right on the given category, and the public check box enables or disables that list. Save
 * checks the name, builds the item to send and hands it to the client logic: an insert when no
 * category was given, an update otherwise. It then closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Creates a category, or edits one: name, comment, public or not, and the users with a right
    /// on a private category.
    /// </summary>
    public partial class CategoryDetailForm : BaseClientForm
    {
        private readonly CategoryItem category;

        public CategoryDetailForm()
            : this(null)
        {
        }

        public CategoryDetailForm(CategoryItem categoryItem)
        {
            InitializeComponent();
            category = categoryItem;
            foreach (UserItem user in CurrentClientLogic.Users.Values)
            {
                chlbUsers.Items.Add(user, category != null && category.GetUserRight(user.Id) != null);
            }
            if (category != null)
            {
                txbName.Text = category.Name;
                txbComment.Text = category.Comment;
            }
            chbPublic.Checked = category == null || category.IsPublic;
            // Setting Checked raises CheckedChanged only when the value changes, so the handler is
            // called directly to set the list's enabled state in every case.
            chbPublic_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The id of the category created by the form.
        /// </summary>
        public uint InsertedCategoryId { get; private set; }

        private void chbPublic_CheckedChanged(object sender, EventArgs e)
        {
            chlbUsers.Enabled = !chbPublic.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txbName.Text.Trim().Length == 0)
            {
                MessageBoxUtils.WarningOk(Properties.Resources.T102);
                // A blank or whitespace-only name keeps the dialog open; a valid name is saved
                // untrimmed.
                return;
            }
            // An existing category is edited through a serialization round-trip copy, so this
            // method leaves the category given to the constructor unchanged.
            CategoryItem item = category == null ? new CategoryItem() : (CategoryItem)ArrayTools.BinaryDeserializeObject(ArrayTools.BinarySerializeObject(category));
            item.Name = txbName.Text;
            item.Comment = txbComment.Text;
            item.IsPublic = chbPublic.Checked;
            // A checked user keeps his kind of right; a newly checked one may also change.
            Dictionary<ushort, bool> rights = new Dictionary<ushort, bool>();
            foreach (UserItem user in chlbUsers.CheckedItems)
            {
                rights[user.Id] = item.GetUserRight(user.Id) ?? true;
            }
            // Users left unchecked are not in the new dictionary, so the save removes their
            // rights.
            item.UserRights = rights;
            if (category == null)
            {
                // Only an insert sets InsertedCategoryId; after an edit it stays 0.
                InsertedCategoryId = CurrentClientLogic.InsertCategory(item);
            }
            else
            {
                CurrentClientLogic.UpdateCategory(item);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
