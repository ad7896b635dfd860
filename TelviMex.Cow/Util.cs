/*
 * Holds small helpers. TinyLogger's constructor and methods have empty bodies. MessageBoxEx wraps
 * MessageBox.Show with a fixed button set and icon for each kind of message, and its one-argument
 * overloads use the shared AppName as title. Cloner copies common appearance and layout properties
 * from one control to another, which is how the item classes apply their prototypes.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	internal class TinyLogger
	{
		public TinyLogger(string name)
		{
		}

		public void p(string s)
		{
		}

		public void i(string s)
		{
		}

		public void o()
		{
		}
	}

	internal class MessageBoxEx
	{
		/// <summary>
		/// Shared title for the one-argument overloads; it stays null until AppName is assigned.
		/// </summary>
		private static string appName;

		public static string AppName
		{
			get
			{
				return MessageBoxEx.appName;
			}
			set
			{
				MessageBoxEx.appName = value;
			}
		}

		public static void Alert(string message)
		{
			MessageBoxEx.Alert(message, MessageBoxEx.appName);
		}

		public static void Alert(string message, string title)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public static void Error(string message)
		{
			MessageBoxEx.Error(message, MessageBoxEx.appName);
		}

		public static void Error(string message, string title)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Info(string message)
		{
			MessageBoxEx.Info(message, MessageBoxEx.appName);
		}

		public static void Info(string message, string title)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult YesNo(string message)
		{
			return MessageBoxEx.YesNo(message, MessageBoxEx.appName);
		}

		public static DialogResult YesNo(string message, string title)
		{
			// Returns DialogResult.Yes or DialogResult.No for the caller to test.
			return MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}

	internal class Cloner
	{
		/// <summary>
		/// Copies only the properties listed below; Text, Size, AutoSize and event handlers are not
		/// copied.
		/// </summary>
		public static void Clone(Control org, Control dest)
		{
			dest.BackColor = org.BackColor;
			dest.Cursor = org.Cursor;
			dest.Dock = org.Dock;
			dest.Enabled = org.Enabled;
			dest.Font = org.Font;
			dest.ForeColor = org.ForeColor;
			// The item classes overwrite this copied Location in DrawOnControl.
			dest.Location = org.Location;
			dest.Margin = org.Margin;
			dest.Padding = org.Padding;
			dest.RightToLeft = org.RightToLeft;
			dest.TabStop = org.TabStop;
			dest.Visible = org.Visible;
		}
	}
}
