/*
 * Drives FormMain's new and import Strongbox dialogs through the Ui harness and checks the file,
 * registry settings and box list each one leaves behind. Fill builds the OnDialog answer that
 * types into the dialog's text boxes and presses OK, and Ui's timer hands it every dialog that
 * opens. Rows flattens the box list into name|file|size strings so a whole list compares in one
 * assertion. The theory checks that each bad input shows its message and changes nothing.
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
    public class NewBoxTests
    {
        /// <summary>Fills FormNewBox, presses OK and closes it if it stays open.</summary>
        internal static Action<Form> Fill(string name, string file, string pwd, string confirm, string prompt)
        {
            // Ui.Answer posts this action to the dialog with BeginInvoke, so it sets the controls
            // directly. A refused input leaves the form visible, and closing it then lets the
            // modal call return.
            return f =>
            {
                Ui.Get<TextBox>(f, "TextBoxName").Text = name;
                Ui.Get<TextBox>(f, "TextBoxFile").Text = file;
                Ui.Get<TextBox>(f, "TextBoxPWD").Text = pwd;
                Ui.Get<TextBox>(f, "TextBoxConfirm").Text = confirm;
                Ui.Get<TextBox>(f, "TextBoxPrompt").Text = prompt;
                Ui.Get<Button>(f, "ButtonOK").PerformClick();
                if (f.Visible)
                {
                    f.Close();
                }
            };
        }

        static string[] Rows(FormMain form)
        {
            // Column 1 holds the file path and column 2 the size formatted with N0. For example, a
            // 1234-byte file shows as 1,234 under an en-US culture.
            return Ui.Get<ListView>(form, "ListViewStrongbox").Items.Cast<ListViewItem>()
                .Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray();
        }

        [Fact]
        public void NewStrongboxWritesAnEmptyEncryptedZipAndRegistersIt()
        {
            string file = Path.Combine(Ui.NewDir(), "box.sbox");
            Ui.Run(form =>
            {
                // OnDialog must be set before the click, because the handler blocks in the modal
                // dialog until Fill closes it.
                Ui.OnDialog = Fill("Box1", file, "secret", "secret", "my hint");
                Ui.Call(form, "ToolStripMenuItemNew_Click", null, EventArgs.Empty);

                // Shown holds only the dialog title, so no message box reported an error.
                Assert.Equal(new[] { "New Strongbox" }, Ui.Shown);
                using (ZipFile zip = ZipFile.Read(file))
                {
                    // ZipFile.Read succeeding shows a readable archive was written, and it holds
                    // zero entries.
                    Assert.Equal(0, zip.Count);
                }
                Assert.Equal("Box1", Ui.Reg("BoxList"));
                Assert.Equal(file, Ui.Reg("Box1File"));
                Assert.Equal("my hint", Ui.Reg("Box1Prompt"));
                // The Auth value is checked only by its length of 128 characters.
                Assert.Equal(128, ((string)Ui.Reg("Box1Auth")).Length);
                // The size column must match the real file length, formatted the same way.
                Assert.Equal(new[] { "Box1|" + file + "|" + new FileInfo(file).Length.ToString("N0") }, Rows(form));
            });
        }

        [Fact]
        public void ImportRegistersAnExistingBoxWithItsRealSizeAndWritesNoFile()
        {
            string file = Path.Combine(Ui.NewDir(), "old.sbox");
            // Builds an AES-256 encrypted zip with one entry, so the import sees an existing,
            // non-empty box.
            using (ZipFile zip = new ZipFile())
            {
                zip.Password = "secret";
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.AddEntry("a.txt", "some content");
                zip.Save(file);
            }
            // The byte snapshot lets the test prove that the import leaves the file untouched.
            byte[] before = File.ReadAllBytes(file);
            Ui.Run(form =>
            {
                // An empty prompt does not block the import.
                Ui.OnDialog = Fill("Old", file, "secret", "secret", "");
                Ui.Call(form, "ToolStripMenuItemImport_Click", null, EventArgs.Empty);

                Assert.Equal(new[] { "Import Strongbox" }, Ui.Shown);
                Assert.Equal(before, File.ReadAllBytes(file));
                Assert.Equal(file, Ui.Reg("OldFile"));
                Assert.Equal(new[] { "Old|" + file + "|" + before.Length.ToString("N0") }, Rows(form));
            });
        }

        /// <summary>
        /// Each row gives the dialog mode, the inputs and the text that must end the last message
        /// box. The name Used collides with the box created first, and a|b contains the | that
        /// separates names in BoxList.
        /// </summary>
        [Theory]
        [InlineData(false, "", "box.sbox", "pw", "pw", "Strongbox Name \"\" is illegal or already used!")]
        [InlineData(false, "Used", "box.sbox", "pw", "pw", "Strongbox Name \"Used\" is illegal or already used!")]
        [InlineData(false, "a|b", "box.sbox", "pw", "pw", "Strongbox Name \"a|b\" is illegal or already used!")]
        [InlineData(false, "Box", "", "pw", "pw", "Please select the Strongbox file!")]
        [InlineData(true, "Box", "missing.sbox", "pw", "pw", "does not exist!")]
        [InlineData(false, "Box", "box.sbox", "", "", "Please input protection password!")]
        [InlineData(false, "Box", "box.sbox", "pw", "other", "The confirmed password is different!")]
        public void DialogRefusesBadInput(bool import, string name, string file, string pwd, string confirm, string message)
        {
            string dir = Ui.NewDir();
            // An empty file stays empty instead of becoming the folder path, so the select-file
            // check fires.
            string path = file.Length > 0 ? Path.Combine(dir, file) : "";
            Ui.Run(form =>
            {
                // Registering Used first gives the duplicate-name row something to collide with
                // and sets a known baseline for BoxList and the list.
                form.CreateNewStrongbox("Used", Path.Combine(dir, "used.sbox"), "pw", "", false);
                Ui.OnDialog = Fill(name, path, pwd, confirm, "");
                // Call chooses by name and parameter count, so this reaches the parameterless,
                // dialog-driven method rather than the five-argument one above.
                Ui.Call(form, import ? "ImportStrongbox" : "CreateNewStrongbox");

                // EndsWith lets the missing-file row match without knowing the path that comes
                // before its message.
                Assert.EndsWith(message, Ui.Shown.Last());
                Assert.Equal("Used", Ui.Reg("BoxList"));
                Assert.False(File.Exists(Path.Combine(dir, "box.sbox")));
                // Only the Used box remains listed.
                Assert.Single(Rows(form));
            });
        }
    }
}
