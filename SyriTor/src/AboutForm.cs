using System;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The menu's About dialog: the program's name and the version in Version.txt beside the exe
    /// (the file the updater keeps current).
    /// </summary>
    public class AboutForm : Form
    {
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnOK;

        public AboutForm()
        {
            InitializeComponent();
            this.Text = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemAbout");
            btnOK.Text = MainForm.GetString("RegisterForm.Yes");

            string versionFile = Application.StartupPath + "\\Version.txt";
            if (File.Exists(versionFile))
            {
                lblVersion.Text = string.Format(MainForm.GetString("AboutForm.lblVersion"), File.ReadAllText(versionFile).Trim());
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(20, 20);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(260, 30);
            this.lblProduct.Text = "SyriTor";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(20, 58);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(260, 20);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(205, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(300, 132);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
