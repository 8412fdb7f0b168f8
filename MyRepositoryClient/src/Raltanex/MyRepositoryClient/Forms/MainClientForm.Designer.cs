using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Controls;
using Raltanex.MyRepositoryClient.Controls;
using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Forms
{
  partial class MainClientForm
  {
    private IContainer components;

    protected override void Dispose (bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent ()
    {
      components = new Container ();
      ComponentResourceManager resources = new ComponentResourceManager (typeof (MainClientForm));
      splitContainerSecond = new SplitContainer ();
      treeViewAlbums = new AdvancedTreeView (components);
      ctxTree = new ContextMenuStrip (components);
      tsNewCategory = new ToolStripMenuItem ();
      tsEditCategory = new ToolStripMenuItem ();
      tsDeleteCategory = new ToolStripMenuItem ();
      toolStripSeparator6 = new ToolStripSeparator ();
      tsNewAlbum = new ToolStripMenuItem ();
      tsAlbumDetail = new ToolStripMenuItem ();
      tsDeleteAlbum = new ToolStripMenuItem ();
      tsDownloadAlbum = new ToolStripMenuItem ();
      imageListTree = new ImageList (components);
      listViewAlbumMembers = new ListView ();
      ctxListView = new ContextMenuStrip (components);
      tsEditAlbumMember = new ToolStripMenuItem ();
      toolStripSeparator4 = new ToolStripSeparator ();
      tsAddAlbumMember = new ToolStripMenuItem ();
      tsAddFiles = new ToolStripMenuItem ();
      tsAddNewVersion = new ToolStripMenuItem ();
      tsDeleteAlbumMember = new ToolStripMenuItem ();
      toolStripSeparator3 = new ToolStripSeparator ();
      tsMultiEdit = new ToolStripMenuItem ();
      tsModifyImages = new ToolStripMenuItem ();
      toolStripSeparator2 = new ToolStripSeparator ();
      tsListViewCopySelected = new ToolStripMenuItem ();
      tsListViewPaste = new ToolStripMenuItem ();
      toolStripSeparator7 = new ToolStripSeparator ();
      tsDownloadFiles = new ToolStripMenuItem ();
      imageListAlbumMembers = new ImageList (components);
      imageListSorter = new ImageList (components);
      tsPlugins = new ToolStrip ();
      tsListTitle = new ToolStripLabel ();
      tsDetails = new ToolStripButton ();
      toolStripSeparator1 = new ToolStripSeparator ();
      tsDropDownImageListSize = new ToolStripDropDownButton ();
      tsSize64 = new ToolStripRadioMenuItem ();
      tsSize96 = new ToolStripRadioMenuItem ();
      tsSize128 = new ToolStripRadioMenuItem ();
      tsSize192 = new ToolStripRadioMenuItem ();
      tsSize256 = new ToolStripRadioMenuItem ();
      splitContainerMain = new SplitContainer ();
      serverActivityPanel = new ServerActivityPanel ();
      openFileDialog = new OpenFileDialog ();
      folderBrowserDialog = new FolderBrowserDialog ();
      openOneFileDialog = new OpenFileDialog ();
      saveFileDialog = new SaveFileDialog ();
      menuStrip = new MenuStrip ();
      tsMenuConnect = new ToolStripMenuItem ();
      tsRefresh = new ToolStripMenuItem ();
      tsMenuSearch = new ToolStripMenuItem ();
      tsMenuCustomProperties = new ToolStripMenuItem ();
      tsMenuChangePassword = new ToolStripMenuItem ();
      tsView = new ToolStripMenuItem ();
      tsServerActivityPanel = new ToolStripMenuItem ();
      tsShowStatus = new ToolStripMenuItem ();
      tsSettings = new ToolStripMenuItem ();
      optionsToolStripMenuItem = new ToolStripMenuItem ();
      slideShowSettingsToolStripMenuItem = new ToolStripMenuItem ();
      tsHelp = new ToolStripMenuItem ();
      tsShowHelp = new ToolStripMenuItem ();
      toolStripSeparator5 = new ToolStripSeparator ();
      tsReportBug = new ToolStripMenuItem ();
      tsAbout = new ToolStripMenuItem ();
      tsLoggedUser = new ToolStripMenuItem ();
      statusStrip = new StatusStrip ();
      tsOnlineStatus = new BoolToolStripStatusLabel (components);
      tsStatus2 = new ToolStripStatusLabel ();
      tsItemCount = new ToolStripStatusLabel ();
      tsDonate = new ToolStripDropDownButton ();
      splitContainerSecond.Panel1.SuspendLayout ();
      splitContainerSecond.Panel2.SuspendLayout ();
      splitContainerSecond.SuspendLayout ();
      ctxTree.SuspendLayout ();
      ctxListView.SuspendLayout ();
      tsPlugins.SuspendLayout ();
      splitContainerMain.Panel1.SuspendLayout ();
      splitContainerMain.Panel2.SuspendLayout ();
      splitContainerMain.SuspendLayout ();
      menuStrip.SuspendLayout ();
      statusStrip.SuspendLayout ();
      SuspendLayout ();
      //
      // splitContainerSecond
      //
      splitContainerSecond.BorderStyle = BorderStyle.Fixed3D;
      resources.ApplyResources (splitContainerSecond, "splitContainerSecond");
      splitContainerSecond.Name = "splitContainerSecond";
      splitContainerSecond.Panel1.Controls.Add (treeViewAlbums);
      splitContainerSecond.Panel2.Controls.Add (listViewAlbumMembers);
      splitContainerSecond.Panel2.Controls.Add (tsPlugins);
      //
      // treeViewAlbums
      //
      treeViewAlbums.AllowDrop = true;
      treeViewAlbums.BackColor = Settings.Default.TreeViewBackColor;
      treeViewAlbums.ContextMenuStrip = ctxTree;
      treeViewAlbums.DataBindings.Add (new Binding ("Font", Settings.Default, "TreeViewFont", true, DataSourceUpdateMode.OnPropertyChanged));
      treeViewAlbums.DataBindings.Add (new Binding ("BackColor", Settings.Default, "TreeViewBackColor", true, DataSourceUpdateMode.OnPropertyChanged));
      resources.ApplyResources (treeViewAlbums, "treeViewAlbums");
      treeViewAlbums.HotTracking = true;
      treeViewAlbums.ImageList = imageListTree;
      treeViewAlbums.Name = "treeViewAlbums";
      treeViewAlbums.ShowNodeToolTips = true;
      treeViewAlbums.ShowRootLines = false;
      treeViewAlbums.ItemDrag += new ItemDragEventHandler (treeViewAlbums_ItemDrag);
      treeViewAlbums.AfterSelect += new TreeViewEventHandler (treeViewAlbums_AfterSelect);
      treeViewAlbums.DragDrop += new DragEventHandler (treeViewAlbums_DragDrop);
      treeViewAlbums.DragOver += new DragEventHandler (treeViewAlbums_DragOver);
      //
      // ctxTree
      //
      ctxTree.Items.AddRange (new ToolStripItem [] {
        tsNewCategory,
        tsEditCategory,
        tsDeleteCategory,
        toolStripSeparator6,
        tsNewAlbum,
        tsAlbumDetail,
        tsDeleteAlbum,
        tsDownloadAlbum});
      ctxTree.Name = "ctxTree";
      resources.ApplyResources (ctxTree, "ctxTree");
      ctxTree.Opening += new CancelEventHandler (ctxTree_Opening);
      //
      // tsNewCategory
      //
      tsNewCategory.Image = Resources.Category;
      tsNewCategory.Name = "tsNewCategory";
      resources.ApplyResources (tsNewCategory, "tsNewCategory");
      tsNewCategory.Click += new System.EventHandler (tsNewCategory_Click);
      //
      // tsEditCategory
      //
      tsEditCategory.Name = "tsEditCategory";
      resources.ApplyResources (tsEditCategory, "tsEditCategory");
      tsEditCategory.Click += new System.EventHandler (tsEditCategory_Click);
      //
      // tsDeleteCategory
      //
      resources.ApplyResources (tsDeleteCategory, "tsDeleteCategory");
      tsDeleteCategory.Name = "tsDeleteCategory";
      tsDeleteCategory.Click += new System.EventHandler (tsDeleteCategory_Click);
      //
      // toolStripSeparator6
      //
      toolStripSeparator6.Name = "toolStripSeparator6";
      resources.ApplyResources (toolStripSeparator6, "toolStripSeparator6");
      //
      // tsNewAlbum
      //
      tsNewAlbum.Image = Resources.AddFolder;
      tsNewAlbum.Name = "tsNewAlbum";
      resources.ApplyResources (tsNewAlbum, "tsNewAlbum");
      tsNewAlbum.Click += new System.EventHandler (tsNewAlbum_Click);
      //
      // tsAlbumDetail
      //
      tsAlbumDetail.Name = "tsAlbumDetail";
      resources.ApplyResources (tsAlbumDetail, "tsAlbumDetail");
      tsAlbumDetail.Click += new System.EventHandler (tsAlbumDetail_Click);
      //
      // tsDeleteAlbum
      //
      resources.ApplyResources (tsDeleteAlbum, "tsDeleteAlbum");
      tsDeleteAlbum.Name = "tsDeleteAlbum";
      tsDeleteAlbum.Click += new System.EventHandler (tsDeleteAlbum_Click);
      //
      // tsDownloadAlbum
      //
      tsDownloadAlbum.Name = "tsDownloadAlbum";
      resources.ApplyResources (tsDownloadAlbum, "tsDownloadAlbum");
      tsDownloadAlbum.Click += new System.EventHandler (tsDownloadAlbum_Click);
      //
      // imageListTree
      //
      imageListTree.ImageStream = (ImageListStreamer)resources.GetObject ("imageListTree.ImageStream");
      imageListTree.TransparentColor = Color.Transparent;
      imageListTree.Images.SetKeyName (0, "Category.png");
      imageListTree.Images.SetKeyName (1, "Album24.png");
      imageListTree.Images.SetKeyName (2, "ActiveItem24.png");
      //
      // listViewAlbumMembers
      //
      listViewAlbumMembers.AllowDrop = true;
      listViewAlbumMembers.BackColor = Settings.Default.ListViewBackColor;
      listViewAlbumMembers.ContextMenuStrip = ctxListView;
      listViewAlbumMembers.DataBindings.Add (new Binding ("Font", Settings.Default, "AlbumMembersListFont", true, DataSourceUpdateMode.OnPropertyChanged));
      listViewAlbumMembers.DataBindings.Add (new Binding ("BackColor", Settings.Default, "ListViewBackColor", true, DataSourceUpdateMode.OnPropertyChanged));
      resources.ApplyResources (listViewAlbumMembers, "listViewAlbumMembers");
      listViewAlbumMembers.FullRowSelect = true;
      listViewAlbumMembers.HideSelection = false;
      listViewAlbumMembers.LargeImageList = imageListAlbumMembers;
      listViewAlbumMembers.Name = "listViewAlbumMembers";
      listViewAlbumMembers.ShowItemToolTips = true;
      listViewAlbumMembers.SmallImageList = imageListSorter;
      listViewAlbumMembers.UseCompatibleStateImageBehavior = false;
      listViewAlbumMembers.ColumnClick += new ColumnClickEventHandler (listViewAlbumMembers_ColumnClick);
      listViewAlbumMembers.ItemDrag += new ItemDragEventHandler (listViewAlbumMembers_ItemDrag);
      listViewAlbumMembers.DragDrop += new DragEventHandler (listViewAlbumMembers_DragDrop);
      listViewAlbumMembers.DragOver += new DragEventHandler (listViewAlbumMembers_DragOver);
      listViewAlbumMembers.DragLeave += new System.EventHandler (listViewAlbumMembers_DragLeave);
      listViewAlbumMembers.DoubleClick += new System.EventHandler (listViewAlbumMembers_DoubleClick);
      listViewAlbumMembers.KeyDown += new KeyEventHandler (listViewAlbumMembers_KeyDown);
      //
      // ctxListView
      //
      ctxListView.Items.AddRange (new ToolStripItem [] {
        tsEditAlbumMember,
        toolStripSeparator4,
        tsAddAlbumMember,
        tsAddFiles,
        tsAddNewVersion,
        tsDeleteAlbumMember,
        toolStripSeparator3,
        tsMultiEdit,
        tsModifyImages,
        toolStripSeparator2,
        tsListViewCopySelected,
        tsListViewPaste,
        toolStripSeparator7,
        tsDownloadFiles});
      ctxListView.Name = "ctxListView";
      resources.ApplyResources (ctxListView, "ctxListView");
      ctxListView.Closing += new ToolStripDropDownClosingEventHandler (ctxListView_Closing);
      ctxListView.Opening += new CancelEventHandler (ctxListView_Opening);
      //
      // tsEditAlbumMember
      //
      resources.ApplyResources (tsEditAlbumMember, "tsEditAlbumMember");
      tsEditAlbumMember.Name = "tsEditAlbumMember";
      tsEditAlbumMember.Click += new System.EventHandler (tsEditAlbumMember_Click);
      //
      // toolStripSeparator4
      //
      toolStripSeparator4.Name = "toolStripSeparator4";
      resources.ApplyResources (toolStripSeparator4, "toolStripSeparator4");
      //
      // tsAddAlbumMember
      //
      tsAddAlbumMember.Image = Resources.Add;
      tsAddAlbumMember.Name = "tsAddAlbumMember";
      resources.ApplyResources (tsAddAlbumMember, "tsAddAlbumMember");
      tsAddAlbumMember.Click += new System.EventHandler (tsAddAlbumMember_Click);
      //
      // tsAddFiles
      //
      tsAddFiles.Name = "tsAddFiles";
      resources.ApplyResources (tsAddFiles, "tsAddFiles");
      tsAddFiles.Click += new System.EventHandler (tsAddFiles_Click);
      //
      // tsAddNewVersion
      //
      tsAddNewVersion.Name = "tsAddNewVersion";
      resources.ApplyResources (tsAddNewVersion, "tsAddNewVersion");
      tsAddNewVersion.Click += new System.EventHandler (tsAddNewVersion_Click);
      //
      // tsDeleteAlbumMember
      //
      resources.ApplyResources (tsDeleteAlbumMember, "tsDeleteAlbumMember");
      tsDeleteAlbumMember.Name = "tsDeleteAlbumMember";
      tsDeleteAlbumMember.Click += new System.EventHandler (tsDeleteAlbumMember_Click);
      //
      // toolStripSeparator3
      //
      toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources (toolStripSeparator3, "toolStripSeparator3");
      //
      // tsMultiEdit
      //
      tsMultiEdit.Image = Resources.MultiEdit;
      tsMultiEdit.Name = "tsMultiEdit";
      resources.ApplyResources (tsMultiEdit, "tsMultiEdit");
      tsMultiEdit.Click += new System.EventHandler (tsMultiEdit_Click);
      //
      // tsModifyImages
      //
      tsModifyImages.Name = "tsModifyImages";
      resources.ApplyResources (tsModifyImages, "tsModifyImages");
      tsModifyImages.Click += new System.EventHandler (modifyImagesToolStripMenuItem_Click);
      //
      // toolStripSeparator2
      //
      toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources (toolStripSeparator2, "toolStripSeparator2");
      //
      // tsListViewCopySelected
      //
      tsListViewCopySelected.Image = Resources.copy;
      tsListViewCopySelected.Name = "tsListViewCopySelected";
      resources.ApplyResources (tsListViewCopySelected, "tsListViewCopySelected");
      tsListViewCopySelected.Click += new System.EventHandler (tsListViewCopySelected_Click);
      //
      // tsListViewPaste
      //
      tsListViewPaste.Image = Resources.paste;
      tsListViewPaste.Name = "tsListViewPaste";
      resources.ApplyResources (tsListViewPaste, "tsListViewPaste");
      tsListViewPaste.Click += new System.EventHandler (tsListViewPaste_Click);
      //
      // toolStripSeparator7
      //
      toolStripSeparator7.Name = "toolStripSeparator7";
      resources.ApplyResources (toolStripSeparator7, "toolStripSeparator7");
      //
      // tsDownloadFiles
      //
      tsDownloadFiles.Image = Resources.Download;
      tsDownloadFiles.Name = "tsDownloadFiles";
      resources.ApplyResources (tsDownloadFiles, "tsDownloadFiles");
      tsDownloadFiles.Click += new System.EventHandler (tsDownloadFiles_Click);
      //
      // imageListAlbumMembers
      //
      imageListAlbumMembers.ImageStream = (ImageListStreamer)resources.GetObject ("imageListAlbumMembers.ImageStream");
      imageListAlbumMembers.TransparentColor = Color.Transparent;
      imageListAlbumMembers.Images.SetKeyName (0, "wi0064-64.png");
      //
      // imageListSorter
      //
      imageListSorter.ImageStream = (ImageListStreamer)resources.GetObject ("imageListSorter.ImageStream");
      imageListSorter.TransparentColor = Color.Transparent;
      imageListSorter.Images.SetKeyName (0, "up.png");
      imageListSorter.Images.SetKeyName (1, "down.png");
      imageListSorter.Images.SetKeyName (2, "clear.png");
      //
      // tsPlugins
      //
      tsPlugins.GripStyle = ToolStripGripStyle.Hidden;
      tsPlugins.Items.AddRange (new ToolStripItem [] {
        tsListTitle,
        tsDetails,
        toolStripSeparator1,
        tsDropDownImageListSize});
      resources.ApplyResources (tsPlugins, "tsPlugins");
      tsPlugins.Name = "tsPlugins";
      tsPlugins.RenderMode = ToolStripRenderMode.System;
      //
      // tsListTitle
      //
      resources.ApplyResources (tsListTitle, "tsListTitle");
      tsListTitle.IsLink = true;
      tsListTitle.Name = "tsListTitle";
      //
      // tsDetails
      //
      tsDetails.Alignment = ToolStripItemAlignment.Right;
      tsDetails.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsDetails.Image = Resources.Details3;
      resources.ApplyResources (tsDetails, "tsDetails");
      tsDetails.Name = "tsDetails";
      tsDetails.Click += new System.EventHandler (tsDetails_Click);
      //
      // toolStripSeparator1
      //
      toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources (toolStripSeparator1, "toolStripSeparator1");
      //
      // tsDropDownImageListSize
      //
      tsDropDownImageListSize.Alignment = ToolStripItemAlignment.Right;
      tsDropDownImageListSize.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsDropDownImageListSize.DropDownItems.AddRange (new ToolStripItem [] {
        tsSize64,
        tsSize96,
        tsSize128,
        tsSize192,
        tsSize256});
      tsDropDownImageListSize.Image = Resources.LargeIcon2;
      resources.ApplyResources (tsDropDownImageListSize, "tsDropDownImageListSize");
      tsDropDownImageListSize.Name = "tsDropDownImageListSize";
      tsDropDownImageListSize.DropDownItemClicked += new ToolStripItemClickedEventHandler (tsDropDownImageListSize_DropDownItemClicked);
      //
      // tsSize64
      //
      tsSize64.CheckOnClick = true;
      tsSize64.Name = "tsSize64";
      resources.ApplyResources (tsSize64, "tsSize64");
      tsSize64.Tag = "64";
      //
      // tsSize96
      //
      tsSize96.CheckOnClick = true;
      tsSize96.Name = "tsSize96";
      resources.ApplyResources (tsSize96, "tsSize96");
      //
      // tsSize128
      //
      tsSize128.CheckOnClick = true;
      tsSize128.Name = "tsSize128";
      resources.ApplyResources (tsSize128, "tsSize128");
      tsSize128.Tag = "128";
      //
      // tsSize192
      //
      tsSize192.CheckOnClick = true;
      tsSize192.Name = "tsSize192";
      resources.ApplyResources (tsSize192, "tsSize192");
      tsSize192.Tag = "192";
      //
      // tsSize256
      //
      tsSize256.CheckOnClick = true;
      tsSize256.Name = "tsSize256";
      resources.ApplyResources (tsSize256, "tsSize256");
      tsSize256.Tag = "256";
      //
      // splitContainerMain
      //
      resources.ApplyResources (splitContainerMain, "splitContainerMain");
      splitContainerMain.Name = "splitContainerMain";
      splitContainerMain.Panel1.Controls.Add (splitContainerSecond);
      splitContainerMain.Panel2.Controls.Add (serverActivityPanel);
      //
      // serverActivityPanel
      //
      serverActivityPanel.DataBindings.Add (new Binding ("InnerListViewFont", Settings.Default, "AlbumMembersListFont", true, DataSourceUpdateMode.OnPropertyChanged));
      resources.ApplyResources (serverActivityPanel, "serverActivityPanel");
      serverActivityPanel.InnerListViewFont = new Font ("Microsoft Sans Serif", 8.765218F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      serverActivityPanel.Name = "serverActivityPanel";
      serverActivityPanel.Title = "Last acitvity";
      serverActivityPanel.ClosePressed += new System.EventHandler (serverActivityPanel_ClosePressed);
      //
      // openFileDialog
      //
      openFileDialog.FileName = "openFileDialog1";
      openFileDialog.Multiselect = true;
      //
      // openOneFileDialog
      //
      openOneFileDialog.Multiselect = true;
      //
      // saveFileDialog
      //
      saveFileDialog.DefaultExt = "csv";
      //
      // menuStrip
      //
      menuStrip.Items.AddRange (new ToolStripItem [] {
        tsMenuConnect,
        tsRefresh,
        tsMenuSearch,
        tsMenuCustomProperties,
        tsMenuChangePassword,
        tsView,
        tsSettings,
        tsHelp,
        tsLoggedUser});
      resources.ApplyResources (menuStrip, "menuStrip");
      menuStrip.Name = "menuStrip";
      menuStrip.ShowItemToolTips = true;
      menuStrip.TabStop = true;
      //
      // tsMenuConnect
      //
      tsMenuConnect.AutoToolTip = true;
      tsMenuConnect.Image = Resources.Server32;
      resources.ApplyResources (tsMenuConnect, "tsMenuConnect");
      tsMenuConnect.Name = "tsMenuConnect";
      tsMenuConnect.Click += new System.EventHandler (tsConnect_Click);
      //
      // tsRefresh
      //
      tsRefresh.AutoToolTip = true;
      resources.ApplyResources (tsRefresh, "tsRefresh");
      tsRefresh.Name = "tsRefresh";
      tsRefresh.Click += new System.EventHandler (tsRefresh_Click);
      //
      // tsMenuSearch
      //
      tsMenuSearch.AutoToolTip = true;
      tsMenuSearch.Image = Resources.Search32;
      resources.ApplyResources (tsMenuSearch, "tsMenuSearch");
      tsMenuSearch.Name = "tsMenuSearch";
      tsMenuSearch.Click += new System.EventHandler (tsBtnSearch_Click);
      //
      // tsMenuCustomProperties
      //
      tsMenuCustomProperties.AutoToolTip = true;
      tsMenuCustomProperties.Image = Resources.CustomPage32;
      resources.ApplyResources (tsMenuCustomProperties, "tsMenuCustomProperties");
      tsMenuCustomProperties.Name = "tsMenuCustomProperties";
      tsMenuCustomProperties.Click += new System.EventHandler (manageCustomPropertiesToolStripMenuItem_Click);
      //
      // tsMenuChangePassword
      //
      tsMenuChangePassword.AutoToolTip = true;
      tsMenuChangePassword.Image = Resources.Key32;
      resources.ApplyResources (tsMenuChangePassword, "tsMenuChangePassword");
      tsMenuChangePassword.Name = "tsMenuChangePassword";
      tsMenuChangePassword.Click += new System.EventHandler (tsChangePassword_Click);
      //
      // tsView
      //
      tsView.DropDownItems.AddRange (new ToolStripItem [] {
        tsServerActivityPanel,
        tsShowStatus});
      tsView.Image = Resources.View32;
      resources.ApplyResources (tsView, "tsView");
      tsView.Name = "tsView";
      //
      // tsServerActivityPanel
      //
      tsServerActivityPanel.Checked = true;
      tsServerActivityPanel.CheckOnClick = true;
      tsServerActivityPanel.CheckState = CheckState.Checked;
      tsServerActivityPanel.Name = "tsServerActivityPanel";
      resources.ApplyResources (tsServerActivityPanel, "tsServerActivityPanel");
      tsServerActivityPanel.CheckedChanged += new System.EventHandler (tsServerActivityPanel_CheckedChanged);
      //
      // tsShowStatus
      //
      tsShowStatus.Checked = true;
      tsShowStatus.CheckOnClick = true;
      tsShowStatus.CheckState = CheckState.Checked;
      tsShowStatus.Name = "tsShowStatus";
      resources.ApplyResources (tsShowStatus, "tsShowStatus");
      tsShowStatus.Click += new System.EventHandler (tsShowStatus_Click);
      //
      // tsSettings
      //
      tsSettings.DropDownItems.AddRange (new ToolStripItem [] {
        optionsToolStripMenuItem,
        slideShowSettingsToolStripMenuItem});
      tsSettings.Image = Resources.Settings;
      resources.ApplyResources (tsSettings, "tsSettings");
      tsSettings.Name = "tsSettings";
      //
      // optionsToolStripMenuItem
      //
      optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
      resources.ApplyResources (optionsToolStripMenuItem, "optionsToolStripMenuItem");
      optionsToolStripMenuItem.Click += new System.EventHandler (optionsToolStripMenuItem_Click);
      //
      // slideShowSettingsToolStripMenuItem
      //
      slideShowSettingsToolStripMenuItem.Name = "slideShowSettingsToolStripMenuItem";
      resources.ApplyResources (slideShowSettingsToolStripMenuItem, "slideShowSettingsToolStripMenuItem");
      slideShowSettingsToolStripMenuItem.Click += new System.EventHandler (slideShowSettingsToolStripMenuItem_Click);
      //
      // tsHelp
      //
      tsHelp.Alignment = ToolStripItemAlignment.Right;
      tsHelp.DropDownItems.AddRange (new ToolStripItem [] {
        tsShowHelp,
        toolStripSeparator5,
        tsReportBug,
        tsAbout});
      tsHelp.Image = Resources.Help32;
      resources.ApplyResources (tsHelp, "tsHelp");
      tsHelp.Name = "tsHelp";
      //
      // tsShowHelp
      //
      tsShowHelp.Name = "tsShowHelp";
      resources.ApplyResources (tsShowHelp, "tsShowHelp");
      tsShowHelp.Click += new System.EventHandler (tsShowHelp_Click);
      //
      // toolStripSeparator5
      //
      toolStripSeparator5.Name = "toolStripSeparator5";
      resources.ApplyResources (toolStripSeparator5, "toolStripSeparator5");
      //
      // tsReportBug
      //
      tsReportBug.Name = "tsReportBug";
      resources.ApplyResources (tsReportBug, "tsReportBug");
      tsReportBug.Click += new System.EventHandler (tsReportBug_Click);
      //
      // tsAbout
      //
      tsAbout.Name = "tsAbout";
      resources.ApplyResources (tsAbout, "tsAbout");
      tsAbout.Click += new System.EventHandler (tsAbout_Click);
      //
      // tsLoggedUser
      //
      tsLoggedUser.Alignment = ToolStripItemAlignment.Right;
      resources.ApplyResources (tsLoggedUser, "tsLoggedUser");
      tsLoggedUser.Name = "tsLoggedUser";
      //
      // statusStrip
      //
      statusStrip.DataBindings.Add (new Binding ("Font", Settings.Default, "MainWindowFont", true, DataSourceUpdateMode.OnPropertyChanged));
      statusStrip.Items.AddRange (new ToolStripItem [] {
        tsOnlineStatus,
        tsStatus2,
        tsItemCount,
        tsDonate});
      resources.ApplyResources (statusStrip, "statusStrip");
      statusStrip.Name = "statusStrip";
      statusStrip.ShowItemToolTips = true;
      //
      // tsOnlineStatus
      //
      tsOnlineStatus.Name = "tsOnlineStatus";
      resources.ApplyResources (tsOnlineStatus, "tsOnlineStatus");
      tsOnlineStatus.Value = false;
      //
      // tsStatus2
      //
      tsStatus2.Name = "tsStatus2";
      resources.ApplyResources (tsStatus2, "tsStatus2");
      //
      // tsItemCount
      //
      tsItemCount.Name = "tsItemCount";
      resources.ApplyResources (tsItemCount, "tsItemCount");
      tsItemCount.Spring = true;
      //
      // tsDonate
      //
      tsDonate.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsDonate.Image = Resources.Donate22;
      resources.ApplyResources (tsDonate, "tsDonate");
      tsDonate.Name = "tsDonate";
      tsDonate.ShowDropDownArrow = false;
      tsDonate.Click += new System.EventHandler (tsDonate_Click);
      //
      // MainClientForm
      //
      resources.ApplyResources (this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add (splitContainerMain);
      Controls.Add (statusStrip);
      Controls.Add (menuStrip);
      KeyPreview = true;
      MainMenuStrip = menuStrip;
      Name = "MainClientForm";
      Load += new System.EventHandler (MainClientForm_Load);
      KeyDown += new KeyEventHandler (MainClientForm_KeyDown);
      splitContainerSecond.Panel1.ResumeLayout (false);
      splitContainerSecond.Panel2.ResumeLayout (false);
      splitContainerSecond.Panel2.PerformLayout ();
      splitContainerSecond.ResumeLayout (false);
      ctxTree.ResumeLayout (false);
      ctxListView.ResumeLayout (false);
      tsPlugins.ResumeLayout (false);
      tsPlugins.PerformLayout ();
      splitContainerMain.Panel1.ResumeLayout (false);
      splitContainerMain.Panel2.ResumeLayout (false);
      splitContainerMain.ResumeLayout (false);
      menuStrip.ResumeLayout (false);
      menuStrip.PerformLayout ();
      statusStrip.ResumeLayout (false);
      statusStrip.PerformLayout ();
      ResumeLayout (false);
      PerformLayout ();
    }

    #endregion

    private OpenFileDialog openFileDialog;
    private StatusStrip statusStrip;
    private MenuStrip menuStrip;
    private ToolStripMenuItem tsSettings;
    private ToolStripMenuItem optionsToolStripMenuItem;
    private ToolStripMenuItem tsHelp;
    private ToolStripMenuItem tsShowHelp;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem tsAbout;
    private SplitContainer splitContainerSecond;
    public ListView listViewAlbumMembers;
    private AdvancedTreeView treeViewAlbums;
    private ContextMenuStrip ctxTree;
    private ToolStripMenuItem tsDeleteAlbum;
    private ImageList imageListTree;
    private ImageList imageListAlbumMembers;
    private ContextMenuStrip ctxListView;
    private ToolStripMenuItem tsDeleteAlbumMember;
    private ToolStripMenuItem tsNewAlbum;
    private ToolStripMenuItem tsAddAlbumMember;
    private ToolStripMenuItem tsNewCategory;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem tsDeleteCategory;
    private ToolStripMenuItem tsAddFiles;
    private ToolStripMenuItem tsDownloadFiles;
    private FolderBrowserDialog folderBrowserDialog;
    private ToolStripMenuItem tsDownloadAlbum;
    private ToolStripMenuItem tsEditAlbumMember;
    private ToolStripMenuItem tsAddNewVersion;
    private OpenFileDialog openOneFileDialog;
    private ToolStripMenuItem slideShowSettingsToolStripMenuItem;
    private ToolStripMenuItem tsModifyImages;
    private ToolStripMenuItem tsEditCategory;
    private ToolStripMenuItem tsAlbumDetail;
    private ToolStripMenuItem tsListViewCopySelected;
    private ToolStripMenuItem tsListViewPaste;
    private SplitContainer splitContainerMain;
    private ToolStripMenuItem tsView;
    private ToolStripMenuItem tsServerActivityPanel;
    private ToolStripMenuItem tsShowStatus;
    private ServerActivityPanel serverActivityPanel;
    private ToolStripMenuItem tsMultiEdit;
    private ToolStripMenuItem tsLoggedUser;
    private ToolStripStatusLabel tsStatus2;
    public ToolStrip tsPlugins;
    private ToolStripLabel tsListTitle;
    private ToolStripButton tsDetails;
    private ToolStripStatusLabel tsItemCount;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator1;
    private SaveFileDialog saveFileDialog;
    private ImageList imageListSorter;
    private ToolStripMenuItem tsMenuConnect;
    private ToolStripMenuItem tsMenuSearch;
    private ToolStripMenuItem tsMenuCustomProperties;
    private ToolStripMenuItem tsMenuChangePassword;
    private ToolStripMenuItem tsRefresh;
    private ToolStripDropDownButton tsDropDownImageListSize;
    private ToolStripRadioMenuItem tsSize64;
    private ToolStripRadioMenuItem tsSize128;
    private ToolStripRadioMenuItem tsSize192;
    private ToolStripRadioMenuItem tsSize256;
    private ToolStripRadioMenuItem tsSize96;
    private BoolToolStripStatusLabel tsOnlineStatus;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem tsReportBug;
    private ToolStripDropDownButton tsDonate;
  }
}
