namespace TelviMex.Cow
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tlFilter = new System.Windows.Forms.ToolStrip();
            this.laFilter = new System.Windows.Forms.ToolStripLabel();
            this.txFilter = new System.Windows.Forms.ToolStripTextBox();
            this.btFilterType = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnFilterOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnFilterByName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnFilterByTag = new System.Windows.Forms.ToolStripMenuItem();
            this.mnFilterByJs = new System.Windows.Forms.ToolStripMenuItem();
            this.btFilterRun = new System.Windows.Forms.ToolStripButton();
            this.btFilterStop = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvTag = new TelviMex.Cow.ExtendedListView.ListViewEx();
            this.ilMainL = new System.Windows.Forms.ImageList(this.components);
            this.tvFolder = new TelviMex.Cow.FolderTreeView();
            this.mnSidebar = new System.Windows.Forms.MenuStrip();
            this.mnSidebarType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSidebarFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSidebarTag = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSidebarClose = new System.Windows.Forms.ToolStripMenuItem();
            this.lvMain = new TelviMex.Cow.ExtendedListView.ListViewEx();
            this.ilMainS = new System.Windows.Forms.ImageList(this.components);
            this.tlMenu = new System.Windows.Forms.MenuStrip();
            this.mnView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnViewNavibar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnViewFilterBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnViewFolderBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnViewTagBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnViewTile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnViewDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnViewRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTag = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTagDisable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTagShowItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTagHideItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnTagHideTag = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOpt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOptOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOptAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tlNavigate = new System.Windows.Forms.ToolStrip();
            this.mnHistoryBack = new System.Windows.Forms.ToolStripSplitButton();
            this.mnHistoryForward = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txLocation = new System.Windows.Forms.ToolStripTextBox();
            this.btPathGo = new System.Windows.Forms.ToolStripButton();
            this.btPathUp = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.laStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.ctxItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnCtxItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCtxItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCtxItemProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.gerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxDrop = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxDropMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxDropCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxDropLink = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxDropCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tlFilter.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mnSidebar.SuspendLayout();
            this.tlMenu.SuspendLayout();
            this.tlNavigate.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.ctxItem.SuspendLayout();
            this.ctxDrop.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.tlFilter);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(681, 352);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(681, 427);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tlMenu);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tlNavigate);
            // 
            // tlFilter
            // 
            this.tlFilter.Dock = System.Windows.Forms.DockStyle.None;
            this.tlFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.laFilter,
            this.txFilter,
            this.btFilterType,
            this.btFilterRun,
            this.btFilterStop});
            this.tlFilter.Location = new System.Drawing.Point(3, 0);
            this.tlFilter.Name = "tlFilter";
            this.tlFilter.Size = new System.Drawing.Size(305, 25);
            this.tlFilter.TabIndex = 0;
            // 
            // laFilter
            // 
            this.laFilter.Name = "laFilter";
            this.laFilter.Size = new System.Drawing.Size(69, 22);
            this.laFilter.Text = "フィルタ(&T)";
            // 
            // txFilter
            // 
            this.txFilter.Name = "txFilter";
            this.txFilter.Size = new System.Drawing.Size(150, 25);
            this.txFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txFilter_KeyDown);
            // 
            // btFilterType
            // 
            this.btFilterType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btFilterType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnFilterOutput,
            this.toolStripSeparator5,
            this.mnFilterByName,
            this.mnFilterByTag,
            this.mnFilterByJs});
            this.btFilterType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFilterType.Name = "btFilterType";
            this.btFilterType.Size = new System.Drawing.Size(28, 22);
            this.btFilterType.Text = "_";
            // 
            // mnFilterOutput
            // 
            this.mnFilterOutput.Name = "mnFilterOutput";
            this.mnFilterOutput.Size = new System.Drawing.Size(113, 22);
            this.mnFilterOutput.Text = "出力...";
            this.mnFilterOutput.Click += new System.EventHandler(this.mnFilterOutput_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(110, 6);
            // 
            // mnFilterByName
            // 
            this.mnFilterByName.Name = "mnFilterByName";
            this.mnFilterByName.Size = new System.Drawing.Size(113, 22);
            this.mnFilterByName.Text = "名前";
            this.mnFilterByName.Click += new System.EventHandler(this.mnFilterByName_Click);
            // 
            // mnFilterByTag
            // 
            this.mnFilterByTag.Name = "mnFilterByTag";
            this.mnFilterByTag.Size = new System.Drawing.Size(113, 22);
            this.mnFilterByTag.Text = "タグ";
            this.mnFilterByTag.Click += new System.EventHandler(this.mnFilterByTag_Click);
            // 
            // mnFilterByJs
            // 
            this.mnFilterByJs.Name = "mnFilterByJs";
            this.mnFilterByJs.Size = new System.Drawing.Size(113, 22);
            this.mnFilterByJs.Text = "JScript";
            this.mnFilterByJs.Click += new System.EventHandler(this.mnFilterByJs_Click);
            // 
            // btFilterRun
            // 
            this.btFilterRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btFilterRun.Image = ((System.Drawing.Image)(resources.GetObject("btFilterRun.Image")));
            this.btFilterRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFilterRun.Name = "btFilterRun";
            this.btFilterRun.Size = new System.Drawing.Size(23, 22);
            this.btFilterRun.Text = "フィルタを適用";
            this.btFilterRun.Click += new System.EventHandler(this.btFilterRun_Click);
            // 
            // btFilterStop
            // 
            this.btFilterStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btFilterStop.Image = ((System.Drawing.Image)(resources.GetObject("btFilterStop.Image")));
            this.btFilterStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFilterStop.Name = "btFilterStop";
            this.btFilterStop.Size = new System.Drawing.Size(23, 22);
            this.btFilterStop.Text = "フィルタを解除";
            this.btFilterStop.Click += new System.EventHandler(this.btFilterStop_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvTag);
            this.splitContainer1.Panel1.Controls.Add(this.tvFolder);
            this.splitContainer1.Panel1.Controls.Add(this.mnSidebar);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvMain);
            this.splitContainer1.Size = new System.Drawing.Size(681, 352);
            this.splitContainer1.SplitterDistance = 199;
            this.splitContainer1.TabIndex = 0;
            // 
            // lvTag
            // 
            this.lvTag.AllowDrop = true;
            this.lvTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTag.DoSortByType = false;
            this.lvTag.HideSelection = false;
            this.lvTag.LargeImageList = this.ilMainL;
            this.lvTag.Location = new System.Drawing.Point(0, 25);
            this.lvTag.Name = "lvTag";
            this.lvTag.Size = new System.Drawing.Size(199, 327);
            this.lvTag.TabIndex = 2;
            this.lvTag.UseCompatibleStateImageBehavior = false;
            this.lvTag.ItemActivate += new System.EventHandler(this.ListView_ItemActivate);
            this.lvTag.SelectedIndexChanged += new System.EventHandler(this.ListView_SelectedIndexChanged);
            this.lvTag.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvTag_DragDrop);
            this.lvTag.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListView_DragEnter);
            this.lvTag.DragLeave += new System.EventHandler(this.ListView_DragLeave);
            // 
            // ilMainL
            // 
            this.ilMainL.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMainL.ImageStream")));
            this.ilMainL.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMainL.Images.SetKeyName(0, "file");
            this.ilMainL.Images.SetKeyName(1, "dir");
            this.ilMainL.Images.SetKeyName(2, "filelink");
            this.ilMainL.Images.SetKeyName(3, "dirlink");
            this.ilMainL.Images.SetKeyName(4, "urllink");
            this.ilMainL.Images.SetKeyName(5, "tag");
            // 
            // tvFolder
            // 
            this.tvFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFolder.HideSelection = false;
            this.tvFolder.Location = new System.Drawing.Point(0, 25);
            this.tvFolder.Name = "tvFolder";
            this.tvFolder.Path = null;
            this.tvFolder.Size = new System.Drawing.Size(199, 327);
            this.tvFolder.TabIndex = 0;
            this.tvFolder.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFolder_BeforeSelect);
            // 
            // mnSidebar
            // 
            this.mnSidebar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSidebarType,
            this.mnSidebarClose});
            this.mnSidebar.Location = new System.Drawing.Point(0, 0);
            this.mnSidebar.Name = "mnSidebar";
            this.mnSidebar.Size = new System.Drawing.Size(199, 25);
            this.mnSidebar.TabIndex = 1;
            this.mnSidebar.Text = "menuStrip1";
            // 
            // mnSidebarType
            // 
            this.mnSidebarType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSidebarFolder,
            this.mnSidebarTag});
            this.mnSidebarType.Name = "mnSidebarType";
            this.mnSidebarType.Size = new System.Drawing.Size(27, 21);
            this.mnSidebarType.Text = "_";
            // 
            // mnSidebarFolder
            // 
            this.mnSidebarFolder.Name = "mnSidebarFolder";
            this.mnSidebarFolder.Size = new System.Drawing.Size(120, 22);
            this.mnSidebarFolder.Text = "フォルダ";
            this.mnSidebarFolder.Click += new System.EventHandler(this.mnSidebarFolder_Click);
            // 
            // mnSidebarTag
            // 
            this.mnSidebarTag.Name = "mnSidebarTag";
            this.mnSidebarTag.Size = new System.Drawing.Size(120, 22);
            this.mnSidebarTag.Text = "タグ";
            this.mnSidebarTag.Click += new System.EventHandler(this.mnSidebarTag_Click);
            // 
            // mnSidebarClose
            // 
            this.mnSidebarClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnSidebarClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnSidebarClose.Image = ((System.Drawing.Image)(resources.GetObject("mnSidebarClose.Image")));
            this.mnSidebarClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnSidebarClose.Name = "mnSidebarClose";
            this.mnSidebarClose.Size = new System.Drawing.Size(28, 21);
            this.mnSidebarClose.Text = "_";
            this.mnSidebarClose.Click += new System.EventHandler(this.mnSidebarClose_Click);
            // 
            // lvMain
            // 
            this.lvMain.AllowColumnReorder = true;
            this.lvMain.AllowDrop = true;
            this.lvMain.AutoArrange = false;
            this.lvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMain.DoSortByType = false;
            this.lvMain.FullRowSelect = true;
            this.lvMain.GridLines = true;
            this.lvMain.HideSelection = false;
            this.lvMain.LabelEdit = true;
            this.lvMain.LargeImageList = this.ilMainL;
            this.lvMain.Location = new System.Drawing.Point(0, 0);
            this.lvMain.Name = "lvMain";
            this.lvMain.OwnerDraw = true;
            this.lvMain.ShowItemToolTips = true;
            this.lvMain.Size = new System.Drawing.Size(478, 352);
            this.lvMain.SmallImageList = this.ilMainS;
            this.lvMain.TabIndex = 0;
            this.lvMain.UseCompatibleStateImageBehavior = false;
            this.lvMain.View = System.Windows.Forms.View.Tile;
            this.lvMain.ItemActivate += new System.EventHandler(this.ListView_ItemActivate);
            this.lvMain.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvMain_AfterLabelEdit);
            this.lvMain.SelectedIndexChanged += new System.EventHandler(this.ListView_SelectedIndexChanged);
            this.lvMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvMain_MouseUp);
            this.lvMain.AfterSubLabelEdit += new TelviMex.Cow.ExtendedListView.SubLabelEditEventHandler(this.lvMain_AfterSubLabelEdit);
            this.lvMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvMain_DragDrop);
            this.lvMain.BeforeSubLabelEdit += new TelviMex.Cow.ExtendedListView.SubLabelEditEventHandler(this.lvMain_BeforeSubLabelEdit);
            this.lvMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvMain_MouseDown);
            this.lvMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListView_DragEnter);
            this.lvMain.DragLeave += new System.EventHandler(this.ListView_DragLeave);
            this.lvMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvMain_KeyDown);
            this.lvMain.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvMain_ItemDrag);
            this.lvMain.DragOver += new System.Windows.Forms.DragEventHandler(this.ListView_DragOver);
            // 
            // ilMainS
            // 
            this.ilMainS.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMainS.ImageStream")));
            this.ilMainS.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMainS.Images.SetKeyName(0, "file");
            this.ilMainS.Images.SetKeyName(1, "dir");
            this.ilMainS.Images.SetKeyName(2, "filelink");
            this.ilMainS.Images.SetKeyName(3, "dirlink");
            this.ilMainS.Images.SetKeyName(4, "urllink");
            this.ilMainS.Images.SetKeyName(5, "tag");
            this.ilMainS.Images.SetKeyName(6, "asc");
            this.ilMainS.Images.SetKeyName(7, "desc");
            // 
            // tlMenu
            // 
            this.tlMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.tlMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.tlMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnView,
            this.mnTag,
            this.mnOpt});
            this.tlMenu.Location = new System.Drawing.Point(3, 25);
            this.tlMenu.Name = "tlMenu";
            this.tlMenu.Size = new System.Drawing.Size(189, 25);
            this.tlMenu.Stretch = false;
            this.tlMenu.TabIndex = 2;
            this.tlMenu.Text = "menuStrip1";
            // 
            // mnView
            // 
            this.mnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnViewNavibar,
            this.mnViewStatusBar,
            this.mnViewFilterBar,
            this.toolStripSeparator3,
            this.mnViewFolderBar,
            this.mnViewTagBar,
            this.toolStripSeparator4,
            this.mnViewTile,
            this.mnViewDetail,
            this.toolStripSeparator2,
            this.mnViewRefresh});
            this.mnView.Name = "mnView";
            this.mnView.Size = new System.Drawing.Size(60, 21);
            this.mnView.Text = "表示(&V)";
            // 
            // mnViewNavibar
            // 
            this.mnViewNavibar.Image = ((System.Drawing.Image)(resources.GetObject("mnViewNavibar.Image")));
            this.mnViewNavibar.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnViewNavibar.Name = "mnViewNavibar";
            this.mnViewNavibar.Size = new System.Drawing.Size(185, 22);
            this.mnViewNavibar.Text = "ナビバー(&N)";
            this.mnViewNavibar.Click += new System.EventHandler(this.mnViewNavibar_Click);
            // 
            // mnViewStatusBar
            // 
            this.mnViewStatusBar.Image = ((System.Drawing.Image)(resources.GetObject("mnViewStatusBar.Image")));
            this.mnViewStatusBar.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnViewStatusBar.Name = "mnViewStatusBar";
            this.mnViewStatusBar.Size = new System.Drawing.Size(185, 22);
            this.mnViewStatusBar.Text = "ステータスバー(&B)";
            this.mnViewStatusBar.Click += new System.EventHandler(this.mnViewStatusBar_Click);
            // 
            // mnViewFilterBar
            // 
            this.mnViewFilterBar.Image = ((System.Drawing.Image)(resources.GetObject("mnViewFilterBar.Image")));
            this.mnViewFilterBar.Name = "mnViewFilterBar";
            this.mnViewFilterBar.Size = new System.Drawing.Size(185, 22);
            this.mnViewFilterBar.Text = "フィルタバー(&L)";
            this.mnViewFilterBar.Click += new System.EventHandler(this.mnViewFilterBar_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(182, 6);
            // 
            // mnViewFolderBar
            // 
            this.mnViewFolderBar.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnViewFolderBar.Name = "mnViewFolderBar";
            this.mnViewFolderBar.Size = new System.Drawing.Size(185, 22);
            this.mnViewFolderBar.Text = "フォルダバー(&F)";
            this.mnViewFolderBar.Click += new System.EventHandler(this.mnViewFolderBar_Click);
            // 
            // mnViewTagBar
            // 
            this.mnViewTagBar.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnViewTagBar.Name = "mnViewTagBar";
            this.mnViewTagBar.Size = new System.Drawing.Size(185, 22);
            this.mnViewTagBar.Text = "タグバー(&T)";
            this.mnViewTagBar.Click += new System.EventHandler(this.mnViewTagBar_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(182, 6);
            // 
            // mnViewTile
            // 
            this.mnViewTile.Name = "mnViewTile";
            this.mnViewTile.Size = new System.Drawing.Size(185, 22);
            this.mnViewTile.Text = "並べて表示(&S)";
            this.mnViewTile.Click += new System.EventHandler(this.mnViewTile_Click);
            // 
            // mnViewDetail
            // 
            this.mnViewDetail.Name = "mnViewDetail";
            this.mnViewDetail.Size = new System.Drawing.Size(185, 22);
            this.mnViewDetail.Text = "詳細表示(&D)";
            this.mnViewDetail.Click += new System.EventHandler(this.mnViewDetail_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // mnViewRefresh
            // 
            this.mnViewRefresh.Name = "mnViewRefresh";
            this.mnViewRefresh.ShortcutKeyDisplayString = "";
            this.mnViewRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnViewRefresh.Size = new System.Drawing.Size(185, 22);
            this.mnViewRefresh.Text = "最新の情報に更新";
            this.mnViewRefresh.Click += new System.EventHandler(this.mnViewRefresh_Click);
            // 
            // mnTag
            // 
            this.mnTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnTagDisable,
            this.mnTagShowItem,
            this.mnTagHideItem,
            this.mnTagHideTag});
            this.mnTag.Name = "mnTag";
            this.mnTag.Size = new System.Drawing.Size(59, 21);
            this.mnTag.Text = "タグ(&T)";
            // 
            // mnTagDisable
            // 
            this.mnTagDisable.Name = "mnTagDisable";
            this.mnTagDisable.Size = new System.Drawing.Size(226, 22);
            this.mnTagDisable.Text = "タグを表示しない(&D)";
            this.mnTagDisable.Click += new System.EventHandler(this.mnTagDisable_Click);
            // 
            // mnTagShowItem
            // 
            this.mnTagShowItem.Name = "mnTagShowItem";
            this.mnTagShowItem.Size = new System.Drawing.Size(226, 22);
            this.mnTagShowItem.Text = "タグ・アイテムを表示する(&N)";
            this.mnTagShowItem.ToolTipText = "タグがついたアイテムも全て表示します";
            this.mnTagShowItem.Click += new System.EventHandler(this.mnTagShowItem_Click);
            // 
            // mnTagHideItem
            // 
            this.mnTagHideItem.Name = "mnTagHideItem";
            this.mnTagHideItem.Size = new System.Drawing.Size(226, 22);
            this.mnTagHideItem.Text = "タグつきアイテムを隠す(&G)";
            this.mnTagHideItem.ToolTipText = "タグのついたアイテムは表示しません。ただしタグフォルダは全て表示します。";
            this.mnTagHideItem.Click += new System.EventHandler(this.mnTagHideItem_Click);
            // 
            // mnTagHideTag
            // 
            this.mnTagHideTag.Name = "mnTagHideTag";
            this.mnTagHideTag.Size = new System.Drawing.Size(226, 22);
            this.mnTagHideTag.Text = "タグも隠す(&X)";
            this.mnTagHideTag.ToolTipText = "タグのついたタグも表示しません";
            this.mnTagHideTag.Click += new System.EventHandler(this.mnTagHideTag_Click);
            // 
            // mnOpt
            // 
            this.mnOpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnOptOption,
            this.mnOptAbout});
            this.mnOpt.Name = "mnOpt";
            this.mnOpt.Size = new System.Drawing.Size(60, 21);
            this.mnOpt.Text = "設定(&O)";
            // 
            // mnOptOption
            // 
            this.mnOptOption.Image = ((System.Drawing.Image)(resources.GetObject("mnOptOption.Image")));
            this.mnOptOption.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnOptOption.Name = "mnOptOption";
            this.mnOptOption.Size = new System.Drawing.Size(204, 22);
            this.mnOptOption.Text = "設定(&O)...";
            this.mnOptOption.ToolTipText = "各種設定を行います";
            this.mnOptOption.Click += new System.EventHandler(this.mnOptOption_Click);
            // 
            // mnOptAbout
            // 
            this.mnOptAbout.Name = "mnOptAbout";
            this.mnOptAbout.Size = new System.Drawing.Size(204, 22);
            this.mnOptAbout.Text = "このソフトについて(&A)...";
            this.mnOptAbout.Click += new System.EventHandler(this.mnOptAbout_Click);
            // 
            // tlNavigate
            // 
            this.tlNavigate.Dock = System.Windows.Forms.DockStyle.None;
            this.tlNavigate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnHistoryBack,
            this.mnHistoryForward,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.txLocation,
            this.btPathGo,
            this.btPathUp});
            this.tlNavigate.Location = new System.Drawing.Point(3, 0);
            this.tlNavigate.Name = "tlNavigate";
            this.tlNavigate.Size = new System.Drawing.Size(378, 25);
            this.tlNavigate.TabIndex = 0;
            // 
            // mnHistoryBack
            // 
            this.mnHistoryBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnHistoryBack.Image = ((System.Drawing.Image)(resources.GetObject("mnHistoryBack.Image")));
            this.mnHistoryBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnHistoryBack.Name = "mnHistoryBack";
            this.mnHistoryBack.Size = new System.Drawing.Size(32, 22);
            this.mnHistoryBack.Text = "履歴：戻る";
            this.mnHistoryBack.ButtonClick += new System.EventHandler(this.History_ButtonClick);
            this.mnHistoryBack.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.History_DropDownItemClicked);
            // 
            // mnHistoryForward
            // 
            this.mnHistoryForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnHistoryForward.Image = ((System.Drawing.Image)(resources.GetObject("mnHistoryForward.Image")));
            this.mnHistoryForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnHistoryForward.Name = "mnHistoryForward";
            this.mnHistoryForward.Size = new System.Drawing.Size(32, 22);
            this.mnHistoryForward.Text = "履歴：進む";
            this.mnHistoryForward.ButtonClick += new System.EventHandler(this.History_ButtonClick);
            this.mnHistoryForward.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.History_DropDownItemClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(70, 22);
            this.toolStripLabel1.Text = "アドレス(&D)";
            // 
            // txLocation
            // 
            this.txLocation.Name = "txLocation";
            this.txLocation.Size = new System.Drawing.Size(180, 25);
            this.txLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txLocation_KeyDown);
            // 
            // btPathGo
            // 
            this.btPathGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btPathGo.Image = ((System.Drawing.Image)(resources.GetObject("btPathGo.Image")));
            this.btPathGo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btPathGo.Name = "btPathGo";
            this.btPathGo.Size = new System.Drawing.Size(23, 22);
            this.btPathGo.Text = "移動";
            this.btPathGo.Click += new System.EventHandler(this.btPathGo_Click);
            // 
            // btPathUp
            // 
            this.btPathUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btPathUp.Image = ((System.Drawing.Image)(resources.GetObject("btPathUp.Image")));
            this.btPathUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btPathUp.Name = "btPathUp";
            this.btPathUp.Size = new System.Drawing.Size(23, 22);
            this.btPathUp.Text = "上の階層へ";
            this.btPathUp.Click += new System.EventHandler(this.btPathUp_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.laStatus});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 427);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(681, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // laStatus
            // 
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(106, 17);
            this.laStatus.Text = "TelviMex Ver 1.0";
            // 
            // ctxItem
            // 
            this.ctxItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnCtxItemOpen,
            this.toolStripSeparator8,
            this.mnCtxItemDelete,
            this.toolStripSeparator7,
            this.mnCtxItemProperty});
            this.ctxItem.Name = "ctxItem";
            this.ctxItem.Size = new System.Drawing.Size(132, 82);
            this.ctxItem.Text = "ファイル(&F)";
            // 
            // mnCtxItemOpen
            // 
            this.mnCtxItemOpen.Name = "mnCtxItemOpen";
            this.mnCtxItemOpen.Size = new System.Drawing.Size(131, 22);
            this.mnCtxItemOpen.Text = "開く";
            this.mnCtxItemOpen.Click += new System.EventHandler(this.mnFileOpen_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(128, 6);
            // 
            // mnCtxItemDelete
            // 
            this.mnCtxItemDelete.Name = "mnCtxItemDelete";
            this.mnCtxItemDelete.Size = new System.Drawing.Size(131, 22);
            this.mnCtxItemDelete.Text = "削除(&D)";
            this.mnCtxItemDelete.Click += new System.EventHandler(this.mnFileDelete_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(128, 6);
            // 
            // mnCtxItemProperty
            // 
            this.mnCtxItemProperty.Name = "mnCtxItemProperty";
            this.mnCtxItemProperty.Size = new System.Drawing.Size(131, 22);
            this.mnCtxItemProperty.Text = "プロパティ";
            this.mnCtxItemProperty.Click += new System.EventHandler(this.mnFileProperty_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // gerToolStripMenuItem
            // 
            this.gerToolStripMenuItem.Name = "gerToolStripMenuItem";
            this.gerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.gerToolStripMenuItem.Text = "ger";
            // 
            // ctxDrop
            // 
            this.ctxDrop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxDropMove,
            this.ctxDropCopy,
            this.ctxDropLink,
            this.toolStripSeparator6,
            this.ctxDropCancel});
            this.ctxDrop.Name = "ctxDrop";
            this.ctxDrop.Size = new System.Drawing.Size(153, 120);
            // 
            // ctxDropMove
            // 
            this.ctxDropMove.Name = "ctxDropMove";
            this.ctxDropMove.Size = new System.Drawing.Size(152, 22);
            this.ctxDropMove.Text = "移動";
            this.ctxDropMove.Click += new System.EventHandler(this.ctxDropMove_Click);
            // 
            // ctxDropCopy
            // 
            this.ctxDropCopy.Name = "ctxDropCopy";
            this.ctxDropCopy.Size = new System.Drawing.Size(152, 22);
            this.ctxDropCopy.Text = "コピー";
            this.ctxDropCopy.Click += new System.EventHandler(this.ctxDropCopy_Click);
            // 
            // ctxDropLink
            // 
            this.ctxDropLink.Name = "ctxDropLink";
            this.ctxDropLink.Size = new System.Drawing.Size(152, 22);
            this.ctxDropLink.Text = "リンク";
            this.ctxDropLink.Click += new System.EventHandler(this.ctxDropLink_Click);
            // 
            // ctxDropCancel
            // 
            this.ctxDropCancel.Name = "ctxDropCancel";
            this.ctxDropCancel.Size = new System.Drawing.Size(152, 22);
            this.ctxDropCancel.Text = "キャンセル";
            this.ctxDropCancel.Click += new System.EventHandler(this.ctxDropCancel_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(681, 449);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnSidebar;
            this.Name = "MainForm";
            this.Text = "Form1";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tlFilter.ResumeLayout(false);
            this.tlFilter.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.mnSidebar.ResumeLayout(false);
            this.mnSidebar.PerformLayout();
            this.tlMenu.ResumeLayout(false);
            this.tlMenu.PerformLayout();
            this.tlNavigate.ResumeLayout(false);
            this.tlNavigate.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ctxItem.ResumeLayout(false);
            this.ctxDrop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip tlNavigate;
        private System.Windows.Forms.ToolStripTextBox txLocation;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private TelviMex.Cow.ExtendedListView.ListViewEx lvMain;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private FolderTreeView tvFolder;
        private System.Windows.Forms.MenuStrip mnSidebar;
        private System.Windows.Forms.ToolStripMenuItem mnSidebarType;
        private System.Windows.Forms.ToolStripMenuItem mnSidebarClose;
        private System.Windows.Forms.ToolStripMenuItem mnSidebarFolder;
        private System.Windows.Forms.ToolStripMenuItem mnSidebarTag;
        private TelviMex.Cow.ExtendedListView.ListViewEx lvTag;
        private System.Windows.Forms.ToolStripButton btPathUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btPathGo;
        private System.Windows.Forms.ToolStripMenuItem mnViewStatusBar;
        private System.Windows.Forms.ToolStripMenuItem mnViewFolderBar;
        private System.Windows.Forms.ToolStripMenuItem mnViewTagBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnViewTile;
        private System.Windows.Forms.ToolStripMenuItem mnViewDetail;
        private System.Windows.Forms.ImageList ilMainS;
        private System.Windows.Forms.ToolStripMenuItem mnOptOption;
        private System.Windows.Forms.ToolStrip tlFilter;
        private System.Windows.Forms.ToolStripTextBox txFilter;
        private System.Windows.Forms.ToolStripButton btFilterStop;
        private System.Windows.Forms.ToolStripDropDownButton btFilterType;
        private System.Windows.Forms.ToolStripMenuItem mnFilterByName;
        private System.Windows.Forms.ToolStripMenuItem mnFilterByTag;
        private System.Windows.Forms.ToolStripMenuItem mnFilterByJs;
        private System.Windows.Forms.ToolStripLabel laFilter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripMenuItem mnViewFilterBar;
        private System.Windows.Forms.ToolStripButton btFilterRun;
        private System.Windows.Forms.ToolStripStatusLabel laStatus;
        private System.Windows.Forms.ContextMenuStrip ctxItem;
        private System.Windows.Forms.ToolStripMenuItem mnCtxItemOpen;
        private System.Windows.Forms.ToolStripMenuItem mnCtxItemProperty;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnViewRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnCtxItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSplitButton mnHistoryBack;
        private System.Windows.Forms.ToolStripSplitButton mnHistoryForward;
        private System.Windows.Forms.ToolStripMenuItem mnOptAbout;
        private System.Windows.Forms.ImageList ilMainL;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.MenuStrip tlMenu;
        private System.Windows.Forms.ToolStripMenuItem mnView;
        private System.Windows.Forms.ToolStripMenuItem gerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnOpt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnFilterOutput;
        private System.Windows.Forms.ToolStripMenuItem mnViewNavibar;
        private System.Windows.Forms.ToolStripMenuItem mnTag;
        private System.Windows.Forms.ToolStripMenuItem mnTagShowItem;
        private System.Windows.Forms.ToolStripMenuItem mnTagHideItem;
        private System.Windows.Forms.ToolStripMenuItem mnTagHideTag;
        private System.Windows.Forms.ToolStripMenuItem mnTagDisable;
        private System.Windows.Forms.ContextMenuStrip ctxDrop;
        private System.Windows.Forms.ToolStripMenuItem ctxDropMove;
        private System.Windows.Forms.ToolStripMenuItem ctxDropCopy;
        private System.Windows.Forms.ToolStripMenuItem ctxDropLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem ctxDropCancel;
    }
}
