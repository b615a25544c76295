using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace SyriTor
{
    public class MediaPreview : DevExpress.XtraEditors.XtraForm
    {
        private const int CS_DropSHADOW = 131072;
        private const int GCL_STYLE = (-26);

        private string m_MediaFile;                 // 多媒体文件路径
        private int m_MediaType;                    // 多媒体文件类型：0-Video  1-Image
        private int m_ScreenType;                   // 多媒体终端类型：0-监视器  1-手机

        [DllImport("user32.dll", EntryPoint = "SetClassLong", CharSet = CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "GetClassLong", CharSet = CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);
        // Methods
        public MediaPreview(string file, int mediaType, int screenType)
        {
            this.InitializeComponent();

            this.m_MediaFile = file;
            this.m_MediaType = mediaType;
            this.m_ScreenType = screenType;

            if (m_ScreenType == 1)
            {
                this.Width = 360;
                this.Height = 640 + panelControlTop.Height;

                labelControlTitle.Location = new Point(
                    (panelControlTop.Width - labelControlTitle.Width) / 2, 
                    labelControlTitle.Location.Y
                );

                xuC_UserTemplate_CloseBtn1.Location = new Point(panelControlTop.Width - 62, 0);
            }

            this.ApplyLanguage();
            this.PlayMediaFile();
        }

        // Fields
        private IContainer components = null;
        private PanelControl panelControlTop;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private PanelControl panelControlContain;
        private PictureEdit pictureEditShowImg;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private LabelControl labelControlTitle;
        private PictureEdit peTitle;

        // Methods
        private void ApplyLanguage()
        {
            this.Text = MainForm.GetString("MediaPreview.Name");
            this.labelControlTitle.Text = MainForm.GetString("MediaPreview." + labelControlTitle.Name);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPreview));
            this.panelControlTop = new DevExpress.XtraEditors.PanelControl();
            this.peTitle = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlTitle = new DevExpress.XtraEditors.LabelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panelControlContain = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditShowImg = new DevExpress.XtraEditors.PictureEdit();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).BeginInit();
            this.panelControlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlContain)).BeginInit();
            this.panelControlContain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditShowImg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlTop
            // 
            this.panelControlTop.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panelControlTop.Appearance.Options.UseBackColor = true;
            this.panelControlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTop.Controls.Add(this.peTitle);
            this.panelControlTop.Controls.Add(this.labelControlTitle);
            this.panelControlTop.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelControlTop.Name = "panelControlTop";
            this.panelControlTop.Size = new System.Drawing.Size(800, 36);
            this.panelControlTop.TabIndex = 3;
            this.panelControlTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControlTop_MouseDown);
            // 
            // peTitle
            // 
            this.peTitle.EditValue = SyriTor.Properties.Resources.previewIco;
            this.peTitle.Location = new System.Drawing.Point(12, 3);
            this.peTitle.Name = "peTitle";
            this.peTitle.Properties.AllowFocused = false;
            this.peTitle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peTitle.Properties.Appearance.Options.UseBackColor = true;
            this.peTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peTitle.Properties.ShowMenu = false;
            this.peTitle.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peTitle.Size = new System.Drawing.Size(32, 30);
            this.peTitle.TabIndex = 5;
            // 
            // labelControlTitle
            // 
            this.labelControlTitle.Appearance.Font = new System.Drawing.Font("YouYuan", 18F);
            this.labelControlTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControlTitle.Location = new System.Drawing.Point(355, 6);
            this.labelControlTitle.Name = "labelControlTitle";
            this.labelControlTitle.Size = new System.Drawing.Size(84, 24);
            this.labelControlTitle.TabIndex = 1;
            this.labelControlTitle.Text = "Preview";
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(738, 0);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            // 
            // panelControlContain
            // 
            this.panelControlContain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlContain.Controls.Add(this.pictureEditShowImg);
            this.panelControlContain.Controls.Add(this.axWindowsMediaPlayer1);
            this.panelControlContain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlContain.Location = new System.Drawing.Point(0, 36);
            this.panelControlContain.Name = "panelControlContain";
            this.panelControlContain.Size = new System.Drawing.Size(800, 467);
            this.panelControlContain.TabIndex = 4;
            // 
            // pictureEditShowImg
            // 
            this.pictureEditShowImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEditShowImg.Location = new System.Drawing.Point(0, 0);
            this.pictureEditShowImg.Name = "pictureEditShowImg";
            this.pictureEditShowImg.Properties.AllowFocused = false;
            this.pictureEditShowImg.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditShowImg.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditShowImg.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditShowImg.Properties.ShowMenu = false;
            this.pictureEditShowImg.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditShowImg.Size = new System.Drawing.Size(800, 467);
            this.pictureEditShowImg.TabIndex = 0;
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 0);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(800, 467);
            this.axWindowsMediaPlayer1.TabIndex = 1;
            // 
            // MediaPreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(800, 503);
            this.Controls.Add(this.panelControlContain);
            this.Controls.Add(this.panelControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MediaPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MediaPreview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MediaPreview_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).EndInit();
            this.panelControlTop.ResumeLayout(false);
            this.panelControlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlContain)).EndInit();
            this.panelControlContain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditShowImg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.ResumeLayout(false);

        }

        private void PlayMediaFile()
        {
            if (m_MediaType == 0)		// video
            {
                this.pictureEditShowImg.Visible = false;
                this.axWindowsMediaPlayer1.Visible = true;

                this.axWindowsMediaPlayer1.uiMode = "none";		    // 不显示控制面板
                this.axWindowsMediaPlayer1.fullScreen = false;	    // 禁用自动全屏
                this.axWindowsMediaPlayer1.stretchToFit = true;		// 按控件大小拉伸图像
                this.axWindowsMediaPlayer1.URL = this.m_MediaFile;
                this.axWindowsMediaPlayer1.Ctlcontrols.play();		// 开始播放
            }

            if (m_MediaType == 1)		// image
            {
                this.pictureEditShowImg.Visible = true;
                this.axWindowsMediaPlayer1.Visible = false;

                this.pictureEditShowImg.Image = Image.FromFile(m_MediaFile);
            }
        }

        private void MediaPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            axWindowsMediaPlayer1.Ctlcontrols.stop();				// 停止播放
            this.axWindowsMediaPlayer1.Dispose();
        }

        private void panelControlTop_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MOVE = 0xF010;
            win32.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + 2, 0);
        }
    }
}
