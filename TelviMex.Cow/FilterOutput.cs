using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace TelviMex.Cow
{
	public class FilterOutput : Form
	{
		private IContainer components;

		private MenuStrip m;

		private TextBox tx;

		private ToolStripMenuItem mnClear;

		private ToolStripMenuItem mnClose;

		private Timer tmScroll;

		private EventHandler ac;

		private StringBuilder buf;

		public event EventHandler Clear
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ac = (EventHandler)Delegate.Combine(this.ac, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ac = (EventHandler)Delegate.Remove(this.ac, value);
			}
		}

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
			this.m = new MenuStrip();
			this.mnClear = new ToolStripMenuItem();
			this.mnClose = new ToolStripMenuItem();
			this.tx = new TextBox();
			this.tmScroll = new Timer(this.components);
			this.m.SuspendLayout();
			base.SuspendLayout();
			this.m.Items.AddRange(new ToolStripItem[]
			{
				this.mnClear,
				this.mnClose
			});
			this.m.Location = new Point(0, 0);
			this.m.Name = "m";
			this.m.Size = new Size(292, 25);
			this.m.TabIndex = 0;
			this.m.Text = "menuStrip1";
			this.mnClear.Name = "mnClear";
			this.mnClear.Size = new Size(70, 21);
			this.mnClear.Text = "クリア(&C)";
			this.mnClear.Click += new EventHandler(this.mnClear_Click);
			this.mnClose.Name = "mnClose";
			this.mnClose.Size = new Size(70, 21);
			this.mnClose.Text = "閉じる(&X)";
			this.mnClose.Click += new EventHandler(this.mnClose_Click);
			this.tx.Dock = DockStyle.Fill;
			this.tx.Location = new Point(0, 25);
			this.tx.Multiline = true;
			this.tx.Name = "tx";
			this.tx.ScrollBars = ScrollBars.Both;
			this.tx.Size = new Size(292, 244);
			this.tx.TabIndex = 1;
			this.tmScroll.Tick += new EventHandler(this.tmScroll_Tick);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(292, 269);
			base.Controls.Add(this.tx);
			base.Controls.Add(this.m);
			base.MainMenuStrip = this.m;
			base.Name = "FilterOutput";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "フィルタ出力";
			this.m.ResumeLayout(false);
			this.m.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public FilterOutput()
		{
			this.InitializeComponent();
			this.tmScroll.Interval = 500;
			this.tmScroll.Enabled = false;
			this.buf = new StringBuilder();
		}

		private void mnClear_Click(object sender, EventArgs e)
		{
			// Mono's TextBox throws while replacing a selected text, so the selection goes first.
			this.tx.SelectionLength = 0;
			this.tx.Text = "";
			// The buffer is dropped too, so pending output cannot reappear on the next tick.
			this.buf = new StringBuilder();
			if (this.ac != null)
			{
				this.ac(this, new EventArgs());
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
			this.tx.Text = s;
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
				this.tx.Text += this.buf.ToString();
				this.buf = new StringBuilder();
				this.tx.SelectionStart = this.tx.Text.Length;
				this.tx.ScrollToCaret();
			}
		}
	}
}
