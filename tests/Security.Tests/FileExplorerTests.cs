/*
 * Checks the local-folder side of FormMain: moving into and out of folders up to the "MyComputer"
 * level, copying, moving and shredding files and folders, handing a file to the desktop opener,
 * and sending an edited box entry back through a temporary copy. Where an outcome may not be
 * immediate, a test first states the condition it waits for, such as an entry count or a vanished
 * file. Box contents are compared through Entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenleVo;
using Ionic.Zip;
using Xunit;

namespace Security.Tests
{
    public class FileExplorerTests
    {
        /// <summary>
        /// Returns the archive's entry names sorted, so comparisons do not depend on write order.
        /// Folders show as names ending in "/", so "folder/" sorts before "folder/c.txt". No
        /// password is supplied, since only names are read.
        /// </summary>
        static string[] Entries(string file)
        {
            using (ZipFile zip = ZipFile.Read(file))
            {
                return zip.EntryFileNames.OrderBy(n => n).ToArray();
            }
        }

        [Fact]
        public void DoubleClickEntersSubfolderAndDotDotAndUpGoBack()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "inner.txt"), "x");
            Ui.Run(form =>
            {
                Ui.Select(form, "ListViewDir", "sub");
                Ui.Call(form, "ListViewDir_DoubleClick", null, EventArgs.Empty);
                // Inside a subfolder the listing starts with "..", and the new location is stored
                // as DefaultDir.
                Assert.Equal(new[] { "..", "inner.txt" }, Ui.Names(form, "ListViewDir"));
                Assert.Equal(Path.Combine(dir, "sub"), Ui.Reg("DefaultDir"));

                Ui.Select(form, "ListViewDir", "..");
                Ui.Call(form, "ListViewDir_DoubleClick", null, EventArgs.Empty);
                Assert.Equal(new[] { "..", "sub" }, Ui.Names(form, "ListViewDir"));
                // The image count is taken before entering sub a second time; it must not grow, so
                // a revisited folder may not add its icons again.
                int images = Ui.Get<ImageList>(form, "SmallImageList").Images.Count;
                Ui.Select(form, "ListViewDir", "sub");
                Ui.Call(form, "ListViewDir_DoubleClick", null, EventArgs.Empty);
                Assert.Equal(images, Ui.Get<ImageList>(form, "SmallImageList").Images.Count);
                // This Up leaves the second visit to sub. The next Up leaves dir itself, and dir's
                // parent must list dir by name.
                Ui.Call(form, "ButtonUp_Click", null, EventArgs.Empty);

                Ui.Call(form, "ButtonUp_Click", null, EventArgs.Empty);
                Assert.Contains(Path.GetFileName(dir), Ui.Names(form, "ListViewDir"));

                // Up is pressed until the path box reads "MyComputer", at most 30 times, so an
                // endless climb fails the assert below instead of hanging. At that level the
                // listing must include "/", and no message may have appeared.
                for (int i = 0; i < 30 && Ui.Get<ComboBox>(form, "ComboBoxPath").Text != "MyComputer"; i++)
                {
                    Ui.Call(form, "ButtonUp_Click", null, EventArgs.Empty);
                }
                Assert.Equal("MyComputer", Ui.Get<ComboBox>(form, "ComboBoxPath").Text);
                Assert.Contains("/", Ui.Names(form, "ListViewDir"));
                Assert.Empty(Ui.Shown);
            }, dir);
        }

        [Fact]
        public void CopyToStrongboxAddsFilesAndFolderAndKeepsThem()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "aaa");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "bbb");
            Directory.CreateDirectory(Path.Combine(dir, "folder"));
            File.WriteAllText(Path.Combine(dir, "folder", "c.txt"), "ccc");
            Ui.Run(form =>
            {
                string box = Ui.OpenNewBox(form);
                Ui.Call(form, "LoadDir", dir);
                Ui.Select(form, "ListViewDir", "a.txt", "b.txt", "folder");
                Ui.Menu(form, "LocalFileItemClick", "Copy To Strongbox");
                // Three selections become four entries, because the folder adds its own entry plus
                // c.txt.
                Ui.Until(() => Ui.Names(form, "ListViewFile").Length == 4);

                Assert.Equal(new[] { "a.txt", "b.txt", "folder/", "folder/c.txt" }, Entries(box));
                Assert.True(File.Exists(Path.Combine(dir, "a.txt")));
                Assert.True(File.Exists(Path.Combine(dir, "folder", "c.txt")));
            }, dir);
        }

        [Fact]
        public void MoveToStrongboxAddsThenWipesTheOriginals()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "aaa");
            Directory.CreateDirectory(Path.Combine(dir, "folder"));
            File.WriteAllText(Path.Combine(dir, "folder", "c.txt"), "ccc");
            Ui.Run(form =>
            {
                string box = Ui.OpenNewBox(form);
                Ui.Call(form, "LoadDir", dir);
                Ui.Select(form, "ListViewDir", "a.txt", "folder");
                Ui.Menu(form, "LocalFileItemClick", "Move To Strongbox");
                // A move counts as done only once both the file and the whole folder are gone from
                // disk; the listing is then expected to hold just "..".
                Ui.Until(() => !File.Exists(Path.Combine(dir, "a.txt")) && !Directory.Exists(Path.Combine(dir, "folder")));

                Assert.Equal(new[] { "a.txt", "folder/", "folder/c.txt" }, Entries(box));
                Assert.Equal(new[] { ".." }, Ui.Names(form, "ListViewDir"));
            }, dir);
        }

        [Fact]
        public void MoveKeepsWhatWasNotAdded()
        {
            string dir = Ui.NewDir();
            string big = Ui.BigFile(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "aaa");
            Ui.Run(form =>
            {
                // settle's condition becomes true only after a second has passed since it started,
                // so the checks after it see the state after that delay.
                Action settle = () =>
                {
                    DateTime end = DateTime.Now.AddSeconds(1);
                    Ui.Until(() => DateTime.Now > end);
                };
                Ui.Select(form, "ListViewDir", "a.txt");
                Ui.Menu(form, "LocalFileItemClick", "Move To Strongbox");
                // With no box open the move is refused, and a.txt must keep its text.
                Ui.Until(() => Ui.Shown.Contains("Please open a Strongbox at first!"));
                settle();
                Assert.Equal("aaa", File.ReadAllText(Path.Combine(dir, "a.txt")));

                string box = Ui.OpenNewBox(form);
                Ui.Call(form, "LoadDir", dir);
                // Both files go in one move. Only a.txt may be added and then wiped; big.bin is
                // not added, so it must not be wiped either.
                Ui.Select(form, "ListViewDir", "a.txt", "big.bin");
                Ui.Menu(form, "LocalFileItemClick", "Move To Strongbox");
                Ui.Until(() => !File.Exists(Path.Combine(dir, "a.txt")));
                settle();
                Assert.Equal(new[] { "a.txt" }, Entries(box));
                Assert.Equal(10240001, new FileInfo(big).Length);
            }, dir);
        }

        [Fact]
        public void ShredWipesFileAndFolderAfterConfirmation()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "secret");
            File.WriteAllText(Path.Combine(dir, "keep.txt"), "keep");
            Directory.CreateDirectory(Path.Combine(dir, "folder"));
            File.WriteAllText(Path.Combine(dir, "folder", "c.txt"), "ccc");
            Ui.Run(form =>
            {
                Ui.Select(form, "ListViewDir", "a.txt", "folder");
                // Cancel on the confirmation must leave everything in place. The second run with
                // OK must remove a.txt and the folder, but not keep.txt.
                Ui.Press = "Cancel";
                Ui.Menu(form, "LocalFileItemClick", "Shred/Wipe From Disk");
                Assert.True(File.Exists(Path.Combine(dir, "a.txt")));

                Ui.Press = "OK";
                Ui.Menu(form, "LocalFileItemClick", "Shred/Wipe From Disk");
                Ui.Until(() => !File.Exists(Path.Combine(dir, "a.txt")) && !Directory.Exists(Path.Combine(dir, "folder")));

                Assert.True(File.Exists(Path.Combine(dir, "keep.txt")));
                Assert.Equal(new[] { "..", "keep.txt" }, Ui.Names(form, "ListViewDir"));
            }, dir);
        }

        [Fact]
        public void DoubleClickOnAFileHandsItToTheDesktopOpener()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "aaa");
            Ui.Run(form =>
            {
                // The file at log must end up holding one line: the full path of the
                // double-clicked file.
                string log = Ui.Opener();
                Ui.Select(form, "ListViewDir", "a.txt");
                Ui.Call(form, "ListViewDir_DoubleClick", null, EventArgs.Empty);
                Ui.Until(() => File.Exists(log));
                Assert.Equal(new[] { Path.Combine(dir, "a.txt") }, File.ReadAllLines(log));
            }, dir);
        }

        [Fact]
        public void OpeningABoxFileOffersTheChangeBackAndWipesTheCopy()
        {
            string source = Path.Combine(Ui.NewDir(), "doc.txt");
            File.WriteAllText(source, "old");
            Ui.Run(form =>
            {
                // The script waits a second, then overwrites its first argument with "changed"
                // plus the newline echo adds. That is why the entry is later expected to read
                // "changed\n".
                Ui.Opener("sleep 1\necho changed > \"$1\"\n");
                string box = Ui.OpenNewBox(form);
                // The cast keeps the string array as a single argument instead of letting it stand
                // for the whole argument list.
                Ui.Call(form, "AddItem2Strongbox", (object)new[] { source });
                Ui.Select(form, "ListViewFile", "doc.txt");
                Ui.Call(form, "ListViewFile_DoubleClick", null, EventArgs.Empty);
                // TempBoxDir is a private static field read through reflection; the double-click
                // must have placed the entry's copy there by the time it returns.
                string copy = Path.Combine((string)typeof(FormMain).GetField("TempBoxDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null), "doc.txt");
                Assert.True(File.Exists(copy));
                // The copy must disappear later, after the change has been offered back to the box
                // and written into it.
                Ui.Until(() => !File.Exists(copy));

                Assert.Contains("File: doc.txt is modified.\r\nDo you wish to update it in the Strongbox?", Ui.Shown);
                Assert.Equal("changed\n", Ui.Entry(box, "doc.txt"));

                // Adding the source's whole folder creates a second doc.txt entry nested under the
                // folder name, so its temporary copy sits in a matching subfolder.
                Ui.Call(form, "AddItem2Strongbox", (object)new[] { Path.GetDirectoryName(source) });
                string folder = Path.GetFileName(Path.GetDirectoryName(source));
                Ui.Select(form, "ListViewFile", folder + "/doc.txt");
                Ui.Call(form, "ListViewFile_DoubleClick", null, EventArgs.Empty);
                Ui.Until(() => Ui.Shown.Count(m => m.StartsWith("File: doc.txt")) == 2 && !File.Exists(Path.Combine(Path.GetDirectoryName(copy), folder, "doc.txt")));
                Assert.Equal(new[] { "doc.txt", folder + "/", folder + "/doc.txt" }.OrderBy(n => n), Entries(box));
                Assert.Equal("changed\n", Ui.Entry(box, folder + "/doc.txt"));
            });
        }
    }
}
