/*
 * Shows one album member at a time from a list view it shares with its owner form, loading either
 * the original picture or a thumbnail into a scalable picture box. The shown item's index lives in
 * currentIndex. The arrow buttons, keys, slideshow timer and full-screen mode change that index
 * and then call LoadPicture, the one path that swaps images. While an original is being retrieved,
 * the isDownloading flag blocks other input. Window size, location, state and the
 * original/thumbnail choice are read from settings in the constructor and written back when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Raltanex.Utils;
using Raltanex.Common;
using Raltanex.Common.CBO;

namespace Raltanex.MyRepositoryClient.Forms
{
    public class BrowserForm : BaseClientForm
    {
        private IContainer components;
        private Common.Controls.ScallablePictureBox pictureBox;
        private Panel panelButtons;
        protected Button btnLeft;
        protected Button btnRight;
        protected Button btnPlay;
        private System.Windows.Forms.Timer timerForSlideShow;
        private ToolTip toolTip;
        private ToolStrip toolStrip;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton tsCopy;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsDelete;
        private ToolStripButton tsOriginalFile;
        private Panel panelPictureBox;
        private ToolStripButton tsModifyImage;
        private ToolStripButton tsReloadImage;
        /// <summary>
        /// The owner's list view, not a copy: deleting an item or changing the selection here is
        /// seen by the owner.
        /// </summary>
        private ListView _listOfAlbumMembers;

        /// <summary>
        /// Index into _listOfAlbumMembers.Items of the member on screen; it stays 0 when nothing
        /// was selected on entry.
        /// </summary>
        private int currentIndex;
        private FullScreenWindow fullScreenWindow;
        private int slideShowType;
        /// <summary>
        /// Created once and reused for every full-screen start; it is disposed in FormClosing.
        /// </summary>
        private SetSlideShowForm setSlideShowForm = new SetSlideShowForm();
        private Random random = new Random();
        private bool isDownloading;
        
        public BrowserForm(ListView listOfAlbumMembers)
        {
            InitializeComponent();

            fullScreenWindow = new FullScreenWindow(this);
            // Starts at the first selected item, so a selection of items 3 and 7 opens at 3.
            _listOfAlbumMembers = listOfAlbumMembers;
            if (listOfAlbumMembers.SelectedItems.Count != 0)
            {
                currentIndex = listOfAlbumMembers.SelectedItems[0].Index;
            }

            Size = Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormSize;
            Location = Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormLocation;
            AutoScroll = false;
            WindowState = (FormWindowState) Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormState;
            tsOriginalFile.Checked = Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormShowOriginal;
            if (tsOriginalFile.Checked)
            {
                tsOriginalFile.Image = Raltanex.MyRepositoryClient.Properties.Resources.FullImage;
            }
            else
            {
                tsOriginalFile.Image = Raltanex.MyRepositoryClient.Properties.Resources.ThumPricture;
            }
            MouseWheel += new MouseEventHandler(BrowserForm_MouseWheel);
            // Subscribed only after Checked has been restored from settings, so restoring it does
            // not trigger a load before the form is shown.
            tsOriginalFile.CheckedChanged += new EventHandler(tsOriginalFile_CheckedChanged);
        }

        private void BrowserForm_Load(object sender, EventArgs e)
        {
            // The picture box is bound to this form and its panel here, before the first image is
            // loaded in Shown.
            pictureBox.InitScalablePictureBox(this, panelPictureBox);
        }

        private void BrowserForm_Shown(object sender, EventArgs e)
        {
            LoadPicture(false);
        }

        /// <summary>
        /// Cancels a running retrieval and frees the shown image and the slideshow dialog before
        /// saving the window settings.
        /// </summary>
        private void BrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isDownloading)
            {
                pictureBox.Cancel = true;
            }

            if (pictureBox.Image != null)
            {
                pictureBox.Image.Dispose();
            }
            setSlideShowForm.Dispose();

            try
            {
                // A minimized window is restored first, so the saved state is never Minimized.
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                // Size and location are stored only for a normal window, so a maximized window
                // keeps the last normal bounds.
                if (WindowState == FormWindowState.Normal)
                {
                    Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormSize = Size;
                    Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormLocation = Location;
                }
                Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormState = (int) WindowState;
                Raltanex.MyRepositoryClient.Properties.Settings.Default.BrowserFormShowOriginal = tsOriginalFile.Checked;
                Raltanex.MyRepositoryClient.Properties.Settings.Default.Save();
            }
            catch
            {
            }
        }

        private void BrowserForm_MouseWheel(object sender, MouseEventArgs e)
        {
            if (isDownloading)
            {
                return;
            }

            // 1.2 and 0.83333 are near reciprocals: one notch in and one out give 1.2 × 0.83333 ≈
            // 0.99999, close to the starting scale.
            if (e.Delta > 0)
            {
                pictureBox.ShowPictureScale(1.2f);
            }
            else
            {
                pictureBox.ShowPictureScale(0.83333f);
            }
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            // Stops at the first item instead of wrapping. Focus returns to the picture box even
            // when no move happened.
            if (currentIndex > 0 && !isDownloading)
            {
                currentIndex--;
                LoadPicture(false);
            }
            pictureBox.Focus();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            // Stops at the last item; with 5 items, index 4 cannot advance.
            if (currentIndex < (_listOfAlbumMembers.Items.Count - 1) && !isDownloading)
            {
                currentIndex++;
                LoadPicture(false);
            }
            pictureBox.Focus();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            StartFullScreen();
        }

        private void BrowserForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so these keys reach the form before any
            // child control.
            if (isDownloading && e.KeyCode != Keys.Escape)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Left: btnLeft_Click(this, null); break;
                case Keys.Right: btnRight_Click(this, null); break;
                case Keys.Home: currentIndex = 0; LoadPicture(false); break;
                case Keys.End: currentIndex = (_listOfAlbumMembers.Items.Count - 1); LoadPicture(false); break;
                // Escape tries three things in order: cancel a running download and close, leave
                // full screen, or close the form.
                case Keys.Escape:  {
                    if (isDownloading)
                    {
                        pictureBox.Cancel = true;
                        isDownloading = false;
                        Close();
                    }
                    else
                    {
                       if (fullScreenWindow.IsFullScreen)
                       {
                           StopFullScreen();
                       }
                       else
                       {
                           Close();
                       }
                    }
                } break;
                case Keys.F11: StartFullScreen(); break;
                case Keys.C: if (e.Control) { copyToolStripButton_Click(this, null); } break;
                case Keys.F5: tsReloadImage_Click(this, null); break;
                // Delete follows the toolbar button's state, which SetControls ties to the
                // connection.
                case Keys.Delete: if (tsDelete.Enabled) { tsDelete_Click(this, null); } break;
            }
        }

        private void tsDelete_Click(object sender, EventArgs e)
        {
            // Only after confirmation is the member removed from the client logic, the list, the
            // owner's member collection, and the thumbnail and voice-comment caches. The form then
            // closes instead of showing a neighbour.
            if (Utils.MessageBoxUtils.WarningOkCancel(Raltanex.MyRepositoryClient.Properties.Resources.T035) == DialogResult.OK)
            {
                AlbumMember albumMember = _listOfAlbumMembers.Items[currentIndex].Tag as AlbumMember;
                CurrentClientLogic.RemoveAlbumMember(albumMember);
                _listOfAlbumMembers.Items[currentIndex].Remove();
                if (ParentClientForm.currentAlbumMembers != null)
                {
                    ParentClientForm.currentAlbumMembers.Remove(albumMember.Id);
                }
                CurrentFileCache.RemoveThumbs(albumMember, null);
                CurrentFileCache.RemoveVoiceComment(albumMember);
                ParentClientForm.UpdateLocalCache();
                Close();
            }
        }

        private void tsOriginalFile_CheckedChanged(object sender, EventArgs e)
        {
            if (isDownloading)
            {
                return;
            }

            SetControls();
            if (tsOriginalFile.Checked)
            {
                tsOriginalFile.Image = Raltanex.MyRepositoryClient.Properties.Resources.FullImage;
            }
            else
            {
                tsOriginalFile.Image = Raltanex.MyRepositoryClient.Properties.Resources.ThumPricture;
            }
            LoadPicture(false);
        }

        private void tsReloadImage_Click(object sender, EventArgs e)
        {
            LoadPicture(true);
        }

        /// <summary>
        /// With the second argument true, the clipboard keeps the image after the application
        /// exits.
        /// </summary>
        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(pictureBox.Image, true);
        }

        private void timerForSlideShow_Tick(object sender, EventArgs e)
        {
            if (isDownloading)
            {
                return;
            }
            switch (slideShowType)
            {
                // Type 0 goes in order and wraps. With 5 items, index 4 goes back to 0 and any
                // other index advances through btnRight_Click.
                case 0:
                    if (currentIndex == (_listOfAlbumMembers.Items.Count - 1))
                    {
                        currentIndex = 0;
                        LoadPicture(false);
                    }
                    else
                    {
                        btnRight_Click(this, null);
                    }
                    break;
                case 1:
                    // Type 1 picks any index from 0 to Count - 1 and may repeat the current one.
                    // Other type values change nothing.
                    currentIndex = random.Next(_listOfAlbumMembers.Items.Count);
                    LoadPicture(false);
                    break;
            }
        }

        /// <summary>
        /// Owner must be a MainClientForm for this cast to succeed.
        /// </summary>
        public MainClientForm ParentClientForm
        {
            get
            {
                return (MainClientForm) Owner;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout and event wiring. The slideshow timer gets its interval only
        /// in StartFullScreen.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowserForm));
            timerForSlideShow = new System.Windows.Forms.Timer(components);
            toolTip = new ToolTip(components);
            btnPlay = new Button();
            btnRight = new Button();
            btnLeft = new Button();
            pictureBox = new Common.Controls.ScallablePictureBox(components);
            panelButtons = new Panel();
            toolStrip = new ToolStrip();
            toolStripSeparator = new ToolStripSeparator();
            tsCopy = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsModifyImage = new ToolStripButton();
            tsDelete = new ToolStripButton();
            tsOriginalFile = new ToolStripButton();
            tsReloadImage = new ToolStripButton();
            panelPictureBox = new Panel();
            ((ISupportInitialize)pictureBox).BeginInit();
            panelButtons.SuspendLayout();
            toolStrip.SuspendLayout();
            panelPictureBox.SuspendLayout();
            SuspendLayout();
            // 
            // timerForSlideShow
            // 
            timerForSlideShow.Tick += new EventHandler(timerForSlideShow_Tick);
            // 
            // btnPlay
            // 
            resources.ApplyResources(btnPlay, "btnPlay");
            btnPlay.CausesValidation = false;
            btnPlay.FlatAppearance.BorderSize = 0;
            btnPlay.Image = Raltanex.MyRepositoryClient.Properties.Resources.play;
            btnPlay.Name = "btnPlay";
            btnPlay.TabStop = false;
            toolTip.SetToolTip(btnPlay, resources.GetString("btnPlay.ToolTip"));
            btnPlay.UseVisualStyleBackColor = true;
            btnPlay.Click += new EventHandler(btnPlay_Click);
            // 
            // btnRight
            // 
            resources.ApplyResources(btnRight, "btnRight");
            btnRight.CausesValidation = false;
            btnRight.FlatAppearance.BorderSize = 0;
            btnRight.Name = "btnRight";
            btnRight.TabStop = false;
            toolTip.SetToolTip(btnRight, resources.GetString("btnRight.ToolTip"));
            btnRight.UseVisualStyleBackColor = true;
            btnRight.Click += new EventHandler(btnRight_Click);
            // 
            // btnLeft
            // 
            resources.ApplyResources(btnLeft, "btnLeft");
            btnLeft.CausesValidation = false;
            btnLeft.FlatAppearance.BorderSize = 0;
            btnLeft.Image = Raltanex.MyRepositoryClient.Properties.Resources.Left;
            btnLeft.Name = "btnLeft";
            btnLeft.TabStop = false;
            toolTip.SetToolTip(btnLeft, resources.GetString("btnLeft.ToolTip"));
            btnLeft.UseVisualStyleBackColor = true;
            btnLeft.Click += new EventHandler(btnLeft_Click);
            // 
            // pictureBox
            // 
            resources.ApplyResources(pictureBox, "pictureBox");
            pictureBox.Cancel = false;
            pictureBox.Cursor = Cursors.Hand;
            pictureBox.Name = "pictureBox";
            pictureBox.ProgressInfo = null;
            pictureBox.TabStop = false;
            pictureBox.Title = null;
            // 
            // panelButtons
            // 
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Controls.Add(btnPlay);
            panelButtons.Controls.Add(btnRight);
            panelButtons.Controls.Add(btnLeft);
            panelButtons.Name = "panelButtons";
            // 
            // toolStrip
            // 
            toolStrip.Items.AddRange(new ToolStripItem[] {
                toolStripSeparator,
                tsCopy,
                toolStripSeparator1,
                tsModifyImage,
                tsDelete,
                tsOriginalFile,
                tsReloadImage});
            resources.ApplyResources(toolStrip, "toolStrip");
            toolStrip.Name = "toolStrip";
            // 
            // toolStripSeparator
            // 
            toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(toolStripSeparator, "toolStripSeparator");
            // 
            // tsCopy
            // 
            tsCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tsCopy, "tsCopy");
            tsCopy.Name = "tsCopy";
            tsCopy.Click += new EventHandler(copyToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsModifyImage
            // 
            tsModifyImage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsModifyImage.Image = Raltanex.MyRepositoryClient.Properties.Resources.Modify;
            resources.ApplyResources(tsModifyImage, "tsModifyImage");
            tsModifyImage.Name = "tsModifyImage";
            tsModifyImage.Click += new EventHandler(tsModifyImage_Click);
            // 
            // tsDelete
            // 
            tsDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsDelete.Image = Raltanex.MyRepositoryClient.Properties.Resources.Delete24;
            resources.ApplyResources(tsDelete, "tsDelete");
            tsDelete.Name = "tsDelete";
            tsDelete.Click += new EventHandler(tsDelete_Click);
            // 
            // tsOriginalFile
            // 
            tsOriginalFile.Alignment = ToolStripItemAlignment.Right;
            tsOriginalFile.CheckOnClick = true;
            resources.ApplyResources(tsOriginalFile, "tsOriginalFile");
            tsOriginalFile.Name = "tsOriginalFile";
            // 
            // tsReloadImage
            // 
            tsReloadImage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsReloadImage.Image = Raltanex.MyRepositoryClient.Properties.Resources.Refresh;
            resources.ApplyResources(tsReloadImage, "tsReloadImage");
            tsReloadImage.Name = "tsReloadImage";
            tsReloadImage.Click += new EventHandler(tsReloadImage_Click);
            // 
            // panelPictureBox
            // 
            panelPictureBox.Controls.Add(pictureBox);
            resources.ApplyResources(panelPictureBox, "panelPictureBox");
            panelPictureBox.Name = "panelPictureBox";
            // 
            // BrowserForm
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(panelPictureBox);
            Controls.Add(panelButtons);
            Controls.Add(toolStrip);
            DoubleBuffered = true;
            KeyPreview = true;
            Name = "BrowserForm";
            FormClosing += new FormClosingEventHandler(BrowserForm_FormClosing);
            Load += new EventHandler(BrowserForm_Load);
            Shown += new EventHandler(BrowserForm_Shown);
            KeyDown += new KeyEventHandler(BrowserForm_KeyDown);
            Resize += new EventHandler(BrowserForm_Resize);
            ((ISupportInitialize)pictureBox).EndInit();
            panelButtons.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            panelPictureBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Modify and delete are enabled only while the client logic reports a connection, and the
        /// toggle's text follows its checked state.
        /// </summary>
        private void SetControls()
        {
            tsModifyImage.Enabled = tsDelete.Enabled = CurrentClientLogic.Connected;
            if (tsOriginalFile.Checked)
            {
                tsOriginalFile.Text = Raltanex.MyRepositoryClient.Properties.Resources.T036;
            }
            else
            {
                tsOriginalFile.Text = Raltanex.MyRepositoryClient.Properties.Resources.T037;
            }
        }

        /// <summary>
        /// Turns the toolbar actions and the play button off or on together around a load.
        /// </summary>
        private void SetEnableControls(bool value)
        {
            tsCopy.Enabled = tsModifyImage.Enabled = tsDelete.Enabled = tsReloadImage.Enabled = btnPlay.Enabled = value;
        }

        /// <summary>
        /// The picture box is sized to its panel on every call, so a load after entering full
        /// screen fits the larger area.
        /// </summary>
        private void LoadPicture(bool dontUseLocalCache)
        {
            SetEnableControls(false);

            pictureBox.Size = panelPictureBox.Size;
            if (pictureBox.Image != null)
            {
                pictureBox.Image.Dispose();
                pictureBox.Image = null;
            }

            // Reads the member from the list item's Tag at currentIndex.
            AlbumMember albumMember = _listOfAlbumMembers.Items[currentIndex].Tag as AlbumMember;

            Text = albumMember.Name;
            // The original file is fetched only for picture media with the toggle on. All other
            // cases show a thumbnail.
            if (tsOriginalFile.Checked && Common.Media.GetMediaType(albumMember.Name) == MediaType.Picture)
            {
                // While this flag is set, wheel zoom, slideshow ticks, the original/thumbnail
                // toggle, the previous/next buttons and every key except Escape are ignored, so
                // nothing starts a second load into the same picture box.
                isDownloading = true;
                string file = null;
                try
                {
                    // The picture box is passed in, and the finally block always stops it and
                    // clears the flag, even when retrieval throws.
                    file = CurrentClientLogic.RetreiveAlbumMemberFile(albumMember, albumMember.CurrentVersionNumber, pictureBox, dontUseLocalCache);
                }
                finally
                {
                    pictureBox.StopAndClose();
                    isDownloading = false;
                }
                // Copying into a new Bitmap and disposing the file image releases the lock that
                // Image.FromFile holds on the file.
                using (Image image = Image.FromFile(System.IO.Path.GetFullPath(file)))
                {
                    pictureBox.Image = new Bitmap(image);              
                }
            }
            else
            {
                // The middle-size thumb is tried first, with the small "Thumb" as fallback. The
                // NoFile resource below covers the case where neither exists.
                pictureBox.Image = CurrentClientLogic.RetreiveThumb(albumMember, albumMember.CurrentVersionNumber, "MiddleThumb");
                if (pictureBox.Image == null)
                {
                    pictureBox.Image = CurrentClientLogic.RetreiveThumb(albumMember, albumMember.CurrentVersionNumber, "Thumb");
                }
            }

            if (pictureBox.Image == null)
            {
               pictureBox.Image = Raltanex.MyRepositoryClient.Properties.Resources.NoFile;
            }

            pictureBox.SetSize();

            SetEnableControls(true);
            // Runs after SetEnableControls(true), so modify and delete end up following the
            // connection rather than staying enabled.
            SetControls();
        }

        /// <summary>
        /// Repeated calls while already full screen do nothing. The options dialog is skipped when
        /// the settings disable it, and Cancel aborts the start.
        /// </summary>
        private void StartFullScreen()
        {
            if (fullScreenWindow.IsFullScreen)
            {
                return;
            }
            if (!Raltanex.MyRepositoryClient.Properties.Settings.Default.SetSlideShowFormDisabled)
            {
                if (setSlideShowForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
            }

            fullScreenWindow.SetFullScreen(Color.Black);
            toolStrip.Visible = panelButtons.Visible = false;
            pictureBox.Focus();

            // Timer.Interval is in milliseconds, so the TimeToNextSlide setting is taken as
            // milliseconds.
            timerForSlideShow.Interval = Raltanex.MyRepositoryClient.Properties.Settings.Default.TimeToNextSlide;
            timerForSlideShow.Enabled = true;
            slideShowType = Raltanex.MyRepositoryClient.Properties.Settings.Default.SlideShowType;

            // Reloads the current item so it fills the full-screen panel.
            LoadPicture(false);
        }

        /// <summary>
        /// Restores the toolbar and buttons and stops the timer without reloading the image.
        /// </summary>
        private void StopFullScreen()
        {
            fullScreenWindow.ExitFullScreen();
            toolStrip.Visible = panelButtons.Visible = true;
            timerForSlideShow.Enabled = false;
        }

        private void tsModifyImage_Click(object sender, EventArgs e)
        {
            // Leaves the shown item as the only selection in the shared list, and the form closes
            // with Retry as its result.
            _listOfAlbumMembers.SelectedItems.Clear();
            _listOfAlbumMembers.Items[currentIndex].Selected = true;
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void BrowserForm_Resize(object sender, EventArgs e)
        {
            // Only raises the picture box's Resizing flag; the picture box handles the rest.
            pictureBox.Resizing = true;
        }
    }
}
