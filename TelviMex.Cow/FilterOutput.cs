/*
 * Shows streamed text in a window whose menu clears or closes it. AppendText only buffers text and
 * starts tmScroll, and each tick moves the whole buffer into txOutput and scrolls to its end.
 * SetText replaces the shown text directly. Clearing empties both the box and the buffer, then
 * raises Clear for the owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	public class FilterOutput : Form
	{
		private IContainer components;

		private MenuStrip tlMenu;

		private TextBox txOutput;

		private ToolStripMenuItem mnClear;

		private ToolStripMenuItem mnClose;

		private Timer tmScroll;

		private StringBuilder buf;

		public event EventHandler Clear;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.tlMenu = new MenuStrip();
			this.mnClear = new ToolStripMenuItem();
			this.mnClose = new ToolStripMenuItem();
			this.txOutput = new TextBox();
			this.tmScroll = new Timer(this.components);
			this.tlMenu.SuspendLayout();
			this.SuspendLayout();
			this.tlMenu.Items.AddRange(new ToolStripItem[]
			{
				this.mnClear,
				this.mnClose
			});
			this.tlMenu.Location = new Point(0, 0);
			this.tlMenu.Name = "tlMenu";
			this.tlMenu.Size = new Size(292, 25);
			this.tlMenu.TabIndex = 0;
			this.tlMenu.Text = "menuStrip1";
			this.mnClear.Name = "mnClear";
			this.mnClear.Size = new Size(70, 21);
			this.mnClear.Text = "クリア(&C)";
			this.mnClear.Click += new EventHandler(this.mnClear_Click);
			this.mnClose.Name = "mnClose";
			this.mnClose.Size = new Size(70, 21);
			this.mnClose.Text = "閉じる(&X)";
			this.mnClose.Click += new EventHandler(this.mnClose_Click);
			this.txOutput.Dock = DockStyle.Fill;
			this.txOutput.Location = new Point(0, 25);
			this.txOutput.Multiline = true;
			this.txOutput.Name = "txOutput";
			this.txOutput.ScrollBars = ScrollBars.Both;
			this.txOutput.Size = new Size(292, 244);
			this.txOutput.TabIndex = 1;
			this.tmScroll.Tick += new EventHandler(this.tmScroll_Tick);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(292, 269);
			this.Controls.Add(this.txOutput);
			this.Controls.Add(this.tlMenu);
			this.MainMenuStrip = this.tlMenu;
			this.Name = "FilterOutput";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "フィルタ出力";
			this.tlMenu.ResumeLayout(false);
			this.tlMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FilterOutput()
		{
			this.InitializeComponent();
			// The timer stays off until the first AppendText starts it; later ticks with an empty
			// buffer change nothing.
			this.tmScroll.Interval = 500;
			this.tmScroll.Enabled = false;
			this.buf = new StringBuilder();
		}

		private void mnClear_Click(object sender, EventArgs e)
		{
			// Mono's TextBox throws while replacing a selected text, so the selection goes first.
			this.txOutput.SelectionLength = 0;
			this.txOutput.Text = "";
			// The buffer is dropped too, so pending output cannot reappear on the next tick.
			this.buf = new StringBuilder();
			if (this.Clear != null)
			{
				this.Clear(this, new EventArgs());
			}
		}

		private void mnClose_Click(object sender, EventArgs e)
		{
			this.tmScroll.Stop();
			this.Close();
		}

		/// <summary>
		/// Replaces the box text without touching the buffer, so pending appended text still
		/// follows on the next tick.
		/// </summary>
		public void SetText(string s)
		{
			this.txOutput.Text = s;
		}

		/// <summary>
		/// Text is only buffered here. tmScroll flushes it every 500 ms, batching many appends into
		/// one Text update and scroll.
		/// </summary>
		public void AppendText(string s)
		{
			this.buf.Append(s);
			if (!this.tmScroll.Enabled)
			{
				this.tmScroll.Start();
			}
		}

		private void tmScroll_Tick(object sender, EventArgs e)
		{
			if (this.buf.Length > 0)
			{
				this.txOutput.Text += this.buf.ToString();
				this.buf = new StringBuilder();
				// Putting the caret after the last character lets ScrollToCaret bring the newest
				// output into view.
				this.txOutput.SelectionStart = this.txOutput.Text.Length;
				this.txOutput.ScrollToCaret();
			}
		}
	}
}
