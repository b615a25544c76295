/*
 * Handles the events of a template designer in which toolbar icons place movable, resizable
 * Xbutton areas on the pc_design panel, and the result is saved as a layout. pb_Click builds each
 * area: it names it, gives it a numeric Tag and a default picture, wires the mouse and key
 * handlers below to it, and records it in _dicBut under its Text. but_KeyDown undoes that on
 * Delete and re-enables the icon. MyMouseDown saves the pressed area's shown and stored geometry
 * into shared fields, and MyMouseUp clamps the area into the panel and restores that saved
 * geometry when GetChongdie returns true. The TemplateProperty flags Video, BeDate, BeTime and
 * BeBackGround decide which icons stay usable and whether pe_Save_Click may write the remark text
 * file and the XML layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyriTor.Template;
using SyriTor.Properties;

namespace SyriTor
{
    public partial class XUC_UserTemplate_Test : XtraUserControl
    {
        private void XUC_UserTemplate_Test_Paint(object sender, PaintEventArgs e)
        {
            this.CreateGraphics();
        }

        #region PanelPaint
        /// <summary>
        /// Each repaint draws the panel with the paint event's Graphics through DrawPanel and then
        /// applies SetPanelMainStyle to it. pc_txt and pc_design_vertical below follow the same two
        /// steps.
        /// </summary>
        private void pc_btn_Paint(object sender, PaintEventArgs e)
        {
            Utilities.DrawPanel(this.pc_btn, e.Graphics);
            Utilities.SetPanelMainStyle(this.pc_btn);
        }

        private void pc_design_Paint(object sender, PaintEventArgs e)
        {
        }

        private void pc_txt_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Utilities.DrawPanel(this.pc_txt, e.Graphics);
            Utilities.SetPanelMainStyle(this.pc_txt);
        }

        private void pc_design_vertival_Paint(object sender, PaintEventArgs e)
        {
            Utilities.DrawPanel(this.pc_design_vertical, e.Graphics);
            Utilities.SetPanelMainStyle(this.pc_design_vertical);

        }
        #endregion

        #region PictureEidtPaint
        private void pe_line1_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.WhiteSmoke), new Point(2, 2), new Point(350, 2));
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line2_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics; 
            g.DrawLine(new System.Drawing.Pen(Color.WhiteSmoke), new Point(2, 2), new Point(350, 2));
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line3_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line4_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line5_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line6_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        private void pe_line7_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(new System.Drawing.Pen(Color.Gray), new Point(1, 1), new Point(349, 1));
        }

        /// <summary>
        /// The control's Tag serves as a hover flag. The MouseEnter and MouseLeave handlers below
        /// set and clear it and then invalidate the control, so the 3-pixel DarkBlue frame shows
        /// only while the pointer is over the picture.
        /// </summary>
        private void pe_ChangeBgPic_Paint(object sender, PaintEventArgs e)
        {
            if (((Control)sender).Tag != null)
            {
                // The size is reduced by one in each direction so the right and bottom edges of
                // the frame fall inside the client area. On a 40 x 30 control the rectangle spans
                // 39 x 29.
                e.Graphics.DrawRectangle(new Pen(Color.DarkBlue, 3),
                     new Rectangle(new Point(0, 0), new Size(this.pe_ChangeBgPic.Width - 1, this.pe_ChangeBgPic.Height - 1)));
            }
        }

        private void pe_ChangeBgPic_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).Tag = 1;
            ((Control)sender).Invalidate();
        }

        private void pe_ChangeBgPic_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).Tag = null;
            ((Control)sender).Invalidate();
        }
        
        #endregion

        private void pc_design_MouseUp(object sender, MouseEventArgs e)
        {
               if (e.Button == MouseButtons.Right)
               {
                   // A Black background is the state that the "Bgd" branch of pb_Click sets when
                   // no image or colour is chosen. The second context menu is attached only once
                   // the panel has a different colour or an image, which makes the colour
                   // transparent.
                   if (this.pc_design.BackColor != Color.Black)
                   {
                       this.pc_design.ContextMenuStrip = contextMenuStrip2;
                   }
               }

        }


        #region Event 
        private void pe_Save_Click(object sender, EventArgs e)
        {

            // The loop casts every child of pc_design to Xbutton, so the panel must hold only
            // areas created by pb_Click. The save stops at the first area for which GetChongdie
            // returns true, before any file is written.
            foreach (Xbutton _but in this.pc_design.Controls)
            {
                if (GetChongdie(_but))
                {
                   Utilities.MessageBoxBShow(MainForm.GetString("XUC_UserTemplate_Test.OverLapped"),MainForm.GetString("Tips"),1);
                   return;
                }
            }

            // Three checks run in order: the area check, ConfirmModify on the template name, and
            // the presence of a Video area. Each failure shows its own message and returns, so
            // nothing reaches disk unless all three pass.
            if (!ConfirmModify(TemplateProperty.TemplateName))
            {
                Utilities.MessageBoxBShow(MainForm.GetString("XUC_UserTemplate_Test.stopModify"),MainForm.GetString("Tips"),1);
                return;
            }

            if (!TemplateProperty.Video)
            {
               Utilities.MessageBoxBShow(MainForm.GetString("XUC_UserTemplate_Test.NoVideo"),MainForm.GetString("Tips"),1);
               return;
            }
           
            // The template size is converted to int once here. It is used both in the remark text
            // and as the size passed to Save.
            int width = System.Convert.ToInt32(this._template.Width);
            int hight = System.Convert.ToInt32(this._template.Height);

            string _URL1 = Application.StartupPath + "\\ReMark";
            if (!Directory.Exists(_URL1))
            {
                Directory.CreateDirectory(_URL1);
            }

            // The remark file is named after the template and holds "width*height|remark". For
            // example, a 1920 by 1080 template with the remark "lobby" writes "1920*1080|lobby".
            // File.WriteAllText replaces any earlier file with the same name.
            _URL1 = _URL1 + "\\" + TemplateProperty.TemplateName+".txt";
            string _content1 = width + "*" + hight + "|" + this._template.Remark;
            File.WriteAllText(_URL1, _content1);



            string _URL="";
            // The layout goes into a Horizontal or Vertical folder under SCENE and the current
            // m_Trade, chosen by TemplateProperty.Horizon. The folder is created if it is missing.
            if (TemplateProperty.Horizon)
            {
                _URL = MainForm.m_AppPath + "\\SCENE\\"+MainForm.m_Trade+"\\Horizontal";
            }
            else
            {
                _URL = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical";
            }
            if (!Directory.Exists(_URL))
            {
                Directory.CreateDirectory(_URL);
            }
            _URL = _URL + "\\" + TemplateProperty.TemplateName + ".Xml";
            // The panel's Name is set to the template name right before the panel is handed to
            // Save together with the target path and size.
            this.pc_design.Name = TemplateProperty.TemplateName;
            string sTips = MainForm.GetString("XUC_UserTemplate_Test.SaveModeTipsFailed");
            string   stitle = MainForm.GetString("XUC_UserTemplate_Test.SaveMode");
            string sTips1 = MainForm.GetString("XUC_UserTemplate_Test.SaveModeTipsSucceed");
            // Any exception thrown while Save is constructed is caught. It leaves bSaved false,
            // shows the failure text and returns, so the form stays open.
            try
            {
                new Save(this.pc_design, _URL, width, hight);
                bSaved = true;
            }
            catch
            {
                bSaved = false;
                Utilities.MessageBoxBShow(sTips,MainForm.GetString("Tips"),1);
                return;
            }

            // The parent form closes only when the save succeeded and the success prompt returns
            // 1. bSaved is reset after the close.
            if (bSaved && Utilities.MessageBoxBShow(sTips1,MainForm.GetString("Tips"), 1) == 1)
            {
                this.ParentForm.Close();
                bSaved = false;
            }

        }

        /// <summary>
        /// Each click flips is_max and rescales all areas in place. Two clicks bring them back to
        /// the scale they had before.
        /// </summary>
        private void pe_AutoSize_Click(object sender, EventArgs e)
        {
            is_max = !is_max;
            TemplateRefresh(is_max);
        }

        /// <summary>
        /// proportion is truncated to an int, and every child's width, height and location are
        /// multiplied by it when max is true and divided by it otherwise. With proportion 2, an
        /// area of 128 x 64 at (10, 10) becomes 256 x 128 at (20, 20), and the other call turns it
        /// back. AutoScroll is on only in the enlarged state, so the larger layout can be scrolled.
        /// </summary>
        public void TemplateRefresh(bool max)
        {
            if (max)
            {
                this.pc_design.AutoScroll = true;
                foreach (Control _but in this.pc_design.Controls)
                {
                    _but.Width = _but.Width * (int)proportion;
                    _but.Height = _but.Height * (int)proportion;
                    _but.Location = new Point(_but.Location.X * (int)proportion, _but.Location.Y * (int)proportion);
                }
            }
            else
            {
                this.pc_design.AutoScroll = false;
                foreach (Control _but in this.pc_design.Controls)
                {
                    _but.Width = _but.Width / (int)proportion;
                    _but.Height = _but.Height / (int)proportion;
                    _but.Location = new Point(_but.Location.X / (int)proportion, _but.Location.Y / (int)proportion);
                }
            }
        }

        /// <summary>
        /// Only TemplateProperty.TemplateName changes here, taken from the chosen file name without
        /// its extension ("Lobby.xml" gives "Lobby"). The name is shown in a message box, and the
        /// writing is left to pe_Save_Click, which uses that name.
        /// </summary>
        private void pe_SaveAs_Click(object sender, EventArgs e)
        {

            SaveFileDialog saveDialog = new SaveFileDialog();
            DialogResult result = saveDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                TemplateProperty.TemplateName = Path.GetFileNameWithoutExtension(saveDialog.FileName);
                System.Windows.Forms.MessageBox.Show(TemplateProperty.TemplateName);
            }

        }
       
        private void XUC_UserTemplate_Test_Load(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// The sender must be a toolbar PictureBox whose Tag holds a tool name. "Bgd" sets the
        /// panel background, and any other tag adds a new area, but only on a left click.
        /// </summary>
        private void pb_Click(object sender, MouseEventArgs e)
        {
            if (this.pc_design == null)
            {
               
                return;
            }
            

            PictureBox pb = (PictureBox)sender;
            if (pb.Tag.ToString() == "Bgd")
            {
                string content= MainForm.GetString("XUC_UserTemplate_Test.BgPic");
                string title = MainForm.GetString("XUC_UserTemplate_Test.FriendTips");
                //选择显示的消息
                if (Utilities.MessageBoxBShow(content,MainForm.GetString("Tips"),0) == 1)
                {
                    //选择背景图片
                    OpenFileDialog openFileDialog1 = new OpenFileDialog();

                    openFileDialog1.Filter = "(*.jpg,*.bmp,*.png,*.jpeg)|*.jpg;*.bmp;*.png;*.jpeg";

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // BackColor is set to Transparent before the image loads. If
                        // Image.FromFile throws, the empty catch leaves the colour transparent
                        // while BeBackGround and the Bgd icon keep their earlier state.
                        try
                        {
                            this.pc_design.BackColor = Color.Transparent;
                            this.pc_design.BackgroundImage = Image.FromFile( openFileDialog1.FileName);
                            this.pc_design.BackgroundImageLayout = ImageLayout.Stretch;
                            TemplateProperty.BeBackGround = true;
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_bgd_unSelected, "Bgd");
                            this.template_btn.SetIconImageEnable("Bgd", false);
                            bSaved = false;
                        }
                        catch
                        {
                        }
                    }


                }
                else
                {
                    TemplateProperty.BeBackGround = false;
                    DelStaticText();

                    string _content = MainForm.GetString("XUC_UserTemplate_Test.BgColor");
                    int result = Utilities.MessageBoxBShow(_content,MainForm.GetString("Tips"),0);
                    // Reply 0 clears any image and sets Black, the no-background state tested by
                    // pc_design_MouseUp and pc_design_Click. Reply 1 opens a colour dialog, and
                    // only an OK result changes the colour and disables the Bgd icon.
                    switch (result)
                    {
                        case 0:
                            this.pc_design.BackgroundImage = null;
                            this.pc_design.BackColor = Color.Black;
                            break;
                        case 1:
                            ColorDialog mycolor = new ColorDialog();
                            if(mycolor.ShowDialog() == DialogResult.OK)
                            {
                                    this.pc_design.BackColor = mycolor.Color;
                                    this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_bgd_unSelected, "Bgd");
                                    pb.Enabled = false;
                                    bSaved = false;
                            }
                            break;
                            
                    }
                  
                }
                
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    bSaved = false;

                    // The shown size is the stored template size divided by proportion, while
                    // Xwidth and Xheight keep the template units. With proportion 2, the area
                    // shows as 128 x 64 and stores 256 x 128. The start point (10, 10) is likewise
                    // stored as (20, 20).
                    Xbutton _but = new Xbutton();
                    _but.FlatStyle = FlatStyle.Flat;
                    _but.TextAlign = ContentAlignment.TopCenter;
                    _but.Size = new Size((int)(256f / proportion),(int)(128f / proportion));

                    //set size of button
                    _but.Xwidth = 256;
                    _but.Xheight = 128;
                     _but.Tag = pb.Tag;

                        _but.Location = new Point(10, 10);
                        _but.XlocationX =(int)( 10 * proportion);
                        _but.XlocationY = (int)( 10 * proportion);

                        // The area gets the first free name from Image1 to Image4, and num becomes
                        // 1 plus the number of existing keys containing "Image". With Image1 to
                        // Image3 present, the new area is Image4 and num is 4, so the icon is
                        // disabled once the fourth image is placed.
                        if (pb.Tag.ToString() == "Image")
                        {  
                            int num = 1;
                            for (int i=1;i<5;i++)
                            {
                                if(!_dicBut.ContainsKey(pb.Tag.ToString() +i.ToString()))
                                {
                                    _but.Text = pb.Tag.ToString() +i.ToString();
                                    break;
                                }
                            }
                            foreach (string str in _dicBut.Keys)
                            {
                                
                                if (str.Contains("Image"))
                                {
                                    num++;
                                }
                            }

                            if (num == 4)
                            {
                                pb.Enabled = false;
                                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_img_unSelected, "Image");
                            }
                                 
                        }
                        else if (pb.Tag.ToString() == "StaticText")
                        {
                            // Static texts need a background image first. Without one, a message
                            // shows and nothing is added. Names run from StaticText1 to
                            // StaticText50, and the icon is disabled when num reaches 50, which
                            // happens as the fiftieth is added.
                            int num = 1;
                            if (TemplateProperty.BeBackGround)
                            {
                                for (int i = 1; i < 51; i++)
                                {
                                    if(!_dicBut.ContainsKey(pb.Tag.ToString() +i.ToString()))
                                    {
                                        _but.Text = pb.Tag.ToString() +i.ToString();
                                        break;
                                    }
                                }
                               
                                foreach (string str in _dicBut.Keys)
                                {
                                    if (str.Contains("StaticText"))
                                    {
                                        num++;
                                    }
                                }
                                if (num == 50 || num > 50)
                                {
                                    pb.Enabled = false;
                                    this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_statictext_unSelected, "StaticText");
                                }

                            }
                            else
                            {
                                Utilities.MessageBoxBShow(MainForm.GetString("XUC_UserTemplate_Test.AddBgFirst"),MainForm.GetString("Tips"),1);
                                return;
                            }
                            
                        }
                        else if (pb.Tag.ToString() == "Date")
                        {
                            // Choosing Date sets BeDate and clears BeTime, and the Time branch
                            // does the reverse. AddDateTimeStyle receives true for Date and false
                            // for Time to fill the style list, and the date editors are enabled
                            // for the new area.
                            if (!TemplateProperty.BeDate)
                            {
                                TemplateProperty.BeDate = true;
                                TemplateProperty.BeTime = false;
                                AddDateTimeStyle(true);
                                this.lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Date");
                                DateEditEnabled(true);
                                _but.Text = pb.Tag.ToString();
                                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_date_unSelected, "Date");
                                pb.Enabled = false;
                            }
                        }
                        else if (pb.Tag.ToString() == "Time")
                        {
                            if (!TemplateProperty.BeTime)
                            {
                                TemplateProperty.BeDate = false;
                                TemplateProperty.BeTime = true;
                                AddDateTimeStyle(false);
                                this.lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Time");
                                DateEditEnabled(true);
                                _but.Text = pb.Tag.ToString();
                                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_time_unSelected, "Time");
                                pb.Enabled = false;
                            }
                        }
                        else
                        {
                            // Logo, Text, Video and any other tag take the tag itself as their
                            // name, and their icon is disabled. This keeps each of them to one
                            // area, so the name stays unique in _dicBut.
                            if (pb.Tag.ToString() == "Logo")
                            {
                                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_logo_unSelected, "Logo");
                            }
                            else if (pb.Tag.ToString() == "Text")
                            {
                                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_scrolltext_unSelected, "Text");
                            }
                            else if (pb.Tag.ToString() == "Video")
                            {
                                if (!TemplateProperty.Video)
                                {
                                    TemplateProperty.Video = true;
                                    this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_video_unSelected, "Video");
                                }
                            }
                            _but.Text = pb.Tag.ToString();
                            pb.Enabled = false;
                        }
                        _but.Angle = 90;

                        // The string tag copied from the icon is replaced by a numeric code here.
                        // MyMouseDown relies on the codes 3 and 4 to recognise Date and Time
                        // areas.
                        switch (pb.Tag.ToString())
                        {
                            case "Image":
                                _but.Tag = 1;
                                // Each image area shows the matching ImageN.jpg from resourcepath
                                // when that file exists, and otherwise the built-in Temp_Image
                                // picture.
                                if (_but.Text == "Image1")
                                {
                                    if (File.Exists(resourcepath + "\\Image1.jpg"))
                                        _but.BackgroundImage = Image.FromFile(resourcepath + "\\Image1.jpg");
                                    else
                                        _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Image;
                                }
                                else if (_but.Text == "Image2")
                                {
                                    if (File.Exists(resourcepath + "\\Image2.jpg"))
                                        _but.BackgroundImage = Image.FromFile(resourcepath + "\\Image2.jpg");
                                    else
                                        _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Image;
                                }
                                else if (_but.Text == "Image3")
                                {
                                    if (File.Exists(resourcepath + "\\Image3.jpg"))
                                        _but.BackgroundImage = Image.FromFile(resourcepath + "\\Image3.jpg");
                                    else
                                        _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Image;
                                }
                                else if (_but.Text == "Image4")
                                {
                                    if (File.Exists(resourcepath + "\\Image4.jpg"))
                                        _but.BackgroundImage = Image.FromFile(resourcepath + "\\Image4.jpg");
                                    else
                                         _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Image;
                                }
                                _but.BackColor = Color.CornflowerBlue;
                                break;
                            case "Video":
                                _but.Tag = 0;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Video;

                                if (File.Exists(resourcepath + "\\Video.jpg"))
                                    _but.BackgroundImage = Image.FromFile(resourcepath + "\\Video.jpg");
                                else
                                    _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Video;
                                _but.BackColor = Color.MediumPurple;
                                TemplateProperty.Video = true;
                                break;
                            case "Date":
                                _but.Tag = 3;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Date;
                                _but.BackColor = Color.LightSeaGreen;
                                break;
                            case "Text":
                                _but.Tag = 2;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_ScrollText;
                                _but.BackColor = Color.DeepSkyBlue;
                                break;
                            case "Logo":
                                _but.Tag = 8;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Logo;
                                _but.BackColor = Color.LightBlue;
                                break;
                            case "Time":
                                _but.Tag = 4;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_Time;
                                _but.BackColor = Color.MediumTurquoise;
                                break;
                            case "StaticText":
                                _but.Tag = 18;
                                _but.BackgroundImage = SyriTor.Properties.Resources.Temp_StaticText;
                                _but.BackColor = Color.MediumPurple;
                                break;
                        }
                        
                        // These handlers give the area its Delete, select, move and resize
                        // behaviour. The code below assumes every sender it receives is an Xbutton
                        // created here.
                        _but.KeyDown += new KeyEventHandler(but_KeyDown);
                        _but.MouseDown += new MouseEventHandler(MyMouseDown);
                        _but.MouseLeave += new EventHandler(MyMouseLeave);
                        _but.MouseMove += new MouseEventHandler(MyMouseMove);
                        _but.MouseUp += new MouseEventHandler(MyMouseUp);
                        _but.ContextMenuStrip = this.contextMenuStrip1;
                        _but.BackgroundImageLayout = ImageLayout.Stretch;
                        this.pc_design.Controls.Add(_but);
                        // Dictionary.Add throws on a duplicate key. That is why names are taken
                        // from free slots or the tool is disabled after one use. but_KeyDown
                        // removes the entry by the same Text.
                        _dicBut.Add(_but.Text, _but);
                        _but.BringToFront();
                        // Focusing the new area lets the Delete key reach but_KeyDown right away,
                        // without clicking the area first.
                        _but.Focus();


                }
            }
        }

  

        private void pc_design_Click(object sender, EventArgs e)
        {
            // A click on the empty panel switches the side editors from date settings to
            // background settings. This happens only when an image or a non-black colour is set.
            if (TemplateProperty.BeBackGround||this.pc_design.BackColor != Color.Black)
            {
                DateEditEnabled(false);
                BgSettingsEnabled(true);
            }
        }

        /// <summary>
        /// The tooltip label shows the hovered icon's tag. Because i is 0, x stays at 112, and y is
        /// 100 plus 60 times the icon's position in the list: Video at 160, Image at 220, up to
        /// StaticText at 520.
        /// </summary>
        private void pb_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            this.lbl2.Text = pb.Tag.ToString();
            this.lbl2.BringToFront();
            lbl2.AutoSize = true;
            this.lbl2.ForeColor = Color.Transparent;
            this.lbl2.BackColor = Color.Transparent;
            int width = 112;
            int heigth = 100;
            int i = 0, j = 1;
        
            switch (pb.Tag.ToString())
            {
                case "Bgd":
                    this.lbl2.Location = new Point(width, heigth);
                    break;
                case "Video":
                    this.lbl2.Location = new Point(width + 50 * i, heigth + 60 * j);
                    break;
                case "Image":
                    this.lbl2.Location = new Point(width + 50 * i * 2, heigth + 60 * j * 2);
                    break;
                case "Text":
                    this.lbl2.Location = new Point(width + 50 * i * 3, heigth + 60 * j * 3);
                    break;
                case "Logo":
                    this.lbl2.Location = new Point(width + 50 * i * 4, heigth + 60 * j * 4);
                    break;
                case "Date":
                    this.lbl2.Location = new Point(width + 50 * i * 5, heigth + 60 * j * 5);
                    break;
                case "Time":
                    this.lbl2.Location = new Point(width + 50 * i * 6, heigth + 60 * j * 6);
                    break;
                case "StaticText":
                    this.lbl2.Location = new Point(width + 50 * i * 7, heigth + 60 * j * 7);
                    break;
                    
            
            }
            this.template_btn.Invalidate();
        }

        private void but_KeyDown(object sender, KeyEventArgs e)
        {
          
            // Delete undoes what pb_Click did: the area leaves the panel and _dicBut, its icon
            // picture is restored and its flag is reset. Any exception along the way is caught and
            // ignored.
            if (e.KeyCode == Keys.Delete)
            {
                try
                {
                    // _xbut is set to the sender, so the Delete key acts on the focused area.
                    this._xbut = sender as Xbutton;
                    this.pc_design.Controls.Remove(this._xbut);
                    _dicBut.Remove(this._xbut.Text);
                    // Image areas carry numbered names such as Image2, so the shared Image icon is
                    // re-enabled here by its own name rather than by the area's Text.
                    if (this._xbut.Text.Contains("Image"))
                    {
                        this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_img, "Image");
                        this.template_btn.SetIconImageEnable("Image", true);
                    }
                    switch (this._xbut.Text)
                    {
                        case "Video":
                            TemplateProperty.Video = false;
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_video, "Video");
                            break;
                        case "Text":
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_scrolltext, "Text");
                            break;
                        case "Logo":
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_logo, "Logo");
                            break;
                        case "Date":
                            TemplateProperty.BeDate = false;
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_date, "Date");
                            break;
                        case "Time":
                            TemplateProperty.BeTime = false;
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_time, "Time");
                            break;
                        case "StaticText":
                            this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_statictext, "StaticText");
                            break;

                    }
                    // The property text boxes are emptied because they showed the deleted area.
                    this.ClearTextBox();
                    this.template_btn.SetIconImageEnable(this._xbut.Text, true);
                }
                catch
                { }
            }
          
        }

        /// <summary>
        /// Only direct children of pc_txt that are WinForms TextBox controls are cleared. Nested
        /// controls and other editor types keep their text.
        /// </summary>
        private void ClearTextBox()
        {
            foreach (Control _txt in this.pc_txt.Controls)
            {
                if (_txt is TextBox)
                {
                    ((TextBox)_txt).Text = "";
                }
            }
        }
        #endregion

        #region ControlEvent

        /// <summary>
        /// Records which area is active and saves its shown location and size, plus the stored
        /// XlocationX, XlocationY, Xwidth and Xheight. MyMouseUp restores these when the new place
        /// is rejected.
        /// </summary>
        private void MyMouseDown(object sender, MouseEventArgs e)
        {
            p.X = e.X;
            p.Y = e.Y;
            p1.X = e.X;
            p1.Y = e.Y;
            _xbut = sender as Xbutton;
            
            btnh = _xbut.Height;
            btnw = _xbut.Width;

            _oldPoint = new Point(_xbut.Location.X,_xbut.Location.Y);
            _Point = new Point(_xbut.XlocationX, _xbut.XlocationY);
            _oldSize = new Size(_xbut.Width, _xbut.Height);
            _Size = new Size(_xbut.Xwidth, _xbut.Xheight);

            this.LoadControlProperty(sender as Xbutton);
            lbl_AreaNameDisplay.Text = _xbut.Text;
            // For a Date area (tag 3), BeDate is set to true and the date style, font, colour and
            // size are loaded into the shared editors. A Time area (tag 4) sets BeDate to false
            // and loads the time values. The style values are 1-based, so style 1 selects index 0.
            if (_xbut.Tag.ToString() == "3" || _xbut.Tag.ToString() == "4")
            {
                if (_xbut.Tag.ToString() == "3")
                {
                    this.lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Date");
                    TemplateProperty.BeDate = true;
                    AddDateTimeStyle(true);
                    this.cbe_style.SelectedIndex = TemplateProperty.DateStyle - 1;
                    cbe_font.Text = TemplateProperty.DateFont;
                    ce_color.Color = TemplateProperty.DateColor;
                    cbe_size.Text = TemplateProperty.DateSize;
                    
                }
                else if (_xbut.Tag.ToString() == "4")
                {
                    this.lbl_dt.Text = MainForm.GetString("XUC_UserTemplate_Test.Time");
                    TemplateProperty.BeDate = false;
                    AddDateTimeStyle(false);
                    this.cbe_style.SelectedIndex = TemplateProperty.TimeStyle - 1;
                    cbe_font.Text = TemplateProperty.TimeFont;
                    ce_color.Color = TemplateProperty.TimeColor;
                    cbe_size.Text = TemplateProperty.TimeSize;
                }
                DateEditEnabled(true);
            }
            else
            {
                // Any other area turns off both the date editors and the background settings and
                // clears BeDate.
                DateEditEnabled(false);
                BgSettingsEnabled(false);
                TemplateProperty.BeDate = false;
            }
        }

        /// <summary>
        /// Sorts the pointer into 5-pixel bands along each edge of an area of the given size, with
        /// corners taking precedence. For a 100 x 50 area, (2, 2) is TopLeft, (97, 25) is Right,
        /// (50, 47) is Bottom and (50, 25) is Drag.
        /// </summary>
        private EnumMousePointPosition MousePointPosition(System.Drawing.Size size, MouseEventArgs e)
        {
            if (((e.X >= -5) | (e.X <= size.Width)) | ((e.Y >= -5) | (e.Y <= size.Height)))
            {
                if (e.X < 5)
                {
                    if (e.Y < 5)
                    {
                        return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    if (e.Y > (-5 + size.Height))
                    {
                        return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeLeft;
                }
                if (e.X > (-5+ size.Width))
                {
                    if (e.Y < 5)
                    {
                        return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeTopRight;
                    }
                    if (e.Y > (-5 + size.Height))
                    {
                        return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeRight;
                }
                if (e.Y < 5)
                {
                    return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeTop;
                }
                if (e.Y > (-5 + size.Height))
                {
                    return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeBottom;
                }
                return XUC_UserTemplate_Test.EnumMousePointPosition.MouseDrag;
            }
            return XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeNone;
        }

        private void MyMouseLeave(object sender, EventArgs e)
        {

            // Leaving an area resets the stored pointer zone and cursor, so a later move does not
            // continue an old resize.
            this.m_MousePointPosition = XUC_UserTemplate_Test.EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Arrow;
        }
        private void MyMouseUp(object sender, MouseEventArgs e)
        {
            Control _button= sender as Control;
            // Pulls the released area back inside pc_design. For a 400-pixel-wide panel, an area
            // 100 wide released at Left 350 is moved to 300, and one at Left -7 is moved to 0.
            if (_button.Left <= -1)
            {
                _button.Left = 0;
            }
            if (_button.Left > (this.pc_design.Width - _button.Size.Width))
            {
                _button.Left = this.pc_design.Width - _button.Size.Width;
            }
            if (_button.Top <= -1)
            {
                _button.Top = 0;
            }
            if (_button.Top > (this.pc_design.Height - _button.Size.Height))
            {
                _button.Top = this.pc_design.Height - _button.Size.Height;
            }

            // An area at least as wide or tall as the panel is cut to the panel size and moved to
            // the edge. Its stored size is rebuilt as shown size times proportion, so with a
            // 400-pixel panel and proportion 2, Xwidth becomes 800.
            if (_button.Width >= pc_design.Width)
            {
                _button.Width = pc_design.Width;
                ((Xbutton)_button).Xwidth = (int)(_button.Width * proportion);
                _button.Left = 0;
            }
            if (_button.Height >= pc_design.Height)
            {
                _button.Height = pc_design.Height;
                ((Xbutton)_button).Xheight = (int)(_button.Height * proportion);
                _button.Top = 0;
            }
            Xbutton but = sender as Xbutton;
            // SureValues takes the area by reference before the check, so the GetChongdie test
            // sees the values it leaves.
            SureValues(ref but);
            
            // When GetChongdie returns true, the shown and stored geometry saved in MyMouseDown is
            // written back and the editors are reloaded. The area then returns to where it was
            // before the drag.
            if (GetChongdie(but))
            {
                but.Size = new Size(_oldSize.Width, _oldSize.Height);
                but.Location = new Point(_oldPoint.X, _oldPoint.Y);
                but.Xwidth = _Size.Width;
                but.Xheight = _Size.Height;
                but.XlocationX = _Point.X;
                but.XlocationY = _Point.Y;
                this.LoadControlProperty(sender as Xbutton);
                return;
            }
            // SetControlProperty runs first and LoadControlProperty after it, so the editors show
            // the values of the accepted position.
            this.SetControlProperty(sender as Xbutton);
            this.LoadControlProperty(sender as Xbutton);
            
        }
        #endregion
    }
}
