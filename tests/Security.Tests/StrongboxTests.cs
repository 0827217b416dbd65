/*
 * Covers FormMain's Strongbox context menu and toolbar actions: rename, remove, delete and export,
 * plus how removing boxes keeps track of which box is open. Boxes come from Ui.NewBox, so each has
 * the password pw and the prompt "the prompt". The registry is checked for the per-box values
 * named after the box (File, Auth, Prompt), which must move with a rename and vanish on removal.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenleVo;
using Xunit;

namespace Security.Tests
{
    public class StrongboxTests
    {
        /// <summary>Starts the label edit from the context menu and ends it with this text, as the list's edit box does.</summary>
        static void Rename(FormMain form, string name)
        {
            // The selected item is taken before the menu call, because EndEdit is handed that
            // item.
            ListView list = Ui.Get<ListView>(form, "ListViewStrongbox");
            ListViewItem item = list.SelectedItems[0];
            Ui.Menu(form, "StrongboxClick", "Rename Strongbox");
            // item_control and edit_text_box are private fields of the ListView implementation.
            // Get walks the base types to reach them.
            object control = Ui.Get<object>(list, "item_control");
            Ui.Get<TextBox>(control, "edit_text_box").Text = name;
            // EndEdit is not public, so it is invoked by reflection with the edited item.
            control.GetType().GetMethod("EndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { item });
        }

        [Fact]
        public void RenameMovesTheSettingsAndTheBoxOpensUnderTheNewName()
        {
            Ui.Run(form =>
            {
                string box = Ui.NewBox(form, "a.txt");
                Rename(form, "Renamed");

                Assert.Equal(new[] { "Renamed" }, Ui.Names(form, "ListViewStrongbox"));
                Assert.Equal("Renamed", Ui.Reg("BoxList"));
                // The file path is unchanged and only the value names follow the new box name. The
                // old Box values are gone.
                Assert.Equal(box, Ui.Reg("RenamedFile"));
                Assert.Equal("the prompt", Ui.Reg("RenamedPrompt"));
                Assert.Null(Ui.Reg("BoxFile"));
                Assert.Null(Ui.Reg("BoxAuth"));

                // Opening under the new name with the same password proves the stored settings
                // moved intact.
                Ui.OnDialog = Ui.Password("pw");
                Ui.Call(form, "ListViewStrongbox_DoubleClick", null, EventArgs.Empty);
                Assert.Equal(new[] { "a.txt" }, Ui.Names(form, "ListViewFile"));
            });
        }

        [Theory]
        [InlineData("other")]
        [InlineData("a|b")]
        public void RenameRefusesAUsedOrIllegalName(string name)
        {
            Ui.Run(form =>
            {
                // Other is created before Box, so BoxList must stay "Other|Box" in that order.
                form.CreateNewStrongbox("Other", Path.Combine(Ui.NewDir(), "other.sbox"), "pw", "", false);
                string box = Ui.NewBox(form);
                Rename(form, name);

                Assert.Equal("Strongbox Name \"" + name + "\" is illegal or already used!", Ui.Shown.Last());
                Assert.Equal(new[] { "Other", "Box" }, Ui.Names(form, "ListViewStrongbox"));
                Assert.Equal("Other|Box", Ui.Reg("BoxList"));
                Assert.Equal(box, Ui.Reg("BoxFile"));
            });
        }

        [Fact]
        public void RemoveFromProgramForgetsTheBoxAndKeepsTheFile()
        {
            Ui.Run(form =>
            {
                string box = Ui.NewBox(form);
                form.CreateNewStrongbox("Other", Path.Combine(Ui.NewDir(), "other.sbox"), "pw", "", false);
                Ui.Select(form, "ListViewStrongbox", "Box");
                Ui.Menu(form, "StrongboxClick", "Remove From Program");

                Assert.True(File.Exists(box));
                Assert.Equal(new[] { "Other" }, Ui.Names(form, "ListViewStrongbox"));
                Assert.Equal("Other", Ui.Reg("BoxList"));
                Assert.Null(Ui.Reg("BoxFile"));
                Assert.Null(Ui.Reg("BoxAuth"));
                Assert.Null(Ui.Reg("BoxPrompt"));
            });
        }

        [Fact]
        public void RemovingABoxKeepsTrackOfTheOpenOne()
        {
            Ui.Run(form =>
            {
                // First comes before Box, so removing it shifts Box down one place. Locking
                // afterwards must still act on the open Box and clear the file list.
                form.CreateNewStrongbox("First", Path.Combine(Ui.NewDir(), "first.sbox"), "pw", "", false);
                Ui.OpenNewBox(form, "a.txt");
                Ui.Select(form, "ListViewStrongbox", "First");
                Ui.Menu(form, "StrongboxClick", "Remove From Program");
                Ui.Select(form, "ListViewStrongbox", "Box");
                Ui.Call(form, "ToolStripButtonLock_Click", null, EventArgs.Empty);
                Assert.Empty(Ui.Names(form, "ListViewFile"));

                // Last is added after Box. Deleting the open Box must then set CurrentOpenBoxIndex
                // to -1.
                form.CreateNewStrongbox("Last", Path.Combine(Ui.NewDir(), "last.sbox"), "pw", "", false);
                Ui.Select(form, "ListViewStrongbox", "Box");
                // OnDialog still answers with pw from OpenNewBox, so this open succeeds.
                Ui.Call(form, "ToolStripButtonOpen_Click", null, EventArgs.Empty);
                Ui.Menu(form, "StrongboxClick", "Delete Strongbox");
                Assert.Equal(-1, Ui.Get<int>(form, "CurrentOpenBoxIndex"));
                Assert.Empty(Ui.Names(form, "ListViewFile"));
            });
        }

        [Fact]
        public void DeleteStrongboxDeletesTheFileAfterConfirmation()
        {
            Ui.Run(form =>
            {
                string box = Ui.NewBox(form);
                // Cancel on the confirmation keeps the file. OK, the default answer, then deletes
                // it through the menu entry.
                Ui.Press = "Cancel";
                Ui.Call(form, "ToolStripButtonDel_Click", null, EventArgs.Empty);
                Assert.True(File.Exists(box));

                Ui.Press = "OK";
                Ui.Menu(form, "StrongboxClick", "Delete Strongbox");
                Assert.False(File.Exists(box));
                Assert.Empty(Ui.Names(form, "ListViewStrongbox"));
                // BoxList is left as an empty string rather than removed.
                Assert.Equal("", Ui.Reg("BoxList"));
                Assert.Null(Ui.Reg("BoxFile"));
            });
        }

        [Fact]
        public void ExportStrongboxCopiesTheFileWhereTheDialogSays()
        {
            string target = Path.Combine(Ui.NewDir(), "copy.sbox");
            Ui.Run(form =>
            {
                // With nothing selected, export only shows this message.
                Ui.Call(form, "ToolStripMenuItemExport_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Please select a Strongbox!" }, Ui.Shown);

                string box = Ui.NewBox(form, "a.txt");
                // Choose types the target into the save dialog's file name box and presses its
                // button.
                Ui.OnDialog = Ui.Choose(target);
                Ui.Call(form, "ToolStripMenuItemExport_Click", null, EventArgs.Empty);
                Assert.Equal(File.ReadAllBytes(box), File.ReadAllBytes(target));
            });
        }
    }
}
