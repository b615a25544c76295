/*
 * A borderless dialog that shows a message with picture buttons, either a Yes/No pair or a single
 * centred OK. The constructor fills in the text, picks the button images for the culture that
 * MainForm reports, and then clips the body panel to a shape with rounded bottom corners. The
 * mouse handlers change the button images on hover, drag the window by its header panel, and close
 * the dialog with a result. The hover handlers read m_MsgType and MainForm.DEFAULT_CULTURE, so
 * both must be set by the constructor before the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace SyriTor
{
    /// <summary>A message box with a single OK button.</summary>
    public enum MessageBoxType { warning = 1 }

    public partial class MessageBoxB : DevExpress.XtraEditors.XtraForm
    {
        private string _title;
        /// <summary>
        /// 1 selects the single-OK layout and images; any other value keeps the Yes/No pair.
        /// </summary>
        private int m_MsgType = 0;

        /// <summary>
        /// Static, so every instance shares it: 0 after an OK click, 1 after a Cancel click. It
        /// keeps the value from the last such click.
        /// </summary>
        public static int ReSatus = 0;

        /// <summary>
        /// Behaviour depends on msgType; 1 gives a single OK button and any other value gives
        /// Yes/No.
        /// </summary>
        public MessageBoxB(string msg, string title, int msgType)
        {
            InitializeComponent();

            this.labelControl1.Text = msg;
            this.Text = title;
            this._title = title;
            m_MsgType = msgType;

            // Refreshes the shared culture here because the hover handlers read it later to choose
            // their images.
            MainForm.DEFAULT_CULTURE = MainForm.GetDefaultCulture();
            string strDefaultCulture = MainForm.DEFAULT_CULTURE.ToString();

            switch (strDefaultCulture)
            {
                case "zh-CN":
                    {
                        if (msgType == 1)
                        {
                            peCancel.Visible = false;
                            this.peOK.Image = SyriTor.Properties.Resources.ok_cn;
                            // Centres OK in the bottom strip. With the designer sizes: ((295 - 80)
                            // / 2, (42 - 30) / 2) = (107, 6), using integer division.
                            this.peOK.Location = new Point((panelBottom.Width - peOK.Width) / 2, (panelBottom.Height - peOK.Height) / 2);
                        }
                        else
                        {
                            peOK.Image = SyriTor.Properties.Resources.yes_cn;
                            peCancel.Image = SyriTor.Properties.Resources.no_cn;
                        }
                        break;
                    }
                case "en-US":
                    {
                        if (msgType == 1)
                        {
                            peCancel.Visible = false;
                            this.peOK.Image = SyriTor.Properties.Resources.ok_en;
                            this.peOK.Location = new Point((panelBottom.Width - peOK.Width) / 2, (panelBottom.Height - peOK.Height) / 2);
                        }
                        else
                        {
                            peOK.Image = SyriTor.Properties.Resources.yes_en;
                            peCancel.Image = SyriTor.Properties.Resources.no_en;
                        }
                        break;
                    }
                // Other cultures keep the images and layout from the designer, including the
                // Cancel button. The hover handlers treat every culture except zh-CN as English.
                default:
                    {
                        break;
                    }
            }
            SetStyle();
        }

        /// <summary>
        /// MessageBoxButtons.OK (0) gives Yes/No and OKCancel (1) a single OK, as msgType does.
        /// </summary>
        public MessageBoxB(string msg, string title, MessageBoxButtons buttons) : this(msg, title, (int)buttons) { }

        /// <summary>
        /// MessageBoxType.warning is 1, so it gives the single-OK layout.
        /// </summary>
        public MessageBoxB(string msg, string title, MessageBoxType type) : this(msg, title, (int)type) { }

        private void SetStyle()
        {
            Region r = new Region();
            r.MakeEmpty();
            // The region uses the panel size at construction, with corner radius 3. Painting and
            // mouse hits are limited to that shape.
            System.Drawing.Drawing2D.GraphicsPath gp = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, panelControl2.Width, panelControl2.Height), 3);
            r.Union(gp);
            this.panelControl2.Region = r;
        }

        private void MessageBoxB_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panelControl1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The header has its own painted title because the form has no border. The font family
            // name comes from a MainForm string lookup.
            g.DrawString(_title, new Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.White), new PointF(5, 9));

        }

        private void panelControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Releases the capture the panel took on mouse down, so the system move started by the
            // next call gets the mouse.
            win32.ReleaseCapture();
            // SC_MOVE combined with the caption hit-test code moves the window as if its missing
            // title bar were dragged.
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        private void peOK_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button counts; other buttons do nothing.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // DialogResult is set before Close, so ShowDialog returns it.
                this.DialogResult = DialogResult.OK;
                ReSatus = 0;
                this.Close();
            }
        }

        private void peCancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.DialogResult = DialogResult.Cancel;
                ReSatus = 1;
                this.Close();
            }
        }

        private void peOK_MouseEnter(object sender, EventArgs e)
        {
            // Handlers are attached only to the two PictureEdits, so the cast yields the hovered
            // button.
            PictureEdit pe = sender as PictureEdit;
            string strDefaultCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (strDefaultCulture.Equals("zh-CN"))
            {
                // The highlight image must match the layout chosen in the constructor: OK for type
                // 1, Yes otherwise.
                if (m_MsgType == 1)
                    pe.Image = SyriTor.Properties.Resources.okHightLight_cn;
                else
                    pe.Image = SyriTor.Properties.Resources.yesHightLight_cn;
            }
            else
            {
                if (m_MsgType == 1)
                    pe.Image = SyriTor.Properties.Resources.okHightLight_en;
                else
                    pe.Image = SyriTor.Properties.Resources.yesHightLight_en;
            }
        }

        private void peOK_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string strDefaultCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (strDefaultCulture.Equals("zh-CN"))
            {
                // Restores the normal image that the constructor set for the same culture and
                // type.
                if (m_MsgType == 1)
                    pe.Image = SyriTor.Properties.Resources.ok_cn;
                else
                    pe.Image = SyriTor.Properties.Resources.yes_cn;
            }
            else
            {
                if (m_MsgType == 1)
                    pe.Image = SyriTor.Properties.Resources.ok_en;
                else
                    pe.Image = SyriTor.Properties.Resources.yes_en;
            }
        }

        private void peCancel_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string strDefaultCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (strDefaultCulture.Equals("zh-CN"))
            {
                // Cancel shows only in the Yes/No layout, so there is no type check here.
                pe.Image = SyriTor.Properties.Resources.noHightLight_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.noHightLight_en;
            }
        }

        private void peCancel_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string strDefaultCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (strDefaultCulture.Equals("zh-CN"))
            {
                pe.Image = SyriTor.Properties.Resources.no_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.no_en;
            }
        }

        private void panelControl2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g2 = e.Graphics;
            g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // A light line one pixel below the top edge, across the full form width.
            g2.DrawLine(new Pen(Color.LightGray), 0, 1, this.Width, 1);
            // The width and height are reduced by 1 and 2, which keeps the dark outline's right
            // and bottom edges inside the clip region from SetStyle.
            g2.DrawPath(new Pen(Color.DarkGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, panelControl2.Width - 1, panelControl2.Height - 2), 3));
            // This path starts at (-1, -1) and is 3 wider with radius 4, so much of it falls
            // outside the clip region. Only the parts inside it are painted.
            g2.DrawPath(new Pen(Color.LightGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, panelControl2.Width + 3, panelControl2.Height), 4));
        }
    }
}
