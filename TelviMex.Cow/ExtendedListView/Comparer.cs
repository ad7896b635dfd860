/*
 * Declares a delegate that compares two list items for sorting, and an interface exposing an
 * integer type index.
 */
using System.Collections;
using System.Windows.Forms;

namespace TelviMex.Cow.ExtendedListView
{
    public delegate int Comparer(ListViewItem x, ListViewItem y);

    /// <summary>
    /// 拥有值为enum的comparer
    /// </summary>
    interface ITypeSortable
    {
        int TypeIndex { get;}
    }
}
