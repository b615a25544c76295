/*
 * Implements the property panel of a template designer, where rectangular areas are laid out on
 * the design panel pc_design and edited by typing sizes, choosing date/time styles, fonts, colours
 * and sizes, and setting a background colour or picture. Each area keeps two sizes: the design
 * size in Xwidth/Xheight and the on-screen size, which is the design size divided by proportion.
 * Every size change goes through SureTexts, which snaps the value to a grid that depends on the
 * area's Tag and writes the snapped number back into the text box. LoadButtons rebuilds all areas
 * from a string table into pc_design and _dicBut. It sets isOpen for the whole load so that
 * snapping rounds up, and clears it afterwards so that typed values round down. Date and time
 * editors share one set of controls, and TemplateProperty.BeDate decides whether a change is
 * stored in the Date or the Time properties.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using ChannelWe.Utilities;
using DevExpress.XtraBars;

namespace SyriTor
{
    public partial class XUC_UserTemplate_Test : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// 只能输入数字，回车设置控件大小
        /// </summary>
        private void txt_H_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any error icon left from an earlier entry is removed before this key is judged.
            errorProvider1.Clear();
            //设置小键盘数字键可用  
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
            {
                // Digits and backspace (char 8) reach the editor; every other key, Enter included,
                // is marked handled so it is not typed, but the method keeps running so that Enter
                // still applies the value below.
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            // Only Enter commits the height; other keys just filter input.
            if (e.KeyChar == 13)//回车
            {
                // An empty box is ignored, so pressing Enter on it leaves the area as it is.
                if (string.IsNullOrEmpty(txt_H.Text.Trim()))
                {
                    return;
                }
                // Nothing is applied unless the design panel exists and an area is selected.
                if (pc_design != null && _xbut != null)
                {
                    //判断文本框值有没有超出编辑区范围
                    string str = null;
                    try
                    {
                        // The raw typed top plus height must fit inside the template height, e.g.
                        // with a height of 1080 and Y = 1000, H = 81 gives 1081 and is rejected,
                        // while 80 is accepted. A non-numeric Y or H throws here and lands in the
                        // outer catch.
                        if ((int.Parse(txt_Y.Text) + int.Parse(txt_H.Text)) > _template.Height)
                        {
                            str = MainForm.GetString("XUC_UserTemplate_Test.AreaInputError");
                            errorProvider1.Clear();
                            errorProvider1.SetError(txt_H, str);
                            return;
                        }
                        // SureTexts snaps the value for this area type, stores it in Xheight and
                        // rewrites the text box with the snapped number.
                        TextEdit text = sender as TextEdit;
                        SureTexts(ref _xbut, ref text);
                        // Integer percentage of the template height, e.g. Xheight 540 on a 1080
                        // template gives 50.
                        txt_HP.Text = ((_xbut.Xheight * 100) / _template.Height).ToString();
                        if (TemplateProperty.Horizon)
                        {
                            // The on-screen height is the design height divided by proportion,
                            // e.g. 540 with proportion 2 gives 270.
                            _xbut.Size = new Size(_xbut.Width, (int)(_xbut.Xheight / proportion));
                        }
                        else
                        {
                            _xbut.Size = new Size(_xbut.Width, (int)(_xbut.Xheight / proportion));
                        }
                        // If the resized area overlaps another one, the last accepted screen and
                        // design sizes are put back; otherwise the new size becomes the last
                        // accepted one. Exceptions from this step are ignored.
                        try
                        {
                            //控件重叠
                            if (GetChongdie(_xbut))
                            {
                                // _oldSize holds the last accepted on-screen size and _Size the
                                // last accepted design size; both are restored together so that
                                // the two stay in step.
                                _xbut.Size = new Size(_oldSize.Width, _oldSize.Height);
                                _xbut.Xwidth = _Size.Width;
                                _xbut.Xheight = _Size.Height;
                            }
                            else
                            {
                                // Records this size as the fallback for the next overlapping edit.
                                _oldSize = new Size(_xbut.Width, _xbut.Height);
                                _Size = new Size(_xbut.Xwidth, _xbut.Xheight);
                            }
                        }
                        catch
                        {

                        }
                    }
                    catch
                    {
                        // Reached when parsing or resizing throws. A localized hint is shown, and
                        // the selected area is passed to LoadControlProperty.
                        str = MainForm.GetString("XUC_UserTemplate_Test.TextEnterTips");
                        MessageBox.Show(str);
                        LoadControlProperty(_xbut);
                    }
                }
            }
        }

        /// <summary>
        /// 判断值设置大小
        /// </summary>
        private void SureTexts(ref Xbutton bt, ref TextEdit tb)
        {
            // An empty box leaves both the area and the box unchanged.
            if (string.IsNullOrEmpty(tb.Text.Trim()))
            {
                return;
            }
            // Convert.ToInt32 throws on non-numeric text. In the key handler that exception is
            // caught by its outer catch, but LoadButtons has no catch around its calls.
            int x = Convert.ToInt32(tb.Text.Trim());
            bool isHeight = true;
            // The box name picks the axis: txt_W means width, and any other name, txt_H included,
            // means height.
            switch (tb.Name.Trim())
            {
                case "txt_H":
                    isHeight = true;
                    break;
                case "txt_W":
                    isHeight = false;
                    break;
                default:
                    break;
            }
            // The area kind comes from Tag's string form, so an int Tag of 18 and a string "18"
            // land in the same case.
            switch (bt.Tag.ToString())
            {
                case "0":   //视频
                case "1":   //图片
                case "2":   //文本
                    // Video, picture and text areas snap to a grid: with HorV set, heights become
                    // even and widths multiples of 4; without it the two rules swap.
                    if (HorV)
                    {
                        if (isHeight)//高度取偶数
                        {
                            // The step direction follows isOpen: while loading it steps up,
                            // otherwise down. For example, 101 becomes 102 when loading and 100
                            // when typed.
                            while (x % 2 != 0)
                            {
                                if (isOpen)
                                {
                                    x++;
                                }
                                else
                                {
                                    x--;
                                }
                            }
                            bt.Height = (int)(x / proportion);
                            bt.Xheight = x;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else//宽度取4的倍数
                        {
                            // Width example for a value typed with isOpen false: 102 steps to 101
                            // and then to 100. During loading the same 102 steps up to 104.
                            while (x % 4 != 0)
                            {
                                if (isOpen)
                                {
                                    x++;
                                }
                                else
                                {
                                    x--;
                                }
                            }
                            bt.Width = (int)(x / proportion);
                            bt.Xwidth = x;
                            tb.Text = bt.Xwidth.ToString();
                        }
                    }
                    else
                    {
                        // With HorV clear the height must be a multiple of 4, e.g. a typed 66
                        // steps down to 64.
                        if (isHeight)//高度取4的倍数
                        {
                            while (x % 4 != 0)
                            {
                                if (isOpen)
                                {
                                    x++;
                                }
                                else
                                {
                                    x--;
                                }
                            }
                            bt.Height = (int)(x / proportion);
                            bt.Xheight = x;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else//宽度取偶数
                        {
                            // With HorV clear the width only needs to be even, e.g. a typed 201
                            // becomes 200.
                            while (x % 2 != 0)
                            {
                                if (isOpen)
                                {
                                    x++;
                                }
                                else
                                {
                                    x--;
                                }
                            }
                            bt.Width = (int)(x / proportion);
                            bt.Xwidth = x;
                            tb.Text = bt.Xwidth.ToString();
                        }
                    }
                    break;
                case "3":   //日期
                case "4":   //时间
                    // Date and time heights snap up to the nearest of 32, 64 or 128. For example,
                    // 40 becomes 64 and 10 becomes 32. Above 128 no branch matches, so the area
                    // and the box keep their old values.
                    if (isHeight)//高度情况
                    {
                        if (x <= 32)
                        {
                            bt.Height = (int)(32 / proportion);
                            bt.Xheight = 32;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else if (32 < x && x <= 64)
                        {
                            bt.Height = (int)(64 / proportion);
                            bt.Xheight = 64;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else if (64 < x && x <= 128)
                        {
                            bt.Height = (int)(128 / proportion);
                            bt.Xheight = 128;
                            tb.Text = bt.Xheight.ToString();
                        }
                    }
                    else   //宽度情况
                    {
                        // Date and time widths snap up through the steps 32, 64, 128, 256 and 512,
                        // e.g. 300 becomes 512. Any value above 512 is left unapplied.
                        if (x <= 32)
                        {
                            bt.Width = (int)(32 / proportion);
                            bt.Xwidth = 32;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (32 < x && x <= 64)
                        {
                            bt.Width = (int)(64 / proportion);
                            bt.Xwidth = 64;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (64 < x && x <= 128)
                        {
                            bt.Width = (int)(128 / proportion);
                            bt.Xwidth = 128;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (128 < x && x <= 256)
                        {
                            bt.Width = (int)(256 / proportion);
                            bt.Xwidth = 256;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (256 < x && x <= 512)
                        {
                            bt.Width = (int)(512 / proportion);
                            bt.Xwidth = 512;
                            tb.Text = bt.Xwidth.ToString();
                        }
                    }
                    break;
                // Tag "8" snaps both axes up through 32, 64, 128 and 256. Values above 256 change
                // nothing.
                case "8"://静态文本
                    if (isHeight)//高度情况
                    {
                        if (x <= 32)
                        {
                            bt.Height = (int)(32 / proportion);
                            bt.Xheight = 32;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else if (32 < x && x <= 64)
                        {
                            bt.Height = (int)(64 / proportion);
                            bt.Xheight = 64;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else if (64 < x && x <= 128)
                        {
                            bt.Height = (int)(128 / proportion);
                            bt.Xheight = 128;
                            tb.Text = bt.Xheight.ToString();
                        }
                        else if (128 < x && x <= 256)
                        {
                            bt.Height = (int)(256 / proportion);
                            bt.Xheight = 256;
                            tb.Text = bt.Xheight.ToString();
                        }
                    }
                    else//宽度情况
                    {
                        if (x <= 32)
                        {
                            bt.Width = (int)(32 / proportion);
                            bt.Xwidth = 32;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (32 < x && x <= 64)
                        {
                            bt.Width = (int)(64 / proportion);
                            bt.Xwidth = 64;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (64 < x && x <= 128)
                        {
                            bt.Width = (int)(128 / proportion);
                            bt.Xwidth = 128;
                            tb.Text = bt.Xwidth.ToString();
                        }
                        else if (128 < x && x <= 256)
                        {
                            bt.Width = (int)(256 / proportion);
                            bt.Xwidth = 256;
                            tb.Text = bt.Xwidth.ToString();
                        }
                    }
                    break;
                // Tag "18" takes the typed value as is on either axis, with no snapping.
                case "18":  //背景区域宽度无需判断值
                    if (isHeight)//高度情况
                    {
                        bt.Height = (int)(x / proportion);
                        bt.Xheight = x;
                        tb.Text = bt.Xheight.ToString();
                    }
                    else
                    {
                        bt.Width = (int)(x / proportion);
                        bt.Xwidth = x;
                        tb.Text = bt.Xwidth.ToString();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 确认修改
        /// </summary>
        private bool ConfirmModify(string name)
        {
            // Returns true for any name; the argument is not read.
            return true;
        }

        /// <summary>
        /// 样式变化
        /// </summary>
        private void cbe_style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index starts at 0 and stored styles start at 1, so the first entry is
            // saved as style 1. BeDate decides whether the date or the time style receives it.
            if (TemplateProperty.BeDate)
            {
                TemplateProperty.DateStyle = cbe_style.SelectedIndex + 1;
            }
            else
            {
                TemplateProperty.TimeStyle = cbe_style.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// 颜色变化
        /// </summary>
        private void ce_color_ColorChanged(object sender, EventArgs e)
        {
            // The colour goes to the date or the time settings, depending on BeDate.
            if (TemplateProperty.BeDate)
            {
                TemplateProperty.DateColor = ce_color.Color;
            }
            else
            {
                TemplateProperty.TimeColor = ce_color.Color;
            }
        }

        /// <summary>
        /// 背景改变颜色
        /// </summary>
        private void ce_BgChangeColor_ColorChanged(object sender, EventArgs e)
        {
            // A chosen colour replaces any background picture, and BeBackGround is cleared to show
            // the background is now a plain colour.
            pc_design.BackColor = ce_BgChangeColor.Color;
            pc_design.BackgroundImage = null;
            TemplateProperty.BeBackGround = false;
        }

        /// <summary>
        /// 更换背景图片
        /// </summary>
        private void pe_ChangeBgPic_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a left-button release opens the picture chooser.
            if (e.Button == MouseButtons.Left)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // Only jpg, bmp, png and jpeg files are offered.
                dlg.Filter = "(*.jpg,*.bmp,*.png,*.jpeg)|*.jpg;*.bmp;*.png;*.jpeg";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The panel is made transparent before the picture loads. If loading
                        // throws, the catch ignores it, and the colour change and BeBackGround as
                        // they stood at that point remain.
                        pc_design.BackColor = Color.Transparent;
                        // The picture is stretched over the whole panel, and BeBackGround records
                        // that a picture is in use.
                        pc_design.BackgroundImage = Image.FromFile(dlg.FileName);
                        pc_design.BackgroundImageLayout = ImageLayout.Stretch;
                        TemplateProperty.BeBackGround = true;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// 字体表花
        /// </summary>
        private void cbe_font_EditValueChanged(object sender, EventArgs e)
        {
            // The font name comes from EditValue, which must not be null here; it is stored for
            // date or time according to BeDate.
            if (TemplateProperty.BeDate)
            {
                TemplateProperty.DateFont = cbe_font.EditValue.ToString();
            }
            else
            {
                TemplateProperty.TimeFont = cbe_font.EditValue.ToString();
            }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        private void cbe_size_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The size is stored as the combo's display text, not as a number.
            if (TemplateProperty.BeDate)
            {
                TemplateProperty.DateSize = cbe_size.Text;
            }
            else
            {
                TemplateProperty.TimeSize = cbe_size.Text;
            }
        }

        /// <summary>
        /// 右击菜单，删除一个区域控件
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected area leaves the panel and _dicBut, which is keyed by the area's
                // Text.
                pc_design.Controls.Remove(_xbut);
                _dicBut.Remove(_xbut.Text);
                // Image areas are matched by substring, so any name containing "Image" resets the
                // picture toolbar icon and enables it again.
                if (_xbut.Text.Contains("Image"))
                {
                    template_btn.SetIconImage(Properties.Resources.icon_img, "Image");
                    template_btn.SetIconImageEnable("Image", true);
                }
                // Each single-instance kind restores its normal toolbar icon, and Video, Date and
                // Time also clear their presence flags in TemplateProperty.
                switch (_xbut.Text)
                {
                    case "Video":
                        TemplateProperty.Video = false;
                        template_btn.SetIconImage(Properties.Resources.icon_video, "Video");
                        break;
                    case "Text":
                        template_btn.SetIconImage(Properties.Resources.icon_scrolltext, "Text");
                        break;
                    case "Logo":
                        template_btn.SetIconImage(Properties.Resources.icon_logo, "Logo");
                        break;
                    case "Date":
                        TemplateProperty.BeDate = false;
                        template_btn.SetIconImage(Properties.Resources.icon_date, "Date");
                        break;
                    case "Time":
                        TemplateProperty.BeTime = false;
                        template_btn.SetIconImage(Properties.Resources.icon_time, "Time");
                        break;
                    case "StaticText":
                        template_btn.SetIconImage(Properties.Resources.icon_statictext, "StaticText");
                        break;
                }
                // The property boxes are emptied and the toolbar button for this kind is enabled
                // again so another area can be added. Any exception in the whole sequence is
                // ignored, which can leave the later steps undone.
                ClearTextBox();
                template_btn.SetIconImageEnable(_xbut.Text, true);
            }
            catch { }
        }

        /// <summary>
        /// 日期设置可用性
        /// </summary>
        private void DateEditEnabled(bool betrue)
        {
            // One set of controls serves both date and time; this shows or hides all of them
            // together.
            lbl_style.Visible = betrue;
            lbl_font.Visible = betrue;
            lbl_color.Visible = betrue;
            lbl_size.Visible = betrue;

            cbe_style.Visible = betrue;
            cbe_font.Visible = betrue;
            ce_color.Visible = betrue;
            cbe_size.Visible = betrue;

            lbl_dt.Visible = betrue;
            pe_dt.Visible = betrue;
            // When shown, the current editor values are copied into the date or time settings. The
            // label text, compared against the localized "Date" string, decides which set receives
            // them. When hidden, no settings change.
            if (betrue)
            {
                if (lbl_dt.Text == MainForm.GetString("XUC_UserTemplate_Test.Date"))
                {
                    TemplateProperty.DateColor = ce_color.Color;
                    TemplateProperty.DateFont = cbe_font.EditValue.ToString();
                    TemplateProperty.DateStyle = cbe_style.SelectedIndex + 1;
                    TemplateProperty.DateSize = cbe_size.Text;
                }
                else
                {
                    TemplateProperty.TimeColor = ce_color.Color;
                    TemplateProperty.TimeFont = cbe_font.EditValue.ToString();
                    TemplateProperty.TimeStyle = cbe_style.SelectedIndex + 1;
                    TemplateProperty.TimeSize = cbe_size.Text;
                }
                BgSettingsEnabled(false);
                pe_line1.Visible = true;
                pe_line2.Visible = true;
                pe_line3.Visible = true;
                pe_line4.Visible = true;
                pe_line5.Visible = true;
                pe_line6.Visible = true;
                pe_line7.Visible = true;
            }
        }

        /// <summary>
        /// 读取数据库模板实体---加载模板数据库
        /// </summary>
        public void LoadButtons(string[][] str)
        {

            // isOpen stays set for the whole load so that SureTexts rounds loaded sizes up instead
            // of down.
            isOpen = true;
            int x = 0;
            int y = 0;
            string path = "";
            // Background pictures are looked up in the template's folder under the Horizontal or
            // Vertical subfolder, depending on orientation.
            if (TemplateProperty.Horizon)
            {
                path = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName;
            }
            else
            {
                path = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName;
            }
            // Row 0 is skipped and the rows are read from last to first. Columns used: 0 height %,
            // 1 width %, 2 left %, 3 top %, 4 kind tag, 5 area name, 7 colour, 8 font, 9 size, 10
            // style number.
            for (int i = str.Length - 1; i >= 1; i--)
            {
                // A row whose name contains "Bg" describes the background instead of an area.
                if (str[i][5].Contains("Bg"))
                {
                    // A picture is looked up only when the folder exists and the colour column is
                    // exactly "Black".
                    if (Directory.Exists(path) && str[i][7] == "Black")
                    {
                        string[] files = Directory.GetFiles(path);
                        //以下为了和预览程序相同---------------------
                        #region static string outScene(CTV_TemplateData _templateData, Dictionary<string, Control> _dictionaryBut, bool _horizon)
                        if (File.Exists(path + "\\tempBg.jpg"))
                        {
                            // tempBg.jpg takes priority and is drawn at its natural size (layout
                            // None). Bg.jpg is used only when tempBg.jpg is missing.
                            TemplateProperty.BeBackGround = true;
                            Image temp1 = Image.FromFile((path + "\\tempBg.jpg").Replace('\\', Path.DirectorySeparatorChar));
                            if (temp1 == null) { return; }
                            BackImagePath = path + "\\tempBg.jpg";
                            // The image is copied into a new Bitmap and the loaded one disposed;
                            // Image.FromFile keeps its file open until disposed, so the copy lets
                            // the file go.
                            Image temp2 = new Bitmap(temp1);
                            temp1.Dispose();
                            pc_design.BackColor = Color.Transparent;
                            pc_design.BackgroundImage = temp2;
                            pc_design.BackgroundImageLayout = ImageLayout.None;
                        }
                        else
                        {
                            // Files are matched by name only, and the first Bg.jpg found is
                            // stretched over the panel.
                            foreach (string s in files)
                            {
                                if (Utilities.GetFileName(s) == "Bg.jpg")
                                {
                                    TemplateProperty.BeBackGround = true;
                                    Image temp1 = Image.FromFile(s.Replace('\\', Path.DirectorySeparatorChar));
                                    if (temp1 == null) { return; }
                                    BackImagePath = s;
                                    Image temp2 = new Bitmap(temp1);
                                    temp1.Dispose();
                                    pc_design.BackColor = Color.Transparent;
                                    pc_design.BackgroundImage = temp2;
                                    pc_design.BackgroundImageLayout = ImageLayout.Stretch;
                                    break;
                                }
                            }
                        }
                        #endregion
                        //--------------------------------------
                    }
                    // Without a picture, column 7 is read as an HTML colour such as "#FF0000" or
                    // "Black". A value that cannot be parsed is ignored and the colour stays as it
                    // was.
                    if (pc_design.BackgroundImage == null)
                    {
                        try
                        {
                            pc_design.BackColor = ColorTranslator.FromHtml(str[i][7].ToString());
                        }
                        catch { }
                    }
                    // The background toolbar button is disabled after any background row, whether
                    // or not a picture was found.
                    template_btn.SetIconImageEnable("Bgd", false);
                    template_btn.SetIconImage(Properties.Resources.icon_bgd_unSelected, "Bgd");
                }
                else
                {
                    Xbutton but = new Xbutton();
                    but.Visible = true;
                    // Sizes are percentages of the panel's design size, e.g. 25% of a
                    // 480-pixel-wide panel at proportion 4 is 25 × 1920 / 100 = 480 design pixels.
                    but.Xwidth = Convert.ToInt32(Utilities.ConvertStringToDouble(str[i][1].Replace("%", "")) * (pc_design.Width * proportion) / 100);
                    but.Xheight = Convert.ToInt32(Utilities.ConvertStringToDouble(str[i][0].Replace("%", "")) * (pc_design.Height * proportion) / 100);
                    // The position is a percentage of the on-screen panel, without proportion,
                    // unlike the sizes.
                    but.Location = new Point(Convert.ToInt32(Utilities.ConvertStringToDouble(str[i][2].Replace("%", "")) * (pc_design.Width) / 100), Convert.ToInt32(Utilities.ConvertStringToDouble(str[i][3].Replace("%", "")) * (pc_design.Height) / 100));
                    but.FlatStyle = FlatStyle.Flat;
                    but.TextAlign = ContentAlignment.TopCenter;
                    but.Text = str[i][5];
                    // At this point Tag holds the stored kind from column 4, and that is what
                    // SureTexts snaps by. The branches below then overwrite Tag from the area
                    // name.
                    but.Tag = str[i][4];
                    //控件显示大小
                    but.Width = (int)(but.Xwidth / proportion);
                    but.Height = (int)(but.Xheight / proportion);
                    // The design position is the screen position times proportion.
                    but.XlocationX = (int)(but.Location.X * proportion);
                    but.XlocationY = (int)(but.Location.Y * proportion);
                    // Writing the sizes into the boxes and passing them through SureTexts snaps
                    // the loaded area, rounding up, width first and then height, and leaves the
                    // snapped values in txt_W and txt_H.
                    if (isOpen)
                    {
                        txt_H.Text = but.Xheight.ToString();
                        txt_W.Text = but.Xwidth.ToString();
                        SureTexts(ref but, ref txt_W);
                        SureTexts(ref but, ref txt_H);
                    }
                    // Image and StaticText areas may appear more than once, and x and y count them
                    // for the toolbar limits below.
                    if (but.Text.Contains("Image"))
                    {
                        x++;
                        // These numeric tags are what SureTexts and DelStaticText later switch on,
                        // through ToString.
                        but.Tag = 1;
                        but.BackColor = Color.CornflowerBlue;
                        but.BackgroundImage = Properties.Resources.Temp_Image;
                    }
                    else if (but.Text.Contains("StaticText"))
                    {
                        y++;
                        but.Tag = 18;
                        but.BackgroundImage = Properties.Resources.Temp_StaticText;
                        but.BackColor = Color.MediumPurple;
                    }
                    else
                    {
                        // Every other kind may appear only once, so its toolbar button is disabled
                        // while the area exists.
                        template_btn.SetIconImageEnable(but.Text, false);
                        if (but.Text == "Video")
                        {
                            but.Tag = 0;
                            but.BackgroundImage = Properties.Resources.Temp_Video;
                            but.BackColor = Color.MediumPurple;
                            TemplateProperty.Video = true;
                            template_btn.SetIconImageEnable(but.Text, false);
                            template_btn.SetIconImage(Properties.Resources.icon_video_unSelected, "Video");
                        }
                        else if (but.Text == "Date")
                        {
                            but.Tag = 3;
                            but.BackgroundImage = Properties.Resources.Temp_Date;
                            but.BackColor = Color.LightSeaGreen;
                            template_btn.SetIconImageEnable(but.Text, false);
                            template_btn.SetIconImage(Properties.Resources.icon_date_unSelected, "Date");
                        }
                        else if (but.Text == "Time")
                        {
                            but.Tag = 4;
                            but.BackgroundImage = Properties.Resources.Temp_Time;
                            but.BackColor = Color.MediumTurquoise;
                            template_btn.SetIconImageEnable(but.Text, false);
                            template_btn.SetIconImage(Properties.Resources.icon_time_unSelected, "Time");
                        }
                        else if (but.Text == "Text")
                        {
                            but.Tag = 2;
                            but.BackgroundImage = Properties.Resources.Temp_ScrollText;
                            but.BackColor = Color.DeepSkyBlue;
                            template_btn.SetIconImageEnable("Text", false);
                            template_btn.SetIconImage(Properties.Resources.icon_scrolltext_unSelected, "Text");
                        }
                        else if (but.Text == "Logo")
                        {
                            but.Tag = 8;
                            but.BackgroundImage = Properties.Resources.Temp_Logo;
                            but.BackColor = Color.LightBlue;
                            template_btn.SetIconImageEnable(but.Text, false);
                            template_btn.SetIconImage(Properties.Resources.icon_logo_unSelected, "Logo");
                        }
                    }
                    // Date and Time areas also fill the shared style editors from the row.
                    if (but.Text == "Date" || but.Text == "Time")
                    {
                        template_btn.SetIconImageEnable(but.Text, false);
                        DateEditEnabled(true);
                        if (but.Text == "Date")
                        {
                            // BeDate is set before the editors are assigned, so any change handler
                            // these assignments trigger writes to the matching date or time
                            // setting.
                            TemplateProperty.BeDate = true;
                            AddDateTimeStyle(true);
                            lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Date");
                            ce_color.Color = ColorTranslator.FromHtml(str[i][7].ToString());
                            cbe_font.Text = str[i][8].ToString();
                            // The size column is cut at its first 'p', e.g. "36pt" gives "36". A
                            // value with no 'p' makes Substring throw.
                            cbe_size.Text = str[i][9].Substring(0, str[i][9].IndexOf("p")).ToString();
                            // The stored style number starts at 1, so it is lowered by one for the
                            // combo index.
                            cbe_style.SelectedIndex = Convert.ToInt32(str[i][10]) - 1;
                            TemplateProperty.DateStyle = Convert.ToInt32(str[i][10]);
                            TemplateProperty.DateSize = str[i][9].Substring(0, str[i][9].IndexOf("p")).ToString();
                        }
                        else if (but.Text == "Time")
                        {
                            TemplateProperty.BeDate = false;
                            AddDateTimeStyle(false);
                            lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Time");
                            ce_color.Color = ColorTranslator.FromHtml(str[i][7].ToString());
                            cbe_font.Text = str[i][8].ToString();
                            cbe_size.Text = str[i][9].Substring(0, str[i][9].IndexOf("p")).ToString();
                            cbe_style.SelectedIndex = Convert.ToInt32(str[i][10]) - 1;
                            TemplateProperty.TimeStyle = Convert.ToInt32(str[i][10]);
                            TemplateProperty.TimeSize = str[i][9].Substring(0, str[i][9].IndexOf("p")).ToString();
                        }
                    }
                    #region 接口注册区域事件
                    // Keyboard and mouse handlers drive selecting, moving and resizing the area on
                    // the panel.
                    but.KeyDown += new KeyEventHandler(but_KeyDown);
                    but.MouseDown += new MouseEventHandler(MyMouseDown);
                    but.MouseLeave += new EventHandler(MyMouseLeave);
                    but.MouseMove += new MouseEventHandler(MyMouseMove);
                    but.MouseUp += new MouseEventHandler(MyMouseUp);
                    #endregion
                    but.BackgroundImageLayout = ImageLayout.Stretch;
                    but.ContextMenuStrip = contextMenuStrip1;
                    // Every area opens the shared context menu, whose delete item removes the
                    // selected area.
                    pc_design.Controls.Add(but);
                    // Dictionary.Add throws when the name is already a key, so every area name in
                    // the table must be unique.
                    _dicBut.Add(but.Text, but);
                    // Rows are read from last to first, so the area from row 1 ends up on top.
                    but.BringToFront();
                }
            }
            // The picture button is disabled once exactly four Image areas have been loaded.
            if (x == 4)
            {
                string str1 = "Image";
                template_btn.SetIconImageEnable(str1, false);
                template_btn.SetIconImage(Properties.Resources.icon_img_unSelected, "Image");
            }
            // From 50 static text areas upward, adding more is disabled.
            if (y == 50 || y > 50)
            {
                string str1 = "StaticText";
                template_btn.SetIconImageEnable(str1, false);
                template_btn.SetIconImage(Properties.Resources.icon_statictext_unSelected, "StaticText");
            }
            // After loading, typed sizes round down again in SureTexts.
            isOpen = false;
        }

        /// <summary>
        /// 删除静态文本
        /// </summary>
        private void DelStaticText()
        {
            // The loop runs over a copy of the collection so that removing controls does not
            // disturb the enumeration. Every child is cast to Button, and its Tag must not be
            // null.
            foreach (Button bt in new ArrayList(this.pc_design.Controls))
            {
                if (bt.Tag.ToString() == "18")//静态文本
                {
                    this.pc_design.Controls.Remove(bt);
                }
            }
        }

        /// <summary>
        /// 添加日期/时间样式
        /// </summary>
        /// <param name="date"></param>
        private void AddDateTimeStyle(bool date)
        {
            // The combo is rebuilt on each call, with samples taken from the current clock.
            cbe_style.Properties.Items.Clear();
            if (date)
            {
                // Five date styles in this order; their position plus one is the stored style
                // number.
                style1 = DateTime.Now.ToString("yyyy-MM-dd");
                style2 = DateTime.Now.ToString("yyyy年MM月dd日");
                style3 = DateTime.Now.ToString("yyyy年MM月dd日") + @" " + MainForm.GetString(DateTime.Now.DayOfWeek.ToString());
                style4 = DateTime.Now.ToString("yyyy") + "/" + DateTime.Now.ToString("MM") + "/" + DateTime.Now.ToString("dd");
                style5 = DateTime.Now.ToString("MM/dd/yyyy");
                cbe_style.Properties.Items.Add(style1);
                cbe_style.Properties.Items.Add(style2);
                cbe_style.Properties.Items.Add(style3);
                cbe_style.Properties.Items.Add(style4);
                cbe_style.Properties.Items.Add(style5);
                cbe_style.SelectedIndex = TemplateProperty.DateStyle - 1;
            }
            else
            {
                // The AM/PM prefix comes from the 24-hour value, e.g. hour 13 gives "PM " followed
                // by "01:…".
                string str = DateTime.Now.ToString("HH");
                string s = "";
                if (Convert.ToInt32(str) >= 12)
                {
                    s = "PM ";
                }
                else
                {
                    s = "AM ";
                }
                // Four time styles, 24-hour ones first, then 12-hour with the prefix.
                style11 = DateTime.Now.ToString("HH:mm:ss");
                style22 = DateTime.Now.ToString("HH:mm");
                style33 = s + DateTime.Now.ToString("hh:mm");
                style44 = s + DateTime.Now.ToString("hh:mm:ss");
                cbe_style.Properties.Items.Add(style11);
                cbe_style.Properties.Items.Add(style22);
                cbe_style.Properties.Items.Add(style33);
                cbe_style.Properties.Items.Add(style44);
                cbe_style.SelectedIndex = TemplateProperty.TimeStyle - 1;
            }
            if (TemplateProperty.BeBackGround || TemplateProperty.BeDate || TemplateProperty.BeTime)
            {
                pe_line2.Visible = true;
                pe_line3.Visible = true;
                pe_line4.Visible = true;
                pe_line5.Visible = true;
                pe_line6.Visible = true;
                pe_line7.Visible = true;
            }
        }

        /// <summary>
        /// 背景设置可用
        /// </summary>
        private void BgSettingsEnabled(bool beBg)
        {
            pe_BgSettings.Visible = beBg;
            lbl_BgSettings.Visible = beBg;
            pe_ChangeBgPic.Visible = beBg;
            ce_BgChangeColor.Visible = beBg;
            lbl_BgChangeColor.Visible = beBg;
            pe_line2.Visible = beBg;
            pe_line3.Visible = beBg;
            pe_line4.Visible = beBg;
            pe_line5.Visible = beBg;
            pe_line6.Visible = beBg;
            pe_line7.Visible = beBg;
        }
    }
}
