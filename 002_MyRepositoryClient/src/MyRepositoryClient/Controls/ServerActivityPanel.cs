using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Controls
{
    // SKELETON: to be written.
    public partial class ServerActivityPanel : UserControl
    {
        public event EventHandler ClosePressed;

        public Font InnerListViewFont { get; set; }

        public string Title { get; set; }

        public void SaveActivityDates()
        {
        }

        public void ClearList()
        {
        }

        public void SetList(List<GlobalHistory> activity)
        {
        }
    }
}
