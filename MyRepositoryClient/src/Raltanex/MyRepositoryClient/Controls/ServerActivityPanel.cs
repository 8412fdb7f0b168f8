using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Properties;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Controls
{
    /// <summary>
    /// The latest changes on the server under a title bar with a close button; changes not seen before are bold.
    /// </summary>
    public partial class ServerActivityPanel : UserControl
    {
        private DateTime newestDate;

        public ServerActivityPanel()
        {
            InitializeComponent();
        }

        public event EventHandler ClosePressed;

        public Font InnerListViewFont
        {
            get { return lstActivity.Font; }
            set { lstActivity.Font = value; }
        }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Remembers the newest listed change as seen (Settings.Default.LastSeenActivityDate). The
        /// setting keeps whole seconds, so dates are saved and compared in whole seconds.
        /// </summary>
        public void SaveActivityDates()
        {
            if (WholeSeconds(newestDate) > Settings.Default.LastSeenActivityDate)
                Settings.Default.LastSeenActivityDate = WholeSeconds(newestDate);
        }

        private static DateTime WholeSeconds(DateTime date)
        {
            return date.AddTicks(-(date.Ticks % TimeSpan.TicksPerSecond));
        }

        /// <summary>
        /// Empties the list; the newest date listed so far stays remembered as seen.
        /// </summary>
        public void ClearList()
        {
            lstActivity.Items.Clear();
        }

        /// <summary>
        /// Shows the changes in the given order; those newer than the last seen date are bold.
        /// </summary>
        public void SetList(List<GlobalHistory> activity)
        {
            lstActivity.BeginUpdate();
            ClearList();
            foreach (GlobalHistory change in activity)
            {
                var lvi = lstActivity.Items.Add(change.Date.ToString());
                lvi.SubItems.Add(change.UserName);
                lvi.SubItems.Add(change.Description);
                if (WholeSeconds(change.Date) > Settings.Default.LastSeenActivityDate)
                    lvi.Font = new Font(lstActivity.Font, FontStyle.Bold);
                if (change.Date > newestDate)
                    newestDate = change.Date;
            }
            lstActivity.EndUpdate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            ClosePressed?.Invoke(this, EventArgs.Empty);
        }
    }
}
