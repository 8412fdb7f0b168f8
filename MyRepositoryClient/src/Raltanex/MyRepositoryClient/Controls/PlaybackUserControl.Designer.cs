using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Controls
{
    partial class PlaybackUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean any resources used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.btnPlay = new System.Windows.Forms.Button();
            this.lblTime = new System.Windows.Forms.Label();
            this.timerSecond = new System.Windows.Forms.Timer(this.components);
            this.trackBarSeek = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSeek)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.AutoSize = false;
            this.trackBarVolume.Enabled = false;
            this.trackBarVolume.LargeChange = 500;
            this.trackBarVolume.Location = new System.Drawing.Point(275, 5);
            this.trackBarVolume.Maximum = 0;
            this.trackBarVolume.Minimum = -5000;
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size(68, 23);
            this.trackBarVolume.SmallChange = 500;
            this.trackBarVolume.TabIndex = 11;
            this.trackBarVolume.TickFrequency = 500;
            this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVolume.ValueChanged += new System.EventHandler(this.trackBarVolume_ValueChanged);
            // 
            // btnPlay
            // 
            this.btnPlay.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPlay.Location = new System.Drawing.Point(1, 2);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(84, 28);
            this.btnPlay.TabIndex = 10;
            this.btnPlay.Text = "Play";
            this.btnPlay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(201, 6);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(51, 17);
            this.lblTime.TabIndex = 12;
            this.lblTime.Text = "00:00s";
            // 
            // timerSecond
            // 
            this.timerSecond.Interval = 1000;
            this.timerSecond.Tick += new System.EventHandler(this.timerSecond_Tick);
            // 
            // trackBarSeek
            // 
            this.trackBarSeek.AutoSize = false;
            this.trackBarSeek.Enabled = false;
            this.trackBarSeek.LargeChange = 1;
            this.trackBarSeek.Location = new System.Drawing.Point(91, 5);
            this.trackBarSeek.Name = "trackBarSeek";
            this.trackBarSeek.Size = new System.Drawing.Size(104, 25);
            this.trackBarSeek.TabIndex = 13;
            this.trackBarSeek.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarSeek.ValueChanged += new System.EventHandler(this.trackBarSeek_ValueChanged);
            // 
            // PlaybackUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.trackBarSeek);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.trackBarVolume);
            this.Controls.Add(this.btnPlay);
            this.Name = "PlaybackUserControl";
            this.Size = new System.Drawing.Size(352, 33);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSeek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TrackBar trackBarVolume;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Timer timerSecond;
        private System.Windows.Forms.TrackBar trackBarSeek;
    }
}
