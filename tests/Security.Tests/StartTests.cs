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
                string[] rows = list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + (i.SubItems.Count > 2 ? i.SubItems[2].Text : "")).ToArray();
                Assert.Equal(new[] { "..||", "sub||", "notes.txt|5|TXT File" }, rows);
            }, dir);
        }
    }
}
