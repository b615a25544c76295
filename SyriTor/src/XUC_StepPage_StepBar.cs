/*
 * Draws a four-step progress header with a textured top band. The band shows four step icons with
 * captions and arrows, and a glow behind the current step taken from MainForm.pageIndex. A bottom
 * tip strip shows that step's localized hint. UpdateIconLocation spreads the icons from
 * XUC_StepPage_Container.SINGLE_PAGE_WIDTH and leftPad, but it triggers no repaint. The top
 * panel's paint handler reads those icon positions to place the glow, captions and arrows, and it
 * also assigns the tip label text. New positions and a new step index appear only on the next
 * repaint of that panel.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SyriTor
{
    public class XUC_StepPage_StepBar : XtraUserControl
    {
        /// <summary>
        /// Left indent used both when spacing icons and as the glow position for step 1.
        /// </summary>
        public int leftPad = 20;

        /// <summary>
        /// Left edge of the glow. It is written by panelControlTop_Paint before being read there,
        /// and it keeps its previous value when pageIndex is outside 1 to 4.
        /// </summary>
        public volatile int leftOffset;

        public XUC_StepPage_StepBar()
        {
            InitializeComponent();
            // These styles apply to this control's own painting; ResizeRedraw makes every resize
            // repaint it fully.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
        }

        public void UpdateIconLocation()
        {
            pictureEdit1.Left = 65;
            // Icons sit a quarter of the span (SINGLE_PAGE_WIDTH minus leftPad) apart, starting at
            // 65. For a span of 1000 they land at 65, 315, 565 and 815. Multiplying before
            // dividing by 4 keeps integer truncation to a single step.
            pictureEdit2.Left = 65 + (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - leftPad) / 4;
            pictureEdit3.Left = 65 + (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - leftPad) * 2 / 4;
            pictureEdit4.Left = 65 + (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - leftPad) * 3 / 4;
        }

        private void panelControlTop_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            var textureBrush = new TextureBrush(Properties.Resources.stepbar);
            graphics.FillRectangle(textureBrush, new Rectangle(0, 0, Width, Height));
            string text = "";
            // Each case places the glow 30 pixels left of its step's icon and picks that step's
            // hint; step 1 uses leftPad. Any other index leaves the text empty and the glow where
            // it was.
            switch (MainForm.pageIndex)
            {
                case 1:
                    leftOffset = leftPad;
                    {
                        text = MainForm.GetString("XUC_StepPage_StepBarBarTip1");
                        break;
                    }
                case 2:
                    leftOffset = pictureEdit2.Left - 30;
                    {
                        text = MainForm.GetString("XUC_StepPage_StepBarBarTip2");
                        break;
                    }
                case 3:
                    leftOffset = pictureEdit3.Left - 30;
                    {
                        text = MainForm.GetString("XUC_StepPage_StepBarBarTip3");
                        break;
                    }
                case 4:
                    leftOffset = pictureEdit4.Left - 30;
                    {
                        text = MainForm.GetString("XUC_StepPage_StepBarBarTip4");
                        break;
                    }
            }

            labelControlStepBarTip.Text = text;
            // The font family name itself comes from a localized string. All three GDI objects are
            // disposed when the block ends.
            using (var font = new Font(MainForm.GetString("Template_Select.Youyuan"), 20f))
            using (var blackBrush = new SolidBrush(Color.Black))
            using (var whiteBrush = new SolidBrush(Color.White))
            {
                SizeF sizeF = graphics.MeasureString(MainForm.GetString("XUC_StepPage_StepBar.SelectTemplate"), font);
                SizeF sizeF2 = graphics.MeasureString(MainForm.GetString("XUC_StepPage_StepBar.SelectTemplate"), font);
                SizeF sizeF3 = graphics.MeasureString(MainForm.GetString("XUC_StepPage_StepBar.SelectTemplate"), font);
                graphics.MeasureString(MainForm.GetString("XUC_StepPage_StepBar.OutputProgram"), font);

                // A zero offset suppresses the glow. With the default leftPad of 20 the glow is
                // drawn on every step from 1 to 4.
                if (leftOffset != 0)
                {
                    // 采用多光晕叠加的方式增强光晕(光晕的越集中，颜色越深)

                    // 第一层光晕
                    var lineGradientBrush = new LinearGradientBrush(new Rectangle(leftOffset, 0, 310, 15),
                        Color.Transparent,
                        Color.FromArgb(100, 160, 200),
                        LinearGradientMode.Horizontal);
                    // The bell shape peaks mid-strip, so each 310-pixel strip fades to transparent
                    // at both ends.
                    lineGradientBrush.SetSigmaBellShape(.5f);
                    graphics.FillRectangle(lineGradientBrush, leftOffset, 0, 310, 15);

                    // 第二层光晕
                    var lineGradientBrush2 = new LinearGradientBrush(new Rectangle(leftOffset, 15, 310, 45),
                        Color.Transparent,
                        Color.FromArgb(50, 95, 150),
                        LinearGradientMode.Horizontal);
                    lineGradientBrush2.SetSigmaBellShape(.5f);
                    graphics.FillRectangle(lineGradientBrush2, leftOffset, 15, 310, 45);

                    // 装饰小光环
                    var gpath = new GraphicsPath();
                    // The offset 85 matches the FillEllipse below, so the path and the filled area
                    // coincide. The centre (leftOffset+150, 60) lies inside the 120x50 ellipse.
                    gpath.AddEllipse(leftOffset + (210 - 125), 35, 120, 50);
                    var pGraphicsPath = new PathGradientBrush(gpath);
                    pGraphicsPath.CenterPoint = new PointF(leftOffset + 150, 60);
                    pGraphicsPath.CenterColor = Color.FromArgb(125, 200, 200);
                    var colors = new Color[] { Color.Transparent };
                    pGraphicsPath.SurroundColors = colors;
                    e.Graphics.FillEllipse(pGraphicsPath, leftOffset + 85, 35, 120, 50);
                }

                // Antialiasing is set before any caption is drawn so the text and shadows render
                // smoothly.
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                //制作第一步文字阴影特效
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.SelectTemplate"), font, blackBrush, new PointF(pictureEdit1.Right + 1,19F));
                //绘制第一步文字
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.SelectTemplate"), font, whiteBrush, new PointF(pictureEdit1.Right, 18F));
                //绘制第一步指示箭头
                int num = (int)(pictureEdit2.Right - pictureEdit1.Right - sizeF.Width - pictureEdit1.Width - Properties.Resources.stepArrow.Width) / 2;
                graphics.DrawImage(Properties.Resources.stepArrow, new PointF(pictureEdit2.Location.X - num - Properties.Resources.stepArrow.Width, 24F));
                //绘制第二步文字
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.MakeProgram"), font, blackBrush, new PointF(pictureEdit2.Right + 1,19F));
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.MakeProgram"), font, whiteBrush, new PointF(pictureEdit2.Right, 18F));
                //绘制第二步指示箭头
                num = (int)(pictureEdit3.Right - pictureEdit2.Right - sizeF2.Width - pictureEdit2.Width - Properties.Resources.stepArrow.Width) / 2;
                graphics.DrawImage(Properties.Resources.stepArrow, new PointF(pictureEdit3.Location.X - num - Properties.Resources.stepArrow.Width, 24F));
                //绘制第三步文字
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.ProgramScheduled"), font, blackBrush, new PointF(pictureEdit3.Right + 1,19F));
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.ProgramScheduled"), font, whiteBrush, new PointF(pictureEdit3.Right, 18F));
                //绘制第三步指示箭头
                num = (int)(pictureEdit4.Right - pictureEdit3.Right - sizeF3.Width - pictureEdit3.Width - Properties.Resources.stepArrow.Width) / 2;
                graphics.DrawImage(Properties.Resources.stepArrow, new PointF(pictureEdit4.Location.X - num - Properties.Resources.stepArrow.Width, 24F));
                //绘制第四步文字
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.OutputProgram"), font, blackBrush, new PointF(pictureEdit4.Right + 1,19F));
                graphics.DrawString(MainForm.GetString("XUC_StepPage_StepBar.OutputProgram"), font, whiteBrush, new PointF(pictureEdit4.Right, 18F));
            }
        }

        private void panelControlTip_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            var gpath = new GraphicsPath();
            // The ellipse spans y -7 to 5 with its centre at y -2, so only a thin dark-grey fade
            // along the strip's top edge is visible. Width is the control's width, which the
            // bottom-docked strip shares.
            gpath.AddEllipse(0, -7, Width, 12);
            var pGraphicsPath = new PathGradientBrush(gpath);
            pGraphicsPath.CenterPoint = new PointF(Width / 2, -2);
            pGraphicsPath.CenterColor = Color.DimGray;
            var colors = new Color[] { Color.Transparent };
            pGraphicsPath.SurroundColors = colors;
            e.Graphics.FillEllipse(pGraphicsPath, 0, -7, Width, 12);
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(XUC_StepPage_StepBar));
            panelControlTop = new PanelControl();
            pictureEdit4 = new PictureEdit();
            pictureEdit3 = new PictureEdit();
            pictureEdit2 = new PictureEdit();
            pictureEdit1 = new PictureEdit();
            panelControlTip = new PanelControl();
            labelControlStepBarTip = new LabelControl();
            pictureEditTip = new PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(panelControlTop)).BeginInit();
            panelControlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panelControlTip)).BeginInit();
            panelControlTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureEditTip.Properties)).BeginInit();
            SuspendLayout();
            // 
            // panelControlTop
            // 
            panelControlTop.Appearance.BackColor = Color.Gray;
            panelControlTop.Appearance.Options.UseBackColor = true;
            panelControlTop.BorderStyle = BorderStyles.NoBorder;
            panelControlTop.Controls.Add(pictureEdit4);
            panelControlTop.Controls.Add(pictureEdit3);
            panelControlTop.Controls.Add(pictureEdit2);
            panelControlTop.Controls.Add(pictureEdit1);
            panelControlTop.Dock = DockStyle.Top;
            panelControlTop.Location = new Point(0, 0);
            panelControlTop.Name = "panelControlTop";
            panelControlTop.Size = new Size(1067, 60);
            panelControlTop.TabIndex = 2;
            panelControlTop.Paint += new PaintEventHandler(panelControlTop_Paint);
            // 
            // pictureEdit4
            // 
            pictureEdit4.EditValue = Properties.Resources.stepBarItemOutput;
            pictureEdit4.Location = new Point(857, 16);
            pictureEdit4.Name = "pictureEdit4";
            pictureEdit4.Properties.AllowFocused = false;
            pictureEdit4.Properties.Appearance.BackColor = Color.Transparent;
            pictureEdit4.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit4.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEdit4.Properties.InitialImage = ((Image)(resources.GetObject("pictureEdit4.Properties.InitialImage")));
            pictureEdit4.Properties.ShowMenu = false;
            pictureEdit4.Properties.SizeMode = PictureSizeMode.Zoom;
            pictureEdit4.Size = new Size(41, 35);
            pictureEdit4.TabIndex = 4;
            // 
            // pictureEdit3
            // 
            pictureEdit3.EditValue = Properties.Resources.stepBarItemSchedule;
            pictureEdit3.Location = new Point(756, 15);
            pictureEdit3.Name = "pictureEdit3";
            pictureEdit3.Properties.AllowFocused = false;
            pictureEdit3.Properties.Appearance.BackColor = Color.Transparent;
            pictureEdit3.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit3.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEdit3.Properties.InitialImage = ((Image)(resources.GetObject("pictureEdit3.Properties.InitialImage")));
            pictureEdit3.Properties.ShowMenu = false;
            pictureEdit3.Properties.SizeMode = PictureSizeMode.Zoom;
            pictureEdit3.Size = new Size(41, 35);
            pictureEdit3.TabIndex = 3;
            // 
            // pictureEdit2
            // 
            pictureEdit2.EditValue = Properties.Resources.stepBarItemEdit;
            pictureEdit2.Location = new Point(456, 16);
            pictureEdit2.Name = "pictureEdit2";
            pictureEdit2.Properties.AllowFocused = false;
            pictureEdit2.Properties.Appearance.BackColor = Color.Transparent;
            pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit2.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEdit2.Properties.InitialImage = ((Image)(resources.GetObject("pictureEdit2.Properties.InitialImage")));
            pictureEdit2.Properties.ShowMenu = false;
            pictureEdit2.Properties.SizeMode = PictureSizeMode.Zoom;
            pictureEdit2.Size = new Size(41, 35);
            pictureEdit2.TabIndex = 2;
            // 
            // pictureEdit1
            // 
            pictureEdit1.EditValue = Properties.Resources.stepBarItemSelect;
            pictureEdit1.Location = new Point(157, 16);
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.Properties.AllowFocused = false;
            pictureEdit1.Properties.Appearance.BackColor = Color.Transparent;
            pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEdit1.Properties.InitialImage = ((Image)(resources.GetObject("pictureEdit1.Properties.InitialImage")));
            pictureEdit1.Properties.ShowMenu = false;
            pictureEdit1.Properties.SizeMode = PictureSizeMode.Zoom;
            pictureEdit1.Size = new Size(41, 35);
            pictureEdit1.TabIndex = 1;
            // 
            // panelControlTip
            // 
            panelControlTip.Appearance.BackColor = Color.AliceBlue;
            panelControlTip.Appearance.Options.UseBackColor = true;
            panelControlTip.BorderStyle = BorderStyles.NoBorder;
            panelControlTip.Controls.Add(labelControlStepBarTip);
            panelControlTip.Controls.Add(pictureEditTip);
            panelControlTip.Dock = DockStyle.Bottom;
            panelControlTip.Location = new Point(0, 64);
            panelControlTip.Name = "panelControlTip";
            panelControlTip.Size = new Size(1067, 32);
            panelControlTip.TabIndex = 6;
            panelControlTip.Paint += new PaintEventHandler(panelControlTip_Paint);
            // 
            // labelControlStepBarTip
            // 
            labelControlStepBarTip.Location = new Point(83, 10);
            labelControlStepBarTip.Name = "labelControlStepBarTip";
            labelControlStepBarTip.Size = new Size(70, 14);
            labelControlStepBarTip.TabIndex = 3;
            labelControlStepBarTip.Text = "labelControl1";
            // 
            // pictureEditTip
            // 
            pictureEditTip.EditValue = Properties.Resources.tips;
            pictureEditTip.Location = new Point(26, 0);
            pictureEditTip.Name = "pictureEditTip";
            pictureEditTip.Properties.AllowFocused = false;
            pictureEditTip.Properties.Appearance.BackColor = Color.Transparent;
            pictureEditTip.Properties.Appearance.Options.UseBackColor = true;
            pictureEditTip.Properties.BorderStyle = BorderStyles.NoBorder;
            pictureEditTip.Properties.InitialImage = ((Image)(resources.GetObject("pictureEditTip.Properties.InitialImage")));
            pictureEditTip.Properties.ShowMenu = false;
            pictureEditTip.Size = new Size(32, 32);
            pictureEditTip.TabIndex = 2;
            // 
            // XUC_StepPage_StepBar
            // 
            Appearance.BackColor = Color.White;
            Appearance.Options.UseBackColor = true;
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panelControlTip);
            Controls.Add(panelControlTop);
            Name = "XUC_StepPage_StepBar";
            Size = new Size(1067, 96);
            ((System.ComponentModel.ISupportInitialize)(panelControlTop)).EndInit();
            panelControlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panelControlTip)).EndInit();
            panelControlTip.ResumeLayout(false);
            panelControlTip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureEditTip.Properties)).EndInit();
            ResumeLayout(false);
        }

        private PanelControl panelControlTop;
        private PictureEdit pictureEdit3;
        private PictureEdit pictureEdit2;
        private PictureEdit pictureEdit1;
        private PanelControl panelControlTip;
        private PictureEdit pictureEditTip;
        private PictureEdit pictureEdit4;
        private LabelControl labelControlStepBarTip;
    }
}
