/*
 * A borderless dialog that shows a read-only message under a hand-drawn title bar, with one or two
 * picture buttons. The constructor fills in the text and title, then picks button images from the
 * current culture and the message type; type 1 hides Cancel and centres OK. It then clips the body
 * panel to a bottom-rounded shape. Hover handlers swap each button between its normal and
 * highlighted image. Click handlers set DialogResult and the static ReSatus before closing, and
 * pressing on the top panel drags the window.
 */
namespace SyriTor
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using SyriTor.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class MessageBoxC : XtraForm
    {
        private string _title;
        private IContainer components;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private Panel panelBottom;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private PictureEdit peCancel;
        private PictureEdit peOK;
        /// <summary>
        /// The click handlers here write 0 for OK and 1 for Cancel. Because the field is static, it
        /// holds the choice from the most recent click across all instances.
        /// </summary>
        public static int ReSatus;
        /// <summary>
        /// A value of 1 means a single OK button; any other value means a yes/no pair. The peOK
        /// hover handlers read it to pick the matching image.
        /// </summary>
        private int m_MsgType;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;

        public MessageBoxC(string msg, string title, int msgType)
        {
            this.InitializeComponent();
            this.memoEdit1.Text = msg;
            this.Text = title;
            this._title = title;
            this.m_MsgType = msgType;
            // The shared culture is refreshed here, and the hover handlers later compare against
            // this same static value.
            MainForm.DEFAULT_CULTURE = MainForm.GetDefaultCulture();
            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    if (msgType == 1)
                    {
                        this.peCancel.Visible = false;
                        this.peOK.Image = Resources.ok_cn;
                        // Centres OK in the bottom panel using integer division. For example, the
                        // 295x42 panel and the 80x30 button give ((295-80)/2, (42-30)/2) = (107,
                        // 6).
                        this.peOK.Location = new Point((this.panelBottom.Width - this.peOK.Width) / 2, (this.panelBottom.Height - this.peOK.Height) / 2);
                    }
                    else
                    {
                        this.peOK.Image = Resources.yes_cn;
                        this.peCancel.Image = Resources.no_cn;
                    }
                    break;

                case "en-US":
                    if (msgType == 1)
                    {
                        this.peCancel.Visible = false;
                        this.peOK.Image = Resources.ok_en;
                        this.peOK.Location = new Point((this.panelBottom.Width - this.peOK.Width) / 2, (this.panelBottom.Height - this.peOK.Height) / 2);
                    }
                    else
                    {
                        this.peOK.Image = Resources.yes_en;
                        this.peCancel.Image = Resources.no_en;
                    }
                    break;

                // For any other culture, the designer's yes_cn/no_cn images stay in place and both
                // buttons remain visible, whatever msgType is.
                default:
                    break;
            }
            // This runs after InitializeComponent so that panelControl2 already has its final
            // 295x182 size when the clip shape is built.
            this.SetStyle();
        }

        private void MessageBoxB_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panelControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing the mouse capture and sending a system move command with the caption
            // hit-test makes Windows treat the press as a title-bar drag. This is what lets the
            // borderless form be moved.
            win32.ReleaseCapture();
            win32.SendMessage(base.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        private void panelControl1_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The title is drawn in white at (5, 9), 16pt bold. The font family name is looked up
            // through MainForm.GetString.
            graphics.DrawString(this._title, new Font(MainForm.GetString("Template_Select.Youyuan"), 16f, FontStyle.Bold), new SolidBrush(Color.White), new PointF(5f, 9f));
        }

        private void peCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click answers the dialog; other buttons are ignored.
            if (e.Button == MouseButtons.Left)
            {
                base.DialogResult = DialogResult.Cancel;
                ReSatus = 1;
                base.Close();
            }
        }

        private void peCancel_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit edit = sender as PictureEdit;
            // Any culture other than "zh-CN" gets the English highlight image.
            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                edit.Image = Resources.noHightLight_cn;
            }
            else
            {
                edit.Image = Resources.noHightLight_en;
            }
        }

        private void peCancel_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit edit = sender as PictureEdit;
            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                edit.Image = Resources.no_cn;
            }
            else
            {
                edit.Image = Resources.no_en;
            }
        }

        private void peOK_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                base.DialogResult = DialogResult.OK;
                ReSatus = 0;
                base.Close();
            }
        }

        private void peOK_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit edit = sender as PictureEdit;
            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                // The highlight must match the image set in the constructor: OK for type 1, Yes
                // otherwise.
                if (this.m_MsgType == 1)
                {
                    edit.Image = Resources.okHightLight_cn;
                }
                else
                {
                    edit.Image = Resources.yesHightLight_cn;
                }
            }
            else if (this.m_MsgType == 1)
            {
                edit.Image = Resources.okHightLight_en;
            }
            else
            {
                edit.Image = Resources.yesHightLight_en;
            }
        }

        private void peOK_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit edit = sender as PictureEdit;
            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                if (this.m_MsgType == 1)
                {
                    edit.Image = Resources.ok_cn;
                }
                else
                {
                    edit.Image = Resources.yes_cn;
                }
            }
            else if (this.m_MsgType == 1)
            {
                edit.Image = Resources.ok_en;
            }
            else
            {
                edit.Image = Resources.yes_en;
            }
        }

        private void panelControl2_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Draws a light separator at y=1, then two bottom-rounded outlines. The inner outline
            // is dark gray with radius 3; the outer one starts at (-1,-1), is 3 pixels wider, and
            // is light gray with radius 4.
            graphics.DrawLine(new Pen(Color.LightGray), 0, 1, base.Width, 1);
            graphics.DrawPath(new Pen(Color.DarkGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.panelControl2.Width - 1, this.panelControl2.Height - 2), 3));
            graphics.DrawPath(new Pen(Color.LightGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, this.panelControl2.Width + 3, this.panelControl2.Height), 4));
        }

        private void SetStyle()
        {
            // The region starts empty and is unioned with the path, so it equals exactly the
            // rounded shape, and anything outside it is clipped from the panel.
            System.Drawing.Region region = new System.Drawing.Region();
            region.MakeEmpty();
            GraphicsPath path = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.panelControl2.Width, this.panelControl2.Height), 3);
            region.Union(path);
            this.panelControl2.Region = region;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelControl2 fills the form. Docking runs in reverse of the order controls were added,
        /// so the top bar (36) and the bottom bar (42) dock first, and memoEdit1 fills the
        /// remaining 104 pixels between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panelControl2 = new PanelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.panelBottom = new Panel();
            this.peCancel = new PictureEdit();
            this.peOK = new PictureEdit();
            ((ISupportInitialize)this.panelControl1).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)this.panelControl2).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)this.memoEdit1.Properties).BeginInit();
            this.panelBottom.SuspendLayout();
            ((ISupportInitialize)this.peCancel.Properties).BeginInit();
            ((ISupportInitialize)this.peOK.Properties).BeginInit();
            base.SuspendLayout();
            this.panelControl1.Appearance.BackColor = Color.FromArgb(40, 40, 40);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(295, 36);
            this.panelControl1.TabIndex = 0;
            this.panelControl1.Paint += new PaintEventHandler(this.panelControl1_Paint);
            this.panelControl1.MouseDown += new MouseEventHandler(this.panelControl1_MouseDown);
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = Color.FromArgb(50, 50, 50);
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new Point(242, 0);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            this.panelControl2.Appearance.BackColor = Color.FromArgb(235, 235, 235);
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.memoEdit1);
            this.panelControl2.Controls.Add(this.panelBottom);
            this.panelControl2.Controls.Add(this.panelControl1);
            this.panelControl2.Dock = DockStyle.Fill;
            this.panelControl2.Location = new Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(295, 182);
            this.panelControl2.TabIndex = 6;
            this.panelControl2.Paint += new PaintEventHandler(this.panelControl2_Paint);
            this.memoEdit1.Dock = DockStyle.Fill;
            this.memoEdit1.Location = new Point(0, 36);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.AllowFocused = false;
            this.memoEdit1.Properties.Appearance.BackColor = Color.Transparent;
            this.memoEdit1.Properties.Appearance.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.memoEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.memoEdit1.Properties.Appearance.Options.UseFont = true;
            this.memoEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            this.memoEdit1.Properties.ReadOnly = true;
            this.memoEdit1.Size = new Size(295, 104);
            this.memoEdit1.TabIndex = 7;
            this.panelBottom.BackColor = Color.FromArgb(185, 185, 185);
            this.panelBottom.Controls.Add(this.peCancel);
            this.panelBottom.Controls.Add(this.peOK);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 140);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(295, 42);
            this.panelBottom.TabIndex = 6;
            this.peCancel.EditValue = Resources.no_cn;
            this.peCancel.Location = new Point(212, 6);
            this.peCancel.Name = "peCancel";
            this.peCancel.Properties.AllowFocused = false;
            this.peCancel.Properties.Appearance.BackColor = Color.Transparent;
            this.peCancel.Properties.Appearance.Options.UseBackColor = true;
            this.peCancel.Properties.BorderStyle = BorderStyles.NoBorder;
            this.peCancel.Properties.ShowMenu = false;
            this.peCancel.Properties.SizeMode = PictureSizeMode.Stretch;
            this.peCancel.Size = new Size(80, 30);
            this.peCancel.TabIndex = 27;
            this.peCancel.MouseClick += new MouseEventHandler(this.peCancel_MouseClick);
            this.peCancel.MouseEnter += new EventHandler(this.peCancel_MouseEnter);
            this.peCancel.MouseLeave += new EventHandler(this.peCancel_MouseLeave);
            this.peOK.EditValue = Resources.yes_cn;
            this.peOK.Location = new Point(126, 6);
            this.peOK.Name = "peOK";
            this.peOK.Properties.AllowFocused = false;
            this.peOK.Properties.Appearance.BackColor = Color.Transparent;
            this.peOK.Properties.Appearance.Options.UseBackColor = true;
            this.peOK.Properties.BorderStyle = BorderStyles.NoBorder;
            this.peOK.Properties.ShowMenu = false;
            this.peOK.Properties.SizeMode = PictureSizeMode.Stretch;
            this.peOK.Size = new Size(80, 30);
            this.peOK.TabIndex = 26;
            this.peOK.MouseClick += new MouseEventHandler(this.peOK_MouseClick);
            this.peOK.MouseEnter += new EventHandler(this.peOK_MouseEnter);
            this.peOK.MouseLeave += new EventHandler(this.peOK_MouseLeave);
            base.Appearance.BackColor = Color.Transparent;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(295, 182);
            base.Controls.Add(this.panelControl2);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = Resources.Androidlogo;
            base.Name = "MessageBoxC";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "MessageBoxB";
            this.Paint += new PaintEventHandler(this.MessageBoxB_Paint);
            ((ISupportInitialize)this.panelControl1).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)this.panelControl2).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((ISupportInitialize)this.memoEdit1.Properties).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((ISupportInitialize)this.peCancel.Properties).EndInit();
            ((ISupportInitialize)this.peOK.Properties).EndInit();
            base.ResumeLayout(false);
        }
    }
}
