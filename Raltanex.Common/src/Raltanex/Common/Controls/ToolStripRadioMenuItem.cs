using System;
using System.Windows.Forms;

namespace Raltanex.Common.Controls
{
    /// <summary>
    /// A menu item checked like a radio button: checking it unchecks the other radio items of its drop-down.
    /// </summary>
    public class ToolStripRadioMenuItem : ToolStripMenuItem
    {
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked && Owner != null)
            {
                foreach (ToolStripItem item in Owner.Items)
                {
                    if (item != this && item is ToolStripRadioMenuItem)
                        ((ToolStripRadioMenuItem)item).Checked = false;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // A checked item stays checked when clicked again.
            bool wasChecked = Checked;
            base.OnClick(e);
            if (wasChecked)
                Checked = true;
        }
    }
}
