/*
 * Applies one image operation at a time to the pictures among the list items handed in, replacing
 * each item's member with the one the operation returns. The constructor keeps only items whose
 * member name has the picture media type, and disables every button when none remain. Each button
 * builds a lambda over its current input values and hands it to Apply, which runs it item by item
 * under the progress form, refreshes the item, its thumbnail and the owner's local cache, then
 * sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Raltanex.Common;
using Raltanex.Common.CBO;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Resizes, rotates/flips or changes the colours of the selected pictures, each into a new
    /// current version; closes with OK after an operation.
    /// </summary>
    public partial class ImageCorrectorForm : BaseClientForm
    {
        private readonly List<ListViewItem> pictures;

        public ImageCorrectorForm(ListView.SelectedListViewItemCollection selectedItems)
        {
            InitializeComponent();
            pictures = selectedItems.Cast<ListViewItem>()
                .Where(item => Media.GetMediaType(((AlbumMember)item.Tag).Name) == MediaType.Picture).ToList();
            // The label's designer text is a format string whose placeholder receives the number
            // of pictures kept.
            lblCount.Text = string.Format(lblCount.Text, pictures.Count);
            btnResize.Enabled = btnRotateFlip.Enabled = btnColor.Enabled = pictures.Count > 0;
            // The seven transformations, without their aliases ending in FlipY or FlipXY.
            cmbRotateFlip.Items.AddRange(Enum.GetNames(typeof(RotateFlipType))
                .Where(name => !name.EndsWith("Y") && name != "RotateNoneFlipNone").ToArray());
            cmbRotateFlip.SelectedIndex = 0;
        }

        private void btnResize_Click(object sender, EventArgs e)
        {
            // The decimal values are cast to int; the designer limits both to 1 through 20000.
            Size size = new Size((int)numWidth.Value, (int)numHeight.Value);
            Apply(btnResize.Text, member => CurrentClientLogic.ResizeImage(member, size));
        }

        private void btnRotateFlip_Click(object sender, EventArgs e)
        {
            // The combo holds enum names, so parsing the selected name gives the matching value
            // back.
            RotateFlipType type = (RotateFlipType)Enum.Parse(typeof(RotateFlipType), (string)cmbRotateFlip.SelectedItem);
            Apply(btnRotateFlip.Text, member => CurrentClientLogic.RotateFlipImage(member, type));
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Apply(btnColor.Text, member => CurrentClientLogic.ColorEffectOverImage(member,
                (float)numBrightness.Value, (float)numContrast.Value, (float)numIntensity.Value));
        }

        private void Apply(string title, Func<AlbumMember, AlbumMember> operation)
        {
            // Owner must be a MainClientForm; otherwise this cast throws before any picture is
            // changed.
            MainClientForm owner = (MainClientForm)Owner;
            SimpleProgressForm.ShowProgress(this);
            try
            {
                SimpleProgressForm.Title = title;
                foreach (ListViewItem item in pictures)
                {
                    SimpleProgressForm.ProgressInfo = item.Text;
                    SimpleProgressForm.PerformStep();
                    AlbumMember member = operation((AlbumMember)item.Tag);
                    // The new member replaces the old one in Tag, so a later operation in the same
                    // dialog starts from the result of this one.
                    item.Tag = member;
                    MainClientForm.SetListView(member, item, null);
                    owner.ReloadThumb(member, item);
                    owner.UpdateLocalCache(member);
                }
            }
            finally
            {
                // Closes the progress form even when an operation throws; in that case
                // DialogResult is not set and the dialog stays open.
                SimpleProgressForm.StopAndClose();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
