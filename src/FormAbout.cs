/*
 * Shows a fixed-size About dialog with the program name, the version from
 * Application.ProductVersion, and a registration line chosen by FormReg.K3: the FormReg.RegName
 * text when it is true, an unregistered notice otherwise. OK or Enter closes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FenleVo
{
    /// <summary>
    /// About form.
    /// </summary>
    public class FormAbout : Form
    {
        private Label LabelName;
        private Label LabelVersion;
        private Label LabelReg;
        private Button ButtonOK;

        public FormAbout()
        {
            InitializeComponent();
            this.LabelVersion.Text = "Version " + Application.ProductVersion;
            if (FormReg.K3)
            {
                this.LabelReg.Text = "Registered to: " + FormReg.RegName;
            }
            else
            {
                this.LabelReg.Text = "Unregistered Edition";
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LabelName = new Label();
            this.LabelVersion = new Label();
            this.LabelReg = new Label();
            this.ButtonOK = new Button();
            this.SuspendLayout();
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new Point(12, 12);
            this.LabelName.Name = "LabelName";
            this.LabelName.Text = "RenleLio";
            // 
            // LabelVersion
            // 
            this.LabelVersion.AutoSize = true;
            this.LabelVersion.Location = new Point(12, 34);
            this.LabelVersion.Name = "LabelVersion";
            // 
            // LabelReg
            // 
            this.LabelReg.AutoSize = true;
            this.LabelReg.Location = new Point(12, 56);
            this.LabelReg.Name = "LabelReg";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new Point(205, 80);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // FormAbout
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 112);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.LabelReg);
            this.Controls.Add(this.LabelVersion);
            this.Controls.Add(this.LabelName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About RenleLio";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
