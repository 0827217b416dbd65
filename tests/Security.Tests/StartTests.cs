/*
 * Checks what FormMain shows at start: the unregistered title, the listing of the DefaultDir that
 * Ui.Run writes, and the box list that InitSetting rebuilds from the registry.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsUnregisteredTitleAndListsTheLastFolder()
        {
            string dir = Ui.NewDir();
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "hello");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Ui.Run(form =>
            {
                Assert.Equal("RenleLio (Unregistered Edition)", form.Text);
                ListView list = Ui.Get<ListView>(form, "ListViewDir");
                // Folder rows may lack a third subitem, so it is read only when present. The ..
                // row and folders carry no size.
                string[] rows = list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + (i.SubItems.Count > 2 ? i.SubItems[2].Text : "")).ToArray();
                Assert.Equal(new[] { "..||", "sub||", "notes.txt|5|TXT File" }, rows);

                // BoxList names two boxes. Gone points at a missing file and Here at notes.txt,
                // which holds 5 bytes.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Ui.RegPath, true))
                {
                    key.SetValue("BoxList", "Gone|Here");
                    key.SetValue("GoneFile", Path.Combine(dir, "gone.sbox"));
                    key.SetValue("HereFile", Path.Combine(dir, "notes.txt"));
                }
                Ui.Call(form, "InitSetting");
                ListView boxes = Ui.Get<ListView>(form, "ListViewStrongbox");
                // A missing file keeps its row with an empty size, while Here shows 5.
                Assert.Equal(new[] { "Gone|", "Here|5" }, boxes.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text));
            }, dir);
        }
    }
}
