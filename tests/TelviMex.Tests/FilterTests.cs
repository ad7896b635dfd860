/*
 * Checks the three list filters on hand-built entries, then the filter bar of the main window.
 * NameFilter, TagFilter and JsFilter each turn filter text into an IFilter whose isVisible judges
 * one entry array, and a script filter can also write to a MainForm.WindowObject. The window tests
 * run through Gui.Run and call the form's private handlers by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelviMex.Cow;
using TelviMex.Cow.Filter;
using Xunit;

namespace TelviMex.Tests
{
    public class FilterTests
    {
        // The entry layout MainForm.lvMain_addItem hands to every filter.
        static object[] Entry(string type, string name, long size, string tag)
        {
            // Slots are type, name, size, tag and two times; size is a long, which the scripts
            // compare numerically, and no test reads the times.
            return new object[] { type, name, size, tag, DateTime.Now, DateTime.Now };
        }

        [Fact]
        public void NameFilterAnchorsWordsAtStartAndEnd()
        {
            // Space-separated words must all match; ^ anchors a word at the name's start and $ at
            // its end. report.txt passes, my report.txt.bak fails both anchors, and prepare.txt
            // holds rep only inside.
            IFilter f = NameFilter.getFilter("^rep txt$");
            Assert.True(f.isVisible(Entry("file", "report.txt", 5, "")));
            Assert.False(f.isVisible(Entry("file", "my report.txt.bak", 5, "")));
            Assert.False(f.isVisible(Entry("file", "prepare.txt", 5, "")));
            Assert.IsType<NullFilter>(NameFilter.getFilter("  "));
        }

        [Fact]
        public void TagFilterMatchesAWholeTagEntry()
        {
            // Tags are matched entry by entry: in "work, txt" one entry is exactly txt, while txts
            // only begins with it, so the anchored pattern rejects it.
            IFilter f = TagFilter.getFilter("^txt$");
            Assert.True(f.isVisible(Entry("file", "a", 1, "work, txt")));
            Assert.False(f.isVisible(Entry("file", "a", 1, "txts, work")));
        }

        [Fact]
        public void ScriptFilterSeesItemFieldsAndMustReturnABoolean()
        {
            IFilter f = JsFilter.getFilter("item.size > 3 && item.tag.indexOf('x') < 0 && item.name != ''");
            Assert.True(f.isVisible(Entry("file", "big", 10, "")));
            Assert.False(f.isVisible(Entry("file", "small", 2, "")));
            Assert.False(f.isVisible(Entry("file", "big", 10, "x")));
            // A script whose value is a string rather than a boolean makes the filter throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => JsFilter.getFilter("item.name").isVisible(Entry("file", "a", 1, "")));
            // A syntax error throws too; ThrowsAny accepts any exception type, and getFilter and
            // isVisible share the lambda, so either may raise it.
            Assert.ThrowsAny<Exception>(() => JsFilter.getFilter("item.size >").isVisible(Entry("file", "a", 1, "")));
        }

        [Fact]
        public void ScriptOutputReachesTheWindowObject()
        {
            // The println call runs first and the filter is asserted true for each item, so only
            // the printed output is under test.
            JsFilter f = (JsFilter)JsFilter.getFilter("window.println(item.name) || true");
            ToolStripStatusLabel label = new ToolStripStatusLabel();
            new StatusStrip().Items.Add(label);
            MainForm.WindowObject window = new MainForm.WindowObject(label);
            string heard = "";
            window.Append += (o, e) => heard += e.String;
            f.Window = window;
            Assert.True(f.isVisible(Entry("file", "one", 1, "")));
            Assert.True(f.isVisible(Entry("file", "two", 1, "")));
            // Each println adds its text followed by a CR LF pair, and Append reports exactly the
            // same text.
            Assert.Equal("one\r\ntwo\r\n", window.output);
            Assert.Equal(window.output, heard);
            // Assigning window.status sets the status label's text; comparing the assigned string
            // with '' makes the expression a boolean.
            JsFilter status = (JsFilter)JsFilter.getFilter("(window.status = 'n=' + item.name) != ''");
            status.Window = window;
            Assert.True(status.isVisible(Entry("file", "x", 1, "")));
            Assert.Equal("n=x", label.Text);
        }

        [Fact]
        public void OutputWindowGetsEachLineOnceAfterItIsReopened()
        {
            string dir = Gui.TempDir("only.txt");
            Gui.Run(() =>
            {
                using (MainForm form = Gui.Show(dir))
                {
                    // The script runs here before the output window exists, so its line must be
                    // kept for the window to show later.
                    Gui.Get<ToolStripTextBox>(form, "txFilter").Text = "window.println('<' + item.name + '>') || true";
                    Gui.Call(form, "mnFilterByJs_Click", null, EventArgs.Empty);
                    Gui.Call(form, "btFilterRun_Click", null, EventArgs.Empty);
                    Gui.Call(form, "mnFilterOutput_Click", null, EventArgs.Empty);
                    Gui.Call(Gui.Get<FilterOutput>(form, "frmFilterOut"), "mnClose_Click", null, EventArgs.Empty);
                    Gui.Call(form, "mnFilterOutput_Click", null, EventArgs.Empty);
                    FilterOutput output = Gui.Get<FilterOutput>(form, "frmFilterOut");
                    // Refreshing runs the filter again and prints a second line; the pump lets
                    // posted updates reach the text box.
                    Gui.Call(form, "mnViewRefresh_Click", null, EventArgs.Empty);
                    Gui.Pump(700);
                    // Once from what was printed before the window opened, once from the refresh.
                    string text = Gui.Get<TextBox>(output, "txOutput").Text;
                    Assert.Equal(2, text.Split(new[] { "<only.txt>" }, StringSplitOptions.None).Length - 1);
                    output.Close();
                }
            });
        }

        [Fact]
        public void FiltersApplyToTheListAndAnInvalidOneIsDropped()
        {
            string dir = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "report.txt"), "12345");
            File.WriteAllText(Path.Combine(dir, "a.md"), "1");
            // With AutoTagShow off the list holds only the two file rows, which is what shown()
            // compares against.
            Gui.Config(dir).AutoTagShow = false;
            Gui.Run(() =>
            {
                using (MainForm form = new MainForm())
                {
                    ListView lv = Gui.Get<ListView>(form, "lvMain");
                    ToolStripTextBox tx = Gui.Get<ToolStripTextBox>(form, "txFilter");
                    Func<string> shown = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                    tx.Text = "txt";
                    Gui.Call(form, "mnFilterByTag_Click", null, EventArgs.Empty);
                    // Enter in the filter box runs the filter like the run button; only
                    // report.txt's tag contains txt.
                    Gui.Call(form, "txFilter_KeyDown", null, new KeyEventArgs(Keys.Enter));
                    Assert.Equal("report.txt", shown());
                    tx.Text = "^a";
                    Gui.Call(form, "mnFilterByName_Click", null, EventArgs.Empty);
                    Gui.Call(form, "btFilterRun_Click", null, EventArgs.Empty);
                    Assert.Equal("a.md", shown());
                    tx.Text = "item.size > 3";
                    Gui.Call(form, "mnFilterByJs_Click", null, EventArgs.Empty);
                    Gui.Call(form, "btFilterRun_Click", null, EventArgs.Empty);
                    Assert.Equal("report.txt", shown());
                    Gui.Call(form, "btFilterStop_Click", null, EventArgs.Empty);
                    Assert.Equal("a.md,report.txt", shown());
                    // The timer dismisses the invalid-filter message box with OK and records its
                    // text.
                    var dialogs = Gui.Answer(DialogResult.OK);
                    tx.Text = "item.name";
                    Gui.Call(form, "btFilterRun_Click", null, EventArgs.Empty);
                    Assert.Contains(dialogs, d => d.StartsWith("フィルタは無効です"));
                    // The rejected filter is dropped rather than left applied: both files stay
                    // listed.
                    Assert.Equal("a.md,report.txt", shown());
                }
            });
        }
    }
}
