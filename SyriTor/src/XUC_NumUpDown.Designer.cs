namespace SyriTor
{
    partial class XUC_NumUpDown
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
            this.textEditStartHour = new DevExpress.XtraEditors.TextEdit();
            this.pnlHourUpDown = new DevExpress.XtraEditors.PanelControl();
            this.peStartHourDown = new DevExpress.XtraEditors.PictureEdit();
            this.peStartHourUp = new DevExpress.XtraEditors.PictureEdit();
            this.textEditStartMinute = new DevExpress.XtraEditors.TextEdit();
            this.pnlMinuteUpDown = new DevExpress.XtraEditors.PanelControl();
            this.peStartMinuteDown = new DevExpress.XtraEditors.PictureEdit();
            this.peStartMinuteUp = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStartHour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHourUpDown)).BeginInit();
            this.pnlHourUpDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peStartHourDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStartHourUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStartMinute.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMinuteUpDown)).BeginInit();
            this.pnlMinuteUpDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peStartMinuteDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStartMinuteUp.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditStartHour
            // 
            this.textEditStartHour.Dock = System.Windows.Forms.DockStyle.Left;
            this.textEditStartHour.EditValue = "23";
            this.textEditStartHour.Location = new System.Drawing.Point(0, 0);
            this.textEditStartHour.Name = "textEditStartHour";
            this.textEditStartHour.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(157, 157, 157);
            this.textEditStartHour.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.textEditStartHour.Properties.Appearance.Options.UseBackColor = true;
            this.textEditStartHour.Properties.Appearance.Options.UseForeColor = true;
            this.textEditStartHour.Properties.AutoHeight = false;
            this.textEditStartHour.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textEditStartHour.Properties.MaxLength = 2;
            this.textEditStartHour.Size = new System.Drawing.Size(22, 39);
            this.textEditStartHour.TabIndex = 5;
            this.textEditStartHour.Tag = "H";
            this.textEditStartHour.EditValueChanged += new System.EventHandler(this.textEditStartHour_EditValueChanged);
            this.textEditStartHour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditStartHour_KeyPress);
            // 
            // pnlHourUpDown
            // 
            this.pnlHourUpDown.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHourUpDown.Controls.Add(this.peStartHourDown);
            this.pnlHourUpDown.Controls.Add(this.peStartHourUp);
            this.pnlHourUpDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlHourUpDown.Location = new System.Drawing.Point(22, 0);
            this.pnlHourUpDown.Name = "pnlHourUpDown";
            this.pnlHourUpDown.Size = new System.Drawing.Size(20, 39);
            this.pnlHourUpDown.TabIndex = 6;
            // 
            // peStartHourDown
            // 
            this.peStartHourDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.peStartHourDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.peStartHourDown.EditValue = global::SyriTor.Properties.Resources.down;
            this.peStartHourDown.Location = new System.Drawing.Point(0, 19);
            this.peStartHourDown.Name = "peStartHourDown";
            this.peStartHourDown.Properties.AllowFocused = false;
            this.peStartHourDown.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peStartHourDown.Properties.Appearance.Options.UseBackColor = true;
            this.peStartHourDown.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peStartHourDown.Properties.ShowMenu = false;
            this.peStartHourDown.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peStartHourDown.Size = new System.Drawing.Size(20, 20);
            this.peStartHourDown.TabIndex = 9;
            this.peStartHourDown.Tag = "HDOWN";
            this.peStartHourDown.Click += new System.EventHandler(this.peStartHourUp_Click);
            this.peStartHourDown.Paint += new System.Windows.Forms.PaintEventHandler(this.peStartHourUp_Paint);
            this.peStartHourDown.MouseLeave += new System.EventHandler(this.peStartHourUp_MouseLeave);
            this.peStartHourDown.MouseHover += new System.EventHandler(this.peStartHourUp_MouseHover);
            // 
            // peStartHourUp
            // 
            this.peStartHourUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.peStartHourUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.peStartHourUp.EditValue = global::SyriTor.Properties.Resources.up;
            this.peStartHourUp.Location = new System.Drawing.Point(0, 0);
            this.peStartHourUp.Name = "peStartHourUp";
            this.peStartHourUp.Properties.AllowFocused = false;
            this.peStartHourUp.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peStartHourUp.Properties.Appearance.Options.UseBackColor = true;
            this.peStartHourUp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peStartHourUp.Properties.ShowMenu = false;
            this.peStartHourUp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peStartHourUp.Size = new System.Drawing.Size(20, 20);
            this.peStartHourUp.TabIndex = 8;
            this.peStartHourUp.Tag = "HUP";
            this.peStartHourUp.Click += new System.EventHandler(this.peStartHourUp_Click);
            this.peStartHourUp.Paint += new System.Windows.Forms.PaintEventHandler(this.peStartHourUp_Paint);
            this.peStartHourUp.MouseLeave += new System.EventHandler(this.peStartHourUp_MouseLeave);
            this.peStartHourUp.MouseHover += new System.EventHandler(this.peStartHourUp_MouseHover);
            // 
            // textEditStartMinute
            // 
            this.textEditStartMinute.Dock = System.Windows.Forms.DockStyle.Left;
            this.textEditStartMinute.EditValue = "23";
            this.textEditStartMinute.Location = new System.Drawing.Point(42, 0);
            this.textEditStartMinute.Name = "textEditStartMinute";
            this.textEditStartMinute.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(157, 157, 157);
            this.textEditStartMinute.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.textEditStartMinute.Properties.Appearance.Options.UseBackColor = true;
            this.textEditStartMinute.Properties.Appearance.Options.UseForeColor = true;
            this.textEditStartMinute.Properties.AutoHeight = false;
            this.textEditStartMinute.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textEditStartMinute.Size = new System.Drawing.Size(22, 39);
            this.textEditStartMinute.TabIndex = 7;
            this.textEditStartMinute.Tag = "M";
            this.textEditStartMinute.EditValueChanged += new System.EventHandler(this.textEditStartHour_EditValueChanged);
            this.textEditStartMinute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditStartHour_KeyPress);
            // 
            // pnlMinuteUpDown
            // 
            this.pnlMinuteUpDown.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMinuteUpDown.Controls.Add(this.peStartMinuteDown);
            this.pnlMinuteUpDown.Controls.Add(this.peStartMinuteUp);
            this.pnlMinuteUpDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMinuteUpDown.Location = new System.Drawing.Point(64, 0);
            this.pnlMinuteUpDown.Name = "pnlMinuteUpDown";
            this.pnlMinuteUpDown.Size = new System.Drawing.Size(20, 39);
            this.pnlMinuteUpDown.TabIndex = 8;
            // 
            // peStartMinuteDown
            // 
            this.peStartMinuteDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.peStartMinuteDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.peStartMinuteDown.EditValue = global::SyriTor.Properties.Resources.down;
            this.peStartMinuteDown.Location = new System.Drawing.Point(0, 19);
            this.peStartMinuteDown.Name = "peStartMinuteDown";
            this.peStartMinuteDown.Properties.AllowFocused = false;
            this.peStartMinuteDown.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peStartMinuteDown.Properties.Appearance.Options.UseBackColor = true;
            this.peStartMinuteDown.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peStartMinuteDown.Properties.ShowMenu = false;
            this.peStartMinuteDown.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peStartMinuteDown.Size = new System.Drawing.Size(20, 20);
            this.peStartMinuteDown.TabIndex = 9;
            this.peStartMinuteDown.Tag = "MDOWN";
            this.peStartMinuteDown.Click += new System.EventHandler(this.peStartHourUp_Click);
            this.peStartMinuteDown.Paint += new System.Windows.Forms.PaintEventHandler(this.peStartHourUp_Paint);
            this.peStartMinuteDown.MouseLeave += new System.EventHandler(this.peStartHourUp_MouseLeave);
            this.peStartMinuteDown.MouseHover += new System.EventHandler(this.peStartHourUp_MouseHover);
            // 
            // peStartMinuteUp
            // 
            this.peStartMinuteUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.peStartMinuteUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.peStartMinuteUp.EditValue = global::SyriTor.Properties.Resources.up;
            this.peStartMinuteUp.Location = new System.Drawing.Point(0, 0);
            this.peStartMinuteUp.Name = "peStartMinuteUp";
            this.peStartMinuteUp.Properties.AllowFocused = false;
            this.peStartMinuteUp.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peStartMinuteUp.Properties.Appearance.Options.UseBackColor = true;
            this.peStartMinuteUp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peStartMinuteUp.Properties.ShowMenu = false;
            this.peStartMinuteUp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peStartMinuteUp.Size = new System.Drawing.Size(20, 20);
            this.peStartMinuteUp.TabIndex = 8;
            this.peStartMinuteUp.Tag = "MUP";
            this.peStartMinuteUp.Click += new System.EventHandler(this.peStartHourUp_Click);
            this.peStartMinuteUp.Paint += new System.Windows.Forms.PaintEventHandler(this.peStartHourUp_Paint);
            this.peStartMinuteUp.MouseLeave += new System.EventHandler(this.peStartHourUp_MouseLeave);
            this.peStartMinuteUp.MouseHover += new System.EventHandler(this.peStartHourUp_MouseHover);
            // 
            // XUC_NumUpDown
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlMinuteUpDown);
            this.Controls.Add(this.textEditStartMinute);
            this.Controls.Add(this.pnlHourUpDown);
            this.Controls.Add(this.textEditStartHour);
            this.Name = "XUC_NumUpDown";
            this.Size = new System.Drawing.Size(84, 39);
            ((System.ComponentModel.ISupportInitialize)(this.textEditStartHour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHourUpDown)).EndInit();
            this.pnlHourUpDown.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peStartHourDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStartHourUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStartMinute.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMinuteUpDown)).EndInit();
            this.pnlMinuteUpDown.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peStartMinuteDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStartMinuteUp.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.TextEdit textEditStartHour;
        private DevExpress.XtraEditors.PanelControl pnlHourUpDown;
        private DevExpress.XtraEditors.PictureEdit peStartHourDown;
        private DevExpress.XtraEditors.PictureEdit peStartHourUp;
        private DevExpress.XtraEditors.TextEdit textEditStartMinute;
        private DevExpress.XtraEditors.PanelControl pnlMinuteUpDown;
        private DevExpress.XtraEditors.PictureEdit peStartMinuteDown;
        private DevExpress.XtraEditors.PictureEdit peStartMinuteUp;
    }
}
