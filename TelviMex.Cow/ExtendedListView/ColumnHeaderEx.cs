/*
 * A list-view column header that also stores a visibility flag, an editable flag and a Comparer
 * delegate for sorting, without acting on any of them.
 */
using System.Windows.Forms;

namespace TelviMex.Cow.ExtendedListView
{
    class ColumnHeaderEx : ColumnHeader
    {
        bool visible;
        bool editable;
        Comparer comparer;

        public bool Visible { get { return visible; } set { visible = value; } }

        public bool Editable { get { return editable; } set { editable = value; } }

        public ColumnHeaderEx() : base() { }

        public Comparer Comparer { get { return comparer; } set { comparer = value; } }
    }
}
