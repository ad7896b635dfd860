/*
 * Provides ready-made GroupMediatorAction delegates that show, hide, enable, disable, check or
 * uncheck the object they are given, for use as rules and defaults in the GroupMediator base.
 */
using System.Windows.Forms;

namespace TelviMex.Cow
{
	internal class UIMediator : GroupMediator
	{
		/// <summary>
		/// Each action casts its argument, so pairing it with an object of the wrong type throws
		/// InvalidCastException when State is assigned.
		/// </summary>
		public static GroupMediatorAction ControlVisible = delegate(object obj)
		{
			((Control)obj).Visible = true;
		};

		public static GroupMediatorAction ControlInvisible = delegate(object obj)
		{
			((Control)obj).Visible = false;
		};

		public static GroupMediatorAction ControlEnable = delegate(object obj)
		{
			((Control)obj).Enabled = true;
		};

		public static GroupMediatorAction ControlDisable = delegate(object obj)
		{
			((Control)obj).Enabled = false;
		};

		public static GroupMediatorAction ToolStripEnable = delegate(object obj)
		{
			((ToolStripItem)obj).Enabled = true;
		};

		public static GroupMediatorAction ToolStripDisable = delegate(object obj)
		{
			((ToolStripItem)obj).Enabled = false;
		};

		/// <summary>
		/// Checking and unchecking need a ToolStripMenuItem, not just any ToolStripItem.
		/// </summary>
		public static GroupMediatorAction ToolStripCheck = delegate(object obj)
		{
			((ToolStripMenuItem)obj).Checked = true;
		};

		public static GroupMediatorAction ToolStripUncheck = delegate(object obj)
		{
			((ToolStripMenuItem)obj).Checked = false;
		};
	}
}
