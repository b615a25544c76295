namespace SyriTor
{
    partial class MessageBoxB
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.peCancel = new DevExpress.XtraEditors.PictureEdit();
            this.peOK = new DevExpress.XtraEditors.PictureEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(295, 36);
            this.panelControl1.TabIndex = 0;
            this.panelControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControl1_Paint);
            this.panelControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControl1_MouseDown);
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(242, 0);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.panelBottom);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.panelControl1);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(295, 182);
            this.panelControl2.TabIndex = 6;
            this.panelControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControl2_Paint);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.panelBottom.Controls.Add(this.peCancel);
            this.panelBottom.Controls.Add(this.peOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 140);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(295, 42);
            this.panelBottom.TabIndex = 6;
            // 
            // peCancel
            // 
            this.peCancel.EditValue = SyriTor.Properties.Resources.no_cn;
            this.peCancel.Location = new System.Drawing.Point(212, 6);
            this.peCancel.Name = "peCancel";
            this.peCancel.Properties.AllowFocused = false;
            this.peCancel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peCancel.Properties.Appearance.Options.UseBackColor = true;
            this.peCancel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peCancel.Properties.ShowMenu = false;
            this.peCancel.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peCancel.Size = new System.Drawing.Size(80, 30);
            this.peCancel.TabIndex = 27;
            this.peCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peCancel_MouseClick);
            this.peCancel.MouseEnter += new System.EventHandler(this.peCancel_MouseEnter);
            this.peCancel.MouseLeave += new System.EventHandler(this.peCancel_MouseLeave);
            // 
            // peOK
            // 
            this.peOK.EditValue = SyriTor.Properties.Resources.yes_cn;
            this.peOK.Location = new System.Drawing.Point(126, 6);
            this.peOK.Name = "peOK";
            this.peOK.Properties.AllowFocused = false;
            this.peOK.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peOK.Properties.Appearance.Options.UseBackColor = true;
            this.peOK.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peOK.Properties.ShowMenu = false;
            this.peOK.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peOK.Size = new System.Drawing.Size(80, 30);
            this.peOK.TabIndex = 26;
            this.peOK.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peOK_MouseClick);
            this.peOK.MouseEnter += new System.EventHandler(this.peOK_MouseEnter);
            this.peOK.MouseLeave += new System.EventHandler(this.peOK_MouseLeave);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.LineColor = System.Drawing.Color.White;
            this.labelControl1.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            this.labelControl1.LineStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            this.labelControl1.Location = new System.Drawing.Point(30, 54);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(229, 18);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "labelControl1";
            // 
            // MessageBoxB
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(295, 182);
            this.Controls.Add(this.panelControl2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = SyriTor.Properties.Resources.Androidlogo;
            this.Name = "MessageBoxB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MessageBoxB";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MessageBoxB_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Panel panelBottom;
        private DevExpress.XtraEditors.PictureEdit peCancel;
        private DevExpress.XtraEditors.PictureEdit peOK;
    }
}
