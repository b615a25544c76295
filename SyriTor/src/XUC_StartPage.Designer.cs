namespace SyriTor
{
    partial class XUC_StartPage
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureEditMain = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditBottom = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditBottom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureEditMain
            // 
            this.pictureEditMain.EditValue = global::SyriTor.Properties.Resources.startpage;
            this.pictureEditMain.Location = new System.Drawing.Point(73, 0);
            this.pictureEditMain.Name = "pictureEditMain";
            this.pictureEditMain.Properties.AllowFocused = false;
            this.pictureEditMain.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditMain.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditMain.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditMain.Properties.ShowMenu = false;
            this.pictureEditMain.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditMain.Size = new System.Drawing.Size(840, 590);
            this.pictureEditMain.TabIndex = 0;
            // 
            // pictureEditBottom
            // 
            this.pictureEditBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureEditBottom.EditValue = global::SyriTor.Properties.Resources.Bottom;
            this.pictureEditBottom.Location = new System.Drawing.Point(0, 460);
            this.pictureEditBottom.Name = "pictureEditBottom";
            this.pictureEditBottom.Properties.AllowFocused = false;
            this.pictureEditBottom.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.pictureEditBottom.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditBottom.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditBottom.Properties.ShowMenu = false;
            this.pictureEditBottom.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.StretchHorizontal;
            this.pictureEditBottom.Size = new System.Drawing.Size(939, 69);
            this.pictureEditBottom.TabIndex = 1;
            // 
            // XUC_StartPage
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pictureEditBottom);
            this.Controls.Add(this.pictureEditMain);
            this.Name = "XUC_StartPage";
            this.Size = new System.Drawing.Size(939, 529);
            this.SizeChanged += new System.EventHandler(this.XUC_StartPage_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditBottom.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit pictureEditMain;
        private DevExpress.XtraEditors.PictureEdit pictureEditBottom;
        private DevExpress.XtraEditors.PictureEdit pictureEditSelect;
        private DevExpress.XtraEditors.PictureEdit pictureEditSchedule;
        private DevExpress.XtraEditors.LabelControl labelPC;
        private DevExpress.XtraEditors.LabelControl labelUSB;
        private DevExpress.XtraEditors.LabelControl labelClient;
        private TransParentRichText textExplain;
        private TransParentRichText editExplain;
        private TransParentRichText scheduleExplain;
    }
}
