using System;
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
        static ListViewItem Row(ListView lv, string text)
        {
            return lv.Items.Cast<ListViewItem>().SingleOrDefault(i => i.Text == text);
        }

        static void Activate(MainForm form, ListView lv, string text)
        {
            lv.SelectedItems.Clear();
            if (Row(lv, text) == null) throw new Exception(text + " not in [" + string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text)) + "] at " + Gui.Get<ToolStripTextBox>(form, "txLocation").Text);
            Row(lv, text).Selected = true;
            Gui.Call(form, "ListView_ItemActivate", lv, EventArgs.Empty);
        }

        static MainForm Show(string dir)
        {
            Gui.Config(dir).AutoTagShow = false;
            TelviMexCfg.Default.ListView = (int)View.Details;
            MainForm form = new MainForm();
            form.Show();
            Gui.Pump();
            return form;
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
                using (MainForm form = Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    ToolStripTextBox location = Gui.Get<ToolStripTextBox>(form, "txLocation");
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Row(lv, "a.zzz").Index, 2, "red"));
                    Gui.Pump();
                    Activate(form, lv, "sub");
                    Assert.Equal(Path.Combine(dir, "sub"), location.Text);
                    Gui.Call(form, "History_ButtonClick", Gui.Get<ToolStripSplitButton>(form, "mnHistoryBack"), EventArgs.Empty);
                    Activate(form, lv, "red");
                    Assert.Equal(dir + "|red", location.Text);
                    Assert.Null(Row(lv, "b.zzz"));
                    var dialogs = Gui.Answer(DialogResult.Cancel);
                    Activate(form, lv, "a.zzz");
                    Assert.Contains(dialogs, d => d.StartsWith("ファイルを開くプログラムを選んでください"));
                }
            });
        }

        [Fact]
        public void TaggingByTheTagColumnAndByDroppingOnATag()
        {
            string dir = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            Gui.Run(() =>
            {
                using (MainForm form = Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    var edit = new SubLabelEditEventArgs(Row(lv, "a.txt").Index, 2, "red");
                    Gui.Call(form, "lvMain_BeforeSubLabelEdit", lv, edit);
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, edit);
                    Gui.Pump();
                    Assert.Equal("red, txt", Row(lv, "a.txt").SubItems[2].Text);
                    Assert.NotNull(Row(lv, "red"));
                    Assert.NotNull(Row(Gui.Get<ListView>(form, "lvTag"), "red"));

                    DataObject data = new DataObject();
                    data.SetData("TelviMexItems", new[] { (ListViewItemTag)Row(lv, "b.txt").Tag });
                    Point onTag = lv.PointToScreen(Row(lv, "red").Bounds.Location + new Size(3, 3));
                    Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(data, 0, onTag.X, onTag.Y, DragDropEffects.All, DragDropEffects.Link));
                    Gui.Pump();
                    Assert.Equal("red, txt", Row(lv, "b.txt").SubItems[2].Text);
                }
            });
        }

        [Fact]
        public void RenamingAndDeletingAfterConfirmation()
        {
            string dir = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            Gui.Run(() =>
            {
                using (MainForm form = Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
                    Gui.Call(form, "lvMain_AfterLabelEdit", lv, new LabelEditEventArgs(Row(lv, "a.txt").Index, "c.txt"));
                    Gui.Pump(1500);
                    Assert.True(File.Exists(Path.Combine(dir, "c.txt")));
                    Assert.NotNull(Row(lv, "c.txt"));
                    Assert.Null(Row(lv, "a.txt"));

                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Row(lv, "c.txt").Index, 2, "red"));
                    Gui.Call(form, "lvMain_AfterSubLabelEdit", lv, new SubLabelEditEventArgs(Row(lv, "b.txt").Index, 2, "blue"));
                    Gui.Pump();
                    var dialogs = Gui.Answer(DialogResult.Yes);
                    Gui.Call(form, "lvMain_AfterLabelEdit", lv, new LabelEditEventArgs(Row(lv, "red").Index, "Blue "));
                    Gui.Pump();
                    Assert.Single(dialogs);
                    Assert.Null(Row(lv, "red"));

                    lv.SelectedItems.Clear();
                    Row(lv, "b.txt").Selected = true;
                    Gui.Call(form, "lvMain_KeyDown", lv, new KeyEventArgs(Keys.Delete));
                    Gui.Pump(1500);
                    Assert.Equal(2, dialogs.Count);
                    Assert.False(File.Exists(Path.Combine(dir, "b.txt")));
                    Assert.Null(Row(lv, "b.txt"));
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
                using (MainForm form = Show(dir))
                {
                    ListViewEx lv = Gui.Get<ListViewEx>(form, "lvMain");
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
                    url.SetData("UniformResourceLocator", "x");
                    url.SetData(typeof(string), "http://localhost/page\nPage title");
                    Gui.Call(form, "lvMain_DragDrop", lv, new DragEventArgs(url, 0, 0, 0, DragDropEffects.All, DragDropEffects.Link));
                    Gui.Pump(1500);
                    Assert.True(File.Exists(files[0]) && File.Exists(Path.Combine(dir, "copy.txt")));
                    Assert.True(!File.Exists(files[1]) && File.Exists(Path.Combine(dir, "move.txt")));
                    Assert.False(File.Exists(Path.Combine(dir, "link.txt")));
                    Assert.Equal("filelink", ((ListViewItemTag)Row(lv, "link.txt").Tag).type);
                    Assert.Equal("URLリンク", Row(lv, "Page title").SubItems[3].Text);
                    Assert.NotNull(Row(lv, "copy.txt"));
                    Assert.NotNull(Row(lv, "move.txt"));
                }
            });
        }
    }
}
