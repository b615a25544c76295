namespace SyriTor
{
    partial class XUC_Radio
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picRadioLoop = new DevExpress.XtraEditors.PictureEdit();
            this.pnlRadioLoop = new DevExpress.XtraEditors.PanelControl();
            this.lblRadioLoopText = new DevExpress.XtraEditors.LabelControl();
            this.pnlRadioTimer = new DevExpress.XtraEditors.PanelControl();
            this.lblRadioTimerText = new DevExpress.XtraEditors.LabelControl();
            this.picRadioTimer = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.picRadioLoop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRadioLoop)).BeginInit();
            this.pnlRadioLoop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRadioTimer)).BeginInit();
            this.pnlRadioTimer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRadioTimer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // picRadioLoop
            // 
            this.picRadioLoop.Dock = System.Windows.Forms.DockStyle.Left;
            this.picRadioLoop.EditValue = global::SyriTor.Properties.Resources.checkFalse;
            this.picRadioLoop.Location = new System.Drawing.Point(0, 0);
            this.picRadioLoop.Name = "picRadioLoop";
            this.picRadioLoop.Properties.AllowFocused = false;
            this.picRadioLoop.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picRadioLoop.Properties.Appearance.Options.UseBackColor = true;
            this.picRadioLoop.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picRadioLoop.Properties.ShowMenu = false;
            this.picRadioLoop.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.picRadioLoop.Size = new System.Drawing.Size(36, 27);
            this.picRadioLoop.TabIndex = 0;
            this.picRadioLoop.Tag = "Loop";
            this.picRadioLoop.Click += new System.EventHandler(this.picRadioLoop_Click);
            // 
            // pnlRadioLoop
            // 
            this.pnlRadioLoop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadioLoop.Appearance.Options.UseBackColor = true;
            this.pnlRadioLoop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRadioLoop.Controls.Add(this.lblRadioLoopText);
            this.pnlRadioLoop.Controls.Add(this.picRadioLoop);
            this.pnlRadioLoop.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRadioLoop.Location = new System.Drawing.Point(0, 0);
            this.pnlRadioLoop.Name = "pnlRadioLoop";
            this.pnlRadioLoop.Size = new System.Drawing.Size(169, 27);
            this.pnlRadioLoop.TabIndex = 2;
            // 
            // lblRadioLoopText
            // 
            this.lblRadioLoopText.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblRadioLoopText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRadioLoopText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblRadioLoopText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRadioLoopText.Location = new System.Drawing.Point(36, 0);
            this.lblRadioLoopText.Name = "lblRadioLoopText";
            this.lblRadioLoopText.Size = new System.Drawing.Size(133, 27);
            this.lblRadioLoopText.TabIndex = 1;
            this.lblRadioLoopText.Text = "labelControl1";
            // 
            // pnlRadioTimer
            // 
            this.pnlRadioTimer.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlRadioTimer.Appearance.Options.UseBackColor = true;
            this.pnlRadioTimer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRadioTimer.Controls.Add(this.lblRadioTimerText);
            this.pnlRadioTimer.Controls.Add(this.picRadioTimer);
            this.pnlRadioTimer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRadioTimer.Location = new System.Drawing.Point(169, 0);
            this.pnlRadioTimer.Name = "pnlRadioTimer";
            this.pnlRadioTimer.Size = new System.Drawing.Size(169, 27);
            this.pnlRadioTimer.TabIndex = 3;
            // 
            // lblRadioTimerText
            // 
            this.lblRadioTimerText.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblRadioTimerText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRadioTimerText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblRadioTimerText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRadioTimerText.Location = new System.Drawing.Point(36, 0);
            this.lblRadioTimerText.Name = "lblRadioTimerText";
            this.lblRadioTimerText.Size = new System.Drawing.Size(133, 27);
            this.lblRadioTimerText.TabIndex = 1;
            this.lblRadioTimerText.Text = "labelControl1";
            // 
            // picRadioTimer
            // 
            this.picRadioTimer.Dock = System.Windows.Forms.DockStyle.Left;
            this.picRadioTimer.EditValue = global::SyriTor.Properties.Resources.checkFalse;
            this.picRadioTimer.Location = new System.Drawing.Point(0, 0);
            this.picRadioTimer.Name = "picRadioTimer";
            this.picRadioTimer.Properties.AllowFocused = false;
            this.picRadioTimer.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picRadioTimer.Properties.Appearance.Options.UseBackColor = true;
            this.picRadioTimer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picRadioTimer.Properties.ShowMenu = false;
            this.picRadioTimer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.picRadioTimer.Size = new System.Drawing.Size(36, 27);
            this.picRadioTimer.TabIndex = 0;
            this.picRadioTimer.Tag = "Timer";
            this.picRadioTimer.Click += new System.EventHandler(this.picRadioLoop_Click);
            // 
            // XUC_Radio
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlRadioTimer);
            this.Controls.Add(this.pnlRadioLoop);
            this.Name = "XUC_Radio";
            this.Size = new System.Drawing.Size(338, 27);
            ((System.ComponentModel.ISupportInitialize)(this.picRadioLoop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRadioLoop)).EndInit();
            this.pnlRadioLoop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRadioTimer)).EndInit();
            this.pnlRadioTimer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picRadioTimer.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit picRadioLoop;
        private DevExpress.XtraEditors.PanelControl pnlRadioLoop;
        private DevExpress.XtraEditors.LabelControl lblRadioLoopText;
        private DevExpress.XtraEditors.PanelControl pnlRadioTimer;
        private DevExpress.XtraEditors.LabelControl lblRadioTimerText;
        private DevExpress.XtraEditors.PictureEdit picRadioTimer;
    }
}
