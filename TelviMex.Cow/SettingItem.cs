/*
 * Declares a callback taking one object, and the contract for a setting entry that draws itself on
 * a parent control at a location, reports its height, and offers Sync and Cancel.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TelviMex.Cow
{
    public delegate void GroupMediatorAction(object obj);
    public interface SettingItem
    {
        string SettingKey { get; set; }
        void DrawOnControl(Control parent, Point location);
        void Sync();
        void Cancel();
        int Height { get; }
    }
}
