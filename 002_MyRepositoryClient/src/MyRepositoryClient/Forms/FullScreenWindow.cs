using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryData.CBO;

namespace Raltanex.MyRepositoryClient.Forms
{
    // SKELETON: to be written.
    public class FullScreenWindow
    {
        public FullScreenWindow(Form form)
        {
        }

        public bool IsFullScreen { get; private set; }

        public void SetFullScreen(Color background)
        {
        }

        public void ExitFullScreen()
        {
        }
    }
}
