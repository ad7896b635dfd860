/*
 * Exercises the metadata layer from several sides. It round-trips tag and link models through
 * MimlWriter and MimlReader, and checks that Core migrates an older tab-separated tagdata file to
 * a miml file when it navigates a folder. It also covers the bracket and extension rules of
 * AutoTagging, and the class that MetaFactory instantiates from MetaConf. Each test builds its own
 * input under a temporary folder from Gui.TempDir. Shared process-wide settings are still touched:
 * MetaConf.Default, and the AutoTagEnabled flag, which is set back to true in a finally block.
 */
using System.IO;
using System.Linq;
using TelviMex.Cow.ZenleBex;
using TelviMex.Meta;
using TelviMex.Meta.Miml;
using TelviMex.Meta.Simple;
using Xunit;

namespace TelviMex.Tests
{
    /// <summary>
    /// Loaded by MetaFactory from this assembly when the MetaConf settings name it.
    /// </summary>
    public class ConfiguredTagging : TaggingInfo
    {
    }

    public class MetaTests
    {
        [Fact]
        public void MimlKeepsLinksAndTagsAndDropsBlankOnes()
        {
            string file = Path.Combine(Gui.TempDir(), "telvimex.miml");
            TaggingModel tm = new TaggingModel();
            tm.AddTagging("file", "a.txt", "red");
            tm.AddTagging("file", "a.txt", "blue");
            // A tagging that is added and then removed leaves gone.txt with no tags, and GetItems
            // below expects such an item not to be written at all.
            tm.AddTagging("file", "gone.txt", "x");
            tm.RemoveTagging("file", "gone.txt", "x");
            SymbolicLinkModel slm = new SymbolicLinkModel();
            // The URL carries &, < and > so the round trip checks that the writer's escaping is
            // undone by the reader.
            slm.AddLink("urllink", "site", "http://localhost/?a=1&b=<2>");
            // A link with an empty path is expected to be dropped on write, so only site is read
            // back.
            slm.AddLink("urllink", "empty", "");
            MimlWriter writer = new MimlWriter();
            writer.TaggingModel = tm;
            writer.SymbolicLinkModel = slm;
            writer.Write(file);
            MimlReader reader = new MimlReader(file);
            // Tags come back in the order they were added, not sorted.
            Assert.Equal(new[] { "red", "blue" }, reader.TaggingModel.GetTaggings("file", "a.txt"));
            Assert.Equal(new[] { "a.txt" }, reader.TaggingModel.GetItems("file"));
            Assert.Equal(new[] { "site" }, reader.SymbolicLinkModel.GetNames("urllink"));
            Assert.Equal("http://localhost/?a=1&b=<2>", reader.SymbolicLinkModel.GetLink("urllink", "site"));

            // Hand-written miml with an unknown element and a blank entry in the tag list. The
            // reader must skip the other element, then split the tag value on commas and drop the
            // empty middle entry, giving a and b.
            File.WriteAllText(file, "<miml version=\"1.0\"><other>x</other><tagging type=\"dir\"><item name=\"d\" tag=\"a, ,b\" /></tagging></miml>");
            Assert.Equal(new[] { "a", "b" }, new MimlReader(file).TaggingModel.GetTaggings("dir", "d"));
        }

        [Fact]
        public void OldMetadataIsReadAndRewrittenAsMiml()
        {
            string dir = Gui.TempDir();
            string target = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            // Old format: a header line, then sections opened by a star line, with tab-separated
            // path and name fields. The DirLink to a missing folder is expected to be dropped,
            // while the existing target is listed under its own folder name.
            File.WriteAllText(Path.Combine(dir, "telvimex.tagdata"),
                "*TelviMexDB\tVersion\t1\n*DirLink\n" + target + "\n" + Path.Combine(dir, "missing") + "\tlost\n" +
                "*UrlLink\nhttp://localhost/\tsite\n*FileTag\na.txt\tred, blue\n");
            Core core = new Core();
            core.navigate(dir);
            // RealTag holds the stored tag string as written, comma-space separated.
            Assert.Equal("red, blue", core.Category(ItemType.File).Single(i => i.Name == "a.txt").RealTag);
            Assert.Equal(new[] { Path.GetFileName(target) }, core.Category(ItemType.DirLink).Select(i => i.Name));
            Assert.Equal("site", core.Category(ItemType.UrlLink).Single().Name);
            // The miml file is read only after MetaInfo.Close, which the test relies on to have
            // written the migrated data.
            MetaInfo.Close();
            MimlReader miml = new MimlReader(Path.Combine(dir, "telvimex.miml"));
            Assert.Equal(new[] { "red", "blue" }, miml.TaggingModel.GetTaggings("file", "a.txt"));
            Assert.Equal("http://localhost/", miml.SymbolicLinkModel.GetLink("urllink", "site"));
        }

        [Fact]
        public void AutoTagsComeFromExtensionsAndBrackets()
        {
            AutoTagging tagging = new AutoTagging(new AutoTaggingSetting());
            // Each bracket pair, full-width ones included, yields its content as a tag in order of
            // appearance. The extension follows, lower-cased, so JPG becomes jpg.
            Assert.Equal(new[] { "trip", "2020", "x", "jpg" }, tagging.getTags("photo[trip]（2020) 【x】.JPG"));
            // A trailing dot with nothing after it gives no extension tag, and there are no
            // brackets.
            Assert.Equal(new string[0], tagging.getTags("README."));
            // In "(open)(" the closed pair yields open, and the unmatched final parenthesis adds
            // nothing; there is no extension.
            Assert.Equal(new[] { "open" }, tagging.getTags("(open"+ ")("));
            // AllTags gathers the tags from every earlier getTags call on this instance in the
            // order found; README. contributed none.
            Assert.Equal("trip, 2020, x, jpg, open", string.Join(", ", tagging.AllTags));
            AutoTaggingSetting off = new AutoTaggingSetting();
            off.BracketsAsTag = false;
            // With BracketsAsTag off, only the extension is kept.
            Assert.Equal(new[] { "md" }, new AutoTagging(off).getTags("(a).md"));

            // Auto tags become tag items only while auto tags are on, whatever the show option says.
            string dir = Gui.TempDir("photo[trip].jpg");
            Core core = new Core();
            core.ShowAutoTagAsItem = true;
            try
            {
                core.AutoTagEnabled = false;
                core.navigate(dir);
                // With auto tags off, no tag items appear even though ShowAutoTagAsItem is set.
                Assert.Empty(core.Category(ItemType.Tag));
                core.AutoTagEnabled = true;
                core.navigate(dir, true);
                // The brackets give trip and the extension gives jpg, in that order.
                Assert.Equal(new[] { "trip", "jpg" }, core.Category(ItemType.Tag).Select(i => i.Name));
            }
            finally
            {
                // Reset in finally so that a failed assertion still leaves auto tags enabled.
                core.AutoTagEnabled = true;
            }
        }

        [Fact]
        public void MetaFactoryLoadsTheConfiguredClass()
        {
            MetaConf conf = MetaConf.Default;
            // MetaConf.Default is shared state; the tagging class is pointed at ConfiguredTagging
            // in this test assembly.
            conf.DefaultTaggingAssembly = typeof(ConfiguredTagging).Assembly.Location;
            conf.DefaultTaggingClass = typeof(ConfiguredTagging).FullName;
            try
            {
                Assert.IsType<ConfiguredTagging>(MetaFactory.CreateTagging());
                // Only the tagging side is configured, so the link factory still returns a plain
                // SymbolicLinkInfo.
                Assert.IsType<SymbolicLinkInfo>(MetaFactory.CreateSymbolicLink());
            }
            finally
            {
                // Clearing the assembly path, even on failure, returns the factory to its default,
                // which the last assertion checks as exactly TaggingInfo.
                conf.DefaultTaggingAssembly = "";
            }
            Assert.IsType<TaggingInfo>(MetaFactory.CreateTagging());
        }
    }
}
