/*
 * Runs the main window of a repository client: a tree of categories and their albums, a list of
 * the selected album's members (files), a server-activity panel and a status strip. Load restores
 * layout from Settings, builds ClientLogic and opens the connect dialog, and FormClosing writes
 * the layout back. Selecting a tree node runs ReloadAlbumMembers, which fills currentAlbumMembers
 * and builds list items through SetListView, ReloadThumb, ChangeListView and DoSort. Inserts,
 * edits and deletes go to CurrentClientLogic and then update the list items, currentAlbumMembers
 * and the file cache through UpdateLocalCache. Files arrive through dialogs, drag-and-drop or the
 * clipboard and all end in InsertFiles or InsertVersion.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Raltanex.Common;
using Raltanex.Common.CBO;
using Raltanex.Common.Controls;
using Raltanex.Common.Interfaces;
using Raltanex.MyRepositoryClient.Controls;
using Raltanex.MyRepositoryClient.Logic;
using Raltanex.MyRepositoryClient.Properties;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryNetwork;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;
using Raltanex.Utils.Security;

namespace Raltanex.MyRepositoryClient.Forms
{
  public partial class MainClientForm : BaseClientForm
  {
    /// <summary>
    /// Created once with the form and reused for every search, so the phrase and Searcher from the
    /// last search are still set when the dialog opens again; it is disposed in
    /// MainClientForm_FormClosing.
    /// </summary>
    SearchForm searchForm = new SearchForm ();
    /// <summary>
    /// Built in MainClientForm_Load with the name read from the ticket file, or null without one,
    /// then reused by every About click.
    /// </summary>
    private AboutForm aboutForm;
    /// <summary>
    /// The view the user picked. ChangeListView may show Details instead for large lists without
    /// changing this field, and FormClosing saves it to Settings.
    /// </summary>
    private View currentview;
    /// <summary>
    /// Members of the selected album keyed by Id, in the order the server returned them. It is null
    /// while a category is selected or after a search, and UpdateLocalCache writes nothing in that
    /// case.
    /// </summary>
    public OrderedDictionary currentAlbumMembers;

    #region Constructors

    /// <summary>
    /// Only builds the designer controls; settings, plugins, connection and sorting are set up in
    /// MainClientForm_Load.
    /// </summary>
    public MainClientForm ()
      : base ()
    {
      InitializeComponent ();
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Null when no node is selected or the selected node is a category, because only album nodes
    /// carry an AlbumItem in their Tag.
    /// </summary>
    public AlbumItem SelectedAlbum
    {
      get
      {
        return (treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is AlbumItem) ? (AlbumItem)treeViewAlbums.SelectedNode.Tag : null;
      }
    }

    /// <summary>
    /// With several items selected this returns only the first one's member; it is null when
    /// nothing is selected.
    /// </summary>
    public AlbumMember SelectedAlbumMember
    {
      get
      {
        return (listViewAlbumMembers.SelectedItems.Count == 0) ? null : listViewAlbumMembers.SelectedItems [0].Tag as AlbumMember;
      }
    }

    /// <summary>
    /// For an album node it returns the parent node's category, because ReloadDatabase hangs album
    /// nodes under their category node. A node must be selected before this is read, since
    /// SelectedNode is dereferenced with no null check.
    /// </summary>
    public CategoryItem SelectedCategory
    {
      get
      {
        return (treeViewAlbums.SelectedNode.Tag is CategoryItem) ? treeViewAlbums.SelectedNode.Tag as CategoryItem : (CategoryItem)treeViewAlbums.SelectedNode.Parent.Tag;
      }
    }

    /// <summary>
    /// Replaces the stored entry only when a member with the same Id is already in the dictionary;
    /// a member not yet present is not added here. The whole dictionary is then written to the file
    /// cache.
    /// </summary>
    public void UpdateLocalCache (AlbumMember albumMember)
    {
      if (currentAlbumMembers != null && currentAlbumMembers.Contains (albumMember.Id))
      {
        currentAlbumMembers [albumMember.Id] = albumMember;
      }
      UpdateLocalCache ();
    }

    /// <summary>
    /// Writes the full member dictionary to the file cache under the selected album's Id, and does
    /// nothing after a search or while a category is selected.
    /// </summary>
    public void UpdateLocalCache ()
    {
      if (SelectedAlbum != null && currentAlbumMembers != null)
      {
        CurrentFileCache.AddAlbumMembers (currentAlbumMembers, SelectedAlbum.Id);
      }
    }

    #endregion Public Methods

    #region Private Methods

    #region Event Handlers

    /// <summary>
    /// Setup order matters: PluginContainer must exist before ClientLogic, which receives it. The
    /// form is shown before the connect dialog so the dialog has a visible owner, and the sorter
    /// and image sizes are set only once connecting has returned.
    /// </summary>
    private void MainClientForm_Load (object sender, EventArgs e)
    {
      serverActivityPanel.Title = Resources.T086;
      tsOnlineStatus.Init (Resources.Connected, Resources.disconnect, "Conn", Resources.T002);
      PluginContainer = new PluginContainer ("ClientPlugins", this);
      Location = Settings.Default.MainFormLocation;
      Size = Settings.Default.MainFormSize;
      WindowState = (FormWindowState)Settings.Default.MainFormWindowState;
      CurrentClientLogic = new ClientLogic (PluginContainer);
      CurrentClientLogic.OnlineStatusChanged += clientLogic_OnlineStatusChanged;
      currentview = (View)Settings.Default.CurrentView;
      tsDetails.Checked = currentview == View.Details;

      splitContainerMain.SplitterDistance = Settings.Default.HorizontalSplitterDistance;
      splitContainerSecond.SplitterDistance = Settings.Default.VerticalSplitterDistance;
      // ViewMenu holds two strings: entry 0 is the activity panel's visibility and entry 1 the
      // status strip's. Both are parsed with bool.Parse, so each must read "True" or "False".
      splitContainerMain.Panel2Collapsed = !bool.Parse (Settings.Default.ViewMenu [0]);
      tsServerActivityPanel.Checked = bool.Parse (Settings.Default.ViewMenu [0]);
      tsShowStatus.Checked = statusStrip.Visible = bool.Parse (Settings.Default.ViewMenu [1]);

      // The donate button stays visible unless a ticket file next to the executable verifies
      // against the embedded ticket resource. A verified ticket hides the button and adds the
      // holder's name to the window title.
      tsDonate.Visible = true;
      string FirstName = null;
      try
      {
        string ticketFilePath = Path.Combine (Application.StartupPath, "dticket.xml");
        if (File.Exists (ticketFilePath))
        {
          ReliableTicket rticket = new ReliableTicket ();
          XDocument signedXML = XDocument.Load (ticketFilePath, LoadOptions.None);
          XElement liceceContent = rticket.VerifyTicket (signedXML, Resources.RaltanexTicket);
          if (liceceContent != null)
          {
            string product = liceceContent.Descendants ("Product").First ().Value;
            FirstName = liceceContent.Descendants ("FirstName").First ().Value;
            string lastName = liceceContent.Descendants ("LastName").First ().Value;
            Text = string.Format (Resources.T100, Text, FirstName + " " + lastName);
            tsDonate.Visible = false;
          }
        }
      }
      catch (Exception)
      {
      }

      aboutForm = new AboutForm (FirstName);
      Show ();
      // Called directly with null event arguments; the dialog result decides whether the tree is
      // reloaded, the controls are disabled or the form is closed.
      tsConnect_Click (this, null);
      // An Abort in the connect dialog closes the form, and once it is disposed the rest of the
      // setup is skipped.
      if (IsDisposed)
        return;

      // Subscribed only after a successful return from connecting, so closing through Abort does
      // not run the settings save.
      FormClosing += MainClientForm_FormClosing;
      ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter ();
      lvwColumnSorter.SortColumn = Settings.Default.SortedColumnIndex;
      lvwColumnSorter.Order = (SortOrder)Settings.Default.SortOrder;
      listViewAlbumMembers.ListViewItemSorter = lvwColumnSorter;
      // The designer set string tags ("64" and so on) and no tag on tsSize96; they are replaced
      // with ints here because the (int) casts below and in
      // tsDropDownImageListSize_DropDownItemClicked need boxed ints.
      tsSize64.Tag = 64;
      tsSize96.Tag = 96;
      tsSize128.Tag = 128;
      tsSize192.Tag = 192;
      tsSize256.Tag = 256;
      // Checks the menu item whose tag equals the saved ImageViewSize, for example 128; if no item
      // matches, none is checked.
      foreach (ToolStripMenuItem item in tsDropDownImageListSize.DropDownItems)
        if ((int)item.Tag == Settings.Default.ImageViewSize)
          item.Checked = true;
      // Thumbnail images are square, so the one saved size sets both width and height.
      imageListAlbumMembers.ImageSize = new Size (Settings.Default.ImageViewSize, Settings.Default.ImageViewSize);
    }

    /// <summary>
    /// Invoke runs SetOnlineStatus on the form's UI thread and waits for it to finish, so
    /// ClientLogic may raise this event from any thread.
    /// </summary>
    private void clientLogic_OnlineStatusChanged (object sender, EventArgs e)
    {
      Invoke (new SynchronizedInvokeDelegate (SetOnlineStatus));
    }

    /// <summary>
    /// When offline, only the status flag is cleared and the text from the last connection stays.
    /// When online, the label shows the server's host name and port.
    /// </summary>
    private void SetOnlineStatus ()
    {
      if (!CurrentClientLogic.Connected)
        tsOnlineStatus.Value = false;
      else
      {
        tsOnlineStatus.Value = true;
        try
        {
          // The reverse DNS lookup can block or fail; on any exception the label shows only the
          // bare IP address, without the port.
          tsOnlineStatus.Text = string.Format (Resources.T003, Dns.GetHostEntry (CurrentClientLogic.RemoteIPEndPoint.Address).HostName, CurrentClientLogic.RemoteIPEndPoint.Port);
        }
        catch
        {
          tsOnlineStatus.Text = CurrentClientLogic.RemoteIPEndPoint.Address.ToString ();
        }
      }
      tsMenuChangePassword.Enabled = CurrentClientLogic.Connected;
    }

    /// <summary>
    /// Stops progress dialogs, helper forms and the client service, then writes every layout
    /// setting before the single Settings.Save call.
    /// </summary>
    private void MainClientForm_FormClosing (object sender, FormClosingEventArgs e)
    {
      StopProgressForms ();
      searchForm.Dispose ();
      aboutForm.Dispose ();
      CurrentClientLogic.StopService ();
      Settings.Default.CurrentView = (int)currentview;
      // Size and location are saved only in the Normal state, so closing while maximized keeps the
      // restored bounds for the next start.
      if (WindowState == FormWindowState.Normal)
      {
        Settings.Default.MainFormSize = Size;
        Settings.Default.MainFormLocation = Location;
      }
      // A minimized state is never saved, so the next start opens Normal or Maximized as last
      // saved.
      if (WindowState != FormWindowState.Minimized)
        Settings.Default.MainFormWindowState = (int)WindowState;
      serverActivityPanel.SaveActivityDates ();
      Settings.Default.ViewMenu [0] = tsServerActivityPanel.Checked.ToString ();
      Settings.Default.ViewMenu [1] = tsShowStatus.Checked.ToString ();
      Settings.Default.HorizontalSplitterDistance = splitContainerMain.SplitterDistance;
      Settings.Default.VerticalSplitterDistance = splitContainerSecond.SplitterDistance;
      // The sorter is stored as ListViewColumnSorter, so its column and order can be saved for the
      // next start.
      if (listViewAlbumMembers.ListViewItemSorter != null)
      {
        Settings.Default.SortedColumnIndex = ((ListViewColumnSorter)listViewAlbumMembers.ListViewItemSorter).SortColumn;
        Settings.Default.SortOrder = (byte)((ListViewColumnSorter)listViewAlbumMembers.ListViewItemSorter).Order;
      }
      // Only the width is stored because the image list size is kept square.
      Settings.Default.ImageViewSize = imageListAlbumMembers.ImageSize.Width;
      Settings.Default.Save ();
    }

    /// <summary>
    /// KeyPreview is set, so the form sees Delete before the focused control. The focused control
    /// and the node type then pick category, album or member deletion.
    /// </summary>
    private void MainClientForm_KeyDown (object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        if (treeViewAlbums.Focused && treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is CategoryItem)
          tsDeleteCategory_Click (this, null);
        else if (treeViewAlbums.Focused && treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is AlbumItem)
          tsDeleteAlbum_Click (this, null);
        else if (listViewAlbumMembers.Focused && listViewAlbumMembers.SelectedItems != null && listViewAlbumMembers.SelectedItems.Count > 0)
          tsDeleteAlbumMember_Click (this, null);
      }
    }

    /// <summary>
    /// Clears the tree, list and activity panel before showing ConnectForm. Abort closes the
    /// application, OK reloads everything from the server, and any other result turns the server
    /// menu items off again.
    /// </summary>
    private void tsConnect_Click (object sender, EventArgs e)
    {
      treeViewAlbums.Nodes.Clear ();
      listViewAlbumMembers.Groups.Clear ();
      listViewAlbumMembers.Clear ();
      serverActivityPanel.ClearList ();
      EnableControls (true);
      SetOnlineStatus ();
      DialogResult dr = new ConnectForm ().ShowDialog (this);
      switch (dr)
      {
        case DialogResult.Abort:
          Close ();
          return;
        case DialogResult.OK:
          ReloadDatabase ();
          return;
      }
      EnableControls (false);
    }

    /// <summary>
    /// Toggles the menu items that need a server connection; Connect itself always stays enabled.
    /// </summary>
    private void EnableControls (bool state)
    {
      tsRefresh.Enabled = tsMenuChangePassword.Enabled = tsMenuSearch.Enabled = tsMenuCustomProperties.Enabled = state;
    }

    private void tsRefresh_Click (object sender, EventArgs e)
    {
      ReloadDatabase ();
    }

    private void optionsToolStripMenuItem_Click (object sender, EventArgs e)
    {
      new SettingsForm ().ShowDialog (this);
    }

    private void tsAbout_Click (object sender, EventArgs e)
    {
      aboutForm.ShowDialog (this);
    }

    /// <summary>
    /// Users are reloaded first so the dialog edits the server's current copy of the logged-in
    /// user. The dialog's ChangePassword flag decides whether the password is sent with the update.
    /// </summary>
    private void tsChangePassword_Click (object sender, EventArgs e)
    {
      CurrentClientLogic.ReloadUsers ();
      UserDetail userDetail = new UserDetail (CurrentClientLogic.LoggedUser, false);
      if (userDetail.ShowDialog (this) == DialogResult.OK)
      {
        CurrentClientLogic.UpdateUser (userDetail.UserItem, userDetail.ChangePassword);
      }
      RefreshStatus ();
    }

    /// <summary>
    /// Requires a selected item; the context menu enables this entry only when one exists.
    /// openOneFileDialog allows several files, but only FileName, the first selected file, is used.
    /// </summary>
    private void tsAddNewVersion_Click (object sender, EventArgs e)
    {
      ListViewItem li = listViewAlbumMembers.SelectedItems [0];
      if (openOneFileDialog.ShowDialog () == DialogResult.OK)
      {
        InsertVersion (li, openOneFileDialog.FileName);
      }
    }

    /// <summary>
    /// Groups are cleared because SetListView builds them only in LargeIcon view. ChangeListView
    /// then switches the view and reapplies the stored sort.
    /// </summary>
    private void tsDetails_Click (object sender, EventArgs e)
    {
      currentview = View.Details;
      listViewAlbumMembers.Groups.Clear ();
      ChangeListView (currentview, listViewAlbumMembers.Items.Count);
      tsDetails.Checked = true;
    }

    private void slideShowSettingsToolStripMenuItem_Click (object sender, EventArgs e)
    {
      new SetSlideShowForm ().ShowDialog (this);
    }

    private void manageCustomPropertiesToolStripMenuItem_Click (object sender, EventArgs e)
    {
      new CustomPropertiesForm ().ShowDialog (this);
    }

    /// <summary>
    /// The dialog receives the live selected-items collection, not a copy.
    /// </summary>
    private void modifyImagesToolStripMenuItem_Click (object sender, EventArgs e)
    {
      new ImageCorrectorForm (listViewAlbumMembers.SelectedItems).ShowDialog (this);
    }

    /// <summary>
    /// Rebuilds an item's sub-items to match the columns ChangeListView creates: name, album,
    /// category, size, insert date and timestamp, then one per custom property in
    /// CurrentClientLogic.CustomProperties order. Each sub-item's Tag holds the raw value beside
    /// its display text, and a property the member lacks gets an empty cell.
    /// </summary>
    public static void SetListView (AlbumMember albumMember, ListViewItem lvi, ListView listViewIfSetGroups)
    {
      lvi.SubItems [0].Tag = lvi.Text;
      // Removing from the end keeps sub-item 0 and lets this run again on an existing item, as
      // edits and new versions do.
      for (int i = lvi.SubItems.Count - 1; i >= 1; i--)
        lvi.SubItems.RemoveAt (i);
      var lvsi = lvi.SubItems.Add (CurrentClientLogic.GetAlbumName (albumMember.AlbumId));
      lvsi.Tag = lvsi.Text;
      lvsi = lvi.SubItems.Add (CurrentClientLogic.GetCategoryNameByAlbumId (albumMember.AlbumId));
      lvsi.Tag = lvsi.Text;
      lvi.SubItems.Add (albumMember.FileSize.ToString ()).Tag = albumMember.FileSize;
      lvi.SubItems.Add (albumMember.DateOfInsertToSystem.ToString ()).Tag = albumMember.DateOfInsertToSystem;
      lvi.SubItems.Add (albumMember.TimeStamp.ToString ()).Tag = albumMember.TimeStamp;
      foreach (CustomPropertyInfo cp in CurrentClientLogic.CustomProperties)
      {
        if (albumMember.CustomProperties.ContainsKey (cp.Id))
          lvi.SubItems.Add (albumMember.CustomProperties [cp.Id].ToString ()).Tag = albumMember.CustomProperties [cp.Id];
        else
          lvi.SubItems.Add (string.Empty);
      }
      // Groups are built only when a list is passed and it shows LargeIcon. A group is keyed by
      // album Id with the header "category -> album", so hits from albums 3 and 7 form groups "3"
      // and "7".
      if (listViewIfSetGroups != null && listViewIfSetGroups.View == View.LargeIcon)
      {
        string groupName = CurrentClientLogic.GetCategoryNameByAlbumId (albumMember.AlbumId) + " -> " + CurrentClientLogic.GetAlbumName (albumMember.AlbumId);
        // Looks for a group with this album Id; the first member of an album creates the group and
        // later members join it.
        if (listViewIfSetGroups.Groups.Cast<ListViewGroup> ().Where (lvgroup => lvgroup.Name == albumMember.AlbumId.ToString ()).Count () == 0)
          listViewIfSetGroups.Groups.Add (albumMember.AlbumId.ToString (), groupName).Items.Add (lvi);
        else
          listViewIfSetGroups.Groups [albumMember.AlbumId.ToString ()].Items.Add (lvi);
      }
    }

    /// <summary>
    /// Shows the search dialog, runs either a full-text search (when a phrase is given) or a
    /// structured search, and puts the results in the list. The tree is disabled and deselected
    /// while the results are shown.
    /// </summary>
    private void tsBtnSearch_Click (object sender, EventArgs e)
    {
      tsListTitle.Text = Resources.T087;
      int fullResults;
      bool atLimit = false;
      if (searchForm.ShowDialog () == DialogResult.OK)
      {
        try
        {
          treeViewAlbums.Enabled = false;
          treeViewAlbums.SelectedNode = null;
          // Cleared before the progress dialog's message loop starts, as in ReloadAlbumMembers.
          listViewAlbumMembers.Groups.Clear ();
          listViewAlbumMembers.Clear ();
          SimpleProgressForm.ShowProgress (this);
          SimpleProgressForm.Title = Resources.T081;
          OrderedDictionary searchResults = null;
          Dictionary<uint, GenericDuoCBO<AlbumMember, List<short>>> searchResultsFulltext = null;
          int resultCount = 0;
          if (!string.IsNullOrEmpty (searchForm.phrase))
          {
            searchResultsFulltext = CurrentClientLogic.SearchFulltext (searchForm.phrase, out fullResults);
            // The server may return one entry more than fullResults to signal that the limit was
            // hit. For example, with fullResults 200 and 201 entries, the last entry is dropped,
            // 200 are shown and the limit notice follows.
            if (searchResultsFulltext.Count > fullResults)
            {
              //remove the last one since it is only a flag..
              searchResultsFulltext.Remove (searchResultsFulltext.Last ().Key);
              atLimit = true;
            }
            resultCount = searchResultsFulltext.Count;
          }
          else
          {
            searchResults = CurrentClientLogic.Search (searchForm.Searcher, out fullResults);
            if (searchResults.Count > fullResults)
            {
              searchResults.RemoveAt (searchResults.Count - 1);
              atLimit = true;
            }
            resultCount = searchResults.Count;
          }

          // Search results belong to no single album, so the member dictionary is dropped and
          // UpdateLocalCache does nothing until an album is selected again.
          if (currentAlbumMembers != null)
          {
            currentAlbumMembers.Clear ();
            currentAlbumMembers = null;
          }
          ChangeListView (currentview, resultCount);
          // The image list is detached while it is cleared and refilled, then attached again
          // before all items are added in one AddRange.
          listViewAlbumMembers.LargeImageList = null;
          imageListAlbumMembers.Images.Clear ();
          var lvItems = new ListViewItem [resultCount];

          if (searchResultsFulltext != null)
          {
            int i = 0;
            foreach (var searchResult in searchResultsFulltext)
            {
              SimpleProgressForm.Title = string.Format (Resources.T049, i + 1, searchResultsFulltext.Count);
              SimpleProgressForm.PerformStep ();
              AlbumMember albumMember = searchResult.Value.FirstObject;
              // The label adds the matching version numbers, for example "photo.jpg\n Versions:
              // 1,3".
              lvItems [i] = new ListViewItem (albumMember.Name + "\n Versions: " + ArrayTools.ArrayValuesToString (searchResult.Value.SecondObject.ToArray (), ","));
              // Passing the list here lets SetListView group the hits by album when LargeIcon is
              // shown.
              SetListView (albumMember, lvItems [i], listViewAlbumMembers);
              ReloadThumb (albumMember, lvItems [i]);
              i++;
            }
          }
          else
          {
            for (int i = 0; i < searchResults.Count; i++)
            {
              SimpleProgressForm.Title = string.Format (Resources.T049, i + 1, searchResults.Count);
              SimpleProgressForm.PerformStep ();
              AlbumMember albumMember = searchResults [i] as AlbumMember;
              lvItems [i] = new ListViewItem (albumMember.Name);
              SetListView (albumMember, lvItems [i], listViewAlbumMembers);
              ReloadThumb (albumMember, lvItems [i]);
            }
          }

          listViewAlbumMembers.LargeImageList = imageListAlbumMembers;
          listViewAlbumMembers.Items.AddRange (lvItems);
          tsItemCount.Text = string.Format (Resources.T061, resultCount);
          if (searchResultsFulltext != null)
            searchResultsFulltext.Clear ();
          else
            searchResults.Clear ();
          searchResultsFulltext = null;
          searchResults = null;
          // Closed here so the limit notice is not hidden behind the progress dialog; the call in
          // finally covers an exception thrown earlier.
          SimpleProgressForm.StopAndClose ();
          if (atLimit)
            MessageBoxUtils.InfoOkFormat (Resources.T084, fullResults);
        }
        finally
        {
          SimpleProgressForm.StopAndClose ();
          treeViewAlbums.Enabled = true;
        }
      }
    }

    /// <summary>
    /// On OK the tree reloads with the new category selected; on cancel it reloads and restores the
    /// previous selection.
    /// </summary>
    private void tsNewCategory_Click (object sender, EventArgs e)
    {
      CategoryDetailForm categoryDetailForm = new CategoryDetailForm ();
      if (categoryDetailForm.ShowDialog (this) == DialogResult.OK)
        ReloadDatabase (typeof (CategoryItem), categoryDetailForm.InsertedCategoryId);
      else
        ReloadDatabase ();
    }

    /// <summary>
    /// The tree is reloaded whatever the dialog returned.
    /// </summary>
    private void tsEditCategory_Click (object sender, EventArgs e)
    {
      new CategoryDetailForm (SelectedCategory).ShowDialog (this);
      ReloadDatabase ();
    }

    /// <summary>
    /// Only a category node can be deleted here. After the confirmation the category is removed on
    /// the server and the tree is rebuilt from the server's data.
    /// </summary>
    private void tsDeleteCategory_Click (object sender, EventArgs e)
    {
      if (treeViewAlbums.SelectedNode.Tag is CategoryItem)
      {
        if (MessageBoxUtils.WarningOkCancel (string.Format (Resources.T017, SelectedCategory.Name)) == DialogResult.OK)
        {
          SimpleProgressForm.ShowProgress (this);
          SimpleProgressForm.Title = Resources.T053;

          CurrentClientLogic.RemoveCategoryItem (SelectedCategory);

          SimpleProgressForm.StopAndClose ();
          ReloadDatabase ();
        }
      }
    }

    /// <summary>
    /// SelectedCategory needs a selected node; the context menu enables this entry only when a
    /// category or album node is selected and the client is connected.
    /// </summary>
    private void tsNewAlbum_Click (object sender, EventArgs e)
    {
      AlbumDetailForm albumDetailForm = new AlbumDetailForm (SelectedCategory);
      if (albumDetailForm.ShowDialog (this) == DialogResult.OK)
        ReloadDatabase (typeof (AlbumItem), albumDetailForm.InsertedAlbumId);
      else
        ReloadDatabase ();
    }

    /// <summary>
    /// The edited album is selected again after the reload, so its members are listed again.
    /// </summary>
    private void tsAlbumDetail_Click (object sender, EventArgs e)
    {
      if (SelectedAlbum != null)
      {
        new AlbumDetailForm (SelectedCategory, SelectedAlbum).ShowDialog (this);
        ReloadDatabase (typeof (AlbumItem), SelectedAlbum.Id);
      }
    }

    private void tsDeleteAlbum_Click (object sender, EventArgs e)
    {
      if (SelectedAlbum != null)
      {
        if (MessageBoxUtils.WarningOkCancel (string.Format (Resources.T007, SelectedAlbum.Name)) == DialogResult.OK)
        {
          SimpleProgressForm.ShowProgress (this);
          SimpleProgressForm.Title = Resources.T053;

          CurrentClientLogic.RemoveAlbum (SelectedAlbum);

          SimpleProgressForm.StopAndClose ();
          ReloadDatabase ();
        }
      }
    }

    /// <summary>
    /// Downloads every member of the selected album into a new subfolder named after the album,
    /// inside the chosen folder. The member list is fetched from the server again instead of being
    /// read from currentAlbumMembers.
    /// </summary>
    private void tsDownloadAlbum_Click (object sender, EventArgs e)
    {
      if (SelectedAlbum != null && folderBrowserDialog.ShowDialog () == DialogResult.OK)
      {
        OrderedDictionary albumMembers = CurrentClientLogic.RetreiveAlbumMembers (SelectedAlbum);
        string directoryPath = CombineWithinFolder (folderBrowserDialog.SelectedPath, SelectedAlbum.Name);
        // A null path means the album name would resolve outside the chosen folder, or to the
        // folder itself.
        if (directoryPath == null)
          throw new NoticeException (string.Format ("Invalid album name: {0}", SelectedAlbum.Name));
        // An existing folder is reused only after the user confirms; Cancel stops before anything
        // is written.
        if (Directory.Exists (directoryPath) &&
            MessageBoxUtils.WarningOkCancel (string.Format (Resources.T018, folderBrowserDialog.SelectedPath, SelectedAlbum.Name)) ==
            DialogResult.Cancel)
        {
          return;
        }
        Directory.CreateDirectory (directoryPath);


        ProgressForm.ShowProgress (this);
        int defaultAction = 0;
        for (int i = 0; i < albumMembers.Count; i++)
        {
          ProgressForm.Title = string.Format (Resources.T048, i + 1, albumMembers.Count);
          var albumMember = albumMembers [i] as AlbumMember;
          string targetPath = CombineWithinFolder (directoryPath, albumMember.Name);
          if (targetPath == null)
            continue;
          string fileName = CurrentClientLogic.RetreiveAlbumMemberFile (albumMember, albumMember.CurrentVersionNumber, ProgressForm, false);
          // The answer to the overwrite question is passed back in on the next call; -1 stops the
          // loop, and members whose names resolve outside the folder are skipped.
          defaultAction = FileSystemUtils.CopyWithOverwriteYesNoCancelQuestion (this, fileName, targetPath, defaultAction);
          if (defaultAction == -1) break;
        }
        ProgressForm.StopAndClose ();
      }
    }

    /// <summary>
    /// Joins name onto folder and returns the full path only if it lies strictly inside folder,
    /// comparing without case. For folder C:\Out, "a.jpg" gives C:\Out\a.jpg, "..\x.jpg" resolves
    /// to C:\x.jpg and gives null, and "" gives C:\Out\, which is no longer than the base, so also
    /// null.
    /// </summary>
    private static string CombineWithinFolder (string folder, string name)
    {
      string basePath = Path.GetFullPath (folder).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      string fullPath = Path.GetFullPath (Path.Combine (basePath, name));
      return fullPath.StartsWith (basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length ? fullPath : null;
    }

    /// <summary>
    /// Every selection change reloads the member list from the server.
    /// </summary>
    private void treeViewAlbums_AfterSelect (object sender, TreeViewEventArgs e)
    {
      ReloadAlbumMembers (e.Node);
    }

    /// <summary>
    /// Enables entries by node type and connection. With an album node selected while connected,
    /// detail, download, delete album and new album are on and both category entries are off. While
    /// disconnected, detail and download stay on but every delete and new entry is off.
    /// </summary>
    private void ctxTree_Opening (object sender, CancelEventArgs e)
    {
      tsAlbumDetail.Enabled = tsDownloadAlbum.Enabled = treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is AlbumItem;
      tsDeleteAlbum.Enabled = tsAlbumDetail.Enabled && CurrentClientLogic.Connected;
      tsEditCategory.Enabled = treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is CategoryItem;
      tsDeleteCategory.Enabled = tsEditCategory.Enabled && CurrentClientLogic.Connected;
      tsNewCategory.Enabled = CurrentClientLogic.Connected;
      // A new album needs a category, which exists whenever a category or album node is selected
      // while connected.
      tsNewAlbum.Enabled = tsDeleteCategory.Enabled || tsDeleteAlbum.Enabled;
    }

    /// <summary>
    /// The new item is added unsorted and without grouping, then the list is sorted.
    /// currentAlbumMembers is expected to hold the selected album's members, loaded by
    /// ReloadAlbumMembers.
    /// </summary>
    private void tsAddAlbumMember_Click (object sender, EventArgs e)
    {
      if (SelectedAlbum == null)
        return;
      AlbumMemberDetail albumMemberDetail = new AlbumMemberDetail (SelectedAlbum);
      if (treeViewAlbums.SelectedNode.Tag is AlbumItem && albumMemberDetail.ShowDialog (this) == DialogResult.OK)
      {
        ListViewItem lvi = listViewAlbumMembers.Items.Add (albumMemberDetail.UpdatedAlbumMember.Name);
        SetListView (albumMemberDetail.UpdatedAlbumMember, lvi, null);
        ReloadThumb (albumMemberDetail.UpdatedAlbumMember, lvi);
        if (!currentAlbumMembers.Contains (albumMemberDetail.UpdatedAlbumMember.Id))
          currentAlbumMembers.Add (albumMemberDetail.UpdatedAlbumMember.Id, albumMemberDetail.UpdatedAlbumMember);
        UpdateLocalCache ();
        listViewAlbumMembers.Sort ();
        RefreshStatus ();
      }
    }

    /// <summary>
    /// Uploads the chosen files as new members after a confirmation that shows the file count and
    /// the album name.
    /// </summary>
    private void tsAddFiles_Click (object sender, EventArgs e)
    {
      if (SelectedAlbum != null && openFileDialog.ShowDialog () == DialogResult.OK)
        if (MessageBoxUtils.InfoOkCancel (string.Format (Resources.T011, openFileDialog.FileNames.Length, SelectedAlbum.Name)) == DialogResult.OK)
          InsertFiles (openFileDialog.FileNames);
    }

    /// <summary>
    /// Edits only the first selected member. The item's text, sub-items, thumbnail and cache entry
    /// are refreshed in place, and the list is sorted again because the name may have changed.
    /// </summary>
    private void tsEditAlbumMember_Click (object sender, EventArgs e)
    {
      if (listViewAlbumMembers.SelectedItems.Count > 0)
      {
        ListViewItem li = listViewAlbumMembers.SelectedItems [0];
        AlbumMemberDetail albumMemberDetail = new AlbumMemberDetail (li.Tag as AlbumMember);
        if (albumMemberDetail.ShowDialog (this) == DialogResult.OK)
        {
          li.Text = albumMemberDetail.UpdatedAlbumMember.Name;
          SetListView (albumMemberDetail.UpdatedAlbumMember, li, null);
          ReloadThumb (albumMemberDetail.UpdatedAlbumMember, li);
          UpdateLocalCache (albumMemberDetail.UpdatedAlbumMember);
          listViewAlbumMembers.Sort ();
        }
      }
    }

    /// <summary>
    /// Multi-edit sets custom properties, so it refuses to start when none are defined. After OK
    /// the album is reloaded from the server to show the changes.
    /// </summary>
    private void tsMultiEdit_Click (object sender, EventArgs e)
    {
      if (CurrentClientLogic.CustomProperties == null || CurrentClientLogic.CustomProperties.Count == 0)
        throw new NoticeException (Resources.T098);
      if (listViewAlbumMembers.SelectedItems.Count > 0 && new MultiEditForm (listViewAlbumMembers.SelectedItems,currentAlbumMembers).ShowDialog (this) == DialogResult.OK)
        ReloadAlbumMembers (treeViewAlbums.SelectedNode);
    }

    /// <summary>
    /// Downloads the current version of each selected member into the chosen folder. The handling
    /// of the overwrite answer and of names outside the folder matches tsDownloadAlbum_Click.
    /// </summary>
    private void tsDownloadFiles_Click (object sender, EventArgs e)
    {
      if (folderBrowserDialog.ShowDialog () == DialogResult.OK && listViewAlbumMembers.SelectedItems.Count > 0)
      {
        ProgressForm.ShowProgress (this);
        int defaultAction = 0;
        for (int i = 0; i < listViewAlbumMembers.SelectedItems.Count; i++)
        {
          ListViewItem li = listViewAlbumMembers.SelectedItems [i];
          ProgressForm.Title = string.Format (Resources.T048, i + 1, listViewAlbumMembers.SelectedItems.Count);
          string targetPath = CombineWithinFolder (folderBrowserDialog.SelectedPath, (li.Tag as AlbumMember).Name);
          if (targetPath == null)
            continue;
          string fileName = CurrentClientLogic.RetreiveAlbumMemberFile (li.Tag as AlbumMember, (li.Tag as AlbumMember).CurrentVersionNumber, ProgressForm, false);
          defaultAction = FileSystemUtils.CopyWithOverwriteYesNoCancelQuestion (this, fileName,
            targetPath, defaultAction);
          if (defaultAction == -1) break;
        }
        ProgressForm.StopAndClose ();
      }
    }



    /// <summary>
    /// Deletes each selected member on the server, removes its cached thumbnails, voice comment and
    /// original files, drops it from the dictionary and removes its list item. The cache is
    /// rewritten once at the end.
    /// </summary>
    private void tsDeleteAlbumMember_Click (object sender, EventArgs e)
    {
      if (MessageBoxUtils.WarningOkCancel (string.Format (Resources.T015, listViewAlbumMembers.SelectedItems.Count)) == DialogResult.OK)
      {
        SimpleProgressForm.ShowProgress (this);
        SimpleProgressForm.Title = Resources.T053;

        foreach (var selectedItem in listViewAlbumMembers.SelectedItems.Cast<ListViewItem> ())
        {
          var albumMember = selectedItem.Tag as AlbumMember;
          SimpleProgressForm.ProgressInfo = albumMember.Name;
          SimpleProgressForm.PerformStep ();
          CurrentClientLogic.RemoveAlbumMember (albumMember);
          CurrentFileCache.RemoveThumbs (albumMember, null);
          CurrentFileCache.RemoveVoiceComment (albumMember);
          CurrentFileCache.RemoveOriginalFiles (albumMember);
          if (currentAlbumMembers != null)
            currentAlbumMembers.Remove (albumMember.Id);
          selectedItem.Remove ();
        }

        UpdateLocalCache ();
        SimpleProgressForm.StopAndClose ();

        RefreshStatus ();
      }
    }

    /// <summary>
    /// Member actions need a selection and a connection; adding and pasting need a connection and a
    /// selected album node; copy, download and edit need only a selection.
    /// </summary>
    private void ctxListView_Opening (object sender, CancelEventArgs e)
    {
      tsDeleteAlbumMember.Enabled = tsModifyImages.Enabled = CurrentClientLogic.Connected && listViewAlbumMembers.SelectedItems.Count > 0;
      tsMultiEdit.Enabled = tsModifyImages.Enabled = tsAddNewVersion.Enabled = CurrentClientLogic.Connected && listViewAlbumMembers.SelectedItems.Count > 0;
      tsListViewPaste.Enabled = tsAddAlbumMember.Enabled = tsAddFiles.Enabled = CurrentClientLogic.Connected
        && treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is AlbumItem;
      tsListViewCopySelected.Enabled = tsDownloadFiles.Enabled = tsEditAlbumMember.Enabled = listViewAlbumMembers.SelectedItems.Count > 0;
    }

    /// <summary>
    /// After the menu closes, copy and paste are enabled again whatever Opening set.
    /// </summary>
    private void ctxListView_Closing (object sender, ToolStripDropDownClosingEventArgs e)
    {
      tsListViewCopySelected.Enabled = tsListViewPaste.Enabled = true;
    }

    /// <summary>
    /// With nothing selected, the first item is selected. Pictures open in BrowserForm, and a Retry
    /// result from it opens the image corrector for the selection; any other file type is
    /// downloaded and opened with its associated program.
    /// </summary>
    private void listViewAlbumMembers_DoubleClick (object sender, EventArgs e)
    {
      if (listViewAlbumMembers.Items.Count == 0)
        return;
      if (listViewAlbumMembers.SelectedItems.Count == 0)
        listViewAlbumMembers.Items [0].Selected = true;
      if (Media.GetMediaType (SelectedAlbumMember.Name) == MediaType.Picture)
      {
        var browserForm = new BrowserForm (listViewAlbumMembers);

        if (browserForm.ShowDialog (this) == DialogResult.Retry)
        {
          modifyImagesToolStripMenuItem_Click (this, null);
        }
        browserForm.Dispose ();
      }
      else
      {
        ProgressForm.ShowProgress (this);
        ProgressForm.Title = string.Format (Resources.T048, 1, 1);
        string fileName = CurrentClientLogic.RetreiveAlbumMemberFile (SelectedAlbumMember, SelectedAlbumMember.CurrentVersionNumber, ProgressForm, false);
        ProgressForm.StopAndClose ();
        FileSystemUtils.ShellOpen (fileName);
      }
    }

    /// <summary>
    /// Enter in the list acts like a double-click.
    /// </summary>
    private void listViewAlbumMembers_KeyDown (object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
        listViewAlbumMembers_DoubleClick (this, null);
    }

    #endregion Event Handlers

    #region Server methods

    /// <summary>
    /// Rebuilds the whole tree from the server. Users, custom properties, categories and albums are
    /// reloaded in that order, then the activity panel is refreshed and the saved selection is
    /// restored.
    /// </summary>
    private void ReloadDatabase (Type selectedCBOType, uint selectedItemId)
    {
      if (treeViewAlbums.SelectedNode == null)
      {
        listViewAlbumMembers.Groups.Clear ();
        listViewAlbumMembers.Clear ();
        if (currentAlbumMembers != null)
        {
          currentAlbumMembers.Clear ();
          currentAlbumMembers = null;
        }
      }
      // The selection is saved before the tree is cleared and restored at the end. selectedCBOType
      // and selectedItemId name a newly inserted item to select instead. The tree is cleared inside
      // an update (no scroll per collapsed node) and before the progress dialog runs its own message
      // loop: under Mono a scrolled tree scrolls its window on clearing or on EndUpdate and waits for
      // the expose event, which that loop could take first.
      treeViewAlbums.SaveState (selectedCBOType, selectedItemId);
      treeViewAlbums.BeginUpdate ();
      treeViewAlbums.Nodes.Clear ();
      treeViewAlbums.EndUpdate ();
      SimpleProgressForm.ShowProgress (this);
      SimpleProgressForm.Title = Resources.T054;
      CurrentClientLogic.ReloadUsers ();
      CurrentClientLogic.ReloadCustomProperties ();
      CurrentClientLogic.ReloadCategories ();
      CurrentClientLogic.ReloadAlbums ();

      for (int i = 0; i < CurrentClientLogic.Categories.Count; i++)
      {
        CategoryItem category = CurrentClientLogic.Categories [i] as CategoryItem;
        TreeNode categoryNode = treeViewAlbums.Nodes.Add (category.Id.ToString (), category.Name, 0);
        // The resource template stores a backslash followed by n, and Replace turns it into a real
        // line break for the tooltip.
        categoryNode.ToolTipText = string.Format (Resources.T012.Replace ("\\n", "\n"), category.Comment,
        category.DateOfInsertToSystem, category.TimeStamp, CurrentClientLogic.GetAlbumsCountInCategory (category.Id));
        categoryNode.Tag = category;
        // A non-public category on which the logged-in user has no right is shown grey, with a
        // leading "*" and a suffix text.
        if (!category.IsPublic && category.GetUserRight (CurrentClientLogic.LoggedUser.Id) == null)
        {
          categoryNode.ForeColor = Color.Gray;
          categoryNode.Text = "*" + categoryNode.Text + Resources.T088;
        }
      }

      // Categories must already be in the tree, because each album is attached under the root node
      // whose key equals its CategoryId as a string.
      for (int j = 0; j < CurrentClientLogic.Albums.Count; j++)
      {
        AlbumItem album = CurrentClientLogic.Albums [j] as AlbumItem;
        TreeNode categoryNode = treeViewAlbums.Nodes [album.CategoryId.ToString ()];
        var albumNode = categoryNode.Nodes.Add (album.Id.ToString (), album.Name, 1);
        albumNode.ToolTipText = string.Format (Resources.T013.Replace ("\\n", "\n"),
          album.Comment, album.DateOfInsertToSystem, album.TimeStamp);
        albumNode.Tag = album;
      }
      serverActivityPanel.SetList (CurrentClientLogic.RetreiveServerActivity ());
      SimpleProgressForm.StopAndClose ();
      RefreshStatus ();
      // Restoring the selection can raise AfterSelect, which reloads the member list for the
      // restored node.
      treeViewAlbums.LoadState (treeViewAlbums.Nodes);
    }

    private void ReloadDatabase ()
    {
      ReloadDatabase (null, 0);
    }

    /// <summary>
    /// Names come from SelectedCategory and SelectedAlbum, not from selectedNode, so the argument
    /// only decides between the category and album branches. Nothing happens when no node is
    /// selected.
    /// </summary>
    private void ReloadAlbumMembers (TreeNode selectedNode)
    {
      if (treeViewAlbums.SelectedNode == null)
        return;

      tsListTitle.Text = "";
      if (selectedNode.Tag is CategoryItem)
      {
        listViewAlbumMembers.Groups.Clear ();
        listViewAlbumMembers.Clear ();
        if (currentAlbumMembers != null)
        {
          currentAlbumMembers.Clear ();
          currentAlbumMembers = null;
        }
        tsItemCount.Text = string.Empty;
        tsListTitle.Text = SelectedCategory.Name;
      }
      else
      {
        // tsListTitle.Text was set to empty just above, so this yields "category -> album".
        tsListTitle.Text += SelectedCategory.Name + " -> " + SelectedAlbum.Name;

        // The list is cleared before the progress dialog runs its own message loop: under Mono a
        // list scrolled sideways scrolls its window back on clearing and waits for the expose
        // event, which that loop could take first.
        listViewAlbumMembers.Groups.Clear ();
        listViewAlbumMembers.Clear ();
        SimpleProgressForm.ShowProgress (this);
        SimpleProgressForm.Title = Resources.T054;
        if (currentAlbumMembers != null)
        {
          currentAlbumMembers.Clear ();
        }
        // The old dictionary is emptied and then replaced by the server's member list for the
        // selected album.
        currentAlbumMembers = CurrentClientLogic.RetreiveAlbumMembers (SelectedAlbum);

        ChangeListView (currentview, currentAlbumMembers.Count);

        listViewAlbumMembers.LargeImageList = null;
        imageListAlbumMembers.Images.Clear ();
        // Items are built in an array and added with one AddRange, with the image list detached
        // while it is refilled.
        var lvItems = new ListViewItem [currentAlbumMembers.Count];
        for (int i = 0; i < currentAlbumMembers.Count; i++)
        {
          SimpleProgressForm.Title = string.Format (Resources.T049, i + 1, currentAlbumMembers.Count);
          SimpleProgressForm.PerformStep ();
          AlbumMember albumMember = currentAlbumMembers [i] as AlbumMember;
          lvItems [i] = new ListViewItem (albumMember.Name);
          SetListView (albumMember, lvItems [i], null);
          ReloadThumb (albumMember, lvItems [i]);
        }

        listViewAlbumMembers.LargeImageList = imageListAlbumMembers;
        listViewAlbumMembers.Items.AddRange (lvItems);
        RefreshStatus ();
        SimpleProgressForm.StopAndClose ();
      }
    }
    #endregion Server methods

    #region General methods

    /// <summary>
    /// Shows the logged-in user and, when an album is selected, the item count. Any exception while
    /// formatting only blanks the count.
    /// </summary>
    public void RefreshStatus ()
    {
      try
      {
        if (CurrentClientLogic.LoggedUser != null)
          tsLoggedUser.Text = string.Format (Resources.T063, CurrentClientLogic.LoggedUser);
        if (SelectedAlbum == null)
          tsItemCount.Text = string.Empty;
        else
          tsItemCount.Text = string.Format (Resources.T061, listViewAlbumMembers.Items.Count);
      }
      catch
      {
        tsItemCount.Text = string.Empty;
      }
    }

    /// <summary>
    /// In LargeIcon view it draws the member's thumbnail centred on a 128x128 bitmap and stores it
    /// in the image list under the member's Id. Tooltip and Tag are set in every view, and Tag is
    /// what the other handlers read back.
    /// </summary>
    public void ReloadThumb (AlbumMember albumMember, ListViewItem listViewItem)
    {
      if (listViewAlbumMembers.View == View.LargeIcon)
      {
        Bitmap bitMap = new Bitmap (128, 128);
        try
        {
          Image img = CurrentClientLogic.RetreiveThumb (albumMember, albumMember.CurrentVersionNumber, "Thumb");

          // Without a stored thumbnail, a generic icon chosen from the file name is used.
          if (img == null)
            img = CurrentClientLogic.GetNoPictureFileIcon (albumMember.Name);

          using (Graphics g = Graphics.FromImage (bitMap))
          {
            g.FillRectangle (Brushes.Transparent, 0, 0, bitMap.Width, bitMap.Height);
            // The image is centred: a 96x64 thumbnail lands at (16, 32). Images larger than 128
            // get negative offsets and are cropped.
            g.DrawImage (img, (bitMap.Width - img.Width) / 2, (bitMap.Height - img.Height) / 2);
          }

          if (img != null) img.Dispose ();
        }
        catch
        {
          // Any failure while loading or drawing replaces the bitmap with the BadFormat picture.
          bitMap = MyRepositoryClient.Properties.Resources.BadFormat;
        }
        // Removing the key first lets a member's thumbnail be replaced, as after an edit or a new
        // version.
        imageListAlbumMembers.Images.RemoveByKey (albumMember.Id.ToString ());
        imageListAlbumMembers.Images.Add (albumMember.Id.ToString (), bitMap);
        listViewItem.ImageKey = albumMember.Id.ToString ();
      }
      listViewItem.ToolTipText = string.Format (Resources.T014.Replace ("\\n", "\n"), albumMember.LastVersionNumber, albumMember.FileSize,
        albumMember.DateOfInsertToSystem, albumMember.TimeStamp);
      listViewItem.Tag = albumMember;
    }

    /// <summary>
    /// Sets the view and, if the list has no columns, creates the six fixed headers plus one per
    /// custom property. It then reapplies the stored sort, all inside BeginUpdate and EndUpdate.
    /// </summary>
    private void ChangeListView (View view, int listViewItemsCount)
    {
      try
      {
        listViewAlbumMembers.BeginUpdate ();
        // Above 1000 items the list always uses Details; for example, 1500 items in LargeIcon mode
        // show as Details, while currentview keeps LargeIcon for smaller albums.
        if (listViewItemsCount > 1000)
          listViewAlbumMembers.View = View.Details;
        else
          listViewAlbumMembers.View = view;
        // ListView.Clear removes the columns as well as the items, so the headers are rebuilt
        // after every reload or search.
        if (listViewAlbumMembers.Columns.Count == 0)
        {
          listViewAlbumMembers.Columns.Clear ();
          ColumnHeader chName = new ColumnHeader ();
          ColumnHeader chAlbum = new ColumnHeader ();
          ColumnHeader chCategory = new ColumnHeader ();
          ColumnHeader chSize = new ColumnHeader ();
          ColumnHeader chDateInsert = new ColumnHeader ();
          ColumnHeader chLastUpdate = new ColumnHeader ();
          chName.Text = Resources.T089;
          chName.Width = 250;
          chAlbum.Text = Resources.T090;
          chAlbum.Width = 150;
          chCategory.Text = Resources.T091;
          chCategory.Width = 150;
          chSize.Text = Resources.T092;
          chSize.Width = 180;
          chDateInsert.Text = Resources.T093;
          chDateInsert.Width = 190;
          chLastUpdate.Text = Resources.T094;
          chLastUpdate.Width = 190;

          listViewAlbumMembers.Columns.Add (chName);
          listViewAlbumMembers.Columns.Add (chAlbum);
          listViewAlbumMembers.Columns.Add (chCategory);
          listViewAlbumMembers.Columns.Add (chSize);
          listViewAlbumMembers.Columns.Add (chDateInsert);
          listViewAlbumMembers.Columns.Add (chLastUpdate);

          // Custom property columns follow CurrentClientLogic.CustomProperties order, the same
          // order in which SetListView adds the matching cells.
          foreach (var cp in CurrentClientLogic.CustomProperties)
          {
            ColumnHeader chNew = new ColumnHeader ();
            chNew.Text = cp.Name;
            chNew.Width = 150;
            listViewAlbumMembers.Columns.Add (chNew);
          }
        }

        // Reuses the sorter's stored column and order, so the sort is kept across reloads.
        DoSort (((ListViewColumnSorter)listViewAlbumMembers.ListViewItemSorter).SortColumn, (byte)((ListViewColumnSorter)listViewAlbumMembers.ListViewItemSorter).Order);
      }
      finally
      {
        listViewAlbumMembers.EndUpdate ();
      }
    }

    /// <summary>
    /// Uploads fileName as a new version of the item's member, after a confirmation. The extension
    /// must match without case, and a different file name needs a second confirmation. Returns true
    /// only when the upload ran; PasteToListView relies on this.
    /// </summary>
    private bool InsertVersion (ListViewItem listViewItem, string fileName)
    {
      try
      {
        AlbumMember albumMember = (AlbumMember)listViewItem.Tag;
        if (MessageBoxUtils.InfoOkCancelFormat (Resources.T034, albumMember.Name) == DialogResult.OK)
        {

          if (Path.GetExtension (albumMember.Name).ToLower () != Path.GetExtension (fileName).ToLower ())
          {
            MessageBoxUtils.ErrorOkFormat (Resources.T065, albumMember.Name);
            return false;
          }
          else if (albumMember.Name.ToLower () != Path.GetFileName (fileName).ToLower ())
          {
            if (MessageBoxUtils.WarningOkCancelFormat (Resources.T064, albumMember.Name) != DialogResult.OK)
              return false;
          }

          ProgressForm.ShowProgress (this);
          ProgressForm.Title = string.Format (Resources.T046, 1, 1);
          PluginContainer.InsertingStart ();
          albumMember = CurrentClientLogic.InsertAlbumMember (MptCommandsEnum.InsertVersion, albumMember, fileName, null, ProgressForm);
          SetListView (albumMember, listViewItem, null);
          ReloadThumb (albumMember, listViewItem);
          UpdateLocalCache (albumMember);
          listViewAlbumMembers.Sort ();
          return true;
        }
        return false;
      }
      finally
      {
        // The progress dialog is closed on every path, including the early returns and an upload
        // exception.
        ProgressForm.StopAndClose ();
      }
    }

    /// <summary>
    /// Each file becomes a new member of the selected album, named after the file, and is uploaded
    /// with its own progress title, for example "3 of 5". If an upload throws, the loop stops and
    /// the cache write and sort are skipped, while finally still closes the progress dialog and
    /// refreshes the count.
    /// </summary>
    private void InsertFiles (string[] files)
    {
      try
      {
        ProgressForm.ShowProgress (this);
        PluginContainer.InsertingStart ();
        for (int i = 0; i < files.Length; i++)
        {
          ProgressForm.Title = string.Format (Resources.T046, i + 1, files.Length);
          AlbumMember albumMember = new AlbumMember ();
          albumMember.AlbumId = SelectedAlbum.Id;
          albumMember.Name = Path.GetFileName (files [i]);

          albumMember = CurrentClientLogic.InsertAlbumMember (MptCommandsEnum.InsertAlbumMember, albumMember, files [i], null, ProgressForm);

          ListViewItem lvi = listViewAlbumMembers.Items.Add (albumMember.Name);
          SetListView (albumMember, lvi, null);
          ReloadThumb (albumMember, lvi);
          if (!currentAlbumMembers.Contains (albumMember.Id))
            currentAlbumMembers.Add (albumMember.Id, albumMember);
        }
        UpdateLocalCache ();
        listViewAlbumMembers.Sort ();
      }
      finally
      {
        ProgressForm.StopAndClose ();
        RefreshStatus ();
      }

    }


    #endregion General methods



    #region Drag And Drop

    #region Drag and Drop TreeView

    /// <summary>
    /// Only album nodes can be dragged. The node travels under the "FromTreeView" format and can
    /// only be moved.
    /// </summary>
    private void treeViewAlbums_ItemDrag (object sender, ItemDragEventArgs e)
    {
      if (e.Item is TreeNode && ((TreeNode)e.Item).Tag is AlbumItem)
      {
        var dd = new DataObject ("FromTreeView", e.Item);
        treeViewAlbums.DoDragDrop (dd, DragDropEffects.Move);
      }
    }

    /// <summary>
    /// A Move is allowed only for a dragged album over a category node, while connected and with no
    /// progress dialog open. Data marked as coming from the member list is always refused.
    /// </summary>
    private void treeViewAlbums_DragOver (object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;
      if (!e.Data.GetDataPresent ("FromListView") && !ProgressForm.isInProgress && CurrentClientLogic.Connected)
      {
        var n = treeViewAlbums.GetNodeAt (treeViewAlbums.PointToClient (new Point (e.X, e.Y)));

        if (e.Data.GetDataPresent ("FromTreeView") && n != null && n.Tag != null &&
           n.Tag is CategoryItem)
        {
          e.Effect = DragDropEffects.Move;
        }
      }
      treeViewAlbums.DragScroll ();
    }

    /// <summary>
    /// Moves a dropped album into the category under the pointer, after a confirmation, then
    /// reloads the tree with that album selected. Notices show as information and other exceptions
    /// as errors.
    /// </summary>
    private void treeViewAlbums_DragDrop (object sender, DragEventArgs e)
    {
      try
      {
        var n = treeViewAlbums.GetNodeAt (treeViewAlbums.PointToClient (new Point (e.X, e.Y)));
        if (n == null || n.Tag == null) return;
        Activate ();
        if (e.Data.GetDataPresent ("FromTreeView"))
        {
          var tni = (TreeNode)e.Data.GetData ("FromTreeView");
          var selectedAlbum = (AlbumItem)tni.Tag;
          // DragOver allowed the drop only over a category node, so the target's Tag is taken as a
          // category.
          var selectedCategory = (CategoryItem)n.Tag;
          // Dropping on the album's own category changes nothing.
          if (selectedAlbum.CategoryId == selectedCategory.Id) return;
          if (MessageBoxUtils.InfoOkCancelFormat (Resources.T067 + "?", selectedAlbum.Name, selectedCategory.Name)
            != DialogResult.OK) return;
          try
          {
            SimpleProgressForm.ShowProgress (this);
            SimpleProgressForm.Title = Resources.T068;
            SimpleProgressForm.ProgressInfo = string.Format (Resources.T067, selectedAlbum.Name, selectedCategory.Name);
            selectedAlbum.CategoryId = selectedCategory.Id;
            CurrentClientLogic.UpdateCategoryOfAlbum (selectedAlbum);
          }
          finally
          {
            SimpleProgressForm.StopAndClose ();
          }
          // The moved album is selected again after the tree reload.
          ReloadDatabase (typeof (AlbumItem), selectedAlbum.Id);
          return;
        }
      }
      catch (NoticeException ex)
      {
        MessageBoxUtils.InfoOk (ex.AddInnerMessages ());
      }
      catch (Exception ex)
      {
        MessageBoxUtils.ErrorOk (ex.AddInnerMessages ());
      }
    }
    #endregion Drag and Drop TreeView

    #region Drag and drop ListView

    /// <summary>
    /// The item is offered with no allowed effect, so it cannot be dropped anywhere. The drag loop
    /// only makes DragLeave fire when the pointer leaves the list.
    /// </summary>
    private void listViewAlbumMembers_ItemDrag (object sender, ItemDragEventArgs e)
    {
      doRetreiveData = true;
      listViewAlbumMembers.DoDragDrop (e.Item, DragDropEffects.None);
    }

    /// <summary>
    /// Accepts only files dragged in from outside the list (FileDrop without the "FromListView"
    /// marker), with an album selected, while connected and with no progress dialog open.
    /// </summary>
    private void listViewAlbumMembers_DragOver (object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;
      if (!e.Data.GetDataPresent ("FromListView") && e.Data.GetDataPresent (DataFormats.FileDrop)
        && !ProgressForm.isInProgress && SelectedAlbum != null && CurrentClientLogic.Connected)
      {
        e.Effect = DragDropEffects.All;
      }
    }

    //I needed the doRetreiveData to avoid drag and drop fro outside to inside
    private bool doRetreiveData = false;

    /// <summary>
    /// DoEvents lets pending window messages run before the pointer position is checked. A second
    /// drag then starts with the downloaded local files, so they can be dropped outside the
    /// application.
    /// </summary>
    private void listViewAlbumMembers_DragLeave (object sender, EventArgs e)
    {
      Application.DoEvents ();
      //Check i f we realy are outside -> are we inside the listview?
      if (!doRetreiveData || listViewAlbumMembers.ClientRectangle.Contains (listViewAlbumMembers.PointToClient (Control.MousePosition)))
        return;
      //We can only do the DoDragDrop once.
      doRetreiveData = false;
      var dd = new DataObject ();
      CopyFromListView (dd);
      //Start Dragdrop at outside. We do know the mouse is outside
      listViewAlbumMembers.DoDragDrop (dd, DragDropEffects.Copy);
    }

    /// <summary>
    /// The item under the pointer is passed on, so a single file dropped onto an item becomes a new
    /// version of that member.
    /// </summary>
    private void listViewAlbumMembers_DragDrop (object sender, DragEventArgs e)
    {
      var selectedItem = listViewAlbumMembers.GetItemAt (listViewAlbumMembers.PointToClient (new Point (e.X, e.Y)).X,
        listViewAlbumMembers.PointToClient (new Point (e.X, e.Y)).Y);
      PasteToListView (e.Data, selectedItem);
    }

    #endregion Drag and drop ListView

    #endregion Drag And Drop

    #region Clipboard
    //Using the Clipboard.SetText for multiple file copy did work ok,
    //but we do not know the difference between a copy from one pc to an other pc.
    //So I did use the Clipboard.SetDataObject with multiple formats.

    /// <summary>
    /// Copying to the clipboard
    /// </summary>
    private void tsListViewCopySelected_Click (object sender, EventArgs e)
    {
      // The selected members are downloaded first; the clipboard then holds their local file paths
      // plus the "FromListView" marker.
      if (listViewAlbumMembers.SelectedItems.Count > 0)
      {
        var dd = new DataObject ();
        CopyFromListView (dd);
        Clipboard.SetDataObject (dd);
      }
    }

    /// <summary>
    /// Pasting from the clipboard
    /// Explorer -> DataFormats.FileDrop
    /// </summary>
    private void tsListViewPaste_Click (object sender, EventArgs e)
    {
      // Pastes files from the clipboard into the selected album, or as a new version when one file
      // is pasted with an item selected.
      if (CurrentClientLogic.Connected && treeViewAlbums.SelectedNode != null && treeViewAlbums.SelectedNode.Tag is AlbumItem)
      {
        ListViewItem li = null;
        if (listViewAlbumMembers.SelectedItems.Count > 0)
        {
          li = listViewAlbumMembers.SelectedItems [0];
        }
        // The "Preferred DropEffect" entry is read as a 32-bit value. Move (2) means the files
        // were cut, so after a successful upload they are deleted at their source.
        var previousEffectObject = Clipboard.GetData ("Preferred DropEffect");
        int previousEffect = 0;
        if (previousEffectObject != null)
        {
          var memStream = (MemoryStream)previousEffectObject;
          BinaryReader reader = new BinaryReader (memStream);
          previousEffect = reader.ReadInt32 ();
        }
        List<string> files = PasteToListView (Clipboard.GetDataObject (), li);
        //A File move must be executed only when also copied.
        if (files != null)
        {
          // A move effect marks the clipboard content as cut, so the source files are deleted,
          // but only after PasteToListView returned a non-null list, meaning the upload ran.
          // Delete failures are ignored.
          if (previousEffect == (int)DragDropEffects.Move)
          {
            try
            {
              files.ForEach (fileName => File.Delete (fileName));
            }
            catch
            {
              //Can't remove SourceFile(s). Silent.
            }
          }
          // The clipboard is cleared only when PasteToListView reports that files were taken in.
          Clipboard.Clear ();
        }
      }
    }
    #endregion Clipboard

    #region Copy and Paste functions

    /// <summary>
    /// Downloads the current version of each selected member and puts the local paths into dd as
    /// FileDrop, with an empty "FromListView" marker. On any error the progress dialog closes, a
    /// notice is shown and dd gets no file data.
    /// </summary>
    private void CopyFromListView (DataObject dd)
    {
      try
      {
        ProgressForm.ShowProgress (this);
        string[] fileNames = new string [listViewAlbumMembers.SelectedItems.Count];

        for (int i = 0; i < listViewAlbumMembers.SelectedItems.Count; i++)
        {
          ListViewItem li = listViewAlbumMembers.SelectedItems [i];
          var albumMember = (AlbumMember)li.Tag;
          ProgressForm.Title = string.Format (Resources.T048, i + 1, listViewAlbumMembers.SelectedItems.Count);
          string fileName = CurrentClientLogic.RetreiveAlbumMemberFile (albumMember, albumMember.CurrentVersionNumber, ProgressForm, false);
          fileNames [i] = fileName;
        }

        ProgressForm.StopAndClose ();
        dd.SetData (DataFormats.FileDrop, fileNames);
        dd.SetData ("FromListView", "");
      }
      catch (NoticeException ex)
      {
        ProgressForm.StopAndClose ();
        Activate ();
        new CustomNoticeDialog (ex.AddInnerMessages ()).ShowDialog (this);
      }
      catch (Exception ex)
      {
        ProgressForm.StopAndClose ();
        Activate ();
        new CustomNoticeDialog (ex.AddInnerMessages ()).ShowDialog (this);
      }
    }

    /// <summary>
    /// Returns the list of files that were uploaded, or null when nothing was taken. Errors show a
    /// message box instead of being thrown.
    /// </summary>
    private List<string> PasteToListView (IDataObject data, ListViewItem selectedListViewItem)
    {
      try
      {
        string[] fileNames = null;
        try
        {
          fileNames = (string[])data.GetData (DataFormats.FileDrop);
        }
        catch
        {
          return null;
        }

        // Data carrying the list's own marker is refused, so copying from the list and pasting
        // back into it inserts nothing.
        if (data.GetDataPresent ("FromListView") || fileNames == null || fileNames.Length == 0 || SelectedAlbum == null)
          return null;

        var files = new List<string> ();

        // A folder adds only the files directly inside it, not its subfolders: a folder of 3 files
        // plus one separate file gives 4 files.
        foreach (var fileName in fileNames)
        {
          if (Directory.Exists (fileName))
            files.AddRange (Directory.GetFiles (fileName));
          else
            files.Add (fileName);
        }

        if (files.Count == 0)
          return null;

        Activate ();
        // One file with a target item becomes a new version; the list is returned only if
        // InsertVersion actually uploaded it.
        if (files.Count == 1 && selectedListViewItem != null)
        {
          return InsertVersion (selectedListViewItem, files [0]) ? files : null;
        }

        if (MessageBoxUtils.InfoOkCancel (string.Format (Resources.T011, files.Count, SelectedAlbum.Name)) == DialogResult.OK)
        {
          InsertFiles (files.ToArray ());
          return files;
        }
      }
      catch (NoticeException ex)
      {
        MessageBoxUtils.InfoOk (ex.AddInnerMessages ());
        return null;
      }
      catch (Exception ex)
      {
        MessageBoxUtils.ErrorOk (ex.AddInnerMessages ());
        return null;
      }
      return null;
    }
    #endregion Copy and Paste functions



    /// <summary>
    /// Unchecking the menu item raises its CheckedChanged, which collapses the panel.
    /// </summary>
    private void serverActivityPanel_ClosePressed (object sender, EventArgs e)
    {
      tsServerActivityPanel.Checked = false;
    }

    /// <summary>
    /// Panel 2 holds the server activity panel.
    /// </summary>
    private void tsServerActivityPanel_CheckedChanged (object sender, EventArgs e)
    {
      splitContainerMain.Panel2Collapsed = !tsServerActivityPanel.Checked;
    }

    /// <summary>
    /// CheckOnClick has already flipped Checked when Click is raised, so the strip follows the new
    /// state.
    /// </summary>
    private void tsShowStatus_Click (object sender, EventArgs e)
    {
      statusStrip.Visible = tsShowStatus.Checked;
    }

    /// <summary>
    /// A null order makes DoSort flip the direction on the current column or start ascending on a
    /// new one.
    /// </summary>
    private void listViewAlbumMembers_ColumnClick (object sender, ColumnClickEventArgs e)
    {
      DoSort (e.Column, null);
    }

    /// <summary>
    /// Resets every header to the neutral icon and sorts by columnIndex. A given sortOrder is
    /// applied as is, a click on the current column reverses the order, and a click on another
    /// column sorts ascending.
    /// </summary>
    private void DoSort (int columnIndex, byte? sortOrder)
    {
      // The small image list holds the header arrows, so items get no image index and show no
      // arrow beside them.
      foreach (ListViewItem li in listViewAlbumMembers.Items)
        li.ImageIndex = -1;

      // An index past the last column, for example a saved index 9 when only 8 columns exist,
      // falls back to column 4, the insert date, in ascending order.
      if (columnIndex >= listViewAlbumMembers.Columns.Count)
      {
        columnIndex = 4;
        sortOrder = (byte)SortOrder.Ascending;
      }

      foreach (ColumnHeader ch in listViewAlbumMembers.Columns)
      {
        ch.TextAlign = HorizontalAlignment.Left;
        ch.ImageKey = "clear.png";
      }

      var lvwColumnSorter = (ListViewColumnSorter)listViewAlbumMembers.ListViewItemSorter;
      // Determine if clicked column is already the column that is being sorted.
      if (sortOrder.HasValue)
      {
        lvwColumnSorter.SortColumn = columnIndex;
        lvwColumnSorter.Order = (SortOrder)sortOrder.Value;

        if (lvwColumnSorter.Order == SortOrder.Ascending)
          listViewAlbumMembers.Columns [columnIndex].ImageKey = "up.png";
        else
          listViewAlbumMembers.Columns [columnIndex].ImageKey = "down.png";

        listViewAlbumMembers.Sort ();
      }
      else if (columnIndex == lvwColumnSorter.SortColumn)
      {
        // Reverse the current sort direction for this column.
        if (lvwColumnSorter.Order == SortOrder.Ascending)
        {
          lvwColumnSorter.Order = SortOrder.Descending;
          listViewAlbumMembers.Columns [columnIndex].ImageKey = "down.png";
        }
        else
        {
          lvwColumnSorter.Order = SortOrder.Ascending;
          listViewAlbumMembers.Columns [columnIndex].ImageKey = "up.png";
        }
      }
      else
      {
        // Set the column number that is to be sorted; default to ascending.
        lvwColumnSorter.SortColumn = columnIndex;
        lvwColumnSorter.Order = SortOrder.Ascending;
        listViewAlbumMembers.Columns [columnIndex].ImageKey = "up.png";
      }

      // Perform the sort with these new sort options.
      listViewAlbumMembers.Sort ();
    }
    #endregion Private Methods


    /// <summary>
    /// Switches to LargeIcon with the picked square size, for example 192x192, and reloads the
    /// members. The list has to be reloaded because changing ImageSize empties the image list.
    /// </summary>
    private void tsDropDownImageListSize_DropDownItemClicked (object sender, ToolStripItemClickedEventArgs e)
    {
      currentview = View.LargeIcon;
      imageListAlbumMembers.ImageSize = new Size ((int)e.ClickedItem.Tag, (int)e.ClickedItem.Tag);
      ReloadAlbumMembers (treeViewAlbums.SelectedNode);
      tsDetails.Checked = false;
    }

    /// <summary>
    /// Opens the help page for the current UI language, for example
    /// Documentation\de\Documentation.html for German, and falls back to the page without a
    /// language folder.
    /// </summary>
    private void tsShowHelp_Click (object sender, EventArgs e)
    {
      string file = string.Format (@"{0}\Documentation\{1}\Documentation.html", Application.StartupPath, System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
      if (!File.Exists (file))
        file = string.Format (@"{0}\Documentation\Documentation.html", Application.StartupPath);
      FileSystemUtils.ShellOpen (file);
    }

    /// <summary>
    /// Opens the default mail handler with a bug-report message addressed and subject filled in.
    /// </summary>
    private void tsReportBug_Click (object sender, EventArgs e)
    {
      FileSystemUtils.ShellOpen ("mailto:support@myrepository.example?subject=Bug:MyRepositoryClient");
    }

    /// <summary>
    /// Opens the donation web page with the default shell handler.
    /// </summary>
    private void tsDonate_Click (object sender, EventArgs e)
    {
      FileSystemUtils.ShellOpen ("http://myrepository.example/Donate.aspx");
    }

    #region Delegates
    /// <summary>
    /// Used by clientLogic_OnlineStatusChanged to run SetOnlineStatus through Invoke.
    /// </summary>
    private delegate void SynchronizedInvokeDelegate ();

    #endregion Delegates
  }
}
