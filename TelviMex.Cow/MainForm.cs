/*
 * Runs the main window of a file and tag browser. It turns Core's navigation results into the
 * folder tree, the location box, the history drop-downs and two list views, and lets the user
 * open, rename, delete, retag and drag items. The usual path is navigate, then core.navigate, then
 * onDirectoryChanged and onLocationChanged, then updateListView, which calls lvMain_addItem for
 * each item; that step applies the tag display mode, the tag-navigation check and the active
 * IFilter. Changes that Core reports arrive as events that are queued onto lvMain's thread and
 * drained by core_ItemAdded, core_ItemUpdated and core_ItemRemoved. Each UI mode lives in a
 * mediator's State. loadSettings sets those states when the form starts, and saveSettings reads
 * them back when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using TelviMex.Cow.ZenleBex;
using TelviMex.Cow.Filter;
using TelviMex.Cow.History;

using TelviMex.Cow.ExtendedListView;
using System.Runtime.InteropServices;

namespace TelviMex.Cow
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Show and hide values used as the states of statusMediator and naviMediator.
        /// </summary>
        class State
        {
            public const int Show = 0;
            public const int Hide = 1;
            public const int Count = 2;
        }

        /// <summary>
        /// Which panel fills the left side of splitContainer1. loadSettings accepts a stored value
        /// only from None up to, but not including, Count, so a stored 3 or -1 leaves the sidebar
        /// in its designer state.
        /// </summary>
        class SidebarState
        {
            public const int None = 0;
            public const int Folder = 1;
            public const int Tag = 2;
            public const int Count = 3;
        }

        /// <summary>
        /// Filter bar modes. Hide hides the bar, Show shows it with no filter applied, and Active
        /// also enables the stop button and turns the text box green. The values are not ordered by
        /// strength, so saveSettings treats every value except Hide as shown.
        /// </summary>
        class FilterState
        {
            public const int Hide = 0;
            public const int Show = 1;
            public const int Active = 2;
        }

        /// <summary>
        /// Selects which factory runFilter uses to turn txFilter's text into an IFilter; these are
        /// the states of filterTypeMediator.
        /// </summary>
        class FilterType
        {
            public const int Name = 0;
            public const int Tag = 1;
            public const int Js = 2;
        }

        /// <summary>
        /// The numeric order is relied on. updateListView and core_ItemAdded hide tagged items at
        /// HideItem and above, and hide tagged tags only at HideTag. A stored value outside 0 to 3
        /// falls back to ShowItem.
        /// </summary>
        class TagDispMode
        {
            public const int Disable = 0;
            public const int ShowItem = 1;
            public const int HideItem = 2;
            public const int HideTag = 3;
        }

        /// <summary>
        /// Column keys for lvMain, looked up through ColumnsEx. They also form the setting keys
        /// ListColSize plus the name, and ListViewEx_ItemUpdated maps each key to an Item field.
        /// </summary>
        class ColumnName
        {
            public const string Name = "Name";
            public const string Size = "Size";
            public const string Tag = "Tag";
            public const string Type = "Type";
            public const string Update = "Update";

            /// <summary>
            /// Lists the keys in the same order in which init adds the columns.
            /// </summary>
            public static string[] Names = { Name, Size, Tag, Type, Update };
        }

        /// <summary>
        /// The data format under which lvMain_ItemDrag stores the selected ListViewItemTag array.
        /// Its presence marks a drag from this window, which DragOver and both DragDrop handlers
        /// treat as tagging rather than as a file drop.
        /// </summary>
        const string DND_TELVIMEX_ITEMS = "TelviMexItems";


        #region declarations
        // COMコンポーネント
        private Core core;

        // 設定
        private TelviMexCfg setting;

        // ツールパネル
        private Dictionary<string, ToolStripPanel> toolStripPanelMapping;

        // UI状態をコントロールします
        private UIMediator sidebarMediator;
        /// <summary>
        /// The status bar's shown state. ListView_SelectedIndexChanged reads it to skip status text
        /// updates while the bar is hidden.
        /// </summary>
        private UIMediator statusMediator;
        /// <summary>
        /// Holds a FilterState value. The stop button and the text box colour follow it, and
        /// saveSettings derives FilterBarShow from it.
        /// </summary>
        private UIMediator filterMediator;
        private UIMediator filterTypeMediator;
        private UIMediator naviMediator;
        /// <summary>
        /// Its State holds a View enum value cast to int, and saveSettings stores it as the
        /// ListView setting.
        /// </summary>
        private UIMediator viewMediator;
        /// <summary>
        /// Its State holds a TagDispMode value, which every list rebuild and every added item
        /// consult.
        /// </summary>
        private UIMediator tagDispMediator;


        // debug用
        private TinyLogger dbg;

        // ファイラのフィルタ
        private IFilter filter;

        // ヒストリー
        private HistoryManager history;

        // フィルタ出力
        private FilterOutput frmFilterOut;

        // 右ボタンでのドラッグ
        private bool isRightButtonDrag;

        // 右ボタンでドロップされたパス
        private string[] droppedPaths;

        #endregion
        #region form init
        /// <summary>
        /// The order matters. The controls must exist before init wires events and mediator rules
        /// to them, and loadSettings sets mediator states and navigates, which needs core and
        /// history from init.
        /// </summary>
        public MainForm()
        {
            // Creates the controls and wires the designer's event handlers.
            InitializeComponent();
            init();
            loadSettings();
        }

        /// <summary>
        /// Creates core, the settings, the mediators and the history, wires core's change events,
        /// adds the list columns and their comparers, and registers every mediator rule. No
        /// navigation happens here.
        /// </summary>
        private void init()
        {
            #region init fields
            // Logger for the file name Debug.log; the drag and mouse handlers write trace lines to
            // it.
            dbg = new TinyLogger("Debug.log");
            dbg.p("### TelviMex起動 ###");
            
            core = new Core();
            // The watcher's changes to the item lists are made on lvMain's thread, which reads them.
            core.SynchronizingObject = lvMain;
            // Each handler only posts the real handler to lvMain's thread with BeginInvoke and
            // returns at once. By the time the posted handler runs, the matching queue on core may
            // hold several items, so each handler drains its whole queue.
            core.ItemAdded += delegate(object o, EventArgs e)
            {
                lvMain.BeginInvoke(new EventHandler(core_ItemAdded), o, e);
            };
            core.ItemUpdated += delegate(object o, EventArgs e)
            {
                lvMain.BeginInvoke(new EventHandler(core_ItemUpdated), o, e);
            };
            core.ItemRemoved += delegate(object o, EventArgs e)
            {
                lvMain.BeginInvoke(new EventHandler(core_ItemRemoved), o, e);
            };

            // The shared settings object. saveSettings writes into it and calls Save, and the
            // Option dialog is given the same object.
            setting = TelviMexCfg.Default;

            //
            toolStripPanelMapping = new Dictionary<string, ToolStripPanel>();

            // UI状態をコントロールします
            sidebarMediator = new UIMediator();
            // Each mediator pairs a control with a handler per state value through addRule, plus
            // an optional handler given to setDefault.
            statusMediator = new UIMediator();
            naviMediator = new UIMediator();
            viewMediator = new UIMediator();
            filterMediator = new UIMediator();
            filterTypeMediator = new UIMediator();
            tagDispMediator = new UIMediator();

            // ヒストリー
            history = new HistoryManager();
            // history_Changed rebuilds the back and forward drop-downs whenever the history moves.
            history.Changed += history_Changed;

            // asyncプロセスナビゲート中は再ナビゲートしない
            isNavigating = false;

            #endregion

            // ListView columns
            lvMain.AddColumn(ColumnName.Name, "名前", false, true, 120);
            // The names given here are the ColumnName keys that later code looks up through
            // ColumnsEx and uses to build setting keys.
            lvMain.AddColumn(ColumnName.Size, "サイズ", true, false, 60);
            lvMain.AddColumn(ColumnName.Tag, "タグ", false, true, 80);
            lvMain.AddColumn(ColumnName.Type, "種類", false, false, 150);
            lvMain.AddColumn(ColumnName.Update, "更新日", false, false, 150);

            // The tag list has only a name column.
            lvTag.AddColumn(ColumnName.Name, "名前", false, false, 100);

            // compare
            lvMain.ColumnsEx[ColumnName.Size].Comparer = delegate(ListViewItem x, ListViewItem y)
            {
                // Sorts by byte length rather than by the formatted Size text, reducing the
                // difference to -1, 0 or 1. For example, 2048 against 512 gives 1536, so 1.
                long xs = (x.Tag as ListViewItemTag).item.Length;
                long ys = (y.Tag as ListViewItemTag).item.Length;
                long ret = xs - ys;
                return (ret > 0) ? 1 : ((ret == 0) ? 0 : -1);
            };
            // Compares tick counts of UpdateDate rather than the UpdateDateS text, so the sort is
            // chronological whatever the display format is.
            lvMain.ColumnsEx[ColumnName.Update].Comparer = delegate(ListViewItem x, ListViewItem y)
            {
                DateTime xd = (x.Tag as ListViewItemTag).item.UpdateDate;
                DateTime yd = (y.Tag as ListViewItemTag).item.UpdateDate;
                long ret = xd.Ticks - yd.Ticks;
                return (ret > 0) ? 1 : ((ret == 0) ? 0 : -1);
            };

            // フォルダビューのルートを追加
            tvFolder.InitRootNodes();

            // MessageBoxExの標準のアプリケーション名(タイトル)を指定する。
            MessageBoxEx.AppName = "タグマスター";

            
            #region UI: mediators

            //
            // sidebar以下の表示モード
            //

            sidebarMediator.setDefault(splitContainer1, delegate(object obj)
            {
                (obj as SplitContainer).Panel1Collapsed = false;
            });
            // With no sidebar, Panel1 is collapsed so lvMain takes the full width. Every other
            // state reaches the default, which expands it again.
            sidebarMediator.addRule(splitContainer1, SidebarState.None, delegate(object obj)
            {
                (obj as SplitContainer).Panel1Collapsed = true;
            });

            // フォルダツリー
            sidebarMediator.setDefault(tvFolder, UIMediator.ControlInvisible);
            // tvFolder and lvTag both fill Panel1 below the menu strip, so only the one belonging
            // to the current state is made visible.
            sidebarMediator.addRule(tvFolder, SidebarState.Folder, UIMediator.ControlVisible);
            sidebarMediator.setDefault(mnViewFolderBar, UIMediator.ToolStripUncheck);
            sidebarMediator.addRule(mnViewFolderBar, SidebarState.Folder, UIMediator.ToolStripCheck);
            sidebarMediator.setDefault(mnSidebarFolder, UIMediator.ToolStripUncheck);
            sidebarMediator.addRule(mnSidebarFolder, SidebarState.Folder, UIMediator.ToolStripCheck);
            // The drop-down caption names the current panel. Neither a rule for None nor a default
            // is registered for it here.
            sidebarMediator.addRule(mnSidebarType, SidebarState.Folder, delegate(object obj)
            {
                (obj as ToolStripMenuItem).Text = "フォルダ";
            });

            // タグリスト
            sidebarMediator.setDefault(lvTag, UIMediator.ControlInvisible);
            sidebarMediator.addRule(lvTag, SidebarState.Tag, UIMediator.ControlVisible);
            sidebarMediator.setDefault(mnViewTagBar, UIMediator.ToolStripUncheck);
            sidebarMediator.addRule(mnViewTagBar, SidebarState.Tag, UIMediator.ToolStripCheck);
            sidebarMediator.setDefault(mnSidebarTag, UIMediator.ToolStripUncheck);
            sidebarMediator.addRule(mnSidebarTag, SidebarState.Tag, UIMediator.ToolStripCheck);
            sidebarMediator.addRule(mnSidebarType, SidebarState.Tag, delegate(object obj)
            {
                (obj as ToolStripMenuItem).Text = "タグ";
            });

            // ステータスバー
            statusMediator.addRule(statusStrip1, State.Hide, UIMediator.ControlInvisible);
            // Both states have explicit rules and there is no default, so every value this form
            // sets is covered.
            statusMediator.addRule(statusStrip1, State.Show, UIMediator.ControlVisible);
            statusMediator.addRule(mnViewStatusBar, State.Hide, UIMediator.ToolStripUncheck);
            statusMediator.addRule(mnViewStatusBar, State.Show, UIMediator.ToolStripCheck);

            // View-Tile/Detail
            viewMediator.addRule(lvMain, (int)View.Tile, delegate(object obj)
            {
                (obj as ListView).View = View.Tile;
            });
            // Rules exist only for Tile and Details. loadSettings may set LargeIcon, SmallIcon or
            // List from settings, and for those values the list view gets no rule here and both
            // menu items take their unchecked default.
            viewMediator.setDefault(mnViewTile, UIMediator.ToolStripUncheck);
            viewMediator.addRule(mnViewTile, (int)View.Tile, UIMediator.ToolStripCheck);
            viewMediator.addRule(lvMain, (int)View.Details, delegate(object obj)
            {
                (obj as ListView).View = View.Details;
            });
            viewMediator.setDefault(mnViewDetail, UIMediator.ToolStripUncheck);
            viewMediator.addRule(mnViewDetail, (int)View.Details, UIMediator.ToolStripCheck);

            // ナビバー
            naviMediator.addRule(tlNavigate, State.Hide, UIMediator.ControlInvisible);
            // The navigation bar and its menu check follow the same two states as the status bar.
            naviMediator.addRule(tlNavigate, State.Show, UIMediator.ControlVisible);
            naviMediator.addRule(mnViewNavibar, State.Hide, UIMediator.ToolStripUncheck);
            naviMediator.addRule(mnViewNavibar, State.Show, UIMediator.ToolStripCheck);

            // フィルタバー
            filterMediator.setDefault(tlFilter, UIMediator.ControlVisible);
            // Only Hide has a rule, so Show and Active both reach the default and keep the bar
            // visible.
            filterMediator.addRule(tlFilter, FilterState.Hide, UIMediator.ControlInvisible);
            filterMediator.setDefault(mnViewFilterBar, UIMediator.ToolStripCheck);
            filterMediator.addRule(mnViewFilterBar, FilterState.Hide, UIMediator.ToolStripUncheck);
            // フィルタ停止ボタン
            filterMediator.setDefault(btFilterStop, UIMediator.ToolStripDisable);
            // The stop button is enabled only while a filter is applied.
            filterMediator.addRule(btFilterStop, FilterState.Active, UIMediator.ToolStripEnable);
            // フィルタタイプ
            filterTypeMediator.setDefault(mnFilterByName, UIMediator.ToolStripUncheck);
            filterTypeMediator.addRule(mnFilterByName, FilterType.Name, UIMediator.ToolStripCheck);
            filterTypeMediator.setDefault(mnFilterByTag, UIMediator.ToolStripUncheck);
            filterTypeMediator.addRule(mnFilterByTag, FilterType.Tag, UIMediator.ToolStripCheck);
            filterTypeMediator.setDefault(mnFilterByJs, UIMediator.ToolStripUncheck);
            filterTypeMediator.addRule(mnFilterByJs, FilterType.Js, UIMediator.ToolStripCheck);
            // The drop-down's text names the filter type. mnFilterByJs_Click resizes the bar after
            // this text grows.
            filterTypeMediator.addRule(btFilterType, FilterType.Name, delegate(object obj)
            {
                (obj as ToolStripDropDownButton).Text = "名前";
            });
            filterTypeMediator.addRule(btFilterType, FilterType.Tag, delegate(object obj)
            {
                (obj as ToolStripDropDownButton).Text = "タグ";
            });
            filterTypeMediator.addRule(btFilterType, FilterType.Js, delegate(object obj)
            {
                (obj as ToolStripDropDownButton).Text = "JScript";
            });
            // フィルタの有無による入力ボックスの背景色
            filterMediator.setDefault(txFilter, delegate(object obj)
            {
                (obj as ToolStripTextBox).BackColor = SystemColors.Window;
            });
            // A green box marks that the list is currently filtered. Returning to Show restores
            // the system window colour through the default.
            filterMediator.addRule(txFilter, FilterState.Active, delegate(object obj)
            {
                (obj as ToolStripTextBox).BackColor = Color.LightGreen;
            });

            // タグ表示の方針
            tagDispMediator.setDefault(mnTagDisable, UIMediator.ToolStripUncheck);
            // Each tag mode checks exactly one of the four menu items, so the menu behaves as a
            // radio group.
            tagDispMediator.addRule(mnTagDisable, TagDispMode.Disable, UIMediator.ToolStripCheck);
            tagDispMediator.setDefault(mnTagShowItem, UIMediator.ToolStripUncheck);
            tagDispMediator.addRule(mnTagShowItem, TagDispMode.ShowItem, UIMediator.ToolStripCheck);
            tagDispMediator.setDefault(mnTagHideItem, UIMediator.ToolStripUncheck);
            tagDispMediator.addRule(mnTagHideItem, TagDispMode.HideItem, UIMediator.ToolStripCheck);
            tagDispMediator.setDefault(mnTagHideTag, UIMediator.ToolStripUncheck);
            tagDispMediator.addRule(mnTagHideTag, TagDispMode.HideTag, UIMediator.ToolStripCheck);

            #endregion


            #region prototype
            // Shared formatting for LabelItem and CheckBoxItem instances. The label font is the
            // form's font with a regular style.
            LabelItem.Prototype.Font = new Font(this.Font, FontStyle.Regular);
            LabelItem.Prototype.Padding = new Padding(0, 8, 0, 5);

            CheckBoxItem.Prototype.Padding = new Padding(13, 2, 0, 1);
            #endregion
        }

        #endregion

        /// <summary>
        /// Applies stored settings after init: window bounds, tool strip panels and positions, list
        /// view mode and column widths, the sidebar, the bars, the tag mode and the core options.
        /// It ends with the first navigation.
        /// </summary>
        private void loadSettings()
        {
            // for upgrade
            if (setting.IsFirstRun) {
                // copy setting
                setting.Upgrade();

                // save
                setting.IsFirstRun = false;
            }

            // save last window state
            this.StartPosition = FormStartPosition.Manual;
            // The saved left and top are applied as stored, because StartPosition is set to Manual
            // just above.
            this.Left = setting.MainWndLeft;
            this.Top = setting.MainWndTop;
            // The width and height never go below MinimumSize, whatever was stored.
            this.Width = Math.Max(setting.MainWndWidth, this.MinimumSize.Width);
            this.Height = Math.Max(setting.MainWndHeight, this.MinimumSize.Height);
            // Only Normal (0) through Maximized (2) are accepted. Any other stored number leaves
            // the window state unchanged.
            if (setting.MainWndState >= (int)FormWindowState.Normal && setting.MainWndState <= (int)FormWindowState.Maximized)
            {
                this.WindowState = (FormWindowState)setting.MainWndState;
            }

            // toolstrip panel capacity map
            toolStripPanelMapping.Add("top", toolStripContainer1.TopToolStripPanel);
            // These keys are the strings stored in NaviBarPosPanel, FilterBarPosPanel and
            // MenuBarPosPanel, and saveSettings writes the same keys back.
            toolStripPanelMapping.Add("left", toolStripContainer1.LeftToolStripPanel);
            toolStripPanelMapping.Add("bottom", toolStripContainer1.BottomToolStripPanel);
            toolStripPanelMapping.Add("right", toolStripContainer1.RightToolStripPanel);
            // toolstrip panel cleanup
            foreach (KeyValuePair<string, ToolStripPanel> kv in toolStripPanelMapping)
            {
                // Emptying all four panels first means each bar is placed only by the Join calls
                // below, according to its saved panel.
                kv.Value.Controls.Clear();
            }

            // 各toolstrip parameters
            tlNavigate.Visible = setting.NaviBarShow;
            if (toolStripPanelMapping.ContainsKey(setting.NaviBarPosPanel))
                toolStripPanelMapping[setting.NaviBarPosPanel].Join(tlNavigate,
                    new Point(setting.NaviBarPosLeft, setting.NaviBarPosTop));
            // A stored width of zero or less keeps the designer width of the location box.
            if (setting.NaviBarLocWidth > 0)
                this.txLocation.Width = setting.NaviBarLocWidth;
            tlFilter.Visible = setting.FilterBarShow;
            if (toolStripPanelMapping.ContainsKey(setting.FilterBarPosPanel))
                toolStripPanelMapping[setting.FilterBarPosPanel].Join(tlFilter,
                    new Point(setting.FilterBarPosLeft, setting.FilterBarPosTop));
            tlMenu.Visible = setting.MenuBarShow;
            // Mono takes the left padding off the menu bar twice, which leaves its last menu no room.
            tlMenu.Padding = new Padding(0, tlMenu.Padding.Top, tlMenu.Padding.Right, tlMenu.Padding.Bottom);
            if (toolStripPanelMapping.ContainsKey(setting.MenuBarPosPanel))
                toolStripPanelMapping[setting.MenuBarPosPanel].Join(tlMenu,
                    new Point(setting.MenuBarPosLeft, setting.MenuBarPosTop));
            this.tlNavigate.Location = new Point(setting.NaviBarPosLeft, setting.NaviBarPosTop);
            this.tlFilter.Location = new Point(setting.FilterBarPosLeft, setting.FilterBarPosTop);
            this.tlMenu.Location = new Point(setting.MenuBarPosLeft, setting.MenuBarPosTop);

            // File ListView view: tile mode or file detail mode
            this.viewMediator.State = (setting.ListView >= (int)View.LargeIcon && setting.ListView <= (int)View.Tile) ?
                setting.ListView : (int)View.LargeIcon;

            // Sort with type or not
            this.lvMain.DoSortByType = setting.ListSortWithType;

            // File ListView column width
            for (int i = 0; i < this.lvMain.Columns.Count; i++)
            {
                // Reads keys such as ListColSizeName and ListColSizeSize. A stored width of zero
                // or less keeps the width given in init.
                int width = (int)setting["ListColSize" + this.lvMain.Columns[i].Name];
                if (width > 0)
                    this.lvMain.Columns[i].Width = width;
            }

            // Sidebar width and visibility
            if (setting.SideBar >= SidebarState.None && setting.SideBar < SidebarState.Count)
                this.sidebarMediator.State = setting.SideBar;
            // The splitter is placed only when it is at least 10 px from both edges. With a 681 px
            // container, values from 10 to 670 are accepted.
            if (setting.SideBarWidth >= 10 && setting.SideBarWidth < this.splitContainer1.Width - 10)
                this.splitContainer1.SplitterDistance = setting.SideBarWidth;

            // Status bar visibility
            if (setting.StatusBarShow)
                this.statusMediator.State = State.Show;
            else
                this.statusMediator.State = State.Hide;

            // Navi bar visible
            if (setting.NaviBarShow)
                this.naviMediator.State = State.Show;
            else
                this.naviMediator.State = State.Hide;

            // Filter bar visible
            if (setting.FilterBarShow)
                this.filterMediator.State = FilterState.Show;
            else
                this.filterMediator.State = FilterState.Hide;

            // Filter state
            this.filterTypeMediator.State = FilterType.Tag;
            // Each session starts with no filter and with the Tag filter type, whatever was used
            // before.
            this.filter = new NullFilter();

            // Tag display mode
            int mode = setting.TagDispStyle;
            // Stored values from 0 to 3 are used as they are; anything else falls back to
            // ShowItem.
            if (TagDispMode.Disable <= mode && mode <= TagDispMode.HideTag)
            {
                this.tagDispMediator.State = mode;
            }
            else
            {
                this.tagDispMediator.State = TagDispMode.ShowItem;
            }

            // Tag core settings
            this.core.AutoTagEnabled = setting.AutoTagEnable;
            // The same two core options are re-applied by applySettingManual after the Option
            // dialog.
            this.core.ShowAutoTagAsItem = setting.AutoTagShow;

            // Change current directory
            string path = setting.InitDir;
            // Falls back to c:\ when no start folder was saved or that folder no longer exists.
            if (path == null || !Directory.Exists(path))
                path = @"c:\";
            // The first history entry is recorded only when navigation changed something.
            if (navigate(path) != UpdateFlags.None)
                history.Go(core.LocationTitle, core.Location);
            // Mono puts the bars in rows, by tab index, only when the window first lays them
            // out, and a bar whose width changes then keeps its saved place, over the other bar
            // in its row. So the bars get their widths now and the menu bar comes first. Mono
            // sizes a panel by its bars' present widths, not by those rows, so the top panel
            // keeps the height of its rows.
            foreach (ToolStrip bar in new ToolStrip[] { tlNavigate, tlFilter, tlMenu })
                bar.Width = bar.GetPreferredSize(Size.Empty).Width;
            // The navigation bar gets a higher tab index than the menu bar.
            tlNavigate.TabIndex = tlMenu.TabIndex + 1;
            // The presence of the Mono.Runtime type is the test for running on Mono. Turning off
            // AutoSize there keeps the top panel at its present height.
            if (Type.GetType("Mono.Runtime") != null)
                toolStripContainer1.TopToolStripPanel.AutoSize = false;
        }

        /// <summary>
        /// Copies the window state and the UI state into setting, each group guarded by its
        /// InitSaveLast option, then saves in every case. It runs from FormClosed.
        /// </summary>
        private void saveSettings()
        {
            // save last window state
            if (setting.InitSaveLastPos)
            {
                // A maximized or minimized window is set back to Normal before its bounds are
                // read, so the stored size and position are those of the restored window.
                setting.MainWndState = (int)WindowState;
                if (setting.MainWndState > (int)FormWindowState.Normal)
                    WindowState = FormWindowState.Normal;
                setting.MainWndHeight = this.Height;
                setting.MainWndWidth = this.Width;
                setting.MainWndTop = this.Top;
                setting.MainWndLeft = this.Left;
            }

            // save last ui state
            if (setting.InitSaveLastUI)
            {
                // The status bar's Visible is read here, while the navigation and filter bars are
                // read from their mediators.
                setting.StatusBarShow = statusStrip1.Visible;
                // Visible can read false once the form is closed, so the bars' shown state is taken
                // from the mediators the view menu sets.
                setting.NaviBarShow = naviMediator.State == State.Show;
                setting.FilterBarShow = filterMediator.State != FilterState.Hide;
                // The stored value is reloaded only if it lies within SidebarState's range.
                setting.SideBar = sidebarMediator.State;
                setting.SideBarWidth = splitContainer1.SplitterDistance;
                setting.NaviBarPosLeft = tlNavigate.Location.X;
                setting.NaviBarPosTop = tlNavigate.Location.Y;
                setting.FilterBarPosLeft = tlFilter.Location.X;
                setting.FilterBarPosTop = tlFilter.Location.Y;
                setting.MenuBarPosLeft = tlMenu.Location.X;
                setting.MenuBarPosTop = tlMenu.Location.Y;
                // Finds the panel that holds each bar after the user has dragged it and stores
                // that panel's mapping key. A bar found in no panel keeps its previous key.
                foreach (KeyValuePair<string, ToolStripPanel> kv in toolStripPanelMapping)
                {
                    foreach (Control c in kv.Value.Controls)
                    {
                        if (object.ReferenceEquals(c, tlNavigate))
                            setting.NaviBarPosPanel = kv.Key;
                        else if (object.ReferenceEquals(c, tlFilter))
                            setting.FilterBarPosPanel = kv.Key;
                        else if (object.ReferenceEquals(c, tlMenu))
                            setting.MenuBarPosPanel = kv.Key;
                    }
                }

                // File ListView view: tile mode or file detail mode
                setting.ListView = viewMediator.State;

                // File ListView column width
                for (int i = 0; i < lvMain.Columns.Count; i++)
                {
                    // Stored under the same ListColSize keys that loadSettings reads.
                    setting["ListColSize" + lvMain.Columns[i].Name] = lvMain.Columns[i].Width;
                }

                // Tag display mode
                setting.TagDispStyle = tagDispMediator.State;
            }

            // core.Path is stored, so the next start opens this folder if it still exists.
            if (setting.InitSaveLastDir)
                setting.InitDir = core.Path;

            setting.Save();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveSettings();

            dbg.p("### TelviMex終了 ###");
        }
        /// <summary>
        /// Setting Cancel stops the close, so FormClosed and saveSettings do not run.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (setting.ShowExitConfirm)
            {
                if (MessageBoxEx.YesNo("終了しますか？", "終了確認") == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        #region ファイルリストビュー操作
        /// <summary>
        /// Asks core to go to path and updates the tree, the location box and the lists to match.
        /// It returns None when nothing changed, and also when core.navigate threw, after showing
        /// the message. Callers therefore add a history entry only for a result other than None.
        /// isNavigating stays set throughout, so tvFolder_BeforeSelect ignores tree selections made
        /// while the tree follows.
        /// </summary>
        private UpdateFlags navigate(string path)
        {
            isNavigating = true;

            UpdateFlags flags = UpdateFlags.None;
            try
            {
                // The flags say what changed: the directory, the location, or both.
                flags = core.navigate(path);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Alert(ex.Message);
                isNavigating = false;
                return UpdateFlags.None;
            }

            // check flags
            if (flags == UpdateFlags.None)
            {
                isNavigating = false;
                return UpdateFlags.None;
            }
            // A location change can happen without a directory change, so the two are tested
            // separately.
            if ((flags & UpdateFlags.DirectoryChanged) != 0)
                // ディレクトリを変更したとき
                onDirectoryChanged();
            if ((flags & UpdateFlags.LocationChanged) != 0)
                // ロケーションを変更したとき（ディレクトリの有無とは別）
                onLocationChanged();
            
            // The tag list is cleared and refilled only when the directory changed. A location
            // change within the same directory keeps lvTag as it is.
            updateListView((flags & UpdateFlags.DirectoryChanged) != 0);

            isNavigating = false;

            return flags;
        }

        // listview要素の更新を行います
        // updateTagList-trueでtaglistも更新します
        private void updateListView(bool updateTagList)
        {
            // lock painting
            this.lvMain.BeginUpdate();
            // Painting is suspended on both lists, so the whole rebuild appears at once at
            // EndUpdate.
            this.lvTag.BeginUpdate();

            // 現在表示しているファイルのリスト
            List<Item> items = core.All;

            // clear
            this.lvMain.Items.Clear();
            // When the tag list is not rebuilt, lvMain_addItem is also told not to add tag copies,
            // so lvTag is not filled twice.
            if (updateTagList)
                this.lvTag.Items.Clear();

            // フィルタを登録
            JsFilter jsf = null;
            // The separator marks the start of this rebuild's script output.
            if (this.filter != null)
            {
                // A JScript filter gets a separator in its output for each rebuild, so output from
                // successive passes can be told apart. Name and tag filters have no window.
                if ((jsf = this.filter as JsFilter) != null && jsf.Window != null)
                {
                    (jsf.Window as WindowObject).print("\r\n-----\r\n");
                }
            }

            ListViewItem lvi;
            // Read once per rebuild. Tag items still go through lvMain_addItem when it is false,
            // so that lvTag can be filled.
            bool showTags = setting.ListShowTag;
            foreach (Item item in items)
            {
                // 削除済みアイテムは表示しない
                if (item.IsRemoved)
                    continue;

                // タグを表示しないモードなら表示しない
                if (item.Type == "tag")
                {
                    // Disable drops every tag item from both lists, even in tag navigation mode.
                    // For example, in HideTag mode outside a tag, a tag whose own RealTag is work
                    // is skipped, while an untagged tag is shown.
                    if (tagDispMediator.State == TagDispMode.Disable)
                        continue;

                    // foldermodeでなくタグも隠すモードで自分のTagが存在する場合は表示しない
                    if (this.core.Tag == null && tagDispMediator.State == TagDispMode.HideTag && item.RealTag.Length > 0)
                        continue;
                }
                else
                {
                    // foldermodeでなくタグ付きアイテムを隠すモードならタグが付いたアイテムは表示しない
                    if (this.core.Tag == null && tagDispMediator.State >= TagDispMode.HideItem && item.RealTag.Length > 0)
                        continue;
                }

                // 表示を行うべきアイテムなら追加表示する
                // Tag items are always added first so lvMain_addItem can copy them into lvTag.
                // When ListShowTag is off they are then removed from lvMain only.
                lvi = this.lvMain_addItem(item, updateTagList);

                // show with item tagはtaglist生成のあとに考慮
                if (lvi != null && item.Type == "tag" && !showTags)
                    this.lvMain.Items.Remove(lvi);
            }

            // ファイルサイズ・更新日の列幅を自動調整する
            if (setting.ListColAutoSize)
            {
                // Every column, not only size and date, is fitted to its content once all items
                // are in.
                foreach (ColumnHeader col in this.lvMain.Columns)
                    col.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            // unlock painting
            this.lvMain.EndUpdate();
            this.lvTag.EndUpdate();
        }

        // in: filer.isVisible(coreItem)はTrue
        // return: 表示したら新たなListViewItem
        private ListViewItem lvMain_addItem(Item item, bool updateTagList)
        {
            // 削除済みアイテムは表示しない
            if (item.IsRemoved)
                return null;

            // tag navigation mode下で、指定タグがついてないアイテムは表示しない
            if (!this.core.isInTag(item))
            {
                // core.isInTag decides which items belong in tag navigation mode.
                return null;
            }

            // サブフィルタをかける
            try { 
                // The filter receives the values in a fixed order: type, name, length, tag, update
                // date, create date. Filter code depends on that position order.
                if (!this.filter.isVisible(new object[] {
                item.Type,
                item.Name,
                item.Length,
                item.Tag,
                item.UpdateDate,
                item.CreateDate
                }))
                    return null;
            } catch (Exception ex)
            {
                // A failing filter is replaced by NullFilter for the rest of the rebuild. Because
                // control continues past the catch, the item that failed is still shown.
                MessageBoxEx.Alert(ex.Message, "フィルタは無効です");
                this.filterMediator.State = FilterState.Show;
                this.filter = new NullFilter();
            }

            // リストビューに表示
            ListViewItem lvi = new ListViewItem(new string[] {
                    item.Name,
                    item.Size,
                    item.Tag,
                    item.FileType,
                    item.UpdateDateS }, item.Type);
            // Pairs the Item with lvMain's item count before this add.
            lvi.Tag = new ListViewItemTag(item, this.lvMain.Items.Count);
            // タグであれば、lvTag にも追加
            // The copy for lvTag is made before lvi joins lvMain: Mono cannot clone an item that a
            // list view holds during BeginUpdate.
            ListViewItem tli = (updateTagList && item.Type == "tag") ? (ListViewItem)lvi.Clone() : null;
            this.lvMain.Items.Add(lvi);

            if (tli != null)
            {
                // Both rows share one ListViewItemTag, so when ListViewEx_ItemUpdated replaces
                // tag.item, the lvTag row follows too.
                tli.Tag = lvi.Tag;
                this.lvTag.Items.Add(tli);
            }

            if (this.setting.ListColAutoSize)
            {
                // Only the first item triggers a resize here; updateListView fits the columns
                // again after the full rebuild. Items added through core_ItemAdded get only this
                // resize.
                if (this.lvMain.Items.Count == 1)
                {
                    foreach (ColumnHeader col in this.lvMain.Columns)
                        col.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                }
            }

            return lvi;
        }

        private void onDirectoryChanged()
        {
            // Moves the tree to the new folder. Any BeforeSelect this raises returns early,
            // because navigate and its sibling handlers keep isNavigating set.
            this.tvFolder.Path = core.Path;
        }

        private void onLocationChanged()
        {
            // update display
            string s = core.Location;
            // The caret position is kept across the text change, so rewriting the location does
            // not disturb where the user was typing.
            int pos = this.txLocation.SelectionStart;
            this.txLocation.Text = s;
            this.txLocation.SelectionStart = pos;
            // The window title follows the location title that history entries also use.
            this.Text = core.LocationTitle;
        }

        // フォルダバー
        bool isNavigating;
        /// <summary>
        /// A user selection navigates to the node's FullPath. When core fails or nothing changes,
        /// the selection is cancelled so the tree stays on the current folder.
        /// </summary>
        private void tvFolder_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (isNavigating)
            {
                return;
            }

            // フォルダ変更
            string path = e.Node.FullPath;
            if (navigate(path) != UpdateFlags.None)
                history.Go(core.LocationTitle, core.Location);
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Runs the first selected item through core.executeItem and applies the returned flags the
        /// way navigate does. When executeItem throws a Win32Exception for a file or a file link,
        /// the user may pick a program, which is started with the item's path. Other item types are
        /// ignored in that case. mnFileOpen_Click also calls this directly.
        /// </summary>
        private void ListView_ItemActivate(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            // ホントにアクティベートしたのはこれ
            ListViewItem activeLvi = lv.SelectedItems[0];

            // アクティブアイテム以外の選択アイテムは解除する
            foreach (ListViewItem item in lv.SelectedItems)
            {
                // After this loop only the activated item stays selected.
                if (object.ReferenceEquals(item, activeLvi))
                    continue;
                item.Selected = false;
            }
            

            // アクティブアイテムをダブルクリック対処
            ListViewItemTag activeTag = activeLvi.Tag as ListViewItemTag;

            UpdateFlags result = UpdateFlags.None;
            // The folder tree follows without navigating again.
            isNavigating = true;

            // NOTIFY事項に従って、処理（実行）を再開
            try
            {
                // Core is given the item's Index, not the Item object.
                result = core.executeItem(activeTag.item.Index);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                switch (activeTag.item.Type)
                {
                    case "file":
                    case "filelink":
                        OpenFileDialog openFile = new OpenFileDialog();
                        openFile.Title = "ファイルを開くプログラムを選んでください";
                        openFile.Filter = "実行ファイル(exe,com,bat,cmd)|*.bat;*.cmd;*.com;*.exe|全ての種類|*.*";
                        if (openFile.ShowDialog() == DialogResult.OK)
                        {
                            // exeを実行
                            try
                            {
                                // The path is wrapped in double quotes so a name with spaces
                                // reaches the chosen program as one argument.
                                System.Diagnostics.Process.Start(openFile.FileName, "\"" + activeTag.item.FullName + "\"");
                            }
                            catch (Exception ex)
                            {
                                MessageBoxEx.Error(ex.Message);
                            }
                        }
                        break;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBoxEx.Alert(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Error(ex.Message + "\n" + ex.StackTrace);
            }

            // NOTIFY事項に従って、表示を更新（再開）
            if ((UpdateFlags.DirectoryChanged & result) > 0)
                // ディレクトリを変更したとき
                onDirectoryChanged();
            if ((UpdateFlags.LocationChanged & result) > 0)
                // ロケーションを変更したとき（ディレクトリの有無とは別）
                onLocationChanged();
            // Any change is recorded in history and the lists are rebuilt, the tag list only when
            // the directory changed.
            if ((UpdateFlags.Anything & result) > 0)
            {
                // 履歴に追加
                history.Go(core.LocationTitle, core.Location);

                // listviewの表示を更新
                this.updateListView((UpdateFlags.DirectoryChanged & result) != 0);
            }
            isNavigating = false;
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status text is updated only while the status bar is shown.
            if (this.statusMediator.State != State.Show)
                return;

            ListView lv = sender as ListView;
            if (lv == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            if (lv.SelectedItems.Count == 0)
            {
                // With nothing selected, the label keeps its previous text.
                return;
            }
            if (lv.SelectedItems.Count > 1)
            {
                sb.Append(lv.SelectedItems.Count);
                // With several items selected, the label shows their count instead of item
                // details.
                sb.Append(" 個のアイテム");
            }
            else if (lv.SelectedItems.Count == 1)
            {
                ListViewItem curlvi = lv.SelectedItems[0];
                // A single selection shows the item's own StatusText.
                Item curitem = (curlvi.Tag as ListViewItemTag).item;
                sb.Append(curitem.StatusText);
            }
            laStatus.Text = sb.ToString();
        }
        
        /// <summary>
        /// Keyboard shortcuts for the file list: Delete, Alt+Enter for properties, F2 to rename,
        /// Backspace to go back, and Ctrl+A to select all.
        /// </summary>
        private void lvMain_KeyDown(object sender, KeyEventArgs e)
        {
                if (e.KeyCode == Keys.Delete)
                {
                    // Goes through the same confirmation as the context menu item.
                    this.mnFileDelete_Click(this.lvMain, new EventArgs());
                    return;
                }
                if (e.KeyCode == Keys.Enter && e.Alt)
                {
                    this.mnFileProperty_Click(this.lvMain, new EventArgs());
                    // Marked handled so the Alt+Enter key press goes no further.
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.F2 && this.lvMain.FocusedItem != null)
                {
                    this.lvMain.FocusedItem.BeginEdit();
                    return;
                }
                // Backspace goes back one step only while the back button is enabled.
                // history_Changed enables it when back entries exist.
                if (e.KeyCode == Keys.Back && this.mnHistoryBack.Enabled)
                {
                    trackHistory(true, 1);
                    return;
                }
                if (e.Control && e.KeyCode == Keys.A)
                {
                    foreach (ListViewItem lvi in this.lvMain.Items)
                    {
                        lvi.Selected = true;
                    }
                    return;
                }
        }

        private void txLocation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the box navigates to the text as typed and records history only when
                // navigation changed something.
                if (navigate(this.txLocation.Text) != UpdateFlags.None)
                    history.Go(core.LocationTitle, core.Location);
            }
        }

        private void btPathGo_Click(object sender, EventArgs e)
        {
            if (navigate(this.txLocation.Text) != UpdateFlags.None)
                history.Go(core.LocationTitle, core.Location);
        }

        /// <summary>
        /// Same steps as navigate but through core.upDir, without error handling. The list is
        /// refreshed even when nothing changed.
        /// </summary>
        private void btPathUp_Click(object sender, EventArgs e)
        {
            // The folder tree follows without navigating again.
            isNavigating = true;
            // 上のフォルダへ
            UpdateFlags flags = core.upDir();

            // check flags
            if ((flags & UpdateFlags.DirectoryChanged) != 0)
                // ディレクトリを変更したとき
                onDirectoryChanged();
            if ((flags & UpdateFlags.LocationChanged) != 0)
                // ロケーションを変更したとき（ディレクトリの有無とは別）
                onLocationChanged();
            if (flags != UpdateFlags.None)
                // 履歴に追加
                this.history.Go(core.LocationTitle, core.Location);

            updateListView((flags & UpdateFlags.DirectoryChanged) != 0);
            isNavigating = false;
        }

        #endregion
        #region UI操作

        /// <summary>
        /// Closing the sidebar collapses Panel1 through the None rule.
        /// </summary>
        private void mnSidebarClose_Click(object sender, EventArgs e)
        {
            this.sidebarMediator.State = SidebarState.None;
        }

        /// <summary>
        /// Works as a toggle. Choosing the panel already shown closes the sidebar, and any other
        /// state opens the folder tree.
        /// </summary>
        private void mnViewFolderBar_Click(object sender, EventArgs e)
        {
            if (this.sidebarMediator.State == SidebarState.Folder)
                this.sidebarMediator.State = SidebarState.None;
            else
                this.sidebarMediator.State = SidebarState.Folder;
        }

        private void mnViewTagBar_Click(object sender, EventArgs e)
        {
            if (this.sidebarMediator.State == SidebarState.Tag)
                this.sidebarMediator.State = SidebarState.None;
            else
                this.sidebarMediator.State = SidebarState.Tag;
        }

        /// <summary>
        /// Always shows the folder panel, unlike the view menu's toggle.
        /// </summary>
        private void mnSidebarFolder_Click(object sender, EventArgs e)
        {
            this.sidebarMediator.State = SidebarState.Folder;
        }

        private void mnSidebarTag_Click(object sender, EventArgs e)
        {
            this.sidebarMediator.State = SidebarState.Tag;
        }

        /// <summary>
        /// Shows the first selected item's properties in a modeless window. Each call opens a new
        /// window.
        /// </summary>
        private void mnFileProperty_Click(object sender, EventArgs e)
        {
            if (lvMain.SelectedItems.Count == 0)
                return;

            PropertyForm frm = new PropertyForm();
            ListViewItemTag tag = lvMain.SelectedItems[0].Tag as ListViewItemTag;
            if (tag == null)
                return;
            frm.Item = tag.item;
            frm.Text = tag.item.Name + " のプロパティ";
            frm.StartPosition = FormStartPosition.WindowsDefaultLocation;
            frm.Show();
        }

        /// <summary>
        /// Asks once for the whole selection, naming the item when only one is selected, then
        /// passes each item to core.deleteItem. The list rows are not touched here.
        /// </summary>
        private void mnFileDelete_Click(object sender, EventArgs e)
        {
            if (lvMain.SelectedItems.Count == 0)
                return;

            string confirmMessage = null;
            if (1 < lvMain.SelectedItems.Count)
            {
                confirmMessage = lvMain.SelectedItems.Count.ToString() + " 個のアイテムを削除しますか？";
            }
            else
            {
                confirmMessage = lvMain.SelectedItems[0].Text + " を削除しますか？";
            }
            if (MessageBoxEx.YesNo(confirmMessage) != DialogResult.Yes)
                return;

            foreach (ListViewItem lvi in lvMain.SelectedItems)
            {
                Item item = (lvi.Tag as ListViewItemTag).item;
                core.deleteItem(item);
            }
        }

        /// <summary>
        /// A selection is required because ListView_ItemActivate reads SelectedItems[0].
        /// </summary>
        private void mnFileOpen_Click(object sender, EventArgs e)
        {
            if (lvMain.SelectedItems.Count == 0)
                return;
            ListView_ItemActivate(lvMain, e);
        }

        private void mnViewStatusBar_Click(object sender, EventArgs e)
        {
            if (this.statusMediator.State == State.Hide)
                this.statusMediator.State = State.Show;
            else
                this.statusMediator.State = State.Hide;
        }

        /// <summary>
        /// Active counts as shown, so toggling from Active hides the bar.
        /// </summary>
        private void mnViewFilterBar_Click(object sender, EventArgs e)
        {
            if (this.filterMediator.State == FilterState.Hide)
                this.filterMediator.State = FilterState.Show;
            else
                this.filterMediator.State = FilterState.Hide;
            // Mono docks a panel whose bar is shown again only when the window is laid out.
            toolStripContainer1.PerformLayout();
        }

        private void mnViewNavibar_Click(object sender, EventArgs e)
        {
            if (this.naviMediator.State == State.Show)
                this.naviMediator.State = State.Hide;
            else
                this.naviMediator.State = State.Show;
        }

        private void mnViewTile_Click(object sender, EventArgs e)
        {
            this.viewMediator.State = (int)View.Tile;
        }

        private void mnViewDetail_Click(object sender, EventArgs e)
        {
            this.viewMediator.State = (int)View.Details;
        }

        /// <summary>
        /// Reloads core's items and rebuilds both lists, the tag list included.
        /// </summary>
        private void mnViewRefresh_Click(object sender, EventArgs e)
        {
            this.core.refresh();
            this.updateListView(true);
        }

        #endregion

        /// <summary>
        /// Option gets the shared setting object. On OK, applySettingManual pushes three of its
        /// values into core and lvMain.
        /// </summary>
        private void mnOptOption_Click(object sender, EventArgs e)
        {
            Option opt = new Option();
            opt.Text = "設定";
            opt.Config = this.setting;
            if (opt.ShowOption() == DialogResult.OK)
            {
                // 設定を有効にする
                applySettingManual();
            }
        }

        /// <summary>
        /// Values that each rebuild reads, such as ListShowTag and ListColAutoSize, need nothing
        /// here. Values used only in loadSettings are not re-applied.
        /// </summary>
        private void applySettingManual()
        {
            this.core.AutoTagEnabled = setting.AutoTagEnable;
            this.core.ShowAutoTagAsItem = setting.AutoTagShow;
            this.lvMain.DoSortByType = this.setting.ListSortWithType;
        }

        private void mnOptAbout_Click(object sender, EventArgs e)
        {
            Option opt = new Option();
            opt.Text = "バージョン情報";
            opt.Config = this.setting;

            opt.ShowAbout();
        }
        /// <summary>
        /// ItemDrag sets it and MouseDown clears it. lvMain_MouseUp shows the item menu only when
        /// no drag took place.
        /// </summary>
        bool mouseDragged;

        #region D&D
        /// <summary>
        /// Packs the selection in several forms. The internal array is used for tagging within this
        /// window. Paths of files, folders and their links go under both FileName and FileDrop. The
        /// first URL goes in as plain text. Tag items appear only in the internal array.
        /// </summary>
        private void lvMain_ItemDrag(object sender, ItemDragEventArgs e)
        {
            dbg.i("lvMain_ItemDrag");
            mouseDragged = true;

            // IDataObject
            IDataObject data = new DataObject();

            // custom data
            ListViewItemTag[] items = lvMain_GetSelectedItems();
            data.SetData(DND_TELVIMEX_ITEMS, items);
            
            // FileName
            List<string> filenames = new List<string>();
            List<string> urls = new List<string>();
            foreach (ListViewItemTag i in items)
            {
                switch (i.type)
                {
                    case "dir":
                    case "dirlink":
                    case "file":
                    case "filelink":
                        filenames.Add(i.item.FullName);
                        break;
                    case "urllink":
                        urls.Add(i.item.FullName);
                        break;
                }
            }
            if (filenames.Count > 0)
            {
                data.SetData("FileName", filenames.ToArray());
                // Mono hands only this format on to other programs.
                data.SetData(DataFormats.FileDrop, filenames.ToArray());
            }

            // URL
            if (urls.Count > 0)
            {
                // Only the first URL is offered as text; further URLs in the selection are left
                // out.
                data.SetData(typeof(string), urls[0]);
            }

            // Link is allowed as well, since ListView_DragOver answers Link over a tag item.
            this.DoDragDrop(data, DragDropEffects.All | DragDropEffects.Link);
        }

        private void ListView_DragEnter(object sender, DragEventArgs e)
        {
            dbg.i("lvMain_DragEnter isDragging=" + this.lvMain.IsDragging);
            // Scroll is a starting effect; for lvMain, ListView_DragOver replaces it on each move.
            e.Effect = DragDropEffects.Scroll;

            dbg.p("  effect: " + e.AllowedEffect.ToString());

            // Writes every offered format and its data to the debug log.
            foreach (string f in e.Data.GetFormats())
            {
                object o = e.Data.GetData(f);
                if (o != null)
                {
                    dbg.p("  data  : [" + f + "]: [" + o.ToString() + "]");
                }
            }
        }

        private void ListView_DragLeave(object sender, EventArgs e)
        {
            dbg.i("lvMain_DragLeave isDragging=" + this.lvMain.IsDragging);
        }

        /// <summary>
        /// Chooses the effect from the data and the keys. KeyState bit 2 is the right mouse button,
        /// 4 is Shift and 8 is Ctrl. An internal drag is allowed only as Link onto a tag item under
        /// the pointer. An external drag gets Copy with Ctrl, Move with Shift, and Link otherwise,
        /// so Ctrl+Shift gives Copy. The right button flag is recorded on every move, so DragDrop
        /// sees the state of the last one.
        /// </summary>
        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            ListView lv = sender as ListView;
            if (lv == null)
                return;

            // if right button or not
            isRightButtonDrag = (e.KeyState & 2) != 0;

            // tagitemdrag or not
            if (e.Data.GetDataPresent(DND_TELVIMEX_ITEMS))
            {
                // The drop coordinates are in screen space, so they are converted to the list's
                // client space before hit-testing.
                Point point = lv.PointToClient(new Point(e.X, e.Y));
                ListViewItem curlvi = lv.GetItemAt(point.X, point.Y);
                if (curlvi == null)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    Item curitem = (curlvi.Tag as ListViewItemTag).item;
                    if (curitem.Type == "tag")
                        e.Effect = DragDropEffects.Link;
                    else
                        e.Effect = DragDropEffects.None;
                }
            }
            else if ((e.KeyState & 8) != 0)
            {
                // ctrl: Copy
                e.Effect = DragDropEffects.Copy;
            }
            else if ((e.KeyState & 4) != 0)
            {
                // shift: Move
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                // other: Link
                e.Effect = DragDropEffects.Link;
            }
        }

        /// <summary>
        /// Handles three kinds of drop. Internal items are tagged, file paths are copied, moved or
        /// linked into the current folder, and a URL becomes a urllink item. With the right button,
        /// the paths are kept in droppedPaths and ctxDrop asks for the operation; its menu handlers
        /// complete the drop.
        /// </summary>
        private void lvMain_DragDrop(object sender, DragEventArgs e)
        {
            dbg.i("lvMain_DragDrop isDragging=" + this.lvMain.IsDragging);

            if (e.Data.GetDataPresent(DND_TELVIMEX_ITEMS))
            {
                dropItemOnTag(lvMain, e);
            }
            else if (e.Data.GetDataPresent("FileDrop"))
            {
                string[] paths = e.Data.GetData("FileDrop") as string[];
                if (isRightButtonDrag)
                {
                    droppedPaths = paths;
                    // The window is activated first so the menu appears in front at the drop
                    // point.
                    this.Activate();
                    // DragEventArgs gives screen coordinates, which is what this Show overload
                    // takes.
                    ctxDrop.Show(new Point(e.X, e.Y));
                }
                else
                {
                    DropOperation operation;
                    // The same key rules as ListView_DragOver: Ctrl is tested before Shift.
                    if ((e.KeyState & 8) != 0)
                    {
                        // ctrl: Copy
                        operation = DropOperation.Copy;
                    }
                    else if ((e.KeyState & 4) != 0)
                    {
                        // shift: Move
                        operation = DropOperation.Move;
                    }
                    else
                    {
                        // other: Link
                        operation = DropOperation.Link;
                    }

                    dropFiles(paths, operation);
                }
            }
            else if (e.Data.GetDataPresent("UniformResourceLocator"))
            {
                // The text form holds the URL. When it contains a newline, the first line is taken
                // as the URL and the second as its title.
                string url = e.Data.GetData(typeof(string)).ToString();
                string alt = null;
                if (url.IndexOf('\n') > -1)
                {
                    // for sbi securities
                    string[] urls = url.Split('\n');
                    url = urls[0];
                    alt = urls[1];
                }
                else
                {
                    // for ie
                    // http://www.mywebsite.com/somepage.html\n[InternetShortcut]\nURL=http://www.mywebsite.com/somepage.html (and more)
                    // get name
                    MemoryStream ms = (MemoryStream)e.Data.GetData("FileGroupDescriptor");
                    // Reads the name from byte 76 up to the first zero byte and decodes it as
                    // Shift_JIS, then cuts a trailing .url in any letter case. For example,
                    // Page.URL gives Page.
                    ms.Seek(76, SeekOrigin.Begin);
                    int count = 0;
                    while (ms.ReadByte() > 0)
                        count++;
                    byte[] nameBytes = new byte[count];
                    ms.Seek(76, SeekOrigin.Begin);
                    ms.Read(nameBytes, 0, count);
                    ms.Close();
                    alt = Encoding.GetEncoding("Shift_JIS").GetString(nameBytes);
                    if (alt.ToLower().EndsWith(".url"))
                        alt = alt.Substring(0, alt.Length - 4);
                }
                // Without a title, the link is named after its URL.
                if (alt == null)
                    alt = url;

                // Core creates the urllink item in the current location.
                core.makeLink("urllink", url, alt);
            }
        }

        enum DropOperation
        {
            Move,
            Copy,
            Link,
        }
        /// <summary>
        /// Applies one operation to each dropped path, with the target in core.Path under the same
        /// file name. A path that is neither an existing file nor an existing directory is skipped.
        /// An existing target prompts before overwriting, and an error for one path is shown before
        /// the loop goes on with the next.
        /// </summary>
        private void dropFiles(string[] paths, DropOperation operation)
        {
            foreach (string src in paths)
            {
                bool isFile = false;
                if (File.Exists(src))
                {
                    isFile = true;
                }
                else if (!Directory.Exists(src))
                {
                    continue;
                }

                // For example, C:\a\b.txt dropped while in D:\x gives D:\x\b.txt.
                string dst = Path.Combine(core.Path, Path.GetFileName(src));
                bool dstExists = false;
                if (isFile)
                    dstExists = File.Exists(dst);
                else
                    dstExists = Directory.Exists(dst);

                // Links are made without regard to an existing target of the same name.
                if (operation == DropOperation.Link)
                {
                    // リンクの作成
                    if (isFile)
                        core.makeLink("filelink", src, Path.GetFileName(src));
                    else
                        core.makeLink("dirlink", src, Path.GetFileName(src));
                }
                else if (operation == DropOperation.Copy)
                {
                    // ファイル/フォルダのコピー
                    try
                    {
                        if (isFile)
                        {
                            if (!dstExists || MessageBoxEx.YesNo(
                                Path.GetFileName(src) + " はコピー先にすでに存在します。\n上書きしますか？", "ファイルのコピー") == DialogResult.Yes)
                                File.Copy(src, dst, true);
                        }
                        else
                        {
                            if (!dstExists || MessageBoxEx.YesNo(
                                Path.GetFileName(src) + " はコピー先にすでに存在します。\n上書きしますか？", "フォルダのコピー") == DialogResult.Yes)
                                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(src, dst, true);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBoxEx.Alert(e.Message);
                    }
                }
                else if (operation == DropOperation.Move)
                {
                    // ファイル/フォルダの移動
                    try
                    {
                        if (isFile)
                        {
                            if (!dstExists || MessageBoxEx.YesNo(
                                Path.GetFileName(src) + " は移動先にすでに存在します。\n上書きしますか？", "ファイルの移動") == DialogResult.Yes)
                            {
                                // File.Move does not overwrite, so the old target is deleted
                                // first, once the user has agreed.
                                if (dstExists)
                                    File.Delete(dst);
                                File.Move(src, dst);
                            }
                        }
                        else
                        {
                            // The overwrite argument lets MoveDirectory replace files that already
                            // exist in the target folder.
                            if (!dstExists || MessageBoxEx.YesNo(
                                Path.GetFileName(src) + " は移動先にすでに存在します。\n上書きしますか？", "フォルダの移動") == DialogResult.Yes)
                                Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(src, dst, true);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBoxEx.Alert(e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Only internal items can be dropped on the tag list; files and URLs are ignored here.
        /// </summary>
        private void lvTag_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DND_TELVIMEX_ITEMS))
            {
                dropItemOnTag(lvTag, e);
            }
        }
        private void dropItemOnTag(ListView lv, DragEventArgs e)
        {
            Point point = lv.PointToClient(new Point(e.X, e.Y));
            ListViewItem lvi = lv.GetItemAt(point.X, point.Y);
            // Dropping on empty space or on an item that is not a tag does nothing.
            if (lvi == null)
                return;
            ListViewItemTag targetTag = lvi.Tag as ListViewItemTag;
            if (targetTag.type != "tag")
                return;

            ListViewItemTag[] draggedTags = e.Data.GetData(DND_TELVIMEX_ITEMS) as ListViewItemTag[];
            Item draggedItem;
            string tag;
            foreach (ListViewItemTag draggedTag in draggedTags)
            {
                draggedItem = draggedTag.item;
                tag = draggedItem.RealTag;
                if (tag != "")
                {
                    tag = tag + ", " + targetTag.item.Name;
                }
                else
                {
                    tag = targetTag.item.Name;
                }
                this.core.changeTag(draggedItem, tag);
            }
        }

        /// <summary>
        /// Returns the selected rows' tags in selection order. lvMain_ItemDrag packs this array
        /// into the drag data.
        /// </summary>
        private ListViewItemTag[] lvMain_GetSelectedItems()
        {
            ListView.SelectedListViewItemCollection selItems = lvMain.SelectedItems;
            ListViewItemTag[] items = new ListViewItemTag[selItems.Count];
            for (int i = 0; i < selItems.Count; i++)
            {
                items[i] = selItems[i].Tag as ListViewItemTag;
            }
            return items;
        }
        #endregion

        /// <summary>
        /// Each ctxDrop choice consumes the paths kept by lvMain_DragDrop and clears them
        /// afterwards.
        /// </summary>
        private void ctxDropMove_Click(object sender, EventArgs e)
        {
            dropFiles(droppedPaths, DropOperation.Move);
            droppedPaths = null;
        }

        private void ctxDropCopy_Click(object sender, EventArgs e)
        {
            dropFiles(droppedPaths, DropOperation.Copy);
            droppedPaths = null;
        }

        private void ctxDropLink_Click(object sender, EventArgs e)
        {
            dropFiles(droppedPaths, DropOperation.Link);
            droppedPaths = null;
        }

        /// <summary>
        /// Cancel only forgets the paths.
        /// </summary>
        private void ctxDropCancel_Click(object sender, EventArgs e)
        {
            droppedPaths = null;
        }

        /// <summary>
        /// Changing the type does not rerun the filter; the next Enter or Run button applies it.
        /// </summary>
        private void mnFilterByName_Click(object sender, EventArgs e)
        {
            filterTypeMediator.State = FilterType.Name;
            txFilter.Focus();
        }

        private void mnFilterByTag_Click(object sender, EventArgs e)
        {
            filterTypeMediator.State = FilterType.Tag;
            txFilter.Focus();
        }

        private void mnFilterByJs_Click(object sender, EventArgs e)
        {
            filterTypeMediator.State = FilterType.Js;
            // The drop-down's longer text widens the bar, which Mono does not do by itself.
            tlFilter.Width = tlFilter.GetPreferredSize(Size.Empty).Width;
            txFilter.Focus();
        }

        /// <summary>
        /// The Run button and Enter in txFilter both go through runFilter.
        /// </summary>
        private void btFilterRun_Click(object sender, EventArgs e)
        {
            runFilter();
        }

        private void btFilterStop_Click(object sender, EventArgs e)
        {
            // Drops the filter and rebuilds lvMain only; the tag list is left as it is.
            filterMediator.State = FilterState.Show;
            this.filter = new NullFilter();
            updateListView(false);
        }

        private void txFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                runFilter();
            }
        }

        /// <summary>
        /// Builds a new filter of the chosen type from the text. If building throws, the message is
        /// shown and the current filter stays in place. On success the new filter replaces the old
        /// one and lvMain is rebuilt without touching the tag list.
        /// </summary>
        private void runFilter()
        {
            //フィルター作成
            IFilter filter = null;
            try
            {
                switch (this.filterTypeMediator.State)
                {
                    case FilterType.Name:
                        filter = NameFilter.getFilter(txFilter.Text);
                        break;
                    case FilterType.Tag:
                        filter = TagFilter.getFilter(txFilter.Text);
                        break;
                    case FilterType.Js:
                        filter = JsFilter.getFilter(txFilter.Text);

                        // StatusLabelをprintする関数を提供
                        JsFilter jsf = null;
                        if ((jsf = filter as JsFilter) != null)
                        {
                            WindowObject wo = new WindowObject(this.laStatus);
                            // The output window is linked here only if it is already open;
                            // mnFilterOutput_Click links it later when it opens.
                            if (this.frmFilterOut != null)
                            {
                                wo.Append += wo_Append;
                            }
                            jsf.Window = wo;
                            // The opening separator goes both to the stored output and to an open
                            // output window.
                            wo.print("\r\n-----\r\n");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                filter = null;
                MessageBoxEx.Alert(ex.Message);
            }

            if (filter != null)
            {
                // set filter
                filterMediator.State = FilterState.Active;
                this.filter = filter;
                updateListView(false);
            }
        }

        /// <summary>
        /// Opens one output window at a time; a further click restores it if it was minimized. When
        /// the window opens, it receives the JScript output so far after a separator and is
        /// subscribed to further output.
        /// </summary>
        private void mnFilterOutput_Click(object sender, EventArgs e)
        {
            if (this.frmFilterOut == null)
            {
                this.frmFilterOut = new FilterOutput();
                this.frmFilterOut.FormClosed += new FormClosedEventHandler(frmFilterOut_FormClosed);

                // js console have data
                if (this.filter != null)
                {
                    JsFilter jsf;
                    if ((jsf = this.filter as JsFilter) != null)
                    {
                        WindowObject wo;
                        if (jsf.Window != null)
                        {
                            if ((wo = jsf.Window as WindowObject) != null)
                            {
                                // The window is filled with earlier output before subscribing, so
                                // no text is shown twice.
                                this.frmFilterOut.AppendText("\r\n-----\r\n");
                                this.frmFilterOut.AppendText(wo.output);
                                // Taken off first, as an earlier opening may have added it already.
                                wo.Append -= new StringAppendEventHandler(wo_Append);
                                wo.Append += new StringAppendEventHandler(wo_Append);
                            }
                        }
                    }
                }

                this.frmFilterOut.Show();
            }
            else
            {
                this.frmFilterOut.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Clearing the field lets the next click create a new window. wo_Append checks it too, so
        /// output produced after closing stays only in WindowObject.output.
        /// </summary>
        void frmFilterOut_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.frmFilterOut = null;
        }

        /// <summary>
        /// Forwards each printed piece to the output window while it is open.
        /// </summary>
        void wo_Append(object sender, StringAppendEventArgs e)
        {
            if (this.frmFilterOut != null)
            {
                this.frmFilterOut.AppendText(e.String);
            }
        }

        /// <summary>
        /// Carries one piece of printed text from WindowObject.print to its Append subscribers.
        /// </summary>
        public class StringAppendEventArgs : EventArgs
        {
            public string String;
            public StringAppendEventArgs(string s)
            {
                String = s;
            }
        }

        // jsから呼ばれるのでpublic
        public delegate void StringAppendEventHandler(object sender, StringAppendEventArgs e);
        /// <summary>
        /// The object handed to JScript filter code as its window. status reads and sets the status
        /// bar label, print appends to output and raises Append, and println adds CRLF. ComVisible
        /// lets the script engine reach these members.
        /// </summary>
        [ComVisible(true)]
        public class WindowObject
        {

            private ToolStripStatusLabel statusLabel;
            private string _output;

            public event StringAppendEventHandler Append;

            /// <summary>
            /// Setting null stores an empty string, so print can always append to it.
            /// </summary>
            public string output
            {
                get { return _output; }
                set
                {
                    if (value == null)
                    {
                        _output = string.Empty;
                        return;
                    }
                    _output = value;
                }
            }
            public WindowObject(ToolStripStatusLabel statusLabel)
            {
                this.statusLabel = statusLabel;
                _output = string.Empty;
            }

            public string status
            {
                get { return statusLabel.Text; }
                set
                {
                    statusLabel.Text = value;
                }
            }



            /// <summary>
            /// Output accumulates for the filter's lifetime, including the separators written by
            /// runFilter and updateListView.
            /// </summary>
            public void print(string s)
            {
                _output += s;
                if (this.Append != null)
                {
                    this.Append(this, new StringAppendEventArgs(s));
                }
            }

            public void println(string s)
            {
                print(s + "\r\n");
            }
        }

        /// <summary>
        /// Drains the removed queue and deletes every row in both lists whose item is the same
        /// object as the dequeued one. Matching here is by reference, while ListViewEx_ItemUpdated
        /// matches by Index.
        /// </summary>
        private void core_ItemRemoved(object sender, EventArgs e)
        {
            while (this.core.RemovedItem.Count > 0)
            {
                Item item = this.core.RemovedItem.Dequeue();
                // A tag item is listed in lvTag as well.
                foreach (ListView lv in new ListView[] { this.lvMain, this.lvTag })
                foreach (ListViewItem lvi in lv.Items)
                {
                    if (object.ReferenceEquals(((ListViewItemTag)lvi.Tag).item, item))
                    {
                        lv.Items.Remove(lvi);
                    }
                }
            }
        }

        /// <summary>
        /// Drains the updated queue, then refreshes lvMain with all of the items and lvTag with
        /// only the tag items.
        /// </summary>
        private void core_ItemUpdated(object sender, EventArgs e)
        {
            var updatedItems = new List<Item>();
            var updatedTagItems = new List<Item>();

            while (this.core.UpdatedItem.Count > 0)
            {
                Item item = this.core.UpdatedItem.Dequeue();
                updatedItems.Add(item);
                if (item.Type == "tag")
                    updatedTagItems.Add(item);
            }

            this.ListViewEx_ItemUpdated(this.lvMain, updatedItems);

            if (0 < updatedTagItems.Count)
                this.ListViewEx_ItemUpdated(this.lvTag, updatedTagItems);
        }

        /// <summary>
        /// For each row, finds the updated item with the same Index and rewrites each column's text
        /// by column name. The row's tag then points to the new Item object.
        /// </summary>
        private void ListViewEx_ItemUpdated(ListViewEx lv, List<Item> updatedItems)
        {
            // 変更のあったアイテムのサブアイテムを更新する
            ListViewItemTag tag;
            Item updatedItem;
            foreach (ListViewItem lvi in lv.Items)
            {
                tag = lvi.Tag as ListViewItemTag;
                updatedItem = null;
                foreach (Item item in updatedItems)
                {
                    // Rows are matched by Index, so an updated item replaces a row even when it is
                    // a new object.
                    if (item.Index == tag.item.Index)
                    {
                        updatedItem = item;
                        break;
                    }
                }

                if (updatedItem != null)
                {
                    for (int i = 0; i < lv.Columns.Count; i++)
                    {
                        switch (lv.ColumnsEx[i].Name)
                        {
                            case ColumnName.Name:
                                lvi.SubItems[i].Text = updatedItem.Name;
                                break;
                            case ColumnName.Size:
                                lvi.SubItems[i].Text = updatedItem.Size;
                                break;
                            case ColumnName.Tag:
                                lvi.SubItems[i].Text = updatedItem.Tag;
                                break;
                            case ColumnName.Type:
                                lvi.SubItems[i].Text = updatedItem.FileType;
                                break;
                            case ColumnName.Update:
                                lvi.SubItems[i].Text = updatedItem.UpdateDateS;
                                break;
                        }
                    }
                    // Because a tag's rows in lvMain and lvTag share one ListViewItemTag, this
                    // also moves the lvTag row to the new item.
                    tag.item = updatedItem;
                }
            }
        }

        /// <summary>
        /// Drains the added queue and shows each item under the current filter, tag display mode and
        /// tag-showing setting. Tag items that pass the mode are also added to lvTag.
        /// </summary>
        private void core_ItemAdded(object sender, EventArgs e)
        {
            while (this.core.AddedItem.Count > 0)
            {
                Item item = this.core.AddedItem.Dequeue();
                // The tag display mode and the tag-showing setting apply as in updateListView.
                bool isTag = item.Type == "tag";
                // Repeats updateListView's skip rules in one test. For example, outside a tag and
                // in HideItem mode, a tagged file is skipped because 2 is at least 2. A tagged tag
                // is kept, because it needs HideTag, which is 3.
                if ((isTag && tagDispMediator.State == TagDispMode.Disable)
                    || (this.core.Tag == null && item.RealTag.Length > 0
                        && tagDispMediator.State >= (isTag ? TagDispMode.HideTag : TagDispMode.HideItem)))
                    continue;
                // Passing true adds tags to lvTag as well, even though the tag list is not
                // otherwise rebuilt here.
                ListViewItem lvi = lvMain_addItem(item, true);
                if (lvi != null && isTag && !setting.ListShowTag)
                    this.lvMain.Items.Remove(lvi);
            }
        }

        /// <summary>
        /// A null label means the edit ended without a change, and an empty label is refused.
        /// Renaming a tag to the name of another live tag, compared trimmed and without regard to
        /// letter case, asks whether to merge them; No cancels the edit. On any error from
        /// core.renameItem the edit is cancelled, so the row keeps its old name.
        /// </summary>
        private void lvMain_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItemTag tag = lvMain.Items[e.Item].Tag as ListViewItemTag;
            Item oldItem = tag.item;
            if (e.Label == null)
            {
                e.CancelEdit = true;
                return;
            }
            if (e.Label == string.Empty)
            {
                e.CancelEdit = true;
                return;
            }
            if (oldItem.Name == e.Label)
            {
                return;
            }

            // エクスプローラ上で名前をつけ変える
            try
            {
                if (oldItem.Type == "tag")
                {
                    var tags = core.Category("tag");
                    bool found = false;
                    // For example, the typed text " Work " matches an existing tag named work.
                    string labelToCheck = e.Label.Trim().ToLower();
                    foreach (Item item in tags)
                    {
                        if (!item.IsRemoved && item.Name.ToLower() == labelToCheck)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found && MessageBoxEx.YesNo("同名のタグがあります。合体しますか？") == DialogResult.No)
                    {
                        e.CancelEdit = true;
                        return;
                    }
                }
                core.renameItem(oldItem, e.Label);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Alert(ex.Message);
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Only the tag column is handled. After changeTag, the cell is overwritten with
        /// oldItem.Tag, so it shows the item's display form rather than the typed text.
        /// </summary>
        private void lvMain_AfterSubLabelEdit(object sender, SubLabelEditEventArgs e)
        {
            ListViewItemTag tag = lvMain.Items[e.Item].Tag as ListViewItemTag;
            Item oldItem = tag.item;
            string sub = lvMain.ColumnsEx[e.SubIndex].Name;
            switch (sub)
            {
                case ColumnName.Tag:
                    this.core.changeTag(oldItem, e.Label);

                    // item側が絶対
                    lvMain.Items[e.Item].SubItems[e.SubIndex].Text = oldItem.Tag;
                    break;
            }
        }

        /// <summary>
        /// Before editing, the tag cell shows RealTag, the raw value, in place of the display Tag
        /// text; AfterSubLabelEdit restores the display form.
        /// </summary>
        private void lvMain_BeforeSubLabelEdit(object sender, SubLabelEditEventArgs e)
        {
            ListViewItemTag tag = lvMain.Items[e.Item].Tag as ListViewItemTag;
            Item oldItem = tag.item;
            string sub = lvMain.ColumnsEx[e.SubIndex].Name;
            switch (sub)
            {
                case ColumnName.Tag:
                    // おおもとの値を表示
                    lvMain.Items[e.Item].SubItems[e.SubIndex].Text = oldItem.RealTag;
                    break;
            }
        }

        private void lvMain_MouseDown(object sender, MouseEventArgs e)
        {
            dbg.i("lvMain_MouseDown isDragging=" + this.lvMain.IsDragging);
            mouseDragged = false;
        }

        /// <summary>
        /// A right click that ended no drag shows ctxItem at the click point, but only over an
        /// item; on empty space nothing appears.
        /// </summary>
        private void lvMain_MouseUp(object sender, MouseEventArgs e)
        {
            dbg.i("lvMain_MouseUp isDragging=" + this.lvMain.IsDragging);
            if (e.Button == MouseButtons.Right)
            {
                if (!mouseDragged)
                {
                    Point point = new Point(e.X, e.Y);
                    ListViewItem lvitem = this.lvMain.GetItemAt(point.X, point.Y);
                    if (lvitem == null)
                    {
                        return;
                    }
                    this.ctxItem.Show(this.lvMain, point);
                }
            }
        }

        /// <summary>
        /// A click on the button part moves one step in its direction.
        /// </summary>
        private void History_ButtonClick(object sender, EventArgs e)
        {
            if (sender == this.mnHistoryBack)
            {
                trackHistory(true, 1);
            }
            else if (sender == this.mnHistoryForward)
            {
                trackHistory(false, 1);
            }
        }

        /// <summary>
        /// Adds 1 because the first drop-down entry is one step away. For example, the third entry
        /// has index 2 and gives a count of 3.
        /// </summary>
        private void History_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = e.ClickedItem.Owner.Items.IndexOf(e.ClickedItem);
            if (sender == this.mnHistoryBack)
            {
                trackHistory(true, index + 1);
            }
            else
            {
                trackHistory(false, index + 1);
            }
        }

        /// <summary>
        /// Looks up the path count steps away, navigates there, and moves the history position only
        /// if navigation changed something. A count below 1 or a null path does nothing.
        /// </summary>
        private void trackHistory(bool isBack, int count)
        {
            if (count < 1)
            {
                return;
            }
            string path = null;
            if (isBack)
            {
                path = this.history.GetPrevPath(count);
                if (path == null)
                {
                    return;
                }

                // navigate
                if (navigate(path) != UpdateFlags.None)
                    this.history.GoBack(count);
            }
            else
            {
                path = this.history.GetNextPath(count);
                if (path == null)
                {
                    return;
                }

                // navigate
                if (navigate(path) != UpdateFlags.None)
                    this.history.GoForward(count);
            }
        }

        /// <summary>
        /// Rebuilds both drop-downs from the history and enables each button only when it has
        /// entries. The list length is capped by HistoryListLimit.
        /// </summary>
        private void history_Changed(object sender, EventArgs e)
        {
            HistoryManager history = sender as HistoryManager;
            if (history == null)
            {
                return;
            }

            var backs = history.BackHistory;
            var forwards = history.ForwardHistory;


            // A negative limit becomes 8 and anything above 30 becomes 30. A limit of 0 leaves an
            // enabled button with an empty list. With 12 back entries and a limit of 8, the first
            // 8 are listed.
            int limit = this.setting.HistoryListLimit;
            if (limit < 0)
                limit = 8;
            else if (30 < limit)
                limit = 30;



            // back
            this.mnHistoryBack.DropDownItems.Clear();
            if (backs.Length == 0)
            {
                this.mnHistoryBack.Enabled = false;
            }
            else
            {
                this.mnHistoryBack.Enabled = true;
                for (int i = 0; i < backs.Length && i < limit; i++)
                {
                    // Entry i stands for i plus 1 steps, which History_DropDownItemClicked relies
                    // on.
                    this.mnHistoryBack.DropDownItems.Add(backs[i].Key);
                }
            }

            // forward
            this.mnHistoryForward.DropDownItems.Clear();
            if (forwards.Length == 0)
            {
                this.mnHistoryForward.Enabled = false;
            }
            else
            {
                this.mnHistoryForward.Enabled = true;
                for (int i = 0; i < forwards.Length && i < limit; i++)
                {
                    this.mnHistoryForward.DropDownItems.Add(forwards[i].Key);
                }
            }
        }

        /// <summary>
        /// Each tag mode item does nothing when its mode is already active; otherwise it rebuilds
        /// lvMain and leaves the tag list as it is.
        /// </summary>
        private void mnTagShowItem_Click(object sender, EventArgs e)
        {
            if (this.tagDispMediator.State == TagDispMode.ShowItem)
                return;

            this.tagDispMediator.State = TagDispMode.ShowItem;
            updateListView(false);
        }

        private void mnTagHideItem_Click(object sender, EventArgs e)
        {
            if (this.tagDispMediator.State == TagDispMode.HideItem)
                return;

            this.tagDispMediator.State = TagDispMode.HideItem;
            updateListView(false);
        }

        private void mnTagHideTag_Click(object sender, EventArgs e)
        {
            if (this.tagDispMediator.State == TagDispMode.HideTag)
                return;

            this.tagDispMediator.State = TagDispMode.HideTag;
            updateListView(false);
        }

        private void mnTagDisable_Click(object sender, EventArgs e)
        {
            if (this.tagDispMediator.State == TagDispMode.Disable)
                return;

            this.tagDispMediator.State = TagDispMode.Disable;
            updateListView(false);
        }
    }
}
