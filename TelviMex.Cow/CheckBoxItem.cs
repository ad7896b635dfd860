/*
 * Binds one boolean entry of an ApplicationSettingsBase to a CheckBox. Toggling the box writes the
 * setting at once. Sync pulls the stored value back into the box. Cancel restores the value read
 * at construction to both the setting and the box.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	public class CheckBoxItem : SettingItem
	{
		/// <summary>
		/// Every new CheckBoxItem copies its look from this shared CheckBox through Cloner.Clone,
		/// so style Prototype before creating items.
		/// </summary>
		public static CheckBox Prototype;

		private string settingKey;

		private CheckBox control;

		private bool initial;

		private ApplicationSettingsBase setting;

		public string SettingKey
		{
			get
			{
				return this.settingKey;
			}
			set
			{
				this.settingKey = value;
			}
		}

		public int Height
		{
			get
			{
				return this.control.Height;
			}
		}

		static CheckBoxItem()
		{
			CheckBoxItem.Prototype = new CheckBox();
		}

		public CheckBoxItem(ApplicationSettingsBase setting, string settingKey, string text)
		{
			this.control = new CheckBox();
			Cloner.Clone(CheckBoxItem.Prototype, this.control);
			this.control.AutoSize = true;
			this.control.Text = text;
			this.control.CheckedChanged += new EventHandler(delegate(object sender, EventArgs e)
			{
				try
				{
					// Any failure here, such as an unknown key, is swallowed, and the box still
					// toggles.
					this.setting[this.settingKey] = ((CheckBox)sender).Checked;
				}
				catch (Exception)
				{
				}
			});
			this.setting = setting;
			this.settingKey = settingKey;
			try
			{
				// If the key is missing or its value is not a bool, initial keeps its default of
				// false.
				this.initial = (bool)this.setting[this.settingKey];
			}
			catch (Exception)
			{
			}
			// When initial is true, this assignment raises CheckedChanged, which writes the same
			// value back to the setting.
			this.control.Checked = this.initial;
		}

		public void DrawOnControl(Control parent, Point location)
		{
			this.control.Location = location;
			parent.Controls.Add(this.control);
		}

		public void Sync()
		{
			try
			{
				this.control.Checked = (bool)this.setting[this.settingKey];
			}
			catch (Exception)
			{
			}
		}

		public void Cancel()
		{
			try
			{
				this.setting[this.settingKey] = this.initial;
				this.control.Checked = this.initial;
			}
			catch (Exception)
			{
			}
		}
	}
}
