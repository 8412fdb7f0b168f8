/*
 * Edits an album member in one of two modes, chosen by constructor. A new member shows only the
 * properties tab and is inserted on Save. An existing one also gets a version picker, file
 * details, voice-comment recording and playback, and is updated on Save. Every server call that
 * returns a member goes through SetMember, which keeps that reply in both member and
 * UpdatedAlbumMember and switches the Close button's result to OK. A caller therefore sees OK even
 * when the user recorded or removed a voice comment and then closed without saving. UpdateControls
 * recomputes which buttons work from the connection state, whether a recording is running and
 * whether the member has a voice comment.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DirectShowFeatures.DXClasses;
using DirectShowLib;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryNetwork;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Creates an album member without a file, or edits a member: name, comment, custom
    /// properties and current version, its file details and its voice comment. Closes with OK
    /// once the member has changed on the server.
    /// </summary>
    public partial class AlbumMemberDetail : BaseClientForm
    {
        /// <summary>
        /// True only when built from an album. It chooses insert or update in Save, and decides
        /// whether Load hands the member to the custom-properties control.
        /// </summary>
        private readonly bool isNew;
        private AlbumMember member;
        /// <summary>
        /// Not null exactly while a recording runs. UpdateControls, StopRecording and FormClosing
        /// all rely on this.
        /// </summary>
        private AudioCapture audioCapture;
        private string recordedFile;

        public AlbumMemberDetail(AlbumItem albumItem)
        {
            InitializeComponent();
            isNew = true;
            member = new AlbumMember { AlbumId = albumItem.Id };
            // The member does not exist on the server yet, so the file and voice tabs and the
            // version picker are removed. cmbVersion stays empty, and only the update branch of
            // Save reads it.
            tabControl.TabPages.Remove(tabFileDetails);
            tabControl.TabPages.Remove(tabVoiceComment);
            lblVersion.Visible = cmbVersion.Visible = false;
        }

        public AlbumMemberDetail(AlbumMember albumMember)
        {
            InitializeComponent();
            member = albumMember;
            txbName.Text = member.Name;
            txbComment.Text = member.Comment;
            // Lists every version from 1 up to LastVersionNumber as a boxed short, so with
            // LastVersionNumber 3 the items are 1, 2 and 3.
            for (short version = 1; version <= member.LastVersionNumber; version++)
            {
                cmbVersion.Items.Add(version);
            }
            cmbVersion.SelectedItem = member.CurrentVersionNumber;
        }

        /// <summary>
        /// The member as the server returned it after the last change.
        /// </summary>
        public AlbumMember UpdatedAlbumMember { get; private set; }

        private void AlbumMemberDetail_Load(object sender, EventArgs e)
        {
            // The definitions are reloaded first, so the control is built from the list
            // CurrentClientLogic now holds. For a new member it gets null instead of the member.
            CurrentClientLogic.ReloadCustomProperties();
            customPropertiesUserControl.LoadCustomProperties(CurrentClientLogic.CustomProperties, isNew ? null : member);
            // File details are fetched only for an existing member while connected; otherwise the
            // list stays empty.
            if (!isNew && CurrentClientLogic.Connected)
            {
                foreach (GenericDuoCBO<string, string> detail in CurrentClientLogic.RetreiveFileDetailInfo(member).Details)
                {
                    // Each pair becomes a row: the first string is the caption and the second is
                    // the value column.
                    listViewDetails.Items.Add(detail.FirstObject).SubItems.Add(detail.SecondObject);
                }
            }
            UpdateControls();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = txbName.Text.Trim();
            // The trimmed name must be non-empty and must contain no character that Path rejects
            // in a file name, so "mix/1" is refused and the name box gets focus.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBoxUtils.WarningOk(Properties.Resources.T101);
                txbName.Focus();
                return;
            }
            if (!customPropertiesUserControl.ValidateAll())
            {
                MessageBoxUtils.InfoOk(Properties.Resources.T040);
                return;
            }

            // The edits go onto the object the round trip returns rather than onto member. Member
            // changes only through SetMember, with the server's reply.
            AlbumMember changed = AlbumMembersCache.BinaryDeserializeAlbumMember(AlbumMembersCache.BinarySerializeAlbumMember(member));
            changed.Name = name;
            changed.Comment = txbComment.Text;
            customPropertiesUserControl.SetProperties(changed);
            if (isNew)
            {
                PluginContainer.InsertingStart();
                // The insert's reply is stored directly; SetMember is not needed because the form
                // closes with OK right after.
                UpdatedAlbumMember = CurrentClientLogic.InsertAlbumMember(MptCommandsEnum.InsertOnlyToRepository, changed, null, null, null);
            }
            else
            {
                // The update runs first, and the picked version is then compared with the member
                // the server returned. For example, if 2 is picked and the reply says 3, a second
                // call sets version 2.
                SetMember(CurrentClientLogic.UpdateAlbumMember(changed));
                short version = (short)cmbVersion.SelectedItem;
                if (version != member.CurrentVersionNumber)
                {
                    member.CurrentVersionNumber = version;
                    SetMember(CurrentClientLogic.UpdateCurrentVersionOfAlbumMember(member));
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            // The recording goes into the cache temp directory as vcmt_<id>.wma, so member 42
            // records to vcmt_42.wma. A later recording for the same member reuses that path.
            recordedFile = Path.Combine(CurrentClientLogic.CacheTempDir.FullName, "vcmt_" + member.Id + ".wma");
            AudioCapture capture = new AudioCapture(DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice)[0]);
            capture.Start(recordedFile);
            // The field is set only after Start returns, so the form counts as recording only once
            // capture has begun.
            audioCapture = capture;
            UpdateControls();
        }

        private void btnStopRecording_Click(object sender, EventArgs e)
        {
            // Capture is stopped and disposed before the upload reads the file. The finally block
            // closes the progress form even if the upload throws. The cached copy is dropped
            // afterwards, so playback fetches the new comment.
            StopRecording();
            ProgressForm.ShowProgress(this);
            try
            {
                SetMember(CurrentClientLogic.AppendVoiceComment(member, recordedFile, ProgressForm));
            }
            finally
            {
                ProgressForm.StopAndClose();
            }
            CurrentFileCache.RemoveVoiceComment(member);
            UpdateControls();
        }

        private void btnRemoveVoiceComment_Click(object sender, EventArgs e)
        {
            // The comment is removed on the server and then from the local file cache, so playback
            // cannot use a stale copy.
            SetMember(CurrentClientLogic.RemoveVoiceComment(member));
            CurrentFileCache.RemoveVoiceComment(member);
            UpdateControls();
        }

        /// <summary>
        /// Fetches the voice comment (from the cache when it is there) before playback starts.
        /// </summary>
        private void playbackUserControl_PlayClicked(object sender, EventArgs e)
        {
            // The comment is fetched only when playback is not already running; otherwise
            // FileToPlay is left as it is.
            if (!playbackUserControl.IsPlaying)
            {
                playbackUserControl.FileToPlay = CurrentClientLogic.RetreiveVoiceComment(member, null);
            }
        }

        private void AlbumMemberDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a recording stops it the same way the stop button does, without
            // uploading. Playback is stopped in every case.
            if (audioCapture != null)
            {
                StopRecording();
            }
            playbackUserControl.StopPlayback();
        }

        private void StopRecording()
        {
            // The capture is paused and then disposed. Clearing the field marks the form as no
            // longer recording.
            audioCapture.Pause();
            audioCapture.Dispose();
            audioCapture = null;
        }

        /// <summary>
        /// Takes the member the server returned; from now on closing the form answers OK.
        /// </summary>
        private void SetMember(AlbumMember changed)
        {
            UpdatedAlbumMember = member = changed;
            btnClose.DialogResult = DialogResult.OK;
        }

        private void UpdateControls()
        {
            bool connected = CurrentClientLogic.Connected;
            bool recording = audioCapture != null;
            // Saving and recording need a connection and no running recording. Removal also needs
            // an existing voice comment. Playback needs only the comment and no recording.
            btnSave.Enabled = btnRecord.Enabled = connected && !recording;
            btnStopRecording.Enabled = recording;
            btnRemoveVoiceComment.Enabled = connected && !recording && member.HasVoiceComment;
            playbackUserControl.Enabled = !recording && member.HasVoiceComment;
        }
    }
}
