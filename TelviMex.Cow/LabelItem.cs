/*
 * A fixed text line that offers the same members as CheckBoxItem, so DetailConfig can lay it out
 * among settings. It is bound to no setting, so SettingKey is always null, assignments to it are
 * ignored, and Sync and Cancel do nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	public class LabelItem : SettingItem
	{
		/// <summary>
		/// Style template copied into each new label.
		/// </summary>
		public static Label Prototype;

		private Label control;

		public string SettingKey
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public int Height
		{
			get
			{
				return this.control.Height;
			}
		}

		static LabelItem()
		{
			LabelItem.Prototype = new Label();
		}

		public LabelItem(string text)
		{
			this.control = new Label();
			Cloner.Clone(LabelItem.Prototype, this.control);
			this.control.AutoSize = true;
			this.control.Text = text;
		}

		public void DrawOnControl(Control parent, Point location)
		{
			this.control.Location = location;
			parent.Controls.Add(this.control);
		}

		public void Sync()
		{
		}

		public void Cancel()
		{
		}
	}
}
