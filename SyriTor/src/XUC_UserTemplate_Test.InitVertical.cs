/*
 * Builds the template control's editing surface in code, as three columns: a narrow left panel, a
 * centre panel holding a black design canvas, and a right property panel. The canvas proportions
 * follow TemplateProperty.Resolution. The right panel holds save buttons, position and size boxes,
 * a date header, text-style pickers and a background-settings group. The method only creates,
 * places and wires controls; all behaviour lives in the Paint, Click, MouseUp, KeyPress and
 * value-changed handlers it subscribes, which share the panel and editor fields assigned here.
 * MainForm.DEFAULT_CULTURE picks localized button images and MainForm.GetString supplies caption
 * texts. Several controls start hidden on nearly the same spots as visible ones, forming alternate
 * groups that share one area of the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    public partial class XUC_UserTemplate_Test : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Must run before any subscribed handler reads these fields, since every one of them is
        /// assigned only here. Each call creates fresh instances and adds them to the control tree,
        /// so after a second call the fields point at the newest set while the earlier controls
        /// stay in place.
        /// </summary>
        private void InitXuc_Vertical()
        {
            // Left panel spans x 20 to 192 (20 + 172), leaving a 6-pixel gap before the centre
            // panel at 198. All three top-level panels share y 2 and height 640, so their tops and
            // bottoms line up.
            pc_btn = new DevExpress.XtraEditors.PanelControl();
            pc_btn.Size = new Size(172, 640);
            pc_btn.Location = new Point(20, 2);
            pc_btn.BackColor = Color.FromArgb(227, 227, 227);
            pc_btn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // Beyond its flat grey fill, whatever this panel shows comes from pc_btn_Paint.
            pc_btn.Paint += new PaintEventHandler(pc_btn_Paint);
            this.Controls.Add(pc_btn);

            // Centre panel spans x 198 to 748 (198 + 550). Its only child is the design canvas,
            // which is positioned in this panel's coordinates.
            pc_design_vertical = new DevExpress.XtraEditors.PanelControl();
            pc_design_vertical.Size = new Size(550, 640);
            pc_design_vertical.Location = new Point(198, 2);
            pc_design_vertical.BackColor = Color.FromArgb(227, 227, 227);
            pc_design_vertical.Paint += new PaintEventHandler(pc_design_vertival_Paint);
            pc_design_vertical.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Controls.Add(pc_design_vertical);

            pc_design = new DevExpress.XtraEditors.PanelControl();
            // Parent is set before Size and Location, so the coordinates below are measured inside
            // pc_design_vertical rather than inside this control.
            pc_design.Parent = pc_design_vertical;
            
            // The three listed strings all have a width to height ratio of about 9:16 (1080 / 1920
            // = 720 / 1280 = 0.5625, 768 / 1366 ≈ 0.562). The test is exact text, so any other
            // string, including a differently written one, null or empty, takes the else branch.
            if (TemplateProperty.Resolution == "1080*1920" || TemplateProperty.Resolution == "768*1366" || TemplateProperty.Resolution == "720*1280")
            {
                // 360 by 640 keeps that 9:16 ratio at full panel height (640 × 0.5625 = 360). x
                // 100 places it near the middle of the 550-wide panel, whose exact centre offset
                // would be (550 − 360) / 2 = 95.
                pc_design.Size = new Size(360, 640);
                pc_design.Location = new Point(100, 0);
            }
            else
            {
                // 480 by 640 is a 3:4 box, and x 35 = (550 − 480) / 2 centres it exactly in the
                // centre panel.
                pc_design.Size = new Size(480, 640);
                pc_design.Location = new Point(35, 0);
            }
            pc_design.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The black fill is what remains visible wherever pc_design_Paint draws nothing.
            pc_design.BackColor = Color.Black;
            
            pc_design.Paint += new PaintEventHandler(pc_design_Paint);
            // Click and MouseUp both fire for one ordinary mouse click on the canvas, so both
            // handlers run in that case.
            pc_design.Click += new EventHandler(pc_design_Click);
            pc_design.MouseUp += new MouseEventHandler(pc_design_MouseUp);
            pc_design_vertical.Controls.Add(pc_design);
            
            // Right property panel spans x 752 to 1001, leaving a 4-pixel gap after the centre
            // panel. Every control created from here to the end of the method is added to it.
            pc_txt = new DevExpress.XtraEditors.PanelControl();
            pc_txt.Size = new Size(249, 640);
            pc_txt.Location = new Point(752, 2);
            pc_txt.BackColor = Color.FromArgb(227, 227, 227);
            pc_txt.Paint += new PaintEventHandler(pc_txt_Paint);
            pc_txt.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Controls.Add(pc_txt);

            pe_Save = new DevExpress.XtraEditors.PictureEdit();
            pe_Save.Parent = pc_txt;
            // pe_Save occupies x 104 to 239 and y 565 to 611 of the right panel, just above its
            // 640-pixel bottom.
            pe_Save.Location = new Point(104, 565);
            pe_Save.Size = new Size(135, 46);

            // Only "zh-CN" and "en-US" assign an image. For any other culture pe_Save keeps no
            // image, showing only its transparent background, yet it stays visible and its Click
            // handler stays wired.
            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    pe_Save.Image = SyriTor.Properties.Resources.save_cn;
                    break;
                case "en-US":
                    pe_Save.Image = SyriTor.Properties.Resources.save_en;
                    break;
            }

            pe_Save.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_Save.Properties.AllowFocused = false;
            pe_Save.BackColor = Color.Transparent;
            pe_Save.ToolTip = MainForm.GetString("Save");
            pe_Save.Click += new EventHandler(pe_Save_Click);
            pc_txt.Controls.Add(pe_Save);
            
            // pe_SaveAs at x 168 to 213 lies inside pe_Save's span of 104 to 239, so the two
            // overlap; it starts hidden, so only pe_Save shows at first.
            pe_SaveAs = new DevExpress.XtraEditors.PictureEdit();
            pe_SaveAs.Parent = pc_txt;
            pe_SaveAs.Location = new Point(168, 565);
            pe_SaveAs.Size = new Size(45, 45);
            pe_SaveAs.Image = SyriTor.Properties.Resources.saveAsLayout;
            pe_SaveAs.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_SaveAs.Properties.AllowFocused = false;
            pe_SaveAs.BackColor = Color.Transparent;
            pe_SaveAs.Click += new EventHandler(pe_SaveAs_Click);
            pe_SaveAs.Visible = false;
            pc_txt.Controls.Add(pe_SaveAs);

            lbl_AreaName = new DevExpress.XtraEditors.LabelControl();
            lbl_AreaName.Parent = pc_txt;
            lbl_AreaName.Location = new Point(15, 20);
            lbl_AreaName.Text = MainForm.GetString("XUC_UserTemplate_Test.AreaName");
            lbl_AreaName.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_AreaName);

            // The value beside the localized caption starts as the literal "Video", not a
            // GetString result; its x 105 leaves room for a caption about 90 pixels wide after x
            // 15.
            lbl_AreaNameDisplay = new DevExpress.XtraEditors.LabelControl();
            lbl_AreaNameDisplay.Parent = pc_txt;
            lbl_AreaNameDisplay.Location = new Point(105, 20);
            lbl_AreaNameDisplay.Text = "Video";
            lbl_AreaNameDisplay.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_AreaNameDisplay);

            // The X, Y, W and H rows sit at label y 76, 122, 168 and 214, a 46-pixel step. Each
            // label is 3 pixels below its text box (73, 119, 165, 211) so the label text lines up
            // with the box text. Columns are: caption at x 15, editable pixel box at 30, "px" at
            // 100, read-only percent box at 135 and "%" at 205.
            lbl_X = new DevExpress.XtraEditors.LabelControl();
            lbl_X.Parent = pc_txt;
            lbl_X.Location = new Point(15, 76);
            lbl_X.Text = "X";
            lbl_X.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_X);

            txt_X = new DevExpress.XtraEditors.TextEdit();
            txt_X.Parent = pc_txt;
            txt_X.Location = new Point(30, 73);
            txt_X.Width = 60;
            txt_X.Height = 22;
            txt_X.Name = "txt_X";
            // Only the four pixel boxes X, Y, W and H accept typing. Their KeyPress handlers see
            // each key before it reaches the text.
            txt_X.KeyPress += new KeyPressEventHandler(txt_X_KeyPress);
            pc_txt.Controls.Add(txt_X);

            // lbl_Pixel is reassigned for every row, so after this method the field refers only to
            // the H row's label at y 214. The earlier labels stay on pc_txt through Controls.Add
            // but are no longer reachable through the field.
            lbl_Pixel = new DevExpress.XtraEditors.LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new Point(100, 76);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);
            
            // Read-only, so this percent value can be set only by code, never typed. The same
            // holds for txt_YP, txt_WP and txt_HP below.
            txt_XP = new DevExpress.XtraEditors.TextEdit();
            txt_XP.Parent = pc_txt;
            txt_XP.Location = new Point(135, 73);
            txt_XP.Width = 60;
            txt_XP.Height = 22;
            txt_XP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_XP);
            
            // lbl_Proportion is reused the same way as lbl_Pixel and ends up holding the last "%"
            // label at y 214.
            lbl_Proportion = new DevExpress.XtraEditors.LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new Point(205, 76);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            lbl_Y = new DevExpress.XtraEditors.LabelControl();
            lbl_Y.Parent = pc_txt;
            lbl_Y.Location = new Point(15, 122);
            lbl_Y.Text = "Y";
            txt_X.Name = "txt_Y";
            lbl_Y.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Y);

            // Same 60 by 22 size as txt_X, one row step (46 pixels) lower.
            txt_Y = new DevExpress.XtraEditors.TextEdit();
            txt_Y.Parent = pc_txt;
            txt_Y.Location = new Point(30, 119);
            txt_Y.Width = 60;
            txt_Y.Height = 22;
            txt_Y.KeyPress += new KeyPressEventHandler(txt_Y_KeyPress);
            pc_txt.Controls.Add(txt_Y);

            lbl_Pixel = new DevExpress.XtraEditors.LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new Point(100, 122);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);

            txt_YP = new DevExpress.XtraEditors.TextEdit();
            txt_YP.Parent = pc_txt;
            txt_YP.Location = new Point(135, 119);
            txt_YP.Width = 60;
            txt_YP.Height = 22;
            txt_YP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_YP);

            lbl_Proportion = new DevExpress.XtraEditors.LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new Point(205, 122);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            lbl_Width = new DevExpress.XtraEditors.LabelControl();
            lbl_Width.Parent = pc_txt;
            lbl_Width.Location = new Point(15, 168);
            lbl_Width.Text = "W";
            lbl_Width.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Width);

            // Width box for the third row; its KeyPress handler is txt_W_KeyPress.
            txt_W = new DevExpress.XtraEditors.TextEdit();
            txt_W.Parent = pc_txt;
            txt_W.Location = new Point(30, 165);
            txt_W.Width = 60;
            txt_W.Height = 22;
            txt_W.Name = "txt_W";
            txt_W.KeyPress += new KeyPressEventHandler(txt_W_KeyPress);


            pc_txt.Controls.Add(txt_W);

            lbl_Pixel = new DevExpress.XtraEditors.LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new Point(100, 168);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);

            txt_WP = new DevExpress.XtraEditors.TextEdit();
            txt_WP.Parent = pc_txt;
            txt_WP.Location = new Point(135, 165);
            txt_WP.Width = 60;
            txt_WP.Height = 22;
            txt_WP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_WP);

            lbl_Proportion = new DevExpress.XtraEditors.LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new Point(205, 168);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            lbl_Height = new DevExpress.XtraEditors.LabelControl();
            lbl_Height.Parent = pc_txt;
            lbl_Height.Location = new Point(15, 214);
            lbl_Height.Text = "H";
            lbl_Height.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Height);

            // Height box for the fourth row, last of the editable pixel boxes.
            txt_H = new DevExpress.XtraEditors.TextEdit();
            txt_H.Parent = pc_txt;
            txt_H.Location = new Point(30, 211);
            txt_H.Width = 60;
            txt_H.Height = 22;
            txt_H.Name = "txt_H";
            txt_H.KeyPress += new KeyPressEventHandler(txt_H_KeyPress);
            pc_txt.Controls.Add(txt_H);

            lbl_Pixel = new DevExpress.XtraEditors.LabelControl();
            lbl_Pixel.Parent = pc_txt;
            lbl_Pixel.Location = new Point(100, 214);
            lbl_Pixel.Text = "px";
            lbl_Pixel.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Pixel);

            txt_HP = new DevExpress.XtraEditors.TextEdit();
            txt_HP.Parent = pc_txt;
            txt_HP.Location = new Point(135, 211);
            txt_HP.Width = 60;
            txt_HP.Height = 22;
            txt_HP.Properties.ReadOnly = true;
            pc_txt.Controls.Add(txt_HP);

            lbl_Proportion = new DevExpress.XtraEditors.LabelControl();
            lbl_Proportion.Parent = pc_txt;
            lbl_Proportion.Location = new Point(205, 214);
            lbl_Proportion.Text = "%";
            lbl_Proportion.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_Proportion);

            // The date icon and its label at y 282 and 285 sit below the hidden separator position
            // at 265 and above the style row at 335.
            pe_dt = new DevExpress.XtraEditors.PictureEdit();
            pe_dt.Parent = pc_txt;
            pe_dt.Location = new Point(6, 282);
            pe_dt.Size = new Size(38, 25);
            pe_dt.Image = SyriTor.Properties.Resources.Date_2;
            pe_dt.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_dt.Properties.AllowFocused = false;
            pe_dt.BackColor = Color.Transparent;
            // ShowMenu false removes the picture editor's own context menu, so the icon offers no
            // right-click commands.
            pe_dt.Properties.ShowMenu = false;
            pc_txt.Controls.Add(pe_dt);

            lbl_dt = new DevExpress.XtraEditors.LabelControl();
            lbl_dt.Parent = pc_txt;
            lbl_dt.Location = new Point(48, 285);
            lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Date");
            lbl_dt.Font = new Font("Arial", 12, FontStyle.Bold);
            pc_txt.Controls.Add(lbl_dt);

            // The text-style group follows: style at y 335, font at 390, color at 450 and size at
            // 504, each with its caption at x 10 and its editor at x 52.
            lbl_style = new DevExpress.XtraEditors.LabelControl();
            lbl_style.Parent = pc_txt;
            lbl_style.Location = new Point(10, 337);
            lbl_style.Text = MainForm.GetString("XUC_UserTemplate_Test.Style");
            lbl_style.Font = new Font("Arial", 10, FontStyle.Regular);
            pc_txt.Controls.Add(lbl_style);

            // No items are added to cbe_style here, so its dropdown list is empty until items are
            // added to Properties.Items.
            cbe_style = new DevExpress.XtraEditors.ComboBoxEdit();
            cbe_style.Parent = pc_txt;
            cbe_style.BackColor = Color.FromArgb(227, 227, 227);
            cbe_style.Properties.AutoHeight = false;
            cbe_style.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_style.Properties.LookAndFeel.SkinName = "Seven Classic";
            // DisableTextEditor makes the box pick-only: the user cannot type, so its value always
            // comes from the item list.
            cbe_style.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbe_style.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_style.Location = new Point(52, 335);
            cbe_style.Width = 180;
            cbe_style.Height = 26;
            cbe_style.SelectedIndexChanged += new EventHandler(cbe_style_SelectedIndexChanged);
            pc_txt.Controls.Add(cbe_style);

            lbl_font = new DevExpress.XtraEditors.LabelControl();
            lbl_font.Parent = pc_txt;
            lbl_font.Location = new Point(10, 394);
            lbl_font.Text = MainForm.GetString("XUC_UserTemplate_Test.Font");
            lbl_font.Font = new Font("Arial", 10, FontStyle.Regular);
            pc_txt.Controls.Add(lbl_font);

            // cbe_font has two items: index 0 is the literal "Arial" and index 1 a localized
            // string. It raises EditValueChanged, while the style and size boxes raise
            // SelectedIndexChanged.
            cbe_font = new DevExpress.XtraEditors.ComboBoxEdit();
            cbe_font.Parent = pc_txt;
            cbe_font.BackColor = Color.FromArgb(227, 227, 227);
            cbe_font.Properties.AutoHeight = false;
            cbe_font.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_font.Properties.LookAndFeel.SkinName = "Seven Classic";
            cbe_font.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbe_font.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_font.Location = new Point(52, 390);
            cbe_font.Width = 80;
            cbe_font.Height = 26;
            cbe_font.Properties.Items.Add("Arial");
            cbe_font.Properties.Items.Add(MainForm.GetString("XUC_UserTemplate_Test.Black"));
            cbe_font.EditValueChanged += new EventHandler(cbe_font_EditValueChanged);
            pc_txt.Controls.Add(cbe_font);

            lbl_color = new DevExpress.XtraEditors.LabelControl();
            lbl_color.Parent = pc_txt;
            lbl_color.Location = new Point(10, 454);
            lbl_color.Text = MainForm.GetString("XUC_UserTemplate_Test.Color");
            lbl_color.Font = new Font("Arial", 10, FontStyle.Regular);
            pc_txt.Controls.Add(lbl_color);

            ce_color = new DevExpress.XtraEditors.ColorEdit();
            ce_color.Parent = pc_txt;
            ce_color.Location = new Point(52, 450);
            ce_color.Properties.AllowFocused = false;
            ce_color.Properties.AutoHeight = false;
            ce_color.BackColor = Color.FromArgb(227, 227, 227);
            ce_color.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            ce_color.Properties.LookAndFeel.SkinName = "Seven Classic";
            ce_color.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            ce_color.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // With the system and web tabs hidden, the dropdown offers only the custom colour
            // palette.
            ce_color.Properties.ShowSystemColors = false;
            ce_color.Properties.ShowWebColors = false;
            ce_color.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            ce_color.Width = 80;
            ce_color.Height = 26;
            ce_color.ColorChanged += new EventHandler(ce_color_ColorChanged);
            pc_txt.Controls.Add(ce_color);

            lbl_size = new DevExpress.XtraEditors.LabelControl();
            lbl_size.Parent = pc_txt;
            lbl_size.Location = new Point(10, 508);
            lbl_size.Text = MainForm.GetString("XUC_UserTemplate_Test.Size");
            lbl_size.Font = new Font("Arial", 10, FontStyle.Regular);
            pc_txt.Controls.Add(lbl_size);

            // The six sizes are stored as the strings "30" to "130", so a handler reading the
            // choice gets text and must parse it to obtain a number.
            cbe_size = new DevExpress.XtraEditors.ComboBoxEdit();
            cbe_size.Parent = pc_txt;
            cbe_size.BackColor = Color.FromArgb(227, 227, 227);
            cbe_size.Properties.AutoHeight = false;
            cbe_size.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            cbe_size.Properties.LookAndFeel.SkinName = "Seven Classic";
            cbe_size.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbe_size.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            cbe_size.Location = new Point(52, 504);
            cbe_size.Width = 80;
            cbe_size.Height = 26;
            cbe_size.Properties.Items.Add("30");
            cbe_size.Properties.Items.Add("40");
            cbe_size.Properties.Items.Add("60");
            cbe_size.Properties.Items.Add("80");
            cbe_size.Properties.Items.Add("100");
            cbe_size.Properties.Items.Add("130");
            cbe_size.SelectedIndexChanged += new EventHandler(cbe_size_SelectedIndexChanged);
            pc_txt.Controls.Add(cbe_size);

            // pe_BgSettings at (6, 280) and lbl_BgSettings at (48, 285) occupy nearly the same
            // place as the date icon at (6, 282) and the date label at (48, 285). They start
            // hidden, so at first only the date pair shows.
            pe_BgSettings = new DevExpress.XtraEditors.PictureEdit();
            pe_BgSettings.Parent = pc_txt;
            pe_BgSettings.Location = new Point(6, 280);
            pe_BgSettings.Size = new Size(38, 25);
            pe_BgSettings.Image = SyriTor.Properties.Resources.BgSettings;
            pe_BgSettings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_BgSettings.Properties.AllowFocused = false;
            pe_BgSettings.BackColor = Color.Transparent;
            pe_BgSettings.Properties.ShowMenu = false;
            pe_BgSettings.Visible = false;
            pc_txt.Controls.Add(pe_BgSettings);

            lbl_BgSettings = new DevExpress.XtraEditors.LabelControl();
            lbl_BgSettings.Parent = pc_txt;
            lbl_BgSettings.Location = new Point(48, 285);
            lbl_BgSettings.Text = MainForm.GetString("XUC_UserTemplate_Test.BackgroundSettings");
            lbl_BgSettings.Font = new Font("Arial", 12, FontStyle.Bold);
            lbl_BgSettings.Visible = false;
            pc_txt.Controls.Add(lbl_BgSettings);

            pe_ChangeBgPic = new DevExpress.XtraEditors.PictureEdit();
            // Parent is first set to this control's own parent. The Controls.Add at the end of
            // this block then moves the button into pc_txt, so its final location (10, 327) is
            // inside pc_txt, over the style row.
            pe_ChangeBgPic.Parent = this.Parent;
            pe_ChangeBgPic.Location = new Point(10, 327);
            pe_ChangeBgPic.Size = new Size(110, 28);
            // As with pe_Save, a culture other than these two leaves this button with no image.
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                pe_ChangeBgPic.Image = SyriTor.Properties.Resources.ChangeBgPic;
            }
            else if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                pe_ChangeBgPic.Image = SyriTor.Properties.Resources.ChangeBgPic_en;
            }
            pe_ChangeBgPic.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_ChangeBgPic.AutoSize = true;
            pe_ChangeBgPic.BackColor = Color.Transparent;
            pe_ChangeBgPic.Properties.ShowMenu = false;
            pe_ChangeBgPic.Visible = false;
            pe_ChangeBgPic.Properties.AllowFocused = false;
            // It has no Click handler; pointer feedback and the action come from the MouseEnter,
            // MouseLeave, Paint and MouseUp handlers wired here.
            pe_ChangeBgPic.MouseEnter += new EventHandler(pe_ChangeBgPic_MouseEnter);
            pe_ChangeBgPic.MouseLeave += new EventHandler(pe_ChangeBgPic_MouseLeave);
            pe_ChangeBgPic.Paint += new PaintEventHandler(pe_ChangeBgPic_Paint);
            pe_ChangeBgPic.MouseUp += new MouseEventHandler(pe_ChangeBgPic_MouseUp);
            pc_txt.Controls.Add(pe_ChangeBgPic);

            // No Parent assignment is made; Controls.Add alone attaches it to pc_txt. This label
            // at (15, 390) and ce_BgChangeColor at (70, 385) overlap the font row at y 390 and
            // start hidden.
            lbl_BgChangeColor = new DevExpress.XtraEditors.LabelControl();
            lbl_BgChangeColor.Location = new Point(15, 390);
            lbl_BgChangeColor.Text = MainForm.GetString("XUC_UserTemplate_Test.Color");
            lbl_BgChangeColor.Font = new Font("Arial", 12, FontStyle.Bold);
            lbl_BgChangeColor.Visible = false;
            pc_txt.Controls.Add(lbl_BgChangeColor);

            // Configured like ce_color (palette only, pick-only, 80 by 26) but wired to its own
            // ColorChanged handler.
            ce_BgChangeColor = new DevExpress.XtraEditors.ColorEdit();
            ce_BgChangeColor.Parent = pc_txt;
            ce_BgChangeColor.Location = new Point(70, 385);
            ce_BgChangeColor.Properties.AllowFocused = false;
            ce_BgChangeColor.Properties.AutoHeight = false;
            ce_BgChangeColor.BackColor = Color.FromArgb(227, 227, 227);
            ce_BgChangeColor.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            ce_BgChangeColor.Properties.LookAndFeel.SkinName = "Seven Classic";
            ce_BgChangeColor.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            ce_BgChangeColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            ce_BgChangeColor.Properties.ShowSystemColors = false;
            ce_BgChangeColor.Properties.ShowWebColors = false;
            ce_BgChangeColor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            ce_BgChangeColor.Width = 80;
            ce_BgChangeColor.Height = 26;
            ce_BgChangeColor.Visible = false;
            ce_BgChangeColor.ColorChanged += new EventHandler(ce_BgChangeColor_ColorChanged);
            pc_txt.Controls.Add(ce_BgChangeColor);

            // Seven 230-by-3 separator strips follow, at y 46, 265, 315, 370, 430, 490 and 550.
            // The first sits under the area-name row and the rest between the H row and date, date
            // and style, style and font, font and color, color and size, and size and the save
            // button. Only pe_line1 starts visible.
            pe_line1 = new DevExpress.XtraEditors.PictureEdit();
            pe_line1.Location = new Point(11, 46);
            pe_line1.Size = new Size(230, 3);
            pe_line1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line1.Properties.AllowFocused = false;
            pe_line1.BackColor = Color.Transparent;
            pe_line1.Properties.ShowMenu = false;
            pe_line1.Visible = true;
            // The background is transparent and no image is set, so what appears comes entirely
            // from pe_line1_Paint.
            pe_line1.Paint += new PaintEventHandler(pe_line1_Paint);
            pc_txt.Controls.Add(pe_line1);
            
            pe_line2 = new DevExpress.XtraEditors.PictureEdit();
            pe_line2.Location = new Point(11, 265);
            pe_line2.Size = new Size(230, 3);
            pe_line2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line2.Properties.AllowFocused = false;
            pe_line2.BackColor = Color.Transparent;
            pe_line2.Properties.ShowMenu = false;
            // pe_line2 through pe_line7 all start hidden and have their own Paint handlers, like
            // pe_line1.
            pe_line2.Visible = false;
            pe_line2.Paint += new PaintEventHandler(pe_line2_Paint);
            pc_txt.Controls.Add(pe_line2);
            
            pe_line3 = new DevExpress.XtraEditors.PictureEdit();
            pe_line3.Location = new Point(10, 315);
            pe_line3.Size = new Size(230, 3);
            pe_line3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line3.Properties.AllowFocused = false;
            pe_line3.BackColor = Color.Transparent;
            pe_line3.Properties.ShowMenu = false;
            pe_line3.Visible = false;
            pe_line3.Paint += new PaintEventHandler(pe_line3_Paint);
            pc_txt.Controls.Add(pe_line3);
           
            pe_line4 = new DevExpress.XtraEditors.PictureEdit();
            pe_line4.Location = new Point(10, 370);
            pe_line4.Size = new Size(230, 3);
            pe_line4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line4.Properties.AllowFocused = false;
            pe_line4.BackColor = Color.Transparent;
            pe_line4.Properties.ShowMenu = false;
            pe_line4.Visible = false;
            pe_line4.Paint += new PaintEventHandler(pe_line4_Paint);
            pc_txt.Controls.Add(pe_line4);
            
            pe_line5 = new DevExpress.XtraEditors.PictureEdit();
            pe_line5.Location = new Point(10, 430);
            pe_line5.Size = new Size(230, 3);
            pe_line5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line5.Properties.AllowFocused = false;
            pe_line5.BackColor = Color.Transparent;
            pe_line5.Properties.ShowMenu = false;
            pe_line5.Visible = false;
            pe_line5.Paint += new PaintEventHandler(pe_line5_Paint);
            pc_txt.Controls.Add(pe_line5);
            
            pe_line6 = new DevExpress.XtraEditors.PictureEdit();
            pe_line6.Location = new Point(10, 490);
            pe_line6.Size = new Size(230, 3);
            pe_line6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line6.Properties.AllowFocused = false;
            pe_line6.BackColor = Color.Transparent;
            pe_line6.Properties.ShowMenu = false;
            pe_line6.Visible = false;
            pe_line6.Paint += new PaintEventHandler(pe_line6_Paint);
            pc_txt.Controls.Add(pe_line6);
            
            pe_line7 = new DevExpress.XtraEditors.PictureEdit();
            pe_line7.Location = new Point(10, 550);
            pe_line7.Size = new Size(230, 3);
            pe_line7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe_line7.Properties.AllowFocused = false;
            pe_line7.BackColor = Color.Transparent;
            pe_line7.Properties.ShowMenu = false;
            pe_line7.Visible = false;
            pe_line7.Paint += new PaintEventHandler(pe_line7_Paint);
            
            // This is the last control added; the method changes no property of the three
            // top-level panels after this point.
            pc_txt.Controls.Add(pe_line7);

        }
    }
}
