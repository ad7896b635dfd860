/*
 * Declares the handler signature for the list view's sub-item edit events.
 */
namespace TelviMex.Cow.ExtendedListView
{
    public delegate void SubLabelEditEventHandler(object sender, SubLabelEditEventArgs args);
}
