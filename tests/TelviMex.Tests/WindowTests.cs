/*
 * Drives MainForm mostly through its menu and event handlers, called by name with Gui.Call. The
 * tests cover views, sorting, bar and sidebar toggles, tags edited on disk and picked up by
 * refresh, and the tag display modes. They also cover the options dialog, the property window,
 * toolbar layout at start and the exit flow. Most tests open a folder with Gui.Show and find
 * controls by their designer names. Settings live in TelviMexCfg, so the exit test closes the
 * form, reloads the settings and starts a second MainForm to see the saved folder, view, menu
 * checks and window position restored.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelviMex.Cow;
using TelviMex.Cow.ExtendedListView;
using Xunit;

namespace TelviMex.Tests
{
    /// <summary>
    /// Views, tag display modes, options, the property window and exit.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void ViewsSortingStatusBarsAndRefresh()
        {
            string dir = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "big.txt"), "123456789");
            File.WriteAllText(Path.Combine(dir, "small.txt"), "1");
            Directory.CreateDirectory(Path.Combine(dir, "zdir"));
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    Gui.Call(form, "mnViewDetail_Click", null, EventArgs.Empty);
                    Assert.Equal(View.Details, lv.View);
                    // Sorting by column 1, the size: with DoSortByType on, the folder stays ahead
                    // of the files, so zdir comes first and small.txt precedes big.txt.
                    Gui.Call(lv, "OnColumnClick", new ColumnClickEventArgs(1));
                    Assert.Equal(new[] { "zdir", "small.txt", "big.txt" }, Gui.Names(lv));
                    // Clicking the same column again reverses the order, and the folder now comes
                    // last.
                    Gui.Call(lv, "OnColumnClick", new ColumnClickEventArgs(1));
                    Assert.Equal(new[] { "big.txt", "small.txt", "zdir" }, Gui.Names(lv));
                    lv.DoSortByType = false;
                    // With type sorting off, column 0 sorts by name, which here happens to give
                    // the same order as before.
                    Gui.Call(lv, "OnColumnClick", new ColumnClickEventArgs(0));
                    Assert.Equal(new[] { "big.txt", "small.txt", "zdir" }, Gui.Names(lv));
                    Gui.Call(form, "mnViewTile_Click", null, EventArgs.Empty);
                    Assert.Equal(View.Tile, lv.View);

                    Gui.Row(lv, "big.txt").Selected = true;
                    // The selection handler is called directly; the status text starts with the
                    // type and size of the selected file.
                    Gui.Call(form, "ListView_SelectedIndexChanged", lv, EventArgs.Empty);
                    Assert.StartsWith("txtファイル  サイズ：9 byte", Gui.Get<ToolStripStatusLabel>(form, "laStatus").Text);

                    // Each of these three toggles hides a bar that was visible at start.
                    Gui.Call(form, "mnViewStatusBar_Click", null, EventArgs.Empty);
                    Gui.Call(form, "mnViewNavibar_Click", null, EventArgs.Empty);
                    Gui.Call(form, "mnViewFilterBar_Click", null, EventArgs.Empty);
                    Assert.False(Gui.Get<StatusStrip>(form, "statusStrip1").Visible);
                    Assert.False(Gui.Get<ToolStrip>(form, "tlNavigate").Visible);
                    Assert.False(Gui.Get<ToolStrip>(form, "tlFilter").Visible);
                    // Showing the tag bar swaps the sidebar from the folder tree to the tag list.
                    Gui.Call(form, "mnViewTagBar_Click", null, EventArgs.Empty);
                    Assert.True(Gui.Get<ListView>(form, "lvTag").Visible);
                    Assert.False(Gui.Get<TreeView>(form, "tvFolder").Visible);
                    // Closing the sidebar collapses the left panel of the split container.
                    Gui.Call(form, "mnSidebarClose_Click", null, EventArgs.Empty);
                    Assert.True(Gui.Get<SplitContainer>(form, "splitContainer1").Panel1Collapsed);

                    // Tags written to the miml file from outside are picked up by Refresh, and the
                    // stored tag is listed before the extension tag.
                    File.WriteAllText(Path.Combine(dir, "telvimex.miml"),
                        "<miml version=\"1.0\"><tagging type=\"file\"><item name=\"small.txt\" tag=\"outside\" /></tagging></miml>");
                    Gui.Call(form, "mnViewRefresh_Click", null, EventArgs.Empty);
                    Assert.Equal("outside, txt", Gui.Row(lv, "small.txt").SubItems[2].Text);
                }
            });
        }

        [Fact]
        public void TagDisplayModesHideTagsOrTaggedItems()
        {
            string dir = Gui.TempDir("a.txt", "b.txt");
            // a.txt is tagged red and the tag red is itself tagged colour, so both tags appear as
            // items beside the files.
            File.WriteAllText(Path.Combine(dir, "telvimex.miml"),
                "<miml version=\"1.0\"><tagging type=\"file\"><item name=\"a.txt\" tag=\"red\" /></tagging>" +
                "<tagging type=\"tag\"><item name=\"red\" tag=\"colour\" /></tagging></miml>");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListView lv = Gui.Get<ListView>(form, "lvMain");
                    // Names are sorted and the metadata files excluded, so the comparison ignores
                    // list order.
                    Func<string> shown = () => string.Join(",", Gui.Names(lv).Where(n => !n.StartsWith("telvimex")).OrderBy(n => n));
                    Assert.Equal("a.txt,b.txt,colour,red", shown());
                    // Disable hides every tag item but keeps all files.
                    Gui.Call(form, "mnTagDisable_Click", null, EventArgs.Empty);
                    Assert.Equal("a.txt,b.txt", shown());
                    // HideItem hides tagged items: a.txt goes, while b.txt and both tags stay.
                    Gui.Call(form, "mnTagHideItem_Click", null, EventArgs.Empty);
                    Assert.Equal("b.txt,colour,red", shown());
                    // In HideTag mode red is no longer listed while colour and b.txt remain, and
                    // the menu item shows as checked.
                    Gui.Call(form, "mnTagHideTag_Click", null, EventArgs.Empty);
                    Assert.Equal("b.txt,colour", shown());
                    Assert.True(Gui.Get<ToolStripMenuItem>(form, "mnTagHideTag").Checked);
                    // ShowItem restores the full listing.
                    Gui.Call(form, "mnTagShowItem_Click", null, EventArgs.Empty);
                    Assert.Equal("a.txt,b.txt,colour,red", shown());
                }
            });
        }

        [Fact]
        public void OptionsKeepOrRestoreAndAboutOpensTheVersionTab()
        {
            TelviMexCfg cfg = Gui.Config(Gui.TempDir());
            cfg.ListColAutoSize = true;
            Gui.Run(() =>
            {
                // The dialog is opened twice, cancelled first and then confirmed; both times the
                // box starts checked because the cancel restored the setting.
                foreach (bool ok in new[] { false, true })
                {
                    using (Option opt = new Option())
                    {
                        opt.Config = cfg;
                        opt.Show();
                        CheckBox box = Gui.Get<Panel>(opt, "pnDetail").Controls.OfType<CheckBox>().Single(c => c.Text == "詳細表示の列幅を内容に合わせる");
                        Assert.True(box.Checked);
                        box.Checked = false;
                        // Unchecking writes to the config at once, before Ok or Cancel is pressed.
                        Assert.False(cfg.ListColAutoSize);
                        Gui.Call(opt, ok ? "btOk_Click" : "btCancel_Click", null, EventArgs.Empty);
                        // Cancel restores the value the dialog opened with; Ok keeps the change.
                        Assert.Equal(!ok, cfg.ListColAutoSize);
                    }
                }
                using (Option about = new Option())
                {
                    about.Config = cfg;
                    // An OK answer is set up before ShowAbout, which the test expects to wait on a
                    // dialog.
                    Gui.Answer(DialogResult.OK);
                    about.ShowAbout();
                    Assert.Equal("tabAbout", Gui.Get<TabControl>(about, "tabControl1").SelectedTab.Name);
                }
            });
        }

        [Fact]
        public void PropertyWindowListsRowsPerItemType()
        {
            string dir = Gui.TempDir("a.txt");
            // The URL link exists only in the miml file, so the list holds a link item named site
            // beside a.txt.
            File.WriteAllText(Path.Combine(dir, "telvimex.miml"),
                "<miml version=\"1.0\"><link type=\"urllink\"><item name=\"site\" path=\"http://localhost/\" /></link></miml>");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListView lv = Gui.Get<ListView>(form, "lvMain");
                    foreach (string name in new[] { "a.txt", "site" })
                    {
                        lv.SelectedItems.Clear();
                        Gui.Row(lv, name).Selected = true;
                        // Alt+Enter on the list opens a PropertyForm for the selected item.
                        Gui.Call(form, "lvMain_KeyDown", lv, new KeyEventArgs(Keys.Enter | Keys.Alt));
                        PropertyForm prop = Application.OpenForms.OfType<PropertyForm>().Single();
                        Assert.Equal(name + " のプロパティ", prop.Text);
                        // Each top-level node is a property name whose first child holds the
                        // value, joined here as name=value.
                        string rows = string.Join(";", Gui.Get<TreeView>(prop, "trProp").Nodes.Cast<TreeNode>().Select(n => n.Text + "=" + n.Nodes[0].Text));
                        // A file lists name, type, file kind and creation date, and the date
                        // itself is not compared; a URL link lists name, type and target.
                        if (name == "a.txt")
                            Assert.StartsWith("名前=a.txt;タイプ=ファイル;ファイルの種類=txtファイル;作成日=", rows);
                        else
                            Assert.Equal("名前=site;タイプ=URLリンク;リンク先=http://localhost/", rows);
                        // Closing each window keeps the Single lookup valid on the next pass.
                        prop.Close();
                    }
                }
            });
        }

        [Fact]
        public void MenusStayClearOfTheNavigationBarAfterAStartWithOverlappingPositions()
        {
            // A short start folder, so that both bars fit in one row.
            TelviMexCfg cfg = Gui.Config(Path.GetPathRoot(Gui.TempDir()));
            cfg.MainWndWidth = 600;
            cfg.NaviBarShow = cfg.MenuBarShow = true;
            cfg.NaviBarPosPanel = cfg.MenuBarPosPanel = "top";
            // Both bars sit in the top panel on row 0, the menu at left 0 and the navigation bar
            // at 200, in a 600-wide window, so the saved positions overlap.
            cfg.NaviBarPosLeft = 200;
            cfg.MenuBarPosLeft = cfg.NaviBarPosTop = cfg.MenuBarPosTop = 0;
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    // Messages are pumped for a while so the tool strip panel finishes laying out
                    // the bars.
                    Gui.Pump(1000);
                    ToolStrip menu = Gui.Get<ToolStrip>(form, "tlMenu");
                    ToolStrip navi = Gui.Get<ToolStrip>(form, "tlNavigate");
                    ToolStripPanel top = Gui.Get<ToolStripContainer>(form, "toolStripContainer1").TopToolStripPanel;
                    foreach (ToolStripItem item in menu.Items)
                    {
                        // Item bounds are relative to their strip, so the strip's position is
                        // added before comparing with the panel and the navigation bar.
                        var bounds = new System.Drawing.Rectangle(menu.Left + item.Bounds.Left, menu.Top + item.Bounds.Top, item.Width, item.Height);
                        Assert.True(top.ClientRectangle.Contains(bounds), item.Text + " " + bounds + " outside " + top.ClientRectangle);
                        Assert.False(navi.Bounds.IntersectsWith(bounds), item.Text + " " + bounds + " under " + navi.Bounds);
                    }
                }
            });
        }

        [Fact]
        public void ExitAsksSavesTheWindowAndTheNextStartRestoresIt()
        {
            string dir = Gui.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "last"));
            Gui.Run(() =>
            {
                // Not wrapped in using, since the form must survive the first Close when the
                // confirmation is answered No.
                MainForm form = Gui.Show(dir);
                // Exit confirmation is switched on only after the form has started.
                TelviMexCfg.Default.ShowExitConfirm = true;
                Gui.Get<ToolStripTextBox>(form, "txLocation").Text = Path.Combine(dir, "last");
                Gui.Call(form, "btPathGo_Click", null, EventArgs.Empty);
                Gui.Call(form, "mnViewDetail_Click", null, EventArgs.Empty);
                Gui.Call(form, "mnTagHideItem_Click", null, EventArgs.Empty);
                Gui.Call(form, "mnViewStatusBar_Click", null, EventArgs.Empty);
                Gui.Call(form, "mnViewNavibar_Click", null, EventArgs.Empty);
                Gui.Call(form, "mnViewFilterBar_Click", null, EventArgs.Empty);
                form.Left = 123;
                // Answering No cancels the close: exactly one dialog appears and the form stays
                // undisposed.
                var dialogs = Gui.Answer(DialogResult.No);
                form.Close();
                Assert.Single(dialogs);
                Assert.False(form.IsDisposed);
                // Answering Yes lets the close go ahead, after which the window is no longer
                // visible.
                Gui.Answer(DialogResult.Yes);
                form.Close();
                Gui.Pump();
                Assert.False(form.Visible);
            });
            TelviMexCfg cfg = TelviMexCfg.Default;
            // Reloading shows what the close saved, not just the values held in memory.
            cfg.Reload();
            Assert.Equal(Path.Combine(dir, "last"), cfg.InitDir);
            Assert.Equal(123, cfg.MainWndLeft);
            // Confirmation is turned off so the second form can be disposed without a prompt.
            cfg.ShowExitConfirm = false;
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    // The second start restores the last folder, the view, the tag display mode,
                    // the hidden bars and the window's left edge.
                    Assert.Equal(Path.Combine(dir, "last"), Gui.Get<ToolStripTextBox>(form, "txLocation").Text);
                    Assert.Equal(View.Details, Gui.Get<ListView>(form, "lvMain").View);
                    Assert.True(Gui.Get<ToolStripMenuItem>(form, "mnTagHideItem").Checked);
                    Assert.False(Gui.Get<ToolStripMenuItem>(form, "mnViewStatusBar").Checked);
                    Assert.False(Gui.Get<ToolStripMenuItem>(form, "mnViewNavibar").Checked);
                    Assert.False(Gui.Get<ToolStripMenuItem>(form, "mnViewFilterBar").Checked);
                    Assert.Equal(123, form.Left);
                }
            });
        }
    }
}
