namespace SyriTor
{
    partial class XUC_USB
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Check = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.Check.Properties)).BeginInit();
            this.SuspendLayout();
            this.Check.Location = new System.Drawing.Point(28, 13);
            this.Check.Name = "Check";
            this.Check.Properties.AllowFocused = false;
            this.Check.Properties.Caption = "";
            this.Check.Size = new System.Drawing.Size(20, 19);
            this.Check.TabIndex = 0;
            this.Check.CheckedChanged += new System.EventHandler(this.Check_CheckedChanged);
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.Check);
            this.Name = "XUC_USB";
            this.Size = new System.Drawing.Size(346, 42);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.XUC_USB_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.Check.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.CheckEdit Check;
    }
}
