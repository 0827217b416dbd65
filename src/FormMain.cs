/*
 * Runs the main window of a file vault. Each box is an AES-256 encrypted zip handled through
 * Ionic.Zip, and its name, path, password hash and hint are kept under one current-user registry
 * key. The left tabs list the registered boxes and browse the local disk, and the right list shows
 * the entries of the one box that is open. Opening a box checks the typed password against the
 * stored SHA-512 hex, caches it in FormAuth.Password and lists the zip. Adds run on worker
 * threads, so every UI write goes through an Invoke helper. Entries opened for viewing are
 * extracted to a temp folder, offered back to the box when changed, then overwritten and deleted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Cryptography;
using FenleVo.Properties;
using System.Timers;
using Ionic.Zip;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime;

namespace FenleVo
{
    public partial class FormMain : Form
    {
        // Inits
        private string RegPath = @"Software\Alvafen\Strongbox";
        /// <summary>
        /// Folder shown in ListViewDir and the base that row names are combined with. An empty
        /// string means the drive list is showing, so a double-clicked drive name becomes the path
        /// itself.
        /// </summary>
        private string DefaultDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// Full path of the open box file, or empty when no box is open; AddItem2Strongbox refuses
        /// to run while it is empty.
        /// </summary>
        private string CurrentStrongboxFile = "";
        /// <summary>
        /// Folder that entries opened from the box are extracted into, keeping their folders inside
        /// the box. AddItem2Strongbox maps paths under it back to those folders, and FormClosing
        /// deletes the whole folder.
        /// </summary>
        private static string TempBoxDir = Path.GetTempPath() + "sbox.tmp";
        /// <summary>
        /// Row index in ListViewStrongbox of the open box, -1 when none is open. Only one box can
        /// be open at a time, and DeleteStrongbox shifts this value when an earlier row is removed.
        /// </summary>
        private int CurrentOpenBoxIndex = -1;
        /// <summary>
        /// Box name taken before a rename or delete starts. AfterLabelEdit compares the new label
        /// with it and uses it to find the registry values to move.
        /// </summary>
        private string SelectedBoxName = "";
        /// <summary>
        /// Polls every 1000 ms for extracted files whose viewer gave no process handle to wait on.
        /// Its Elapsed event runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer CheckModifiedTimer = new System.Timers.Timer(1000);
        /// <summary>
        /// One record per extracted file, written as "path|yyyyMMddHHmmss" with the write time seen
        /// right after extraction, for example "...\sbox.tmp\docs\a.txt|20200101120000".
        /// CheckModified removes a record once the file has been handled.
        /// </summary>
        private List<string> ToBeDeleteFile = new List<string>();

        private static int IconNum = 0;
        public const uint SW_NORMAL = 1;
        public const uint SEE_MASK_NOCLOSEPROCESS = 0x00000040;
        [DllImport("shell32.dll", SetLastError=true)]
            public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);
        [DllImport("kernel32.dll")]
        public static extern Int32 WaitForSingleObject(IntPtr hHandle, UInt32 dwMilliseconds);

        /// <summary>
        /// Controls must exist before anything else runs, so InitializeComponent comes first. The
        /// registry state is then read, the last folder is loaded, and the registration flag is
        /// fixed before the title is set.
        /// </summary>
        public FormMain(string[] args)
        {
            InitializeComponent();

            // Gives null when the "DefaultDir" value is absent and "" when the settings key itself
            // is missing, so both cases keep the Personal folder.
            String DefaultDir4Show = GetRegistryValue("DefaultDir");
            if (!String.IsNullOrEmpty(DefaultDir4Show))
            {
                DefaultDir = DefaultDir4Show;
            }

            // On success LoadDir writes this folder back under "DefaultDir", so the next start
            // reopens the folder last viewed.
            LoadDir(DefaultDir);
            LoadDrivesList2Address();
            // Also subscribes the timer handler, so this must run exactly once; a second call
            // would run CheckModified twice per tick.
            InitSetting();

            // Sets FormReg.K3, which both the title below and the 10240000-byte file limit in
            // AddItem2Strongbox read.
            CheckReg();
            if (FormReg.K3)
            {
                this.Text = "RenleLio";
                ToolStripMenuItemBuy.Enabled = false;
            }
            else
            {
                this.Text = "RenleLio (Unregistered Edition)";
            }

            SetProgressBarVisible(false);

            // Extraction in OpenBoxFile expects this folder to exist; FormClosing removes it
            // again.
            if(!Directory.Exists(TempBoxDir))
            {
                Directory.CreateDirectory(TempBoxDir);
            }

            DebugTest();
        }

        #region BasicFunctions
        /// <summary>
        /// Loads the list of registered boxes from the registry and, on first run, creates the
        /// settings key with an empty "BoxList". Any failure leaves the list partly filled and is
        /// ignored.
        /// </summary>
        private void InitSetting()
        {
            try
            {
                ToolStripButtonLock.Enabled = false;
                CheckModifiedTimer.Enabled = false;
                CheckModifiedTimer.Elapsed += new System.Timers.ElapsedEventHandler(CheckModifiedTimer_Elapsed);

                // Opened writable because the key is created and seeded when it does not exist
                // yet; OpenSubKey returns null in that case.
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, true);
                //Empty Setting, Create
                if (HKSetting == null)
                {
                    HKSetting = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegPath);
                    // Seeding "BoxList" with an empty string lets later readers split it without
                    // meeting a null value.
                    HKSetting.SetValue("BoxList","");
                }
                else //Add File Boxes
                {
                    string BoxList = (string)HKSetting.GetValue("BoxList");
                    // Names are separated by '|', for example "Home|Work" yields "Home" and
                    // "Work". An empty list yields one empty name whose "File" value never exists,
                    // so the loop skips it.
                    string[] BoxArr = BoxList.Split('|');
                    string BoxLongFileName;
                    FileInfo FiBox;
                    foreach (string BoxName in BoxArr)
                    {
                        // Each box has values named after it: "<name>File" holds the zip path,
                        // "<name>Auth" the password hash and "<name>Prompt" the hint.
                        BoxLongFileName = (string)HKSetting.GetValue(BoxName + "File");
                        if (BoxLongFileName == null)
                        {
                            continue;
                        }
                        FiBox = new FileInfo(BoxLongFileName);
                        if (FiBox.Exists)
                        {
                            // Resets read-only or hidden flags on the box file so later saves and
                            // deletes of the zip are not refused.
                            FiBox.Attributes = FileAttributes.Normal;
                        }
                        // A box whose file is gone is still listed, with an empty size column, so
                        // it can be removed from the program.
                        AddStrongbox2ListViewBox(BoxName, BoxLongFileName, FiBox.Exists ? FiBox.Length.ToString("N0") : "");
                    }
                }
                HKSetting.Close();
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Handles at most one recorded file per call: the first one that exists and is no longer
        /// held open by another program. If its write time changed, the user can push it back into
        /// the open box; either way the record is dropped and the temp copy is wiped. The break is
        /// needed because the list is changed inside the loop, and later records wait for the next
        /// timer tick or process exit.
        /// </summary>
        private void CheckModified()
        {
            for (int i = 0; i < ToBeDeleteFile.Count; i++)
            {
                string FileWithLastModifiedTime = ToBeDeleteFile[i];
                // Windows paths cannot contain '|', so splitting at it cleanly separates the path
                // from the timestamp.
                string[] arr = FileWithLastModifiedTime.Split('|');
                string FileName = arr[0];
                string LastModifiedTime = arr[1];
                if (File.Exists(FileName))
                {
                    // FileIsInUse opens the file exclusively, so a viewer that still holds it
                    // makes this file wait for a later check.
                    if (!FileIsInUse(FileName))
                    {
                        FileInfo fi = new FileInfo(FileName);
                        // Compared at one-second precision in the same format used when the record
                        // was made; any other save time counts as modified.
                        if (LastModifiedTime != fi.LastWriteTime.ToString("yyyyMMddHHmmss"))
                        {
                            if (MessageBox.Show("File: " + Path.GetFileName(FileName) + " is modified.\r\nDo you wish to update it in the Strongbox?", "File Modified", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                // The path lies under TempBoxDir, so AddItem2Strongbox writes it
                                // back to the same folder inside the box rather than to the root.
                                AddItem2Strongbox(new string[] { FileName });
                            }
                        }
                        ToBeDeleteFile.Remove(FileWithLastModifiedTime);
                        WipeFile(FileName);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The timer is stopped first so a slow check, such as one waiting on a message box, cannot
        /// overlap the next tick. It is restarted only while records remain, so polling ends by
        /// itself once every extracted file has been handled.
        /// </summary>
        void CheckModifiedTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckModifiedTimer.Enabled = false;
            if (ToBeDeleteFile.Count < 1)
            {
                return;
            }
            CheckModified();

            if(ToBeDeleteFile.Count>0)
            {
                CheckModifiedTimer.Enabled = true;
            }
        }


        /// <summary>
        /// Reads the stored name and code and sets FormReg.K3 from FormReg.ValidateRegCode. A
        /// missing key makes OpenSubKey return null, and the resulting exception is caught, so such
        /// a user counts as unregistered.
        /// </summary>
        private void CheckReg()
        {
            try
            {
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, false);
                string RegName = (string)HKSetting.GetValue("RegName");
                string RegCode = (string)HKSetting.GetValue("RegCode");
                if (FormReg.ValidateRegCode(RegCode))
                {
                    FormReg.K3 = true;
                    FormReg.RegName = RegName;
                }
                else
                {
                    FormReg.K3 = false;
                }
                HKSetting.Close();
            }
            catch (Exception ex)
            {
                FormReg.K3 = false;
            }
        }

        /// <summary>
        /// Writes one string value under the settings key. If the key does not exist, the exception
        /// is swallowed and nothing is stored.
        /// </summary>
        private void SetRegistryValue(string KeyName, string KeyValue)
        {
            try
            {
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, true);
                HKSetting.SetValue(KeyName, KeyValue);
                HKSetting.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the stored string, null when the value is absent, and "" when the key is missing
        /// or any other error occurs.
        /// </summary>
        public string GetRegistryValue(string KeyName)
        {
            try
            {
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, false);
                string Value = (string)HKSetting.GetValue(KeyName);
                HKSetting.Close();
                return Value;
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region LoadDir

        delegate void UpdateAddressDelegate(string PathDir);
        /// <summary>
        /// Safe to call from worker threads: it re-enters itself on the UI thread through a
        /// synchronous Invoke when required.
        /// </summary>
        private void UpdateAddress(string PathDir)
        {
            if (ComboBoxPath.InvokeRequired == false)
            {
                ComboBoxPath.Text = PathDir;
            }
            else
            {
                UpdateAddressDelegate del = new UpdateAddressDelegate(UpdateAddress);
                this.Invoke(del, PathDir);
            }
        }

        /// <summary>
        /// Fills ListViewDir with a ".." row, then subfolders, then files of the given folder. The
        /// parameter hides the field of the same name, so this method never changes DefaultDir
        /// itself. If reading the folder fails, the message is shown, the list stays cleared, and
        /// the registry keeps the last folder that did load.
        /// </summary>
        private void LoadDir(string DefaultDir)
        {
            try
            {
                UpdateAddress(DefaultDir);
                ListViewDir.Items.Clear();  //empty the list ready for new data

                String[] subdirectorys = Directory.GetDirectories(DefaultDir);  //find the subdirectories in the directory

                // The ".." row has an empty size column, like every folder row, which is how
                // ListViewDir_DoubleClick tells it from a file.
                ListViewItem lviParentPath = new ListViewItem("..");
                lviParentPath.SubItems.Add("");
                lviParentPath.ImageIndex = 0;
                ListViewDir.Items.Add(lviParentPath);

                // add each subdirectory there to the list view
                foreach (string DirName in subdirectorys)
                {
                    AddFileOrDir2ListViewDir(DirName, false);
                }

                String[] files = Directory.GetFiles(DefaultDir, "*.*", SearchOption.TopDirectoryOnly);

                // add each file found to the list view
                foreach (string FileName in files)
                {
                    AddFileOrDir2ListViewDir(FileName, true);
                }
                // Stored only after the folder was listed without error, so a bad path is never
                // saved as the start folder.
                SetRegistryValue("DefaultDir", DefaultDir);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shows one row per drive with no ".." row and puts "MyComputer" in the address box.
        /// Callers set DefaultDir to "" before this, so that a double-clicked drive name becomes
        /// the new path.
        /// </summary>
        private void LoadMyComputer()
        {
            try
            {
                DriveInfo[] di = DriveInfo.GetDrives();
                UpdateAddress("MyComputer");
                ListViewDir.Items.Clear();  //empty the list ready for new data

                foreach (DriveInfo DiName in di)
                {
                    AddDrives2ListViewDir(DiName);
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Seeds the address drop-down with Desktop, Documents and every drive root; choosing one
        /// loads it through ComboBoxPath_DropDownClosed.
        /// </summary>
        private void LoadDrivesList2Address()
        {
            try
            {
                ComboBoxPath.Items.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
                ComboBoxPath.Items.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
                DriveInfo[] di = DriveInfo.GetDrives();
                foreach (DriveInfo driver in di)
                {
                    ComboBoxPath.Items.Add(driver.Name);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds one ListViewDir row. Files get the shell icon and type name, their size formatted
        /// with group separators (1234567 becomes "1,234,567") and the write time. Folders get the
        /// folder image at index 0 and an empty size column. A path that cannot be read is skipped
        /// without a message.
        /// </summary>
        private void AddFileOrDir2ListViewDir(string FileOrDirName, bool IsFile)
        {
            try
            {
                string BriefName;
                Icon ico;
                ListViewItem lv;
                string txType;
                if (IsFile)
                {
                    FileInfo fi = new FileInfo(FileOrDirName);
                    BriefName = fi.Name;

                    //Directory Is Not Support Get Icon Now
                    ico = GetIconByFileName(FileOrDirName, out txType);
                    lv = new ListViewItem(BriefName);
                    lv.ImageIndex = ImageIndexOfType(txType, ico);
                    lv.SubItems.Add(fi.Length.ToString("N0"));
                    lv.SubItems.Add(txType);
                    lv.SubItems.Add(fi.LastWriteTime.ToString());
                }
                else
                {
                    DirectoryInfo di = new DirectoryInfo(FileOrDirName);
                    BriefName = di.Name;
                    lv = new ListViewItem(BriefName);
                    lv.ImageIndex = 0;
                    lv.SubItems.Add("");
                    lv.SubItems.Add("");
                }
                AddListViewItem2ListViewDir(lv);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Drive rows get the shell icon and type name but an empty size column, so
        /// ListViewDir_DoubleClick treats them like folders and navigates into them.
        /// </summary>
        private void AddDrives2ListViewDir(DriveInfo di)
        {
            try
            {
                string BriefName = di.Name;
                //Directory Is Not Support Get Icon Now
                Icon ico = GetIconByFileName(BriefName, out string txType);
                ListViewItem lv = new ListViewItem(BriefName);
                lv.ImageIndex = ImageIndexOfType(txType, ico);
                lv.SubItems.Add("");
                lv.SubItems.Add(txType);
                lv.SubItems.Add("");
                AddListViewItem2ListViewDir(lv);
            }
            catch (Exception ex)
            {

            }
        }


        delegate void AddListViewItemDelegate(ListViewItem lv);
        /// <summary>
        /// Adds rows through Invoke when called off the UI thread, so loading code can run on any
        /// thread.
        /// </summary>
        private void AddListViewItem2ListViewDir(ListViewItem lv)
        {
            //Grap Icon Will CrossThread So We Check First
            if (ListViewDir.InvokeRequired == false)
            {
                ListViewDir.Items.Add(lv);
            }
            else
            {
                AddListViewItemDelegate del = new AddListViewItemDelegate(AddListViewItem2ListViewDir);
                this.Invoke(del, lv);
            }
        }

        /// <summary>
        /// Same marshalling for the box list, which RefreshListInBox fills from the worker thread
        /// used by AddItem2Strongbox.
        /// </summary>
        private void AddZippedItem2ListViewFile(ListViewItem lv)
        {
            if (ListViewFile.InvokeRequired == false)
            {
                ListViewFile.Items.Add(lv);
            }
            else
            {
                AddListViewItemDelegate del = new AddListViewItemDelegate(AddZippedItem2ListViewFile);
                this.Invoke(del, lv);
            }
        }

        //The shell gives the icon by the type alone (SHGFI_USEFILEATTRIBUTES), so one image serves each type
        private int ImageIndexOfType(string txType, Icon ico)
        {
            // Keyed by the shell's type name, for example "Text Document". Only the first icon of
            // a type is kept, and the three designer images at indexes 0 to 2 stay in place.
            if (!SmallImageList.Images.ContainsKey(txType))
            {
                SmallImageList.Images.Add(txType, ico);
            }
            return SmallImageList.Images.IndexOfKey(txType);
        }

        //Get icon By file name
        public static Icon GetIconByFileName(string fileName, out string szType)
        {
            //SHGetFileInfo_API
            SHFILEINFO shinfo = new SHFILEINFO();
            // SHGFI_USEFILEATTRIBUTES lets the shell answer from the name alone, so entry names
            // inside a zip, such as "docs/a.txt", get an icon without existing on disk.
            Win32.SHGetFileInfo(fileName,
                0,
                ref shinfo, (uint)Marshal.SizeOf(shinfo),
                // SHGFI_TYPENAME SHGFI_ICON 
                Win32.SHGFI_TYPENAME | Win32.SHGFI_ICON | Win32.SHGFI_USEFILEATTRIBUTES | Win32.SHGFI_SMALLICON);

            //get icon: keep a copy, free the shell's handle
            Icon myIcon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            Win32.DestroyIcon(shinfo.hIcon);
            // Counts fetched icons; nothing shown here reads the count.
            IconNum++;
            szType = shinfo.szTypeName;
            return myIcon;
        }

        #endregion


        #region BasicOperate
        /// <summary>
        /// Returns the hint stored under "&lt;name&gt;Prompt", shown by the password dialog. A
        /// missing settings key throws, and the caller shows that error.
        /// </summary>
        private string GetPromptByBoxName(string BoxName)
        {
            RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, false);
            string Prompt = (string)HKSetting.GetValue(BoxName + "Prompt");
            HKSetting.Close();
            return Prompt;
        }

        /// <summary>
        /// Replaces the right list with the entries of the given zip. Folder entries get the folder
        /// image and blank columns; file entries get the type icon, uncompressed size, type name
        /// and modified time. The list is cleared first, so a read failure leaves it empty. Entry
        /// names keep the zip's "/" separators and are used later as lookup keys.
        /// </summary>
        private void RefreshListInBox(string StrongboxFile)
        {
            ClearListViewFile();
            // Names are decoded with the system default code page, the same encoding used when
            // boxes are created and updated, so non-ASCII names read back as written.
            using (ZipFile zip = ZipFile.Read(StrongboxFile, new ReadOptions { Encoding = System.Text.Encoding.Default }))
            {
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.Password = FormAuth.Password;
                DisplayStatusText("Found " + zip.Count.ToString() + " Items");
                string txType;
                ListViewItem lv;
                Icon ico;
                foreach (ZipEntry e in zip)
                {
                    txType = "";
                    lv = new ListViewItem(e.FileName);
                    if (e.IsDirectory)
                    {
                        lv.ImageIndex = 0;
                        lv.SubItems.Add("");
                        lv.SubItems.Add("");
                        lv.SubItems.Add("");
                    }
                    else
                    {
                        ico = GetIconByFileName(e.FileName, out txType);
                        lv.ImageIndex = ImageIndexOfType(txType, ico);
                        lv.SubItems.Add(e.UncompressedSize.ToString("N0"));
                        lv.SubItems.Add(txType);
                        lv.SubItems.Add(e.LastModified.ToString());
                    }
                    AddZippedItem2ListViewFile(lv);

                }
            }
        }

        delegate void ClearListViewFileDelegate();
        private void ClearListViewFile()
        {
            //Grap Icon Will CrossThread So We Check First
            if (ListViewFile.InvokeRequired == false)
            {
                ListViewFile.Items.Clear();
            }
            else
            {
                ClearListViewFileDelegate del = new ClearListViewFileDelegate(ClearListViewFile);
                this.Invoke(del);
            }
        }
        /// <summary>
        /// Toggles the selected box. The password is prompted for only when none is cached. With no
        /// box open it checks the password and opens the box; on the open box it locks it.
        /// Selecting any other box while one is open is refused. Every failure ends in a message
        /// box.
        /// </summary>
        private void OpenOrLockStrongbox()
        {
            try
            {
                if (ListViewStrongbox.SelectedItems.Count < 1)
                {
                    throw new Exception("Please select a Strongbox!");
                }
                int index = ListViewStrongbox.SelectedItems[0].Index;
                string BoxName = ListViewStrongbox.SelectedItems[0].Text;
                string Prompt = GetPromptByBoxName(BoxName);

                if (String.IsNullOrEmpty(FormAuth.Password))
                {
                    // FormAuth is expected to leave the typed password in FormAuth.Password;
                    // leaving it empty, as on cancel, makes the next check return quietly.
                    FormAuth fa = new FormAuth(Prompt);
                    fa.ShowDialog();
                }

                if (String.IsNullOrEmpty(FormAuth.Password))
                {
                    return;
                }

                if (this.CurrentOpenBoxIndex < 0)
                {
                    RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, false);
                    string PWDSHA = (string)HKSetting.GetValue(BoxName + "Auth");
                    // The typed password is hashed the same way as at creation and compared as
                    // uppercase hex with the stored "<name>Auth" value.
                    string PWDSHA512 = GetSHA512(FormAuth.Password);
                    HKSetting.Close();
                    if (PWDSHA != PWDSHA512)
                    {
                        // Clearing the cached password makes the next attempt prompt again instead
                        // of retrying the same wrong value.
                        FormAuth.Password = "";
                        throw new Exception("Invalid Password!");
                    }
                    else
                    {
                        this.CurrentOpenBoxIndex = index;
                        ToolStripButtonLock.Enabled = true;
                        ToolStripButtonOpen.Enabled = false;
                        // Image 2 is the open box and 1 the closed box in both image lists, so the
                        // icon shows the state.
                        ListViewStrongbox.Items[index].ImageIndex = 2;
                        string LongFileName = ListViewStrongbox.SelectedItems[0].SubItems[1].Text;
                        // Column 1 of a box row holds the full zip path, set by
                        // AddStrongbox2ListViewBox.
                        this.CurrentStrongboxFile = LongFileName;
                        RefreshListInBox(this.CurrentStrongboxFile);
                    }
                }
                else if (this.CurrentOpenBoxIndex != index)
                {
                    throw new Exception("Please close the open box( double click it)!");
                }
                else
                {
                    this.CurrentOpenBoxIndex = -1;
                    this.CurrentStrongboxFile = "";
                    // Dropping the cached password on lock forces a prompt for the next box
                    // opened, since one static password serves every box.
                    FormAuth.Password = "";
                    ClearListViewFile();
                    ListViewStrongbox.Items[index].ImageIndex = 1;
                    ToolStripButtonLock.Enabled = false;
                    ToolStripButtonOpen.Enabled = true;
                    DisplayStatusText("Closed");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A row with text in its size column is a file and is opened with the desktop handler; an
        /// empty size means a folder, a drive or "..". With DefaultDir empty the drive list is
        /// showing, so the drive name, for example "C:\", becomes the path.
        /// </summary>
        private void ListViewDir_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                ListViewItem li = ListViewDir.SelectedItems[0];
                string FileSize = li.SubItems[1].Text;
                string FileOrDir = li.Text;
                if (!string.IsNullOrEmpty(FileSize))
                {
                    string LongFileName = Path.Combine(DefaultDir, FileOrDir);
                    ProcessStartInfo startInfo = new ProcessStartInfo(LongFileName);
                    StartShell(startInfo);
                }
                else
                {
                    if(FileOrDir == "..")
                    {
                        LoadParentDir();
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(DefaultDir))
                        {
                            DefaultDir = FileOrDir;
                        }
                        else
                        {
                            DefaultDir = Path.Combine(DefaultDir, FileOrDir);
                        }
                        LoadDir(DefaultDir);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// At a drive root Directory.GetParent returns null, and in the drive list DefaultDir is
        /// empty and GetParent throws. Both end in the catch, which switches to the drive list; for
        /// example "C:\" goes to the drive list instead of failing.
        /// </summary>
        private void LoadParentDir()
        {
            try
            {
                DefaultDir = Directory.GetParent(DefaultDir).FullName;
                LoadDir(DefaultDir);
            }
            catch
            {
                DefaultDir = "";
                LoadMyComputer();
            }
        }

        private void ComboBoxPath_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // A drop-down closed without choosing an item leaves the index at -1, and the
                // current folder stays.
                if (ComboBoxPath.SelectedIndex < 0)
                {
                    return;
                }
                DefaultDir = ComboBoxPath.SelectedItem.ToString();
                LoadDir(DefaultDir);
            }
            catch (Exception ex)
            {

            }
        }

        private void ButtonUp_Click(object sender, EventArgs e)
        {
            LoadParentDir();
        }

        private void ToolStripMenuItemNew_Click(object sender, EventArgs e)
        {
            CreateNewStrongbox();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opens the new-box dialog modally with this form and false; ImportStrongbox uses the same
        /// dialog with true.
        /// </summary>
        private void CreateNewStrongbox()
        {
            FormNewBox frm = new FormNewBox(this, false);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void ToolStripButtonNewStrongbox_Click(object sender, EventArgs e)
        {
            CreateNewStrongbox();
        }

        #endregion

        /// <summary>
        /// Adds a box row shown closed (image 1). Column 1 is the full zip path and column 2 the
        /// formatted size; the open, delete and export code reads column 1.
        /// </summary>
        private void AddStrongbox2ListViewBox(string Name, string LongFileName, string BoxSize)
        {
            ListViewItem lv = new ListViewItem(Name);
            lv.ImageIndex = 1;
            lv.SubItems.Add(LongFileName);
            lv.SubItems.Add(BoxSize);
            ListViewStrongbox.Items.Add(lv);
        }

        #region Encrypt&Decrypt By ZipFile

        /// <summary>
        /// Hashes the UTF-8 bytes with SHA-512 and returns 128 uppercase hex characters.
        /// BitConverter gives "AB-CD-...", and the dashes are removed.
        /// </summary>
        private static string GetSHA512(string Source)
        {
            byte[] bytValue = Encoding.UTF8.GetBytes(Source);
            var SHA512 = new SHA512Managed();
            byte[] retVal = SHA512.ComputeHash(bytValue);
            return BitConverter.ToString(retVal).Replace("-", "");
        }


        //Create a new Encrypted Box File
        //If Existed, Overwrite
        public void CreateNewStrongbox(string BoxName, string LongFileName, string PWD, string Prompt, bool IsImport)
        {
            try
            {
                // On import the zip already exists, so only the registry entries and the list row
                // are created.
                if (!IsImport)
                {
                    using (ZipFile zip = new ZipFile(System.Text.Encoding.Default))
                    {
                        zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                        zip.Password = PWD;
                        // Saving with no entries still writes a valid zip, so the box can be read
                        // and listed right away.
                        zip.Save(LongFileName);
                    }
                }
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, true);
                string BoxList = (string)HKSetting.GetValue("BoxList");
                if (String.IsNullOrEmpty(BoxList))
                {
                    BoxList = BoxName;
                }
                else
                {
                    // Appended with '|', for example "Home" becomes "Home|Work". The name must not
                    // contain '|', which IsAvailableName enforces.
                    BoxList = BoxList + "|" + BoxName;
                }
                HKSetting.SetValue("BoxList", BoxList);
                HKSetting.SetValue(BoxName + "File", LongFileName);
                //SHA512
                string PWDSHA = GetSHA512(PWD);
                // Only the hash is stored; OpenOrLockStrongbox compares it with GetSHA512 of the
                // typed password.
                HKSetting.SetValue(BoxName + "Auth", PWDSHA);
                HKSetting.SetValue(BoxName + "Prompt", Prompt);
                HKSetting.Close();
                // Reads the zip's length, so the file must exist at this point; the registry
                // values are already written when it is read.
                AddStrongbox2ListViewBox(BoxName, LongFileName, new FileInfo(LongFileName).Length.ToString("N0"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ToolStripMenuItemLargeIcon_Click(object sender, EventArgs e)
        {
            CreateNewStrongbox();
        }

        private void ListViewStrongbox_DoubleClick(object sender, System.EventArgs e)
        {
            OpenOrLockStrongbox();
        }

        /// <summary>
        /// Takes object so it can be a ParameterizedThreadStart; callers run it on a new thread
        /// with a string[] of full paths. Folders are added under their own name and files at the
        /// root or back into their folder in the box, and the zip is saved and listed again. On
        /// success, only files skipped for the size limit are nulled in the array. On failure every
        /// element is nulled, so a waiting move wipes nothing.
        /// </summary>
        private void AddItem2Strongbox(object Items)
        {
            string[] FilesOrDir = Items as string[];
            try
            {
                if (String.IsNullOrEmpty(CurrentStrongboxFile))
                {
                    throw new Exception("Please open a Strongbox at first!");
                }

                using (ZipFile zip = ZipFile.Read(CurrentStrongboxFile, new ReadOptions { Encoding = System.Text.Encoding.Default }))
                {
                    // New and updated entries are encrypted with WinZip AES-256 using the cached
                    // password, the same one checked when the box was opened.
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                    zip.Password = FormAuth.Password;
                    zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);
                    foreach (string LongFileName in FilesOrDir)
                    {
                        //Try update directory
                        if (IsDirectory(LongFileName))
                        {
                            // A folder goes in under its last name, for example "C:\Docs\Photos"
                            // becomes "Photos" in the box; UpdateDirectory replaces entries that
                            // already exist.
                            zip.UpdateDirectory(LongFileName, Path.GetFileName(LongFileName));
                        }
                        else
                        {
                            FileInfo fi = null;
                            if(!FormReg.K3)
                            {
                                fi = new FileInfo(LongFileName);
                                // Unregistered use caps each file at 10240000 bytes; folders added
                                // above are not checked.
                                if(fi.Length>10240000)
                                {
                                    MessageBox.Show("File more than 10MB is limited in unregistered edition:\r\n" + LongFileName, "UnRegistered Edition Limit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    //Not added, so a move keeps it
                                    FilesOrDir[Array.IndexOf(FilesOrDir, LongFileName)] = null;
                                    continue;
                                }
                            }
                            //A file opened from the box goes back to its own folder in it
                            string DirInBox = Path.GetDirectoryName(LongFileName);
                            // For TempBoxDir + "\docs\a.txt" the folder in the box is "docs", so
                            // the edited copy replaces "docs/a.txt". A file directly in TempBoxDir
                            // or anywhere else goes to the root, and UpdateFile overwrites an
                            // entry of the same name.
                            zip.UpdateFile(LongFileName, DirInBox.StartsWith(TempBoxDir + Path.DirectorySeparatorChar) ? DirInBox.Substring(TempBoxDir.Length + 1) : "");
                        }
                    }
                    // Saving raises SaveProgress on this worker thread; zip_SaveProgress only
                    // touches the UI through Invoke helpers.
                    zip.Save();
                    //freshList
                    RefreshListInBox(CurrentStrongboxFile);
                }
            }
            catch (Exception ex)
            {
                Array.Clear(FilesOrDir, 0, FilesOrDir.Length);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shows the progress bar while saving, names each entry as it starts with a running count,
        /// and hides the bar when done. Per-entry bytes drive the bar; for example 512 of 2048
        /// bytes read fills a quarter of it.
        /// </summary>
        void zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            switch (e.EventType)
            {
                case ZipProgressEventType.Saving_Started:
                    {
                        SetProgressBarVisible(true);
                        break;
                    }
                case ZipProgressEventType.Saving_BeforeWriteEntry:
                    {
                        DisplayStatusText("Saving " + e.CurrentEntry.FileName + " - " + e.EntriesSaved.ToString() + "/" + e.EntriesTotal.ToString() + " Items Finished");
                        break;
                    }
                case ZipProgressEventType.Saving_EntryBytesRead:
                    {
                        UpdateProgressBar((int)e.BytesTransferred, (int)e.TotalBytesToTransfer);
                        break;
                    }
                case ZipProgressEventType.Saving_Completed:
                    {
                        SetProgressBarVisible(false);
                        break;
                    }
            }
        }


        /// <summary>
        /// FileInfo also accepts a folder path, and the Directory flag in its attributes tells the
        /// two apart.
        /// </summary>
        private bool IsDirectory(string DirOrFileName)
        {
            FileInfo fi = new FileInfo(DirOrFileName);
            if ((fi.Attributes & FileAttributes.Directory) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Files dropped from Explorer or from ListViewDir arrive as FileDrop paths and are added
        /// on a new thread so the window stays responsive. Drags started in this list carry only
        /// the "Decrypt" text and are ignored here.
        /// </summary>
        private void ListViewFile_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] FileOrDir = (String[])e.Data.GetData(DataFormats.FileDrop);
                Thread AddFilesThread = new Thread(new ParameterizedThreadStart(AddItem2Strongbox));
                AddFilesThread.Start(FileOrDir);
            }
        }

        private void ListViewFile_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Starts a drag of the selected local rows as full paths, so ListViewFile or Explorer can
        /// take them as a file drop. Right-button drags are ignored because that button opens the
        /// context menu. DoDragDrop blocks until the drop ends.
        /// </summary>
        private void ListViewDir_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    return;
                }

                string[] LongDirOrFiles = GetLocalDirOrFiles((ListView)sender);
                DataObject dragData = new DataObject(DataFormats.FileDrop, LongDirOrFiles);
                dragData.SetData(DataFormats.StringFormat, LongDirOrFiles[0]);
                this.DoDragDrop(dragData, DragDropEffects.Copy);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Extracts the selected entry into TempBoxDir, keeping its folders, and records its write
        /// time for CheckModified. Unless IsOpenWith is set it also starts the desktop handler. The
        /// exit of that process triggers the check; when no process handle comes back, the
        /// one-second timer polls instead. Folder entries are refused with a status message.
        /// </summary>
        private void OpenBoxFile(bool IsOpenWith)
        {
            try
            {
                if (ListViewFile.SelectedItems.Count < 1)
                {
                    return;
                }
                string FileName = ListViewFile.SelectedItems[0].Text;
                using (ZipFile zip = ZipFile.Read(CurrentStrongboxFile, new ReadOptions { Encoding = System.Text.Encoding.Default }))
                {
                    zip.Password = FormAuth.Password;
                    // The list text is the entry's full name in the zip, for example "docs/a.txt",
                    // so it works as the lookup key.
                    ZipEntry zet = zip[FileName];
                    if (zet.IsDirectory)
                    {
                        DisplayStatusText("Double click a file (not directory) in the Strongbox to open it!");
                        return;
                    }
                    // Overwriting silently means a second open replaces the temp copy with the
                    // version in the box.
                    zet.Extract(TempBoxDir, ExtractExistingFileAction.OverwriteSilently);
                }
                string LongFileName = Path.Combine(TempBoxDir, FileName);
                // Zip names use '/', so "docs/a.txt" becomes TempBoxDir\docs\a.txt, the path
                // Extract just wrote.
                LongFileName = LongFileName.Replace('/', Path.DirectorySeparatorChar);
                FileInfo fi = new FileInfo(LongFileName);
                if (!IsOpenWith)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(LongFileName);
                    Process pro = StartShell(startInfo);
                    // Process.Start returns null when no new process was started, for example when
                    // the file is passed to a program already running, so there is no exit to wait
                    // for.
                    if (pro != null)
                    {
                        pro.EnableRaisingEvents = true;
                        pro.Exited += new EventHandler(Pro_Exited);
                    }
                    else
                    {
                        CheckModifiedTimer.Enabled = true;
                    }
                }

                //RecordFile
                ToBeDeleteFile.Add(LongFileName + "|" + fi.LastWriteTime.ToString("yyyyMMddHHmmss"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //Open a file or an address with the desktop's opener.
        //Mono's shell execute never reaches xdg-open, so it is called directly there.
        private static Process StartShell(ProcessStartInfo startInfo)
        {
            // The path is wrapped in quotes for xdg-open so names with spaces stay one argument;
            // UseShellExecute must be false to run it directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                startInfo = new ProcessStartInfo("xdg-open", "\"" + startInfo.FileName + "\"");
                startInfo.UseShellExecute = false;
            }
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Tries to open the file for read and write with no sharing. Any failure, including
        /// another program holding it, counts as in use.
        /// </summary>
        private bool FileIsInUse(string LongFileName)
        {
            bool IsInUse = false;
            try
            {
                using (FileStream fs = File.Open(LongFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    fs.Dispose();
                }
            }
            catch
            {
                IsInUse = true;
            }
            return IsInUse;
        }


        private void ListViewFile_DoubleClick(object sender, System.EventArgs e)
        {
            OpenBoxFile(false);
        }


        //Wipe File after process came to close
        private void Pro_Exited(object sender, EventArgs e)
        {
            CheckModified();
        }

        #endregion

        private void ToolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenOrLockStrongbox();
        }

        private void ToolStripButtonLock_Click(object sender, EventArgs e)
        {
            OpenOrLockStrongbox();
        }

        /// <summary>
        /// Unregisters the selected box, and when IsDelete is set also deletes its zip file after
        /// confirming. An open box is locked first, and the open index is shifted if an earlier row
        /// goes away. The name is then dropped from "BoxList" along with its three values. Errors
        /// are swallowed.
        /// </summary>
        private void DeleteStrongbox(bool IsDelete)
        {
            try
            {
                if (ListViewStrongbox.SelectedItems.Count < 1)
                {
                    throw new Exception("Please select a Strongbox!");
                }
                ListViewItem li = ListViewStrongbox.SelectedItems[0];
                SelectedBoxName = li.Text;
                string LongFileName = li.SubItems[1].Text;

                if (IsDelete)
                {
                    if (MessageBox.Show("Are you sure to delete the Strongbox: "+SelectedBoxName+" ?\r\nAll files in it will be deleted!", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        File.Delete(LongFileName);
                    }
                    else
                    {
                        return;
                    }
                }
                else if(MessageBox.Show("Are you sure to remove the Strongbox: " + SelectedBoxName + " ?\r\nStrongbox files will not be deleted!", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                {
                    return;
                }

                // Removing row 1 while row 3 is open moves the open box to row 2, so the stored
                // index must drop by one to match.
                if (li.Index == CurrentOpenBoxIndex)
                {
                    // The selection is still this row and the password is still cached, so the
                    // toggle takes its lock branch.
                    OpenOrLockStrongbox();
                }
                else if (li.Index < CurrentOpenBoxIndex)
                {
                    CurrentOpenBoxIndex--;
                }
                li.Remove();
                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, true);
                string BoxList = (string)HKSetting.GetValue("BoxList");
                string[] BoxArr = BoxList.Split('|');
                string NewBoxList = "";
                foreach (string BoxName in BoxArr)
                {
                    // The list is rebuilt without the name, keeping order; for example
                    // "Home|Work|Old" without "Work" becomes "Home|Old". The match is
                    // case-sensitive.
                    if (BoxName != SelectedBoxName)
                    {
                        if (String.IsNullOrEmpty(NewBoxList))
                        {
                            NewBoxList += BoxName;
                        }
                        else
                        {
                            NewBoxList = NewBoxList + "|" + BoxName;
                        }
                    }
                }
                HKSetting.SetValue("BoxList", NewBoxList);
                try
                {
                    // A value already missing throws; the catch keeps the other deletes from
                    // stopping the close of the key.
                    HKSetting.DeleteValue(SelectedBoxName + "File");
                    HKSetting.DeleteValue(SelectedBoxName + "Auth");
                    HKSetting.DeleteValue(SelectedBoxName + "Prompt");
                }
                catch
                {
                }
                HKSetting.Close();
            }
            catch (Exception ex)
            {

            }
        }

        private void ToolStripButtonDel_Click(object sender, EventArgs e)
        {
            DeleteStrongbox(true);
        }

        /// <summary>
        /// Builds a fresh context menu on each right click. "Open" is offered only with exactly one
        /// row selected, and BoxItemClick matches the item texts exactly.
        /// </summary>
        private void ListViewFile_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListView lv = (ListView)sender;
                int count = lv.SelectedItems.Count;
                if (count < 1)
                {
                    return;
                }

                ContextMenuStrip cms = new ContextMenuStrip();
                if (count == 1)
                {
                    cms.Items.Add("Open", null, new EventHandler(BoxItemClick));
                    cms.Items.Add(new ToolStripSeparator());
                }
                cms.Items.Add("Delete", null, new EventHandler(BoxItemClick));
                cms.Items.Add("Export", null, new EventHandler(BoxItemClick));
                lv.ContextMenuStrip = cms;
            }
        }

        /// <summary>
        /// Removes each named entry that exists in the zip and saves it; unknown names are passed
        /// over. Saving reports progress through zip_SaveProgress.
        /// </summary>
        private void RemoveEntryInBox(string ZipFileToRead, string[] DirOrFileNames)
        {
            using (ZipFile zip = ZipFile.Read(ZipFileToRead, new ReadOptions { Encoding = System.Text.Encoding.Default }))
            {
                zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(zip_SaveProgress);

                foreach (string DirOrFileName in DirOrFileNames)
                {
                    if (zip.EntryFileNames.Contains(DirOrFileName))
                    {
                        zip.RemoveEntry(DirOrFileName);
                    }
                }
                zip.Save();
            }
        }

        /// <summary>
        /// Extracts each named entry into ExtractDir, keeping its folders and overwriting existing
        /// files. An unknown name gives a null entry, and the resulting error ends the loop with a
        /// message.
        /// </summary>
        private void ExportEntryInBox(string ZipFileToRead, string[] DirOrFileNames, string ExtractDir)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(ZipFileToRead, new ReadOptions { Encoding = System.Text.Encoding.Default }))
                {
                    zip.Password = FormAuth.Password;
                    ZipEntry zet;
                    foreach (string DirOrFileName in DirOrFileNames)
                    {
                        zet = zip[DirOrFileName];
                        DisplayStatusText("Export: " + DirOrFileName);
                        zet.Extract(ExtractDir, ExtractExistingFileAction.OverwriteSilently);
                    }
                    DisplayStatusText("Export OK!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Asks first, then removes the selected entries from the zip and from the list. The names
        /// are copied before removal because removing rows changes SelectedItems.
        /// </summary>
        private void DeleteFilesInBox()
        {
            try
            {
                if (MessageBox.Show("Are you sure to delete selected files?","Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                int count = ListViewFile.SelectedItems.Count;
                string[] FileNames = new string[count];
                for (int i = 0; i < count; i++)
                {
                    FileNames[i] = ListViewFile.SelectedItems[i].Text;
                }
                RemoveEntryInBox(CurrentStrongboxFile, FileNames);
                for (int i = 0; i < count; i++)
                {
                    // Each removal shifts the rest of the selection to the front, so taking item 0
                    // count times removes them all.
                    ListViewFile.SelectedItems[0].Remove();
                }
                DisplayStatusText("Done");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        /// <summary>
        /// Runs the file-list menu action by item text, and the texts must match those built in
        /// ListViewFile_MouseClick. Cancelling the folder dialog leaves FolderName empty, so
        /// nothing is exported.
        /// </summary>
        private void BoxItemClick(object sender, EventArgs e)
        {
            try
            {
                string MenuName = ((ToolStripMenuItem)sender).Text;
                switch (MenuName)
                {
                    case "Open":
                        {
                            OpenBoxFile(false);
                            break;
                        }
                    case "Delete":
                        {
                            DeleteFilesInBox();
                            break;
                        }
                    case "Export":
                        {
                            int count = ListViewFile.SelectedItems.Count;
                            string[] FileNames = new string[count];
                            for (int i = 0; i < count; i++)
                            {
                                FileNames[i] = ListViewFile.SelectedItems[i].Text;
                            }
                            string FolderName = "";
                            FolderBrowserDialog fd = new FolderBrowserDialog();
                            if (fd.ShowDialog() == DialogResult.OK)
                            {
                                FolderName = fd.SelectedPath;
                            }
                            if (FolderName.Length > 0)
                            {
                                ExportEntryInBox(CurrentStrongboxFile, FileNames, FolderName);
                            }
                            break;
                        }
                }
            }
            catch
            {
            }
        }

        delegate void DisplayStatusTextDelegate(string StatusText);
        public void DisplayStatusText(string StatusText)
        {
            //Grap Icon Will CrossThread So We Check First
            if (StatusStripMain.InvokeRequired == false)
            {
                ToolStripStatusText.Text = StatusText;
                // Refresh repaints right away so the text shows during long work that blocks the
                // UI thread.
                StatusStripMain.Refresh();
            }
            else
            {
                DisplayStatusTextDelegate del = new DisplayStatusTextDelegate(DisplayStatusText);
                this.Invoke(del, StatusText);
            }
        }


        /// <summary>
        /// Runs the box-list menu action by item text, matching the texts built in
        /// ListViewStrongbox_MouseDown. Open and Lock both go to the same toggle.
        /// </summary>
        private void StrongboxClick(object sender, EventArgs e)
        {
            try
            {
                string MenuName = ((ToolStripMenuItem)sender).Text;
                switch (MenuName)
                {
                    case "New Strongbox":
                        {
                            CreateNewStrongbox();
                            break;
                        }
                    case "Open Strongbox":
                    case "Lock Strongbox":
                        {
                            OpenOrLockStrongbox();
                            break;
                        }
                    case "Rename Strongbox":
                        {
                            RenameStrongbox();
                            break;
                        }
                    case "Delete Strongbox":
                        {
                            DeleteStrongbox(true);
                            break;
                        }
                    case "Remove From Program":
                        {
                            DeleteStrongbox(false);
                            break;
                        }
                    //Import
                    case "Import Strongbox":
                        {
                            ImportStrongbox();
                            break;
                        }
                    //Export
                    case "Export Strongbox":
                        {
                            ExportStrongbox();
                            break;
                        }
                    //LargeIcon
                    case "Large Icon":
                        {
                            ListViewStrongbox.View = System.Windows.Forms.View.LargeIcon;
                            break;
                        }
                    //Detail
                    case "Details":
                        {
                            ListViewStrongbox.View = System.Windows.Forms.View.Details;
                            break;
                        }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns on label editing just for this edit and stores the old name for
        /// ListViewStrongbox_AfterLabelEdit. With nothing selected, the exception is swallowed and
        /// no edit starts.
        /// </summary>
        private void RenameStrongbox()
        {
            try
            {
                ListViewStrongbox.LabelEdit = true;
                SelectedBoxName = ListViewStrongbox.SelectedItems[0].Text;
                ListViewStrongbox.SelectedItems[0].BeginEdit();
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Right click on a box offers Open when no box is open, Lock only on the open box and
        /// neither on other boxes, plus rename, export, remove and delete. Clicking empty space
        /// leaves only New, Import and the two view modes.
        /// </summary>
        private void ListViewStrongbox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListView lv = (ListView)sender;
                ContextMenuStrip cms = new ContextMenuStrip();
                ListViewItem item = lv.HitTest(e.X, e.Y).Item;
                if (item != null)
                {
                    int index = item.Index;
                    if (CurrentOpenBoxIndex < 0)
                    {
                        cms.Items.Add("Open Strongbox", null, new EventHandler(StrongboxClick));
                    }
                    else if (CurrentOpenBoxIndex == index)
                    {
                        cms.Items.Add("Lock Strongbox", null, new EventHandler(StrongboxClick));
                    }
                    cms.Items.Add("Rename Strongbox", null, new EventHandler(StrongboxClick));
                    cms.Items.Add(new ToolStripSeparator());
                    cms.Items.Add("Export Strongbox", null, new EventHandler(StrongboxClick));
                    cms.Items.Add("Remove From Program", null, new EventHandler(StrongboxClick));
                    cms.Items.Add("Delete Strongbox", null, new EventHandler(StrongboxClick));
                    cms.Items.Add(new ToolStripSeparator());
                }
                cms.Items.Add("New Strongbox", null, new EventHandler(StrongboxClick));
                cms.Items.Add("Import Strongbox", null, new EventHandler(StrongboxClick));
                cms.Items.Add(new ToolStripSeparator());
                cms.Items.Add("Large Icon", null, new EventHandler(StrongboxClick));
                cms.Items.Add("Details", null, new EventHandler(StrongboxClick));
                lv.ContextMenuStrip = cms;
            }
        }

        /// <summary>
        /// Deletes TempBoxDir with everything extracted into it, then every file in the user's
        /// Recent folder. Both steps share one try, so if the temp folder cannot be removed, for
        /// example because a file is still open, the Recent folder is left as it is.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (Directory.Exists(TempBoxDir))
                {
                    Directory.Delete(TempBoxDir, true);
                }

                string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Recent));
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            catch
            {
            }
        }

        private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            FormAbout fa = new FormAbout();
            fa.ShowDialog();
            fa.Dispose();
            // The title and Buy item are set again from FormReg.K3 after the dialog closes, the
            // same rule as in the constructor.
            if (FormReg.K3)
            {
                this.Text = "RenleLio";
                ToolStripMenuItemBuy.Enabled = false;
            }
            else
            {
                this.Text = "RenleLio (Unregistered Edition)";
            }
        }


        private void ToolStripMenuItemWebSite_Click(object sender, EventArgs e)
        {
            try
            {
                StartShell(new ProcessStartInfo("http://www.strongbox-vendor.example/"));
            }
            catch (Exception ex)
            {

            }
        }


        private void ListViewFile_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Delete works on the file list through DeleteFilesInBox, which still asks for
        /// confirmation.
        /// </summary>
        private void ListViewFile_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteFilesInBox();
            }
        }

        private void ImportStrongbox()
        {
            FormNewBox frm = new FormNewBox(this, true);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void ToolStripMenuItemImport_Click(object sender, System.EventArgs e)
        {
            ImportStrongbox();
        }

        /// <summary>
        /// Copies the selected box's zip file as it is, still encrypted, to a chosen path and
        /// overwrites any existing file. The dialog starts with the file's own name.
        /// </summary>
        private void ExportStrongbox()
        {
            try
            {
                if (ListViewStrongbox.SelectedItems.Count < 1)
                {
                    throw new Exception("Please select a Strongbox!");
                }
                string LongFileName = ListViewStrongbox.SelectedItems[0].SubItems[1].Text;
                string BriefFileName = Path.GetFileName(LongFileName); //Use .Name will cause exception
                SaveFileDialog fd = new SaveFileDialog();
                fd.Filter = "Janus Strongbox File(*.sbox) | *.sbox";
                fd.FileName = BriefFileName;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    string FileName = fd.FileName;
                    File.Copy(LongFileName, FileName, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ToolStripMenuItemExport_Click(object sender, System.EventArgs e)
        {
            ExportStrongbox();
        }

        /// <summary>
        /// When the link cannot be launched, the address is put on the clipboard and shown so it
        /// can still be opened by hand.
        /// </summary>
        private void ToolStripMenuItemBuy_Click(object sender, EventArgs e)
        {
            string OrderUrl = "https://www.regnow.com/softsell/nph-softsell.cgi?item=25854-4";
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(OrderUrl);
                StartShell(startInfo);
            }
            catch (Exception ex)
            {
                Clipboard.SetText(OrderUrl);
                MessageBox.Show(ex.Message + "\r\nOrder URL:\r\n" + OrderUrl + "\r\n* This URL has been set to ClipBoard.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Right click on local rows offers copy, move and shred; LocalFileItemClick matches the
        /// item texts exactly.
        /// </summary>
        private void ListViewDir_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListView lv = (ListView)sender;
                if(lv.SelectedItems.Count<1)
                {
                    return;
                }
                
                ContextMenuStrip cms = new ContextMenuStrip();
                cms.Items.Add("Copy To Strongbox", null, new EventHandler(LocalFileItemClick));
                cms.Items.Add("Move To Strongbox", null, new EventHandler(LocalFileItemClick));
                cms.Items.Add(new ToolStripSeparator());
                cms.Items.Add("Shred/Wipe From Disk", null, new EventHandler(LocalFileItemClick));
                lv.ContextMenuStrip = cms;
            }
        }

        /// <summary>
        /// Joins DefaultDir with each selected row's text, for example "C:\Docs" and "a.txt" give
        /// "C:\Docs\a.txt". In the drive list DefaultDir is empty, so a drive name stays as it is.
        /// </summary>
        private string[] GetLocalDirOrFiles(ListView Lv)
        {
            int count = Lv.SelectedItems.Count;
            string[] LongDirOrFiles = new string[count];
            for (int i = 0; i < count; i++)
            {
                LongDirOrFiles[i] = Path.Combine(DefaultDir, Lv.SelectedItems[i].Text);
            }
            return LongDirOrFiles;
        }

        /// <summary>
        /// Copy adds the selected paths on a new thread. Move adds them and then, on a second
        /// thread, wipes only the paths still non-null once the add has finished. Shred wipes on
        /// the thread pool after a confirm. Move and shred remove the rows from the list at once,
        /// without waiting for the background work.
        /// </summary>
        private void LocalFileItemClick(object sender, EventArgs e)
        {
            try
            {
                string MenuName = ((ToolStripMenuItem)sender).Text;
                string[] LongDirOrFiles = GetLocalDirOrFiles(ListViewDir);

                switch (MenuName)
                {
                    case "Copy To Strongbox":
                        {
                            Thread ThreadAdd = new Thread(new ParameterizedThreadStart(AddItem2Strongbox));
                            ThreadAdd.Start(LongDirOrFiles);
                            break;
                        }
                    case "Move To Strongbox":
                        {
                            Thread thMoveAdd = new Thread(new ParameterizedThreadStart(AddItem2Strongbox));
                            Thread thMoveDel = new Thread(() =>
                            {
                                // Join makes the wipe start only after AddItem2Strongbox has
                                // nulled the paths it did not add, so skipped or failed files are
                                // never wiped.
                                thMoveAdd.Join();// finishing add files
                                WipeDirOrFiles(Array.FindAll(LongDirOrFiles, f => f != null));// what was not added stays
                            });
                            thMoveAdd.Start(LongDirOrFiles);
                            thMoveDel.Start();
                            for (int i = 0; i < LongDirOrFiles.Length; i++)
                            {
                                // Each removal shifts the selection to the front, so removing item
                                // 0 once per path clears every selected row.
                                ListViewDir.SelectedItems[0].Remove();
                            }
                            
                            break;
                        }
                    case "Shred/Wipe From Disk":
                        {
                            if (MessageBox.Show("Are you sure to shred/wipe selected files from disk?\r\nFiles can't be restored by data recovery softwares!", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                            {
                                return;
                            }
                            ThreadPool.QueueUserWorkItem(new WaitCallback(WipeDirOrFiles), LongDirOrFiles);
                            for (int i = 0; i < LongDirOrFiles.Length; i++)
                            {
                                ListViewDir.SelectedItems[0].Remove();
                            }
                            break;
                        }
                }
            }
            catch
            {

            }
        }

        private void ListViewDir_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Reacts only to the "Decrypt" marker from ListViewFile_ItemDrag. It then extracts the
        /// entries currently selected in the box list into the shown folder and reloads that
        /// folder; other text, such as a path dragged from this list, does nothing.
        /// </summary>
        private void ListViewDir_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                string FormatString = (string)e.Data.GetData(DataFormats.Text);
                if (FormatString == "Decrypt")
                {
                    int count = ListViewFile.SelectedItems.Count;
                    string[] FileNames = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        FileNames[i] = ListViewFile.SelectedItems[i].Text;
                    }
                    ExportEntryInBox(CurrentStrongboxFile, FileNames, DefaultDir);
                    LoadDir(DefaultDir);
                }
            }
        }

        private void ListViewFile_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    return;
                }
                // Only a marker travels in the drag; the entries to extract are read from the
                // selection when the drop happens.
                DataObject dragData = new DataObject(DataFormats.Text, "Decrypt");
                dragData.SetData(DataFormats.StringFormat, "Decrypt");
                this.DoDragDrop(dragData, DragDropEffects.Copy);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        delegate void UpdateProgressBarDelegate(int CurrentValue, int MaximumValue);
        private void UpdateProgressBar(int CurrentValue, int MaximumValue)
        {
            if (StatusStripMain.InvokeRequired == false)
            {
                // Maximum is set before Value so that a value above the old maximum, such as 3000
                // after a 2048-byte entry, is never out of range when assigned.
                ToolStripProgressBarMain.Maximum = MaximumValue;
                ToolStripProgressBarMain.Value = CurrentValue;
                StatusStripMain.Refresh();
            }
            else
            {
                UpdateProgressBarDelegate del = new UpdateProgressBarDelegate(UpdateProgressBar);
                this.Invoke(del, CurrentValue, MaximumValue);
            }
        }

        delegate void SetProgressBarVisibleDelegate(bool IsVisible);
        private void SetProgressBarVisible(bool IsVisible)
        {
            if (StatusStripMain.InvokeRequired == false)
            {
                ToolStripProgressBarMain.Visible = IsVisible;
            }
            else
            {
                SetProgressBarVisibleDelegate del = new SetProgressBarVisibleDelegate(SetProgressBarVisible);
                this.Invoke(del, IsVisible);
            }
        }


        /// <summary>
        /// Overwrites the file with zero bytes in 4096-byte blocks from the start, then truncates
        /// and deletes it. For a 10000-byte file that is two full blocks (8192 bytes) and a final
        /// 1808-byte write. Read-only flags are cleared first so the write can open the file, and
        /// any error leaves the file and is ignored.
        /// </summary>
        private void WipeFile(string LongFileName)
        {
            try
            {
                if (File.Exists(LongFileName))
                {
                    DisplayStatusText("Wiping File: " + Path.GetFileName(LongFileName));
                    File.SetAttributes(LongFileName, FileAttributes.Normal);
                    using (FileStream fs = File.OpenWrite(LongFileName))
                    {
                        byte[] zero = new byte[4096];
                        long CurrentPos = fs.Length;
                        while (CurrentPos >= zero.Length)
                        {
                            fs.Write(zero, 0, zero.Length);
                            CurrentPos -= zero.Length;
                        }
                        fs.Write(zero, 0, (int)CurrentPos);
                        fs.SetLength(0);
                        fs.Close();
                    }
                    File.Delete(LongFileName);
                    DisplayStatusText("Done");
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Wipes every file, recurses into each subfolder, then deletes the emptied tree; an error
        /// at any level stops that folder silently.
        /// </summary>
        private void WipeDir(string LongDirName)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(LongDirName);
                FileInfo[] fiArr = di.GetFiles();
                foreach (FileInfo fi in fiArr)
                {
                    WipeFile(fi.FullName);
                }

                DirectoryInfo[] diArr = di.GetDirectories();
                foreach (DirectoryInfo SubDi in diArr)
                {
                    WipeDir(SubDi.FullName);
                }
                di.Delete(true);
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Takes object so it fits both a WaitCallback and the move thread; a folder path is wiped
        /// as a whole tree, anything else as one file.
        /// </summary>
        private void WipeDirOrFiles(object DirOrFiles)
        {
            try
            {
                string[] DirOrFileNames = DirOrFiles as string[];
                foreach (string LongFileName in DirOrFileNames)
                {
                    if (IsDirectory(LongFileName))
                    {
                        WipeDir(LongFileName);
                    }
                    else
                    {
                        WipeFile(LongFileName);
                    }
                }
                DisplayStatusText("Done");
            }
            catch (Exception ex)
            {

            }
        }

        private void DebugTest()
        {
        }


        /// <summary>
        /// Rejects names containing '|', the "BoxList" separator, and names that match an existing
        /// box ignoring case, so "work" is refused when "Work" exists. An empty name is also
        /// refused, because an empty list splits into one empty name.
        /// </summary>
        public bool IsAvailableName(string NewName)
        {
            NewName = NewName.ToLower();
            if(NewName.IndexOf('|')>=0)
            {
                return false;
            }

            string BoxList = GetRegistryValue("BoxList");
            string[] BoxArr = BoxList.Split('|');
            foreach (string BoxName in BoxArr)
            {
                if (BoxName.ToLower().Equals(NewName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies a rename. An unchanged label does nothing, and an illegal or taken name cancels
        /// the edit. Otherwise the name is replaced in place inside "BoxList", for example
        /// "Home|Work" becomes "Home|Office". The three values are then copied to the new name
        /// before the old ones are deleted.
        /// </summary>
        private void ListViewStrongbox_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            try
            {
                string NewName = e.Label;
                if (this.SelectedBoxName == NewName)
                {
                    return;
                }

                if (!IsAvailableName(NewName))
                {
                    MessageBox.Show("Strongbox Name \"" + NewName + "\" is illegal or already used!");
                    e.CancelEdit = true;
                    ListViewStrongbox.LabelEdit = false;
                    return;
                }


                RegistryKey HKSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath, true);

                string BoxList = (string)HKSetting.GetValue("BoxList");
                string[] BoxArr = BoxList.Split('|');
                string NewBoxList = "";
                foreach (string BoxName in BoxArr)
                {
                    if (!String.IsNullOrEmpty(NewBoxList))
                    {
                        NewBoxList += "|";
                    }
                    if (BoxName == this.SelectedBoxName)
                    {
                        NewBoxList += NewName;
                    }
                    else
                    {
                        NewBoxList += BoxName;
                    }
                }
                HKSetting.SetValue("BoxList", NewBoxList);
                try
                {

                    // Copy before delete means a failure part way leaves the old values still
                    // readable; the catch keeps a missing value from stopping the rest.
                    HKSetting.SetValue(NewName + "File", (string)HKSetting.GetValue(SelectedBoxName + "File"));
                    HKSetting.SetValue(NewName + "Auth", (string)HKSetting.GetValue(SelectedBoxName + "Auth"));
                    HKSetting.SetValue(NewName + "Prompt", (string)HKSetting.GetValue(SelectedBoxName + "Prompt"));
                    HKSetting.DeleteValue(SelectedBoxName + "File");
                    HKSetting.DeleteValue(SelectedBoxName + "Auth");
                    HKSetting.DeleteValue(SelectedBoxName + "Prompt");
                }
                catch
                {
                }
                HKSetting.Close();

                // Editing is switched off again so labels can only be changed through the Rename
                // menu item.
                ListViewStrongbox.LabelEdit = false;

            }
            catch (Exception ex)
            {

            }

        }
    }
}
