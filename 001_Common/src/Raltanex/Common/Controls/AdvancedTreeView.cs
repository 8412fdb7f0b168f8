using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.Interfaces;

namespace Raltanex.Common.Controls
{
    // SKELETON: to be written.
    public class AdvancedTreeView : TreeView
    {
        public AdvancedTreeView(IContainer container)
        {
        }

        public void SaveState(Type selectedCBOType, uint selectedItemId)
        {
        }

        public void LoadState(TreeNodeCollection nodes)
        {
        }

        public void DragScroll()
        {
        }
    }
}
