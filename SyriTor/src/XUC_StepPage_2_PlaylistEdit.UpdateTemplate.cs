/*
 * Rebuilds the playlist-edit step from a template XML file. It first resets the shared state held
 * on MainForm and Utilities, then reads the screen size from the ScreenType node, then walks the
 * Screen/Area nodes in several passes, one per kind of area. Each pass adds a preview control onto
 * the scaled background picture, which has to be the first control in panelControlMainCenter
 * because every later pass places its controls inside Controls[0]. Picture-based areas also get an
 * empty DataTable in MainForm.m_DataSet and a docked editor in panelControlRightMain tracked by
 * xuc_list, while static text areas are recorded in selectedControlDi and MainForm.StaticTextDI.
 * Positions come from percentage strings multiplied by the background size, and font sizes are
 * multiplied by one shared fit factor.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

// =======================================
using System.ComponentModel.Design;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using SyriTor.PackageCore;
using SyriTor.Properties;
using System.Drawing.Drawing2D;

namespace SyriTor
{
    public partial class XUC_StepPage_2_PlaylistEdit : XtraUserControl
    {
        #region Update Template

        /// <summary>
        /// 更新模板
        /// </summary>
        public void UpdateTemplate()
        {
            // Resets the edit session before anything is read. Every collection cleared below is
            // refilled only by the passes further down, so a template that fails to load leaves
            // them empty rather than holding the previous template's areas.
            MainForm.m_Status = MainForm.PlayListStatus.New;
            // isAuto chooses between raw and scaled font sizes in the text, date and time passes.
            // With it false, every font size read below is multiplied by offset.
            isAuto = false;
            // selectedControlDi and MainForm.StaticTextDI are keyed by area name and filled only
            // behind ContainsKey guards. They must be emptied here, or names left from the last
            // template would block the new entries.
            selectedControlDi.Clear();
            MainForm.StaticTextDI.Clear();
            // Dropping all tables is required because each picture pass adds a table under a fixed
            // name built from the item Id. A DataSet refuses a second table with the same name, so
            // reloading without this clear would throw.
            MainForm.m_DataSet.Tables.Clear();
            // Only the rows of the first table in Utilities.dsLoop are removed; its columns stay,
            // and the call assumes that table exists.
            Utilities.dsLoop.Tables[0].Rows.Clear();
            // Every feature flag on DefaultItem starts off false, and each pass below switches on
            // only the flags for areas the template actually contains, so an absent area stays
            // disabled. is_textEnabled is turned on by the scrolling-text pass, not by static
            // text.
            MainForm.DefaultItem.is_bgdEnabled = MainForm.DefaultItem.is_dateEnabled = MainForm.DefaultItem.is_img1Enabled = MainForm.DefaultItem.is_img2Enabled = MainForm.DefaultItem.is_img3Enabled = MainForm.DefaultItem.is_img4Enabled = MainForm.DefaultItem.is_logoEnabled = MainForm.DefaultItem.is_textEnabled = MainForm.DefaultItem.is_timeEnabled = MainForm.DefaultItem.is_vidEnabled = MainForm.DefaultItem.ScrollingText.Enabled = false;
            // Clearing panelControlMainCenter is what makes the background picture added later
            // land at index 0, which every later pass reaches as Controls[0].
            panelControlMainCenter.Controls.Clear();
            // The right-hand panel holds one docked editor per picture area and xuc_list mirrors
            // those editors, so both are emptied together.
            panelControlRightMain.Controls.Clear();

            xuc_list.Clear();

            // templatePathScene is joined to the file name by plain concatenation, so it must
            // already end with a separator.
            currentTemplatePath = templatePathScene + templateNameFromScene;////////Logo Image Video文件

            // Cuts off the extension at the last dot, so ...\Shop\Welcome.xml becomes
            // ...\Shop\Welcome; that folder is where per-template pictures such as Video.jpg are
            // looked up. A path with no dot makes LastIndexOf return -1, and Substring then
            // throws.
            currentTemplatePath = currentTemplatePath.Substring(0, currentTemplatePath.LastIndexOf("."));
            // The same stripped path is published on the static Utilities class, so code outside
            // this control can read the current template folder.
            SyriTor.PackageCore.Utilities.currentTemplatePath = currentTemplatePath;

            // The XML path is stored on the item before the existence check, so it is set even
            // when the file is missing and nothing else gets built.
            MainForm.DefaultItem.XmlFilePath = templatePathScene + templateNameFromScene;
            // When the file does not exist, every pass is skipped. The panels stay empty and only
            // the final GC.Collect runs.
            if (File.Exists(templatePathScene + templateNameFromScene))
            {
                XmlDocument xmlDoc = new XmlDocument();
                bool loadFlag = true;
                // A file that exists but fails to parse is not reported. Any exception from Load
                // just clears loadFlag, which skips the passes.
                try { xmlDoc.Load(templatePathScene + templateNameFromScene); }
                catch { loadFlag = false; }
                // Holds the same extension-free path as currentTemplatePath. It is set even when
                // loading failed, and the background pass reads Bg.jpg from it.
                templatePathWizoutName = (templatePathScene + templateNameFromScene).Substring(0, (templatePathScene + templateNameFromScene).LastIndexOf('.'));

                if (loadFlag)
                {
                    // Every DataTable below is named with this prefix, so an item with Id 7 gets
                    // tables such as 7_bgdGridControl and 7_logoGridControl.
                    string tableNameFlag = MainForm.DefaultItem.Id.ToString() + "_";
                    // Only the first ScreenType node is used. If there is none, the XmlNodeList
                    // indexer returns null and the next line throws; a missing width or height
                    // attribute fails the same way.
                    XmlNode xn = xmlDoc.SelectNodes("/TorranoPoster/Programme/ScreenType")[0];
                    // Convert.ToInt32 accepts only whole-number text here, so a width such as
                    // 1920.5 throws a FormatException.
                    bgWidth = Convert.ToInt32(xn.Attributes["width"].Value);
                    bgHeight = Convert.ToInt32(xn.Attributes["height"].Value);
                    // The resolution string is width*height, for example 1920*1080.
                    TemplateProperty.Resolution = bgWidth.ToString() + "*" + bgHeight.ToString();

                    // Only a strictly wider screen counts as horizontal with scale "1". A
                    // 1080x1920 screen, and also a square 1080x1080 one, falls to the else branch
                    // and gets scale "2".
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
                    // One counter hands out TabIndex values across every pass, so tab order
                    // follows pass order: background, video and images, static text, scrolling
                    // text, date and time, then logo.
                    int tabIndex = 0;
                    // The preview width is the page width less 320 and 40 pixels; for a page width
                    // of 1280 that gives 920.
                    int showWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                    // hRatio and vRatio are how far the template must shrink to fit the preview
                    // width and the page height less 40.
                    float hRatio = ((float)showWidth / (float)bgWidth);
                    float vRatio = ((float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) / (float)bgHeight);
                    // offset is the smaller ratio, the one that makes the whole screen fit. For
                    // 1920x1080 in a 920 by 600 area, hRatio is about 0.479 and vRatio about
                    // 0.556, so offset is 0.479, and a 40-point font later becomes (int)(40*0.479)
                    // = 19.
                    float offset = vRatio > hRatio ? hRatio : vRatio;
                    // 背景
                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // A model of "9" marks the background area. Each such area adds a table
                        // under the same name, so the pass expects at most one; a second makes
                        // Tables.Add throw a DuplicateNameException.
                        if (media.Attributes["model"].Value.Equals("9"))
                        {
                            MainForm.DefaultItem.is_bgdEnabled = true;
                            #region 兑现 声明
                            // Each picture area's table has the same seven columns: a sequence
                            // number, a preview image and file name for display, an interval as
                            // hh:mm:ss text, a transition icon, the full file path and the
                            // transition mode number.
                            DataTable bgdGridControl = new DataTable(tableNameFlag + "bgdGridControl");

                            bgdGridControl.Columns.Add("sequenceNumber", typeof(string));
                            bgdGridControl.Columns.Add("previewImage", typeof(Image));
                            bgdGridControl.Columns.Add("imageFile", typeof(string));
                            bgdGridControl.Columns.Add("intervalTime", typeof(string));
                            bgdGridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            bgdGridControl.Columns.Add("imageFileFull", typeof(string));
                            bgdGridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(bgdGridControl);

                            // Only the background table gets a row here, pointing at Bg.jpg in the
                            // template folder; the other picture tables are left empty. The row is
                            // built whether or not Bg.jpg exists on disk.
                            DataRow newRow = bgdGridControl.NewRow();
                            string path = templatePathWizoutName + "\\Bg.jpg";
                            newRow["sequenceNumber"] = 1;
                            // The preview is requested at 48 by 48 with no rotation. transferIcon
                            // is given the same preview first and is then replaced in both
                            // branches below.
                            newRow["previewImage"] = Utilities.GetPreviewImage(path, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                            newRow["imageFile"] = Utilities.RemovePath(path);
                            newRow["transferIcon"] = Utilities.GetPreviewImage(path, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                            newRow["imageFileFull"] = path;
                            newRow["transferMode"] = Settings.Default.DefaultSlideMode;

                            // The extension test, done in lower case, separates still images from
                            // other media. Images get a zero interval and the chosen slide-mode
                            // icon; anything else gets its length from MainForm and an inactive
                            // icon.
                            if (path.ToLower().EndsWith(".jpg") || path.ToLower().EndsWith(".jpeg") ||
                                path.ToLower().EndsWith(".bmp") || path.ToLower().EndsWith(".png") ||
                                path.ToLower().EndsWith(".gif"))
                            {
                                int lengthTime = 0;
                                // The seconds value is split into hours, minutes and seconds, two
                                // digits each. A lengthTime of 3725 would give 01:02:05; the zero
                                // used here gives 00:00:00.
                                newRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", lengthTime / 3600, ((lengthTime % 3600) / 60), (lengthTime % 60));
                                // The icon is looked up by name in the resources, so a
                                // DefaultSlideMode of 3 looks for Transfer_Mode_03. A name with no
                                // matching resource makes GetObject return null.
                                newRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
                            }
                            else
                            {
                                // FindForm must return the MainForm that hosts this control, or
                                // the cast throws.
                                newRow["intervalTime"] = ((MainForm)FindForm()).GetVideoLength(path);
                                // Formatting 26 with d2 produces the resource name
                                // Transfer_Mode_26_Inactive.
                                newRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                            }
                            bgdGridControl.Rows.Add(newRow);
                            #endregion
                            #region 不需要 替换成 View
                            // Color equality also compares the named state, so only a color
                            // attribute that FromHtml resolves to the named Black, such as
                            // "Black", matches below. "#000000" yields an unnamed color that
                            // compares unequal and takes the plain-fill branch.
                            Color color = ColorTranslator.FromHtml(media.Attributes["color"].Value);
                            PictureEdit pe = new PictureEdit();

                            // Black means: show Bg.jpg from the template folder if it exists,
                            // otherwise a plain black fill. Any other color is shown as a fill
                            // only.
                            if (color == Color.Black)
                            {
                                if (File.Exists(templatePathWizoutName + "\\Bg.jpg"))
                                {
                                    // Backslashes are swapped for the platform separator before
                                    // loading. Image.FromFile keeps the file open while the image
                                    // is in use.
                                    pe.Image = Image.FromFile((templatePathWizoutName + "\\Bg.jpg").Replace('\\', Path.DirectorySeparatorChar));
                                }
                                else
                                {
                                    pe.BackColor = color;
                                }
                            }
                            else
                            {
                                pe.BackColor = color;
                            }
                            // Stretch makes the image fill the box whatever its aspect, so the box
                            // size computed below decides the visible proportions.
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;
                            
                            pe.Properties.NullText = "Background";
                            // Tag holds the area's name. The editors created for picture areas
                            // copy their area's Tag, which pairs each editor with its area.
                            pe.Tag = "Background";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            // Adding to the just-cleared panel makes this picture Controls[0]. All
                            // later areas are placed inside it, so their coordinates are relative
                            // to the background.
                            panelControlMainCenter.Controls.Add(pe);
                            
                            // Compares how much the template overflows the preview width with how
                            // much it overflows the height; the larger ratio limits the fit. For
                            // 1920x1080 in 920 by 600, 2.09 beats 1.8, so the width is filled.
                            if ((float)this.bgWidth / (float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) > (float)this.bgHeight / (float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40))
                            {
                                pe.Width = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                                // The height keeps the template aspect: 920 * 1080 / 1920 = 517.
                                // Top stays 0, so a wide screen sits at the top edge rather than
                                // being centered vertically.
                                pe.Height = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) * (float)this.bgHeight / this.bgWidth);
                                pe.Top = 0;
                            }
                            else
                            {
                                pe.Height = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40;
                                pe.Width = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) * (float)this.bgWidth / this.bgHeight);
                                // In the height-limited case the picture is centered horizontally.
                                // With 1080x1920 in 920 by 600, the width is 600*1080/1920 = 337
                                // and Left is (920-337)/2 = 291.
                                pe.Left = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40 - pe.Width) / 2;
                            }
                            #endregion
                        }
                    }
                    // When the template has no background area, a plain black background is built
                    // with the same setup and sizing, so Controls[0] exists for every later pass;
                    // without it, the first Controls[0] lookup would throw. This path adds no
                    // DataTable and leaves is_bgdEnabled false.
                    if (panelControlMainCenter.Controls.Count == 0)
                    {
                        PictureEdit pe = new PictureEdit();
                        pe.BackColor = Color.Black;
                        pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        pe.TabIndex = tabIndex++;

                        pe.Properties.NullText = "Background";
                        pe.Tag = "Background";
                        pe.Properties.AllowFocused = false;
                        pe.Properties.ShowMenu = false;
                        pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                        pe.Paint += new PaintEventHandler(MediaArea_Paint);

                        panelControlMainCenter.Controls.Add(pe);

                        if ((float)this.bgWidth / (float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) > (float)this.bgHeight / (float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40))
                        {
                            pe.Width = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                            pe.Height = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) * (float)this.bgHeight / this.bgWidth);
                            pe.Top = 0;
                        }
                        else
                        {
                            pe.Height = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40;
                            pe.Width = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) * (float)this.bgWidth / this.bgHeight);
                            pe.Left = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40 - pe.Width) / 2;
                        }
                    }

                    bool is_vidEnabled = false;
                    // 视频
                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Video is matched on model "0", but the image branches below are matched
                        // on the name attribute. Because this is one if/else chain, a model-0 area
                        // never reaches them, even if it is named Image1.
                        if (media.Attributes["model"].Value == "0")
                        {
                            MainForm.DefaultItem.is_vidEnabled = true;
                            #region 兑现 声明

                            // The video and image tables get the same columns as the background
                            // table but no rows.
                            DataTable vidGridControl = new DataTable(tableNameFlag + "vidGridControl");
                            vidGridControl.Columns.Add("sequenceNumber", typeof(string));
                            vidGridControl.Columns.Add("previewImage", typeof(Image));
                            vidGridControl.Columns.Add("imageFile", typeof(string));
                            vidGridControl.Columns.Add("intervalTime", typeof(string));
                            vidGridControl.Columns.Add("transferIcon", typeof(Image));

                            vidGridControl.Columns.Add("imageFileFull", typeof(string));
                            vidGridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(vidGridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();

                            // Default picture lookup order: Video.jpg in the template's own
                            // folder, then Video.jpg in the DefaultImage folder under the
                            // application's SCENE folder for MainForm.m_Trade, then the built-in
                            // Temp_Video resource.
                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Video.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Video.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Video;
                            }
                            pe.BackColor = Color.MediumPurple;
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Video";
                            pe.Tag = "Video";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            // Placed inside the background picture, not the panel, so the area
                            // moves and clips with the background.
                            panelControlMainCenter.Controls[0].Controls.Add(pe);

                            // Area geometry is stored as percentages of the screen. The last
                            // character, the percent sign, is cut off and the number is scaled by
                            // the background size: with a background of 920 by 517, top "10%"
                            // gives (int)(10/100*517) = 51 and width "50%" gives 460. An empty
                            // value makes Substring throw.
                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            //image
                            MediaArea_MouseDown(pe, null);
                            // Each picture area gets its editor here, added to xuc_list and the
                            // right panel in the same order as the areas. The video editor is the
                            // only one left visible; the image and logo editors start hidden.
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            mev.Tag = pe.Tag;
                            mev.SetStyle();
                            #endregion

                            is_vidEnabled = true;
                        }
                        else if (media.Attributes["name"].Value == "Image1")
                        {
                            // Image1 to Image4 are four copies of one recipe, differing only in
                            // the name used for the flag, table, default file and Tag. An area
                            // whose model is not "0" and whose name is none of these gets nothing
                            // in this pass.
                            MainForm.DefaultItem.is_img1Enabled = true;
                            #region 兑现 声明

                            // With an item Id of 7, the table name comes out as 7_img1GridControl.
                            DataTable img1GridControl = new DataTable(tableNameFlag + "img1GridControl");

                            img1GridControl.Columns.Add("sequenceNumber", typeof(string));
                            img1GridControl.Columns.Add("previewImage", typeof(Image));
                            img1GridControl.Columns.Add("imageFile", typeof(string));
                            img1GridControl.Columns.Add("intervalTime", typeof(string));
                            img1GridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            img1GridControl.Columns.Add("imageFileFull", typeof(string));
                            img1GridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(img1GridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();

                            // The same three-step lookup as for video, but for Image1.jpg, ending
                            // at Properties.Resources.Temp_Image.
                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image1.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Image1.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Image;
                            }
                            pe.BackColor = Color.CornflowerBlue;
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Image1";
                            pe.Tag = "Image1";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            // Like the video area, this picture sits inside the background and is
                            // sized from its percentage attributes.
                            panelControlMainCenter.Controls[0].Controls.Add(pe);

                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);

                            //image
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            // The editor starts hidden. All editors are docked Fill in the same
                            // panel, so at first only the video editor shows.
                            mev.Visible = false;
                            mev.Tag = pe.Tag;
                            mev.SetStyle();
                            #endregion
                        }
                        else if (media.Attributes["name"].Value == "Image2")
                        {
                            // Image2 follows the Image1 steps. Its back color is set before the
                            // picture is loaded, which gives the same result.
                            MainForm.DefaultItem.is_img2Enabled = true;
                            #region 兑现 声明

                            DataTable img2GridControl = new DataTable(tableNameFlag + "img2GridControl");
                            img2GridControl.Columns.Add("sequenceNumber", typeof(string));
                            img2GridControl.Columns.Add("previewImage", typeof(Image));
                            img2GridControl.Columns.Add("imageFile", typeof(string));
                            img2GridControl.Columns.Add("intervalTime", typeof(string));
                            img2GridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            img2GridControl.Columns.Add("imageFileFull", typeof(string));
                            img2GridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(img2GridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();
                            pe.BackColor = Color.CornflowerBlue;

                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image2.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Image2.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Image;
                            }
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Image2";
                            pe.Tag = "Image2";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            panelControlMainCenter.Controls[0].Controls.Add(pe);

                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);

                            //image
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            mev.Visible = false;
                            mev.Tag = pe.Tag;
                            mev.SetStyle();
                            #endregion
                        }
                        else if (media.Attributes["name"].Value == "Image3")
                        {
                            // Image3 follows the Image1 steps exactly, with Image3 in the names
                            // and paths.
                            MainForm.DefaultItem.is_img3Enabled = true;
                            #region 兑现 声明

                            DataTable img3GridControl = new DataTable(tableNameFlag + "img3GridControl");
                            img3GridControl.Columns.Add("sequenceNumber", typeof(string));
                            img3GridControl.Columns.Add("previewImage", typeof(Image));
                            img3GridControl.Columns.Add("imageFile", typeof(string));
                            img3GridControl.Columns.Add("intervalTime", typeof(string));
                            img3GridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            img3GridControl.Columns.Add("imageFileFull", typeof(string));
                            img3GridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(img3GridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();

                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image3.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Image3.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Image;
                            }
                            pe.BackColor = Color.CornflowerBlue;
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Image3";
                            pe.Tag = "Image3";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            panelControlMainCenter.Controls[0].Controls.Add(pe);

                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);

                            //image
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            mev.Visible = false;
                            mev.Tag = pe.Tag;
                            mev.SetStyle();
                            #endregion
                        }
                        else if (media.Attributes["name"].Value == "Image4")
                        {
                            // Image4 follows the same steps, with Image4 in the names and paths.
                            MainForm.DefaultItem.is_img4Enabled = true;
                            #region 兑现 声明

                            DataTable img4GridControl = new DataTable(tableNameFlag + "img4GridControl");
                            img4GridControl.Columns.Add("sequenceNumber", typeof(string));
                            img4GridControl.Columns.Add("previewImage", typeof(Image));
                            img4GridControl.Columns.Add("imageFile", typeof(string));
                            img4GridControl.Columns.Add("intervalTime", typeof(string));
                            img4GridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            img4GridControl.Columns.Add("imageFileFull", typeof(string));
                            img4GridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(img4GridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();

                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image4.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Image4.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Image;
                            }
                            pe.BackColor = Color.CornflowerBlue;
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Image4";
                            pe.Tag = "Image4";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            panelControlMainCenter.Controls[0].Controls.Add(pe);

                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);

                            //image
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            mev.Tag = pe.Tag;
                            // Tag is set before Visible here, the reverse of the other image
                            // branches; both are plain property sets, so the order has no effect.
                            mev.Visible = false;
                            mev.SetStyle();
                            #endregion
                        }
                    }
                    // 文本
                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Model "18" areas are static text. Each gets an editable rich text box on
                        // the preview and a StaticTextEdit record that holds the raw attribute
                        // values.
                        if (media.Attributes["model"].Value == "18")
                        {
                            // ste keeps the template's own strings (percentages, size, font
                            // family), while te gets the pixel-scaled layout; both are filled side
                            // by side below.
                            StaticTextEdit ste = new StaticTextEdit();

                            string iid = media.Attributes["id"].Value;

                            //第二步界面
                            TransParentRichText te = new TransParentRichText();

                            // Word wrap with no scroll bars keeps long text inside the box width
                            // by breaking it onto new lines.
                            te.ScrollBars = RichTextBoxScrollBars.None;

                            te.Multiline = true;
                            te.WordWrap = true;
                            te.BorderStyle = BorderStyle.None;
                            te.TabIndex = tabIndex++;
                            // The area name becomes the Tag and later also the TextID, which is
                            // the key in both dictionaries.
                            te.Tag = media.Attributes["name"].Value;
                            te.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            te.Paint += new PaintEventHandler(MediaArea_Paint);
                            // te_Enter and te_Leave are attached to static and scrolling text
                            // boxes alike, but not to pictures or labels.
                            te.Enter += new EventHandler(te_Enter);
                            te.Leave += new EventHandler(te_Leave);
                            
                            panelControlMainCenter.Controls[0].Controls.Add(te);
                            // Windows Forms puts a newly added child at the back of the z-order,
                            // so BringToFront lifts the text above the video and image pictures
                            // already inside the background.
                            te.BringToFront();
                            // When two text areas share a name, only the first control is kept in
                            // selectedControlDi; the second still appears on the preview.
                            if (!selectedControlDi.ContainsKey(te.Tag.ToString()))
                            {
                                selectedControlDi.Add(te.Tag.ToString(), te);
                            }

                            string val = media.Attributes["top"].Value;
                            // ste stores the untouched percent string, such as "10%", while te
                            // gets the pixel value derived from it.
                            ste.TextY = val;
                            te.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            ste.TextX = val;
                            te.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            ste.TextWidth = val;
                            te.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            ste.TextHeight = val;
                            te.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            // The color attribute uses the HTML color syntax that
                            // ColorTranslator.FromHtml reads, and te and ste share the resulting
                            // color.
                            te.ForeColor = ColorTranslator.FromHtml(media.Attributes["color"].Value);
                            //中间静态文本赋值

                            ste.TextID = te.Tag.ToString();
                            // The area's inner text is the initial wording; it is shown in the box
                            // and stored on ste.
                            te.Text = media.InnerText;
                            ste.TextStr = te.Text;
                            ste.TextColor = te.ForeColor;
                            ste.TextSize = media.Attributes["textSize"].Value;
                            ste.TextFontFamily = media.Attributes["family"].Value;
                            // fs starts as Regular, which has no bits set, so adding Italic and
                            // Underline with XOR below works like OR. Bold and underlined text
                            // gives Bold | Underline.
                            FontStyle fs = FontStyle.Regular;
                            ste.TextBold = false;
                            ste.TextTilt = false;
                            ste.TextUnderline = false;
                            //如果文本被设成粗体
                            if (media.Attributes["bold"].Value.Equals("0"))
                            {
                                ste.TextBold = false;
                            }
                            else
                            {
                                ste.TextBold = true;
                                fs = FontStyle.Bold;
                                // The shared StaticTextProperty flag is raised along with ste when
                                // the template text is bold; italic and underline below do the
                                // same.
                                StaticTextProperty.TextBold = true;
                            }
                            //如果文本被设成斜体
                            if (media.Attributes["tilt"].Value.Equals("0"))
                            {
                                ste.TextTilt = false;
                            }
                            else
                            {
                                ste.TextTilt = true;
                                fs = fs ^ FontStyle.Italic;
                                StaticTextProperty.TextTilt = true;
                            }
                            //如果文本被设成了下划线
                            if (media.Attributes["underline"].Value.Equals("0"))
                            {
                                ste.TextUnderline = false;
                            }
                            else
                            {
                                ste.TextUnderline = true;
                                fs = fs ^ FontStyle.Underline;
                                StaticTextProperty.TextUnderline = true;
                            }
                            // Selecting all the text first makes SelectionAlignment apply to every
                            // paragraph, not just the one at the caret.
                            te.SelectAll();
                            #region 如果文本被设置了对齐方式
                            ste.TextAlignment = media.Attributes["textAlign"].Value;
                            // Only Left, Middle and Right are recognized, with Middle mapped to
                            // Center. Any other value leaves the default alignment, while ste
                            // still keeps the raw string.
                            switch (ste.TextAlignment)
                            {
                                case "Left":// Left  
                                    te.SelectionAlignment = HorizontalAlignment.Left;
                                    break;
                                case "Middle"://Middle 
                                    te.SelectionAlignment = HorizontalAlignment.Center;
                                    break;
                                case "Right"://Right 
                                    te.SelectionAlignment = HorizontalAlignment.Right;
                                    break;
                            }
                            #endregion
                            // As with selectedControlDi, a repeated TextID keeps the first record.
                            if (!MainForm.StaticTextDI.ContainsKey(ste.TextID))
                            {
                                MainForm.StaticTextDI.Add(ste.TextID, ste);
                            }
                            // The TextChanged handler is attached only after the initial text and
                            // alignment are set, so loading the template does not fire it.
                            te.TextChanged += new EventHandler(te_TextChanged);
                            // textSize must be whole-number text or Convert.ToInt32 throws, and
                            // zero or a negative size falls back to 20. With isAuto false the size
                            // is scaled: 40 at offset 0.479 gives 19. A product below 1 truncates
                            // to 0, which the Font constructor rejects.
                            int val2 = Convert.ToInt32(ste.TextSize);
                            if (isAuto)
                            {
                                te.Font = new Font(ste.TextFontFamily, val2 > 0 ? val2 : 20, fs);
                            }
                            else
                            {
                                te.Font = new Font(ste.TextFontFamily, (int)((val2 > 0 ? val2 : 20) * offset), fs);
                            }
                        }
                    }
                    // 滚动文本

                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Model "2" is the scrolling text area. Finding one enables scrolling text
                        // and loads fixed defaults into DefaultItem: black background, red text,
                        // size 40, speed 1, 100% transparency and empty text. Apart from position
                        // and name, the area's attributes are not read.
                        if (media.Attributes["model"].Value == "2")
                        {
                            MainForm.DefaultItem.is_textEnabled = true;
                            MainForm.DefaultItem.ScrollingText.Enabled = true;
                            MainForm.DefaultItem.ScrollingText.BackColor = Color.Black;
                            MainForm.DefaultItem.ScrollingText.ForeColor = Color.Red;
                            MainForm.DefaultItem.ScrollingText.FontSize = 40;
                            MainForm.DefaultItem.ScrollingText.Speed = 1;
                            MainForm.DefaultItem.ScrollingText.Transparency = "100%";
                            MainForm.DefaultItem.ScrollingText.TextString = "";

                            // 滚动文本初值设置
                            spinEditScrollSize.Text = "40";
                            colorEditScrollForeColor.Color = Color.Red;
                            colorEditScrollBGColor.Color = Color.Black;
                            // The side-panel controls are set to the same defaults, so the panel
                            // and DefaultItem start out matching. RadioDirectionCheck is called
                            // once with "Left" and once with "Slow".
                            RadioDirectionCheck("Left");
                            RadioDirectionCheck("Slow");
                            //滚动文本
                            //第二步界面
                            TransParentRichText te = new TransParentRichText();

                            te.ScrollBars = RichTextBoxScrollBars.None;

                            te.Multiline = true;
                            te.BorderStyle = BorderStyle.None;
                            // Word wrap is off so the text stays on one line, ReadOnly keeps the
                            // preview box from being edited, and the text is cleared.
                            te.WordWrap = false;
                            te.ReadOnly = true;//只读，不形成焦点

                            te.TabIndex = tabIndex++;
                            te.Tag = media.Attributes["name"].Value;
                            te.Text = "";
                            te.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            te.Paint += new PaintEventHandler(MediaArea_Paint);
                            te.Enter += new EventHandler(te_Enter);
                            te.Leave += new EventHandler(te_Leave);
                            
                            // Unlike static text, this box is not added to selectedControlDi or
                            // StaticTextDI, so neither dictionary holds it.
                            panelControlMainCenter.Controls[0].Controls.Add(te);
                            te.BringToFront();

                            string val = media.Attributes["top"].Value;
                            te.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            te.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            te.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            te.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            // The font size is read back from the spin editor's text, just set to
                            // "40", so it is 40 scaled by offset, 19 at offset 0.479, always in
                            // Arial.
                            int val2 = Convert.ToInt32(spinEditScrollSize.Text);
                            if (isAuto)
                            {
                                te.Font = new Font("Arial", val2 > 0 ? val2 : 20, FontStyle.Regular);
                            }
                            else
                            {
                                te.Font = new Font("Arial", (int)((val2 > 0 ? val2 : 20) * offset), FontStyle.Regular);
                            }
                            // The scroll text editor gets a localized hint string, looked up by
                            // key through MainForm.GetString.
                            memoEditScrollText.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips");
                        }
                    }
                    // 时间文本
                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Model "3" is a date label and model "4" a time label. Both are
                        // LabelControls with no table, editor or dictionary entry.
                        if (media.Attributes["model"].Value == "3")
                        {
                            #region 日期文本
                            MainForm.DefaultItem.is_dateEnabled = true;
                            LabelControl lc = new LabelControl();
                            lc.BackColor = Color.Transparent;
                            // Vertical autosize lets the label grow in height to fit its text,
                            // while the width is set from the template.
                            lc.AutoSizeMode = LabelAutoSizeMode.Vertical;
                            lc.ForeColor = ColorTranslator.FromHtml(media.Attributes["color"].Value);
                            // The size attribute may carry a px suffix, which is removed, so
                            // "24px" becomes "24". Convert.ToInt32 then needs a whole number, so
                            // "24.5" throws a FormatException even though ConvertStringToDouble
                            // accepts it.
                            string fontSizeVal = media.Attributes["size"].Value;
                            fontSizeVal = fontSizeVal.Replace("px", "");
                            float fontSizeValFloat = (float)Utilities.ConvertStringToDouble(fontSizeVal);
                            // With a positive size the font is replaced; otherwise the label keeps
                            // its default font. A size of exactly 130 gets an extra 0.7 factor: at
                            // offset 0.479 it becomes (int)(130*0.479*0.7) = 43, while 24 becomes
                            // (int)(24*0.479) = 11.
                            if ((showWidth > 0) && (Convert.ToInt32(fontSizeVal) > 0))
                            {
                                if (isAuto)
                                {
                                    if (Convert.ToInt32(fontSizeVal) == 130)
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(fontSizeValFloat * 0.7), FontStyle.Regular);
                                    }
                                    else
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, int.Parse(fontSizeVal), FontStyle.Regular);
                                    }
                                }
                                else
                                {
                                    if (Convert.ToInt32(fontSizeVal) == 130)
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(fontSizeValFloat * offset * 0.7), FontStyle.Regular);
                                    }
                                    else
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(int.Parse(fontSizeVal) * offset), FontStyle.Regular);
                                    }
                                }
                            }
                            lc.TabIndex = tabIndex++;
                            lc.Tag = media.Attributes["name"].Value;
                            string style = media.Attributes["style"].Value;
                            // The label shows the date at load time; this method does not update
                            // it afterwards.
                            DateTime dtNow = DateTime.Now;
                            string dtTextt = dtNow.ToShortDateString();

                            // Style "1" is year-month-day with dashes, "2" uses the 年 月 日 markers,
                            // "3" adds the English DayOfWeek name such as Monday, "4" uses slashes
                            // and "5" is month/day/year. Any other style keeps the culture's short
                            // date.
                            switch (style)
                            {
                                case "1":
                                    dtTextt = dtNow.ToString("yyyy-MM-dd");
                                    break;
                                case "2":
                                    dtTextt = dtNow.ToString("yyyy年MM月dd日");
                                    break;
                                case "3":
                                    dtTextt = dtNow.ToString("yyyy年MM月dd日") + " " + dtNow.DayOfWeek.ToString();
                                    break;
                                case "4":
                                    dtTextt = dtNow.ToString("yyyy/MM/dd");
                                    break;
                                case "5":
                                    dtTextt = dtNow.ToString("MM/dd/yyyy");
                                    break;
                            }
                            lc.Text = dtTextt;
                            panelControlMainCenter.Controls[0].Controls.Add(lc);
                            lc.BringToFront();

                            string val = media.Attributes["top"].Value;
                            lc.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            lc.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            lc.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            lc.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            #endregion
                        }
                        else if (media.Attributes["model"].Value == "4")
                        {
                            // Time labels repeat the date label's sizing rules exactly, including
                            // the 0.7 factor for a size of 130.
                            MainForm.DefaultItem.is_timeEnabled = true;
                            #region 时间文本
                            LabelControl lc = new LabelControl();
                            lc.BackColor = Color.Transparent;
                            lc.AutoSizeMode = LabelAutoSizeMode.Vertical;
                            lc.ForeColor = ColorTranslator.FromHtml(media.Attributes["color"].Value);

                            string fontSizeVal = media.Attributes["size"].Value;
                            fontSizeVal = fontSizeVal.Replace("px", "");
                            float fontSizeValFloat = (float)Utilities.ConvertStringToDouble(fontSizeVal);
                            if ((showWidth > 0) && (Convert.ToInt32(fontSizeVal) > 0))
                            {
                                if (isAuto)
                                {
                                    if (Convert.ToInt32(fontSizeVal) == 130)
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(fontSizeValFloat * 0.7), FontStyle.Regular);
                                    }
                                    else
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, int.Parse(fontSizeVal), FontStyle.Regular);
                                    }
                                }
                                else
                                {
                                    if (Convert.ToInt32(fontSizeVal) == 130)
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(fontSizeValFloat * offset * 0.7), FontStyle.Regular);
                                    }
                                    else
                                    {
                                        lc.Font = new Font(lc.Font.FontFamily, (int)(int.Parse(fontSizeVal) * offset), FontStyle.Regular);
                                    }
                                }
                            }
                            lc.TabIndex = tabIndex++;
                            lc.Tag = media.Attributes["name"].Value;
                            string style = media.Attributes["style"].Value;
                            DateTime dtNow = DateTime.Now;
                            // Time styles are "1" HH:mm:ss, "2" HH:mm, and "3" and "4" with an AM
                            // or PM prefix. Any other style leaves the short date string from this
                            // line, not a time.
                            string dtTextt = dtNow.ToShortDateString();

                            switch (style)
                            {
                                case "1":
                                    dtTextt = dtNow.ToString("HH:mm:ss");
                                    break;
                                case "2":
                                    dtTextt = dtNow.ToString("HH:mm");
                                    break;
                                case "3":
                                    // HH is a 24-hour format and the hour is not converted.
                                    // Because the test is Hour <= 12, 12:30 shows as AM 12:30 and
                                    // 13:05 shows as PM 13:05.
                                    if (dtNow.Hour <= 12)
                                    {
                                        dtTextt = "AM " + dtNow.ToString("HH:mm");
                                    }
                                    else
                                    {
                                        dtTextt = "PM " + dtNow.ToString("HH:mm");
                                    }
                                    break;
                                case "4":
                                    if (dtNow.Hour <= 12)
                                    {
                                        dtTextt = "AM " + dtNow.ToString("HH:mm:ss");
                                    }
                                    else
                                    {
                                        dtTextt = "PM " + dtNow.ToString("HH:mm:ss");
                                    }
                                    break;
                            }
                            lc.Text = dtTextt;
                            panelControlMainCenter.Controls[0].Controls.Add(lc);
                            lc.BringToFront();

                            string val = media.Attributes["top"].Value;
                            lc.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            lc.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            lc.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            lc.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            #endregion
                        }
                    }
                    // Logo
                    foreach (XmlNode media in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Model "8" is the logo. It is built like an image area, with its own
                        // table, a hidden editor and a default-picture lookup.
                        if (media.Attributes["model"].Value == "8")
                        {
                            MainForm.DefaultItem.is_logoEnabled = true;
                            #region 兑现 声明

                            DataTable logoGridControl = new DataTable(tableNameFlag + "logoGridControl");
                            logoGridControl.Columns.Add("sequenceNumber", typeof(string));
                            logoGridControl.Columns.Add("previewImage", typeof(Image));
                            logoGridControl.Columns.Add("imageFile", typeof(string));
                            logoGridControl.Columns.Add("intervalTime", typeof(string));
                            logoGridControl.Columns.Add("transferIcon", typeof(Image));
                            //image
                            logoGridControl.Columns.Add("imageFileFull", typeof(string));
                            logoGridControl.Columns.Add("transferMode", typeof(int)); // 转场效果

                            MainForm.m_DataSet.Tables.Add(logoGridControl);
                            #endregion
                            #region 不需要 替换成 View

                            PictureEdit pe = new PictureEdit();

                            // The lookup ends with Properties.Resources.Temp_Logo when neither
                            // Logo.jpg file exists.
                            string templateDefaultPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Logo.jpg";
                            string currentDefaultPath = currentTemplatePath + "\\Logo.jpg";
                            if (File.Exists(currentDefaultPath))
                            {
                                pe.Image = Image.FromFile(currentDefaultPath);
                            }
                            else if (File.Exists(templateDefaultPath))
                            {
                                pe.Image = Image.FromFile(templateDefaultPath);
                            }
                            else
                            {
                                pe.Image = Properties.Resources.Temp_Logo;
                            }
                            pe.BackColor = Color.DeepSkyBlue;
                            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                            pe.TabIndex = tabIndex++;

                            pe.Properties.NullText = "Logo";
                            pe.Tag = "Logo";
                            pe.Properties.AllowFocused = false;
                            pe.Properties.ShowMenu = false;
                            pe.MouseDown += new MouseEventHandler(MediaArea_MouseDown);
                            pe.Paint += new PaintEventHandler(MediaArea_Paint);

                            panelControlMainCenter.Controls[0].Controls.Add(pe);
                            // BringToFront puts the logo above every earlier area, text included,
                            // so it stays visible wherever it overlaps them.
                            pe.BringToFront();
                            string val = media.Attributes["top"].Value;
                            pe.Top = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);
                            val = media.Attributes["left"].Value;
                            pe.Left = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["width"].Value;
                            pe.Width = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Width);
                            val = media.Attributes["height"].Value;
                            pe.Height = (int)(Utilities.ConvertStringToDouble(val.Substring(0, val.Length - 1)) / 100f * panelControlMainCenter.Controls[0].Height);

                            //image
                            XUC_MediaEditArea_Video mev = new XUC_MediaEditArea_Video();
                            xuc_list.Add(mev);
                            panelControlRightMain.Controls.Add(mev);
                            mev.Dock = DockStyle.Fill;
                            mev.Visible = false;
                            mev.Tag = pe.Tag;
                            mev.SetStyle();
                            #endregion
                        }
                    }
                    
                }
                // The document reference is dropped once all passes are done; the controls keep
                // their own Image objects.
                xmlDoc = null;
            }
            // A full garbage collection is requested on every call, including when the file was
            // missing or failed to load.
            GC.Collect();
        }

        #endregion
    }
}
