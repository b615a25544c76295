namespace SyriTor
{
    partial class XUC_MediaEditArea_Video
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
            this.panelControlRightMain = new DevExpress.XtraEditors.PanelControl();
            this.panelControlRightBottom = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControlMain = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControlRightTop = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditTitle = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightMain)).BeginInit();
            this.panelControlRightMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightBottom)).BeginInit();
            this.panelControlRightBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightTop)).BeginInit();
            this.panelControlRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditTitle.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlRightMain
            // 
            this.panelControlRightMain.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panelControlRightMain.Appearance.Options.UseBackColor = true;
            this.panelControlRightMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightMain.Controls.Add(this.panelControlRightBottom);
            this.panelControlRightMain.Controls.Add(this.panelControlRightTop);
            this.panelControlRightMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlRightMain.Location = new System.Drawing.Point(0, 0);
            this.panelControlRightMain.Name = "panelControlRightMain";
            this.panelControlRightMain.Size = new System.Drawing.Size(387, 403);
            this.panelControlRightMain.TabIndex = 2;
            // 
            // panelControlRightBottom
            // 
            this.panelControlRightBottom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlRightBottom.Appearance.Options.UseBackColor = true;
            this.panelControlRightBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightBottom.Controls.Add(this.xtraScrollableControlMain);
            this.panelControlRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlRightBottom.Location = new System.Drawing.Point(0, 48);
            this.panelControlRightBottom.Name = "panelControlRightBottom";
            this.panelControlRightBottom.Size = new System.Drawing.Size(387, 355);
            this.panelControlRightBottom.TabIndex = 2;
            this.panelControlRightBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlRightBottom_Paint);
            // 
            // xtraScrollableControlMain
            // 
            this.xtraScrollableControlMain.AllowDrop = true;
            this.xtraScrollableControlMain.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControlMain.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlMain.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlMain.Name = "xtraScrollableControlMain";
            this.xtraScrollableControlMain.Size = new System.Drawing.Size(387, 355);
            this.xtraScrollableControlMain.TabIndex = 2;
            // 
            // panelControlRightTop
            // 
            this.panelControlRightTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlRightTop.Appearance.Options.UseBackColor = true;
            this.panelControlRightTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightTop.Controls.Add(this.pictureEditTitle);
            this.panelControlRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlRightTop.Location = new System.Drawing.Point(0, 0);
            this.panelControlRightTop.Name = "panelControlRightTop";
            this.panelControlRightTop.Size = new System.Drawing.Size(387, 48);
            this.panelControlRightTop.TabIndex = 1;
            this.panelControlRightTop.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlRightTop_Paint);
            // 
            // pictureEditTitle
            // 
            this.pictureEditTitle.EditValue = global::SyriTor.Properties.Resources.tips;
            this.pictureEditTitle.Location = new System.Drawing.Point(10, 8);
            this.pictureEditTitle.Name = "pictureEditTitle";
            this.pictureEditTitle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditTitle.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditTitle.Properties.ShowMenu = false;
            this.pictureEditTitle.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditTitle.Size = new System.Drawing.Size(32, 32);
            this.pictureEditTitle.TabIndex = 0;
            // 
            // XUC_MediaEditArea_Video
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelControlRightMain);
            this.Name = "XUC_MediaEditArea_Video";
            this.Size = new System.Drawing.Size(387, 403);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightMain)).EndInit();
            this.panelControlRightMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightBottom)).EndInit();
            this.panelControlRightBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightTop)).EndInit();
            this.panelControlRightTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditTitle.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControlRightMain;
        private DevExpress.XtraEditors.PanelControl panelControlRightTop;
        private DevExpress.XtraEditors.PanelControl panelControlRightBottom;
        public DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlMain;
        private DevExpress.XtraEditors.PictureEdit pictureEditTitle;
    }
}
