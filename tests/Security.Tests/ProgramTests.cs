/*
 * Checks FormMain's menu commands other than Strongbox handling: the list view switch, the About
 * dialog and title of the unregistered edition, refusal of registration codes, temp folder cleanup
 * on exit, and opening web addresses. Each test runs inside Ui.Run, so the settings key and the
 * Shown record start fresh, and Ui's timer answers modal windows.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FenleVo;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void LargeIconAndDetailsSwitchTheBoxListView()
        {
            Ui.Run(form =>
            {
                ListView list = Ui.Get<ListView>(form, "ListViewStrongbox");
                // Menu passes a new ToolStripMenuItem whose text picks the branch, as the context
                // menu's own item would.
                Ui.Menu(form, "StrongboxClick", "Details");
                Assert.Equal(View.Details, list.View);
                Ui.Menu(form, "StrongboxClick", "Large Icon");
                Assert.Equal(View.LargeIcon, list.View);
            });
        }

        [Fact]
        public void AboutShowsTheUnregisteredEditionAndTheTitleStaysSo()
        {
            string reg = null;
            Ui.Run(form =>
            {
                // The About dialog is not a message box, so Ui hands it to OnDialog, which reads
                // the label before closing the dialog.
                Ui.OnDialog = f =>
                {
                    reg = Ui.Get<Label>(f, "LabelReg").Text;
                    f.Close();
                };
                Ui.Call(form, "ToolStripMenuItemAbout_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "About RenleLio" }, Ui.Shown);
                Assert.Equal("Unregistered Edition", reg);
                Assert.Equal("RenleLio (Unregistered Edition)", form.Text);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItemBuy").Enabled);
            });
        }

        [Fact]
        public void RegistrationRefusesEveryCode()
        {
            // ValidateRegCode is static and is called without a form. It refuses null, an empty
            // string and a well-formed-looking code.
            Assert.False(FormReg.ValidateRegCode(null));
            Assert.False(FormReg.ValidateRegCode(""));
            Assert.False(FormReg.ValidateRegCode("ABCD-1234-EFGH-5678"));
            Ui.Run(form =>
            {
                // The name and code are stored after the first form has started, and a second
                // FormMain is then built with them already in the key.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Ui.RegPath, true))
                {
                    key.SetValue("RegName", "Someone");
                    key.SetValue("RegCode", "ABCD-1234-EFGH-5678");
                }
                using (FormMain second = new FormMain(new string[0]))
                {
                    Assert.False(FormReg.K3);
                    Assert.Equal("RenleLio (Unregistered Edition)", second.Text);
                }
            });
        }

        [Fact]
        public void ExitDeletesTheTempFolder()
        {
            // TempBoxDir is a private static field, read by reflection before any form exists.
            string temp = (string)typeof(FormMain).GetField("TempBoxDir", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Ui.Run(form =>
            {
                Assert.True(Directory.Exists(temp));
                // A leftover file shows that exit removes a non-empty folder.
                File.WriteAllText(Path.Combine(temp, "left.txt"), "x");
                Ui.Call(form, "exitToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.False(Directory.Exists(temp));
            });
        }

        [Fact]
        public void WebSiteAndBuyNowHandTheAddressToTheOpenerAndBuyNowFallsBackToTheClipboard()
        {
            Ui.Run(form =>
            {
                // Opener puts an xdg-open script first on PATH. The script appends each address it
                // receives to the returned log file.
                string log = Ui.Opener();
                Ui.Call(form, "ToolStripMenuItemWebSite_Click", null, EventArgs.Empty);
                Ui.Call(form, "ToolStripMenuItemBuy_Click", null, EventArgs.Empty);
                // The opener runs as a separate process, so the test pumps messages until both
                // lines appear. The lines are then sorted because the two launches may finish in
                // either order.
                Ui.Until(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
                string[] opened = File.ReadAllLines(log);
                Array.Sort(opened, StringComparer.Ordinal);
                Assert.Equal(new[] { "http://www.strongbox-vendor.example/", "https://www.regnow.com/softsell/nph-softsell.cgi?item=25854-4" }, opened);
                // No message box appeared, so both addresses went to the opener.
                Assert.Empty(Ui.Shown);

                // PATH now holds only an empty folder, so no opener can start and Buy Now must
                // show the address and put it on the clipboard. Ui.Run restores PATH afterwards.
                Environment.SetEnvironmentVariable("PATH", Ui.NewDir());
                Ui.Call(form, "ToolStripMenuItemBuy_Click", null, EventArgs.Empty);
                Assert.EndsWith("\r\nOrder URL:\r\nhttps://www.regnow.com/softsell/nph-softsell.cgi?item=25854-4\r\n* This URL has been set to ClipBoard.", Ui.Shown[0]);
                Assert.Equal("https://www.regnow.com/softsell/nph-softsell.cgi?item=25854-4", Clipboard.GetText());
            });
        }
    }
}
