/*
 * Saves the layout of a design surface as a screen-template XML file and then renders a PNG
 * preview beside the template's other images. The constructor first lets AnalysisControls collect
 * one row of values per control it finds. Tosave then turns each row into an Area element whose
 * position and size are percentages of the surface, adds an optional background Area, and writes
 * the document to the given path. Only after that does the constructor choose the preview file
 * name and have DrawThumbnail draw the surface. Output folders depend on the shared
 * TemplateProperty and MainForm settings, which must be set before construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using GDIPlusTest;
namespace SyriTor.Template
{
    /// <summary>
    /// All work happens in the constructor; an instance keeps the collected rows and the surface
    /// size only for that one save.
    /// </summary>
    class Save
    {
        /// <summary>
        /// Rows collected from the surface; Tosave reads columns 2 to 6, 8 and 9 of each row.
        /// </summary>
        AnalysisControls aControl;
        Control _con;
        string _path;
        DrawThumbnail dt;
        DrawThumbnail dt1;
        /// <summary>
        /// _w and _h are written only into the ScreenType element; the percentage maths uses the
        /// live size of _con instead.
        /// </summary>
        private int _w;
        private int _h;

        /// <summary>
        /// 舆图模板的比例（用于区分分辨率）
        /// </summary>
        internal float proportion
        {
            get
            {
                // Resolution is read as "first*second". For a horizontal template the part before
                // the asterisk is divided by 544, otherwise the part after it by 640; e.g. a
                // horizontal "1088*612" gives 1088/544 = 2.0. The quotient is formatted to four
                // decimals and parsed back, which rounds it, and parsing throws if the text is not
                // in that form.
                if (TemplateProperty.Horizon)
                {
                    string str = TemplateProperty.Resolution;
                    double a = float.Parse(str.Substring(0, str.IndexOf("*"))) / 544d;
                    return float.Parse(a.ToString("0.0000"));
                }
                else
                {
                    string str = TemplateProperty.Resolution;
                    return float.Parse((float.Parse(str.Substring(str.IndexOf("*") + 1)) / 640d).ToString("0.0000"));
                }
            }
        }

        /// <summary>
        /// Order matters: aControl must exist before Tosave reads it, and the XML is written before
        /// any image work, so a failure in the preview steps still leaves the template file on
        /// disk.
        /// </summary>
        internal Save(Control con, string path,int backwidth,int backheight)
        {
            _con = con;
            _path = path;
            _w = backwidth;
            _h = backheight;
            //获取控件信息，并生成模板XML
            //e.g  576*1024_13c58b9b-8797-42f3-adf6-f1c830bac566.xml
            aControl = new AnalysisControls(_con);
            Tosave();

            string dicPath = "";
            // Same folder rule as in Tosave: SCENE, then the trade, then Horizontal or Vertical,
            // then the template name.
            if (TemplateProperty.Horizon)
            {
                dicPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName;
            }
            else
            {
                dicPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName;
            }

            // Removes any PNG named after the surface control from the template folder.
            string targetPath = dicPath + "\\" + string.Format("{0}.png", _con.Name);
            //删除以前存在的缩略图
            if (File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }

            string RealPicPath = dicPath + "\\Preview.png";

            if (!Directory.Exists(dicPath))//如果没有横屏或竖屏文件夹则创建
            {
                Directory.CreateDirectory(dicPath);
            }
            //如果预览图存在(替换原来的)
            if (File.Exists(dicPath + "\\Preview.png"))
            {
                RealPicPath = dicPath + "\\temp.png";
            }
            //如果已经存在临时文件，那么删除掉
            if (File.Exists(dicPath + "\\temp.png"))
            {
                File.Delete(dicPath + "\\temp.png");
            }
            //如果目录不存在那么就新建一个
            if (!Directory.Exists(dicPath))
            {
                Directory.CreateDirectory(dicPath);
            }

            //生成正常预览图
            dt = new DrawThumbnail(_con, aControl, true);
            // DrawThumbnail gets the surface, the collected rows and a true flag, and Todraw
            // returns the image; it is disposed right after saving to release the GDI+ bitmap.
            Image bitmap = dt.Todraw();
            //保存预览图
            // GDI+ saves bypass MONO_IOMAP, so the separators are made native first.
            bitmap.Save(RealPicPath.Replace('\\', Path.DirectorySeparatorChar));
            bitmap.Dispose();

        }
        /// <summary>
        /// 获取模板中控件相关信息
        /// </summary>
        /// e.g  576*1024_13c58b9b-8797-42f3-adf6-f1c830bac566.xml
        private void Tosave()
        {
            #region
            // rName and name both come from the control name and fill Templatename and the
            // Programme name attribute; height and width come from the sizes passed to the
            // constructor.
            string rName = _con.Name;//第一个属性
            string name = _con.Name;
            string height = _h.ToString();//第二个属性
            string width = _w.ToString();//第三个属性
            // Counted before the background Area is appended; the Screen count attribute later
            // adds one to it whether or not a background Area is written.
            string controlCount = (aControl.ListControl.Count).ToString();//第四个属性
            string arealist = "";
            string arealist1 = "";
            #endregion

            // Each entry is one finished Area line with a six-space indent and a CRLF ending,
            // joined in order at the end.
            List<String> list = new List<string>();
            //遍历所有控件属性以生成模板xml为保存准备在此处生成好相关百分比数据
            #region  获取控件属性，其中包括时间空间
            for (int i = 0; i < aControl.ListControl.Count; i++)
            {
                string ss = "";
                string ba = "";
                string bb = "";
                string bc = "";
                string bd = "";
                // Column 6 holds the control's type text and picks one of three layouts: Date and
                // Time, anything containing StaticText, and all others.
                if ((aControl.ListControl[i][6]).ToString() == "Date" || (aControl.ListControl[i][6].ToString() == "Time"))
                {
                    if ((aControl.ListControl[i][6].ToString()) == "Date")
                    {
                        // Date and Time take font, style, colour and size from separate
                        // TemplateProperty settings; the colour is rebuilt from R, G and B, so
                        // alpha is dropped and ToHtml yields a #RRGGBB value.
                        bb = TemplateProperty.DateFont.ToString();//日期
                        int dstyle = TemplateProperty.DateStyle;
                        bc = dstyle.ToString();

                        ba = ColorTranslator.ToHtml(Color.FromArgb(TemplateProperty.DateColor.R,
                                TemplateProperty.DateColor.G, TemplateProperty.DateColor.B));
                        bd = TemplateProperty.DateSize.ToString();
                    }
                    else if ((aControl.ListControl[i][6].ToString()) == "Time")
                    {
                        bb = TemplateProperty.TimeFont.ToString();
                        int dstyle = TemplateProperty.TimeStyle;
                        bc = dstyle.ToString();
                        ba = ColorTranslator.ToHtml(Color.FromArgb(TemplateProperty.TimeColor.R,
                                TemplateProperty.TimeColor.G, TemplateProperty.TimeColor.B));
                        bd = TemplateProperty.TimeSize.ToString();
                    }
                    string stringsa = "      <Area height=\"{0}%\" bold=\"0\" color=\"{1}\" family=\"{2}\" left=\"{3}%\" model=\"{4}\" name=\"{5}\" top=\"{6}%\" width=\"{7}%\" zindex=\"{8}\"  id=\"{9}\" size=\"{10}px\"   style=\"{11}\"/>\r\n";
                    
                    // Height is column 8 over surface height times proportion and width is column
                    // 9 over surface width times proportion, while left (column 2) and top (column
                    // 3) use the plain surface size. E.g. column 8 = 200, Height = 500, proportion
                    // = 2 gives 200*100/1000 = 20.00. zindex is column 5 plus one and id is the
                    // row position plus one, so both start at 1 and leave 0 for the background.
                    ss = string.Format(stringsa,
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][8])) * 100 / (_con.Height * proportion)),
                        ba, bb, string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][2])) * 100 / (_con.Width)),
                         aControl.ListControl[i][4], aControl.ListControl[i][6], string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][3])) * 100 / (_con.Height)),
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][9])) * 100 / (_con.Width * proportion)), Convert.ToInt32(aControl.ListControl[i][5]) + 1, (i + 1).ToString(),
                        bd, bc
                      );
                }
                else if ((aControl.ListControl[i][6].ToString()).Contains("StaticText"))
                {
                    // Static text gets fixed styling: Arial, black, size 20, no tilt or underline,
                    // left aligned, and the type text itself becomes the element's content as well
                    // as its name.
                    bb = "Arial";
                    ba = "#000000";
                    bd = "20";
                    #region 文字控件也要保存属性
                    string tilt = "0";
                    string underline = "0";
                    string textAlign = "Left";
                    #endregion
                    string stringsa = "      <Area height=\"{0}%\" bold=\"0\" color=\"{1}\" family=\"{2}\" left=\"{3}%\" model=\"{4}\" name=\"{5}\" top=\"{6}%\" width=\"{7}%\" zindex=\"{8}\"  id=\"{9}\" textSize=\"{10}\"  tilt=\"{11}\" underline=\"{12}\" textAlign=\"{13}\">  {14}  </Area>\r\n";
                    ss = string.Format(stringsa,
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][8])) * 100 / (_con.Height * proportion)),
                        ba, bb, string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][2])) * 100 / (_con.Width)),
                         aControl.ListControl[i][4], aControl.ListControl[i][6], string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][3])) * 100 / (_con.Height)),
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][9])) * 100 / (_con.Width * proportion)), Convert.ToInt32(aControl.ListControl[i][5]) + 1, (i + 1).ToString(),
                        bd, tilt, underline, textAlign, aControl.ListControl[i][6].ToString()
                      );
                }
                else
                {
                    string ty = "";
                    // Scrolltext is written with the name Text and other types keep their own
                    // text; these Areas carry only geometry, model, zindex and id.
                    if ((aControl.ListControl[i][6]).ToString() == "Scrolltext")
                    {
                        ty = "Text";
                    }
                    else
                    {
                        ty = aControl.ListControl[i][6].ToString();
                    }
                    string stringsa = "      <Area height=\"{0}%\" left=\"{1}%\" model=\"{2}\" name=\"{3}\" top=\"{4}%\" width=\"{5}%\" zindex=\"{6}\"  id=\"{7}\" />\r\n";
                    ss = string.Format(stringsa,
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][8])) * 100 / (_con.Height * proportion)),
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][2])) * 100 / (_con.Width)),
                         aControl.ListControl[i][4], ty, string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][3])) * 100 / (_con.Height)),
                        string.Format("{0:F}", (Utilities.ConvertStringToDouble(aControl.ListControl[i][9])) * 100 / (_con.Width * proportion)), Convert.ToInt32(aControl.ListControl[i][5]) + 1, (i + 1).ToString()
                      );

                }


                list.Add(ss);
            }

            #endregion

            #region  处理模板背景
            //主界面模板背景处理
            if (_con.BackgroundImage != null && TemplateProperty.BeBackGround)//有背景且要保存背景
            {
                string aa = "      <Area height=\"100%\" left=\"0%\" model=\"9\" name=\"Bg\" color=\"Black\" top=\"0%\" width=\"100%\" zindex=\"0\" id=\"0\" />\r\n";

                list.Add(aa);

                string relative = "";
                if (TemplateProperty.Horizon)
                {
                    relative = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName;
                }
                else
                {
                    relative = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName;
                }
                if (!Directory.Exists(relative))
                {
                    Directory.CreateDirectory(relative);
                }
                // An existing Bg.jpg is kept and the new image goes to tempBg.jpg instead,
                // matching the Preview.png and temp.png rule in the constructor.
                if (File.Exists(relative + string.Format("\\{0}.jpg", "Bg")))
                {
                    arealist1 = relative + string.Format("\\{0}.jpg", "tempBg");
                    _con.BackgroundImage.Save(arealist1.Replace('\\', Path.DirectorySeparatorChar));//保存背景

                }
                else
                    _con.BackgroundImage.Save((relative + "\\Bg.jpg").Replace('\\', Path.DirectorySeparatorChar));
            }
            else if (_con.BackColor != Color.Black)//无背景，则改为颜色
            {
                // ToHtml gives a colour name for known colours and #RRGGBB otherwise.
                string aa = string.Format("      <Area height=\"100%\" left=\"0%\" model=\"9\" name=\"Bg\"  color=\"{0}\"  top=\"0%\" width=\"100%\" zindex=\"0\" ID=\"0\" />\r\n",
                    string.Format("{0}", ColorTranslator.ToHtml(_con.BackColor)));
                list.Add(aa);
            }
            #endregion

            // Joins every Area in list order, so control Areas always come before the background
            // one in the file.
            for (int i = 0; i < list.Count; i++)
            {
                arealist += list[i];
            }
         

            // The joined Areas fill {5} and Screen count is controlCount plus one. WriteAllText
            // replaces any file at _path and needs its folder to exist already, since the only
            // folder creation in this method is in the background-image branch.
            string text = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\r\n <TorranoPoster type=\"screentemplate\" templateType=\"1\" version=\"1.0.1\">\r\n  <Templatename>{0}</Templatename>\r\n   <Programme id=\"\" name=\"{1}\">\r\n    <ScreenType height=\"{2}\" rotation=\"\" width=\"{3}\"/>\r\n    <Screen count=\"{4}\">\r\n{5}   </Screen>\r\n  </Programme>\r\n</TorranoPoster>\r\n",
                rName, name, height, width, Convert.ToInt32(controlCount) + 1, arealist);

            //模板图的xml
            File.WriteAllText(_path, text);

        }


    }
}
