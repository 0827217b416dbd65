namespace FenleVo
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemWebSite = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusStripMain = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripProgressBarMain = new System.Windows.Forms.ToolStripProgressBar();
            this.ToolStripMain = new System.Windows.Forms.ToolStrip();
            this.ToolStripButtonNewStrongbox = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonLock = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.ListViewDir = new System.Windows.Forms.ListView();
            this.ColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderModified = new System.Windows.Forms.ColumnHeader();
            this.SmallImageList = new System.Windows.Forms.ImageList(this.components);
            this.TabControlBrowser = new System.Windows.Forms.TabControl();
            this.TabPageFileBox = new System.Windows.Forms.TabPage();
            this.ListViewStrongbox = new System.Windows.Forms.ListView();
            this.BoxName = new System.Windows.Forms.ColumnHeader();
            this.BoxFile = new System.Windows.Forms.ColumnHeader();
            this.BoxSize = new System.Windows.Forms.ColumnHeader();
            this.LargeImageList = new System.Windows.Forms.ImageList(this.components);
            this.TabPageExplorer = new System.Windows.Forms.TabPage();
            this.ButtonUp = new System.Windows.Forms.Button();
            this.ComboBoxPath = new System.Windows.Forms.ComboBox();
            this.SplitContainerMain = new System.Windows.Forms.SplitContainer();
            this.ListViewFile = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuStripMain.SuspendLayout();
            this.StatusStripMain.SuspendLayout();
            this.ToolStripMain.SuspendLayout();
            this.TabControlBrowser.SuspendLayout();
            this.TabPageFileBox.SuspendLayout();
            this.TabPageExplorer.SuspendLayout();
            this.SplitContainerMain.Panel1.SuspendLayout();
            this.SplitContainerMain.Panel2.SuspendLayout();
            this.SplitContainerMain.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStripMain
            // 
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemTool,
            this.ToolStripMenuItemHelp});
            this.MenuStripMain.Location = new System.Drawing.Point(0, 0);
            this.MenuStripMain.Name = "MenuStripMain";
            this.MenuStripMain.Size = new System.Drawing.Size(712, 24);
            this.MenuStripMain.TabIndex = 0;
            this.MenuStripMain.Text = "menuStrip1";
            // 
            // ToolStripMenuItemFile
            // 
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNew,
            this.ToolStripMenuItemExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            this.ToolStripMenuItemFile.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemFile.Text = "&File";
            // 
            // ToolStripMenuItemNew
            // 
            this.ToolStripMenuItemNew.Name = "ToolStripMenuItemNew";
            this.ToolStripMenuItemNew.Size = new System.Drawing.Size(154, 22);
            this.ToolStripMenuItemNew.Text = "&New Strongbox";
            this.ToolStripMenuItemNew.Click += new System.EventHandler(this.ToolStripMenuItemNew_Click);
            // 
            // ToolStripMenuItemExit
            // 
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Size = new System.Drawing.Size(154, 22);
            this.ToolStripMenuItemExit.Text = "E&xit";
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemTool
            // 
            this.ToolStripMenuItemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemImport,
            this.ToolStripMenuItemExport});
            this.ToolStripMenuItemTool.Name = "ToolStripMenuItemTool";
            this.ToolStripMenuItemTool.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemTool.Text = "&Tool";
            // 
            // ToolStripMenuItemImport
            // 
            this.ToolStripMenuItemImport.Name = "ToolStripMenuItemImport";
            this.ToolStripMenuItemImport.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemImport.Text = "&Import Strongbox";
            this.ToolStripMenuItemImport.Click += new System.EventHandler(this.ToolStripMenuItemImport_Click);
            // 
            // ToolStripMenuItemExport
            // 
            this.ToolStripMenuItemExport.Name = "ToolStripMenuItemExport";
            this.ToolStripMenuItemExport.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemExport.Text = "&Export Strongbox";
            this.ToolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // ToolStripMenuItemHelp
            // 
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemWebSite,
            this.ToolStripMenuItemBuy,
            this.toolStripSeparator2,
            this.ToolStripMenuItemAbout});
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            this.ToolStripMenuItemHelp.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemHelp.Text = "&Help";
            // 
            // ToolStripMenuItemWebSite
            // 
            this.ToolStripMenuItemWebSite.Name = "ToolStripMenuItemWebSite";
            this.ToolStripMenuItemWebSite.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemWebSite.Text = "&Web Site";
            this.ToolStripMenuItemWebSite.Click += new System.EventHandler(this.ToolStripMenuItemWebSite_Click);
            // 
            // ToolStripMenuItemBuy
            // 
            this.ToolStripMenuItemBuy.Name = "ToolStripMenuItemBuy";
            this.ToolStripMenuItemBuy.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemBuy.Text = "&Buy Now";
            this.ToolStripMenuItemBuy.Click += new System.EventHandler(this.ToolStripMenuItemBuy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(229, 6);
            // 
            // ToolStripMenuItemAbout
            // 
            this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
            this.ToolStripMenuItemAbout.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemAbout.Text = "&About RenleLio";
            this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
            // 
            // StatusStripMain
            // 
            this.StatusStripMain.AutoSize = false;
            this.StatusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusText,
            this.toolStripStatusLabel1,
            this.ToolStripProgressBarMain});
            this.StatusStripMain.Location = new System.Drawing.Point(0, 474);
            this.StatusStripMain.Name = "StatusStripMain";
            this.StatusStripMain.Size = new System.Drawing.Size(712, 22);
            this.StatusStripMain.TabIndex = 1;
            this.StatusStripMain.Text = "statusStrip1";
            // 
            // ToolStripStatusText
            // 
            this.ToolStripStatusText.AutoSize = false;
            this.ToolStripStatusText.Name = "ToolStripStatusText";
            this.ToolStripStatusText.Size = new System.Drawing.Size(500, 17);
            this.ToolStripStatusText.Text = "Done";
            this.ToolStripStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabel1.Text = "|";
            // 
            // ToolStripProgressBarMain
            // 
            this.ToolStripProgressBarMain.Name = "ToolStripProgressBarMain";
            this.ToolStripProgressBarMain.Size = new System.Drawing.Size(170, 16);
            // 
            // ToolStripMain
            // 
            this.ToolStripMain.AutoSize = false;
            this.ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonNewStrongbox,
            this.ToolStripButtonOpen,
            this.ToolStripButtonLock,
            this.ToolStripButtonDel,
            this.toolStripSeparator1,
            this.toolStripLabel1});
            this.ToolStripMain.Location = new System.Drawing.Point(0, 24);
            this.ToolStripMain.Name = "ToolStripMain";
            this.ToolStripMain.Size = new System.Drawing.Size(712, 36);
            this.ToolStripMain.TabIndex = 2;
            this.ToolStripMain.Text = "toolStrip1";
            // 
            // ToolStripButtonNewStrongbox
            // 
            this.ToolStripButtonNewStrongbox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonNewStrongbox.Image = global::FenleVo.Properties.Resources._new;
            this.ToolStripButtonNewStrongbox.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonNewStrongbox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonNewStrongbox.Name = "ToolStripButtonNewStrongbox";
            this.ToolStripButtonNewStrongbox.Size = new System.Drawing.Size(36, 33);
            this.ToolStripButtonNewStrongbox.Text = "Create New Strongbox";
            this.ToolStripButtonNewStrongbox.Click += new System.EventHandler(this.ToolStripButtonNewStrongbox_Click);
            // 
            // ToolStripButtonOpen
            // 
            this.ToolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonOpen.Image = global::FenleVo.Properties.Resources.key;
            this.ToolStripButtonOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonOpen.Name = "ToolStripButtonOpen";
            this.ToolStripButtonOpen.Size = new System.Drawing.Size(36, 33);
            this.ToolStripButtonOpen.Text = "Open Strongbox";
            this.ToolStripButtonOpen.Click += new System.EventHandler(this.ToolStripButtonOpen_Click);
            // 
            // ToolStripButtonLock
            // 
            this.ToolStripButtonLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonLock.Image = global::FenleVo.Properties.Resources.enc;
            this.ToolStripButtonLock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonLock.Name = "ToolStripButtonLock";
            this.ToolStripButtonLock.Size = new System.Drawing.Size(36, 33);
            this.ToolStripButtonLock.Text = "Lock Strongbox";
            this.ToolStripButtonLock.Click += new System.EventHandler(this.ToolStripButtonLock_Click);
            // 
            // ToolStripButtonDel
            // 
            this.ToolStripButtonDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonDel.Image = global::FenleVo.Properties.Resources.del;
            this.ToolStripButtonDel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonDel.Name = "ToolStripButtonDel";
            this.ToolStripButtonDel.Size = new System.Drawing.Size(36, 33);
            this.ToolStripButtonDel.Text = "Delete Strongbox";
            this.ToolStripButtonDel.Click += new System.EventHandler(this.ToolStripButtonDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(150, 33);
            // 
            // ListViewDir
            // 
            this.ListViewDir.AllowDrop = true;
            this.ListViewDir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListViewDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderName,
            this.ColumnHeaderSize,
            this.ColumnHeaderType,
            this.ColumnHeaderModified});
            this.ListViewDir.FullRowSelect = true;
            this.ListViewDir.Location = new System.Drawing.Point(3, 34);
            this.ListViewDir.Name = "ListViewDir";
            this.ListViewDir.Size = new System.Drawing.Size(329, 352);
            this.ListViewDir.SmallImageList = this.SmallImageList;
            this.ListViewDir.TabIndex = 3;
            this.ToolTipMain.SetToolTip(this.ListViewDir, "Drag and drop file to Strongbox!");
            this.ListViewDir.UseCompatibleStateImageBehavior = false;
            this.ListViewDir.View = System.Windows.Forms.View.Details;
            this.ListViewDir.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewDir_MouseClick);
            this.ListViewDir.DoubleClick += new System.EventHandler(this.ListViewDir_DoubleClick);
            this.ListViewDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListViewDir_DragDrop);
            this.ListViewDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListViewDir_DragEnter);
            this.ListViewDir.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ListViewDir_ItemDrag);
            // 
            // ColumnHeaderName
            // 
            this.ColumnHeaderName.Text = "Name";
            this.ColumnHeaderName.Width = 110;
            // 
            // ColumnHeaderSize
            // 
            this.ColumnHeaderSize.Text = "Size";
            this.ColumnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColumnHeaderSize.Width = 77;
            // 
            // ColumnHeaderType
            // 
            this.ColumnHeaderType.Text = "Type";
            // 
            // ColumnHeaderModified
            // 
            this.ColumnHeaderModified.Text = "Modified";
            this.ColumnHeaderModified.Width = 90;
            // 
            // SmallImageList
            // 
            this.SmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SmallImageList.ImageStream")));
            this.SmallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SmallImageList.Images.SetKeyName(0, "folder.png");
            this.SmallImageList.Images.SetKeyName(1, "boxclose.png");
            this.SmallImageList.Images.SetKeyName(2, "boxopen.png");
            // 
            // TabControlBrowser
            // 
            this.TabControlBrowser.Controls.Add(this.TabPageFileBox);
            this.TabControlBrowser.Controls.Add(this.TabPageExplorer);
            this.TabControlBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControlBrowser.Location = new System.Drawing.Point(0, 0);
            this.TabControlBrowser.Name = "TabControlBrowser";
            this.TabControlBrowser.SelectedIndex = 0;
            this.TabControlBrowser.Size = new System.Drawing.Size(346, 414);
            this.TabControlBrowser.TabIndex = 4;
            // 
            // TabPageFileBox
            // 
            this.TabPageFileBox.Controls.Add(this.ListViewStrongbox);
            this.TabPageFileBox.Location = new System.Drawing.Point(4, 21);
            this.TabPageFileBox.Name = "TabPageFileBox";
            this.TabPageFileBox.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageFileBox.Size = new System.Drawing.Size(338, 389);
            this.TabPageFileBox.TabIndex = 0;
            this.TabPageFileBox.Text = "Strongbox";
            this.TabPageFileBox.UseVisualStyleBackColor = true;
            // 
            // ListViewStrongbox
            // 
            this.ListViewStrongbox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.BoxName,
            this.BoxFile,
            this.BoxSize});
            this.ListViewStrongbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewStrongbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ListViewStrongbox.LargeImageList = this.LargeImageList;
            this.ListViewStrongbox.Location = new System.Drawing.Point(3, 3);
            this.ListViewStrongbox.MultiSelect = false;
            this.ListViewStrongbox.Name = "ListViewStrongbox";
            this.ListViewStrongbox.Size = new System.Drawing.Size(332, 383);
            this.ListViewStrongbox.SmallImageList = this.SmallImageList;
            this.ListViewStrongbox.TabIndex = 0;
            this.ToolTipMain.SetToolTip(this.ListViewStrongbox, "Double Click to open or close Strongbox!");
            this.ListViewStrongbox.UseCompatibleStateImageBehavior = false;
            this.ListViewStrongbox.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ListViewStrongbox_AfterLabelEdit);
            this.ListViewStrongbox.DoubleClick += new System.EventHandler(this.ListViewStrongbox_DoubleClick);
            this.ListViewStrongbox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewStrongbox_MouseDown);
            // 
            // BoxName
            // 
            this.BoxName.Text = "StrongboxName";
            this.BoxName.Width = 101;
            // 
            // BoxFile
            // 
            this.BoxFile.Text = "File";
            this.BoxFile.Width = 153;
            // 
            // BoxSize
            // 
            this.BoxSize.Text = "Size";
            this.BoxSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LargeImageList
            // 
            this.LargeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LargeImageList.ImageStream")));
            this.LargeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.LargeImageList.Images.SetKeyName(0, "jen.ico");
            this.LargeImageList.Images.SetKeyName(1, "boxclose.png");
            this.LargeImageList.Images.SetKeyName(2, "boxopen.png");
            // 
            // TabPageExplorer
            // 
            this.TabPageExplorer.Controls.Add(this.ButtonUp);
            this.TabPageExplorer.Controls.Add(this.ComboBoxPath);
            this.TabPageExplorer.Controls.Add(this.ListViewDir);
            this.TabPageExplorer.Location = new System.Drawing.Point(4, 21);
            this.TabPageExplorer.Name = "TabPageExplorer";
            this.TabPageExplorer.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageExplorer.Size = new System.Drawing.Size(338, 389);
            this.TabPageExplorer.TabIndex = 1;
            this.TabPageExplorer.Text = "FileExplorer";
            this.TabPageExplorer.UseVisualStyleBackColor = true;
            // 
            // ButtonUp
            // 
            this.ButtonUp.FlatAppearance.BorderSize = 0;
            this.ButtonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonUp.Image = global::FenleVo.Properties.Resources.up;
            this.ButtonUp.Location = new System.Drawing.Point(307, 5);
            this.ButtonUp.Name = "ButtonUp";
            this.ButtonUp.Size = new System.Drawing.Size(25, 23);
            this.ButtonUp.TabIndex = 5;
            this.ButtonUp.UseVisualStyleBackColor = true;
            this.ButtonUp.Click += new System.EventHandler(this.ButtonUp_Click);
            // 
            // ComboBoxPath
            // 
            this.ComboBoxPath.FormattingEnabled = true;
            this.ComboBoxPath.Location = new System.Drawing.Point(3, 7);
            this.ComboBoxPath.Name = "ComboBoxPath";
            this.ComboBoxPath.Size = new System.Drawing.Size(298, 20);
            this.ComboBoxPath.TabIndex = 4;
            this.ComboBoxPath.DropDownClosed += new System.EventHandler(this.ComboBoxPath_DropDownClosed);
            // 
            // SplitContainerMain
            // 
            this.SplitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainerMain.Location = new System.Drawing.Point(0, 60);
            this.SplitContainerMain.Name = "SplitContainerMain";
            // 
            // SplitContainerMain.Panel1
            // 
            this.SplitContainerMain.Panel1.Controls.Add(this.TabControlBrowser);
            // 
            // SplitContainerMain.Panel2
            // 
            this.SplitContainerMain.Panel2.Controls.Add(this.ListViewFile);
            this.SplitContainerMain.Size = new System.Drawing.Size(712, 414);
            this.SplitContainerMain.SplitterDistance = 346;
            this.SplitContainerMain.TabIndex = 5;
            // 
            // ListViewFile
            // 
            this.ListViewFile.AllowDrop = true;
            this.ListViewFile.BackColor = System.Drawing.Color.LightGray;
            this.ListViewFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.ListViewFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewFile.FullRowSelect = true;
            this.ListViewFile.Location = new System.Drawing.Point(0, 0);
            this.ListViewFile.Name = "ListViewFile";
            this.ListViewFile.Size = new System.Drawing.Size(362, 414);
            this.ListViewFile.SmallImageList = this.SmallImageList;
            this.ListViewFile.TabIndex = 4;
            this.ToolTipMain.SetToolTip(this.ListViewFile, "Files in Strongbox Protected with AES256 Encryption( Military Level)");
            this.ListViewFile.UseCompatibleStateImageBehavior = false;
            this.ListViewFile.View = System.Windows.Forms.View.Details;
            this.ListViewFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewFile_MouseClick);
            this.ListViewFile.DoubleClick += new System.EventHandler(this.ListViewFile_DoubleClick);
            this.ListViewFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListViewFile_DragDrop);
            this.ListViewFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListViewFile_DragEnter);
            this.ListViewFile.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListViewFile_KeyUp);
            this.ListViewFile.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ListViewFile_ItemDrag);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 75;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Modified";
            this.columnHeader4.Width = 110;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 10);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(57, 6);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 496);
            this.Controls.Add(this.SplitContainerMain);
            this.Controls.Add(this.ToolStripMain);
            this.Controls.Add(this.StatusStripMain);
            this.Controls.Add(this.MenuStripMain);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStripMain;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RenleLio";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.StatusStripMain.ResumeLayout(false);
            this.StatusStripMain.PerformLayout();
            this.ToolStripMain.ResumeLayout(false);
            this.ToolStripMain.PerformLayout();
            this.TabControlBrowser.ResumeLayout(false);
            this.TabPageFileBox.ResumeLayout(false);
            this.TabPageExplorer.ResumeLayout(false);
            this.SplitContainerMain.Panel1.ResumeLayout(false);
            this.SplitContainerMain.Panel2.ResumeLayout(false);
            this.SplitContainerMain.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip MenuStripMain;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNew;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private System.Windows.Forms.StatusStrip StatusStripMain;
        private System.Windows.Forms.ToolStrip ToolStripMain;
        private System.Windows.Forms.ListView ListViewDir;
        private System.Windows.Forms.ColumnHeader ColumnHeaderName;
        private System.Windows.Forms.ColumnHeader ColumnHeaderSize;
        private System.Windows.Forms.ColumnHeader ColumnHeaderType;
        private System.Windows.Forms.ColumnHeader ColumnHeaderModified;
        private System.Windows.Forms.ImageList SmallImageList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolStripButtonLock;
        private System.Windows.Forms.ToolStripButton ToolStripButtonOpen;
        private System.Windows.Forms.TabControl TabControlBrowser;
        private System.Windows.Forms.TabPage TabPageFileBox;
        private System.Windows.Forms.TabPage TabPageExplorer;
        private System.Windows.Forms.SplitContainer SplitContainerMain;
        private System.Windows.Forms.ListView ListViewFile;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ComboBox ComboBoxPath;
        private System.Windows.Forms.Button ButtonUp;
        private System.Windows.Forms.ListView ListViewStrongbox;
        private System.Windows.Forms.ImageList LargeImageList;
        private System.Windows.Forms.ColumnHeader BoxName;
        private System.Windows.Forms.ColumnHeader BoxFile;
        private System.Windows.Forms.ToolStripButton ToolStripButtonNewStrongbox;
        private System.Windows.Forms.ColumnHeader BoxSize;
        private System.Windows.Forms.ToolTip ToolTipMain;
        private System.Windows.Forms.ToolStripButton ToolStripButtonDel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusText;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemWebSite;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTool;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemImport;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExport;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemBuy;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar ToolStripProgressBarMain;
    }
}
