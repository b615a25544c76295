/*
 * Draws one rounded, light-grey card with a soft shadow beneath it. The 270x100 inner panel sits
 * at the top of a 270x130 transparent control. The constructor clips the panel to a rounded path
 * built from the panel's size at that moment, and the region is not rebuilt later if the panel is
 * resized. Two paint handlers finish the look: the control's own handler draws the shadow in the
 * strip below the panel, and the panel's handler fills an inset face inside its clip.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace SyriTor
{
    public class XUC_MediaFilePanel : XtraUserControl
    {
        /// <summary>
        /// Public state with an empty default; nothing in this class reads or writes it after
        /// construction.
        /// </summary>
        public string imageFileFullName = "";

        public string intervalTime = "00:00:00";

        public XUC_MediaFilePanel()
        {
            InitializeComponent();
            // A new Region is infinite, so it is emptied first; the union then leaves the region
            // equal to the rounded path alone instead of covering everything.
            var region = new Region();
            region.MakeEmpty();
            // Width and Height are only valid after InitializeComponent has sized the panel to
            // 270x100.
            GraphicsPath graphicsPath = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, panelControlMain.Width, panelControlMain.Height), 1);
            region.Union(graphicsPath);
            panelControlMain.Region = region;
            panelControlMain.BackColor = Color.FromArgb(235, 235, 235);
        }

        private void XUC_MediaFilePanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            var gpath = new GraphicsPath();
            // The ellipse spans y 80 to 110 while the panel covers y 0 to 100, so only its lower
            // 10 pixels show below the card.
            gpath.AddEllipse(0, 80, Width, 30);
            var pGraphicsPath = new PathGradientBrush(gpath);
            // One brush is used twice with centres at one quarter and three quarters of the width,
            // so two dark centres fade to transparent and overlap into a wide shadow.
            pGraphicsPath.CenterPoint = new PointF(
                Width / 4,
                95);
            pGraphicsPath.CenterColor = Color.FromArgb(80, 80, 80);
            var colors = new Color[] { Color.Transparent };
            pGraphicsPath.SurroundColors = colors;
            e.Graphics.FillEllipse(pGraphicsPath, 0, 80, Width, 30);

            pGraphicsPath.CenterPoint = new PointF(
                Width * 3 / 4,
                95);
            e.Graphics.FillEllipse(pGraphicsPath, 0, 80, Width, 30);
        }

        private void panelControlMain_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Inset by 2 pixels on every side, so a 2-pixel rim of the 235 grey back colour stays
            // around the darker 225 face.
            GraphicsPath graphicsPath = Utilities.CreateRoundedRectanglePath(new Rectangle(2, 2, panelControlMain.Width - 4, panelControlMain.Height - 4), 1);
            graphics.FillPath(new SolidBrush(Color.FromArgb(225, 225, 225)), graphicsPath);
        }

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
            panelControlMain = new PanelControl();
            ((System.ComponentModel.ISupportInitialize)(panelControlMain)).BeginInit();
            SuspendLayout();
            // 
            // panelControlMain
            // 
            panelControlMain.Appearance.BackColor = Color.WhiteSmoke;
            panelControlMain.Appearance.Options.UseBackColor = true;
            panelControlMain.BorderStyle = BorderStyles.NoBorder;
            panelControlMain.Cursor = Cursors.SizeAll;
            panelControlMain.Location = new Point(0, 0);
            panelControlMain.Name = "panelControlMain";
            panelControlMain.Size = new Size(270, 100);
            panelControlMain.TabIndex = 4;
            panelControlMain.Paint += new PaintEventHandler(panelControlMain_Paint);
            // 
            // XUC_MediaFilePanel
            // 
            Appearance.BackColor = Color.Transparent;
            Appearance.Options.UseBackColor = true;
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panelControlMain);
            Name = "XUC_MediaFilePanel";
            Size = new Size(270, 130);
            Paint += new PaintEventHandler(XUC_MediaFilePanel_Paint);
            ((System.ComponentModel.ISupportInitialize)(panelControlMain)).EndInit();
            ResumeLayout(false);
        }

        public PanelControl panelControlMain;
    }
}
