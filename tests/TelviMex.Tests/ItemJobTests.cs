/*
 * Drives the main window through its private handlers, passing the event arguments its controls
 * would send for clicks, edits, key presses and drops. Each test builds a folder and shows
 * MainForm with Gui.Show inside Gui.Run. Modal dialogs are answered by the Gui.Answer timer, whose
 * record of dialog texts the tests check, and list changes that come through the file watcher are
 * awaited with Gui.PumpUntil. One test sends real mouse input with the xdotool program, so it
 * needs that tool and an X display.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelviMex.Cow;
using TelviMex.Cow.ExtendedListView;
using Xunit;

namespace TelviMex.Tests
{
    /// <summary>
    /// Opening, tagging, renaming, deleting and dropping items in the main window.
    /// </summary>
    public class ItemJobTests
    {

        /// <summary>
        /// Selects only the named row and runs the activation handler, as a double click would; a
        /// missing row throws with the shown names and the location, so a failure says where the
        /// list was.
        /// </summary>
        static void Activate(MainForm form, ListView lv, string text)
        {
            lv.SelectedItems.Clear();
            if (Gui.Row(lv, text) == null) throw new Exception(text + " not in [" + string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text)) + "] at " + Gui.Get<ToolStripTextBox>(form, "txLocation").Text);
            Gui.Row(lv, text).Selected = true;
            Gui.Call(form, "ListView_ItemActivate", lv, EventArgs.Empty);
        }

        [Fact]
        public void OpeningAFolderATagAndAFileWithNoProgram()
        {
            string dir = Gui.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.zzz"), "a");
            File.WriteAllText(Path.Combine(dir, "b.zzz"), "b");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    ToolStripTextBox location = Gui.Get<ToolStripTextBox>(form, "txLocation");
                    lv.SelectedItems.Clear();
                    // Open with nothing selected must return quietly: no dialog is being answered
                    // yet, so a modal one would block the test.
                    Gui.Call(form, "mnFileOpen_Click", null, EventArgs.Empty);
                    // Column 2 is the tag column; the pump lets the new red tag item reach the
                    // list before it is activated.
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Gui.Row(lv, "a.zzz").Index, 2, "red"));
                    Gui.Pump();
                    // Activating a folder navigates into it; the history button then returns to
                    // the first folder.
                    Activate(form, lv, "sub");
                    Assert.Equal(Path.Combine(dir, "sub"), location.Text);
                    Gui.Call(form, "History_ButtonClick", Gui.Get<ToolStripSplitButton>(form, "mnHistoryBack"), EventArgs.Empty);
                    // Activating a tag shows the folder|tag view, which leaves out the untagged
                    // b.zzz.
                    Activate(form, lv, "red");
                    Assert.Equal(dir + "|red", location.Text);
                    Assert.Null(Gui.Row(lv, "b.zzz"));
                    var dialogs = Gui.Answer(DialogResult.Cancel);
                    // The .zzz extension has no program, so activation opens the program chooser,
                    // which the timer cancels after recording its title.
                    Activate(form, lv, "a.zzz");
                    Assert.Contains(dialogs, d => d.StartsWith("ファイルを開くプログラムを選んでください"));
                }
            });
        }

        [Fact]
        public void TaggingByTheTagColumnAndByDroppingOnATag()
        {
            string dir = Gui.TempDir("a.txt", "b.txt", "c.txt", "d.txt");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    var edit = new SubLabelEditEventArgs(Gui.Row(lv, "a.txt").Index, 2, "red");
                    // Before and After are called in the order the list raises them for an edit of
                    // the tag cell.
                    Gui.Call(form, "lvMain_BeforeSubLabelEdit", lv, edit);
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, edit);
                    Gui.Pump();
                    // The typed tag comes first, followed by the txt entry that every .txt file in
                    // this test shows.
                    Assert.Equal("red, txt", Gui.Row(lv, "a.txt").SubItems[2].Text);
                    Assert.NotNull(Gui.Row(lv, "red"));
                    Assert.NotNull(Gui.Row(Gui.Get<ListView>(form, "lvTag"), "red"));

                    DataObject data = new DataObject();
                    // The TelviMexItems format carries the dragged rows' tags, as an internal drag
                    // of b.txt would.
                    data.SetData("TelviMexItems", new[] { (ListViewItemTag)Gui.Row(lv, "b.txt").Tag });
                    // In screen coordinates, 3 pixels inside the red row, so the drop lands on the
                    // tag item.
                    Point onTag = lv.PointToScreen(Gui.Row(lv, "red").Bounds.Location + new Size(3, 3));
                    Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(data, 0, onTag.X, onTag.Y, DragDropEffects.All, DragDropEffects.Link));
                    Gui.Pump();
                    Assert.Equal("red, txt", Gui.Row(lv, "b.txt").SubItems[2].Text);

                    // A real mouse drag of two items onto the tag item: c.txt is clicked, then d.txt
                    // is pressed with Shift, so that both stay selected, and dragged.
                    Func<string, Point> at = text => lv.PointToScreen(Gui.Row(lv, text).GetBounds(ItemBoundsPortion.Label).Location + new Size(8, 6));
                    // Each point lies 8 by 6 pixels into a row's label, in screen coordinates.
                    Point c = at("c.txt"), d = at("d.txt"), red = at("red");
                    // Six moves from d.txt toward the tag row; with d.Y 100 and red.Y 40 the third
                    // step goes to 100 + (-60) * 3 / 6 = 70.
                    string moves = string.Concat(Enumerable.Range(1, 6).Select(i => " mousemove " + d.X + " " + (d.Y + (red.Y - d.Y) * i / 6) + " sleep 0.1"));
                    // The sleeps give the window's thread, pumped below, time to handle each input
                    // event in turn.
                    Process xdotool = Process.Start("xdotool", "mousemove " + c.X + " " + c.Y + " click 1 sleep 0.3 keydown shift mousemove " +
                        d.X + " " + d.Y + " sleep 0.2 mousedown 1 sleep 0.2" + moves + " sleep 0.3 mouseup 1 keyup shift");
                    // Waits for the tool to exit and the drop to tag d.txt; c.txt being tagged as
                    // well shows both rows were dragged.
                    Assert.True(Gui.PumpUntil(() => xdotool.HasExited && Gui.Row(lv, "d.txt").SubItems[2].Text == "red, txt"));
                    Assert.Equal("red, txt", Gui.Row(lv, "c.txt").SubItems[2].Text);
                }
                // A handler that cancels the edit gets the cell's old text back.
                using (ListViewEx list = new ListViewEx())
                {
                    list.AddColumn("name", "name", false, false, 100);
                    list.AddColumn("tag", "tag", false, true, 100);
                    list.Items.Add(new ListViewItem(new[] { "a", "old" }));
                    list.AfterSubLabelEdit += (o, e) => e.CancelEdit = true;
                    TextBox box = Gui.Get<TextBox>(list, "labelEdit");
                    // Binding the private edit box to row 0, column 1 and finishing it raises
                    // AfterSubLabelEdit, whose handler here cancels the edit.
                    Gui.Call(box, "Bind", list.Items[0], 1);
                    box.Text = "new";
                    Gui.Call(box, "finish");
                    Assert.Equal("old", list.Items[0].SubItems[1].Text);
                }
            });
        }

        [Fact]
        public void RenamingAndDeletingAfterConfirmation()
        {
            string dir = Gui.TempDir("a.txt", "b.txt");
            // The folder file starts with one URL link named site, used by the renames and delete
            // at the end.
            File.WriteAllText(Path.Combine(dir, "telvimex.miml"),
                "<miml version=\"1.0\"><link type=\"urllink\"><item name=\"site\" path=\"http://localhost/\" /></link></miml>");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    Gui.Call(form, "lvMain_AfterLabelEdit", lv, new LabelEditEventArgs(Gui.Row(lv, "a.txt").Index, "c.txt"));
                    Assert.True(File.Exists(Path.Combine(dir, "c.txt")));
                    // The watcher changes the item list only on the window's thread.
                    System.Threading.Thread.Sleep(1000);
                    // Without pumping, the rename has not reached core.All even after a second.
                    Assert.DoesNotContain(Gui.Get<TelviMex.Cow.ZenleBex.Core>(form, "core").All, i => i.Name == "c.txt");
                    Assert.True(Gui.PumpUntil(() => Gui.Row(lv, "c.txt") != null && Gui.Row(lv, "a.txt") == null));

                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Gui.Row(lv, "c.txt").Index, 2, "red"));
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Gui.Row(lv, "b.txt").Index, 2, "blue"));
                    Gui.Pump();
                    var dialogs = Gui.Answer(DialogResult.Yes);
                    // The new name differs from blue only by case and a trailing space, yet it
                    // asks once for confirmation and red's row is gone.
                    Gui.Call(form, "lvMain_AfterLabelEdit", lv, new LabelEditEventArgs(Gui.Row(lv, "red").Index, "Blue "));
                    Gui.Pump();
                    Assert.Single(dialogs);
                    Assert.Null(Gui.Row(lv, "red"));

                    lv.SelectedItems.Clear();
                    Gui.Row(lv, "b.txt").Selected = true;
                    // The Delete key asks for confirmation, the second dialog, and removes the
                    // file at once; the row waits for the watcher.
                    Gui.Call(form, "lvMain_KeyDown", lv, new KeyEventArgs(Keys.Delete));
                    Assert.Equal(2, dialogs.Count);
                    Assert.False(File.Exists(Path.Combine(dir, "b.txt")));
                    Assert.True(Gui.PumpUntil(() => Gui.Row(lv, "b.txt") == null));

                    // A tag leaves the list and the tag sidebar.
                    ListView lvTag = Gui.Get<ListView>(form, "lvTag");
                    Assert.NotNull(Gui.Row(lvTag, "blue"));
                    lv.SelectedItems.Clear();
                    Gui.Row(lv, "blue").Selected = true;
                    Gui.Call(form, "lvMain_KeyDown", lv, new KeyEventArgs(Keys.Delete));
                    Assert.True(Gui.PumpUntil(() => Gui.Row(lv, "blue") == null && Gui.Row(lvTag, "blue") == null));

                    // A link renamed twice is then deleted; the folder's file keeps none of its names.
                    foreach (string[] rename in new[] { new[] { "site", "web" }, new[] { "web", "page" } })
                    {
                        // Each rename is pumped before the next, so the row carries the new name
                        // when it is looked up.
                        Gui.Call(form, "lvMain_AfterLabelEdit", lv, new LabelEditEventArgs(Gui.Row(lv, rename[0]).Index, rename[1]));
                        Gui.Pump();
                    }
                    lv.SelectedItems.Clear();
                    Gui.Row(lv, "page").Selected = true;
                    Gui.Call(form, "lvMain_KeyDown", lv, new KeyEventArgs(Keys.Delete));
                    Assert.True(Gui.PumpUntil(() => Gui.Row(lv, "page") == null));
                    Gui.Call(form, "mnViewRefresh_Click", null, EventArgs.Empty);
                    // The file is searched for the URL's host, which an entry for site, web or
                    // page would have held.
                    Assert.DoesNotContain("localhost", File.ReadAllText(Path.Combine(dir, "telvimex.miml")));
                }
            });
        }

        [Fact]
        public void DroppedFilesAreCopiedMovedOrLinkedAndUrlsBecomeLinks()
        {
            string dir = Gui.TempDir();
            string source = Gui.TempDir();
            string[] files = new[] { "copy.txt", "move.txt", "link.txt" }.Select(n => Path.Combine(source, n)).ToArray();
            foreach (string f in files)
                File.WriteAllText(f, f);
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    // KeyState bits 8 and 4 are Ctrl and Shift in drag events: Ctrl copies
                    // copy.txt, Shift moves move.txt, and no key links link.txt, as the asserts
                    // below show.
                    int[] keyStates = { 8, 4, 0 };
                    for (int i = 0; i < files.Length; i++)
                    {
                        // The formats Mono's X11 drop of a file list carries.
                        DataObject data = new DataObject();
                        data.SetData(DataFormats.FileDrop, new[] { files[i] });
                        data.SetData("FileName", new[] { files[i] });
                        Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(data, keyStates[i], 0, 0, DragDropEffects.All, DragDropEffects.Copy));
                    }
                    DataObject url = new DataObject();
                    // The UniformResourceLocator format marks a URL drop; the string holds the
                    // address, a newline and the title, and the title names the new link.
                    url.SetData("UniformResourceLocator", "x");
                    url.SetData(typeof(string), "http://localhost/page\nPage title");
                    Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(url, 0, 0, 0, DragDropEffects.All, DragDropEffects.Link));
                    Assert.True(Gui.PumpUntil(() => Gui.Row(lv, "copy.txt") != null && Gui.Row(lv, "move.txt") != null));
                    Assert.True(File.Exists(files[0]) && File.Exists(Path.Combine(dir, "copy.txt")));
                    Assert.True(!File.Exists(files[1]) && File.Exists(Path.Combine(dir, "move.txt")));
                    // link.txt is not copied into the folder; its row is a file link instead.
                    Assert.False(File.Exists(Path.Combine(dir, "link.txt")));
                    Assert.Equal("filelink", ((ListViewItemTag)Gui.Row(lv, "link.txt").Tag).type);
                    // Column 3 of the title's row shows the URL link type.
                    Assert.Equal("URLリンク", Gui.Row(lv, "Page title").SubItems[3].Text);

                    // A file that may not be moved is reported.
                    var dialogs = Gui.Answer(DialogResult.OK);
                    DataObject denied = new DataObject();
                    denied.SetData(DataFormats.FileDrop, new[] { "/proc/version" });
                    denied.SetData("FileName", new[] { "/proc/version" });
                    // Shift (key state 4) asks for a move, which fails because files in the Linux
                    // /proc file system cannot be deleted or renamed; the failure is reported in
                    // exactly one dialog.
                    Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(denied, 4, 0, 0, DragDropEffects.All, DragDropEffects.Move));
                    Assert.Single(dialogs);
                }
            });
        }
    }
}
