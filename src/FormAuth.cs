/*
 * Collects a password and keeps the entered text in the static Password field, so a caller reads
 * the result from FormAuth.Password after the dialog closes, not from the form. Cancel empties
 * that field, and each new instance overwrites the static Prompt. Enc turns a password into an AES
 * key by hashing it, then encrypts or decrypts a whole file in memory.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Drawing;

namespace FenleVo
{
    /// <summary>
    /// Password-prompted form.
    /// </summary>
    public class FormAuth : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox TextBoxPWD;
        private Label LabelPWD;
        private Button ButtonOK;
        private Button ButtonCancel;
        private LinkLabel linkLabelPrompt;

        /// <summary>
        /// Password to access sensitive data.
        /// </summary>
        public static string Password = "";

        /// <summary>
        /// Password prompt.
        /// </summary>
        public static string Prompt = "";

        /// <summary>
        /// Password-prompted form.
        /// </summary>
        /// <param name="pwdPrompt">If empty, do not show prompt link.</param>
        public FormAuth(string pwdPrompt)
        {
            InitializeComponent();
            // Prompt is static, so constructing another form replaces the text that the link of
            // any earlier form shows.
            Prompt = pwdPrompt;
            if (string.IsNullOrEmpty(Prompt))
            {
                this.linkLabelPrompt.Visible = false;
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                string pwd = this.TextBoxPWD.Text;
                if (string.IsNullOrEmpty(pwd))
                {
                    // The throw lands in the catch below, which shows the message and leaves the
                    // form open with Password still holding its previous value.
                    throw new Exception("Please input protection password!");
                }
                Password = pwd;

                this.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // OK never stores an empty string, so an empty Password is how a cancelled entry
            // differs from an accepted one.
            Password = "";
            this.Close();
        }

        private void linkLabelPrompt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show(Prompt, "Prompt");
            this.TextBoxPWD.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAuth));
            this.TextBoxPWD = new TextBox();
            this.LabelPWD = new Label();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.linkLabelPrompt = new LinkLabel();
            this.SuspendLayout();
            // 
            // TextBoxPWD
            // 
            this.TextBoxPWD.ImeMode = ImeMode.NoControl;
            this.TextBoxPWD.Location = new Point(78, 9);
            this.TextBoxPWD.Name = "TextBoxPWD";
            this.TextBoxPWD.PasswordChar = '*';
            this.TextBoxPWD.Size = new Size(200, 21);
            this.TextBoxPWD.TabIndex = 0;
            // 
            // LabelPWD
            // 
            this.LabelPWD.AutoSize = true;
            this.LabelPWD.Location = new Point(11, 13);
            this.LabelPWD.Name = "LabelPWD";
            this.LabelPWD.Size = new Size(59, 12);
            this.LabelPWD.TabIndex = 1;
            this.LabelPWD.Text = "Password:";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new Point(78, 36);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new Point(203, 36);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // linkLabelPrompt
            // 
            this.linkLabelPrompt.AutoSize = true;
            this.linkLabelPrompt.Location = new Point(14, 40);
            this.linkLabelPrompt.Name = "linkLabelPrompt";
            this.linkLabelPrompt.Size = new Size(41, 12);
            this.linkLabelPrompt.TabIndex = 6;
            this.linkLabelPrompt.TabStop = true;
            this.linkLabelPrompt.Text = "Prompt";
            this.linkLabelPrompt.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelPrompt_LinkClicked);
            // 
            // FormAuth
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 65);
            this.Controls.Add(this.linkLabelPrompt);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.LabelPWD);
            this.Controls.Add(this.TextBoxPWD);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAuth";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Input Password:";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Encrypt or decrypt file.
    /// </summary>
    class Enc
    {
        private static string GetMD5(string Source)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(Source);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] md5Buffer = md5.ComputeHash(buffer);
            return BitConverter.ToString(md5Buffer).Replace("-", "");
        }

        /// <summary>
        /// Encrypt or decrypt file in AES.
        /// </summary>
        /// <param name="SourceFileName">Input file name.</param>
        /// <param name="DestFileName">Output file name.</param>
        /// <param name="EncKey">Password the key is derived from.</param>
        /// <param name="IsEncrypt">Here to check if encrypt (true) or decrypt (not true).</param>
        public static void AESEncryptDecrypt(string SourceFileName, string DestFileName, string EncKey, bool IsEncrypt)
        {
            FileStream sourceStream = new FileStream(SourceFileName, FileMode.Open, FileAccess.Read);
            byte[] source = new byte[sourceStream.Length];
            sourceStream.Read(source, 0, (int)sourceStream.Length);
            sourceStream.Close();
            RijndaelManaged rijndael = new RijndaelManaged();
            // The key is the UTF-8 bytes of the MD5 digest written as 32 uppercase hex characters,
            // so it is always 32 bytes and RijndaelManaged runs with a 256-bit key and its default
            // 128-bit block.
            string Key = GetMD5(EncKey);
            byte[] bKey = Encoding.UTF8.GetBytes(Key);
            rijndael.Key = bKey;
            // ECB takes no IV, so the password alone reverses the transform. PKCS7 pads encrypted
            // output to the next multiple of 16 bytes: a 20-byte file becomes 32 bytes, and a
            // 32-byte file becomes 48.
            rijndael.Mode = CipherMode.ECB;
            rijndael.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform;
            if (IsEncrypt)
                transform = rijndael.CreateEncryptor();
            else
                transform = rijndael.CreateDecryptor();
            // A single TransformFinalBlock call handles the whole file, so input and output both
            // sit fully in memory.
            byte[] bResult = transform.TransformFinalBlock(source, 0, source.Length);
            FileStream resultStream = new FileStream(DestFileName, FileMode.Create, FileAccess.Write);
            resultStream.Write(bResult, 0, bResult.Length);
            resultStream.Close();
        }

    }
}
