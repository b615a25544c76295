/*
 * Edits a screen template inside a DevExpress user control, with a horizontal or vertical layout
 * chosen from the static TemplateProperty.Horizon flag. The constructor reads the "width*height"
 * string in TemplateProperty.Resolution into the template size and derives a display scale. It
 * then resets several static TemplateProperty flags and sets default date/time style values. Next
 * it builds an XUC_Ctrl icon bar whose eight icons all report clicks to pb_Click.
 * InitializeComponent builds two context menus: one moves the selected item to the top, up, down
 * or bottom or deletes it, and the other only deletes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ChannelWe.Utilities;
using DevExpress.Utils;  

namespace SyriTor
{
    ///<summary>
    ///UserTemplate 编辑器
    ///</summary>
    public partial class XUC_UserTemplate_Test : DevExpress.XtraEditors.XtraUserControl
    {
        #region 变量定义

        private const int Band = 5;

        private const int MinWidth = 10;
        private const int MinHeight = 10;

        private string _where = "Right";
        /// <summary>
        /// Copied from the static flag once, when the field initializers run before the constructor
        /// body; it does not follow later changes to TemplateProperty.Horizon.
        /// </summary>
        private bool HorV = TemplateProperty.Horizon;
        /// <summary>
        /// Concatenated once at construction from the startup folder and MainForm.m_Trade, so a
        /// later change to m_Trade does not alter this path.
        /// </summary>
        private string resourcepath = Application.StartupPath + "\\SCENE\\" +  MainForm.m_Trade+ "\\DefaultImage";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem SetToTopToolStripMenuItem;
        private ToolStripMenuItem UpToolStripMenuItem;
        private ToolStripMenuItem DownToolStripMenuItem;
        private ToolStripMenuItem SetToBottomToolStripMenuItem;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private Label lbl2;
        private string style1;
        private string style2;
        private string style3;
        private string style4;
        private string style5;
        private Dictionary<string, Xbutton> _dicBut;
        private Xbutton _xbut;

        private XUC_Ctrl template_btn;

        private int btnh;
        private int btnw;
        private bool isOpen = false;
        private bool is_max;
        private string style11;
        private string style22;
        private string style33;
        private string style44;

        //窗口处理
        private EnumMousePointPosition m_MousePointPosition;
        private Point p = new Point();
        private Point p1;
        private string BackImagePath;
        private DevExpress.XtraEditors.PanelControl pc_btn;
        private DevExpress.XtraEditors.PanelControl pc_design;
        private DevExpress.XtraEditors.PanelControl pc_design_vertical;
        private DevExpress.XtraEditors.PanelControl pc_txt;
        private DevExpress.XtraEditors.PictureEdit pe_Save;
        private DevExpress.XtraEditors.PictureEdit pe_SaveAs;
        private DevExpress.XtraEditors.LabelControl lbl_X;
        private DevExpress.XtraEditors.LabelControl lbl_Y;
        private DevExpress.XtraEditors.LabelControl lbl_Width;
        private DevExpress.XtraEditors.LabelControl lbl_Height;
        private DevExpress.XtraEditors.LabelControl lbl_Proportion;
        private DevExpress.XtraEditors.LabelControl lbl_Pixel;
        private DevExpress.XtraEditors.LabelControl lbl_AreaName;
        private DevExpress.XtraEditors.LabelControl lbl_AreaNameDisplay;
        private DevExpress.XtraEditors.TextEdit txt_X;
        private DevExpress.XtraEditors.TextEdit txt_XP;
        private DevExpress.XtraEditors.TextEdit txt_Y;
        private DevExpress.XtraEditors.TextEdit txt_YP;
        private DevExpress.XtraEditors.TextEdit txt_W;
        private DevExpress.XtraEditors.TextEdit txt_WP;
        private DevExpress.XtraEditors.TextEdit txt_H;
        private DevExpress.XtraEditors.TextEdit txt_HP;
        private DevExpress.XtraEditors.PictureEdit pe_dt;
        private DevExpress.XtraEditors.LabelControl lbl_dt;
        private DevExpress.XtraEditors.LabelControl lbl_style;
        private DevExpress.XtraEditors.LabelControl lbl_font;
        private DevExpress.XtraEditors.LabelControl lbl_color;
        private DevExpress.XtraEditors.LabelControl lbl_size;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_style;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_font;
        private DevExpress.XtraEditors.ColorEdit ce_color;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_size;
        private DevExpress.XtraEditors.PictureEdit pe_AutoSize;
        private DevExpress.XtraEditors.PictureEdit pe_BgSettings;
        private DevExpress.XtraEditors.LabelControl lbl_BgSettings;
        private DevExpress.XtraEditors.PictureEdit pe_ChangeBgPic;
        private DevExpress.XtraEditors.ColorEdit ce_BgChangeColor;
        private DevExpress.XtraEditors.LabelControl lbl_BgChangeColor;
        private DevExpress.XtraEditors.PictureEdit pe_line1;
        private DevExpress.XtraEditors.PictureEdit pe_line2;
        private DevExpress.XtraEditors.PictureEdit pe_line3;
        private DevExpress.XtraEditors.PictureEdit pe_line4;
        private DevExpress.XtraEditors.PictureEdit pe_line5;
        private DevExpress.XtraEditors.PictureEdit pe_line6;
        private DevExpress.XtraEditors.PictureEdit pe_line7;
        private ErrorProvider errorProvider1;

        TemplateProperty _template;
        private Point _oldPoint;
        private Point _Point;
        private Size _oldSize;
        private Size _Size;

        #endregion
        // 当前模板的分辨率倍数
        private float proportion;

        /// <summary>
        /// Work here depends on static TemplateProperty state that other code reads and writes, so
        /// creating this control resets shared settings.
        /// </summary>
        public XUC_UserTemplate_Test()
        {
            InitializeComponent();
            // InitializeComponent sets AutoScaleMode to Font, and this later assignment overrides
            // it so the designed pixel layout is not rescaled by font size.
            AutoScaleMode = AutoScaleMode.None;

            // The dictionary is created before LoadButtons runs at the end of the constructor.
            _dicBut = new Dictionary<string, Xbutton>();

            _template = new TemplateProperty();
            if (TemplateProperty.Horizon == true)
            {
                InitXuc_Horizon();
                // Resolution must hold "W*H". For "1920*1080", Width becomes 1920 and Height
                // becomes 1080. Without a '*', IndexOf returns -1 and Substring(0, -1) throws. A
                // non-numeric part makes int.Parse throw.
                _template.Width = int.Parse(TemplateProperty.Resolution.Substring(0, TemplateProperty.Resolution.IndexOf('*')));
                _template.Height = int.Parse(TemplateProperty.Resolution.Substring(TemplateProperty.Resolution.IndexOf('*') + 1));

                // The horizontal scale is width relative to 544, rounded to two decimals by
                // formatting and parsing back. For example, 1920 / 544 = 3.529… becomes "3.53" and
                // then 3.53f. Both steps use the current culture, so the round trip stays
                // consistent.
                proportion = float.Parse(((float)_template.Width / 544d).ToString("0.00"));
            }
            else
            {
                InitXuc_Vertical();
                _template.Width = int.Parse(TemplateProperty.Resolution.Substring(0, TemplateProperty.Resolution.IndexOf('*')));
                _template.Height = int.Parse(TemplateProperty.Resolution.Substring(TemplateProperty.Resolution.IndexOf('*') + 1));
                // The vertical scale uses height relative to 640. For example, "1080*1920" gives
                // 1920 / 640 = 3.00.
                proportion = float.Parse((_template.Height / 640.0f).ToString("0.00"));
            }

            // These flags are static, so the reset turns off background, video, date and time, and
            // sets both style numbers to 1, for every other reader too.
            TemplateProperty.BeBackGround = false;
            TemplateProperty.Video = false;
            TemplateProperty.DateStyle = 1;
            TemplateProperty.TimeStyle = 1;
            TemplateProperty.BeDate = false;
            TemplateProperty.BeTime = false;

            AddDateTimeStyle(true);

            cbe_style.SelectedIndex = 0;
            ce_color.Color = Color.Red;
            cbe_font.SelectedIndex = 0;
            cbe_size.SelectedIndex = 0;
            DateEditEnabled(false);

            // The icon bar sits at (20, 60) inside pc_btn. Every icon key is wired to the same
            // pb_Click handler, which receives each click with its sender.
            template_btn = new XUC_Ctrl();
            template_btn.Location = new Point(10+10, 60);
            template_btn.SetIconClickEvent("Bgd", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Video", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Image", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Text", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Logo", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Date", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("Time", new MouseEventHandler(pb_Click));
            template_btn.SetIconClickEvent("StaticText", new MouseEventHandler(pb_Click));
            pc_btn.Controls.Add(template_btn);

            // The provider is created here rather than in InitializeComponent.
            // BlinkIfDifferentError blinks the icon only when a new, different error text is set.
            errorProvider1 = new ErrorProvider();
            errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

            // Stored buttons are loaded only when STRVALUE is non-null.
            if (STRVALUE!=null)
            {
                LoadButtons(STRVALUE);
            }

            // Invalidate queues a repaint, which raises Paint and runs XUC_UserTemplate_Test_Paint
            // as wired in InitializeComponent.
            Invalidate();//强制重绘  
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Both context menus were created with this container, so disposing it releases them.
            // Nothing here runs when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes child controls, including the icon bar added to pc_btn.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetToTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetToBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetToTopToolStripMenuItem,
            this.UpToolStripMenuItem,
            this.DownToolStripMenuItem,
            this.SetToBottomToolStripMenuItem,
            this.DeleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(66, 114);
            // 
            // SetToTopToolStripMenuItem
            // 
            this.SetToTopToolStripMenuItem.Name = "SetToTopToolStripMenuItem";
            this.SetToTopToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.SetToTopToolStripMenuItem.Text = global::SyriTor.MainForm.GetString("XUC_UserTemplate_Test.SetToTop");
            this.SetToTopToolStripMenuItem.Click += new System.EventHandler(this.ToolItemTop_Click);
            // 
            // UpToolStripMenuItem
            // 
            this.UpToolStripMenuItem.Name = "UpToolStripMenuItem";
            this.UpToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.UpToolStripMenuItem.Text = global::SyriTor.MainForm.GetString("XUC_UserTemplate_Test.Up");
            this.UpToolStripMenuItem.Click += new System.EventHandler(this.ToolItemPre_Click);
            // 
            // DownToolStripMenuItem
            // 
            this.DownToolStripMenuItem.Name = "DownToolStripMenuItem";
            this.DownToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.DownToolStripMenuItem.Text = global::SyriTor.MainForm.GetString("XUC_UserTemplate_Test.Down");
            this.DownToolStripMenuItem.Click += new System.EventHandler(this.ToolItemNext_Click);
            // 
            // SetToBottomToolStripMenuItem
            // 
            this.SetToBottomToolStripMenuItem.Name = "SetToBottomToolStripMenuItem";
            this.SetToBottomToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.SetToBottomToolStripMenuItem.Text = global::SyriTor.MainForm.GetString("XUC_UserTemplate_Test.SetToBottom");
            this.SetToBottomToolStripMenuItem.Click += new System.EventHandler(this.ToolItemBottom_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.DeleteToolStripMenuItem.Text = global::SyriTor.MainForm.GetString("XUC_UserTemplate_Test.Delete");
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDelete});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(153, 48);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemDelete.Text = "Delete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // XUC_UserTemplate_Test
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "XUC_UserTemplate_Test";
            this.Size = new System.Drawing.Size(1024, 768);
            this.Load += new System.EventHandler(this.XUC_UserTemplate_Test_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.XUC_UserTemplate_Test_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
