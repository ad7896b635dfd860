/*
 * Checks folder navigation both through Core directly and through MainForm run via Gui.Run.
 * Core.navigate and upDir report what changed as UpdateFlags. One test walks from a folder into a
 * tag view written as path|tag, back out, and up to the drive root. The form tests seed the saved
 * start folder with Gui.Config before constructing MainForm. They then call handlers by name
 * through Gui.Call to simulate the location box, the history buttons and the Back key, and check
 * the tree, title and list that follow.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelviMex.Cow;
using TelviMex.Cow.ZenleBex;
using Xunit;

namespace TelviMex.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void FolderTreeShowsTheRootFollowsNavigationAndOpensTheSelectedFolder()
        {
            string dir = Gui.TempDir();
            string sub = Path.Combine(dir, "sub");
            Directory.CreateDirectory(Path.Combine(sub, "deeper"));
            Gui.Config(dir);
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    Gui.Pump();
                    FolderTreeView tree = Gui.Get<FolderTreeView>(form, "tvFolder");
                    // The first tree node is the drive root with its trailing backslash trimmed,
                    // so C:\ shows as C:.
                    Assert.Equal(Path.GetPathRoot(dir).TrimEnd('\\'), tree.Nodes[0].Text);
                    // Once shown, the tree has already moved to and selected the configured start
                    // folder.
                    Assert.Equal(dir, tree.Path);
                    TreeNode subNode = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "sub");
                    // Selecting a node is enough to navigate; the location box, window title and
                    // list follow with no further call.
                    tree.SelectedNode = subNode;
                    Assert.Equal(sub, Gui.Get<ToolStripTextBox>(form, "txLocation").Text);
                    Assert.Equal("sub", form.Text);
                    // The list shows only the child deeper, the contents of sub.
                    Assert.Equal(new[] { "deeper" }, Gui.Get<ListView>(form, "lvMain").Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            });
        }

        [Fact]
        public void UpLeavesTheTagViewThenWalksToTheRoot()
        {
            string dir = Gui.TempDir();
            Core core = new Core();
            // A first navigation changes both the directory and the location.
            Assert.Equal(UpdateFlags.DirectoryChanged | UpdateFlags.LocationChanged, core.navigate(dir));
            Assert.Equal(Path.GetFileName(dir), core.LocationTitle);
            // Appending |red opens the red tag view in the same folder, so only the location
            // changes and the title becomes the tag name.
            Assert.Equal(UpdateFlags.LocationChanged, core.navigate(dir + "|red"));
            Assert.Equal("red", core.LocationTitle);
            // Going up from a tag view returns to the folder itself, not its parent.
            Assert.Equal(UpdateFlags.LocationChanged, core.upDir());
            Assert.Equal(dir, core.Location);
            // upDir returns None once it can go no higher, which ends the loop at the drive root.
            while (core.upDir() != UpdateFlags.None) { }
            Assert.Equal(Path.GetPathRoot(dir), core.Path);
            // At the root the title is the whole root path, since it has no file name.
            Assert.Equal(core.Path, core.LocationTitle);
            // A folder that does not exist changes nothing and reports None.
            Assert.Equal(UpdateFlags.None, core.navigate(Path.Combine(dir, "missing")));
        }

        [Fact]
        public void BackAndForwardReturnToEarlierFolders()
        {
            string dir = Gui.TempDir();
            string a = Directory.CreateDirectory(Path.Combine(dir, "a")).FullName;
            string b = Directory.CreateDirectory(Path.Combine(dir, "b")).FullName;
            Gui.Config(dir);
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    ToolStripTextBox location = Gui.Get<ToolStripTextBox>(form, "txLocation");
                    ToolStripSplitButton back = Gui.Get<ToolStripSplitButton>(form, "mnHistoryBack");
                    ToolStripSplitButton forward = Gui.Get<ToolStripSplitButton>(form, "mnHistoryForward");
                    foreach (string path in new[] { a, b })
                    {
                        location.Text = path;
                        Gui.Call(form, "btPathGo_Click", null, EventArgs.Empty);
                    }
                    // After going to a and then b, the back list holds the two earlier places,
                    // most recent first: a, then the start folder.
                    Assert.Equal(new[] { "a", Path.GetFileName(dir) }, back.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                    Assert.False(forward.Enabled);
                    // Picking the second back entry jumps straight to the start folder and moves a
                    // and b onto the forward list in that order.
                    Gui.Call(form, "History_DropDownItemClicked", back, new ToolStripItemClickedEventArgs(back.DropDownItems[1]));
                    Assert.Equal(dir, location.Text);
                    Assert.Equal(new[] { "a", "b" }, forward.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                    // Clicking the forward button itself, not its drop-down, goes one step, to a.
                    Gui.Call(form, "History_ButtonClick", forward, EventArgs.Empty);
                    Assert.Equal(a, location.Text);
                    // Backspace in the list acts as Back; returning to the start folder empties
                    // the back history and disables the button.
                    Gui.Call(form, "lvMain_KeyDown", null, new KeyEventArgs(Keys.Back));
                    Assert.Equal(dir, location.Text);
                    Assert.False(back.Enabled);
                }
            });
        }
    }
}
