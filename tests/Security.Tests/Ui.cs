/*
 * Runs each test's code against a live FormMain on an STA thread and answers the modal windows the
 * form opens, so handlers blocked in a dialog or message box can finish. Run resets the settings
 * key and the shared static state before building the form, then rethrows any failure on the test
 * thread. A timer calls Answer every 100 ms, which records each new window in Shown and then
 * either clicks the Press button of a message box or posts OnDialog to the form. The other helpers
 * create and select boxes and reach private members by reflection. Parallel runs are disabled
 * because all this state is static and the key is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FenleVo;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Runs FormMain on an STA thread, as Program does, and answers the modal windows it opens.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// PATH as it was when the class loaded, so Run can restore it after a test changes it.
        /// </summary>
        static readonly string SearchPath = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// A unique root per test run under the system temp folder. NewDir creates fresh folders
        /// below it.
        /// </summary>
        public static readonly string Temp = Path.Combine(Path.GetTempPath(), "sbox-tests-" + Guid.NewGuid().ToString("N"));
        public const string RegPath = @"Software\Alvafen\Strongbox";

        /// <summary>Texts of the message boxes and titles of the dialogs shown.</summary>
        public static List<string> Shown = new List<string>();
        /// <summary>Button pressed on a message box.</summary>
        public static string Press = "OK";
        /// <summary>Fills and closes a dialog of the program's own.</summary>
        public static Action<Form> OnDialog;

        /// <summary>
        /// The timer starts on first use of Ui and runs for the rest of the process. Its callback
        /// runs on a pool thread, so clicks and OnDialog are posted to each form with BeginInvoke.
        /// </summary>
        static readonly System.Threading.Timer Answering = new System.Threading.Timer(Answer, null, 100, 100);

        static Ui()
        {
            Directory.CreateDirectory(Temp);
        }

        public static void Run(Action<FormMain> test, string dir = null)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // Deleting the whole key, with no error if it is absent, gives every test the
                    // same start: an empty BoxList and a DefaultDir that is either the given
                    // folder or a new empty one.
                    Registry.CurrentUser.DeleteSubKeyTree(RegPath, false);
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath))
                    {
                        key.SetValue("BoxList", "");
                        key.SetValue("DefaultDir", dir ?? NewDir());
                    }
                    FormAuth.Password = "";
                    Shown.Clear();
                    Press = "OK";
                    // The default answer just closes any dialog the test did not plan for.
                    OnDialog = f => f.Close();
                    using (FormMain form = new FormMain(new string[0]))
                    {
                        form.Show();
                        // One DoEvents lets the form finish showing before the test touches it.
                        Application.DoEvents();
                        test(form);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // WinForms dialogs and the clipboard need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Tests and Opener change PATH for the whole process, so it is restored here whatever
            // the test did.
            Environment.SetEnvironmentVariable("PATH", SearchPath);
            if (error != null)
            {
                // Capture keeps the original stack trace, so the test reports the real failing
                // assertion.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Holds every form already answered, so a window still visible on a later tick is not
        /// answered twice. Entries are never removed.
        /// </summary>
        static readonly HashSet<Form> Answered = new HashSet<Form>();
        /// <summary>
        /// Gets the private text field of the MessageBoxForm type nested in MessageBox. Its
        /// declaring type also identifies which open forms are message boxes.
        /// </summary>
        static readonly FieldInfo MessageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        static void Answer(object state)
        {
            // Copied to an array because OpenForms changes as forms open and close on the UI
            // thread.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f is FormMain || !f.Visible || !Answered.Add(f))
                {
                    continue;
                }
                if (MessageText.DeclaringType.IsInstanceOfType(f))
                {
                    lock (Shown) Shown.Add((string)MessageText.GetValue(f));
                    // Press must match the text of a button on that message box.
                    Button b = f.Controls.OfType<Button>().First(x => x.Text == Press);
                    f.BeginInvoke(new Action(b.PerformClick));
                }
                else
                {
                    lock (Shown) Shown.Add(f.Text);
                    // OnDialog is read when the window is first seen, so tests set it before the
                    // call that opens the dialog.
                    f.BeginInvoke(OnDialog, f);
                }
            }
        }

        /// <summary>Pumps messages until the condition holds.</summary>
        public static void Until(Func<bool> condition, int ms = 20000)
        {
            // Timer answers and other processes make progress only while this thread pumps
            // messages. The assertion fails the test after ms milliseconds, 20000 by default.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Temp, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Makes big.bin, just over the 10 MB that the unregistered edition takes.</summary>
        public static string BigFile(string dir)
        {
            string big = Path.Combine(dir, "big.bin");
            using (FileStream fs = File.Create(big))
            {
                // SetLength makes the file 10240001 bytes long without writing any content.
                fs.SetLength(10240001);
            }
            return big;
        }

        /// <summary>Puts a stand-in desktop opener first on PATH for this test: it logs what it is handed, then runs the script lines.</summary>
        public static string Opener(string script = "")
        {
            string bin = NewDir();
            string opener = Path.Combine(bin, "xdg-open");
            // The script appends its first argument to log in the same folder, then runs the
            // caller's lines. chmod makes it executable.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> " + bin + "/log\n" + script);
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            // Placing this folder before the saved PATH, with the : separator, makes it searched
            // first.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + SearchPath);
            return Path.Combine(bin, "log");
        }

        /// <summary>Answers FormAuth with the password.</summary>
        public static Action<Form> Password(string pwd)
        {
            return f =>
            {
                Get<TextBox>(f, "TextBoxPWD").Text = pwd;
                Get<Button>(f, "ButtonOK").PerformClick();
                if (f.Visible)
                {
                    f.Close();
                }
            };
        }

        /// <summary>Creates the Strongbox "Box" with the password "pw" and these entries (content: their names), and selects it.</summary>
        public static string NewBox(FormMain form, params string[] entries)
        {
            string file = Path.Combine(NewDir(), "box.sbox");
            // The five-argument CreateNewStrongbox writes the empty box without a dialog. Each
            // entry is then added with Ionic.Zip under the same password with AES-256, with its
            // UTF-8 name as content, so Entry can read it back.
            form.CreateNewStrongbox("Box", file, "pw", "the prompt", false);
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(file))
            {
                zip.Password = "pw";
                zip.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                foreach (string entry in entries)
                {
                    zip.AddEntry(entry, System.Text.Encoding.UTF8.GetBytes(entry));
                }
                zip.Save();
            }
            Select(form, "ListViewStrongbox", "Box");
            return file;
        }

        /// <summary>Creates the Strongbox "Box" and opens it as a double click does.</summary>
        public static string OpenNewBox(FormMain form, params string[] entries)
        {
            string file = NewBox(form, entries);
            OnDialog = Password("pw");
            Call(form, "ListViewStrongbox_DoubleClick", null, EventArgs.Empty);
            // CurrentStrongboxFile matching the path shows that the double click opened this box.
            Assert.Equal(file, Get<string>(form, "CurrentStrongboxFile"));
            return file;
        }

        /// <summary>Selects the items with these names, and only those.</summary>
        public static void Select(FormMain form, string list, params string[] names)
        {
            ListView view = Get<ListView>(form, list);
            // A list on a tab page is brought to the front first, with a pump so the tab change
            // takes effect.
            TabPage page = view.Parent as TabPage;
            if (page != null)
            {
                ((TabControl)page.Parent).SelectedTab = page;
                Application.DoEvents();
            }
            foreach (ListViewItem item in view.Items)
            {
                // Setting Selected on every item also clears any item not named.
                item.Selected = names.Contains(item.Text);
            }
        }

        public static string[] Names(FormMain form, string list)
        {
            return Get<ListView>(form, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Clicks the context menu entry of that name, as the menu built by the list does.</summary>
        public static void Menu(FormMain form, string handler, string entry)
        {
            Call(form, handler, new ToolStripMenuItem(entry), EventArgs.Empty);
        }

        /// <summary>Answers a file or folder dialog with this path.</summary>
        public static Action<Form> Choose(string path)
        {
            return f =>
            {
                // owner is the field through which the dialog's form reaches its CommonDialog. A
                // folder dialog gets its private selectedPath and an OK result. A file dialog gets
                // the path typed into its name box and its open/save button pressed.
                CommonDialog dialog = Get<CommonDialog>(f, "owner");
                if (dialog is FolderBrowserDialog)
                {
                    dialog.GetType().GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
                    f.DialogResult = DialogResult.OK;
                }
                else
                {
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Get<Button>(dialog, "openSaveButton").PerformClick();
                }
            };
        }

        /// <summary>Reads an entry of a box.</summary>
        public static string Entry(string box, string name)
        {
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(box))
            using (MemoryStream ms = new MemoryStream())
            {
                // Extracts with pw, the password NewBox uses.
                zip[name].ExtractWithPassword(ms, "pw");
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                // Single needs exactly one method with this name and parameter count and throws
                // otherwise, so overloads with equal counts cannot be told apart.
                return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    .Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
            }
            catch (TargetInvocationException ex)
            {
                // Unwraps the reflection exception so tests see the handler's own exception. The
                // throw after it is never reached.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static T Get<T>(object o, string name)
        {
            // Walks from the runtime type up through its base types, because GetField finds
            // private fields only on the type that declares them. The first match wins.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(o);
                }
            }
        }

        public static object Reg(string name)
        {
            // Opens the key read-only on each call. An absent value returns null, which is how
            // tests check that values were removed.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath))
            {
                return key.GetValue(name);
            }
        }
    }
}
