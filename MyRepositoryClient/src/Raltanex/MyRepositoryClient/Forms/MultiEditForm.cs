/*
 * Applies one set of custom property values to several selected album members at once. On load,
 * the form reloads the custom property definitions and fills the properties control from them. On
 * save, it validates the input and asks for confirmation. It then writes the values onto each
 * selected row's AlbumMember and sends them all in one update call. Finally it puts the returned
 * members back into the caller's cache and list rows. The selected items and the cache come from
 * the caller and are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Specialized;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    public partial class MultiEditForm : BaseClientForm
    {
        /// <summary>
        /// Each item's Tag must hold an AlbumMember, because the click handler casts it without
        /// checking.
        /// </summary>
        private ListView.SelectedListViewItemCollection _selectedItems;
        /// <summary>
        /// Keyed by album member Id. It may be null, in which case only the list rows are
        /// refreshed.
        /// </summary>
        private OrderedDictionary _albumMembersCache;
               
        public MultiEditForm(ListView.SelectedListViewItemCollection selectedItems, OrderedDictionary albumMembersCache)
        {
            InitializeComponent();
            _selectedItems = selectedItems;
            _albumMembersCache = albumMembersCache;
        }

        private void btnUpdateAlbumMember_Click(object sender, EventArgs e)
        {
            // Stops before anything is changed or sent when the control reports invalid input.
            if (!customPropertiesUserControl.ValidateAll())
            {
                MessageBoxUtils.InfoOk(Raltanex.MyRepositoryClient.Properties.Resources.T040);
                return;
            }

            // The selection count is put into the warning text. Cancelling leaves every member
            // untouched.
            if (MessageBoxUtils.WarningOkCancel(String.Format(Raltanex.MyRepositoryClient.Properties.Resources.T070, _selectedItems.Count)) != DialogResult.OK)
                return;

            ProgressForm.ShowProgress(this);
            ProgressForm.Init(_selectedItems.Count, "Update");

            List<AlbumMember> albumMembers = new List<AlbumMember>();
            // Maps each Id back to its row, so the members returned by the update can be matched
            // to the rows they came from. Add throws on a duplicate Id.
            Dictionary<uint, ListViewItem> albumMembersTable = new Dictionary<uint, ListViewItem>();
            for(int i = 0; i < _selectedItems.Count; i++)
            {
                ListViewItem item = _selectedItems[i];
                AlbumMember albumMember = (AlbumMember)item.Tag;

                customPropertiesUserControl.SetProperties(albumMember);
                albumMembers.Add(albumMember);
                albumMembersTable.Add(albumMember.Id, item);
            }

            try
            {
                // The returned list replaces the one sent. Each returned Id must be one that was
                // sent, or the row lookup below throws.
                albumMembers = CurrentClientLogic.UpdateAlbumMembers(albumMembers);
                foreach (AlbumMember albumMember in albumMembers)
                {
                    // Only replaces entries already in the cache; members not cached are not
                    // added.
                    if (_albumMembersCache != null && _albumMembersCache.Contains(albumMember.Id))
                        _albumMembersCache[albumMember.Id] = albumMember;

                    MainClientForm.SetListView(albumMember, albumMembersTable[albumMember.Id], null);
                    ProgressForm.PerformStep();
                }
            }
            finally
            {
                // Closes the progress form even when the update throws. In that case the exception
                // propagates and the form stays open.
                ProgressForm.StopAndClose();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void MultiEditForm_Load(object sender, EventArgs e)
        {
            CurrentClientLogic.ReloadCustomProperties();
            // For example, a form loaded 600 wide becomes 650×500, and that size also becomes its
            // minimum. Widths of 650 or more are left unchanged.
            if (Width < 650)
            {
                this.Size = new Size(650, 500);
                this.MinimumSize = this.Size;
            }

            // Must follow ReloadCustomProperties so the control is filled from the freshly loaded
            // definitions.
            customPropertiesUserControl.LoadCustomProperties(CurrentClientLogic.CustomProperties, null);
        }
    }
}
