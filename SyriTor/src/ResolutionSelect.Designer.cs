namespace SyriTor
{
    partial class ResolutionSelect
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControlResolution = new DevExpress.XtraEditors.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.labelCheckAll = new System.Windows.Forms.Label();
            this.pictureEditCheckAll = new DevExpress.XtraEditors.PictureEdit();
            this.xuC_ResolutionSelect1024 = new SyriTor.XUC_ResolutionSelect();
            this.xuC_ResolutionSelect2048 = new SyriTor.XUC_ResolutionSelect();
            this.xuC_ResolutionSelect1280 = new SyriTor.XUC_ResolutionSelect();
            this.xuC_ResolutionSelect1366 = new SyriTor.XUC_ResolutionSelect();
            this.xuC_ResolutionSelect1920 = new SyriTor.XUC_ResolutionSelect();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCheckAll.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panel1.Controls.Add(this.labelControlResolution);
            this.panel1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(369, 40);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // labelControlResolution
            // 
            this.labelControlResolution.Appearance.Font = new System.Drawing.Font("YouYuan", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelControlResolution.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlResolution.Location = new System.Drawing.Point(27, 12);
            this.labelControlResolution.Name = "labelControlResolution";
            this.labelControlResolution.Size = new System.Drawing.Size(110, 19);
            this.labelControlResolution.TabIndex = 1;
            this.labelControlResolution.Text = "Resolution";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.xuC_ResolutionSelect1024);
            this.panel2.Controls.Add(this.xuC_ResolutionSelect2048);
            this.panel2.Controls.Add(this.xuC_ResolutionSelect1280);
            this.panel2.Controls.Add(this.xuC_ResolutionSelect1366);
            this.panel2.Controls.Add(this.xuC_ResolutionSelect1920);
            this.panel2.Controls.Add(this.labelCheckAll);
            this.panel2.Controls.Add(this.pictureEditCheckAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(369, 225);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.panel3.Controls.Add(this.simpleButtonCancel);
            this.panel3.Controls.Add(this.simpleButtonConfirm);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 184);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(369, 41);
            this.panel3.TabIndex = 9;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.AllowFocus = false;
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Image = global::SyriTor.Properties.Resources.cancel_cn;
            this.simpleButtonCancel.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonCancel.Location = new System.Drawing.Point(259, 6);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(80, 30);
            this.simpleButtonCancel.TabIndex = 5;
            this.simpleButtonCancel.Tag = "Cancel";
            this.simpleButtonCancel.MouseEnter += new System.EventHandler(this.simpleButtonCancel_MouseEnter);
            this.simpleButtonCancel.MouseLeave += new System.EventHandler(this.simpleButtonCancel_MouseLeave);
            // 
            // simpleButtonConfirm
            // 
            this.simpleButtonConfirm.AllowFocus = false;
            this.simpleButtonConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonConfirm.Image = global::SyriTor.Properties.Resources.ok_cn;
            this.simpleButtonConfirm.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonConfirm.Location = new System.Drawing.Point(165, 6);
            this.simpleButtonConfirm.LookAndFeel.SkinName = "Black";
            this.simpleButtonConfirm.Name = "simpleButtonConfirm";
            this.simpleButtonConfirm.Size = new System.Drawing.Size(80, 30);
            this.simpleButtonConfirm.TabIndex = 4;
            this.simpleButtonConfirm.Tag = "Confirm";
            this.simpleButtonConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.simpleButtonConfirm_MouseClick);
            this.simpleButtonConfirm.MouseEnter += new System.EventHandler(this.simpleButtonConfirm_MouseEnter);
            this.simpleButtonConfirm.MouseLeave += new System.EventHandler(this.simpleButtonConfirm_MouseLeave);
            // 
            // labelCheckAll
            // 
            this.labelCheckAll.Font = new System.Drawing.Font("YouYuan", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCheckAll.Location = new System.Drawing.Point(71, 19);
            this.labelCheckAll.Name = "labelCheckAll";
            this.labelCheckAll.Size = new System.Drawing.Size(105, 20);
            this.labelCheckAll.TabIndex = 1;
            this.labelCheckAll.Text = "Check All";
            // 
            // pictureEditCheckAll
            // 
            this.pictureEditCheckAll.EditValue = global::SyriTor.Properties.Resources.checkFalse;
            this.pictureEditCheckAll.Location = new System.Drawing.Point(38, 16);
            this.pictureEditCheckAll.Name = "pictureEditCheckAll";
            this.pictureEditCheckAll.Properties.AllowFocused = false;
            this.pictureEditCheckAll.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditCheckAll.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditCheckAll.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditCheckAll.Size = new System.Drawing.Size(29, 26);
            this.pictureEditCheckAll.TabIndex = 0;
            this.pictureEditCheckAll.Tag = "pic";
            this.pictureEditCheckAll.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditCheckAll_MouseClick);
            // 
            // xuC_ResolutionSelect1024
            // 
            this.xuC_ResolutionSelect1024.Location = new System.Drawing.Point(140, 112);
            this.xuC_ResolutionSelect1024.Name = "xuC_ResolutionSelect1024";
            this.xuC_ResolutionSelect1024.Resolution = "1920*1080";
            this.xuC_ResolutionSelect1024.Size = new System.Drawing.Size(86, 39);
            this.xuC_ResolutionSelect1024.TabIndex = 8;
            this.xuC_ResolutionSelect1024.Tag = "0";
            // 
            // xuC_ResolutionSelect2048
            // 
            this.xuC_ResolutionSelect2048.Location = new System.Drawing.Point(38, 112);
            this.xuC_ResolutionSelect2048.Name = "xuC_ResolutionSelect2048";
            this.xuC_ResolutionSelect2048.Resolution = "1920*1080";
            this.xuC_ResolutionSelect2048.Size = new System.Drawing.Size(86, 39);
            this.xuC_ResolutionSelect2048.TabIndex = 7;
            this.xuC_ResolutionSelect2048.Tag = "0";
            // 
            // xuC_ResolutionSelect1280
            // 
            this.xuC_ResolutionSelect1280.Location = new System.Drawing.Point(245, 58);
            this.xuC_ResolutionSelect1280.Name = "xuC_ResolutionSelect1280";
            this.xuC_ResolutionSelect1280.Resolution = "1920*1080";
            this.xuC_ResolutionSelect1280.Size = new System.Drawing.Size(86, 39);
            this.xuC_ResolutionSelect1280.TabIndex = 6;
            this.xuC_ResolutionSelect1280.Tag = "0";
            // 
            // xuC_ResolutionSelect1366
            // 
            this.xuC_ResolutionSelect1366.Location = new System.Drawing.Point(140, 58);
            this.xuC_ResolutionSelect1366.Name = "xuC_ResolutionSelect1366";
            this.xuC_ResolutionSelect1366.Resolution = "1920*1080";
            this.xuC_ResolutionSelect1366.Size = new System.Drawing.Size(86, 39);
            this.xuC_ResolutionSelect1366.TabIndex = 3;
            this.xuC_ResolutionSelect1366.Tag = "0";
            // 
            // xuC_ResolutionSelect1920
            // 
            this.xuC_ResolutionSelect1920.Location = new System.Drawing.Point(38, 58);
            this.xuC_ResolutionSelect1920.Name = "xuC_ResolutionSelect1920";
            this.xuC_ResolutionSelect1920.Resolution = "1920*1080";
            this.xuC_ResolutionSelect1920.Size = new System.Drawing.Size(86, 39);
            this.xuC_ResolutionSelect1920.TabIndex = 2;
            this.xuC_ResolutionSelect1920.Tag = "0";
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(301, 2);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            // 
            // ResolutionSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(369, 265);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::SyriTor.Properties.Resources.Androidlogo;
            this.Name = "ResolutionSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ResolutionSelect";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditCheckAll.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.PictureEdit pictureEditCheckAll;
        private DevExpress.XtraEditors.LabelControl labelControlResolution;
        private System.Windows.Forms.Label labelCheckAll;
        private XUC_ResolutionSelect xuC_ResolutionSelect1366;
        private XUC_ResolutionSelect xuC_ResolutionSelect1920;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConfirm;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private XUC_ResolutionSelect xuC_ResolutionSelect1280;
        private XUC_ResolutionSelect xuC_ResolutionSelect1024;
        private XUC_ResolutionSelect xuC_ResolutionSelect2048;
        private System.Windows.Forms.Panel panel3;
    }
}
