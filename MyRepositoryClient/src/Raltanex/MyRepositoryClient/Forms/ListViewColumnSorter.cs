using System;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Compares list view items by one column: by the sub-items' Tags when both are comparable values of
    /// one type, otherwise by their text ignoring case.
    /// </summary>
    public class ListViewColumnSorter : System.Collections.IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            int result = Compare(GetSubItem(x), GetSubItem(y));
            return Order == SortOrder.Descending ? -result : result;
        }

        private ListViewItem.ListViewSubItem GetSubItem(object item)
        {
            var subItems = ((ListViewItem)item).SubItems;
            return SortColumn >= 0 && SortColumn < subItems.Count ? subItems[SortColumn] : null;
        }

        private static int Compare(ListViewItem.ListViewSubItem a, ListViewItem.ListViewSubItem b)
        {
            // A missing sub-item sorts first.
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (a.Tag is IComparable && b.Tag != null && a.Tag.GetType() == b.Tag.GetType())
                return ((IComparable)a.Tag).CompareTo(b.Tag);
            return string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
