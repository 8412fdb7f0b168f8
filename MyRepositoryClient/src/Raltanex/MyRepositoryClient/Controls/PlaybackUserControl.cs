using System;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Logic;
using System.IO;
using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Controls
{
    public partial class PlaybackUserControl : UserControl
    {
        /// <summary>
        /// Class to play the given file
        /// </summary>
        private AudioPlay audioPlay = new AudioPlay();

        /// <summary>
        /// Time a current time in seconds ( 0 => FileToPlay.Duration ).
        /// </summary>
        private TimeSpan time = new TimeSpan();

        /// <summary>
        /// Creates a new instance of the class
        /// </summary>
        public PlaybackUserControl()
        {
            InitializeComponent();
            this.lblTime.Text = this.time.ToString();
            this.IsPlaying = false;
        }

        /// <summary>
        /// Fired when the user clicks on the play/stop button
        /// </summary>
        public event EventHandler PlayClicked;

        /// <summary>
        /// Gets / sets wheter the sound is played or not
        /// </summary>
        public bool IsPlaying { get; set; }

        /// <summary>
        /// Gets / sets the file to play
        /// </summary>
        public string FileToPlay { get; set; }

        /// <summary>
        /// Handles a click on the "play/stop" button. 
        /// Opens the file specified by "FileToPlay" and plays it, or stops the playing
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Arguments of the event</param>
        /// <exception cref="System.Exception">If file not exist.</exception>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Raised before the state changes, so handlers still see the previous IsPlaying value.
            if (this.PlayClicked != null)
            {
                this.PlayClicked(this, new EventArgs());
            }

            try
            {
                // Sets up the file to play and then play it
                if (!this.IsPlaying)
                {
                    // If the file doesn't exist => we can't play it
                    if (!File.Exists(this.FileToPlay))
                    {
                        throw new Exception(Resources.T055);
                    }

                    // Resets the time
                    this.time = new TimeSpan();

                    // Opens the file
                    this.audioPlay.OpenFile(this.FileToPlay);

                    this.IsPlaying = trackBarSeek.Enabled = trackBarVolume.Enabled = timerSecond.Enabled = true;
                    this.btnPlay.Text = "Stop";
                    this.btnPlay.Image = global::Raltanex.MyRepositoryClient.Properties.Resources.Stop;
                    // Maximum is set before Value is reset, so that Value 0 is always in range.
                    this.trackBarSeek.Maximum = (int)this.audioPlay.Duration.TotalSeconds;
                    this.trackBarSeek.Value = 0;
                    // ValueChanged fires only when the slider moves, so the current volume is
                    // applied to the newly opened file here.
                    this.trackBarVolume_ValueChanged(this, null);

                }
                // Stops the playing
                else
                {
                    this.audioPlay.Stop();

                    this.IsPlaying = trackBarSeek.Enabled = trackBarVolume.Enabled = timerSecond.Enabled = false;
                    this.btnPlay.Text = "Play";
                    this.btnPlay.Image = null;
                    // When reached from a timer tick, isFromTimer is still true, so the seek
                    // handler skips and the label keeps the last time.
                    this.trackBarSeek.Value = 0;
                }
            }
            catch (Exception ex)
            {
                // IsPlaying is left unchanged, and the exception still reaches the caller.
                this.trackBarSeek.Enabled = trackBarVolume.Enabled = timerSecond.Enabled = false;
                throw ex;               
            }
        }

        /// <summary>
        /// Handles the "change" of the trackbar for choosing the volume
        /// </summary>
        private void trackBarVolume_ValueChanged(object sender, EventArgs e)
        {
            this.audioPlay.SetVolume(this.trackBarVolume.Value);
        }

        /// <summary>
        /// Handles a "one second" tick for incrementing the time
        /// </summary>
        private void timerSecond_Tick(object sender, EventArgs e)
        {
            this.time = this.time.Add(new TimeSpan(0, 0, 1));
            this.lblTime.Text = this.time.ToString();

            // Marks the slider update below as coming from the timer, so trackBarSeek_ValueChanged
            // does not seek the audio or reset the time. It must be set before Value is assigned.
            this.isFromTimer = true;

            int elapsedSeconds = (int)this.time.TotalSeconds;
            // Maximum is the duration cut to whole seconds, so a 90.7 s file gets Maximum 90 and
            // playback stops on the 91st tick.
            if (elapsedSeconds <= trackBarSeek.Maximum)
            {
                trackBarSeek.Value = elapsedSeconds;
            }
            else
            {
                // IsPlaying is still true here, so this takes the stop branch and also raises
                // PlayClicked with a null EventArgs.
                this.btnPlay_Click(this, null);
            }

            this.isFromTimer = false;
        }

        private bool isFromTimer = false;
        /// <summary>
        /// Handles the "change" of the trackbar for going at a given position in the file
        /// </summary>
        private void trackBarSeek_ValueChanged(object sender, EventArgs e)
        {
            if (!this.isFromTimer)
            {
                // A user seek restarts the one-second count from the chosen position.
                this.time = new TimeSpan(0, 0, this.trackBarSeek.Value);
                this.lblTime.Text = this.time.ToString();

                this.audioPlay.SetPosition(this.trackBarSeek.Value);
            }
        }

        /// <summary>
        /// Stops the playback
        /// </summary>
        public void StopPlayback()
        {
            // While playing, it stops as the stop button does, so IsPlaying, the timer and the
            // button are reset too.
            if (this.IsPlaying)
            {
                this.btnPlay_Click(this, null);
            }
            this.audioPlay.Stop();
        }
    }
}
