/*
 * Label-edit event data that adds the index of the edited subitem to the item index and new label.
 */
using System.Windows.Forms;

namespace TelviMex.Cow.ExtendedListView
{
    public class SubLabelEditEventArgs : LabelEditEventArgs
    {
        int subIndex;

        public SubLabelEditEventArgs(int item, int subIndex, string label) : base(item, label)
        {
            this.subIndex = subIndex;
        }

        public int SubIndex { get { return subIndex; } }
    }
}
