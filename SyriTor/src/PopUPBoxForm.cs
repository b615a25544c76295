/*
 * Shows a borderless confirm/cancel pop-up whose look is drawn by hand. The constructor clips the
 * main panel to a rounded region. The button Paint handler draws localized captions over the
 * buttons, and the form's Paint draws a shadow in the 20-pixel strip between the 166-pixel-high
 * panel and the 186-pixel-high client area. Both buttons close the form through one Click handler,
 * and each button's DialogResult (OK or Cancel) tells the two outcomes apart.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;

namespace SyriTor
{
    public class PopUPBoxForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        public PopUPBoxForm()
        {
            InitializeComponent();

            //设置窗体圆角
            Region FormRegion = new Region();
            // A new Region covers everything, so it is emptied first; after the union it holds
            // exactly the rounded path.
            FormRegion.MakeEmpty();
            // The path uses pnlMain's size (294x166 from the designer), so it must be built after
            // InitializeComponent has sized the panel.
            GraphicsPath FormPath = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, pnlMain.Width, pnlMain.Height), 1);
            FormRegion.Union(FormPath);
            pnlMain.Region = FormRegion;
            // This replaces the LightGray background the designer gives pnlMain.
            pnlMain.BackColor = Color.FromArgb(235, 235, 235);
        }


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
            this.pnlMain = new DevExpress.XtraEditors.PanelControl();
            this.pnlContain = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.lblTip = new DevExpress.XtraEditors.LabelControl();
            this.pnlHandel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContain)).BeginInit();
            this.pnlContain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHandel)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Appearance.BackColor = System.Drawing.Color.LightGray;
            this.pnlMain.Appearance.Options.UseBackColor = true;
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.pnlContain);
            this.pnlMain.Controls.Add(this.pnlHandel);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(294, 166);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlContain
            // 
            this.pnlContain.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.pnlContain.Appearance.Options.UseBackColor = true;
            this.pnlContain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlContain.Controls.Add(this.simpleButtonCancel);
            this.pnlContain.Controls.Add(this.simpleButtonConfirm);
            this.pnlContain.Controls.Add(this.lblTip);
            this.pnlContain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContain.Location = new System.Drawing.Point(0, 32);
            this.pnlContain.Name = "pnlContain";
            this.pnlContain.Size = new System.Drawing.Size(294, 134);
            this.pnlContain.TabIndex = 1;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.AllowFocus = false;
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Image = global::SyriTor.Properties.Resources.Cancel;
            this.simpleButtonCancel.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonCancel.Location = new System.Drawing.Point(155, 74);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(130, 40);
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Tag = "Cancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonConfirm_Click);
            this.simpleButtonCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.simpleButtonConfirm_Paint);
            // 
            // simpleButtonConfirm
            // 
            this.simpleButtonConfirm.AllowFocus = false;
            this.simpleButtonConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonConfirm.Image = global::SyriTor.Properties.Resources.Confirm;
            this.simpleButtonConfirm.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonConfirm.Location = new System.Drawing.Point(9, 74);
            this.simpleButtonConfirm.LookAndFeel.SkinName = "Black";
            this.simpleButtonConfirm.Name = "simpleButtonConfirm";
            this.simpleButtonConfirm.Size = new System.Drawing.Size(130, 40);
            this.simpleButtonConfirm.TabIndex = 1;
            this.simpleButtonConfirm.Tag = "Confirm";
            this.simpleButtonConfirm.Click += new System.EventHandler(this.simpleButtonConfirm_Click);
            this.simpleButtonConfirm.Paint += new System.Windows.Forms.PaintEventHandler(this.simpleButtonConfirm_Paint);
            // 
            // lblTip
            // 
            this.lblTip.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.lblTip.Location = new System.Drawing.Point(31, 27);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(242, 27);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "您确定要删除此节目吗？";
            // 
            // pnlHandel
            // 
            this.pnlHandel.Appearance.BackColor = System.Drawing.Color.Black;
            this.pnlHandel.Appearance.Options.UseBackColor = true;
            this.pnlHandel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHandel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHandel.Location = new System.Drawing.Point(0, 0);
            this.pnlHandel.Name = "pnlHandel";
            this.pnlHandel.Size = new System.Drawing.Size(294, 32);
            this.pnlHandel.TabIndex = 0;
            // 
            // PopUPBoxForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(294, 186);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PopUPBoxForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PopUPBoxForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PopUPBoxForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContain)).EndInit();
            this.pnlContain.ResumeLayout(false);
            this.pnlContain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHandel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// pnlMain holds the black pnlHandel strip on top and pnlContain below, and its size drives
        /// both the clip region and the shadow geometry.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pnlMain;
        private DevExpress.XtraEditors.PanelControl pnlContain;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConfirm;
        private DevExpress.XtraEditors.LabelControl lblTip;
        private DevExpress.XtraEditors.PanelControl pnlHandel;

        /// <summary>
        /// Both buttons share this handler, and each button's Tag picks which localized caption is
        /// drawn. If the Tag is neither "Confirm" nor "Cancel", no caption is drawn.
        /// </summary>
        private void simpleButtonConfirm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            SimpleButton button = sender as SimpleButton;
            string str = button.Tag.ToString();
            if (str.Equals("Confirm"))
            {
                // The caption is drawn twice: first in white one pixel right and down, then in
                // dark gray at (40,8), which leaves a light edge along the text.
                g.DrawString(MainForm.GetString("Template_Select.Confirm"),
                 new Font(MainForm.GetString("Template_Select.Youyuan"), 16, System.Drawing.FontStyle.Bold),
 new SolidBrush(Color.White), new PointF(41, 9));

                g.DrawString(MainForm.GetString("Template_Select.Confirm"),
                 new Font(MainForm.GetString("Template_Select.Youyuan"), 16, System.Drawing.FontStyle.Bold),
 new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(40, 8));
            }
            else if (str.Equals("Cancel"))
            {
                g.DrawString(MainForm.GetString("Template_Select.Cancel"),
                  new Font(MainForm.GetString("Template_Select.Youyuan"), 16, System.Drawing.FontStyle.Bold),
 new SolidBrush(Color.White), new PointF(41, 9));
                g.DrawString(MainForm.GetString("Template_Select.Cancel"),
                  new Font(MainForm.GetString("Template_Select.Youyuan"), 16, System.Drawing.FontStyle.Bold),
 new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(40, 8));
            }
        }

        /// <summary>
        /// This handler does the same thing for both buttons.
        /// </summary>
        private void simpleButtonConfirm_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void PopUPBoxForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GraphicsPath ellipsePath = new GraphicsPath();

            // With pnlMain 166 high, the ellipse spans y 146 to 186, so its upper half lies behind
            // the panel and only the lower half shows.
            ellipsePath.AddEllipse(0, pnlMain.Height - 20, pnlMain.Width, 40);
            PathGradientBrush pgb = new PathGradientBrush(ellipsePath);
            // The center goes to x=73 and then to x=220 (294*3/4 in integer math), both at y=166.
            // Each fill is darkest at its center and fades toward the transparent rim, giving two
            // shadow lobes.
            pgb.CenterPoint = new PointF(pnlMain.Width / 4, pnlMain.Height);
            pgb.CenterColor = Color.FromArgb(80, 80, 80);
            Color[] colors = { Color.Transparent };
            pgb.SurroundColors = colors;

            g.FillEllipse(pgb, 0, pnlMain.Height - 20, pnlMain.Width, 40);
            pgb.CenterPoint = new PointF(pnlMain.Width * 3 / 4, pnlMain.Height);
            g.FillEllipse(pgb, 0, pnlMain.Height - 20, pnlMain.Width, 40);
        }

    }
}
