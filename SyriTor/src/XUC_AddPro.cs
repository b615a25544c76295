/*
 * Shows a stretched thumbnail picture with an arrow image beside it or below it. In the horizontal
 * layouts it also shows a timer icon and a duration label in a strip under the thumbnail. The
 * UpdateSizeLocation overloads place these children from the resource image sizes and the scale
 * factors in Utilities, so the control's own Height must already be set when they run. Hovering
 * the thumbnail stores it in peHover, which makes its Paint handler draw an overlay with play and
 * delete icons. A left click on the hovered thumbnail records which icon was hit in DelOrPlay and
 * then raises UserControlPeMouseClick, so handlers should read DelOrPlay inside the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SyriTor
{
    public class XUC_AddPro : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PictureEdit peArrow;
        public DevExpress.XtraEditors.PictureEdit pePro;
        private DevExpress.XtraEditors.PictureEdit peHover;

        public string scheduleID = "";//文件唯一id号
        public string scheduleName = "";//文件名
        public string proTotalTime = "";
        /// <summary>
        /// These are created here instead of in InitializeComponent and are set up in the
        /// constructor; the layout methods read their widths to center the icon and label together
        /// under the thumbnail.
        /// </summary>
        DevExpress.XtraEditors.PictureEdit picTimer1 = new PictureEdit();
        DevExpress.XtraEditors.LabelControl lblControl1 = new LabelControl();

        int previewPlayWH = 30;//预览图片中的播放图标图片的宽高
        int previewDelWH = 20;//预览图片中的删除图标的图片的宽高

        /// <summary>
        /// Has the same shape as EventHandler; the sender passed is this control, not the picture
        /// that was clicked.
        /// </summary>
        public delegate void peMouseClickHandel(object sender, EventArgs e);
        /// <summary>
        /// Holds the result of the last hovered left click: 0 for the delete icon, 1 for the play
        /// icon, 9 for anywhere else.
        /// </summary>
        private int _DelOrPlay;
        /// <summary>
        /// Backing delegate for UserControlPeMouseClick, changed only through the compare-exchange
        /// loops in the event accessors.
        /// </summary>
        private peMouseClickHandel _PeMouseClick;

        public XUC_AddPro()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);//解决闪烁问题
            this.SetStyle(ControlStyles.ResizeRedraw, true); //调整大小时重绘 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); //禁止擦除背景 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //双缓冲 
            this.SetStyle(ControlStyles.Selectable, true); //能够被选择 

            picTimer1.BackColor = Color.Transparent;
            // The layout code relies on this fixed width of 20 when centering the timer and label
            // pair.
            picTimer1.Size = new Size(20, 23);
            picTimer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            picTimer1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.Controls.Add(picTimer1);
            picTimer1.Image = Properties.Resources.timer;

            lblControl1.Font = new Font("幼圆", 14, FontStyle.Regular, GraphicsUnit.Pixel);//显示时长字体类型
            lblControl1.Text = "00:00:00";
            // With auto size off, the label's Width does not follow its text, so the centering
            // math works from a stable width.
            lblControl1.AutoSizeMode = LabelAutoSizeMode.None;
            this.Controls.Add(lblControl1);

            // Starts as 9 so that a read before any click reports neither icon.
            _DelOrPlay = 9;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates pePro and peArrow at default positions; only pePro gets paint and mouse
        /// handlers, and UpdateSizeLocation replaces these bounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.pePro = new DevExpress.XtraEditors.PictureEdit();
            this.peArrow = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pePro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peArrow.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pePro
            // 
            this.pePro.Location = new System.Drawing.Point(20, 33);
            this.pePro.Name = "pePro";
            this.pePro.Properties.AllowFocused = false;
            this.pePro.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pePro.Properties.Appearance.Options.UseBackColor = true;
            this.pePro.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pePro.Properties.ShowMenu = false;
            this.pePro.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pePro.Size = new System.Drawing.Size(100, 96);
            this.pePro.TabIndex = 0;
            this.pePro.Paint += new System.Windows.Forms.PaintEventHandler(this.pePro_Paint);
            this.pePro.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pePro_MouseClick);
            this.pePro.MouseLeave += new System.EventHandler(this.pePro_MouseLeave);
            this.pePro.MouseHover += new System.EventHandler(this.pePro_MouseHover);
            // 
            // peArrow
            // 
            this.peArrow.Location = new System.Drawing.Point(146, 57);
            this.peArrow.Name = "peArrow";
            this.peArrow.Properties.AllowFocused = false;
            this.peArrow.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peArrow.Properties.Appearance.Options.UseBackColor = true;
            this.peArrow.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peArrow.Properties.ShowMenu = false;
            this.peArrow.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peArrow.Size = new System.Drawing.Size(71, 48);
            this.peArrow.TabIndex = 1;
            // 
            // XUC_AddPro
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.peArrow);
            this.Controls.Add(this.pePro);
            this.Name = "XUC_AddPro";
            this.Size = new System.Drawing.Size(244, 151);
            ((System.ComponentModel.ISupportInitialize)(this.pePro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peArrow.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #region 更新大小和图片
        /// <summary>
        /// 更新XUC的大小位置
        /// </summary>
        public void UpdateSizeLocation(string imgFile, string totalTime)
        {
            // Leaves a 30-pixel strip below the thumbnail; with Height 151 the thumbnail is 121
            // high. Here the width is the unscaled loopAdd width, unlike the three-argument
            // overload.
            pePro.Bounds = new Rectangle(0, 0, (int)(SyriTor.Properties.Resources.loopAdd.Width + 0.5), (int)(this.Height - 30 + 0.5));
            if (imgFile != null)
            {
                // Converts backslashes to the platform separator; on Windows the path is
                // unchanged.
                pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            }
            // Puts the arrow right of the thumbnail with its top 10 scaled pixels above the
            // thumbnail's middle; at scale 1 and height 121 that is Y = 60 - 10 = 50.
            peArrow.Bounds = new Rectangle(pePro.Location.X + pePro.Width, pePro.Location.Y + pePro.Height / 2 - (int)(10 * Utilities.scheduleHeightScale + 0.5),
                (int)(SyriTor.Properties.Resources.loopArrow.Width * Utilities.scheduleWidthScale + 0.5), (int)(SyriTor.Properties.Resources.loopArrow.Height * Utilities.scheduleHeightScale + 0.5));
            peArrow.Image = SyriTor.Properties.Resources.loopArrow;
            // Centers the icon, a 7-pixel gap and the label across the thumbnail; with width 100
            // and label width 53, X = (100 - 20 - 53 - 7) / 2 = 10.
            picTimer1.Location = new Point((pePro.Width - picTimer1.Width - lblControl1.Width - 7) / 2, pePro.Height + 3);
            // The label follows the gap at X = 10 + 20 + 7 = 37 and is centered vertically in the
            // 30-pixel strip.
            lblControl1.Location = new Point(picTimer1.Location.X + picTimer1.Width + 7, pePro.Height + (30 - lblControl1.Height) / 2);
            // A null time keeps the label's current text, which starts as 00:00:00.
            if (totalTime != null)
            {
                lblControl1.Text = totalTime;
            }
        }

        /// <summary>
        /// 按节目类型（垂直或者水平）和排列方向更新条目控件的大小位置
        /// </summary>
        /// <param name="type">节目类型："Horizontal" 或 "Vertical"</param>
        /// <param name="imgFile">缩略图文件路径</param>
        /// <param name="totalTime">节目总时长</param>
        public void UpdateSizeLocation(string type, string imgFile, string totalTime)
        {
            // Both branches choose the layout from type; a type other than "Horizontal" or
            // "Vertical" leaves every child unchanged.
            if (TemplateProperty.Horizon)//排列方向水平优先
            {
                if ("Horizontal".Equals(type))//水平模式
                {
                    // Unlike the two-argument overload, the strip height here is scaled by
                    // scheduleHeightScale.
                    pePro.Bounds = new Rectangle(0, 0, (int)(SyriTor.Properties.Resources.loopAdd.Width * Utilities.scheduleWidthScale + 0.5), (int)(this.Height - (30 * Utilities.scheduleHeightScale) + 0.5));
                    if (imgFile != null)
                    {
                        pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                    peArrow.Bounds = new Rectangle(pePro.Location.X + pePro.Width, pePro.Location.Y + pePro.Height / 2 - (int)(10 * Utilities.scheduleHeightScale + 0.5),
                        (int)(SyriTor.Properties.Resources.loopArrow.Width * Utilities.scheduleWidthScale + 0.5), (int)(SyriTor.Properties.Resources.loopArrow.Height * Utilities.scheduleHeightScale + 0.5));
                    peArrow.Image = SyriTor.Properties.Resources.loopArrow;
                    picTimer1.Location = new Point((pePro.Width - picTimer1.Width - lblControl1.Width - 7) / 2, pePro.Height + 3);
                    lblControl1.Location = new Point(picTimer1.Location.X + picTimer1.Width + 7, pePro.Height + (30 - lblControl1.Height) / 2);

                    if (totalTime != null)
                    {
                        lblControl1.Text = totalTime;
                    }
                }
                else if ("Vertical".Equals(type))//垂直模式
                {
                    // The base size is 97 by 56; at scale 1.5 it becomes 146 by 84, since 145.5 +
                    // 0.5 and 84 + 0.5 truncate down.
                    pePro.Bounds = new Rectangle(0, 0, (int)(97 * Utilities.scheduleWidthScale + 0.5), (int)(56 * Utilities.scheduleHeightScale + 0.5));
                    if (imgFile != null)
                    {
                        pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                    // Puts the arrow under the thumbnail's middle with a gap of 2 scaled pixels;
                    // the 7-pixel shift to the left is not scaled.
                    peArrow.Bounds = new Rectangle(pePro.Width / 2 - 7, pePro.Height + (int)(2 * Utilities.scheduleWidthScale + 0.5), 
                        (int)(18 * Utilities.scheduleWidthScale + 0.5), (int)(15 * Utilities.scheduleHeightScale + 0.5));
                    peArrow.Image = SyriTor.Properties.Resources.arrowHead;
                    // The vertical layout has no strip below the thumbnail, so the timer and label
                    // are hidden.
                    picTimer1.Visible = false;
                    lblControl1.Visible = false;
                }
            }
            else//垂直优先
            {
                // Same placement as the horizontal-first Horizontal branch.
                if ("Horizontal".Equals(type))//水平模式
                {
                    pePro.Bounds = new Rectangle(0, 0, (int)(SyriTor.Properties.Resources.loopAdd.Width * Utilities.scheduleWidthScale + 0.5), (int)(this.Height - (30 * Utilities.scheduleHeightScale) + 0.5));
                    if (imgFile != null)
                    {
                        pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                    peArrow.Bounds = new Rectangle(pePro.Location.X + pePro.Width, pePro.Location.Y + pePro.Height / 2 - (int)(10 * Utilities.scheduleHeightScale + 0.5),
                        (int)(SyriTor.Properties.Resources.loopArrow.Width * Utilities.scheduleWidthScale + 0.5), (int)(SyriTor.Properties.Resources.loopArrow.Height * Utilities.scheduleHeightScale + 0.5));
                    peArrow.Image = SyriTor.Properties.Resources.loopArrow;
                    picTimer1.Location = new Point((pePro.Width - picTimer1.Width - lblControl1.Width - 7) / 2, pePro.Height + 3);
                    lblControl1.Location = new Point(picTimer1.Location.X + picTimer1.Width + 7, pePro.Height + (30 - lblControl1.Height) / 2);

                    if (totalTime != null)
                    {
                        lblControl1.Text = totalTime;
                    }
                }
                else if ("Vertical".Equals(type))//垂直模式
                {
                    // Rounds the base height first and then triples it and adds 4; at scale 1 this
                    // gives 56 * 3 + 4 = 172.
                    pePro.Bounds = new Rectangle(0, 0, (int)(97 * Utilities.scheduleWidthScale + 0.5), (int)(56 * Utilities.scheduleHeightScale + 0.5) * 3 + 4);
                    if (imgFile != null)
                    {
                        pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                    }
                    peArrow.Bounds = new Rectangle(pePro.Width / 2 - 7, pePro.Height + (int)(2 * Utilities.scheduleWidthScale + 0.5),
                        (int)(18 * Utilities.scheduleWidthScale + 0.5), (int)(15 * Utilities.scheduleHeightScale + 0.5));
                    peArrow.Image = SyriTor.Properties.Resources.arrowHead;
                    picTimer1.Visible = false;
                    lblControl1.Visible = false;
                }
            }

        }
        #endregion

        public void UpdatePreviewImg(string imgFile)
        {
            // Image.FromFile keeps its file open until the image is disposed, so the old thumbnail
            // is released before it is replaced.
            if (pePro.Image != null)
            {
                pePro.Image.Dispose();   //释放指定控件上的图片
            }
            pePro.Image = Image.FromFile(imgFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));//重新载入图片
            // With no earlier signature there is no buffered file to remove.
            if (!string.IsNullOrEmpty(XUC_StepPage_2_PlaylistEdit.previousThumbSig))
            {
                try
                {
                    // Removes the buffered png named by the previous signature, under the
                    // application path.
                    System.IO.File.Delete(MainForm.m_AppPath + @"\buffer\" + XUC_StepPage_2_PlaylistEdit.previousThumbSig + ".png");
                }
                catch (Exception ex)
                {
                    // The error is only shown, not rethrown, so the signature still moves forward
                    // below.
                    MessageBox.Show(ex.Message);
                }
            }
            // The current signature becomes the one whose file the next call deletes.
            XUC_StepPage_2_PlaylistEdit.previousThumbSig = XUC_StepPage_2_PlaylistEdit.thumbSig;
        }

        #region 预览图的悬停与点击
        private void pePro_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pe = sender as DevExpress.XtraEditors.PictureEdit;
            Graphics g = e.Graphics;
            // Draws the overlay only on the hovered picture; otherwise the control paints just its
            // image.
            if (pe == peHover)
            {
                //播放覆盖图位置是节目图片的中央
                int playX = (pe.Width - previewPlayWH) / 2;
                int playY = (pe.Height - previewPlayWH) / 2;

                // Darkens the whole picture with black at alpha 100 before the icons are drawn on
                // top.
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pe.Width - 1, pe.Height - 1));
                g.DrawImage(Properties.Resources.maskPlay, new Rectangle(new Point(playX, playY), new Size(40, 40)));
                // Puts the delete icon 2 pixels in from the top-right corner, which matches the
                // hit box in pePro_MouseClick.
                g.DrawImage(Properties.Resources.proDel, new Point(pe.Width - previewDelWH - 2, 2));
            }
        }

        private void pePro_MouseHover(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit cpe = sender as DevExpress.XtraEditors.PictureEdit;
            DevExpress.XtraEditors.PictureEdit old = peHover;
            peHover = cpe;
            // Repaints the previously hovered picture to remove its overlay, then the new one to
            // draw its overlay.
            if (old != null) old.Refresh();
            cpe.Refresh();
        }

        private void pePro_MouseLeave(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit old = peHover;
            // Clearing peHover both removes the overlay and makes later clicks do nothing until
            // the next hover.
            peHover = null;
            if (old != null) old.Refresh();
        }

        private void pePro_MouseClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit cpe = sender as DevExpress.XtraEditors.PictureEdit;
            // Only a left click acts, and only while the picture is marked as hovered.
            if (e.Button == MouseButtons.Left && cpe == peHover)
            {
                //节目删除按钮的位置
                int delX1 = cpe.Width - previewDelWH - 2;
                int delY1 = 2;
                int delX2 = delX1 + 20;
                int delY2 = delY1 + 20;

                //播放覆盖图位置是节目图片的中央
                int playX1 = (cpe.Width - previewPlayWH) / 2;
                // At 100 by 96 the play box spans X 35 to 65 and Y 33 to 63.
                int playY1 = (cpe.Height - previewPlayWH) / 2;
                int playX2 = playX1 + previewPlayWH;
                int playY2 = playY1 + previewPlayWH;
                // The comparisons are strict, so a click on a box edge counts as neither icon;
                // delete is tested first, so it wins where the boxes overlap.
                if (delX1 < e.X && e.X < delX2 && delY1 < e.Y && e.Y < delY2)
                {
                    _DelOrPlay = 0;
                }
                else if (playX1 < e.X && e.X < playX2 && playY1 < e.Y && e.Y < playY2)
                {
                    _DelOrPlay = 1;

                }
                else
                {
                    _DelOrPlay = 9;
                }
                // Raised after DelOrPlay is set, so handlers can read the result right away.
                _PeMouseClick(this, new System.EventArgs());
            }

        }
        public int DelOrPlay
        {
            get { return _DelOrPlay; }
            // Lets callers reset the result, for example back to 9, after handling a click.
            set
            {
                _DelOrPlay = value;
            }
        }

        public event peMouseClickHandel UserControlPeMouseClick
        {
            // Reads the current delegate, builds the combined one, and swaps it in only if the
            // field is still unchanged; otherwise it retries with the newer value, so concurrent
            // subscriptions are not lost.
            add
            {
                peMouseClickHandel peMouseClick;
                peMouseClickHandel tempPeMouseClick = this._PeMouseClick;
                do
                {
                    peMouseClick = tempPeMouseClick;
                    peMouseClickHandel tempValue = (peMouseClickHandel)Delegate.Combine(peMouseClick, value);
                    tempPeMouseClick = System.Threading.Interlocked.CompareExchange(ref this._PeMouseClick, tempValue, peMouseClick);
                }
                while (tempPeMouseClick != peMouseClick);
            }
            remove
            {
                // Works the same way as add, but with Delegate.Remove; removing a handler that is
                // not subscribed leaves the list unchanged.
                peMouseClickHandel peMouseClick;
                peMouseClickHandel tempPeMouseClick = this._PeMouseClick;
                do
                {
                    peMouseClick = tempPeMouseClick;
                    peMouseClickHandel tempValue = (peMouseClickHandel)Delegate.Remove(peMouseClick, value);
                    tempPeMouseClick = System.Threading.Interlocked.CompareExchange(ref this._PeMouseClick, tempValue, peMouseClick);
                }
                while (tempPeMouseClick != peMouseClick);
            }
        }
        #endregion
    }
}
