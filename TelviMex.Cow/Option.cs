/*
 * Modal settings dialog with a settings tab and an about tab. Config must be set before the dialog
 * is shown. The first Load builds the settings list on the detail panel from config, and every
 * Load, including later showings, calls detail.Sync. OK closes with DialogResult.OK, and Cancel
 * calls detail.Cancel before closing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TelviMex.Cow
{
    /// <summary>
    /// オプション画面
    /// </summary>
    public class Option : Form
    {
        TelviMexCfg config;
        internal TelviMexCfg Config
        {
            get { return config; }
            set { config = value; }
        }

        DetailConfig detail;
        bool isDetailTabInitialized;

        IContainer components;
        Button btOk;
        Panel panel1;
        Button btCancel;
        Panel pnDetail;
        TabControl tabControl1;
        TabPage tabOption;
        TabPage tabAbout;
        TextBox textBox1;
        TextBox textBox2;
        PictureBox pictureBox1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Option()
        {
            InitializeComponent();
            detail = new DetailConfig();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Option_Load(object sender, EventArgs e)
        {
            if (config == null)
            {
                throw new InvalidOperationException("設定情報がセットされていません");
            }
            // initDetailTab runs only once per form, so a Config assigned after the first showing
            // is not passed to the existing items.
            if (!isDetailTabInitialized)
            {
                initDetailTab();
                isDetailTabInitialized = true;
            }
            detail.Sync();

        }

        /// <summary>
        /// The string names the setting each check box edits, so it must match a setting name on
        /// TelviMexCfg.
        /// </summary>
        void initDetailTab()
        {
            // Setting is assigned before any item is added, and DrawOnControl runs only after the
            // last Add.
            detail.Setting = config;
            detail.Add(new LabelItem("　-- ファイルリスト --"));
            detail.Add(new CheckBoxItem(config, "ListShowTag", "ファイルリストにタグを表示する"));
            detail.Add(new CheckBoxItem(config, "ListColAutoSize", "詳細表示の列幅を内容に合わせる"));
            detail.Add(new CheckBoxItem(config, "ListSortWithType", "アイテムの種類ごとに並び替えをする"));
            detail.Add(new LabelItem("　-- 自動タグ --"));
            detail.Add(new CheckBoxItem(config, "AutoTagEnable", "自動タグを有効にする"));
            detail.Add(new CheckBoxItem(config, "AutoTagShow", "自動タグをファイルリストに表示する"));
            detail.Add(new LabelItem("　-- 終了時 --"));
            detail.Add(new CheckBoxItem(config, "InitSaveLastDir", "最後に表示したフォルダを保存する"));
            detail.Add(new CheckBoxItem(config, "InitSaveLastPos", "終了時のウィンドウ位置を保存する"));
            detail.Add(new CheckBoxItem(config, "InitSaveLastUI", "終了時の各種バーの状態を保存する"));
            detail.Add(new CheckBoxItem(config, "ShowExitConfirm", "終了時に確認する"));
            detail.DrawOnControl(pnDetail);
        }

        /// <summary>
        /// btCancel has DialogResult.Cancel set in InitializeComponent, so the dialog closes after
        /// this handler. It is also the form's CancelButton, so pressing Escape takes this path
        /// too.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            if (detail != null) detail.Cancel();
        }

        /// <summary>
        /// Show()相当 タブを合わせてるだけ
        /// </summary>
        public DialogResult ShowOption()
        {
            // Both entry points select the tab and then show the form modally; the result is OK
            // only through btOk.
            tabControl1.SelectedTab = tabOption;
            return ShowDialog();
        }
        public DialogResult ShowAbout()
        {
            tabControl1.SelectedTab = tabAbout;
            return ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill tab control is added before the Bottom button panel, so the panel is docked
        /// first and the tabs take the rest of the client area.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Option));
            this.btOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btCancel = new System.Windows.Forms.Button();
            this.pnDetail = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabOption = new System.Windows.Forms.TabPage();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabOption.SuspendLayout();
            this.tabAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(12, 9);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btCancel);
            this.panel1.Controls.Add(this.btOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 341);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(280, 40);
            this.panel1.TabIndex = 1;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(93, 9);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "キャンセル";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pnDetail
            // 
            this.pnDetail.AutoScroll = true;
            this.pnDetail.BackColor = System.Drawing.SystemColors.Control;
            this.pnDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnDetail.Location = new System.Drawing.Point(3, 3);
            this.pnDetail.Name = "pnDetail";
            this.pnDetail.Padding = new System.Windows.Forms.Padding(5);
            this.pnDetail.Size = new System.Drawing.Size(266, 310);
            this.pnDetail.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabOption);
            this.tabControl1.Controls.Add(this.tabAbout);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(280, 341);
            this.tabControl1.TabIndex = 2;
            // 
            // tabOption
            // 
            this.tabOption.Controls.Add(this.pnDetail);
            this.tabOption.Location = new System.Drawing.Point(4, 21);
            this.tabOption.Name = "tabOption";
            this.tabOption.Padding = new System.Windows.Forms.Padding(3);
            this.tabOption.Size = new System.Drawing.Size(272, 316);
            this.tabOption.TabIndex = 0;
            this.tabOption.Text = "設定";
            this.tabOption.UseVisualStyleBackColor = true;
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.textBox1);
            this.tabAbout.Controls.Add(this.textBox2);
            this.tabAbout.Controls.Add(this.pictureBox1);
            this.tabAbout.Location = new System.Drawing.Point(4, 21);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tabAbout.Size = new System.Drawing.Size(272, 316);
            this.tabAbout.TabIndex = 1;
            this.tabAbout.Text = "バージョン情報";
            this.tabAbout.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBox1.Location = new System.Drawing.Point(8, 70);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(250, 230);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBox2.Location = new System.Drawing.Point(72, 6);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(186, 58);
            this.textBox2.TabIndex = 2;
            this.textBox2.Text = "タグマスター\r\nVer 1.1\r\nCopyright (c) 2008 Renberel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Padding = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Size = new System.Drawing.Size(58, 58);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // Option
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(280, 381);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Option";
            this.Text = "設定";
            this.Load += new System.EventHandler(this.Option_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabOption.ResumeLayout(false);
            this.tabAbout.ResumeLayout(false);
            this.tabAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
