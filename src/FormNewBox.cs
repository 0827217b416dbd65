/*
 * Gathers a box name, a file path, a password with its confirmation and an optional prompt, then
 * hands them to FormMain.CreateNewStrongbox. The IsImport flag set at construction picks the title
 * and the browse dialog: open an existing file, or choose where to save a new one. It also decides
 * whether the file must already exist. Every check, and CreateNewStrongbox itself, runs inside one
 * try, so any failure becomes a message box and the dialog stays open for correction.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace FenleVo
{
    /// <summary>
    /// Form to create a new Strongbox or import an existing one.
    /// </summary>
    public class FormNewBox : Form
    {
        private Label LabelName;
        private TextBox TextBoxName;
        private Label LabelFile;
        private TextBox TextBoxFile;
        private Button ButtonBrowse;
        private Label LabelPWD;
        private TextBox TextBoxPWD;
        private Label LabelConfirm;
        private TextBox TextBoxConfirm;
        private Label LabelPrompt;
        private TextBox TextBoxPrompt;
        private Button ButtonOK;
        private Button ButtonCancel;

        private FormMain MainForm;
        /// <summary>
        /// Fixed for the form's lifetime; ButtonBrowse_Click and ButtonOK_Click both branch on it.
        /// </summary>
        private bool IsImport;

        /// <summary>
        /// Form to create a new Strongbox or import an existing one.
        /// </summary>
        /// <param name="owner">Main form that registers the Strongbox.</param>
        /// <param name="IsImport">If true, import an existing Strongbox file.</param>
        public FormNewBox(FormMain owner, bool IsImport)
        {
            InitializeComponent();
            this.MainForm = owner;
            this.IsImport = IsImport;
            this.Text = IsImport ? "Import Strongbox" : "New Strongbox";
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            FileDialog fd;
            if (IsImport)
            {
                fd = new OpenFileDialog();
            }
            else
            {
                fd = new SaveFileDialog();
            }
            fd.Filter = "Janus Strongbox File(*.sbox) | *.sbox";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                this.TextBoxFile.Text = fd.FileName;
            }
            // The dialog is disposed whether or not a file was chosen.
            fd.Dispose();
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                string BoxName = this.TextBoxName.Text;
                // An empty name, or one that the owner's IsAvailableName rejects, stops here
                // before any file or password check runs.
                if (string.IsNullOrEmpty(BoxName) || !MainForm.IsAvailableName(BoxName))
                {
                    throw new Exception("Strongbox Name \"" + BoxName + "\" is illegal or already used!");
                }
                string LongFileName = this.TextBoxFile.Text;
                if (string.IsNullOrEmpty(LongFileName))
                {
                    throw new Exception("Please select the Strongbox file!");
                }
                // Only an import requires the file to exist; for a new box the path may name a
                // file that is not yet created.
                if (IsImport && !File.Exists(LongFileName))
                {
                    throw new Exception("Strongbox file \"" + LongFileName + "\" does not exist!");
                }
                string pwd = this.TextBoxPWD.Text;
                if (string.IsNullOrEmpty(pwd))
                {
                    throw new Exception("Please input protection password!");
                }
                if (pwd != this.TextBoxConfirm.Text)
                {
                    throw new Exception("The confirmed password is different!");
                }
                // The prompt text is passed on exactly as typed and may be empty, since no check
                // covers it.
                MainForm.CreateNewStrongbox(BoxName, LongFileName, pwd, this.TextBoxPrompt.Text, IsImport);
                this.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LabelName = new Label();
            this.TextBoxName = new TextBox();
            this.LabelFile = new Label();
            this.TextBoxFile = new TextBox();
            this.ButtonBrowse = new Button();
            this.LabelPWD = new Label();
            this.TextBoxPWD = new TextBox();
            this.LabelConfirm = new Label();
            this.TextBoxConfirm = new TextBox();
            this.LabelPrompt = new Label();
            this.TextBoxPrompt = new TextBox();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.SuspendLayout();
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new Point(11, 13);
            this.LabelName.Name = "LabelName";
            this.LabelName.Text = "Name:";
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new Point(78, 9);
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new Size(200, 21);
            this.TextBoxName.TabIndex = 0;
            // 
            // LabelFile
            // 
            this.LabelFile.AutoSize = true;
            this.LabelFile.Location = new Point(11, 40);
            this.LabelFile.Name = "LabelFile";
            this.LabelFile.Text = "File:";
            // 
            // TextBoxFile
            // 
            this.TextBoxFile.Location = new Point(78, 36);
            this.TextBoxFile.Name = "TextBoxFile";
            this.TextBoxFile.Size = new Size(166, 21);
            this.TextBoxFile.TabIndex = 1;
            // 
            // ButtonBrowse
            // 
            this.ButtonBrowse.Location = new Point(248, 35);
            this.ButtonBrowse.Name = "ButtonBrowse";
            this.ButtonBrowse.Size = new Size(30, 23);
            this.ButtonBrowse.TabIndex = 2;
            this.ButtonBrowse.Text = "...";
            this.ButtonBrowse.UseVisualStyleBackColor = true;
            this.ButtonBrowse.Click += new EventHandler(this.ButtonBrowse_Click);
            // 
            // LabelPWD
            // 
            this.LabelPWD.AutoSize = true;
            this.LabelPWD.Location = new Point(11, 67);
            this.LabelPWD.Name = "LabelPWD";
            this.LabelPWD.Text = "Password:";
            // 
            // TextBoxPWD
            // 
            this.TextBoxPWD.Location = new Point(78, 63);
            this.TextBoxPWD.Name = "TextBoxPWD";
            this.TextBoxPWD.PasswordChar = '*';
            this.TextBoxPWD.Size = new Size(200, 21);
            this.TextBoxPWD.TabIndex = 3;
            // 
            // LabelConfirm
            // 
            this.LabelConfirm.AutoSize = true;
            this.LabelConfirm.Location = new Point(11, 94);
            this.LabelConfirm.Name = "LabelConfirm";
            this.LabelConfirm.Text = "Confirm:";
            // 
            // TextBoxConfirm
            // 
            this.TextBoxConfirm.Location = new Point(78, 90);
            this.TextBoxConfirm.Name = "TextBoxConfirm";
            this.TextBoxConfirm.PasswordChar = '*';
            this.TextBoxConfirm.Size = new Size(200, 21);
            this.TextBoxConfirm.TabIndex = 4;
            // 
            // LabelPrompt
            // 
            this.LabelPrompt.AutoSize = true;
            this.LabelPrompt.Location = new Point(11, 121);
            this.LabelPrompt.Name = "LabelPrompt";
            this.LabelPrompt.Text = "Prompt:";
            // 
            // TextBoxPrompt
            // 
            this.TextBoxPrompt.Location = new Point(78, 117);
            this.TextBoxPrompt.Name = "TextBoxPrompt";
            this.TextBoxPrompt.Size = new Size(200, 21);
            this.TextBoxPrompt.TabIndex = 5;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new Point(78, 146);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 6;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new Point(203, 146);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 7;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // FormNewBox
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 178);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.TextBoxPrompt);
            this.Controls.Add(this.LabelPrompt);
            this.Controls.Add(this.TextBoxConfirm);
            this.Controls.Add(this.LabelConfirm);
            this.Controls.Add(this.TextBoxPWD);
            this.Controls.Add(this.LabelPWD);
            this.Controls.Add(this.ButtonBrowse);
            this.Controls.Add(this.TextBoxFile);
            this.Controls.Add(this.LabelFile);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.LabelName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
