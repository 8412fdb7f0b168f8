/*
 * A progress dialog that runs its own modal loop on a separate thread, so a worker on the calling
 * thread can report progress and check for cancellation through IProgressable. ShowProgress must
 * come first: it records the enabled forms, places the dialog, starts the thread and waits for the
 * window handle. After that, Init, PerformStep, SetMax and the Title and ProgressInfo setters
 * marshal their work onto the dialog thread with Invoke. StopAndClose hides the dialog, waits for
 * its handle to go away and enables the recorded forms again. Cancel is the flag the two threads
 * share.
 */
namespace Raltanex.MyRepositoryClient.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using Raltanex.Common;
    using Raltanex.Common.Interfaces;
    using Raltanex.MyRepositoryClient;
    using Raltanex.Utils.Exceptions;

    public partial class ProgressForm : BaseForm, IProgressable
    {
        /// <summary>
        /// Set true by DoInit and false by StopAndClose.
        /// </summary>
        public bool isInProgress = false;

        /// <summary>
        /// Filled by ShowProgress and walked by StopAndClose.
        /// </summary>
        private List<Form> enabledForms = new List<Form>();

        public ProgressForm() : base()
        {
            InitializeComponent();
        }

        //.............................................................
        public void DoShowDialog()
        {
            // Runs on the thread that ShowProgress starts, so the dialog's handle and message loop
            // belong to that thread.
            this.ShowDialog();
        }

        //.............................................................
        public void ShowProgress(Form parent)
        {
            // The dialog's modal loop disables the other windows; under Mono it does not enable
            // them again from its own thread, so StopAndClose enables the ones enabled now. Mono
            // also raises FormClosing when StopAndClose hides the dialog, so a new run starts
            // without the cancel request that this left.
            Cancel = false;
            enabledForms.Clear();
            foreach (Form form in Application.OpenForms)
            {
                if (form != this && form.Enabled)
                {
                    enabledForms.Add(form);
                }
            }
            // Puts the dialog 30 pixels in from the parent's bottom-right corner. A parent at Left
            // 100 and Width 800 with a 300-wide dialog gives Left 100 + 800 - 300 - 30 = 570.
            this.Left = parent.Left + parent.Width - this.Width - 30;
            this.Top = parent.Top + parent.Height - this.Height - 30;
            progressBar.Style = ProgressBarStyle.Blocks;
            Thread thread = new Thread(new ThreadStart(DoShowDialog));
            thread.Start();
            // Polls until the dialog thread has created the handle, because Init, PerformStep,
            // SetMax and StopAndClose return without doing anything while no handle exists.
            while (!this.IsHandleCreated)
            {
                Thread.Sleep(50);
            }
        }

        //.............................................................
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the worker sees it at its next PerformStep.
            Cancel = true;
        }

        //.............................................................
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always refused, so a close attempt by the user becomes a cancel request,
            // and the dialog goes away through StopAndClose hiding it.
            Cancel = e.Cancel = true;
        }

        //.............................................................
        private delegate void OneParameterDel(String value);
        private delegate void TwoParameterDel(int maximum, String progressInfo);
        private delegate void NoneParameterDel();

        //.............................................................
        public bool Cancel
        {
            // Written on the dialog thread by the button and closing handlers, and read on the
            // worker's thread in PerformStep.
            get; set; 
        }

        //.............................................................
        public String Title
        {
            set
            {
                // Before the handle exists the text is set directly on the calling thread; after
                // that the call is marshalled to the dialog thread.
                if (this.IsHandleCreated)
                {
                    this.Invoke(new OneParameterDel(SetTitle), new object[] { value });
                }
                else
                {
                    this.Text = value;
                }
            }
        }

        //.............................................................
        public void SetTitle(String value)
        {
            this.Text = value;
        }

        //.............................................................
        public String ProgressInfo
        {
            set
            {
                if (this.IsHandleCreated)
                {
                    this.Invoke(new OneParameterDel(SetInfo), new object[] { value });
                }
                else
                {
                    lblInfo.Text = value;
                }
            }
        }

        //.............................................................
        public void SetInfo(String value)
        {
            lblInfo.Text = value;
        }

        //.............................................................
        public void Init(int maximum, String progressInfo)
        {
            // Returns without effect when the dialog is disposed or not yet shown, so progress
            // calls do nothing outside a ShowProgress to StopAndClose span.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.Invoke(new TwoParameterDel(DoInit), new object[] { maximum, progressInfo });
        }

        //.............................................................
        public void DoInit(int maximum, String progressInfo) 
        {
            // Resets Cancel so that a cancel left from an earlier run does not abort the new one.
            Cancel = false;
            isInProgress = true;
            progressBar.Maximum = maximum;
            progressBar.Value = 0;
            if (!String.IsNullOrEmpty(progressInfo))
            {
                // A null or empty info keeps the label's previous text.
                ProgressInfo = progressInfo;
            }
        }

        //.............................................................
        public void PerformStep()
        {
            // Cancel is tested before the handle, so a pending cancel aborts the worker with a
            // NoticeException even when the dialog is already gone.
            if (Cancel)
            {
                throw new NoticeException(Raltanex.MyRepositoryClient.Properties.Resources.T051);
            }
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.Invoke(new NoneParameterDel(DoPerformStep));
        }

        //.............................................................
        public void DoPerformStep()
        {
            // Leaves a full bar untouched; with the designer's Step of 1, a Maximum of 5 fills
            // after five steps.
            if (progressBar.Value == progressBar.Maximum)
            {
                return;
            }
            progressBar.PerformStep();
        }

        //.............................................................
        public void SetMax()
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.Invoke(new NoneParameterDel(DoSetMax));
        }

        //.............................................................
        public void DoSetMax()
        {
            // Moves the bar to one below Maximum and then to Maximum, painting and pumping
            // messages after each move, so with Maximum 10 the bar shows 9 and then 10. A Maximum
            // of 0 skips the first move, since -1 is below the bar's default Minimum of 0.
            if (progressBar.Maximum > 0)
            {
                progressBar.Value = progressBar.Maximum - 1;
            }
            this.Refresh();
            Application.DoEvents();
            progressBar.Value = progressBar.Maximum;
            this.Refresh();
            Application.DoEvents();
        }

        //.............................................................
        public void StopAndClose()
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }

            isInProgress = false;
            // Hide runs on the dialog thread. The loop below then waits until the handle no longer
            // exists before the recorded forms are enabled again.
            this.Invoke(new NoneParameterDel(this.Hide));
            while (this.IsHandleCreated)
            {
                Thread.Sleep(50);
            }
            foreach (Form form in enabledForms)
            {
                form.Enabled = true;
            }
        }
    }
}
