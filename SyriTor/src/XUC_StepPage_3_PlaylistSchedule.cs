/*
 * Runs the third wizard step, where programmes are put into a schedule in one of two modes. In
 * loop mode each programme is a tile in a scrollable area, five to a row, and the add tile moves
 * to the slot after the last one. In timer mode programmes go into time slots on two time-axis
 * controls placed side by side. Both modes keep their data in static state shared with other pages
 * (MainForm.scheduleItemLoadList, MainForm.m_DataSet, MainForm.plsDictionary, Utilities.dsLoop),
 * and switching mode clears the other mode's data. Opening a saved programme or schedule loads its
 * playlists through MainForm.LoadPlayList and adds them with AddLoopProgram or AddTimerProgram.
 * Init must run first, because it creates the loop table and the add tile that the other methods
 * move and count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using System.IO;
using System.Xml;
using SyriTor.PackageCore;
namespace SyriTor
{
    public partial class XUC_StepPage_3_PlaylistSchedule : DevExpress.XtraEditors.XtraUserControl
    {
        #region 属性和变量
        /// <summary>
        /// Holds a tile number that UpateCurrentThumb compares with each tile's Tag. Tiles are
        /// tagged "1", "2" and so on in the order they were added.
        /// </summary>
        public int curEditProgramNum = 0;
        /// <summary>
        /// Adds to the vertical gap when the add tile wraps to a new row: three times this radius,
        /// scaled by heightScale.
        /// </summary>
        private static int timePointRadious = 7;
        /// <summary>
        /// With 6 taken off, this gives 8 pixels, the left edge of the first tile slot. The add
        /// tile goes back to that slot whenever the loop area is cleared.
        /// </summary>
        private static int timeAxisX = 14;
              
        /// <summary>
        /// Top edge of the first row of loop tiles, before any scaling.
        /// </summary>
        private static int timeAxisY = 27;
        private static int timeOriginalPoint = timeAxisX + 23;
        #endregion
        /// <summary>
        /// Belongs to this instance and holds only the "Playlist" table built in Init. The rest of
        /// the page works with the static MainForm.m_DataSet instead.
        /// </summary>
        public DataSet m_DataSet;
        private DataSet _LoopData;
        string m_BufferFolder = MainForm.m_AppPath + "\\buffer\\";
        public DataSet LoopData
        {
            get { return _LoopData; }
            set { _LoopData = value; }
        }
        /// <summary>
        /// Counts calls to UpdateSize. The first call only records the page size as the baseline,
        /// with a scale of 1.
        /// </summary>
        int initOrUpdate;
        Point oldPoint = new Point(0, 0);
        Point newPoint = new Point(0, 0);

        /// <summary>
        /// 当前循环模式指针缩放参数
        /// </summary>
        int oldWidth = 0;
        /// <summary>
        /// Page size at the latest UpdateSize. The height leaves out the 38-pixel play-type strip
        /// at the top.
        /// </summary>
        int newWidth = 0;
        int newHeight = 0;
        int oldHeight = 0;
        /// <summary>
        /// Never below 1 after UpdateSize. Used to size and space tiles added later. UpdateSize
        /// then sets heightScale equal to it, so tiles scale evenly in both directions.
        /// </summary>
        double widthScale = 0;
        double heightScale = 0;
        Graphics g;
        /// <summary>
        /// Number of loop tiles. It is increased before each new tile is tagged, so tile n and its
        /// Utilities.dsLoop row both carry Position "n". Deleting a tile lowers the count and
        /// renumbers the later tiles, which keeps the numbers running 1..count.
        /// </summary>
        public int curAddLoopProCount = 0;
        /// <summary>
        /// InitializeComponent has to run first, because SetPanelMainStyle and Init both use the
        /// panels it creates.
        /// </summary>
        public XUC_StepPage_3_PlaylistSchedule()
        {
            InitializeComponent();
            // Turns on user painting and double buffering, and has ResizeRedraw repaint the whole
            // control on every resize.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.UpdateStyles();
            SetPanelMainStyle();
            Init();
        }
        System.Drawing.Font timeFont;
        SolidBrush timeHeadBrush;
        SolidBrush timeBrush;
        /// <summary>
        /// The add tile. Its "LoopAdd" Tag is how every clearing loop finds it and keeps it while
        /// removing tiles. Its Location always marks the slot where the next tile goes.
        /// </summary>
        PictureEdit peProLoopAdd;
        /// <summary>
        /// Clips the main panel to a rounded rectangle (radius 5) the size of one container page.
        /// The region starts empty, so only the area inside the path stays visible. ReUpdate calls
        /// this again so the clip follows a new page size.
        /// </summary>
        private void SetPanelMainStyle()
        {
            System.Drawing.Region region = new System.Drawing.Region();
            region.MakeEmpty();
            GraphicsPath path = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 5);
            region.Union(path);
            this.panelControlMain.Region = region;
        }
        /// <summary>
        /// Puts the add tile back to the plain image size of loopAdd, undoing any scaling.
        /// </summary>
        public void SetAddBtnSize()
        {
            peProLoopAdd.Size = new System.Drawing.Size(Properties.Resources.loopAdd.Width, Properties.Resources.loopAdd.Height);

        }
        private void Init()
        {
            //定时模块
            m_DataSet = new System.Data.DataSet();
            // Playlist table: an index, a thumbnail image, a start and end date, a state image, an
            // edit flag and the schedule item id.
            System.Data.DataTable playlist = new System.Data.DataTable("Playlist");

            playlist.Columns.Add("Index", typeof(string));
            playlist.Columns.Add("Shortcut", typeof(System.Drawing.Image));
            playlist.Columns.Add("StartDate", typeof(string));
            playlist.Columns.Add("EndDate", typeof(string));
            playlist.Columns.Add("State", typeof(System.Drawing.Image));
            playlist.Columns.Add("isEdit", typeof(bool));
            playlist.Columns.Add("ScheduleItemId", typeof(string));
            m_DataSet.Tables.Add(playlist);
            // Gives the radio its two captions as localised strings: loop first, then timer.
            this.xuC_RadioGroup.SetText(MainForm.GetString("XUC_StepPage_3_PlaylistSchedule.Repeat"), MainForm.GetString("XUC_StepPage_3_PlaylistSchedule"));

            //循环模块
            //整体循环数据

            Utilities.dsLoop = new DataSet("LoopList");
            // Sole table of Utilities.dsLoop, mirroring the loop tiles one row each. Position
            // equals the tile's Tag; PicPath, ScheduleItemId and TotalTime describe the programme.
            // Every add and delete updates the table and the tiles together.
            dt = new DataTable();
            dt.Columns.Add("Position", System.Type.GetType("System.String"));
            dt.Columns.Add("PicPath", System.Type.GetType("System.String"));
            dt.Columns.Add("ScheduleItemId", System.Type.GetType("System.String"));
            dt.Columns.Add("TotalTime", System.Type.GetType("System.String"));
            Utilities.dsLoop.Tables.Add(dt);

            #region 定时
            // The font family name itself comes from the language strings. The size is 14 in
            // pixels, so it doesn't follow the DPI.
            timeFont = new Font(MainForm.GetString("Template_Select.Youyuan"), 14, FontStyle.Regular, GraphicsUnit.Pixel);
            timeHeadBrush = new SolidBrush(Color.Black);
            timeBrush = new SolidBrush(Color.White);

            this.peProLoopAdd = new PictureEdit();
            this.peProLoopAdd.Tag = "LoopAdd";
            this.peProLoopAdd.Properties.ShowMenu = false;
            // A left click opens the folder picker and adds the chosen programme as a tile.
            this.peProLoopAdd.MouseClick += new MouseEventHandler(peProLoopAdd_MouseClick);
            this.peProLoopAdd.Properties.AllowFocused = false;
            this.peProLoopAdd.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            // The tile takes the size of the loopAdd image but shows selectAdd. With Clip mode
            // that image is neither stretched nor shrunk.
            this.peProLoopAdd.Size = new System.Drawing.Size(Properties.Resources.loopAdd.Width, Properties.Resources.loopAdd.Height);
            this.peProLoopAdd.BackColor = System.Drawing.Color.FromArgb(137, 136, 136);
            this.peProLoopAdd.Image = SyriTor.Properties.Resources.selectAdd;
            this.peProLoopAdd.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            // Starts in the first slot, at (8, 27).
            this.peProLoopAdd.Location = new System.Drawing.Point(timeAxisX - 6, timeAxisY);
            // Lives inside the scrollable area, so it scrolls with the tiles and counts among that
            // area's Controls.
            this.xtraScrollableControlLoop.Controls.Add(this.peProLoopAdd);
            // Each call places its button 138 pixels further left, based on how many controls the
            // strip already holds. With the strip 847 wide and only the radio in it, OpenSchedule
            // lands at x = 847 - 8 - 138 = 701; OpenProgram, added next, lands at 563.
            this.btnOpenSchedule = AddOpenButton("OpenSchedule", new EventHandler(btnOpenSchedule_Click));
            this.btnOpenProgram = AddOpenButton("OpenProgram", new EventHandler(btnOpenProgram_Click));
            // The page starts in loop mode, which matches the radio's IsLoopCheck = true.
            this.xtraScrollableControlLoop.BringToFront();
            this.xtraScrollableControlLoop.Visible = true;
            this.pnlTimer.Visible = false;
            #endregion
        }

        //数据表
        private System.Data.DataTable dt;

        /// <summary>
        /// Puts the add tile back at the first slot and scales it. A portrait programme (Horizon
        /// false) gets a tile three image heights plus 12 tall, so a 60-pixel image at scale 1
        /// gives 60*3+12 = 192.
        /// </summary>
        public void UpdateLoopAddSize()
        {
            this.peProLoopAdd.Location = new System.Drawing.Point(timeAxisX - 6, timeAxisY);//loop

            if (TemplateProperty.Horizon)
            {
                // Adding 0.5 before the int cast rounds to the nearest pixel instead of
                // truncating. At scale 1.25, a 90-pixel width becomes (int)113.0 = 113.
                this.peProLoopAdd.Size = new System.Drawing.Size((int)(Properties.Resources.loopAdd.Width * widthScale + 0.5), (int)(Properties.Resources.loopAdd.Height * heightScale + 0.5));
            }
            else
            {
                this.peProLoopAdd.Size = new System.Drawing.Size((int)(Properties.Resources.loopAdd.Width * widthScale+0.5), (int)((Properties.Resources.loopAdd.Height*3+12) * heightScale+0.5));
            }
            
        }

        /// <summary>
        /// Refreshes texts after a language change. The two buttons have to exist already, which
        /// Init ensures.
        /// </summary>
        public void ApplyLanguage()
        {
            this.xuC_ScheduleTimeAxis1.ApplyLanguage();
            this.xuC_ScheduleTimeAxis2.ApplyLanguage();
            this.btnOpenProgram.Text = MainForm.GetString("XUC_StepPage_3_PlaylistSchedule.OpenProgram");
            this.btnOpenSchedule.Text = MainForm.GetString("XUC_StepPage_3_PlaylistSchedule.OpenSchedule");
        }

        SimpleButton btnOpenProgram;
        SimpleButton btnOpenSchedule;

        /// <summary>
        /// A button at the right end of the play-type strip, left of the ones added before it.
        /// </summary>
        private SimpleButton AddOpenButton(string name, EventHandler click)
        {
            // The localised text is looked up under the button's name, so the name must match a
            // key under XUC_StepPage_3_PlaylistSchedule.
            SimpleButton button = new SimpleButton();
            button.Name = name;
            button.Text = MainForm.GetString("XUC_StepPage_3_PlaylistSchedule." + name);
            button.Size = new Size(130, 28);
            button.Location = new Point(this.pnlPlayType.Width - 8 - 138 * (this.pnlPlayType.Controls.Count), 5);
            // Anchored to the right edge, so the buttons stay at the right as the strip widens.
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.Click += click;
            this.pnlPlayType.Controls.Add(button);
            return button;
        }

        private void btnOpenProgram_Click(object sender, EventArgs e)
        {
            // Mode (1, 0) is the same one the add tile uses. The using block disposes the dialog
            // once it closes.
            using (FolderBrowserForm folder = new FolderBrowserForm(1, 0))
            {
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    OpenProgram(folder.ProgramPath);
                }
            }
        }

        private void btnOpenSchedule_Click(object sender, EventArgs e)
        {
            // Mode (1, 1), where the chosen folder is expected to hold SyriTor.sch.
            using (FolderBrowserForm folder = new FolderBrowserForm(1, 1))
            {
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    OpenSch(folder.ProgramPath + "\\SyriTor.sch");
                }
            }
        }

        /// <summary>
        /// Opens the programme saved in the folder for editing, as a new one from a template is
        /// after step 1: the schedule is cleared, step 2 is built from the programme's template
        /// (SyriTor.xml) with its ticker, then given its media (the resources of SyriTor.pls,
        /// through MainForm.resourceFileList), and shown. Saving it again writes over it.
        /// </summary>
        public void OpenProgram(string folder)
        {
            string plsFile = folder + "\\SyriTor.pls";
            // The page must sit on MainForm. The step container reached through m is used at the
            // end of the method.
            MainForm m = this.FindForm() as MainForm;
            // A folder holding no programme leaves everything as it was.
            if (!File.Exists(plsFile))
            {
                return;
            }
            // Clears the old programme, the schedule and the saved flags before loading. When the
            // load yields no item, the method still returns with that state cleared.
            ClearDataForToStart();
            // The schedule then holds just the default item, which is the programme edited on step
            // 2.
            MainForm.scheduleItemList.Clear();
            MainForm.scheduleItemList.Add(MainForm.DefaultItem);
            // Emptying the scale makes the next load count as the first one, which LoadScheduled
            // and the add-tile handler check.
            MainForm.currentScale = "";
            string thumbSig, totalTime;
            ScheduleItem item;
            MainForm.LoadPlayList(plsFile, out thumbSig, out item, out totalTime);
            if (item == null)
            {
                return;
            }
            MainForm.scheduleItemLoadList.Clear();
            // Only the ticker text and its encoding are taken from the loaded item into the
            // default item.
            MainForm.DefaultItem.ScrollingText = item.ScrollingText;
            MainForm.DefaultItem.Encoding = item.Encoding;

            XmlDocument document = new XmlDocument();
            // With no resolver, loading doesn't fetch external DTDs or entities named in the file.
            document.XmlResolver = null;
            document.Load(plsFile);
            MainForm.resourceFileList.Clear();
            bool background = false;
            // Each AreaList is matched by its name attribute against element [0] of an entry in
            // SavePackageProgressForm.AREAS. Element [2] of that entry becomes the resource's
            // AreaType.
            foreach (XmlElement areaList in document.SelectNodes("/TorranoPoster/Programme/AreaList"))
            {
                string[] area = Array.Find(SavePackageProgressForm.AREAS, a => a[0] == areaList.GetAttribute("name"));
                foreach (XmlElement resource in areaList.SelectNodes("Resource"))
                {
                    // The ticker came with the item. The first background is Bg.jpg with the
                    // static texts drawn in, which step 2 makes again from Bg.jpg and the texts.
                    if (area == null)
                    {
                        continue;
                    }
                    // Only the first Bg resource is skipped. If an area list holds two, the second
                    // is added as an ordinary file.
                    if (area[0] == "Bg" && !background)
                    {
                        background = true;
                        continue;
                    }
                    ResourceFile file = new ResourceFile();
                    file.AreaType = area[2];
                    file.Name = resource.GetAttribute("name");
                    // Each media file is taken from the opened folder itself, by its name
                    // attribute.
                    file.URL = folder;
                    file.FileFullName = folder + "\\" + file.Name;
                    file.TransMode = resource.GetAttribute("transmode");
                    file.Duration = resource.GetAttribute("duration");
                    MainForm.resourceFileList.Add(file);
                }
            }

            // Step 2 is built from the template first, then filled with media from
            // resourceFileList, which the loop above has just rebuilt.
            m.xuc_sp_container.xuc_sp_edit.AddSaveProgram(folder + "\\SyriTor.xml");
            m.xuc_sp_container.xuc_sp_edit.AddSaveProgramMedia(folder);
            // Both tags point at the opened playlist, so saving again writes to that file.
            MainForm.m_Tag = plsFile;
            MainForm.m_SelectPlsPath = plsFile;
            MainForm.currentStatus = MainForm.PlayListStatus.Opened;
            MainForm.hasSaved = true;
            MainForm.SelectType = 0;
            // Page index, status and flags are all set before the container refresh, so the
            // refresh reads the opened state.
            MainForm.pageIndex = 2;
            m.xuc_sp_container.ReUpdate();
        }

        /// <summary>
        /// Opens a saved schedule: its play mode is taken (clearing the other mode's programmes,
        /// as the radio does), the mode's programmes are cleared, and the schedule's programmes
        /// are loaded back in its order, as loop tiles or into their time slots. A programme
        /// that is missing or doesn't fit the schedule is left out, as when added by hand.
        /// </summary>
        public void OpenSch(string schFile)
        {
            // A folder holding no schedule leaves everything as it was.
            if (!File.Exists(schFile))
            {
                return;
            }
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(schFile);
            // Any mode other than "timer" means loop. That includes a missing attribute, because
            // GetAttribute returns an empty string for it.
            bool loop = document.DocumentElement.GetAttribute("mode") != "timer";
            // Only a schedule whose mode differs from the current one switches. The handler is
            // then called directly, so the switch clears the other mode as a user click would.
            if (loop != (Utilities.playModel == Utilities.PlayModel.LoopModel))
            {
                this.xuC_RadioGroup.IsLoopCheck = loop;
                this.xuC_RadioGroup.IsTimerCheck = !loop;
                this.xuC_RadioGroup.RadioCheckChange();
                xuC_RadioGroup_UserControlRadioCheckChanged(this.xuC_RadioGroup, EventArgs.Empty);
            }
            // Clears the chosen mode's programmes before the schedule's own programmes are loaded
            // in.
            OpenSchLoadPls(loop);
            // A timed schedule's slots are laid out in turn, each with its programmes.
            List<XmlElement> programmes = new List<XmlElement>(document.SelectNodes("/Schedule/Programme").Cast<XmlElement>());
            // The programmes were copied into a list so that each one matched to a slot can be
            // removed, leaving only unmatched ones for the last loop. Slots go to axis 1 while its
            // count is below 7, and to axis 2 after that.
            foreach (XmlElement slot in document.SelectNodes("/Schedule/Slot"))
            {
                (this.xuC_ScheduleTimeAxis1.CurAddTimeAxisCount < 7 ? this.xuC_ScheduleTimeAxis1 : this.xuC_ScheduleTimeAxis2).AddTimeSlot(slot.GetAttribute("begin"), slot.GetAttribute("end"));
                // FindAll returns a separate list, so removing from programmes inside the loop is
                // allowed. Matching is by begin time only: a slot beginning "08:00" takes every
                // programme whose begin is "08:00".
                foreach (XmlElement programme in programmes.FindAll(p => p.GetAttribute("begin") == slot.GetAttribute("begin")))
                {
                    LoadScheduled(programme, loop);
                    programmes.Remove(programme);
                }
            }
            // Programmes whose begin matched no slot are loaded last, in document order.
            foreach (XmlElement programme in programmes)
            {
                LoadScheduled(programme, loop);
            }
            // Recording the file lets saving the schedule write back to it.
            MainForm.m_SCHTag = schFile;
            MainForm.m_SCHStatus = MainForm.PlayListStatus.Opened;
            MainForm.hasListSaved = true;
        }

        /// <summary>
        /// One programme of an opened schedule, added as by hand: a loop tile, or into its time.
        /// </summary>
        private void LoadScheduled(XmlElement programme, bool loop)
        {
            // The path attribute is the full path of the programme's playlist file.
            string plsFile = programme.GetAttribute("path");
            string thumbSig, totalTime;
            ScheduleItem item;
            // Captured before the load, because LoadScheduled checks afterwards whether this was
            // the first programme.
            bool first = MainForm.currentScale == "";
            MainForm.LoadPlayList(plsFile, out thumbSig, out item, out totalTime);
            if (item == null)
            {
                return;
            }
            if (first)
            {
                // Here any scale other than "2" means landscape. The add-tile handler, by
                // contrast, changes Horizon only for "1" and "2".
                TemplateProperty.Horizon = MainForm.currentScale != "2";
                UpdateLoopAddSize();
            }
            if (loop)
            {
                AddLoopProgram(plsFile, thumbSig, item, totalTime);
            }
            else
            {
                AddTimerProgram(plsFile, thumbSig, item, totalTime, programme.GetAttribute("begin"), programme.GetAttribute("end"));
            }
        }

        /// <summary>
        /// Reclips and rescales after the container page has changed size.
        /// </summary>
        public void ReUpdate()
        {
            SetPanelMainStyle();
            UpdateSize();
        }
        private void UpdateSize()
        {
            double widthScaleLocation = 1;
            double heightScaleLocation = 1;
            // The first call takes the page size as both old and new, which gives scales of
            // exactly 1.
            initOrUpdate++;
            if (initOrUpdate == 1)
            {
                oldWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH;
                oldHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 38;

                newWidth = oldWidth;
                newHeight = oldHeight;
                // Integer division truncates the ratio to thousandths before scaling by 0.001.
                // From 980 to 1225 wide, 1225000/980 = 1250, giving 1.25.
                widthScale = (newWidth * 1000 / oldWidth) * 0.001;
                heightScale = (newHeight * 1000 / oldHeight) * 0.001;
            }
            else
            {
                //解决XUC_FormTopBorder_ControlPanel.cs so.WindowState != FormWindowState.Maximized && !isMax里遗留的缩放BUG
                if (XUC_FormTopBorder_ControlPanel.isMax)
                {
                    // When maximised, the previous size is taken as 980 by 490, whatever size was
                    // stored.
                    oldWidth = 980;
                    oldHeight = 490;
                }

                newWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH;
                newHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 38;

                // The location factor keeps the raw ratio, which can be below 1 when the page
                // shrinks, and existing controls are moved by it. widthScale is floored at 1 and
                // only sizes new tiles. From 1225 back to 980: 980000/1225 = 800, so the location
                // factor is 0.8 and widthScale is 1.
                widthScaleLocation = widthScale = (newWidth * 1000 / oldWidth) * 0.001;
                widthScale = widthScale > 1 ? widthScale : 1;
                //控件Y方向大小调整比例,Y方向轴长度虽然没有调整，但会影响y方向圆点的大小
                heightScaleLocation = heightScale = (newHeight * 1000 / oldHeight) * 0.001;
                heightScale = heightScale > 1 ? heightScale : 1;
                oldWidth = newWidth;
                oldHeight = newHeight;
            }
            widthScale = widthScale > 1 ? widthScale : 1;
            heightScale = heightScale > 1 ? heightScale : 1;
            // Height follows width so tiles keep their proportions. Both values are published to
            // Utilities for other controls.
            heightScale = widthScale;
            Utilities.scheduleWidthScale = widthScale;
            Utilities.scheduleHeightScale = heightScale;
            // Scrolling to the top first means control locations are measured from the unscrolled
            // origin while they are rescaled.
            this.xtraScrollableControlLoop.VerticalScroll.Value = 0;
            foreach (Control ct in this.xtraScrollableControlLoop.Controls)
            {
                // Loop-area controls, the add tile among them, use the width factor for both axes,
                // so a tile at (8, 27) moves to (10, 34) at 1.25.
                ct.Bounds = new Rectangle(new Point((int)(((double)(ct.Location.X * widthScaleLocation)) + 0.5), (int)(((double)(ct.Location.Y * widthScaleLocation)) + 0.5)), new Size((int)(ct.Width * widthScaleLocation + 0.5), (int)(((double)(ct.Height * widthScaleLocation)) + 0.5)));

                if (ct is XUC_AddPro)
                {
                    (ct as XUC_AddPro).UpdateSizeLocation("Horizontal", null, null);
                }
            }

            foreach (Control ct in this.pnlTimer.Controls)
            {
                // The time-axis controls use separate width and height factors, unlike the loop
                // tiles.
                ct.Bounds = new Rectangle(new Point((int)(ct.Location.X * widthScaleLocation + 0.5), (int)(ct.Location.Y * heightScaleLocation + 0.5)), new Size((int)(ct.Width * widthScaleLocation + 0.5), (int)(ct.Height * heightScaleLocation + 0.5)));
            }
            this.xuC_ScheduleTimeAxis1.UpdateSize();
            this.xuC_ScheduleTimeAxis2.UpdateSize();
        }

        /// <summary>
        /// The given table must have Position, StartTime, EndTime, IsProgram, Tag and PicPath
        /// columns. The row is returned without being added to the table.
        /// </summary>
        private DataRow CreateRowData(DataTable dt, string pos, string startT, string endT, string IsP, string tag, string picPath)
        {
            DataRow dr;
            dr = dt.NewRow();
            dr["Position"] = pos;
            dr["StartTime"] = startT;
            dr["EndTime"] = endT;
            dr["IsProgram"] = IsP;
            dr["Tag"] = tag;
            dr["PicPath"] = picPath;
            return dr;
        }
        /// <summary>
        /// 打开时间表中的节目单
        /// </summary>
        public void OpenSchLoadPls(bool loop)
        {
            string tempPath = "";
            // Keeps only the default item's playlist path. If the default item has no entry, the
            // dictionary is left as it was.
            if (MainForm.plsDictionary.TryGetValue(MainForm.DefaultItem.Id,out tempPath))
            {
                MainForm.plsDictionary.Clear();
                MainForm.plsDictionary.Add(MainForm.DefaultItem.Id, tempPath);
            }
                if (loop)
                {
                    // Scrolls back to the top so the add tile's start position is set in
                    // unscrolled coordinates.
                    this.xtraScrollableControlLoop.VerticalScroll.Value = 0;
                    // Tiles and data are cleared only when the load list holds programmes.
                    if (MainForm.scheduleItemLoadList.Count > 0)
                    {
                            curAddLoopProCount = 0;
                            MainForm.scheduleItemLoadList.Clear();

                            int countDataSetTables = MainForm.m_DataSet.Tables.Count;
                            // Walks backwards so RemoveAt doesn't shift tables that haven't been
                            // checked yet. Tables whose name contains the default item's Id stay.
                            for (int i = countDataSetTables - 1; i >= 0; i--)
                            {
                                if (!MainForm.m_DataSet.Tables[i].TableName.Contains(MainForm.DefaultItem.Id))
                                {
                                    MainForm.m_DataSet.Tables.RemoveAt(i);
                                }
                            }

                            Utilities.dsLoop.Tables[0].Rows.Clear();
                            int controlCount = this.xtraScrollableControlLoop.Controls.Count;
                            // Walks backwards for the same reason. Every control here must have a
                            // Tag ("LoopAdd" or a number), because Tag.ToString() is called on
                            // each one.
                            for (int i = controlCount - 1; i >= 0; i--)
                            {
                                if (this.xtraScrollableControlLoop.Controls[i].Tag.ToString().Equals("LoopAdd"))
                                {
                                    this.xtraScrollableControlLoop.Controls[i].Location = new Point(timeAxisX - 6, timeAxisY);
                                }
                                else
                                {
                                    this.xtraScrollableControlLoop.Controls.RemoveAt(i);
                                }
                            }
                    }
                }
                else
                {
                    MainForm m = this.FindForm() as MainForm;
                    MainForm.scheduleItemLoadList.Clear();
                    // The timer branch clears every table, the default item's included.
                    MainForm.m_DataSet.Tables.Clear();
                    Utilities.dsLoop.Tables[0].Rows.Clear();
                    // Axis 1 fills the panel and axis 2 sits just right of it, out of view until
                    // the slide in the mouse-move handler.
                    this.xuC_ScheduleTimeAxis1.Bounds = new Rectangle(new Point(0, 0), new Size(pnlTimer.Width, pnlTimer.Height));
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.xuC_ScheduleTimeAxis1.ClearData();
                    this.xuC_ScheduleTimeAxis2.ClearData();
                    m.xuc_sp_container.xuc_sp_output.ClearData();
                }
        }
        /// <summary>
        /// Replaces the tile's thumbnail after its programme was edited on step 2, and removes the
        /// old thumbnail from the buffer.
        /// </summary>
        public void UpateCurrentThumb(string thumbSig, string updateTotalTime)
        {
            // Runs only when step 2 produced a new thumbnail signature.
            if (XUC_StepPage_2_PlaylistEdit.thumbSig != XUC_StepPage_2_PlaylistEdit.previousThumbSig)
            {
                string pic = MainForm.m_AppPath + "\\buffer\\" + thumbSig + ".png";
                if (!string.IsNullOrEmpty(pic) && File.Exists(pic))
                {
                    foreach (Control ct in this.xtraScrollableControlLoop.Controls)
                    {
                        // The edited programme's tile is the one tagged with curEditProgramNum.
                        if (ct.Tag.ToString().Equals(curEditProgramNum.ToString()))
                        {
                            (ct as XUC_AddPro).pePro.Image.Dispose();
                            (ct as XUC_AddPro).UpdateSizeLocation("Horizontal", pic, updateTotalTime);
                            // With no loop rows, this leaves before previousThumbSig is updated,
                            // so the old buffer file stays.
                            if (Utilities.dsLoop.Tables[0].Rows.Count <= 0)
                            {
                                break;
                            }
                            // Only the first row with the tile's Position gets the new picture
                            // path.
                            foreach (DataRow dr in Utilities.dsLoop.Tables[0].Rows)
                            {
                                if (dr["Position"].ToString() == curEditProgramNum.ToString())
                                {
                                    dr["PicPath"] = pic;
                                    break;
                                }
                            }
           
                            // If the old thumbnail can't be deleted, a message box shows the error
                            // and the method carries on.
                            if (!string.IsNullOrEmpty(XUC_StepPage_2_PlaylistEdit.previousThumbSig))
                            {
                                try
                                {
                                    File.Delete(MainForm.m_AppPath + "\\buffer\\" + XUC_StepPage_2_PlaylistEdit.previousThumbSig + ".png");
                                }
                                catch (Exception err)
                                {
                                    System.Windows.Forms.MessageBox.Show(err.Message);
                                }
                            }
                            // The next call compares against this signature.
                            XUC_StepPage_2_PlaylistEdit.previousThumbSig = XUC_StepPage_2_PlaylistEdit.thumbSig;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 添加定时节目
        /// </summary>
        /// <param name="plsFullName"></param>
        /// <param name="thumbSig"></param>
        /// <param name="totalTime"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public void AddTimerProgram(string plsFullName, string thumbSig , ScheduleItem tempScheduleItem, string totalTime, string startTime, string endTime)
        {
            // Routing between the axes. Below 7 slots on axis 1, the programme goes to axis 1.
            // Above 7, it goes to axis 2. At exactly 7, it stays on axis 1 only when its start
            // equals the start in the first row of axis 1's last table, for example a 20:00
            // programme when that last slot starts at 20:00. This case needs that table to have a
            // row.
            if (this.xuC_ScheduleTimeAxis1.CurAddTimeAxisCount >= 7)
            {
                if (this.xuC_ScheduleTimeAxis1.CurAddTimeAxisCount == 7)
                {
                    int iTablesCount1 = this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables.Count;
                    string strStartTime1 = this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables[iTablesCount1 - 1].Rows[0]["StartTime"].ToString();
                    if (strStartTime1 == startTime)
                    {
                        this.xuC_ScheduleTimeAxis1.AddProgram(plsFullName, thumbSig, tempScheduleItem , totalTime, startTime, endTime);
                    }
                    else
                    {
                        this.xuC_ScheduleTimeAxis2.AddProgram(plsFullName, thumbSig,tempScheduleItem, totalTime, startTime, endTime);
                    }
                }
                else
                {
                    this.xuC_ScheduleTimeAxis2.AddProgram(plsFullName, thumbSig,tempScheduleItem, totalTime, startTime, endTime);
                }
            }
            else
            {
                this.xuC_ScheduleTimeAxis1.AddProgram(plsFullName, thumbSig, tempScheduleItem, totalTime, startTime, endTime);
            }

        }
        /// <summary>
        /// 添加循环节目
        /// </summary>
        /// <param name="plsFullName"></param>
        /// <param name="thumbSig"></param>
        /// <param name="totalTime"></param>
        public void AddLoopProgram(string plsFullName, string thumbSig,  ScheduleItem tempScheduleItem, string totalTime)
        {
            string pic = "";
            // The programme edited on step 2 has its thumbnail in the buffer folder (CreateThumb),
            // whether it is new, saved or opened; a loaded one has it next to its playlist file.
            if (tempScheduleItem == MainForm.DefaultItem)
            {
                // The default item's old path is removed before the new one is added, so Add never
                // meets a duplicate key.
                pic = MainForm.m_AppPath + "\\buffer\\" + thumbSig + ".png";
                if (MainForm.plsDictionary.Count > 0)
                {
                    string tempPath = "";
                    if (MainForm.plsDictionary.TryGetValue(tempScheduleItem.Id, out tempPath))
                    {
                        MainForm.plsDictionary.Remove(tempScheduleItem.Id.ToString());
                    }
                }
                MainForm.plsDictionary.Add(tempScheduleItem.Id, plsFullName);
            }
            else
            {
                pic = Utilities.GetFilePath(plsFullName) + "\\" + thumbSig + ".png";
                // An existing entry is replaced only when the new path is not null and differs. A
                // null path keeps the old one.
                if (MainForm.plsDictionary.ContainsKey(tempScheduleItem.Id))
                {
                    string tempPath = "";
                    MainForm.plsDictionary.TryGetValue(tempScheduleItem.Id, out tempPath);
                    if ((plsFullName != null) && !plsFullName.Equals(tempPath))
                    {
                        MainForm.plsDictionary.Remove(tempScheduleItem.Id.ToString());
                        MainForm.plsDictionary.Add(tempScheduleItem.Id, plsFullName);
                    }
                }
                else
                {
                    MainForm.plsDictionary.Add(tempScheduleItem.Id, plsFullName);
                }
            }
            // Without a thumbnail file no tile is added, though plsDictionary has already been
            // updated above.
            if (!string.IsNullOrEmpty(pic) && File.Exists(pic))
            {
                MainForm.hasListSaved = false;

                // Increased before use, so the first tile is tagged "1".
                curAddLoopProCount ++;
                XUC_AddPro pro = new XUC_AddPro();
                pro.UserControlPeMouseClick += new XUC_AddPro.peMouseClickHandel(xuc_proAdd_UserControlPeMouseClick);
                pro.Tag = curAddLoopProCount.ToString();
                pro.scheduleID = tempScheduleItem.Id;
                pro.scheduleName = tempScheduleItem.ScreenMode;
                // The tile takes the add tile's slot. It is wider by the scaled arrow image and
                // taller by 30 scaled pixels.
                pro.Bounds = new Rectangle(peProLoopAdd.Location, new Size((int)(peProLoopAdd.Width + Properties.Resources.loopArrow.Width * widthScale + 0.5), (int)(peProLoopAdd.Height + 30 * heightScale + 0.5)));
                pro.UpdateSizeLocation("Horizontal", pic, totalTime);
                this.xtraScrollableControlLoop.Controls.Add(pro);
                DataRow dr = dt.NewRow();
                

                dr["Position"] = curAddLoopProCount.ToString();
                dr["PicPath"] = pic;
                dr["ScheduleItemId"] = tempScheduleItem.Id;
                dr["TotalTime"] = totalTime;
                dt.Rows.Add(dr);
                // Every fifth tile ends a row. The add tile goes back to the left and down by its
                // height plus (int)(7*3*heightScale + 8), which is 29 at scale 1. Otherwise it
                // moves right by its width plus 28 scaled pixels.
                if (curAddLoopProCount % 5 == 0)
                {
                    this.peProLoopAdd.Location = new Point((int)((timeAxisX - 6) * widthScale + 0.5), peProLoopAdd.Location.Y + peProLoopAdd.Height + (int)(timePointRadious * heightScale * 3 + 8));
                }
                else
                {
                    this.peProLoopAdd.Location = new Point(peProLoopAdd.Location.X + peProLoopAdd.Width + (int)(28 * widthScale + 0.5), peProLoopAdd.Location.Y);
                }
                MainForm m = this.FindForm() as MainForm;
                // The output step refreshes its loop summary from the updated table.
                m.xuc_sp_container.xuc_sp_output.UpdateLoopInfo();
            }
        }
        /// <summary>
        /// Used when a template is first loaded. It returns the page to an empty loop mode and
        /// keeps only the default programme's playlist path.
        /// </summary>
        public void ClearDataForFirstLoadTemplate()
        {
            if (MainForm.plsDictionary.Count > 0)
            {
                string tempPath = "";
                if (MainForm.plsDictionary.TryGetValue(MainForm.DefaultItem.Id, out tempPath))
                {
                    MainForm.plsDictionary.Clear();
                    MainForm.plsDictionary.Add(MainForm.DefaultItem.Id, tempPath);
                }
            }
            // In timer mode the radio is set to loop and the page is switched here, without going
            // through the radio handler.
            if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                MainForm m = this.FindForm() as MainForm;
                this.xtraScrollableControlLoop.Visible = true;           
                this.xuC_RadioGroup.IsLoopCheck = true;
                this.xuC_RadioGroup.RadioCheckChange();
                this.pnlTimer.Visible = false;
                Utilities.playModel = Utilities.PlayModel.LoopModel;
                // Timer data is cleared only when the load list or axis 1's tables hold something.
                if (MainForm.scheduleItemLoadList.Count > 0 || this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables.Count > 0 || this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables.Count > 0)
                {
                    MainForm.scheduleItemLoadList.Clear();

                    int countDataSetTables = MainForm.m_DataSet.Tables.Count;
                    for (int i = countDataSetTables - 1; i >= 0; i--)
                    {
                        if (!MainForm.m_DataSet.Tables[i].TableName.Contains(MainForm.DefaultItem.Id))
                        {
                            MainForm.m_DataSet.Tables.RemoveAt(i);
                        }
                    }
                    Utilities.dsLoop.Tables[0].Rows.Clear();
                    this.xuC_ScheduleTimeAxis1.ClearData();
                    this.xuC_ScheduleTimeAxis2.ClearData();
                    m.xuc_sp_container.xuc_sp_output.ClearData();
                }
            }
            else
            {
                // In loop mode all tiles go and the add tile returns to (8, 27). The
                // Utilities.dsLoop rows are cleared to match.
                curAddLoopProCount = 0;
                Utilities.dsLoop.Tables[0].Rows.Clear();
                int controlCount = this.xtraScrollableControlLoop.Controls.Count;
                for (int i = controlCount - 1; i >= 0; i--)
                {
                    if (this.xtraScrollableControlLoop.Controls[i].Tag.ToString().Equals("LoopAdd"))
                    {
                        this.xtraScrollableControlLoop.Controls[i].Location=new Point(timeAxisX-6,timeAxisY);
                    }
                    else
                    {
                        this.xtraScrollableControlLoop.Controls.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// Resets everything to a new, unsaved programme: paths, saved flags, tags and status, plus
        /// the current mode's programmes.
        /// </summary>
        public void ClearDataForToStart()
        {
            MainForm.plsDictionary.Clear();
            // Clear removes every row of the loop table, the same as the Rows.Clear calls
            // elsewhere.
            Utilities.dsLoop.Tables[0].Clear();
            MainForm.hasSaved = false;
            MainForm.hasListSaved = false;
            MainForm.m_Tag = null;
            MainForm.m_SCHTag = null;
            MainForm.currentStatus = MainForm.PlayListStatus.New;
            MainForm m = this.FindForm() as MainForm;
            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            {
                // Loop tiles are removed only when the load list is not empty.
                if (MainForm.scheduleItemLoadList.Count > 0)
                {
                    curAddLoopProCount = 0;
                    MainForm.scheduleItemLoadList.Clear();
                    MainForm.m_DataSet.Tables.Clear();
                    Utilities.dsLoop.Tables[0].Rows.Clear();
                    int controlCount = this.xtraScrollableControlLoop.Controls.Count;
                    for (int i = controlCount - 1; i >= 0; i--)
                    {
                        if (this.xtraScrollableControlLoop.Controls[i].Tag.ToString().Equals("LoopAdd"))
                        {
                            this.xtraScrollableControlLoop.Controls[i].Location = new Point(timeAxisX-6,timeAxisY);
                        }
                        else
                        {
                            this.xtraScrollableControlLoop.Controls.RemoveAt(i);
                        }
                    }
                    m.xuc_sp_container.xuc_sp_output.ClearData();
                }
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                MainForm.scheduleItemLoadList.Clear();
                MainForm.m_DataSet.Tables.Clear();
                Utilities.dsLoop.Tables[0].Rows.Clear();
                // As in OpenSchLoadPls, axis 1 fills the panel and axis 2 is placed just beyond
                // it.
                this.xuC_ScheduleTimeAxis1.Bounds = new Rectangle(new Point(0, 0), new Size(pnlTimer.Width, pnlTimer.Height));
                this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                this.xuC_ScheduleTimeAxis1.ClearData();
                this.xuC_ScheduleTimeAxis2.ClearData();
                m.xuc_sp_container.xuc_sp_output.ClearData();
       
            }
            // The output page's title is refreshed in either mode.
            m.xuc_sp_container.xuc_sp_output.UpdateTitle();
        }
        #region  中间操作区域
        /// <summary>
        /// 绘制中间容器的白色圆角矩阵区域
        /// </summary>
        /// <param name="e"></param>
        private void panelControlMain_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


            // A light line along the top, then a dark rounded outline (radius 5) just inside the
            // panel and a light one (radius 6) a pixel outside it.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, panelControlMain.Width, 1);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, panelControlMain.Width - 1, panelControlMain.Height - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, panelControlMain.Width + 3, panelControlMain.Height), 6));
        }

        /// <summary>
        /// Only a left click adds a programme. Other buttons do nothing.
        /// </summary>
        private void peProLoopAdd_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FolderBrowserForm dcfl = new FolderBrowserForm(1, 0);
                if (dcfl.ShowDialog() == DialogResult.OK)
                {
                    // Each programme folder holds its playlist as SyriTor.pls.
                    string playlistName = (dcfl.ProgramPath + "\\" + "SyriTor.pls");
                    string name = "";
                    string pic = "";
                    ScheduleItem item = null;
                    string curProTotalTime = "00:00:00";
                    bool firstLoop = false;
                    // An empty scale means no programme has set the orientation yet.
                    if (MainForm.currentScale == "")
                    {
                        firstLoop = true;
                    }
                    MainForm.LoadPlayList((dcfl.ProgramPath + "\\" + "SyriTor.pls"), out name, out item, out curProTotalTime);
                    if (firstLoop)
                    {
                        // Only scales "1" and "2" change the orientation. Any other value keeps
                        // the current one, and the add tile is still resized.
                        if (MainForm.currentScale == "1")
                        {
                            TemplateProperty.Horizon = true;
                        }
                        else if (MainForm.currentScale == "2")
                        {
                            TemplateProperty.Horizon = false;
                        }
                        UpdateLoopAddSize();
                    }
                    // The thumbnail is expected in the programme folder, named after the signature
                    // the load returned.
                    pic = dcfl.ProgramPath + "\\" + name + ".png";
                    if (!string.IsNullOrEmpty(pic) && File.Exists(pic))
                    {
                        MainForm.hasListSaved = false;
                        curAddLoopProCount++;
                        // The sender is the add tile, which this handler moves to the next slot.
                        PictureEdit pe = sender as PictureEdit;
                        XUC_AddPro pro = new XUC_AddPro();
                        pro.UserControlPeMouseClick += new XUC_AddPro.peMouseClickHandel(xuc_proAdd_UserControlPeMouseClick);
                        pro.Tag = curAddLoopProCount.ToString();
                        pro.scheduleID = item.Id;
                        pro.scheduleName = item.ScreenMode;
                        // Same tile size rule as AddLoopProgram: the add tile plus the scaled
                        // arrow width, and 30 scaled pixels taller.
                        pro.Bounds = new Rectangle(pe.Location, new Size((int)(pe.Width + Properties.Resources.loopArrow.Width * widthScale + 0.5), (int)(pe.Height + 30 * heightScale + 0.5)));
                        pro.UpdateSizeLocation("Horizontal", pic, curProTotalTime);
                        this.xtraScrollableControlLoop.Controls.Add(pro);
                        DataRow dr = dt.NewRow();
                        dr["Position"] = curAddLoopProCount.ToString();
                        dr["PicPath"] = pic;
                        dr["ScheduleItemId"] = item.Id;
                        dr["TotalTime"] = curProTotalTime;
                        dt.Rows.Add(dr);
                        //一屏显示五个帧
                        if (curAddLoopProCount % 5 == 0)
                        {
                            //第2,3行加大间距
                            pe.Location = new Point((int)((timeAxisX - 6) * widthScale + 0.5), pe.Location.Y + pe.Height + (int)(timePointRadious * heightScale * 3 + 0.5) + 30);
                        }
                        else
                        {
                            // Moves right by the tile's own width plus a 28-pixel gap. Wrapping on
                            // every fifth tile adds 30 to the row step here, while AddLoopProgram
                            // adds 8.
                            pe.Location = new Point(pe.Location.X + pe.Width + (int)(28 * widthScale + 0.5), pe.Location.Y);
                        }
                        // The indexer adds or overwrites the entry, so a programme added twice
                        // just keeps its latest path.
                        MainForm.plsDictionary[item.Id] = playlistName;
                        MainForm m = this.FindForm() as MainForm;
                        m.xuc_sp_container.xuc_sp_output.UpdateLoopInfo();
                        MainForm.hasListSaved = false;
                    }
                }
            }
        }
        /// <summary>
        /// DelOrPlay 0 asks before deleting the tile. DelOrPlay 1 opens a preview of its programme.
        /// </summary>
        private void xuc_proAdd_UserControlPeMouseClick(object sender, EventArgs e)
        {
            XUC_AddPro proAdd = sender as XUC_AddPro;
            string scheduleID = proAdd.scheduleID;
            string scheduleName = proAdd.scheduleName;
            string tag = proAdd.Tag.ToString();
            if (proAdd.DelOrPlay == 0)
            {
                MessageBoxB mb = new MessageBoxB(MainForm.GetString("XUC_StepPage_3_PlaylistSchedule.DeleteProgram"), MainForm.GetString("Tips"), 0);
                if (mb.ShowDialog() == DialogResult.OK)
                {
                    MainForm.hasListSaved = false;
                    Control findCtr = null;
                    Control findAddCtr = null;
                    // Scratch control that holds one Tag and Location during each swap.
                    Control tempCtr = new Control();
                    int controlCount = this.xtraScrollableControlLoop.Controls.Count;
                    // The add tile comes first in the list because Init adds it before any tile,
                    // so it reaches the last tile's slot before the matched tile is found. That
                    // slot becomes free once the later tiles shift back.
                    for (int i = 0; i < controlCount; i++)
                    {
                        findAddCtr = this.xtraScrollableControlLoop.Controls[i];
                        if ("LoopAdd".Equals(findAddCtr.Tag.ToString()))
                        {
                            findCtr = findAddCtr;
                            findCtr.Location = this.xtraScrollableControlLoop.Controls[controlCount - 1].Location;
                        }
                        else if (tag.Equals(findAddCtr.Tag.ToString()))
                        {
                            // Swaps the matched control with each later one in turn. Every later
                            // tile takes the Tag and Location of the one before it, and the
                            // matched control ends with the last ones. Deleting "2" of "1".."4":
                            // tile 3 becomes "2" in slot 2, tile 4 becomes "3" in slot 3.
                            for (int j = i; j < controlCount - 1; j++)
                            {
                                tempCtr.Tag = this.xtraScrollableControlLoop.Controls[i].Tag;
                                tempCtr.Location = this.xtraScrollableControlLoop.Controls[i].Location;

                                this.xtraScrollableControlLoop.Controls[i].Tag = this.xtraScrollableControlLoop.Controls[j + 1].Tag;
                                this.xtraScrollableControlLoop.Controls[i].Location = this.xtraScrollableControlLoop.Controls[j + 1].Location;

                                this.xtraScrollableControlLoop.Controls[j+1].Tag = tempCtr.Tag;
                                this.xtraScrollableControlLoop.Controls[j+1].Location = tempCtr.Location;
                            }
                            break;
                        }
                    }
                    // After the break this holds the matched control, which now carries the last
                    // Tag and slot, so removing it leaves the numbers running 1..n-1.
                    if (findAddCtr != null)
                    {
                        this.xtraScrollableControlLoop.Controls.Remove(findAddCtr);
                        curAddLoopProCount--;

                        // Only the first load-list entry with the programme's Id is removed,
                        // together with its playlist path.
                        for (int i = 0; i < MainForm.scheduleItemLoadList.Count; i++)
                        {
                            if (scheduleID.Equals(MainForm.scheduleItemLoadList[i].Id))
                            {
                                MainForm.scheduleItemLoadList.RemoveAt(i);
                                MainForm.plsDictionary.Remove(scheduleID);
                                break;
                            }
                        }

                        int count = MainForm.m_DataSet.Tables.Count;
                        string defaultScheduleId = MainForm.DefaultItem.Id;
                        // The default item's tables stay. Other tables whose name contains the
                        // deleted Id are removed, walking backwards.
                        if (!scheduleID.Equals(defaultScheduleId))
                        {
                            for (int j = count - 1; j >= 0; j--)
                            {
                                if (!MainForm.m_DataSet.Tables[j].TableName.Contains(defaultScheduleId) && MainForm.m_DataSet.Tables[j].TableName.Contains(scheduleID))
                                {
                                    MainForm.m_DataSet.Tables.RemoveAt(j);
                                }
                            }
                        }

                        DataRow findDr=null;
                        string tempIndex = null;
                        int drRowCount = dt.Rows.Count;
                        // The same shift on Position alone. With rows "1".."4" and "2" deleted,
                        // the found row ends holding "4" and is removed, and the rows after it
                        // become "2" and "3".
                        for (int i = 0; i < drRowCount; i++)
                        {
                            string drPosition = dt.Rows[i]["Position"].ToString();
                            if (tag.Equals(drPosition))
                            {
                                findDr = dt.Rows[i];
                                for (int j = i; j < drRowCount - 1; j++)
                                {
                                    tempIndex = dt.Rows[i]["Position"].ToString();

                                    dt.Rows[i]["Position"] = dt.Rows[j + 1]["Position"].ToString();
                                    dt.Rows[j + 1]["Position"] = tempIndex;
                                }
                                break;
                            }
                        }
                        if (findDr != null)
                        {
                            dt.Rows.Remove(findDr);
                            MainForm m = this.FindForm() as MainForm;
                            m.xuc_sp_container.xuc_sp_output.UpdateLoopInfo();
                        }
                    }
                    // Once only the add tile remains and the schedule list is empty, the scale is
                    // emptied so the next programme sets the orientation again.
                    if (this.xtraScrollableControlLoop.Controls.Count == 1 && MainForm.scheduleItemList.Count == 0)
                    {
                        MainForm.currentScale = "";
                    }
                }
            }
            else if (proAdd.DelOrPlay == 1)
            {
                ScheduleItem si = null;
                foreach (var item in MainForm.scheduleItemLoadList)
                {
                    if (item.Id == scheduleID)
                    {
                        si = item;
                        break;
                    }
                }
                // The programme being edited isn't in the load list, so its Id leads to the
                // default item instead.
                if (si == null && scheduleID == MainForm.DefaultItem.Id)
                {
                    // The tile of the programme being edited is not in the load list.
                    si = MainForm.DefaultItem;
                }
                bool play=false;
                // PreviewForm reports through play whether there is anything to show.
                PreviewForm dv = new PreviewForm(si, MainForm.m_DataSet, out play);
                if (play)
                {
                    dv.ShowDialog(this);
                    // Setting TopMost on and then off brings the main form back to the front after
                    // the preview closes.
                    this.FindForm().TopMost = true;
                    this.FindForm().TopMost = false;
                }   
            }

        }
        #endregion
        private void xuC_RadioGroup_UserControlRadioCheckChanged(object sender, EventArgs e)
        {
            string tempPath = "";
            if (MainForm.plsDictionary.Count > 0)
            {
                tempPath = "";
                // The default item's path survives a mode switch only once it has been saved.
                // Otherwise the dictionary ends up empty.
                if (MainForm.plsDictionary.TryGetValue(MainForm.DefaultItem.Id, out tempPath))
                {
                    MainForm.plsDictionary.Clear();
                    if (MainForm.hasSaved)
                    {
                        MainForm.plsDictionary.Add(MainForm.DefaultItem.Id, tempPath);
                    }
                }
            }
            MainForm m = this.FindForm() as MainForm;
            // Each branch runs only when the radio differs from the current mode, so a repeated
            // event for the same mode changes nothing.
            if (this.xuC_RadioGroup.IsLoopCheck && Utilities.playModel != Utilities.PlayModel.LoopModel)
            {
                    this.xtraScrollableControlLoop.Visible = true;
                    this.pnlTimer.Visible = false;
                    Utilities.playModel = Utilities.PlayModel.LoopModel;
                    // Timer data is cleared only when the load list or axis 1's tables hold
                    // something.
                    if (MainForm.scheduleItemLoadList.Count > 0 || this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables.Count > 0 || this.xuC_ScheduleTimeAxis1.dsTimeAxis.Tables.Count > 0)
                    {
                        MainForm.scheduleItemLoadList.Clear();
                        int countDataSetTables = MainForm.m_DataSet.Tables.Count;
                        for (int i = countDataSetTables - 1; i >= 0; i--)
                        {
                            if (!MainForm.m_DataSet.Tables[i].TableName.Contains(MainForm.DefaultItem.Id))
                            {
                                MainForm.m_DataSet.Tables.RemoveAt(i);
                            }
                        }
                        Utilities.dsLoop.Tables[0].Rows.Clear();
                        this.xuC_ScheduleTimeAxis1.ClearData();
                        this.xuC_ScheduleTimeAxis2.ClearData();
                        m.xuc_sp_container.xuc_sp_output.ClearData();
                    }
            }
            else if (this.xuC_RadioGroup.IsTimerCheck && Utilities.playModel != Utilities.PlayModel.TimerModel)//timer
            {
                    Utilities.playModel = Utilities.PlayModel.TimerModel;
                    this.xtraScrollableControlLoop.Visible = false;
                    this.pnlTimer.Visible = true;
                    // Both axes are sized to the panel and updated before axis 2 is set just right
                    // of axis 1, outside the visible area.
                    this.xuC_ScheduleTimeAxis1.Bounds = new Rectangle(new Point(0, 0), new Size(pnlTimer.Width, pnlTimer.Height));
                    this.xuC_ScheduleTimeAxis1.UpdateSize();
                    this.xuC_ScheduleTimeAxis2.Bounds = new Rectangle(new Point(0, 0), new Size(pnlTimer.Width, pnlTimer.Height));
                    this.xuC_ScheduleTimeAxis2.UpdateSize();
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    // Loop tiles and their data are cleared only when the load list holds
                    // programmes. The add tile goes back to (8, 27).
                    if (MainForm.scheduleItemLoadList.Count > 0)
                    {
                            curAddLoopProCount = 0;
                            MainForm.scheduleItemLoadList.Clear();

                            int countDataSetTables = MainForm.m_DataSet.Tables.Count;
                            for (int i = countDataSetTables - 1; i >= 0; i--)
                            {
                                if (!MainForm.m_DataSet.Tables[i].TableName.Contains(MainForm.DefaultItem.Id))
                                {
                                    MainForm.m_DataSet.Tables.RemoveAt(i);
                                }
                            }

                            Utilities.dsLoop.Tables[0].Rows.Clear();
                            int controlCount = this.xtraScrollableControlLoop.Controls.Count;
                            for (int i = controlCount - 1; i >= 0; i--)
                            {
                                if (this.xtraScrollableControlLoop.Controls[i].Tag.ToString().Equals("LoopAdd"))
                                {
                                    this.xtraScrollableControlLoop.Controls[i].Location = new Point(timeAxisX - 6, timeAxisY);
                                }
                                else
                                {
                                    this.xtraScrollableControlLoop.Controls.RemoveAt(i);
                                }
                            }
                    }
            }
            // Refreshed after either switch so the output page shows the current mode.
            m.xuc_sp_container.xuc_sp_output.UpdateTitle();
        }

        private void xuC_ScheduleTimeAxis1_UserControlTimeAxisMouseMove(object sender, EventArgs e)
        {
            XUC_ScheduleTimeAxis scheduleTimeAxis = sender as XUC_ScheduleTimeAxis;
            // Both axes report here. Their designer Tags, "1" and "2", tell them apart.
            if ("1".Equals(scheduleTimeAxis.Tag.ToString()))
            {
                // Axis 1 slides off to the left, but only when its position value is 1 and it
                // holds at least 7 slots. Its Left goes -20, -40, -60, -200, -400, -800, then
                // -pnlTimer.Width, axis 2 following at axis 1's right edge. Each Refresh paints
                // that step at once, giving a short animation.
                if (scheduleTimeAxis.MousePosition == 1 && scheduleTimeAxis.CurAddTimeAxisCount >= 7)
                {
                    this.xuC_ScheduleTimeAxis1.Left = -20;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -40;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -60;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -200;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -400;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -800;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = -pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                }
            }
            else if ("2".Equals(scheduleTimeAxis.Tag.ToString()))
            {
                // The reverse slide. Axis 1 starts a panel width to the left, comes back in steps
                // of 20, 40, 60, 200, 400 and 800 pixels, and ends at 0, with axis 2 kept just
                // right of it.
                if (scheduleTimeAxis.MousePosition == 0)
                {
                    this.xuC_ScheduleTimeAxis1.Left = 20 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 40 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 60 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 200 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 400 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 800 - pnlTimer.Width;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                    this.xuC_ScheduleTimeAxis1.Left = 0;
                    this.xuC_ScheduleTimeAxis2.Left = this.xuC_ScheduleTimeAxis1.Right;
                    this.pnlTimer.Refresh();
                }
            }
        }

    }
}
