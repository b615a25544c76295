/*
 * Draws a small caption control with a maximize/restore glyph on the left and a close glyph on the
 * right, all painted in OnPaint. Each mouse move sets isCloseHighLight or isMaxHighLight from the
 * pointer's x position and repaints, and a click acts on whichever flag is set. Close calls Close
 * on the parent form. The maximize area flips the static isMax and passes it to
 * PreviewForm.ExtendCallRadioChecked, so every instance shares the glyph state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;

namespace SyriTor
{
    public class XUC_PreviewClose : DevExpress.XtraEditors.XtraUserControl
    {
        private const int BAND = 5; //阴影宽度

        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            // 
            // XUC_PreviewClose
            // 
            this.Appearance.BackColor = System.Drawing.Color.Black;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "XUC_PreviewClose";
            this.Size = new System.Drawing.Size(90, 30);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.XtraUserControlControlPanel_MouseClick);
            this.MouseLeave += new System.EventHandler(this.XtraUserControlControlPanel_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XtraUserControlControlPanel_MouseMove);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// At most one of these is true, because their x ranges do not overlap; the click handler
        /// picks its action from them.
        /// </summary>
        private bool isCloseHighLight;
        private bool isMaxHighLight;
        /// <summary>
        /// Static, so all instances draw the same glyph. True draws the overlapping restore glyph,
        /// and false draws a single window.
        /// </summary>
        public static bool isMax;

        public XUC_PreviewClose()
        {
            InitializeComponent();
            // Buffered user painting avoids flicker from the Refresh issued on every mouse move,
            // and ResizeRedraw matters because glyphs are placed from this.Width.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Color closeBtnColor = Color.DarkGray;
            Color maxBtnColor = Color.DarkGray;

            LinearGradientBrush bruch1;
            LinearGradientBrush bruch2;

            // The hover backgrounds use fixed pixels (x 40 to 90 for close, 0 to 40 for maximize).
            // SetSigmaBellShape(0.0f) puts the pure end color at the start of the vertical
            // gradient, so the color is strongest at the top and fades to transparent below.
            if (isCloseHighLight)
            {
                bruch1 = new LinearGradientBrush(new Rectangle(40, 0, 50, 30), Color.Transparent, Color.Red, LinearGradientMode.Vertical);
                bruch1.SetSigmaBellShape(0.0f);
                g.FillRectangle(bruch1, 40, 0, 50, 30);
            }
            else if (isMaxHighLight) //被选中
            {
                bruch2 = new LinearGradientBrush(new Rectangle(90, 0, 40, 30), Color.Transparent, Color.Gray, LinearGradientMode.Vertical);
                bruch2.SetSigmaBellShape(0.0f);
                g.FillRectangle(bruch2, 0, 0, 40, 30);
            }
            Color borderColor = Color.FromArgb(75, 75, 75);
            GraphicsPath path;
            // Six outlines of one rounded rectangle, each a pixel higher (y -3 to -8) and Height+5
            // tall. The first four use the parent's back color and the last two darker grays, so
            // this.Parent must be set before painting.
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -3, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), path);
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -4, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), path);
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -5, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), path);
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -6, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), path);
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -7, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(Color.FromArgb(50, 50, 50)), path);
            path = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -8, this.Width, this.Height + 5), BAND);
            g.DrawPath(new Pen(borderColor), path);

            //绘制关闭按钮
            if (isCloseHighLight)
            {
                closeBtnColor = Color.White;
            }
            else
            {
                closeBtnColor = Color.DarkGray;
            }
            // The cross is two diagonals, each three lines thick, placed from the right edge; with
            // Width 90 it spans x 57 to 70 and y 7 to 20.
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 32, 7), new Point(this.Width - 20, 19));
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 32, 8), new Point(this.Width - 21, 19));
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 33, 8), new Point(this.Width - 21, 20));
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 20, 8), new Point(this.Width - 32, 20));
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 21, 8), new Point(this.Width - 32, 19));
            g.DrawLine(new Pen(closeBtnColor), new Point(this.Width - 21, 7), new Point(this.Width - 33, 19));


            //绘制最大化按钮
            if (isMaxHighLight)
            {
                maxBtnColor = Color.White;
            }
            else
            {
                maxBtnColor = Color.DarkGray;
            }
            
            
            // With Width 90 this glyph spans x 13 to 27. When isMax is true, two overlapping
            // outlines form a restore icon; otherwise it is one rectangle with a top bar filling
            // rows 7 to 11.
            if (isMax)
            {
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 11), new Point(this.Width - 67, 11));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 12), new Point(this.Width - 67, 12));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 12), new Point(this.Width - 77, 20));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 67, 12), new Point(this.Width - 67, 20));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 20), new Point(this.Width - 67, 20));

                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 74, 7), new Point(this.Width - 63, 7));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 74, 8), new Point(this.Width - 63, 8));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 74, 8), new Point(this.Width - 74, 11));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 63, 8), new Point(this.Width - 63, 16));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 63, 16), new Point(this.Width - 67, 16));

            }
            else
            {
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 7), new Point(this.Width - 63, 7));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 8), new Point(this.Width - 63, 8));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 9), new Point(this.Width - 63, 9));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 10), new Point(this.Width - 63, 10));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 11), new Point(this.Width - 63, 11));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 12), new Point(this.Width - 77, 19));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 63, 12), new Point(this.Width - 63, 19));
                g.DrawLine(new Pen(maxBtnColor), new Point(this.Width - 77, 20), new Point(this.Width - 63, 20));
            }



        }

        private void XtraUserControlControlPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Close needs 50 < X < Width and maximize needs 0 < X < 50, both with 0 < Y < Height,
            // so x = 50 and the edges select neither.
            if (e.X > 50 && e.X < this.Width && e.Y > 0 && e.Y < this.Height)
            {
                isCloseHighLight = true;
                this.Refresh();
            }
            else
            {
                isCloseHighLight = false;
                this.Refresh();
            }

            if ((e.X > 0 && e.X < 50) && e.Y > 0 && e.Y < this.Height)
            {
                isMaxHighLight = true;
                this.Refresh();
            }
            else
            {
                isMaxHighLight = false;
                this.Refresh();
            }
        }

        private void XtraUserControlControlPanel_MouseLeave(object sender, EventArgs e)
        {
            // Clearing both flags on leave keeps a glyph from staying lit after the pointer exits.
            isCloseHighLight = false;
            isMaxHighLight = false;
            this.Refresh();
        }

        private void XtraUserControlControlPanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (isCloseHighLight )
            {
                this.ParentForm.Close();
            }
            else if (isMaxHighLight)
            {
                // This branch expects the host to be a PreviewForm; isMax is flipped first, and
                // the new value is passed on.
                PreviewForm pForm = this.ParentForm as PreviewForm;
                
                if (isMax)
                {
                    isMax = false;
                }
                else
                {
                    isMax = true;
                }

                pForm.ExtendCallRadioChecked(isMax);
            }
        }
    }
}
