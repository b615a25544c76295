/*
 * Rebuilds the playlist editing page from a saved template XML file. It first clears the shared
 * state in MainForm and Utilities and empties the page's two panels. It then reads the screen size
 * from /TorranoPoster/Programme/ScreenType and works out a scale that fits that screen into the
 * preview box. Several passes follow over every Area node, and each pass picks out one kind of
 * area by its model or name attribute: background, video and images, rich text, scrolling text,
 * date and time, and logo. The background pass must run first, because every later area is added
 * inside the first control of panelControlMainCenter and sized in percent of it. Media areas also
 * add a DataTable to MainForm.m_DataSet and a property panel to panelControlRightMain and
 * xuc_list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    public partial class XUC_StepPage_2_PlaylistEdit
    {
        /// <summary>
        /// Loads the template at saveTemplateFile into the designer. The path must contain a dot
        /// and a backslash: both are cut at their last occurrence, and Substring with a length of
        /// -1 would throw. If the file does not exist, or its XML fails to load, the page is left
        /// reset and empty but the path fields are still updated. A load error is swallowed here
        /// and is not reported.
        /// </summary>
        public void AddSaveProgram(string saveTemplateFile)
        {
            // The shared status is set to Opened before any template data is read, so it holds
            // even when the file turns out to be missing or unreadable.
            MainForm.m_Status = MainForm.PlayListStatus.Opened;

            // isAuto chooses between raw and scaled font sizes in the rich text, scrolling text,
            // date and time passes below. With it false, saved sizes are multiplied by finalScale
            // so that text matches the shrunken preview.
            this.isAuto = false;

            // selectedControlDi maps a rich text area's name to its control. It is emptied here
            // because entries are only added when the key is absent, so names left from an earlier
            // template would block the new controls.
            this.selectedControlDi.Clear();

            //重置富文本数据
            MainForm.StaticTextDI.Clear();

            //重置数据集
            MainForm.m_DataSet.Tables.Clear();

            //清空区域数据集
            Utilities.dsLoop.Tables[0].Rows.Clear();

            //重置数据状态
            MainForm.DefaultItem.is_bgdEnabled = MainForm.DefaultItem.is_dateEnabled = MainForm.DefaultItem.is_img1Enabled = MainForm.DefaultItem.is_img2Enabled
                = MainForm.DefaultItem.is_img3Enabled = MainForm.DefaultItem.is_img4Enabled = MainForm.DefaultItem.is_logoEnabled = MainForm.DefaultItem.is_textEnabled
                = MainForm.DefaultItem.is_timeEnabled = MainForm.DefaultItem.is_vidEnabled = MainForm.DefaultItem.ScrollingText.Enabled = false;

            //清空控件
            this.panelControlMainCenter.Controls.Clear();
            // Both panels are emptied before the rebuild. The fallback background check further
            // down relies on panelControlMainCenter having zero controls, and the property panels
            // are added again, one per media area.
            this.panelControlRightMain.Controls.Clear();

            // xuc_list is refilled in the same order as the property panels are added to
            // panelControlRightMain, with one entry for each video, image or logo area.
            this.xuc_list.Clear();

            // The template path without its extension is shared with PackageCore through its
            // static Utilities field. For example, Templates\Show.xml becomes Templates\Show.
            currentTemplatePath = saveTemplateFile;
            //去掉扩展名
            currentTemplatePath = currentTemplatePath.Substring(0, currentTemplatePath.LastIndexOf("."));

            //PackageCore 全局
            SyriTor.PackageCore.Utilities.currentTemplatePath = currentTemplatePath;

            // The default item keeps the full path with its extension, while currentTemplatePath
            // keeps the trimmed form.
            MainForm.DefaultItem.XmlFilePath = saveTemplateFile;

            // When the file does not exist, nothing below runs. The page keeps its cleared panels
            // and has no grid tables.
            if (System.IO.File.Exists(saveTemplateFile))
            {
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // With XmlResolver set to null, XmlDocument does not fetch external entities or a
                // DTD while loading.
                xml.XmlResolver = null;
                // isLoad records whether parsing succeeded. Any exception from Load, such as a
                // locked file or malformed XML, turns it false, and then every area pass is
                // skipped without a message.
                bool isLoad = true;
                try
                {
                    xml.Load(saveTemplateFile);
                }
                catch
                {
                    isLoad = false;
                }
                // templatePathWizoutName is the folder that holds the template, found by cutting
                // at the last backslash. It is set even when loading failed, and Bg.jpg is looked
                // up in it.
                this.templatePathWizoutName = saveTemplateFile.Substring(0, saveTemplateFile.LastIndexOf("\\"));

                if (isLoad)
                {
                    //文件名前缀
                    string id = MainForm.DefaultItem.Id.ToString() + "_";
                    // Only the first ScreenType node is used. If there is none, the indexer yields
                    // null and reading its attributes throws. Its width and height must be integer
                    // strings, or Convert.ToInt32 throws.
                    System.Xml.XmlNode screenTypeNode = xml.SelectNodes("/TorranoPoster/Programme/ScreenType")[0];

                    //背景宽度
                    bgWidth = System.Convert.ToInt32(screenTypeNode.Attributes["width"].Value);
                    //背景高度
                    bgHeight = System.Convert.ToInt32(screenTypeNode.Attributes["height"].Value);

                    // The resolution is stored as width*height, for example 1920*1080.
                    TemplateProperty.Resolution = bgWidth + "*" + bgHeight;

                    // A screen wider than it is tall gets scale code 1 and Horizon true. A square
                    // or taller screen, such as 1080*1920, takes the else branch and gets code 2
                    // and Horizon false.
                    if (bgWidth > bgHeight)
                    {
                        MainForm.DefaultItem.ScreenScale = "1";
                        MainForm.currentScale = "1";

                        TemplateProperty.Horizon = true;
                    }
                    else
                    {
                        MainForm.DefaultItem.ScreenScale = "2";
                        MainForm.currentScale = "2";

                        TemplateProperty.Horizon = false;
                    }

                    int tabIndex = 0;

                    // The preview box is the single page size reduced by 320 and 40 in width and
                    // by 40 in height. Every area is fitted inside this box.
                    int panelWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                    int panelHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40;


                    //比例
                    float widthScale, heightScale, finalScale;

                    // finalScale is the smaller of the two ratios, so the whole screen fits in
                    // both directions. For example, a 1920*1080 screen in an 800*600 box gives
                    // widthScale 0.4167 and heightScale 0.5556. finalScale is then 0.4167, and a
                    // saved 48 point font becomes 20 after truncation.
                    widthScale = ((float)panelWidth / (float)bgWidth);
                    heightScale = ((float)panelHeight / (float)bgHeight);
                    finalScale = heightScale > widthScale ? widthScale : heightScale;

                    #region 背景区域
                    // First pass: areas with model 9 are backgrounds. Each one creates a grid
                    // table with a single row for Bg.jpg and a PictureEdit sized to the screen's
                    // aspect ratio. Several model 9 areas would each add a control, but the later
                    // passes place their children only in the first of them.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["model"].Value.Equals("9"))
                        {
                            //区域激活
                            MainForm.DefaultItem.is_bgdEnabled = true;

                            //背景数据集
                            System.Data.DataTable dt_bgd = new System.Data.DataTable(id + "bgdGridControl");
                            // These seven columns are the same in the background, video, image and
                            // logo tables. In order they hold the sequence, preview, file name,
                            // interval, transfer icon, full path and transfer mode.
                            dt_bgd.Columns.Add("sequenceNumber", typeof(string));
                            dt_bgd.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_bgd.Columns.Add("imageFile", typeof(string));
                            dt_bgd.Columns.Add("intervalTime", typeof(string));
                            dt_bgd.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_bgd.Columns.Add("imageFileFull", typeof(string));
                            dt_bgd.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_bgd);

                            // The single row always describes Bg.jpg in the template folder,
                            // whether or not that file exists. That path is passed straight to
                            // GetPreviewImage.
                            DataRow row = dt_bgd.NewRow();

                            string bgdPath = templatePathWizoutName + "\\Bg.jpg";

                            // The integer 1 goes into a string column, and the DataTable stores it
                            // as "1".
                            row["sequenceNumber"] = 1;
                            row["previewImage"] = Utilities.GetPreviewImage(bgdPath, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                            row["imageFile"] = Utilities.RemovePath(bgdPath);
                            row["transferIcon"] = Utilities.GetPreviewImage(bgdPath, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                            row["imageFileFull"] = bgdPath;
                            // transferMode takes the default slide mode from the application
                            // settings.
                            row["transferMode"] = SyriTor.Properties.Settings.Default.DefaultSlideMode;

                            // The extension test separates still images from other media. Bg.jpg
                            // passes it, so the row gets a zero interval and a transfer icon for
                            // the default slide mode. That icon replaces the preview image
                            // assigned to transferIcon just above.
                            if (bgdPath.ToLower().EndsWith(".jpg")
                                    || bgdPath.ToLower().EndsWith(".jpeg")
                                    || bgdPath.ToLower().EndsWith(".bmp")
                                    || bgdPath.ToLower().EndsWith(".png")
                                    || bgdPath.ToLower().EndsWith(".gif"))
                            {
                                int second =  0 ;
                                // Seconds are formatted as hh:mm:ss. Here 0 gives 00:00:00; for
                                // comparison, 3725 would give 01:02:05.
                                row["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", second / 3600, second % 3600 / 60, second % 60);
                                // The resource name is built from the slide mode padded to two
                                // digits, so mode 3 looks up Transfer_Mode_03. ResourceManager
                                // returns null when no such resource exists.
                                row["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Properties.Settings.Default.DefaultSlideMode));
                            }
                            else
                            {
                                // For other media, the interval comes from the main form's video
                                // length lookup, and the icon is the inactive resource for mode
                                // 26.
                                row["intervalTime"] = ((MainForm)this.FindForm()).GetVideoLength(bgdPath);
                                row["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                            }

                            //添加至数据集中
                            dt_bgd.Rows.Add(row);

                            //通过字符创建颜色对象
                            System.Drawing.Color drawingColor = System.Drawing.ColorTranslator.FromHtml(node.Attributes["color"].Value);

                            //背景区域PictureEdit
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            if (drawingColor == System.Drawing.Color.Black)
                            {
                                // A black area colour shows the background picture when Bg.jpg
                                // exists in the template folder. If the file is absent, or the
                                // colour is anything other than black, the area is painted in that
                                // colour instead.
                                if (System.IO.File.Exists(templatePathWizoutName + "\\Bg.jpg"))
                                {
                                    // Backslashes are swapped for the platform separator before
                                    // loading. Image.FromFile keeps the file open for as long as
                                    // the image exists.
                                    pic.Image = System.Drawing.Image.FromFile((templatePathWizoutName + "\\Bg.jpg").Replace('\\', System.IO.Path.DirectorySeparatorChar));
                                }
                                else
                                {
                                    pic.BackColor = drawingColor;
                                }
                            }
                            else
                            {
                                pic.BackColor = drawingColor;
                            }

                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            // Every area created by any pass takes the next tabIndex. Tab order
                            // therefore follows creation: backgrounds, video and images, rich
                            // text, scrolling text, date and time, and finally logos.
                            pic.TabIndex = tabIndex++;
                            // NullText shows the area's role while no image is set. Tag carries
                            // the same role name, which the matching property panel copies so that
                            // designer control and panel can be paired.
                            pic.Properties.NullText = "Background";
                            pic.Tag = "Background";
                            // Focus and the built-in context menu are turned off for the
                            // background picture editor.
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls.Add(pic);

                            //16:9
                            if (((float)bgWidth / (float)panelWidth) > ((float)bgHeight / (float)panelHeight))
                            {
                                //按宽度来
                                pic.Width = panelWidth;
                                // Width-bound case: the screen is relatively wider than the box,
                                // so the width fills panelWidth and the height follows the aspect
                                // ratio. For 1920*1080 in 800*600, 2.4 > 1.8 gives 800*450 at top
                                // 0, and Left stays at its default.
                                pic.Height = (int)(((float)panelWidth * (float)bgHeight) / (float)bgWidth);
                                pic.Top = 0;
                            }
                            else
                            {
                                //按高度来
                                pic.Height = panelHeight;
                                // Height-bound case: the height fills panelHeight and the picture
                                // is centred horizontally. For 1080*1920 in 800*600, 1.35 < 3.2,
                                // so the height is 600 and the width is 337 after truncation. Left
                                // is then (800-337)/2 = 231.
                                pic.Width = (int)(((float)panelHeight * (float)bgWidth) / (float)bgHeight);
                                pic.Left = (panelWidth - pic.Width) / 2;
                            }

                            // Clearing the local reference does not remove the table, because
                            // MainForm.m_DataSet still holds it.
                            dt_bgd = null;

                        }
                    }

                    //如果不存在，则添加一个存储背景图片的PictureEdit
                    if (this.panelControlMainCenter.Controls.Count == 0)
                    {
                        //背景区域PictureEdit
                        DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                        // This fallback runs when no model 9 area exists. It adds a plain black
                        // PictureEdit that is sized and wired like a loaded background, so every
                        // later pass still finds Controls[0]. No grid table is made for it, and
                        // is_bgdEnabled stays false.
                        pic.BackColor = System.Drawing.Color.Black;
                        //填充
                        pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                        pic.TabIndex = tabIndex++;
                        pic.Properties.NullText = "Background";
                        pic.Tag = "Background";
                        pic.Properties.AllowFocused = false;
                        pic.Properties.ShowMenu = false;

                        //注册鼠标按下事件
                        pic.MouseDown += MediaArea_MouseDown;
                        //初始化边框及焦点效果
                        pic.Paint += MediaArea_Paint;

                        //添加至主内容区域
                        this.panelControlMainCenter.Controls.Add(pic);

                        //16:9
                        if (((float)bgWidth / (float)panelWidth) > ((float)bgHeight / (float)panelHeight))
                        {
                            //按宽度来
                            pic.Width = panelWidth;
                            // The same fitting rule as for a loaded background, so children are
                            // positioned identically in both cases.
                            pic.Height = (int)(((float)panelWidth * (float)bgHeight) / (float)bgWidth);
                            pic.Top = 0;
                        }
                        else
                        {
                            //按高度来
                            pic.Height = panelHeight;
                            pic.Width = (int)(((float)panelHeight * (float)bgWidth) / (float)bgHeight);
                            pic.Left = (panelWidth - pic.Width) / 2;
                        }

                    }
                    #endregion 背景区域

                    #region 视频区域
                    // Second pass: model 0 marks the video area. Only areas that are not model 0
                    // are matched by their name attribute, Image1 to Image4, so a model 0 node is
                    // never treated as an image. Every non-video area must still carry a name
                    // attribute, or reading it throws.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {

                        if (node.Attributes["model"].Value == "0")
                        {
                            //区域激活
                            MainForm.DefaultItem.is_vidEnabled = true;

                            #region 视频数据集
                            // The table name is prefixed with the item Id, so Id 7 gives
                            // 7_vidGridControl. Unlike the background table, this one starts with
                            // no rows.
                            System.Data.DataTable dt_vid = new System.Data.DataTable(id + "vidGridControl");
                            dt_vid.Columns.Add("sequenceNumber", typeof(string));
                            dt_vid.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_vid.Columns.Add("imageFile", typeof(string));
                            dt_vid.Columns.Add("intervalTime", typeof(string));
                            dt_vid.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_vid.Columns.Add("imageFileFull", typeof(string));
                            dt_vid.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_vid);
                            #endregion

                            #region 区域设计器
                            //视频区域PictureEdit
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            string image = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage" + "\\Video.jpg";
                            // The placeholder picture comes from the trade's DefaultImage folder
                            // under the application path. When that file is absent, the built-in
                            // resource is used instead.
                            if (System.IO.File.Exists(image))
                            {
                                pic.Image = System.Drawing.Image.FromFile(image);
                            }
                            else
                            {
                                pic.Image = Properties.Resources.Temp_Video;
                            }
                            // Video areas get MediumPurple as their back colour; image and logo
                            // areas get CornflowerBlue.
                            pic.BackColor = System.Drawing.Color.MediumPurple;
                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            pic.TabIndex = tabIndex++;
                            pic.Properties.NullText = "Video";
                            pic.Tag = "Video";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            string strTop, strLeft, strWidth, strHeight;

                            // Area positions are percentages ending in one suffix character, which
                            // is cut off before parsing. The value is then scaled to the
                            // background control. For a 800*450 background, top 10% gives 45 and
                            // width 25% gives 200; the int cast truncates.
                            strTop = node.Attributes["top"].Value;
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            //模拟点击
                            MediaArea_MouseDown(pic, null);

                            #region 区域属性面板
                            // The video's property panel keeps its default visibility, whereas
                            // image and logo panels are created hidden. The video area also
                            // receives a simulated mouse down with null event arguments just
                            // before this.
                            XUC_MediaEditArea_Video xuc_video = new XUC_MediaEditArea_Video();

                            this.xuc_list.Add(xuc_video);

                            this.panelControlRightMain.Controls.Add(xuc_video);
                            // Each property panel is docked to fill panelControlRightMain, so the
                            // panels are stacked in one container. Each panel copies its area's
                            // Tag.
                            xuc_video.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_video.Tag = pic.Tag;
                            xuc_video.SetStyle();
                            #endregion

                            dt_vid = null;

                        }
                        else if (node.Attributes["name"].Value == "Image1")
                        {
                            #region 激活
                            //区域激活
                            MainForm.DefaultItem.is_img1Enabled = true;
                            #endregion

                            #region 图片1数据集
                            // Image1 follows the video pattern with its own table, the Image1.jpg
                            // placeholder and a property panel of the same type. Its panel is
                            // hidden, and no mouse down is simulated for it.
                            System.Data.DataTable dt_img1 = new System.Data.DataTable(id + "img1GridControl");
                            dt_img1.Columns.Add("sequenceNumber", typeof(string));
                            dt_img1.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_img1.Columns.Add("imageFile", typeof(string));
                            dt_img1.Columns.Add("intervalTime", typeof(string));
                            dt_img1.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_img1.Columns.Add("imageFileFull", typeof(string));
                            dt_img1.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_img1);
                            #endregion

                            #region 区域设计器
                            //图片1区域PictureEdit1
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            string image = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage" + "\\Image1.jpg";
                            if (System.IO.File.Exists(image))
                            {
                                pic.Image = System.Drawing.Image.FromFile(image);
                            }
                            else
                            {
                                pic.Image = Properties.Resources.Temp_Image;
                            }
                            pic.BackColor = System.Drawing.Color.CornflowerBlue;

                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            pic.TabIndex = tabIndex++;
                            pic.Properties.NullText = "Image1";
                            pic.Tag = "Image1";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            // Same percentage-to-pixel conversion as for the video area, measured
                            // against the background control.
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            #region 区域属性面板
                            // Image areas reuse the video property panel type; only the hidden
                            // state and the Tag tell them apart here.
                            XUC_MediaEditArea_Video xuc_img1 = new XUC_MediaEditArea_Video();

                            this.xuc_list.Add(xuc_img1);

                            this.panelControlRightMain.Controls.Add(xuc_img1);
                            xuc_img1.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_img1.Visible = false;
                            xuc_img1.Tag = pic.Tag;
                            xuc_img1.SetStyle();
                            #endregion

                            dt_img1 = null;

                        }
                        else if (node.Attributes["name"].Value == "Image2")
                        {
                            #region 激活
                            //区域激活
                            MainForm.DefaultItem.is_img2Enabled = true;
                            #endregion

                            #region 图片2数据集
                            // Image2 repeats the Image1 steps with its own table suffix and the
                            // Image2.jpg placeholder.
                            System.Data.DataTable dt_img2 = new System.Data.DataTable(id + "img2GridControl");
                            dt_img2.Columns.Add("sequenceNumber", typeof(string));
                            dt_img2.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_img2.Columns.Add("imageFile", typeof(string));
                            dt_img2.Columns.Add("intervalTime", typeof(string));
                            dt_img2.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_img2.Columns.Add("imageFileFull", typeof(string));
                            dt_img2.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_img2);
                            #endregion

                            #region 区域设计器
                            //图片2区域PictureEdit2
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            pic.BackColor = System.Drawing.Color.CornflowerBlue;
                            // Here the back colour is set before the picture; both assignments
                            // stand either way.
                            string image = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage" + "\\Image2.jpg";
                            if (System.IO.File.Exists(image))
                            {
                                pic.Image = System.Drawing.Image.FromFile(image);
                            }
                            else
                            {
                                pic.Image = Properties.Resources.Temp_Image;
                            }
                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            pic.TabIndex = tabIndex++;
                            pic.Properties.NullText = "Image2";
                            pic.Tag = "Image2";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            #region 区域属性面板
                            XUC_MediaEditArea_Video xuc_img2 = new XUC_MediaEditArea_Video();

                            this.xuc_list.Add(xuc_img2);

                            this.panelControlRightMain.Controls.Add(xuc_img2);
                            xuc_img2.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_img2.Visible = false;
                            xuc_img2.Tag = pic.Tag;
                            xuc_img2.SetStyle();
                            #endregion

                            dt_img2 = null;

                        }
                        else if (node.Attributes["name"].Value == "Image3")
                        {
                            #region 激活
                            //区域激活
                            MainForm.DefaultItem.is_img3Enabled = true;
                            #endregion

                            #region 图片3数据集
                            // Image3 repeats the Image1 steps with its own table suffix and the
                            // Image3.jpg placeholder.
                            System.Data.DataTable dt_img3 = new System.Data.DataTable(id + "img3GridControl");
                            dt_img3.Columns.Add("sequenceNumber", typeof(string));
                            dt_img3.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_img3.Columns.Add("imageFile", typeof(string));
                            dt_img3.Columns.Add("intervalTime", typeof(string));
                            dt_img3.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_img3.Columns.Add("imageFileFull", typeof(string));
                            dt_img3.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_img3);
                            #endregion

                            #region 区域设计器
                            //图片3区域PictureEdit3
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            string image = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage" + "\\Image3.jpg";
                            if (System.IO.File.Exists(image))
                            {
                                pic.Image = System.Drawing.Image.FromFile(image);
                            }
                            else
                            {
                                pic.Image = Properties.Resources.Temp_Image;
                            }
                            pic.BackColor = System.Drawing.Color.CornflowerBlue;

                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            pic.TabIndex = tabIndex++;
                            pic.Properties.NullText = "Image3";
                            pic.Tag = "Image3";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            #region 区域属性面板
                            XUC_MediaEditArea_Video xuc_img3 = new XUC_MediaEditArea_Video();

                            this.xuc_list.Add(xuc_img3);

                            this.panelControlRightMain.Controls.Add(xuc_img3);
                            xuc_img3.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_img3.Visible = false;
                            xuc_img3.Tag = pic.Tag;
                            xuc_img3.SetStyle();
                            #endregion

                            dt_img3 = null;

                        }
                        else if (node.Attributes["name"].Value == "Image4")
                        {
                            #region 激活
                            //区域激活
                            MainForm.DefaultItem.is_img4Enabled = true;
                            #endregion

                            #region 图片4数据集
                            // Image4 repeats the Image1 steps with its own table suffix and the
                            // Image4.jpg placeholder.
                            System.Data.DataTable dt_img4 = new System.Data.DataTable(id + "img4GridControl");
                            dt_img4.Columns.Add("sequenceNumber", typeof(string));
                            dt_img4.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_img4.Columns.Add("imageFile", typeof(string));
                            dt_img4.Columns.Add("intervalTime", typeof(string));
                            dt_img4.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_img4.Columns.Add("imageFileFull", typeof(string));
                            dt_img4.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_img4);
                            #endregion

                            #region 区域设计器
                            //图片4区域PictureEdit4
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            string image = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage" + "\\Image4.jpg";
                            if (System.IO.File.Exists(image))
                            {
                                pic.Image = System.Drawing.Image.FromFile(image);
                            }
                            else
                            {
                                pic.Image = Properties.Resources.Temp_Image;
                            }
                            pic.BackColor = System.Drawing.Color.CornflowerBlue;

                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            pic.TabIndex = tabIndex++;

                            pic.Properties.NullText = "Image4";
                            pic.Tag = "Image4";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            #region 区域属性面板
                            XUC_MediaEditArea_Video xuc_img4 = new XUC_MediaEditArea_Video();

                            this.xuc_list.Add(xuc_img4);

                            this.panelControlRightMain.Controls.Add(xuc_img4);
                            xuc_img4.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_img4.Tag = pic.Tag;
                            xuc_img4.Visible = false;
                            xuc_img4.SetStyle();
                            #endregion

                            dt_img4 = null;

                        }
                    }
                    #endregion 视频区域

                    #region 富文本
                    // Third pass: model 18 areas become transparent rich text boxes. Each one also
                    // produces a StaticTextEdit holding the saved strings, colour and style flags,
                    // which is stored in MainForm.StaticTextDI under the area's name.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["model"].Value == "18")
                        {

                            //通过字符创建颜色对象
                            System.Drawing.Color drawingColor = System.Drawing.ColorTranslator.FromHtml(node.Attributes["color"].Value);

                            SyriTor.PackageCore.StaticTextEdit editText = new SyriTor.PackageCore.StaticTextEdit();

                            string textid = node.Attributes["id"].Value;

                            // The box has no scroll bars, no border, and is multiline with word
                            // wrap, so it shows as plain text over the background.
                            TransParentRichText te = new TransParentRichText();
                            te.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
                            te.Multiline = true;
                            te.WordWrap = true;
                            te.BorderStyle = BorderStyle.None;
                            te.TabIndex = tabIndex++;
                            te.Tag = node.Attributes["name"].Value;

                            //注册鼠标按下事件
                            te.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            te.Paint += MediaArea_Paint;

                            te.Enter += te_Enter;
                            te.Leave += te_Leave;

                            this.panelControlMainCenter.Controls[0].Controls.Add(te);

                            //添加至已选富文本字典
                            if (!this.selectedControlDi.ContainsKey(te.Tag.ToString()))
                            {
                                // Entries are keyed by area name. If two areas share a name, only
                                // the first control goes into the dictionary, although both are
                                // added to the panel.
                                this.selectedControlDi.Add(te.Tag.ToString(), te);
                            }

                            string strTop, strLeft, strWidth, strHeight;

                            // The raw percentage strings, such as 10%, are kept on the
                            // StaticTextEdit unchanged. The control itself gets pixel values
                            // computed from them.
                            strTop = node.Attributes["top"].Value;
                            editText.TextY = strTop;
                            te.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            editText.TextX = strLeft;
                            te.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            editText.TextWidth = strWidth;
                            te.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            editText.TextHeight = strHeight;
                            te.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);


                            // ForeColor comes from the HTML colour attribute, which may be a hex
                            // value or a colour name. The node's inner text becomes the box's
                            // text.
                            te.ForeColor = System.Drawing.ColorTranslator.FromHtml(node.Attributes["color"].Value);
                            te.Text = node.InnerText;

                            // TextID reuses the area name, so StaticTextDI and selectedControlDi
                            // share the same keys.
                            editText.TextID = te.Tag.ToString();
                            editText.TextStr = te.Text;
                            editText.TextColor = te.ForeColor;
                            editText.TextSize = node.Attributes["textSize"].Value;
                            editText.TextFontFamily = node.Attributes["family"].Value;


                            #region 样式
                            // fontStyle starts as Regular and gains one flag for each enabled
                            // attribute; any value other than "0" counts as on. Regular is zero
                            // and the flags are distinct, so XOR acts like OR here: bold plus tilt
                            // gives Bold|Italic.
                            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                            editText.TextBold = false;
                            editText.TextTilt = false;
                            editText.TextUnderline = false;
                            if (node.Attributes["bold"].Value.Equals("0"))
                            {
                                editText.TextBold = false;
                            }
                            else
                            {
                                editText.TextBold = true;
                                fontStyle = System.Drawing.FontStyle.Bold;
                                // In this method the shared StaticTextProperty flags are only ever
                                // set to true, never back to false.
                                StaticTextProperty.TextBold = true;
                            }

                            if (node.Attributes["tilt"].Value.Equals("0"))
                            {
                                editText.TextTilt = false;
                            }
                            else
                            {
                                editText.TextTilt = true;
                                fontStyle = fontStyle ^ System.Drawing.FontStyle.Italic;
                                StaticTextProperty.TextTilt = true;
                            }

                            if (node.Attributes["underline"].Value.Equals("0"))
                            {
                                editText.TextUnderline = false;
                            }
                            else
                            {
                                editText.TextUnderline = true;
                                fontStyle = fontStyle ^ System.Drawing.FontStyle.Underline;
                                StaticTextProperty.TextUnderline = true;
                            }

                            //全选
                            te.SelectAll();
                            // The whole text was selected just above, so SelectionAlignment
                            // applies to every paragraph. Left, Middle and Right are recognised;
                            // any other value leaves the default alignment.
                            editText.TextAlignment = node.Attributes["textAlign"].Value;
                            switch (editText.TextAlignment)
                            {
                                case "Left":
                                    te.SelectionAlignment = HorizontalAlignment.Left;
                                    break;
                                case "Middle":
                                    te.SelectionAlignment = HorizontalAlignment.Center;
                                    break;
                                case "Right":
                                    te.SelectionAlignment = HorizontalAlignment.Right;
                                    break;
                            }
                            #endregion

                            //添加至富文本字典
                            if (!MainForm.StaticTextDI.ContainsKey(editText.TextID))
                            {
                                // As with selectedControlDi, a duplicate TextID keeps the first
                                // StaticTextEdit.
                                MainForm.StaticTextDI.Add(editText.TextID, editText);
                            }

                            // The TextChanged handler is attached only after Text has been
                            // assigned, so loading the saved text does not raise it.
                            te.TextChanged += te_TextChanged;

                            // textSize must be an integer string. A size of zero or less falls
                            // back to 20. In the scaled branch, for example, 36 with finalScale
                            // 0.4167 gives 15 after truncation.
                            int theSize = Convert.ToInt32(editText.TextSize);
                            if (this.isAuto)
                            {
                                te.Font = new System.Drawing.Font(editText.TextFontFamily, (theSize > 0 ? theSize : 20), fontStyle);
                            }
                            else
                            {
                                te.Font = new System.Drawing.Font(editText.TextFontFamily, (int)((theSize > 0 ? theSize : 20) * finalScale), fontStyle);
                            }

                        }

                    }
                    #endregion 富文本

                    #region 滚动字幕
                    // Fourth pass: model 2 is the scrolling text area. Apart from its name and
                    // position, its settings come from MainForm.DefaultItem.ScrollingText rather
                    // than from the XML node, and they are pushed into the page's editors.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["model"].Value == "2")
                        {
                            //区域激活
                            MainForm.DefaultItem.is_textEnabled = true;

                            //滚动字幕激活
                            MainForm.DefaultItem.ScrollingText.Enabled = true;

                            // Speed is set to 1 before it is read, so the speed switch below
                            // resolves to Slow.
                            MainForm.DefaultItem.ScrollingText.Speed = 1;

                            // The font size spinner is filled from the stored size first, and the
                            // preview font further down reads its size back from this text.
                            this.spinEditScrollSize.Text = MainForm.DefaultItem.ScrollingText.FontSize.ToString();
                            //通明度
                            this.comboBoxEditTransParent.Text = MainForm.DefaultItem.ScrollingText.Transparency;
                            //前景色及背景色
                            this.colorEditScrollForeColor.Color = MainForm.DefaultItem.ScrollingText.ForeColor;
                            this.colorEditScrollBGColor.Color = MainForm.DefaultItem.ScrollingText.BackColor;

                            //设置滚动方向
                            string direction = "";
                            // Direction codes 1 to 4 map to Left, Right, Up and Down. Any other
                            // code passes an empty string to RadioDirectionCheck.
                            switch (MainForm.DefaultItem.ScrollingText.ScrollDirection)
                            {
                                case "1":
                                    direction = "Left";
                                    break;
                                case "2":
                                    direction = "Right";
                                    break;
                                case "3":
                                    direction = "Up";
                                    break;
                                case "4":
                                    direction = "Down";
                                    break;
                            }
                            this.RadioDirectionCheck(direction);

                            //设置滚动速度
                            string speed = "";
                            switch (MainForm.DefaultItem.ScrollingText.Speed)
                            {
                                case 1:
                                    speed = "Slow";
                                    break;
                                case 2:
                                    speed = "Medium";
                                    break;
                                case 3:
                                    speed = "Fast";
                                    break;
                                case 4:
                                    speed = "Rapid";
                                    break;
                                default :
                                    speed = "Slow";
                                    break;
                            }
                            // The speed name is handed to RadioDirectionCheck, the same routine
                            // that receives the direction name.
                            this.RadioDirectionCheck(speed);

                            #region 滚动字幕展示区域
                            // The scrolling preview is a read-only box with a single border.
                            // WordWrap is off, so its text stays on one line.
                            TransParentRichText te = new TransParentRichText();
                            te.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
                            te.Multiline = true;
                            te.Text = MainForm.DefaultItem.ScrollingText.TextString;
                            te.BorderStyle = BorderStyle.FixedSingle;
                            te.WordWrap = false;
                            te.ReadOnly = true;
                            te.TabIndex = tabIndex++;
                            te.Tag = node.Attributes["name"].Value;

                            //注册鼠标按下事件
                            te.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            te.Paint += MediaArea_Paint;

                            te.Enter += te_Enter;
                            te.Leave += te_Leave;

                            this.panelControlMainCenter.Controls[0].Controls.Add(te);

                            // BringToFront places this box above the areas added earlier inside
                            // the background, such as the video, images and rich text.
                            te.BringToFront();

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            te.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            te.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            te.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            te.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);

                            // The size is parsed back from the spinner text, and a non-integer
                            // text makes Convert.ToInt32 throw. A size of zero or less falls back
                            // to 20. Scaled, for example, 30 with finalScale 0.4167 gives Arial at
                            // 12.
                            int theSize = Convert.ToInt32(this.spinEditScrollSize.Text);
                            if (this.isAuto)
                            {
                                te.Font = new System.Drawing.Font("Arial", (theSize > 0 ? theSize : 20), FontStyle.Regular);
                            }
                            else
                            {
                                te.Font = new System.Drawing.Font("Arial", (int)((theSize > 0 ? theSize : 20) * finalScale), FontStyle.Regular);
                            }


                            // The memo editor shows the same stored text as the preview box.
                            this.memoEditScrollText.Text = MainForm.DefaultItem.ScrollingText.TextString;

                            #endregion 滚动字幕展示区域
                        }
                    }
                    #endregion 滚动字幕

                    #region 日期
                    // Fifth pass: model 3 areas become date labels and model 4 areas become time
                    // labels. Both show the current moment, taken at load time, formatted in the
                    // saved style.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["model"].Value == "3")
                        {
                            //区域激活
                            MainForm.DefaultItem.is_dateEnabled = true;

                            // The label has a transparent back colour and auto-sizes horizontally.
                            DevExpress.XtraEditors.LabelControl lbDate = new DevExpress.XtraEditors.LabelControl();
                            lbDate.BackColor = System.Drawing.Color.Transparent;

                            lbDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
                            lbDate.ForeColor = System.Drawing.ColorTranslator.FromHtml(node.Attributes["color"].Value);

                            // The size attribute carries a px suffix, which is removed, so 24px
                            // becomes 24. The rest must be an integer for Convert.ToInt32 and
                            // int.Parse. When it is zero or less, the label keeps its default
                            // font.
                            string strDateSize = node.Attributes["size"].Value;
                            strDateSize = strDateSize.Replace("px", "");
                            double dateSize = Utilities.ConvertStringToDouble(strDateSize);
                            if (panelWidth > 0)
                            {
                                //模拟的时候根据字体的大小进行缩放
                                if (System.Convert.ToInt32(strDateSize) > 0)
                                {
                                    if (this.isAuto)
                                    {
                                        lbDate.Font = new System.Drawing.Font(lbDate.Font.FontFamily, int.Parse(strDateSize), System.Drawing.FontStyle.Regular);
                                    }
                                    else
                                    {
                                        // The scaled size keeps the label's current font family.
                                        // For example, 24 with finalScale 0.4167 gives 10.
                                        lbDate.Font = new System.Drawing.Font(lbDate.Font.FontFamily, (int)((int.Parse(strDateSize)) * finalScale), System.Drawing.FontStyle.Regular);
                                    }
                                }
                            }

                            lbDate.TabIndex = tabIndex++;
                            lbDate.Tag = node.Attributes["name"].Value;

                            // Style codes 1 to 5 select patterns such as yyyy-MM-dd, yyyy/MM/dd or
                            // MM/dd/yyyy, and style 3 appends the English day name from DayOfWeek.
                            // Any other code keeps the culture's short date.
                            string styleIndex = node.Attributes["style"].Value;
                            DateTime dt = DateTime.Now;
                            string strDate = dt.ToShortDateString();
                            switch (styleIndex)
                            {
                                case "1":
                                    strDate = dt.ToString("yyyy-MM-dd");
                                    break;
                                case "2":
                                    strDate = dt.ToString("yyyy年MM月dd日");
                                    break;
                                case "3":
                                    strDate = dt.ToString("yyyy年MM月dd日") + " " + dt.DayOfWeek.ToString();
                                    break;
                                case "4":
                                    strDate = dt.ToString("yyyy/MM/dd");
                                    break;
                                case "5":
                                    strDate = dt.ToString("MM/dd/yyyy");
                                    break;
                            }
                            lbDate.Text = strDate;


                            this.panelControlMainCenter.Controls[0].Controls.Add(lbDate);
                            // Bringing the label to the front keeps it above the pictures and text
                            // boxes created in the earlier passes.
                            lbDate.BringToFront();

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            lbDate.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            lbDate.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            lbDate.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            lbDate.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);

                        }
                        else if (node.Attributes["model"].Value == "4")
                        {
                            //区域激活
                            MainForm.DefaultItem.is_timeEnabled = true;

                            DevExpress.XtraEditors.LabelControl lbTime = new DevExpress.XtraEditors.LabelControl();
                            lbTime.BackColor = System.Drawing.Color.Transparent;
                            lbTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
                            lbTime.ForeColor = System.Drawing.ColorTranslator.FromHtml(node.Attributes["color"].Value);
                            // The time label reads its size in the same way as the date label, px
                            // suffix included, and falls back to its default font for zero.
                            string strDateSize = node.Attributes["size"].Value;
                            strDateSize = strDateSize.Replace("px", "");
                            double dateSize = Utilities.ConvertStringToDouble(strDateSize);
                            if (panelWidth > 0)
                            {
                                //模拟的时候根据字体的大小进行缩放
                                if (System.Convert.ToInt32(strDateSize) > 0)
                                {
                                    if (this.isAuto)
                                    {
                                        lbTime.Font = new System.Drawing.Font(lbTime.Font.FontFamily, int.Parse(strDateSize), System.Drawing.FontStyle.Regular);
                                    }
                                    else
                                    {
                                        lbTime.Font = new System.Drawing.Font(lbTime.Font.FontFamily, (int)((int.Parse(strDateSize)) * finalScale), System.Drawing.FontStyle.Regular);
                                    }
                                }
                            }

                            lbTime.TabIndex = tabIndex++;
                            lbTime.Tag = node.Attributes["name"].Value;

                            // Style 1 gives HH:mm:ss and style 2 gives HH:mm. Styles 3 and 4 put
                            // AM or PM before the 24-hour time, choosing AM for hours up to and
                            // including 12: 12:30 shows AM 12:30 and 14:05 shows PM 14:05. Any
                            // other code leaves the short date string in place.
                            string timeStyle = node.Attributes["style"].Value;
                            DateTime dt = DateTime.Now;
                            string strDate = dt.ToShortDateString();
                            switch (timeStyle)
                            {
                                case "1":
                                    strDate = dt.ToString("HH:mm:ss");
                                    break;
                                case "2":
                                    strDate = dt.ToString("HH:mm");
                                    break;
                                case "3":
                                    if (dt.Hour <= 12)
                                    {
                                        strDate = "AM " + dt.ToString("HH:mm");
                                    }
                                    else
                                    {
                                        strDate = "PM " + dt.ToString("HH:mm");
                                    }
                                    break;
                                case "4":
                                    if (dt.Hour <= 12)
                                    {
                                        strDate = "AM " + dt.ToString("HH:mm:ss");
                                    }
                                    else
                                    {
                                        strDate = "PM " + dt.ToString("HH:mm:ss");
                                    }
                                    break;
                            }
                            lbTime.Text = strDate;

                            this.panelControlMainCenter.Controls[0].Controls.Add(lbTime);
                            lbTime.BringToFront();

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            lbTime.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            lbTime.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            lbTime.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            lbTime.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                        }
                    }
                    #endregion 时间

                    #region Logo区域
                    // Last pass: model 8 areas become logo pictures, each with its own grid table
                    // and a hidden property panel. The built-in logo resource is always used as
                    // the placeholder.
                    foreach (System.Xml.XmlNode node in xml.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["model"].Value == "8")
                        {

                            MainForm.DefaultItem.is_logoEnabled = true;

                            #region Logo数据集
                            System.Data.DataTable dt_logo = new System.Data.DataTable(id + "logoGridControl");
                            dt_logo.Columns.Add("sequenceNumber", typeof(string));
                            dt_logo.Columns.Add("previewImage", typeof(System.Drawing.Image));
                            dt_logo.Columns.Add("imageFile", typeof(string));
                            dt_logo.Columns.Add("intervalTime", typeof(string));
                            dt_logo.Columns.Add("transferIcon", typeof(System.Drawing.Image));
                            dt_logo.Columns.Add("imageFileFull", typeof(string));
                            dt_logo.Columns.Add("transferMode", typeof(int));

                            //添加到全局数据集
                            MainForm.m_DataSet.Tables.Add(dt_logo);
                            #endregion

                            #region 区域设计器
                            //Logo区域PictureEdit
                            DevExpress.XtraEditors.PictureEdit pic = new DevExpress.XtraEditors.PictureEdit();

                            //背景颜色
                            pic.Image = Properties.Resources.Temp_Logo;
                            pic.BackColor = System.Drawing.Color.CornflowerBlue;

                            //填充
                            pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

                            // Logo areas take the highest tab indexes, because they are created
                            // last.
                            pic.TabIndex = tabIndex++;
                            pic.Properties.NullText = "Logo";
                            pic.Tag = "Logo";
                            pic.Properties.AllowFocused = false;
                            pic.Properties.ShowMenu = false;

                            //注册鼠标按下事件
                            pic.MouseDown += MediaArea_MouseDown;
                            //初始化边框及焦点效果
                            pic.Paint += MediaArea_Paint;

                            //添加至主内容区域
                            this.panelControlMainCenter.Controls[0].Controls.Add(pic);

                            // The logo is brought to front after the date and time labels, so a
                            // logo that overlaps them is drawn above them.
                            pic.BringToFront();

                            string strTop, strLeft, strWidth, strHeight;

                            strTop = node.Attributes["top"].Value;
                            pic.Top = (int)((Utilities.ConvertStringToDouble(strTop.Substring(0, strTop.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            strLeft = node.Attributes["left"].Value;
                            pic.Left = (int)((Utilities.ConvertStringToDouble(strLeft.Substring(0, strLeft.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strWidth = node.Attributes["width"].Value;
                            pic.Width = (int)((Utilities.ConvertStringToDouble(strWidth.Substring(0, strWidth.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Width);
                            strHeight = node.Attributes["height"].Value;
                            pic.Height = (int)((Utilities.ConvertStringToDouble(strHeight.Substring(0, strHeight.Length - 1)) / 100f) * this.panelControlMainCenter.Controls[0].Height);
                            #endregion

                            #region 区域属性面板
                            // Like the image panels, the logo panel is added to xuc_list and
                            // panelControlRightMain and starts hidden.
                            XUC_MediaEditArea_Video xuc_logo = new XUC_MediaEditArea_Video();
                            this.xuc_list.Add(xuc_logo);
                            this.panelControlRightMain.Controls.Add(xuc_logo);
                            xuc_logo.Dock = System.Windows.Forms.DockStyle.Fill;
                            xuc_logo.Visible = false;
                            xuc_logo.Tag = pic.Tag;
                            xuc_logo.SetStyle();
                            #endregion

                            dt_logo = null;

                        }
                    }
                    #endregion Logo区域
                }
                // The XmlDocument reference is dropped before the forced garbage collection that
                // ends the method.
                xml = null;
            }

            //释放资源
            GC.Collect();
        }

    

    }
}
