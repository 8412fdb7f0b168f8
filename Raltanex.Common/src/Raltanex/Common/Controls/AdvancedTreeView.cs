using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Raltanex.Common.CBO;

namespace Raltanex.Common.Controls
{
    /// <summary>
    /// A TreeView that keeps the selected category or album across a reload and scrolls while dragging.
    /// </summary>
    public class AdvancedTreeView : TreeView
    {
        private Type savedType;
        private uint savedId;
        private uint savedCategoryId;

        public AdvancedTreeView(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Remembers the item to select after a reload: the given one, or the selected node's item when none is given.
        /// </summary>
        public void SaveState(Type selectedCBOType, uint selectedItemId)
        {
            savedType = selectedCBOType;
            savedId = selectedItemId;
            if (selectedCBOType == null || selectedItemId == 0)
            {
                object tag = SelectedNode == null ? null : SelectedNode.Tag;
                savedType = tag == null ? null : tag.GetType();
                savedId = GetId(tag);
            }
            savedCategoryId = SelectedNode != null && SelectedNode.Tag is AlbumItem ? ((AlbumItem)SelectedNode.Tag).CategoryId : 0;
        }

        /// <summary>
        /// Selects and shows the node of the remembered item. When it is gone, the selection moves to
        /// the remembered album's category, or to no node, so that AfterSelect reloads what is shown.
        /// </summary>
        public void LoadState(TreeNodeCollection nodes)
        {
            TreeNode node = Find(nodes, savedType, savedId) ?? Find(nodes, typeof(CategoryItem), savedCategoryId);
            SelectedNode = node;
            if (node != null)
            {
                node.EnsureVisible();
            }
        }

        /// <summary>
        /// Scrolls one node up or down when the mouse is near the top or bottom edge.
        /// </summary>
        public void DragScroll()
        {
            Point pt = PointToClient(Control.MousePosition);
            TreeNode top = TopNode;
            if (top == null)
                return;
            if (pt.Y < ItemHeight)
            {
                if (top.PrevVisibleNode != null)
                    top.PrevVisibleNode.EnsureVisible();
            }
            else if (pt.Y > ClientSize.Height - ItemHeight)
            {
                // Walk to the first node below the visible rows and bring it into view.
                TreeNode node = top;
                for (int i = ClientSize.Height / ItemHeight; i > 0 && node != null; i--)
                    node = node.NextVisibleNode;
                if (node != null)
                    node.EnsureVisible();
            }
        }

        private static TreeNode Find(TreeNodeCollection nodes, Type type, uint id)
        {
            if (type == null)
                return null;
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null && node.Tag.GetType() == type && GetId(node.Tag) == id)
                    return node;
                TreeNode found = Find(node.Nodes, type, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static uint GetId(object tag)
        {
            if (tag is CategoryItem)
                return ((CategoryItem)tag).Id;
            if (tag is AlbumItem)
                return ((AlbumItem)tag).Id;
            return 0;
        }
    }
}
