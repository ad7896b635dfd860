/*
 * Checks how MainForm starts from saved settings, and how it lists a folder typed into the
 * location box. Settings are written through Gui.Config before each MainForm is created, since the
 * asserts expect them applied from construction on. The second start in the first test points
 * InitDir at a missing folder and expects an empty list.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelviMex.Cow;
using Xunit;

namespace TelviMex.Tests
{
    public class StartAndBrowseTests
    {
        [Fact]
        public void StartOpensTheSavedFolderInTheSavedView()
        {
            string dir = Gui.TempDir("a.txt");
            TelviMexCfg cfg = Gui.Config(dir);
            // View and status bar visibility are saved settings that the form applies at start.
            cfg.ListView = (int)View.Details;
            cfg.StatusBarShow = false;
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    ListView lv = Gui.Get<ListView>(form, "lvMain");
                    Assert.Equal(View.Details, lv.View);
                    Assert.False(Gui.Get<StatusStrip>(form, "statusStrip1").Visible);
                    Assert.Contains("a.txt", Gui.Names(lv));
                    Assert.Equal(dir, Gui.Get<ToolStripTextBox>(form, "txLocation").Text);
                }
            });
            cfg.StatusBarShow = true;
            // A start folder that no longer exists leaves the list empty.
            cfg.InitDir = Path.Combine(dir, "gone");
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                    Assert.Empty(Gui.Names(Gui.Get<ListView>(form, "lvMain")));
            });
        }

        [Fact]
        public void TypingAPathAndEnterListsTheFolder()
        {
            string dir = Gui.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "report(draft).txt"), "12345");
            // Starts from a missing folder, with auto tags shown as items.
            Gui.Config(Path.Combine(dir, "gone")).AutoTagShow = true;
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    Gui.Get<ToolStripTextBox>(form, "txLocation").Text = dir;
                    // Enter in the location box triggers navigation; the key handler is called
                    // directly.
                    Gui.Call(form, "txLocation_KeyDown", null, new KeyEventArgs(Keys.Enter));
                    ListView lv = Gui.Get<ListView>(form, "lvMain");
                    ListViewItem sub = lv.Items.Cast<ListViewItem>().Single(i => i.Text == "sub");
                    // Detail columns are 1 size, 2 tags and 3 type; a folder gets the fixed folder
                    // type text.
                    Assert.Equal("フォルダ", sub.SubItems[3].Text);
                    ListViewItem file = lv.Items.Cast<ListViewItem>().Single(i => i.Text == "report(draft).txt");
                    Assert.Equal("5 バイト", file.SubItems[1].Text);
                    // The tags column joins the bracket tag and the extension tag, so
                    // report(draft).txt gives draft, txt.
                    Assert.Equal("draft, txt", file.SubItems[2].Text);
                    Assert.Equal("txtファイル", file.SubItems[3].Text);
                    // Auto tags become tag items while AutoTagShow is on.
                    Assert.Contains("draft", Gui.Names(lv));
                    Assert.Contains("txt", Gui.Names(lv));
                }
            });
        }
    }
}
