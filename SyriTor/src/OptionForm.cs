using System;
using System.Drawing;
using System.Windows.Forms;
using SyriTor.Properties;

namespace SyriTor
{
    /// <summary>
    /// The menu's Options dialog: the defaults a picture takes when it is added to a program, its
    /// duration in seconds (Settings.DefaultImageInterval) and its transition effect
    /// (Settings.DefaultSlideMode, shown as its Transfer_Mode_NN icon). OK keeps them in the
    /// settings, which MainForm_FormClosing saves; Cancel leaves them.
    /// </summary>
    public class OptionForm : Form
    {
        private System.Windows.Forms.Label lblImageInterval;
        private System.Windows.Forms.NumericUpDown numImageInterval;
        private System.Windows.Forms.Label lblSlideMode;
        private System.Windows.Forms.NumericUpDown numSlideMode;
        private System.Windows.Forms.PictureBox peSlideMode;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private string m_LanguagePrefix = "OptionForm.";

        public OptionForm()
        {
            InitializeComponent();
            ApplyLanguage();
            numImageInterval.Value = Settings.Default.DefaultImageInterval;
            numSlideMode.Value = Settings.Default.DefaultSlideMode;
            numSlideMode_ValueChanged(numSlideMode, EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblImageInterval = new System.Windows.Forms.Label();
            this.numImageInterval = new System.Windows.Forms.NumericUpDown();
            this.lblSlideMode = new System.Windows.Forms.Label();
            this.numSlideMode = new System.Windows.Forms.NumericUpDown();
            this.peSlideMode = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numImageInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSlideMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peSlideMode)).BeginInit();
            this.SuspendLayout();
            // 
            // lblImageInterval
            // 
            this.lblImageInterval.Location = new System.Drawing.Point(20, 24);
            this.lblImageInterval.Name = "lblImageInterval";
            this.lblImageInterval.Size = new System.Drawing.Size(180, 20);
            // 
            // numImageInterval
            // 
            this.numImageInterval.Location = new System.Drawing.Point(210, 22);
            this.numImageInterval.Maximum = new decimal(new int[] { 86399, 0, 0, 0 });
            this.numImageInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numImageInterval.Name = "numImageInterval";
            this.numImageInterval.Size = new System.Drawing.Size(80, 21);
            this.numImageInterval.TabIndex = 0;
            // 
            // lblSlideMode
            // 
            this.lblSlideMode.Location = new System.Drawing.Point(20, 66);
            this.lblSlideMode.Name = "lblSlideMode";
            this.lblSlideMode.Size = new System.Drawing.Size(180, 20);
            // 
            // numSlideMode
            // 
            this.numSlideMode.Location = new System.Drawing.Point(210, 64);
            this.numSlideMode.Maximum = new decimal(new int[] { 27, 0, 0, 0 });
            this.numSlideMode.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSlideMode.Name = "numSlideMode";
            this.numSlideMode.Size = new System.Drawing.Size(80, 21);
            this.numSlideMode.TabIndex = 1;
            this.numSlideMode.ValueChanged += new System.EventHandler(this.numSlideMode_ValueChanged);
            // 
            // peSlideMode
            // 
            this.peSlideMode.Location = new System.Drawing.Point(300, 58);
            this.peSlideMode.Name = "peSlideMode";
            this.peSlideMode.Size = new System.Drawing.Size(32, 32);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(176, 116);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            // 
            // OptionForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(352, 156);
            this.Controls.Add(this.lblImageInterval);
            this.Controls.Add(this.numImageInterval);
            this.Controls.Add(this.lblSlideMode);
            this.Controls.Add(this.numSlideMode);
            this.Controls.Add(this.peSlideMode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numImageInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSlideMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peSlideMode)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private void ApplyLanguage()
        {
            this.Text = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemOptions");
            lblImageInterval.Text = MainForm.GetString(m_LanguagePrefix + lblImageInterval.Name);
            lblSlideMode.Text = MainForm.GetString(m_LanguagePrefix + lblSlideMode.Name);
            btnOK.Text = MainForm.GetString("RegisterForm.Yes");
            btnCancel.Text = MainForm.GetString("RegisterForm.No");
        }

        /// <summary>
        /// Shows the icon the playlist grids show for the mode, e.g. 3 gives Transfer_Mode_03.
        /// </summary>
        private void numSlideMode_ValueChanged(object sender, EventArgs e)
        {
            peSlideMode.Image = (Image)Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", (int)numSlideMode.Value));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.Default.DefaultImageInterval = (int)numImageInterval.Value;
            Settings.Default.DefaultSlideMode = (int)numSlideMode.Value;
        }
    }
}
