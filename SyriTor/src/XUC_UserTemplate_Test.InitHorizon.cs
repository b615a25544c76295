/*
 * Builds the landscape editing screen of the template control in code. It places a left panel, a
 * central design area and a right property panel side by side, then fills the property panel with
 * coordinate boxes, text-style pickers, background controls and separator strips. Each control is
 * created with new, given fixed pixel coordinates, wired to handlers defined in other parts of the
 * class and added to its container. The resolution in TemplateProperty sets the shape of the black
 * design canvas, and MainForm's current culture picks the localized images and captions. Several
 * controls start hidden, so the first view shows the coordinate, date and text-style group; each
 * call creates and adds a fresh set of controls.
 */
using System;
using System.Text;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using DevExpress.LookAndFeel;


namespace SyriTor
{
    /// <summary>
    /// 用户自定义模板测试版
    /// </summary>
    public partial class XUC_UserTemplate_Test : XtraUserControl
    {
        #region 控件初始化方法
        /// <summary>
        /// 横屏初始化
        /// </summary>
        private void InitXuc_Horizon()
        {
            // The three top-level panels sit in one row at y = 2 and are each 640 px tall. This
            // one spans x 20 to 192, the design column spans x 198 to 748 and the property panel
            // spans x 752 to 1001, leaving gaps of 6 and 4 px. Widening one panel or moving its X
            // means shifting every panel to its right, or they overlap.
            pc_btn = new PanelControl();
            pc_btn.Size = new Size(172, 640);
            pc_btn.Location = new Point(20, 2);
            pc_btn.BackColor = Color.FromArgb(227, 227, 227);
            pc_btn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pc_btn.Paint += new PaintEventHandler(pc_btn_Paint);
            this.Controls.Add(pc_btn);

            // This grey frame holds the canvas. It has to be created before pc_design below,
            // because pc_design takes it as Parent.
            pc_design_vertical = new PanelControl();
            pc_design_vertical.Size = new Size(550, 640);
            pc_design_vertical.Location = new Point(198, 2);
            pc_design_vertical.BackColor = Color.FromArgb(227, 227, 227);
            pc_design_vertical.Paint += new PaintEventHandler(pc_design_vertival_Paint);
            pc_design_vertical.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Controls.Add(pc_design_vertical);

            //设计面板
            pc_design = new PanelControl();
            // The canvas is also added to pc_design_vertical.Controls at the end of this block;
            // both steps put it in the same container.
            pc_design.Parent = pc_design_vertical;
            // The canvas is always 544 px wide, which leaves (550 − 544) / 2 = 3 px on each side
            // of the frame, and its height keeps the screen's aspect ratio. The three listed
            // strings are 16:9, so the height is 544 × 9 / 16 = 306 and the top is (640 − 306) / 2
            // = 167, centring it vertically. The match is on exact text, so "1920x1080", an empty
            // string or any unlisted resolution takes the else branch.
            if (TemplateProperty.Resolution == "1920*1080" || TemplateProperty.Resolution == "1366*768" || TemplateProperty.Resolution == "1280*720")
            {
                pc_design.Size = new System.Drawing.Size(544, 306);
                pc_design.Location = new Point(3, 167);
            }

            else
            {
                // The fallback height is 544 × 3 / 4 = 408, a 4:3 shape, and (640 − 408) / 2 = 116
                // centres it in the 640 px frame.
                pc_design.Size = new System.Drawing.Size(544, 408);
                pc_design.Location = new Point(3, 116);
            }

            pc_design.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The black canvas contrasts with the grey (227, 227, 227) used by every panel here.
            // Click and MouseUp are both wired, so a single click on the canvas runs both
            // pc_design_Click and pc_design_MouseUp.
            pc_design.BackColor = Color.Black;
            pc_design.Paint += new PaintEventHandler(pc_design_Paint);
            pc_design.Click += new EventHandler(pc_design_Click);
            pc_design.MouseUp += new MouseEventHandler(pc_design_MouseUp);
            pc_design_vertical.Controls.Add(pc_design);

            //属性面板
            pc_txt = new PanelControl();
            pc_txt.Size = new System.Drawing.Size(249, 640);
            pc_txt.Location = new Point(752, 2);
            pc_txt.BackColor = Color.FromArgb(227, 227, 227);
            pc_txt.Paint += new PaintEventHandler(pc_txt_Paint);
            pc_txt.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Controls.Add(pc_txt);

            //保存按钮
            pe_Save = new PictureEdit();
            pe_Save.Parent = pc_txt;
            pe_Save.Location = new System.Drawing.Point(104, 565);
            pe_Save.Size = new System.Drawing.Size(135, 46);
            // The save image follows the current culture, but only "zh-CN" and "en-US" have a
            // case. Under any other culture the switch matches nothing and the button has no
            // image, though it keeps its size, tooltip and Click handler.
            switch (MainForm.DEFAULT_CULTURE.ToString())            //更换语言
            {
                case "zh-CN":
                    pe_Save.Image = global::SyriTor.Properties.Resources.save_cn;
                    break;

                case "en-US":
                    pe_Save.Image = global::SyriTor.Properties.Resources.save_en;
                    break;
            }
            pe_Save.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // AllowFocused = false means clicking the image button does not move keyboard focus
            // onto it.
            pe_Save.Properties.AllowFocused = false;
            pe_Save.BackColor = Color.Transparent;
            // The tooltip comes from MainForm.GetString with the key "Save", so it follows the
            // same language setting as the captions below.
            pe_Save.ToolTip = MainForm.GetString("Save");
            pe_Save.Click += new EventHandler(pe_Save_Click);
            pc_txt.Controls.Add(pe_Save);

            //另存为按钮
            pe_SaveAs = new PictureEdit();
            pe_SaveAs.Parent = pc_txt;
            // The save-as image (45 × 45 at 168, 565) lies inside the save button's area (135 × 46
            // at 104, 565), so the two share one spot. It starts hidden, which leaves only the
            // save button showing after this method.
            pe_SaveAs.Location = new System.Drawing.Point(168, 565);
            pe_SaveAs.Size = new System.Drawing.Size(45, 45);
            pe_SaveAs.Image = global::SyriTor.Properties.Resources.saveAsLayout;
            pe_SaveAs.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_SaveAs.Properties.AllowFocused = false;
            pe_SaveAs.BackColor = Color.Transparent;
            pe_SaveAs.Click += new EventHandler(pe_SaveAs_Click);
            pe_SaveAs.Visible = false;
            pc_txt.Controls.Add(pe_SaveAs);

            //区域名称
            lbl_AreaName = new LabelControl();
            lbl_AreaName.Parent = pc_txt;
            lbl_AreaName.Location = new System.Drawing.Point(15, 20);
            lbl_AreaName.Text = MainForm.GetString("XUC_UserTemplate_Test.AreaName");
            // The header and the X/Y/W/H letters use 12-pt bold Arial, while the style, font,
            // color and size captions further down use 10-pt regular.
            lbl_AreaName.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_AreaName);
            //区域名称显示
            lbl_AreaNameDisplay = new LabelControl();
            lbl_AreaNameDisplay.Parent = pc_txt;
            lbl_AreaNameDisplay.Location = new System.Drawing.Point(105, 20);
            lbl_AreaNameDisplay.Text = "Video";
            lbl_AreaNameDisplay.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_AreaNameDisplay);

            //画布X坐标标签
            lbl_X = new LabelControl();
            lbl_X.Parent = pc_txt;
            lbl_X.Location = new System.Drawing.Point(15, 76);
            lbl_X.Text = "X";
            lbl_X.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_X);
            //画布X坐标输入框
            txt_X = new TextEdit();
            txt_X.Parent = pc_txt;
            txt_X.Location = new System.Drawing.Point(30, 73);
            txt_X.Width = 60;
            txt_X.Height = 22;
            txt_X.Name = "txt_X";
            // Only the pixel boxes get KeyPress handlers. The percent boxes are read-only, so the
            // user cannot type into them and any value they show has to be set by code.
            txt_X.KeyPress += new KeyPressEventHandler(txt_X_KeyPress);
            pc_txt.Controls.Add(txt_X);
            //画布X坐标像素显示
            lbl_Pixel = new LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new System.Drawing.Point(100, 76);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);
            //画布X坐标百分比输入框
            txt_XP = new TextEdit();
            txt_XP.Parent = pc_txt;
            txt_XP.Location = new System.Drawing.Point(135, 73);
            txt_XP.Width = 60;
            txt_XP.Height = 22;
            txt_XP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_XP);
            //画布X坐标百分比显示
            lbl_Proportion = new LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new System.Drawing.Point(205, 76);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            //画布Y坐标标签
            lbl_Y = new LabelControl();
            lbl_Y.Parent = pc_txt;
            lbl_Y.Location = new System.Drawing.Point(15, 122);
            lbl_Y.Text = "Y";
            txt_X.Name = "txt_Y";
            lbl_Y.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Y);
            //画布Y坐标输入框
            txt_Y = new TextEdit();
            txt_Y.Parent = pc_txt;
            txt_Y.Location = new System.Drawing.Point(30, 119);
            txt_Y.Width = 60;
            txt_Y.Height = 22;
            txt_Y.KeyPress += new KeyPressEventHandler(txt_Y_KeyPress);
            pc_txt.Controls.Add(txt_Y);
            //像素显示
            lbl_Pixel = new LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new System.Drawing.Point(100, 122);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);
            //画布Y坐标百分比输入框
            txt_YP = new TextEdit();
            txt_YP.Parent = pc_txt;
            txt_YP.Location = new System.Drawing.Point(135, 119);
            txt_YP.Width = 60;
            txt_YP.Height = 22;
            txt_YP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_YP);
            //画布Y坐标百分比显示
            lbl_Proportion = new LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new System.Drawing.Point(205, 122);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            //画布宽度标签
            lbl_Width = new LabelControl();
            lbl_Width.Parent = pc_txt;
            lbl_Width.Location = new System.Drawing.Point(15, 168);
            lbl_Width.Text = "W";
            lbl_Width.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Width);
            //画布宽度输入框
            txt_W = new TextEdit();
            txt_W.Parent = pc_txt;
            txt_W.Location = new System.Drawing.Point(30, 165);
            txt_W.Width = 60;
            txt_W.Height = 22;
            txt_W.Name = "txt_W";
            txt_W.KeyPress += new KeyPressEventHandler(txt_W_KeyPress);
            pc_txt.Controls.Add(txt_W);
            //像素显示
            lbl_Pixel = new LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new System.Drawing.Point(100, 168);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);
            //画布宽度百分比输入框
            txt_WP = new TextEdit();
            txt_WP.Parent = pc_txt;
            txt_WP.Location = new System.Drawing.Point(135, 165);
            txt_WP.Width = 60;
            txt_WP.Height = 22;
            txt_WP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_WP);
            //画布宽度百分比显示
            lbl_Proportion = new LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new System.Drawing.Point(205, 168);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            //画布高度标签
            lbl_Height = new LabelControl();
            lbl_Height.Parent = pc_txt;
            lbl_Height.Location = new System.Drawing.Point(15, 214);
            lbl_Height.Text = "H";
            lbl_Height.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Height);
            //画布高度输入框
            txt_H = new TextEdit();
            txt_H.Parent = pc_txt;
            txt_H.Location = new System.Drawing.Point(30, 211);
            txt_H.Width = 60;
            txt_H.Height = 22;
            txt_H.Name = "txt_H";
            // Each pixel box has its own KeyPress handler, so an input rule changed in one handler
            // does not apply to the other three boxes.
            txt_H.KeyPress += new KeyPressEventHandler(txt_H_KeyPress);
            pc_txt.Controls.Add(txt_H);
            //像素显示
            lbl_Pixel = new LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new System.Drawing.Point(100, 214);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);
            //画布高度百分比输入框
            txt_HP = new TextEdit();
            txt_HP.Parent = pc_txt;
            txt_HP.Location = new System.Drawing.Point(135, 211);
            txt_HP.Width = 60;
            txt_HP.Height = 22;
            txt_HP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_HP);
            //画布高度百分比显示
            lbl_Proportion = new LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new System.Drawing.Point(205, 214);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            //日期图标
            pe_dt = new PictureEdit();
            pe_dt.Parent = pc_txt;
            pe_dt.Location = new System.Drawing.Point(6, 282);
            pe_dt.Size = new System.Drawing.Size(38, 25);
            pe_dt.Image = global::SyriTor.Properties.Resources.Date_2;
            pe_dt.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_dt.Properties.AllowFocused = false;
            pe_dt.BackColor = Color.Transparent;
            pe_dt.Properties.ShowMenu = false;
            pc_txt.Controls.Add(pe_dt);
            //日期标签
            lbl_dt = new LabelControl();
            lbl_dt.Parent = pc_txt;
            lbl_dt.Location = new System.Drawing.Point(48, 285);
            lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Date");
            lbl_dt.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            pc_txt.Controls.Add(lbl_dt);
            //样式标签
            lbl_style = new LabelControl();
            lbl_style.Parent = pc_txt;
            lbl_style.Location = new System.Drawing.Point(10, 337);
            lbl_style.Text = MainForm.GetString("XUC_UserTemplate_Test.Style");
            lbl_style.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
            pc_txt.Controls.Add(lbl_style);
            //样式下拉框
            cbe_style = new ComboBoxEdit();
            cbe_style.Parent = pc_txt;
            cbe_style.BackColor = Color.FromArgb(227, 227, 227);
            cbe_style.Properties.AutoHeight = false;
            cbe_style.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_style.Properties.LookAndFeel.SkinName = "Seven Classic";
            cbe_style.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cbe_style.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_style.Location = new System.Drawing.Point(52, 335);
            cbe_style.Width = 180;
            cbe_style.Height = 26;
            cbe_style.SelectedIndexChanged += new EventHandler(cbe_style_SelectedIndexChanged);
            pc_txt.Controls.Add(cbe_style);

            //字体标签
            lbl_font = new LabelControl();
            lbl_font.Parent = pc_txt;
            lbl_font.Location = new System.Drawing.Point(10, 394);
            lbl_font.Text = MainForm.GetString("XUC_UserTemplate_Test.Font");
            lbl_font.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
            pc_txt.Controls.Add(lbl_font);
            //字体下拉框
            cbe_font = new ComboBoxEdit();
            cbe_font.Parent = pc_txt;
            cbe_font.BackColor = Color.FromArgb(227, 227, 227);
            cbe_font.Properties.AutoHeight = false;
            cbe_font.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_font.Properties.LookAndFeel.SkinName = "Seven Classic";
            cbe_font.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cbe_font.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_font.Location = new System.Drawing.Point(52, 390);
            cbe_font.Width = 80;
            cbe_font.Height = 26;
            // The font list holds "Arial" and a second, localized entry. Style and size react to
            // SelectedIndexChanged, but this box reacts to EditValueChanged, which is also raised
            // when code sets EditValue.
            cbe_font.Properties.Items.Add("Arial");
            cbe_font.Properties.Items.Add(MainForm.GetString("XUC_UserTemplate_Test.Black"));
            cbe_font.EditValueChanged += new EventHandler(cbe_font_EditValueChanged);
            pc_txt.Controls.Add(cbe_font);

            //颜色标签
            lbl_color = new LabelControl();
            lbl_color.Parent = pc_txt;
            lbl_color.Location = new System.Drawing.Point(10, 454);
            lbl_color.Text = MainForm.GetString("XUC_UserTemplate_Test.Color");
            lbl_color.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
            pc_txt.Controls.Add(lbl_color);
            //颜色选择框
            ce_color = new ColorEdit();
            ce_color.Parent = pc_txt;
            ce_color.Location = new System.Drawing.Point(52, 450);
            ce_color.Properties.AllowFocused = false;
            ce_color.Properties.AutoHeight = false;
            ce_color.BackColor = Color.FromArgb(227, 227, 227);
            ce_color.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            ce_color.Properties.LookAndFeel.SkinName = "Seven Classic";
            ce_color.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            ce_color.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            ce_color.Properties.ShowSystemColors = false;
            ce_color.Properties.ShowWebColors = false;
            ce_color.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;

            ce_color.Width = 80;
            ce_color.Height = 26;
            ce_color.ColorChanged += new EventHandler(ce_color_ColorChanged);
            pc_txt.Controls.Add(ce_color);

            //大小标签
            lbl_size = new LabelControl();
            lbl_size.Parent = pc_txt;
            lbl_size.Location = new System.Drawing.Point(10, 508);
            lbl_size.Text = MainForm.GetString("XUC_UserTemplate_Test.Size");
            lbl_size.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
            pc_txt.Controls.Add(lbl_size);
            //大小下拉框
            cbe_size = new ComboBoxEdit();
            cbe_size.Parent = pc_txt;
            cbe_size.BackColor = Color.FromArgb(227, 227, 227);
            cbe_size.Properties.AutoHeight = false;
            cbe_size.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_size.Properties.LookAndFeel.SkinName = "Seven Classic";
            cbe_size.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cbe_size.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_size.Location = new System.Drawing.Point(52, 504);
            cbe_size.Width = 80;
            cbe_size.Height = 26;
            // The six size options, "30" to "130", are stored as strings, so code that needs a
            // number has to parse the selected item.
            cbe_size.Properties.Items.Add("30");
            cbe_size.Properties.Items.Add("40");
            cbe_size.Properties.Items.Add("60");
            cbe_size.Properties.Items.Add("80");
            cbe_size.Properties.Items.Add("100");
            cbe_size.Properties.Items.Add("130");
            cbe_size.SelectedIndexChanged += new EventHandler(cbe_size_SelectedIndexChanged);
            pc_txt.Controls.Add(cbe_size);


            //背景设置图标
            pe_BgSettings = new PictureEdit();
            pe_BgSettings.Parent = pc_txt;
            pe_BgSettings.Location = new System.Drawing.Point(6, 280);
            pe_BgSettings.Size = new System.Drawing.Size(38, 25);
            pe_BgSettings.Image = global::SyriTor.Properties.Resources.BgSettings;
            pe_BgSettings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_BgSettings.Properties.AllowFocused = false;
            pe_BgSettings.BackColor = Color.Transparent;
            pe_BgSettings.Properties.ShowMenu = false;
            pe_BgSettings.Visible = false;
            pc_txt.Controls.Add(pe_BgSettings);
            //背景设置标签
            lbl_BgSettings = new LabelControl();
            lbl_BgSettings.Parent = pc_txt;
            lbl_BgSettings.Location = new System.Drawing.Point(48, 285);
            lbl_BgSettings.Text = MainForm.GetString("XUC_UserTemplate_Test.BackgroundSettings");
            lbl_BgSettings.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            lbl_BgSettings.Visible = false;
            pc_txt.Controls.Add(lbl_BgSettings);

            //”更换背景图片“按钮
            pe_ChangeBgPic = new PictureEdit();
            // Parent is first set to this control's own parent, but pc_txt.Controls.Add at the end
            // of the block moves the button into pc_txt. Its location (10, 327) therefore ends up
            // relative to the property panel.
            pe_ChangeBgPic.Parent = this.Parent;
            pe_ChangeBgPic.Location = new System.Drawing.Point(10, 327);
            pe_ChangeBgPic.Size = new System.Drawing.Size(110, 28);
            // As with the save button, only "zh-CN" and "en-US" choose an image, and other
            // cultures leave it empty. The button starts hidden and responds through MouseEnter,
            // MouseLeave, Paint and MouseUp rather than Click.
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                pe_ChangeBgPic.Image = global::SyriTor.Properties.Resources.ChangeBgPic;
            }
            else if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                pe_ChangeBgPic.Image = global::SyriTor.Properties.Resources.ChangeBgPic_en;

            }
            pe_ChangeBgPic.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_ChangeBgPic.AutoSize = true;
            
            pe_ChangeBgPic.BackColor = Color.Transparent;
            pe_ChangeBgPic.Properties.ShowMenu = false;
            pe_ChangeBgPic.Visible = false;
            pe_ChangeBgPic.Properties.AllowFocused = false;
            pe_ChangeBgPic.MouseEnter += new EventHandler(pe_ChangeBgPic_MouseEnter);
            pe_ChangeBgPic.MouseLeave += new EventHandler(pe_ChangeBgPic_MouseLeave);
            pe_ChangeBgPic.Paint += new PaintEventHandler(pe_ChangeBgPic_Paint);
            pe_ChangeBgPic.MouseUp += new MouseEventHandler(pe_ChangeBgPic_MouseUp);
            pc_txt.Controls.Add(pe_ChangeBgPic);

            //背景颜色
            lbl_BgChangeColor = new LabelControl();
            lbl_BgChangeColor.Location = new System.Drawing.Point(15, 390);
            lbl_BgChangeColor.Text = MainForm.GetString("XUC_UserTemplate_Test.Color");
            lbl_BgChangeColor.Font = new System.Drawing.Font("Arial", (float)12, System.Drawing.FontStyle.Bold);
            lbl_BgChangeColor.Visible = false;
            pc_txt.Controls.Add(lbl_BgChangeColor);
            //背景颜色选择框
            ce_BgChangeColor = new ColorEdit();
            ce_BgChangeColor.Parent = pc_txt;
            ce_BgChangeColor.Location = new System.Drawing.Point(70, 385);
            ce_BgChangeColor.Properties.AllowFocused = false;
            ce_BgChangeColor.Properties.AutoHeight = false;
            ce_BgChangeColor.BackColor = Color.FromArgb(227, 227, 227);
            ce_BgChangeColor.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            ce_BgChangeColor.Properties.LookAndFeel.SkinName = "Seven Classic";
            ce_BgChangeColor.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            ce_BgChangeColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            ce_BgChangeColor.Properties.ShowSystemColors = false;
            ce_BgChangeColor.Properties.ShowWebColors = false;
            ce_BgChangeColor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            ce_BgChangeColor.Width = 80;
            ce_BgChangeColor.Height = 26;
            ce_BgChangeColor.Visible = false;
            ce_BgChangeColor.ColorChanged += new EventHandler(ce_BgChangeColor_ColorChanged);
            pc_txt.Controls.Add(ce_BgChangeColor);
            
            
            //横线1
            pe_line1 = new PictureEdit();
            pe_line1.Location = new System.Drawing.Point(11, 46);
            pe_line1.Size = new System.Drawing.Size(230, 3);
            pe_line1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line1.Properties.AllowFocused = false;
            pe_line1.BackColor = Color.Transparent;
            pe_line1.Properties.ShowMenu = false;
            pe_line1.Visible = true;
            pe_line1.Paint += new PaintEventHandler(pe_line1_Paint);
            pc_txt.Controls.Add(pe_line1);

            //横线2
            pe_line2 = new PictureEdit();
            // The second separator, at y 265, falls between the H-row boxes, which end at 233, and
            // the date icon at 282.
            pe_line2.Location = new System.Drawing.Point(11, 265);
            pe_line2.Size = new System.Drawing.Size(230, 3);
            pe_line2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line2.Properties.AllowFocused = false;
            pe_line2.BackColor = Color.Transparent;
            pe_line2.Properties.ShowMenu = false;
            pe_line2.Visible = false;
            pe_line2.Paint += new PaintEventHandler(pe_line2_Paint);
            pc_txt.Controls.Add(pe_line2);

            //横线3
            pe_line3 = new PictureEdit();
            // At y 315, this strip falls between the date icon (ending at 307) and the style
            // caption at 337.
            pe_line3.Location = new System.Drawing.Point(10, 315);
            pe_line3.Size = new System.Drawing.Size(230, 3);
            pe_line3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line3.Properties.AllowFocused = false;
            pe_line3.BackColor = Color.Transparent;
            pe_line3.Properties.ShowMenu = false;
            pe_line3.Visible = false;
            pe_line3.Paint += new PaintEventHandler(pe_line3_Paint);
            pc_txt.Controls.Add(pe_line3);


            //横线4
            pe_line4 = new PictureEdit();
            // At y 370, this strip falls between the style picker (335 + 26 = 361) and the font
            // caption at 394.
            pe_line4.Location = new System.Drawing.Point(10, 370);
            pe_line4.Size = new System.Drawing.Size(230, 3);
            pe_line4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line4.Properties.AllowFocused = false;
            pe_line4.BackColor = Color.Transparent;
            pe_line4.Properties.ShowMenu = false;
            pe_line4.Visible = false;
            pe_line4.Paint += new PaintEventHandler(pe_line4_Paint);
            pc_txt.Controls.Add(pe_line4);

            //横线5
            pe_line5 = new PictureEdit();
            // At y 430, this strip falls between the font picker (390 + 26 = 416) and the color
            // caption at 454.
            pe_line5.Location = new System.Drawing.Point(10, 430);
            pe_line5.Size = new System.Drawing.Size(230, 3);
            pe_line5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line5.Properties.AllowFocused = false;
            pe_line5.BackColor = Color.Transparent;
            pe_line5.Properties.ShowMenu = false;
            pe_line5.Visible = false;
            pe_line5.Paint += new PaintEventHandler(pe_line5_Paint);
            pc_txt.Controls.Add(pe_line5);

            //横线6
            pe_line6 = new PictureEdit();
            // At y 490, this strip falls between the color picker (450 + 26 = 476) and the size
            // caption at 508.
            pe_line6.Location = new System.Drawing.Point(10, 490);
            pe_line6.Size = new System.Drawing.Size(230, 3);
            pe_line6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line6.Properties.AllowFocused = false;
            pe_line6.BackColor = Color.Transparent;
            pe_line6.Properties.ShowMenu = false;
            pe_line6.Visible = false;
            pe_line6.Paint += new PaintEventHandler(pe_line6_Paint);
            pc_txt.Controls.Add(pe_line6);

            //横线7
            pe_line7 = new PictureEdit();
            // At y 550, the last strip falls between the size picker (504 + 26 = 530) and the save
            // button at 565.
            pe_line7.Location = new System.Drawing.Point(10, 550);
            pe_line7.Size = new System.Drawing.Size(230, 3);
            pe_line7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line7.Properties.AllowFocused = false;
            pe_line7.BackColor = Color.Transparent;
            pe_line7.Properties.ShowMenu = false;
            pe_line7.Visible = false;
            pe_line7.Paint += new PaintEventHandler(pe_line7_Paint);
            pc_txt.Controls.Add(pe_line7);        
        }
        #endregion


    }

}
