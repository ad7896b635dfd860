/*
 * Keeps SettingItem objects in the order they were added. It stacks them top to bottom on a parent
 * control and forwards Sync and Cancel to each item in that order.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	public class DetailConfig
	{
		private List<SettingItem> items;

		private ApplicationSettingsBase setting;

		/// <summary>
		/// Extra pixels left between consecutive items; the constructor sets it to 1.
		/// </summary>
		private int vSpace;

		public int VSpace
		{
			get
			{
				return this.vSpace;
			}
			set
			{
				this.vSpace = value;
			}
		}

		public ApplicationSettingsBase Setting
		{
			get
			{
				return this.setting;
			}
			set
			{
				this.setting = value;
			}
		}

		public DetailConfig()
		{
			this.vSpace = 1;
			this.items = new List<SettingItem>();
		}

		public void Add(SettingItem item)
		{
			this.items.Add(item);
		}

		public void DrawOnControl(Control parent)
		{
			// The default origin is 5 pixels in from the parent's top-left corner.
			this.DrawOnControl(parent, new Point(5, 5));
		}

		public void DrawOnControl(Control parent, Point location)
		{
			foreach (SettingItem item in this.items)
			{
				item.DrawOnControl(parent, location);
				// Point is a struct, so only the local copy moves. For example, items 20 and 17
				// pixels high, starting at (5,5) with VSpace 1, land at Y 5 and Y 26.
				location.Y += item.Height + this.vSpace;
			}
		}

		public void Sync()
		{
			foreach (SettingItem item in this.items)
			{
				item.Sync();
			}
		}

		public void Cancel()
		{
			foreach (SettingItem item in this.items)
			{
				item.Cancel();
			}
		}
	}
}
