/*
 * Shows the properties of one Item as a read-only tree, where each property is a top-level node
 * whose single child holds its value. Item must be set before the form loads, and each Load clears
 * and rebuilds the tree from it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using TelviMex.Cow.ZenleBex;

namespace TelviMex.Cow
{
    public class PropertyForm : Form
    {
        IContainer components;
        FlowLayoutPanel pnCommand;
        Button btOK;
        TreeView trProp;

        Item item;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyForm));
            this.pnCommand = new System.Windows.Forms.FlowLayoutPanel();
            this.btOK = new System.Windows.Forms.Button();
            this.trProp = new System.Windows.Forms.TreeView();
            this.pnCommand.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnCommand
            // 
            this.pnCommand.Controls.Add(this.btOK);
            this.pnCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnCommand.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnCommand.Location = new System.Drawing.Point(0, 240);
            this.pnCommand.Name = "pnCommand";
            this.pnCommand.Size = new System.Drawing.Size(292, 29);
            this.pnCommand.TabIndex = 2;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOK.Location = new System.Drawing.Point(214, 3);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // trProp
            // 
            this.trProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trProp.LabelEdit = true;
            this.trProp.Location = new System.Drawing.Point(0, 0);
            this.trProp.Name = "trProp";
            this.trProp.Size = new System.Drawing.Size(292, 240);
            this.trProp.TabIndex = 0;
            this.trProp.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trProp_AfterLabelEdit);
            // 
            // PropertyForm
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.Controls.Add(this.trProp);
            this.Controls.Add(this.pnCommand);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PropertyForm";
            this.Opacity = 0.95;
            this.Text = "プロパティ";
            this.Load += new System.EventHandler(this.Property_Load);
            this.pnCommand.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public Item Item
        {
            get { return item; }
            set { item = value; }
        }

        public PropertyForm()
        {
            InitializeComponent();
            item = null;
        }

        private void Property_Load(object sender, EventArgs e)
        {
            // Without an Item the tree is left as it was.
            if (item == null) return;
            trProp.Nodes.Clear();
            addKeyValue(trProp.Nodes, "名前", item.Name);

            // The rows depend on the item type. Any other type string gets only its name and,
            // below, the dates.
            switch (item.Type)
            {
                case "file":
                    addKeyValue(trProp.Nodes, "タイプ", "ファイル");
                    addKeyValue(trProp.Nodes, "ファイルの種類", item.FileType);
                    break;
                case "filelink":
                    addKeyValue(trProp.Nodes, "タイプ", "ファイルリンク");
                    addKeyValue(trProp.Nodes, "リンク先", item.FullName);
                    addKeyValue(trProp.Nodes, "ファイルの種類", item.FileType);
                    break;
                case "dir":
                case "dirlink":
                case "tag":
                case "urllink":
                    addKeyValue(trProp.Nodes, "タイプ", item.FileType);
                    if (item.Type == "dirlink" || item.Type == "urllink")
                        addKeyValue(trProp.Nodes, "リンク先", item.FullName);
                    break;
            }

            // Tags and URL links get no creation or update dates.
            if (item.Type != "tag" && item.Type != "urllink")
            {
                addKeyValue(trProp.Nodes, "作成日", item.CreateDateS);
                addKeyValue(trProp.Nodes, "更新日", item.UpdateDateS);
            }
            trProp.ExpandAll();
        }

        void addKeyValue(TreeNodeCollection parent, string key, string value)
        {
            TreeNode node = new TreeNode(key);
            node.Nodes.Add(value);
            parent.Add(node);
        }

        /// <summary>
        /// LabelEdit is on, so a label can be opened for editing, but every edit is cancelled and
        /// the text stays as it was.
        /// </summary>
        private void trProp_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
        }

        /// <summary>
        /// btOK has DialogResult.Cancel, so a modal ShowDialog reports Cancel even when OK closes
        /// the form.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
