/*
 * A borderless form that frames a template editor control. A dark header control and a title strip
 * sit at the top, an image bar sits at the bottom, and the editor created in the constructor fills
 * the space between them. The title strip paints the current template name itself, read from
 * TemplateProperty on each repaint. Load sets the window size, and closing always reports OK to
 * the caller of ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using DevExpress.XtraEditors.Repository;
using System.Drawing.Text;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using System.Drawing.Drawing2D;
using System.Data.OleDb;
using DevExpress.XtraEditors.Controls;

namespace SyriTor
{
    public class UserTemplate : XtraForm
    {
        private IContainer components = null;
        private XUC_UserTemplateBorder xuC_UserTemplateBorder1;
        private PictureEdit pictureEdit1;
        private XUC_UserTemplate_Test xuC_UserTemplate_Test1;
        private PictureBox pictureBox1;

        /// <summary>
        /// Created and added in the constructor after InitializeComponent, so it joins the controls
        /// after the header, title strip and bottom bar.
        /// </summary>
        XUC_UserTemplate_Test xutt;
        public UserTemplate()
        {
            InitializeComponent();
            // User painting with double buffering and a full redraw on resize keeps the borderless
            // form from flickering.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);

            xutt = new XUC_UserTemplate_Test();
            xutt.Location = new Point(50, 50);
            xutt.Dock = DockStyle.Fill;
            this.Controls.Add(xutt);
            // Docking lays out controls from the back of the z-order forward, so bringing the Fill
            // editor to the front makes it take only the space left by the header, title bar and
            // bottom bar.
            xutt.BringToFront();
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
        /// The controls are added in the order bottom bar, title strip, header. Docking starts from
        /// the last one added, so the 48-pixel header takes y 0. The 27-pixel title strip starts at
        /// y 48, and the 30-pixel bottom bar fills y 738 to 768 of the 1024 by 768 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureEdit1 = new PictureEdit();
            this.pictureBox1 = new PictureBox();
            this.xuC_UserTemplateBorder1 = new XUC_UserTemplateBorder();
            ((ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Dock = DockStyle.Top;
            this.pictureEdit1.EditValue = SyriTor.Properties.Resources.nav;
            this.pictureEdit1.Location = new Point(0, 48);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Size = new Size(1024, 27);
            this.pictureEdit1.TabIndex = 2;
            this.pictureEdit1.Paint += new PaintEventHandler(this.pictureEdit1_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = SyriTor.Properties.Resources.Bottom;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.Dock = DockStyle.Bottom;
            this.pictureBox1.Location = new Point(0, 738);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(1024, 30);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // xuC_UserTemplateBorder1
            // 
            this.xuC_UserTemplateBorder1.Appearance.BackColor = Color.FromArgb(40, 40, 40);
            this.xuC_UserTemplateBorder1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplateBorder1.AutoSize = true;
            this.xuC_UserTemplateBorder1.Dock = DockStyle.Top;
            this.xuC_UserTemplateBorder1.Location = new Point(0, 0);
            this.xuC_UserTemplateBorder1.Name = "xuC_UserTemplateBorder1";
            this.xuC_UserTemplateBorder1.Size = new Size(1024, 48);
            this.xuC_UserTemplateBorder1.TabIndex = 1;
            // 
            // UserTemplate
            // 
            this.Appearance.BackColor = Color.FromArgb(244, 244, 244);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureEdit1);
            this.Controls.Add(this.xuC_UserTemplateBorder1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = SyriTor.Properties.Resources.Androidlogo;
            this.Name = "UserTemplate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "EzLayout";
            this.FormClosed += new FormClosedEventHandler(this.UserTemplate_FormClosed);
            this.Load += new EventHandler(this.UserTemplate_Load);
            this.Paint += new PaintEventHandler(this.UserTemplate_Paint);
            ((ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region 事件
        /// <summary>
        /// 重绘窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserTemplate_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 绘制标题文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureEdit1_Paint(object sender, PaintEventArgs e)
        {
            // The label is the localized prefix joined to TemplateProperty.TemplateName, read
            // fresh each time the strip repaints.
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            // 绘制文字阴影
            g.DrawString(MainForm.GetString("UserTemplate.TemplateName")+ TemplateProperty.TemplateName, new Font(MainForm.GetString("Template_Select.Youyuan"), 12f, FontStyle.Bold), new SolidBrush(Color.White), new PointF(6, 6));
            // Drawn after the white copy and one pixel up and to the left, so the gray text lands
            // on top and the white shows as a shadow; swapping the two calls would hide the text
            // under the white.
            g.DrawString(MainForm.GetString("UserTemplate.TemplateName") + TemplateProperty.TemplateName, new Font(MainForm.GetString("Template_Select.Youyuan"), 12f, FontStyle.Bold), new SolidBrush(Color.FromArgb(75, 75, 75)), new PointF(5, 5));
        }
        #endregion

        /// <summary>
        /// 关闭窗体触发，使其对话框关闭，保证返回之前窗口可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserTemplate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the form was closed, so ShowDialog always returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 刷新窗体大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserTemplate_Load(object sender, EventArgs e)
        {
            // The resolution is matched as an exact string such as 1920*1080. Both branches set
            // 1024 by 750, so the form ends 18 pixels shorter than the 768-high client size from
            // InitializeComponent, and the bottom-docked bar moves up with it.
            if (TemplateProperty.Resolution == "1920*1080" || TemplateProperty.Resolution == "1366*768" || TemplateProperty.Resolution == "1280*720")
            {
                this.Size = new Size(1024, 750);
            }
            else
                this.Size = new Size(1024, 750);
        }
    }
}
