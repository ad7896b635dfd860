/*
 * Declares a check that decides whether an entry, given as an object array, is visible.
 */
namespace TelviMex.Cow.Filter
{
    public interface IFilter
    {
        bool isVisible(object[] entry);
    }
}
