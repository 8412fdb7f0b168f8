using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Interfaces;

namespace Raltanex.Common.Controls
{
    // SKELETON: to be written.
    public class ToolStripRadioMenuItem : ToolStripMenuItem
    {
    }
}
