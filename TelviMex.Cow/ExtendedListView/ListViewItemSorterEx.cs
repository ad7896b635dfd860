/*
 * Sorts ListView items by wrapping a Comparer delegate with the chosen direction and, optionally,
 * ordering by the item Tag's TypeIndex first. GetStandard supplies a plain text comparer for one
 * subitem column.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TelviMex.Cow.ExtendedListView
{
    internal class ListViewItemSorterEx : IComparer
    {
        Comparer comparer;

        public ListViewItemSorterEx(int subIndex, bool doSortByType, Comparer comparer, SortOrder order)
        {
            // SortOrder.None leaves sign at 0, so every comparison returns 0 and all items compare
            // equal.
            int sign = 0;
            switch (order)
            {
                case SortOrder.Ascending:
                    sign = 1;
                    break;
                case SortOrder.Descending:
                    sign = -1;
                    break;
            }
            // Inside these delegates comparer is the constructor argument, not the field, so the
            // call does not recurse. A Tag that is not ITypeSortable counts as type -1. For types
            // 0 and 3 in ascending order the result is (0-3)*1 = -3, so type 0 comes first;
            // descending also reverses the type groups.
            if (doSortByType)
                this.comparer = delegate(ListViewItem x, ListViewItem y)
                {
                    int xType = x.Tag is ITypeSortable ? (x.Tag as ITypeSortable).TypeIndex : -1;
                    int yType = y.Tag is ITypeSortable ? (y.Tag as ITypeSortable).TypeIndex : -1;
                    return xType != yType ? (xType - yType) * sign : comparer(x, y) * sign;
                };
            else
                this.comparer = delegate(ListViewItem x, ListViewItem y)
                {
                    return comparer(x, y) * sign;
                };
        }

        public static Comparer GetStandard(int subIndex)
        {
            return delegate(ListViewItem x, ListViewItem y)
            {
                // String.Compare with two strings is case-sensitive and uses the current culture.
                return String.Compare(x.SubItems[subIndex].Text, y.SubItems[subIndex].Text);
            };
        }

        #region IComparer メンバ

        public int Compare(object x, object y)
        {
            // Arguments that are not ListViewItems reach the delegate as null.
            ListViewItem a = x as ListViewItem;
            ListViewItem b = y as ListViewItem;
            return comparer(a, b);
        }

        #endregion
    }
}
