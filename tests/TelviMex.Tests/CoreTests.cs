/*
 * Checks the Core item model with no window: tagging files, merging, renaming and deleting tags,
 * numbered link names, and disk changes that reach the item list through the file watcher. Each
 * test makes fresh folders with Gui.TempDir, opens a Core through Open, drives Core's methods and
 * reads the outcome back from core.All via Find. Tag and link data live in the folder's
 * telvimex.miml, so several tests reload or reopen to check what was written, and watcher changes
 * are polled with WaitFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using TelviMex.Cow.ZenleBex;
using TelviMex.Meta.Simple;
using Xunit;

namespace TelviMex.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// A Core on a new folder, with listeners on its events as MainForm attaches them.
        /// </summary>
        static Core Open(string dir)
        {
            // The listeners are attached before navigate, so events raised while the folder loads
            // already have subscribers.
            Core core = new Core();
            core.ItemAdded += delegate { };
            core.ItemUpdated += delegate { };
            core.ItemRemoved += delegate { };
            core.navigate(dir);
            return core;
        }

        static Item Find(Core core, string type, string name)
        {
            // Items flagged IsRemoved are skipped; SingleOrDefault gives null when no live item
            // matches and throws if two live items share type and name, so a duplicate fails the
            // test.
            return core.All.SingleOrDefault(i => i.Type == type && i.Name == name && !i.IsRemoved);
        }

        static bool WaitFor(Func<bool> condition)
        {
            // Up to 100 checks 100 ms apart, about ten seconds, stopping once the condition holds;
            // the final check gives the answer.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void TagsAreAddedShownInTheTagViewAndKeptInTheFolder()
        {
            string dir = Gui.TempDir();
            string other = Gui.TempDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            Core core = Open(dir);
            // Spaces around entries are trimmed and the empty middle entry dropped, so " red,
            // ,blue " is stored as "red, blue", and each entry also appears as a Tag item.
            core.changeTag(Find(core, ItemType.File, "a.txt"), " red, ,blue ");
            Assert.Equal("red, blue", Find(core, ItemType.File, "a.txt").RealTag);
            Assert.NotNull(Find(core, ItemType.Tag, "red"));
            Assert.NotNull(Find(core, ItemType.Tag, "blue"));
            // A location of the form folder|tag selects a tag; isInTag then tells which files
            // carry it.
            core.navigate(dir + "|red");
            Assert.True(core.isInTag(Find(core, ItemType.File, "a.txt")));
            Assert.False(core.isInTag(Find(core, ItemType.File, "b.txt")));

            // Another folder saves this one; coming back and a new start read the tags again.
            core.navigate(other);
            Assert.Contains("red, blue", File.ReadAllText(Path.Combine(dir, "telvimex.miml")));
            core.navigate(dir);
            Assert.Equal("red, blue", Find(core, ItemType.File, "a.txt").RealTag);
            // Closing the metadata makes the new Core on the next line read the tags from the file
            // rather than from what the first Core held.
            MetaInfo.Close();
            Assert.Equal("red, blue", Find(Open(dir), ItemType.File, "a.txt").RealTag);
        }

        [Fact]
        public void RenamingATagOntoAnotherMergesThemAndDeletingATagUntagsEveryItem()
        {
            string dir = Gui.TempDir("a.txt", "b.txt");
            File.WriteAllText(Path.Combine(dir, "telvimex.miml"),
                "<miml version=\"1.0\"><tagging type=\"\"><item name=\"c\" tag=\"green, blue\" /></tagging></miml>");
            Core core = Open(dir);
            core.changeTag(Find(core, ItemType.File, "a.txt"), "red");
            core.changeTag(Find(core, ItemType.File, "b.txt"), "blue, green");
            // Renaming red onto the existing blue merges them: red's item goes away and a.txt's
            // tag becomes blue, with no duplicate entry.
            core.renameItem(Find(core, ItemType.Tag, "red"), "blue");
            Assert.Null(Find(core, ItemType.Tag, "red"));
            Assert.Equal("blue", Find(core, ItemType.File, "a.txt").RealTag);
            core.renameItem(Find(core, ItemType.Tag, "green"), "lime");
            Assert.NotNull(Find(core, ItemType.Tag, "lime"));
            Assert.Contains(core.Category(ItemType.Tag), i => i.Name == "lime");
            Assert.Equal("blue, lime", Find(core, ItemType.File, "b.txt").RealTag);
            // Deleting blue strips it from every file, leaving a.txt with an empty tag string
            // rather than null.
            core.deleteItem(Find(core, ItemType.Tag, "blue"));
            Assert.Null(Find(core, ItemType.Tag, "blue"));
            Assert.Equal("", Find(core, ItemType.File, "a.txt").RealTag);
            Assert.Equal("lime", Find(core, ItemType.File, "b.txt").RealTag);
            // A tag may take the name of one merged away; untyped entries follow the renames and
            // the delete, so no old name comes back.
            core.renameItem(Find(core, ItemType.Tag, "lime"), "red");
            Assert.NotNull(Find(core, ItemType.Tag, "red"));
            core.refresh();
            Assert.Equal(new[] { "red" }, core.Category(ItemType.Tag).Select(i => i.Name));
        }

        [Fact]
        public void LinksGetANumberedNameAndARenameClashIsAnIOException()
        {
            string dir = Gui.TempDir();
            string target = Path.Combine(Gui.TempDir(), "t.txt");
            File.WriteAllText(target, "t");
            Core core = Open(dir);
            // The second link with the same name gets the suffix " (1)" and still reports its
            // target as FullName.
            core.makeLink(ItemType.FileLink, target, "link");
            core.makeLink(ItemType.FileLink, target, "link");
            core.makeLink(ItemType.UrlLink, "http://localhost/", "site");
            Assert.Equal(target, Find(core, ItemType.FileLink, "link (1)").FullName);
            // A rename onto an existing name of the same type fails with this message and leaves
            // the item as it was, as the next rename shows.
            IOException clash = Assert.Throws<IOException>(() => core.renameItem(Find(core, ItemType.FileLink, "link (1)"), "link"));
            Assert.Equal("その名前はすでに存在しています。", clash.Message);
            core.renameItem(Find(core, ItemType.FileLink, "link (1)"), "other");
            core.deleteItem(Find(core, ItemType.UrlLink, "site"));
            // Reloading proves the rename and delete were written, not only held in memory; names
            // are sorted because order is not asserted.
            core.refresh();
            Assert.Equal(new[] { "link", "other" }, core.Category(ItemType.FileLink).Select(i => i.Name).OrderBy(n => n));
            Assert.Empty(core.Category(ItemType.UrlLink));
        }

        [Fact]
        public void FilesAndFoldersChangedOnDiskFollowThroughTheWatcher()
        {
            string dir = Gui.TempDir("a.txt");
            Directory.CreateDirectory(Path.Combine(dir, "d", "inner"));
            Core core = Open(dir);
            // The rename happens on disk; the list follows only through the watcher, so the test
            // waits and also checks that a.txt's item is gone.
            core.renameItem(Find(core, ItemType.File, "a.txt"), "b.txt");
            Assert.True(WaitFor(() => Find(core, ItemType.File, "b.txt") != null && Find(core, ItemType.File, "a.txt") == null));
            // The folder holds a nested folder and is still gone from disk when deleteItem
            // returns; only its item waits for the watcher.
            core.deleteItem(Find(core, ItemType.Dir, "d"));
            Assert.False(Directory.Exists(Path.Combine(dir, "d")));
            Assert.True(WaitFor(() => Find(core, ItemType.Dir, "d") == null));
            File.WriteAllText(Path.Combine(dir, "new.md"), "n");
            Assert.True(WaitFor(() => Find(core, ItemType.File, "new.md") != null));
            core.deleteItem(Find(core, ItemType.File, "new.md"));
            Assert.True(WaitFor(() => Find(core, ItemType.File, "new.md") == null));
        }
    }
}
