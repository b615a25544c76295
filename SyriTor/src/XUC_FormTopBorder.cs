using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The top strip of the borderless main window. It shows the logo, hosts the control panel
    /// (menu, minimise, maximise, close) 200 px from its right edge, and drags the window.
    /// </summary>
    public class XUC_FormTopBorder : DevExpress.XtraEditors.XtraUserControl
    {
        public XUC_FormTopBorder_ControlPanel xuc_controlPanel;

        public XUC_FormTopBorder()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Places the control panel after the width has changed (maximise, restore).
        /// </summary>
        public void ReUpdate()
        {
            this.xuc_controlPanel.Location = new Point(this.Width - 200, 0);
            this.Invalidate();
        }

        public void ApplyLanguage()
        {
            this.xuc_controlPanel.ApplyLanguage();
        }

        private void XUC_FormTopBorder_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Image logo = Properties.Resources.syritor;
            g.DrawImage(logo, 10, (this.Height - logo.Height) / 2, logo.Width, logo.Height);
        }

        private void XUC_FormTopBorder_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing capture, then sending WM_SYSCOMMAND with SC_MOVE | HTCAPTION, drags the
            // borderless window by this strip.
            if (e.Button == MouseButtons.Left && this.ParentForm != null)
            {
                win32.ReleaseCapture();
                win32.SendMessage(this.ParentForm.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
            }
        }

        private void InitializeComponent()
        {
            this.xuc_controlPanel = new SyriTor.XUC_FormTopBorder_ControlPanel();
            this.SuspendLayout();
            // 
            // xuc_controlPanel
            // 
            this.xuc_controlPanel.Location = new System.Drawing.Point(824, 0);
            this.xuc_controlPanel.Name = "xuc_controlPanel";
            this.xuc_controlPanel.Size = new System.Drawing.Size(180, 30);
            // 
            // XUC_FormTopBorder
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.xuc_controlPanel);
            this.Name = "XUC_FormTopBorder";
            this.Size = new System.Drawing.Size(1024, 50);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.XUC_FormTopBorder_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.XUC_FormTopBorder_MouseDown);
            this.ResumeLayout(false);
        }
    }
}
