/*
 * Shows the category name and, when an album is given, its current name and comment. Save inserts
 * a new album, or sends an edited copy of the given one to CurrentClientLogic, then closes the
 * form with OK.
 */
using System;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Creates an album in a category, or edits the name and comment of one.
    /// </summary>
    public partial class AlbumDetailForm : BaseClientForm
    {
        private readonly CategoryItem category;
        private readonly AlbumItem album;

        public AlbumDetailForm(CategoryItem categoryItem)
            : this(categoryItem, null)
        {
        }

        public AlbumDetailForm(CategoryItem categoryItem, AlbumItem albumItem)
        {
            InitializeComponent();
            category = categoryItem;
            album = albumItem;
            // Appends to the caption set in the designer, so a label reading "Category:" becomes
            // "Category: Photos" for a category named Photos.
            lblCategory.Text += " " + category.Name;
            if (album != null)
            {
                txbName.Text = album.Name;
                txbComment.Text = album.Comment;
            }
        }

        /// <summary>
        /// The id of the album created by the form.
        /// </summary>
        public uint InsertedAlbumId { get; private set; }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A name made only of spaces counts as empty. The warning keeps the form open with
            // nothing sent.
            if (txbName.Text.Trim().Length == 0)
            {
                MessageBoxUtils.WarningOk(Properties.Resources.T103);
                return;
            }
            // InsertedAlbumId is set only on this branch, so after an edit it keeps its default of
            // 0.
            if (album == null)
            {
                InsertedAlbumId = CurrentClientLogic.InsertAlbum(new AlbumItem { CategoryId = category.Id, Name = txbName.Text, Comment = txbComment.Text });
            }
            else
            {
                // The new name and comment go onto the object returned by a serialize/deserialize
                // round trip, not onto the album field itself.
                AlbumItem item = (AlbumItem)ArrayTools.BinaryDeserializeObject(ArrayTools.BinarySerializeObject(album));
                item.Name = txbName.Text;
                item.Comment = txbComment.Text;
                CurrentClientLogic.UpdateAlbum(item);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
