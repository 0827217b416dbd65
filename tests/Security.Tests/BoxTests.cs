/*
 * Exercises FormMain's box workflow by naming its handlers on a live form: opening with a right or
 * wrong password, locking, the one-open-box rule, adding with no box open, the size refusal in the
 * unregistered edition, export and delete. Expectations are read from the form's controls, its
 * CurrentOpenBoxIndex field, the static FormAuth.Password and the box file itself, which is opened
 * as a zip archive.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenleVo;
using Xunit;

namespace Security.Tests
{
    public class BoxTests
    {
        [Fact]
        public void OpenWithRightPasswordListsEntriesAndLockClearsThem()
        {
            Ui.Run(form =>
            {
                Ui.NewBox(form, "a.txt", "b.txt");
                Ui.OnDialog = f =>
                {
                    Ui.Call(f, "linkLabelPrompt_LinkClicked", null, null);
                    Ui.Password("pw")(f);
                };
                Ui.Call(form, "ToolStripButtonOpen_Click", null, EventArgs.Empty);
                // The first string is FormAuth's window title and the second is the prompt its
                // link shows, so the password dialog appeared and its prompt link worked.
                Assert.Equal(new[] { "Input Password:", "the prompt" }, Ui.Shown);
                Assert.Equal(new[] { "a.txt", "b.txt" }, Ui.Names(form, "ListViewFile"));
                Assert.Equal(2, Ui.Get<ListView>(form, "ListViewStrongbox").Items[0].ImageIndex);

                // Locking must undo opening: the file listing empties, the static password is
                // cleared, and the box's icon index goes back from 2 to 1.
                Ui.Call(form, "ToolStripButtonLock_Click", null, EventArgs.Empty);
                Assert.Empty(Ui.Names(form, "ListViewFile"));
                Assert.Equal("", FormAuth.Password);
                Assert.Equal(1, Ui.Get<ListView>(form, "ListViewStrongbox").Items[0].ImageIndex);
                Assert.True(Ui.Get<ToolStripButton>(form, "ToolStripButtonOpen").Enabled);
            });
        }

        /// <summary>
        /// With "wrong" the box rejects the password. With an empty string, FormAuth.ButtonOK_Click
        /// refuses it first with its own message.
        /// </summary>
        [Theory]
        [InlineData("wrong", "Invalid Password!")]
        [InlineData("", "Please input protection password!")]
        public void BadPasswordKeepsTheBoxClosed(string pwd, string message)
        {
            Ui.Run(form =>
            {
                form.CreateNewStrongbox("Box", Path.Combine(Ui.NewDir(), "box.sbox"), "pw", "", false);
                Ui.Select(form, "ListViewStrongbox", "Box");
                Ui.OnDialog = Ui.Password(pwd);
                Ui.Call(form, "ListViewStrongbox_DoubleClick", null, EventArgs.Empty);

                Assert.Equal(message, Ui.Shown.Last());
                // Both failures must end as if nothing had been tried: the index is unchanged and
                // no password is left in FormAuth.
                Assert.Equal(-1, Ui.Get<int>(form, "CurrentOpenBoxIndex"));
                Assert.Equal("", FormAuth.Password);
            });
        }

        [Fact]
        public void SecondBoxCannotBeOpenedWhileOneIsOpen()
        {
            Ui.Run(form =>
            {
                Ui.OpenNewBox(form, "a.txt");
                form.CreateNewStrongbox("Other", Path.Combine(Ui.NewDir(), "other.sbox"), "pw", "", false);
                Ui.Select(form, "ListViewStrongbox", "Other");
                // The first box holds index 0. Opening "Other" through the menu must be refused
                // with a message, leaving that box and its listing in place.
                Ui.Menu(form, "StrongboxClick", "Open Strongbox");

                Assert.Equal("Please close the open box( double click it)!", Ui.Shown.Last());
                Assert.Equal(0, Ui.Get<int>(form, "CurrentOpenBoxIndex"));
                Assert.Equal(new[] { "a.txt" }, Ui.Names(form, "ListViewFile"));
            });
        }

        [Fact]
        public void AddingWithNoBoxOpenAsksToOpenOne()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "aaa");
            Ui.Run(form =>
            {
                Ui.Select(form, "ListViewDir", "a.txt");
                Ui.Menu(form, "LocalFileItemClick", "Copy To Strongbox");
                // No box is created or opened in this test, so only the refusal message is
                // expected.
                Ui.Until(() => Ui.Shown.Contains("Please open a Strongbox at first!"));
            }, dir);
        }

        [Fact]
        public void DroppedFileOver10MBIsRefusedInTheUnregisteredEdition()
        {
            string dir = Ui.NewDir();
            string big = Ui.BigFile(dir);
            string small = Path.Combine(dir, "small.txt");
            File.WriteAllText(small, "small");
            Ui.Run(form =>
            {
                string box = Ui.OpenNewBox(form);
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { big, small });
                // Both paths arrive in one drop. The large file is refused with its full path
                // after a line break, and the small one is still added, which is why exactly one
                // entry appears.
                Ui.Call(form, "ListViewFile_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Ui.Until(() => Ui.Names(form, "ListViewFile").Length == 1);

                Assert.Equal("File more than 10MB is limited in unregistered edition:\r\n" + big, Ui.Shown.Last());
                Assert.Equal("small", Ui.Entry(box, "small.txt"));
            }, dir);
        }

        [Fact]
        public void ExportWritesTheSelectedEntriesToTheChosenFolderAndByDrag()
        {
            string dir = Ui.NewDir();
            string target = Ui.NewDir();
            Ui.Run(form =>
            {
                Ui.OpenNewBox(form, "a.txt", "b.txt");
                Ui.Select(form, "ListViewFile", "a.txt");
                Ui.OnDialog = Ui.Choose(target);
                Ui.Menu(form, "BoxItemClick", "Export");
                Assert.Equal("a.txt", File.ReadAllText(Path.Combine(target, "a.txt")));
                Assert.False(File.Exists(Path.Combine(target, "b.txt")));

                Ui.Select(form, "ListViewFile", "b.txt");
                // This drop carries the text "Decrypt" instead of file paths. The selected box
                // entry is then expected in the current folder, dir, and in its refreshed listing.
                DataObject data = new DataObject(DataFormats.Text, "Decrypt");
                Ui.Call(form, "ListViewDir_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal("b.txt", File.ReadAllText(Path.Combine(dir, "b.txt")));
                Assert.Contains("b.txt", Ui.Names(form, "ListViewDir"));
            }, dir);
        }

        [Fact]
        public void DeleteRemovesOnlyTheSelectedEntriesAfterConfirmation()
        {
            Ui.Run(form =>
            {
                string box = Ui.OpenNewBox(form, "a.txt", "b.txt", "c.txt");
                Ui.Select(form, "ListViewFile", "a.txt", "b.txt");
                // With Cancel pressed, the delete confirmation must remove nothing. The Delete key
                // then removes the same two-item selection once OK is pressed.
                Ui.Press = "Cancel";
                Ui.Menu(form, "BoxItemClick", "Delete");
                Assert.Equal(3, Ui.Names(form, "ListViewFile").Length);

                Ui.Press = "OK";
                Ui.Call(form, "ListViewFile_KeyUp", null, new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "c.txt" }, Ui.Names(form, "ListViewFile"));
                Assert.Equal("c.txt", Ui.Entry(box, "c.txt"));
                // Reading the archive checks the file on disk as well as the list view.
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(box))
                {
                    Assert.Equal(new[] { "c.txt" }, zip.EntryFileNames.ToArray());
                }
            });
        }
    }
}
