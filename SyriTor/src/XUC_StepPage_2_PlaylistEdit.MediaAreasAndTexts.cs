/*
 * Handles the playlist-editing page's interaction with the media areas laid out on the center
 * preview: selecting an area by click or focus, framing it, and routing edits from the right-hand
 * text panel onto the preview controls. Every area is found by matching a child control's Tag
 * against the string in selectedArea, which MediaArea_MouseDown sets and every other handler
 * reads, so an area must be selected before a property edit reaches it. Static-text edits are
 * written to the preview control, to that area's entry in MainForm.StaticTextDI and to
 * MainForm.DefaultItem as the new default. Scroll-text edits change the preview control and the
 * scroll defaults, and the paint handlers redraw the toggle buttons from the stored state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SyriTor.PackageCore;
using DevExpress.XtraEditors;
using System.Text;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace SyriTor
{
	public partial class XUC_StepPage_2_PlaylistEdit : DevExpress.XtraEditors.XtraUserControl
	{
        /// <summary>
        /// Looks only at the children of the first control inside panelControlMainCenter and
        /// replaces the image of the first PictureEdit whose Tag text equals areaTag; mediaType is
        /// not read. If no child matches, nothing changes.
        /// </summary>
        public void UpdateMediaShow(String areaTag, int mediaType, Image imgFile)
        {
            foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
            {
                // The Tag comparison comes before the type check and break stops at the first
                // match, so a later PictureEdit with the same tag keeps its old image.
                if (areaTag.Equals(ctrl.Tag.ToString()) && ctrl is PictureEdit)
                {
                    (ctrl as PictureEdit).Image = imgFile;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the text of the selected static-text control, taken from selectedControlDi, into
        /// its StaticTextDI entry and marks the playlist unsaved. Text typed while a Text-prefixed
        /// or media area is selected is not stored here. Both dictionaries are indexed directly, so
        /// the selected key must exist in each.
        /// </summary>
        private void te_TextChanged(Object sender, EventArgs e)
        {
            if (this.selectedArea.StartsWith("StaticText"))
            {
                MainForm.StaticTextDI[this.selectedArea].TextStr = this.selectedControlDi[this.selectedArea].Text;
                MainForm.hasSaved = false;
            }
        }

        /// <summary>
        /// Selection handler for clicks on preview areas, also reached from te_Enter when a text
        /// box gains focus. It acts only when the sender's Tag differs from the current selection,
        /// so clicking the already selected area does nothing. It then loads any stored static-text
        /// style into the side panel, repaints for the highlight frame, and shows the editor that
        /// matches the area kind.
        /// </summary>
        private void MediaArea_MouseDown(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;

            if (ctrl.Tag.ToString() != this.selectedArea)
            {
                // Set before any repaint so that MediaArea_Paint sees the new selection and frames
                // this control, and so that handlers fired by the editor updates below write to
                // this area.
                this.selectedArea = ctrl.Tag.ToString();

                StaticTextEdit editStaticText = null;

                // When the area has a StaticTextDI entry, the side panel and the shared
                // StaticTextProperty flags are loaded from it, so later toggles in
                // simpleButtonBold_Click start from this area's own state. Setting the color, size
                // and font editors here can raise their change handlers, which then write the same
                // values back for the newly selected area and into the defaults.
                if (MainForm.StaticTextDI.TryGetValue(this.selectedArea, out editStaticText))
                {
                    this.colorEditStatic.Color = editStaticText.TextColor;
                    this.spinEditStaticSize.Text = editStaticText.TextSize;
                    this.fontEditStatic.Text = editStaticText.TextFontFamily;
                    // BlueViolet marks a style button as on and SystemColors.Control as off; for
                    // bold, tilt and underline the StaticTextProperty flag is kept equal to the
                    // stored value.
                    if (editStaticText.TextBold)
                    {
                        this.simpleButtonBold.BackColor = Color.BlueViolet;
                        StaticTextProperty.TextBold = true;
                    }
                    else
                    {
                        this.simpleButtonBold.BackColor = SystemColors.Control;
                        StaticTextProperty.TextBold = false;
                    }
                    if (editStaticText.TextTilt)
                    {
                        this.simpleButtonTilt.BackColor = Color.BlueViolet;
                        StaticTextProperty.TextTilt = true;
                    }
                    else
                    {
                        this.simpleButtonTilt.BackColor = SystemColors.Control;
                        StaticTextProperty.TextTilt = false;
                    }
                    if (editStaticText.TextUnderline)
                    {
                        this.simpleButtonUnderline.BackColor = Color.BlueViolet;
                        StaticTextProperty.TextUnderline = true;
                    }
                    else
                    {
                        this.simpleButtonUnderline.BackColor = SystemColors.Control;
                        StaticTextProperty.TextUnderline = false;
                    }                    
                    // A stored alignment other than Left, Middle or Right matches no case and
                    // leaves StaticTextProperty.TextAligent unchanged.
                    switch (editStaticText.TextAlignment)
                    {
                        case "Left": this.simpleButtonLeft.BackColor = Color.BlueViolet; StaticTextProperty.TextAligent = "Left"; break;
                        case "Middle": this.simpleButtonMiddle.BackColor = Color.BlueViolet; StaticTextProperty.TextAligent = "Middle"; break;
                        case "Right": this.simpleButtonRight.BackColor = Color.BlueViolet; StaticTextProperty.TextAligent = "Right"; break;
                    }

                    ctrl.Refresh();
                }
                // Refresh repaints a control and its children, so refreshing a parent PictureEdit
                // also repaints a previously selected sibling and removes its old frame.
                if (ctrl.Parent is PictureEdit)
                {
                    ctrl.Parent.Refresh();
                }
                else
                {
                    ctrl.Refresh();
                }

                // Background, Date and Time have no editor panel, and MediaArea_Paint skips
                // framing them as well.
                if(this.selectedArea.Equals("Background") || this.selectedArea.Equals("Date") || this.selectedArea.Equals("Time"))
                {
                    // 没有要设置的，直接return
                    return;
                }

                // Video, Image-prefixed and Logo areas each match an editor in xuc_list by Tag;
                // the matching one is shown, every other one is hidden, and the text panel is
                // hidden too.
                if (this.selectedArea.Equals("Video") || this.selectedArea.StartsWith("Image") || this.selectedArea.Equals("Logo"))
                {
                    foreach (XtraUserControl xuc in this.xuc_list)
                    {
                        if (xuc.Tag.ToString() == this.selectedArea)
                        {
                            xuc.Visible = true; 

                            //display style of each control 
                            if (xuc is XUC_MediaEditArea_Video)
                            {
                                // The video editor has SetStyle called each time it is shown;
                                // other editors are only made visible.
                                XUC_MediaEditArea_Video xuc_media = xuc as XUC_MediaEditArea_Video;
                                xuc_media.SetStyle();
                            }
                            
                        } 
                        else
                        {
                            xuc.Visible = false;
                        }
                    }

                    this.panelControlTextMain.Visible = false;
                }
                else  // 编辑文字
                {
                    // Any other area is treated as text: every media editor is hidden and the text
                    // panel is moved into panelControlRightMain and shown.
                    foreach (XtraUserControl xuc in this.xuc_list)
                    {
                        xuc.Visible = false;
                    }

                    this.panelControlTextMain.Parent = this.panelControlRightMain;
                    this.panelControlTextMain.Visible = true;

                    // Both text sub-panels are placed in panelControlContainText; the tag prefix
                    // then decides which one is visible and which title image is shown.
                    this.panelControlStaticText.Parent = this.panelControlContainText;
                    this.panelControlScrollText.Parent = this.panelControlContainText;

                    // A tag that starts with neither StaticText nor Text leaves the sub-panel
                    // visibility and the title image as they were.
                    if (this.selectedArea.StartsWith("StaticText"))
                    {
                        this.panelControlStaticText.Visible = true;
                        this.panelControlScrollText.Visible = false;
                        this.pictureEditTitle.Image = Properties.Resources.staticTitle;
                    }
                    else if (this.selectedArea.StartsWith("Text"))
                    {
                        this.panelControlStaticText.Visible = false;
                        this.panelControlScrollText.Visible = true;
                        this.pictureEditTitle.Image = Properties.Resources.scrollTitle;    
                    }

                    // Repaints the title strip so panelControlTextTitle_Paint draws the heading
                    // for the new selection.
                    this.panelControlTextTitle.Refresh();
                }

            }

        }

        /// <summary>
        /// Draws a 5-pixel OrangeRed rectangle over the display rectangle of the control that is
        /// currently selected. Background, Date and Time can be selected but are never framed.
        /// </summary>
        private void MediaArea_Paint(object sender, PaintEventArgs e)
        {
            Control ctrl = sender as Control;

            if (this.selectedArea != null && this.selectedArea == ctrl.Tag.ToString() 
                && this.selectedArea != "Background" && this.selectedArea != "Date" && this.selectedArea != "Time")
            {
                Graphics g = e.Graphics;
                g.DrawRectangle(new Pen(Color.OrangeRed, 5), ctrl.DisplayRectangle);
            }
        }

        /// <summary>
        /// A TransParentRichText gets a single-line border while it has focus, and the selection
        /// logic runs with null event args so that focusing a box by keyboard selects its area just
        /// as a click would; MediaArea_MouseDown does not read the args.
        /// </summary>
        private void te_Enter(object sender, EventArgs e)
        {
            Control staticText = sender as Control;
            if (staticText is TransParentRichText)
            {
                (staticText as TransParentRichText).BorderStyle = BorderStyle.FixedSingle;
            }
            this.MediaArea_MouseDown(sender, null);
        }

        /// <summary>
        /// Removes the focus border added in te_Enter; the selection stays on this area.
        /// </summary>
        private void te_Leave(object sender, EventArgs e)
        {
            Control staticText = sender as Control;
            if (staticText is TransParentRichText)
            {
                (staticText as TransParentRichText).BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Draws the text panel heading as a localized string in bold 16-point type, first in
        /// LightGray at (46, 13) and then in dark gray at (45, 12), so the lighter copy one pixel
        /// right and down shows as a drop shadow. Text and StaticText selections each use their own
        /// resource key; any other selection draws nothing.
        /// </summary>
        private void panelControlTextTitle_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (this.selectedArea != null && this.selectedArea.StartsWith("Text"))
            {
                g.DrawString(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.ScrollTextEdit"), new Font("幼圆", 16, FontStyle.Bold), new SolidBrush(Color.LightGray), new PointF(46, 13));
                g.DrawString(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.ScrollTextEdit"), new Font("幼圆", 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(45, 12));
            }
            else if (this.selectedArea != null && this.selectedArea.StartsWith("StaticText"))
            {
                g.DrawString(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.StaticTextEdit"), new Font("幼圆", 16, FontStyle.Bold), new SolidBrush(Color.LightGray), new PointF(46, 13));
                g.DrawString(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.StaticTextEdit"), new Font("幼圆", 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(45, 12));
            }
        }

        /// <summary>
        /// Draws the text panel's frame: a light line one pixel below the top, a dark rounded
        /// outline inset by one pixel, and a light rounded outline started at (-1, -1) and four
        /// pixels wider, giving a two-tone edge. Both outlines take their height from
        /// XUC_StepPage_Container.SINGLE_PAGE_HEIGHT rather than from the panel's own height.
        /// </summary>
        private void panelControlTextMain_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawLine(new Pen(Color.LightGray), 0, 1, this.panelControlTextMain.Width, 1);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, this.panelControlTextMain.Width - 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT-2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, this.panelControlTextMain.Width + 3, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 6));
        }

        /// <summary>
        /// Applies the chosen family to every preview child tagged with the selection, keeping each
        /// one's size and style, and records it in StaticTextDI when the area is static text. The
        /// default static-text font is updated whatever kind of area is selected. Nothing happens
        /// while the preview panel has no child.
        /// </summary>
        private void fontEditStatic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea))
                    {
                        ctrl.Font = new Font(this.fontEditStatic.Text, ctrl.Font.Size, ctrl.Font.Style);

                        if (this.selectedArea.StartsWith("StaticText"))
                        {
                            MainForm.StaticTextDI[this.selectedArea].TextFontFamily = this.fontEditStatic.Text;
                        }
                    }
                }

                // 更换字体的时候及时更换其默认全局配置
                MainForm.DefaultItem.StaticText.TextFont = this.fontEditStatic.Text;
            }
        }

        /// <summary>
        /// Resizes the selected static-text control. Unless isAuto is set, the spin value is scaled
        /// by how much the preview panel is shrunk from the background size; a value of zero or
        /// below falls back to 20 before scaling. The raw spin text, not the scaled size, is stored
        /// in StaticTextDI and the defaults.
        /// </summary>
        private void spinEditStaticSize_EditValueChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                int media_wid = this.panelControlMainCenter.Width;
                float mediaRatioWid = (float)media_wid / bgWidth;
                int media_hei = this.panelControlMainCenter.Height;
                float mediaRatioHei = (float)media_hei / bgHeight;
                // Takes the smaller ratio so the scaled layout fits both ways: an 800x600 panel
                // over a 1920x1080 background gives 0.4167 by width and 0.5556 by height, so
                // 0.4167 is used.
                float mediaRatio = (mediaRatioHei > mediaRatioWid) ? mediaRatioWid : mediaRatioHei;

                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("StaticText"))
                    {
                        // The spin text must parse as a whole number, since int.Parse is used
                        // directly.
                        int fontsize = int.Parse(this.spinEditStaticSize.Text);
                        if (this.isAuto)
                        {
                            ctrl.Font = new Font(ctrl.Font.FontFamily, fontsize > 0 ? fontsize : 20, ctrl.Font.Style);
                        }
                        else
                        {
                            // The cast truncates: a size of 25 at ratio 0.4167 gives 10.42, and
                            // the font becomes 10 points.
                            ctrl.Font = new Font(ctrl.Font.FontFamily, (int)((fontsize > 0 ? fontsize : 20) * mediaRatio), ctrl.Font.Style);
                        }
                        MainForm.StaticTextDI[this.selectedArea].TextSize = this.spinEditStaticSize.Text;
                    }
                }

                // 设置全局默认静态文字字体大小
                MainForm.DefaultItem.StaticText.TextSize = this.spinEditStaticSize.Text;
            }
        }

        /// <summary>
        /// Sets the fore color of the selected control whatever its kind, stores it in StaticTextDI
        /// only for a static-text area, and makes it the default static-text color whenever the
        /// preview panel has content.
        /// </summary>
        private void colorEditStatic_EditValueChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea))
                    {
                        ctrl.ForeColor = this.colorEditStatic.Color;

                        if (this.selectedArea.StartsWith("StaticText"))
                        {
                            MainForm.StaticTextDI[this.selectedArea].TextColor = this.colorEditStatic.Color;
                        }

                    }
                }

                // 更换文字颜色的时候及时更换其默认全局配置
                MainForm.DefaultItem.StaticText.TextColor = this.colorEditStatic.Color;
            }
        }

        /// <summary>
        /// Paint handler shared by the six static-text style buttons, told apart by Tag B, T, U, L,
        /// M and R. With a static-text area selected, each button draws its icon and, when that
        /// area's StaticTextDI entry has the style on or that alignment, a CornflowerBlue frame.
        /// For other selections only the icons are drawn, and with no selection nothing is drawn.
        /// </summary>
        private void simpleButtonBold_Paint(object sender, PaintEventArgs e)
        {
            SimpleButton sb = sender as SimpleButton;

            Graphics g = e.Graphics;
            string tag = sb.Tag.ToString();

            if (!String.IsNullOrEmpty(this.selectedArea))
            {
                if (this.selectedArea.StartsWith("StaticText"))
                {
                    switch (tag)
                    {
                        case "B":
                            g.DrawImage(Properties.Resources.Bold, new Point(14, 8)); 
                            if(MainForm.StaticTextDI[this.selectedArea].TextBold)
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                        case "T":
                            g.DrawImage(Properties.Resources.Tilt, new Point(14, 8)); 
                            if (MainForm.StaticTextDI[this.selectedArea].TextTilt)
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                        case "U":
                            g.DrawImage(Properties.Resources.UnderLine, new Point(14, 8));
                            if (MainForm.StaticTextDI[this.selectedArea].TextUnderline)
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                        case "L":
                            // The small alignment icons are drawn at (10, 8) and stretched to the
                            // size of Properties.Resources.Left, unlike the style icons drawn at
                            // natural size at (14, 8).
                            g.DrawImage(Properties.Resources.LeftSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height);
                            if (MainForm.StaticTextDI[this.selectedArea].TextAlignment.Equals("Left"))
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                        case "M":
                            g.DrawImage(Properties.Resources.MiddleSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height);
                            if (MainForm.StaticTextDI[this.selectedArea].TextAlignment.Equals("Middle"))
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                        case "R":
                            g.DrawImage(Properties.Resources.RightSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height);
                            if (MainForm.StaticTextDI[this.selectedArea].TextAlignment.Equals("Right"))
                                g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                            break;
                    }
                }
                else
                {
                    switch (tag)
                    {
                        case "B": g.DrawImage(Properties.Resources.Bold, new Point(14, 8)); break;
                        case "T": g.DrawImage(Properties.Resources.Tilt, new Point(14, 8)); break;
                        case "U": g.DrawImage(Properties.Resources.UnderLine, new Point(14, 8)); break;
                        case "L": g.DrawImage(Properties.Resources.LeftSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height); break;
                        case "M": g.DrawImage(Properties.Resources.MiddleSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height); break;
                        case "R": g.DrawImage(Properties.Resources.RightSmall, 10, 8, Properties.Resources.Left.Width, Properties.Resources.Left.Height); break;
                    }
                }
            }
        }

        /// <summary>
        /// Click handler shared by the six style buttons. B, T and U flip one FontStyle bit on each
        /// preview child tagged with the selection and flip the matching StaticTextProperty flag,
        /// which MediaArea_MouseDown loaded for this area, then store that flag in StaticTextDI. L,
        /// M and R set the paragraph alignment of the rich text instead.
        /// </summary>
        private void simpleButtonBold_Click(object sender, EventArgs e)
        {
            SimpleButton sb = sender as SimpleButton;
            string tag = sb.Tag.ToString();

            switch (tag)
            {
                case "B":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {
                            Font oldFont = ctrl.Font;
                            // XOR flips only the bold bit: Bold | Italic ^ Bold gives Italic, and
                            // Italic ^ Bold gives Bold | Italic, so the other styles on the font
                            // are kept.
                            Font newFont = new Font(oldFont, oldFont.Style ^ FontStyle.Bold);
                            ctrl.Font = newFont;
                            if (StaticTextProperty.TextBold)
                            {
                                StaticTextProperty.TextBold = false;
                            }
                            else
                            {
                                StaticTextProperty.TextBold = true;
                            }
                            // StaticTextDI is indexed directly, so the selected area needs an
                            // entry there when its control is found.
                            MainForm.StaticTextDI[this.selectedArea].TextBold = StaticTextProperty.TextBold;
                        }
                    }
                    // m_bBold flips once per click, whatever area is selected, and becomes the
                    // default bold setting; it is held apart from StaticTextProperty.TextBold,
                    // which follows the selected area.
                    this.m_bBold = !this.m_bBold;

                    // 静态文字粗体属性
                    MainForm.DefaultItem.StaticText.TextBold = this.m_bBold; 

                    break;

                case "T":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {
                            // 倾斜
                            Font oldFont = ctrl.Font;
                            // Same XOR toggle as bold, on the italic bit, which the stored state
                            // calls tilt.
                            Font newFont = new Font(oldFont, oldFont.Style ^ FontStyle.Italic);
                            ctrl.Font = newFont;
                            if (StaticTextProperty.TextTilt)
                            {
                                StaticTextProperty.TextTilt = false;
                            }
                            else
                            {
                                StaticTextProperty.TextTilt = true;
                            }
                            MainForm.StaticTextDI[this.selectedArea].TextTilt = StaticTextProperty.TextTilt;
                        }
                    }
                    // Like m_bBold, this flips on every click and feeds only the default tilt
                    // setting.
                    this.m_bBilt = !this.m_bBilt;

                    // 静态文字倾斜属性
                    MainForm.DefaultItem.StaticText.TextTilt = this.m_bBilt; 

                    break;

                case "U":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {
                            Font oldFont = ctrl.Font;
                            // Same XOR toggle on the underline bit, with the per-area flag stored
                            // as TextUnderline.
                            Font newFont = new Font(oldFont, oldFont.Style ^ FontStyle.Underline);
                            ctrl.Font = newFont;
                            if (StaticTextProperty.TextUnderline)
                            {
                                StaticTextProperty.TextUnderline = false;
                            }
                            else
                            {
                                StaticTextProperty.TextUnderline = true;
                            }
                            MainForm.StaticTextDI[this.selectedArea].TextUnderline = StaticTextProperty.TextUnderline;
                        }
                    }
                    // Flips on every click and feeds only the default underline setting.
                    this.m_bUnderline = !this.m_bUnderline;

                    // 静态文字下划线
                    MainForm.DefaultItem.StaticText.TextUnderline = this.m_bUnderline; 

                    break;

                case "L":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {
                            // RightToLeft is turned off so Left and Right keep their plain
                            // meaning, and SelectAll makes SelectionAlignment apply to every
                            // paragraph rather than only the one holding the caret.
                            ctrl.RightToLeft = RightToLeft.No;
                            (ctrl as TransParentRichText).SelectAll();
                            (ctrl as TransParentRichText).SelectionAlignment = HorizontalAlignment.Left;
                            // The per-area value uses Left, Middle or Right, the strings that
                            // MediaArea_MouseDown and simpleButtonBold_Paint compare against; the
                            // default written below is lower case.
                            StaticTextProperty.TextAligent = "Left";
                            MainForm.StaticTextDI[this.selectedArea].TextAlignment = StaticTextProperty.TextAligent;
                        }
                    }
                    // 静态文字对齐
                    MainForm.DefaultItem.StaticText.TextAlignment = "left";
                    // All three alignment buttons are repainted so simpleButtonBold_Paint moves
                    // the frame from the old alignment to the new one.
                    this.simpleButtonLeft.Refresh();
                    this.simpleButtonMiddle.Refresh();
                    this.simpleButtonRight.Refresh();
                    break;
                case "M":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {
                            ctrl.RightToLeft = RightToLeft.No;
                            (ctrl as TransParentRichText).SelectAll();
                            (ctrl as TransParentRichText).SelectionAlignment = HorizontalAlignment.Center;
                            // Center alignment is stored as Middle, the value the other handlers
                            // compare against.
                            StaticTextProperty.TextAligent = "Middle";
                            MainForm.StaticTextDI[this.selectedArea].TextAlignment = StaticTextProperty.TextAligent;
                        }
                    }
                    // 静态文字对齐
                    MainForm.DefaultItem.StaticText.TextAlignment = "middle";
                    this.simpleButtonLeft.Refresh();
                    this.simpleButtonMiddle.Refresh();
                    this.simpleButtonRight.Refresh();
                    break;
                case "R":
                    MainForm.hasSaved = false;
                    foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                    {
                        if (ctrl.Tag.Equals(this.selectedArea))
                        {                            
                            // Right alignment follows the same steps as Left and Middle, with its
                            // stored value Right.
                            ctrl.RightToLeft = RightToLeft.No;
                            (ctrl as TransParentRichText).SelectAll();
                            (ctrl as TransParentRichText).SelectionAlignment = HorizontalAlignment.Right;
                            StaticTextProperty.TextAligent = "Right";
                            MainForm.StaticTextDI[this.selectedArea].TextAlignment = StaticTextProperty.TextAligent;
                        }
                    }
                    // 静态文字对齐
                    MainForm.DefaultItem.StaticText.TextAlignment = "right";
                    this.simpleButtonLeft.Refresh();
                    this.simpleButtonMiddle.Refresh();
                    this.simpleButtonRight.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Uses the same scaling as spinEditStaticSize_EditValueChanged, but for a Text-prefixed
        /// area, and resets the font family to 黑体 on each change instead of keeping the control's
        /// own. Nothing is written to StaticTextDI.
        /// </summary>
        private void spinEditScrollSize_EditValueChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                int media_wid = this.panelControlMainCenter.Width;
                float mediaRatioWid = (float)media_wid / bgWidth;
                int media_hei = this.panelControlMainCenter.Height;
                float mediaRatioHei = (float)media_hei / bgHeight;
                float mediaRatio = (mediaRatioHei > mediaRatioWid) ? mediaRatioWid : mediaRatioHei;

                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("Text"))
                    {
                        int fontsize = int.Parse(this.spinEditScrollSize.Text);
                        if (this.isAuto)
                        {
                            ctrl.Font = new Font("黑体", fontsize > 0 ? fontsize : 20, ctrl.Font.Style);
                        }
                        else
                        {
                            ctrl.Font = new Font("黑体", (int)((fontsize > 0 ? fontsize : 20) * mediaRatio), ctrl.Font.Style);
                        }
                    }
                }

                // 修改全局字体
                MainForm.DefaultItem.ScrollingText.FontSize = int.Parse(this.spinEditScrollSize.Text); 
            }
        }

        /// <summary>
        /// Colors only a selected Text-prefixed area. The default scroll fore color is written even
        /// when the preview panel is empty, because that line sits outside the child-count check.
        /// </summary>
        private void colorEditScrollForeColor_EditValueChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("Text"))
                    {
                        ctrl.ForeColor = this.colorEditScrollForeColor.Color;
                    }
                }
            }
            // 修改全局
            MainForm.DefaultItem.ScrollingText.ForeColor = this.colorEditScrollForeColor.Color; 
        }

        /// <summary>
        /// Transparency is not applied to any preview control here; when the preview has content it
        /// marks the playlist unsaved and sets the scroll-text default.
        /// </summary>
        private void comboBoxEditTransParent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                // 修改全局透明度 
                MainForm.DefaultItem.ScrollingText.Transparency = this.comboBoxEditTransParent.Text; 
            }
        }

        /// <summary>
        /// Like the transparency handler, this changes only the default scroll-text background and
        /// leaves the preview as it is.
        /// </summary>
        private void colorEditScrollBGColor_EditValueChanged(object sender, EventArgs e)
        {
            if (0 < this.panelControlMainCenter.Controls.Count)
            {
                MainForm.hasSaved = false;
                // 修改全局背景色 
                MainForm.DefaultItem.ScrollingText.BackColor = this.colorEditScrollBGColor.Color; 
            }
        }

        /// <summary>
        /// Paint handler for the scroll-text alignment buttons tagged SL, SM and SR. With a
        /// Text-prefixed area selected, it draws the icon and frames the button that matches the
        /// SelectionAlignment read from the selected rich text control, so the frame follows the
        /// control's current state rather than a stored value. For any other selection only the
        /// icons are drawn.
        /// </summary>
        private void simpleButtonScrollLeft_Paint(object sender, PaintEventArgs e)
        {
            SimpleButton sb = sender as SimpleButton;

            Graphics g = e.Graphics;
            string tag = sb.Tag.ToString();
            
            // The icon is drawn inside the loop, once for each preview child whose Tag matches, so
            // when no child matches the selection the button gets no icon.
            if (this.selectedArea.StartsWith("Text"))
            {
                foreach (Control ctrl in this.panelControlMainCenter.Controls[0].Controls)
                {
                    if (ctrl.Tag.Equals(this.selectedArea))
                    {
                        switch (tag)
                        {
                            case "SL":
                                g.DrawImage(Properties.Resources.LeftSmall, new Point(10, 8)); 
                                // SelectionAlignment reports the alignment at the current
                                // selection, which after a SelectAll covers all the text.
                                if((ctrl as TransParentRichText).SelectionAlignment == HorizontalAlignment.Left)
                                    g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle); 
                                break;
                            case "SM":
                                g.DrawImage(Properties.Resources.MiddleSmall, new Point(10, 8));
                                if ((ctrl as TransParentRichText).SelectionAlignment == HorizontalAlignment.Center)
                                    g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                                break;
                            case "SR":
                                g.DrawImage(Properties.Resources.RightSmall, new Point(10, 8)); 
                                if ((ctrl as TransParentRichText).SelectionAlignment == HorizontalAlignment.Right)
                                    g.DrawRectangle(new Pen(Color.CornflowerBlue, 5), sb.DisplayRectangle);
                                break;
                        }
                    }
                }
            }
            else
            {
                switch (tag)
                {
                    case "SL": g.DrawImage(Properties.Resources.LeftSmall, new Point(10, 8)); break;
                    case "SM": g.DrawImage(Properties.Resources.MiddleSmall, new Point(10, 8)); break;
                    case "SR": g.DrawImage(Properties.Resources.RightSmall, new Point(10, 8)); break;
                }
            }
        }
              
	}
}
