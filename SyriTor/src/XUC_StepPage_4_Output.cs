/*
 * Implements the output step page. The prepared playlist is shown either as a loop preview or as
 * two stacked time axes, and it can then be written to removable drives or published to networked
 * terminals. Removable drives are listed at start-up and again on every DriveDetector arrival or
 * removal. The terminal list is rebuilt from the SQLite Terminal table on a tab click, on a
 * resolution choice and every 30 seconds, and the timer first marks terminals silent for over 600
 * seconds as offline. Both the save and publish actions write the playlist to ADPlaylist.GPL in
 * the buffer folder, gather each schedule item's media into a CreateCardParameter and hand it to
 * CardProgressForm. The single peHover field and the selectedType string decide how the shared
 * paint handlers draw hover highlights and the two tabs.
 */
using ChannelWe.Utilities.Logger;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using SyriTor.PackageCore;
using System.Data.SQLite;


namespace SyriTor
{    
    public partial class XUC_StepPage_4_Output : DevExpress.XtraEditors.XtraUserControl
    {
        #region 常量
        // pictureEditTemplate坐标偏移常量
        private int previewPlayWH = 30;
        private int previewDelWH = 20;

        //当前页类型 USB 终端
        private string selectedType = "USB";
        /// <summary>
        /// Drive roots ticked in the USB list, refilled on each Save to USB click; during
        /// publishing it instead holds only the FTPServer folder. SelectedDisks returns this same
        /// list object, not a copy.
        /// </summary>
        private List<string> m_SelectedDisks = new List<string>();
        /// <summary>
        /// Prefix for resource keys read through MainForm.GetString; for example the drive checkbox
        /// caption is looked up with the key XUC_StepPage_4_Output.checkEditAllRemovableDisk.
        /// </summary>
        private string m_LanguagePrefix = "XUC_StepPage_4_Output.";

        /// <summary>
        /// timeOriginalPoint is computed from timeAxisY once, during static initialisation, so it
        /// is 22 and does not follow later changes to timeAxisY.
        /// </summary>
        static private int timeAxisY = 10;
        static private int timeOriginalPoint = timeAxisY + 12;

        // 下方节目单list数据集
        DataSet dsUSB = new DataSet();
        #endregion

        #region

        /// <summary>
        /// Side in pixels of the play icon drawn centred on a hovered thumbnail by picPro_Paint.
        /// The click target in picPro_MouseClick is the 30-pixel previewPlayWH square, so the hit
        /// area is slightly smaller than the icon.
        /// </summary>
        private int playIconRadius = 32;

        /// <summary>
        /// Public and static, so these tags are shared by every instance of the page. The
        /// select-all handlers store here the Tag of the drive or terminal they are about to
        /// change, and the per-item check handlers compare each list entry's Tag against it.
        /// </summary>
        public static string currentChangeDriverTag = "";
        public static string currentChangeTerminalTag = "";
        #endregion

        #region 字段
        private int checkStateCount;
        private bool isChecked;
        /// <summary>
        /// Created in InitData; its arrival and removal events both rebuild the whole drive list
        /// through LoadAllRemovableDisk.
        /// </summary>
        private DriveDetector m_RemovableDiskDetector;
        /// <summary>
        /// The one PictureEdit currently under the mouse, shared by the thumbnails, the large
        /// preview and the search and resolution buttons. Each paint handler draws its highlight
        /// only when its sender equals this field, so at most one control is highlighted at a time.
        /// </summary>
        private PictureEdit peHover;
        private Graphics g;
        /// <summary>
        /// The font and the two brushes are created once in InitData; the font family comes from
        /// the Template_Select.Youyuan resource string at 14 pixels.
        /// </summary>
        private Font timeFont;
        private SolidBrush timeHeadBrush;
        private SolidBrush timeBrush;

        /// <summary>
        /// Matches AddTerminalInfo so that a call from a non-UI thread can be re-posted through
        /// Control.Invoke with the same five arguments.
        /// </summary>
        private delegate void AddTerminal(int index, string clientIP, string SN, string clientName, string clientScreen);
        /// <summary>
        /// Same role for pictureEditSearch_MouseClick, which the timer calls from a worker thread.
        /// </summary>
        private delegate void pictureEditSearchMouseClick(object sender, MouseEventArgs e);
        #endregion

        #region 构造函数
        // 构造函数
        public XUC_StepPage_4_Output()
        {
            // InitializeComponent must run first, because InitData and SetStyle read and change
            // the designer's controls. InitData also simulates a left click on the USB tab, so the
            // page opens on the drive list.
            InitializeComponent();
            InitData();
            SetStyle();
            lblToTerminalTitle.Visible = true;
            // Runs after InitData, so the localized button images, tooltips and loop/timer
            // visibility replace what the designer and InitData set.
            ApplyLanguage();
            // No SynchronizingObject is set on this System.Timers.Timer, so Elapsed fires on a
            // thread-pool thread. timer1_Elapsed therefore does only database work directly and
            // reaches the UI through pictureEditSearch_MouseClick, which marshals itself with
            // Invoke.
            this.timer1 = new System.Timers.Timer();
            // 创建一个30秒的定时器
            this.timer1.Interval = 30000;
            // The first tick comes 30 seconds after construction, and since AutoReset defaults to
            // true the timer repeats every 30 seconds until stopped.
            this.timer1.Elapsed += new ElapsedEventHandler(this.timer1_Elapsed);
            //启动定时器
            this.timer1.Start(); 
        }
        #endregion

        #region 遍历查询终端状态
        private System.Timers.Timer timer1;
        /// <summary>
        /// Reads every Terminal row and collects the serial numbers whose heartbeat is stale,
        /// together with their State. Every collected terminal except those with State 3 or 6 is
        /// updated to Online=0, State=1, and the visible terminal list is then rebuilt. Any
        /// exception from these steps, including the rebuild, is written to the console.
        /// </summary>
        private void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // A fresh connection is opened on each tick, and the using block disposes it even
                // if a later step throws.
                using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
                {
                    cnn.Open();
                    SQLiteCommand cmd = cnn.CreateCommand();
                    cmd.CommandText = "select SN_MACHINE,HeartbeatTime,State from Terminal";
                    SQLiteDataReader sqliteDataReader = cmd.ExecuteReader();
                    // Keyed by SN_MACHINE. A second stale row with the same serial makes Add
                    // throw, which the per-row catch absorbs, so the first State seen for that
                    // serial is kept.
                    Dictionary<string, int> sns = new Dictionary<string, int>();
                    while (sqliteDataReader.Read())
                    {
                        // Because of the per-row try, a row whose HeartbeatTime fails
                        // DateTime.Parse, or whose State cannot be cast, is skipped without
                        // stopping the scan.
                        try
                        {
                            string sn = sqliteDataReader.GetValue(0).ToString();
                            string heartbeatTime = sqliteDataReader.GetValue(1).ToString();
                            int State = (int)sqliteDataReader.GetValue(2);
                            // Rows with a null or empty heartbeat are never treated as stale.
                            if (!string.IsNullOrEmpty(heartbeatTime))
                            {
                                DateTime tpn = DateTime.Parse(heartbeatTime);
                                // Whole seconds since the heartbeat, truncated by the int cast.
                                // Example: a heartbeat 10 min 30 s ago gives 630, which exceeds
                                // 600 and is logged and collected; exactly 600 seconds is not
                                // collected.
                                int seconds = (int)DateTime.Now.Subtract(tpn).TotalSeconds;
                                if (seconds>600)
                                {
                                    String msg = string.Format("Last Heartbeat Time：{0} Current Time：{1} SN_MACHINE:{2} seconds:{3}", tpn.ToString(), DateTime.Now.ToString(), sn, seconds.ToString());
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, msg);
                                    sns.Add(sn,State);
                                }
                            }
                        }catch (Exception tx)
                        {
                        }
                    }
                    // The reader is closed before the same SQLiteCommand object is reused for the
                    // UPDATE statements below.
                    sqliteDataReader.Close();
                    sqliteDataReader.Dispose();
                    //更新超时终端状态
                    if (sns!=null&&0<sns.Count)
                    {
                        foreach (string sn in sns.Keys)
                        {
                            // TryGetValue cannot miss here, because sn comes from the dictionary's
                            // own keys. States 3 and 6 leave the row untouched; any other State is
                            // overwritten.
                            int tpState=0;
                            sns.TryGetValue(sn, out tpState);
                            switch (tpState)
                            {
                                case 3: break;
                                case 6: break;
                                default:
                                    // Parameters are cleared before each binding so only the
                                    // current serial is bound to @sn; each stale terminal costs
                                    // one UPDATE.
                                    cmd.CommandText = "update Terminal set Online=0,State=1 where SN_MACHINE=@sn";
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@sn", sn);
                                    cmd.ExecuteNonQuery();
                                    MainForm.m_Logger.Log(Level.Info,sn+"：Update Status ");
                                    break;
                            }                            
                        }
                    }
                    cnn.Close();
                }
                // Called after the connection is closed, so the list reflects the rows just
                // updated. Since it runs on the timer thread, the handler's InvokeRequired branch
                // moves the work to the UI thread.
                pictureEditSearch_MouseClick(null, null);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region  根据当前PlayList进行重新更新
        /// <summary>
        /// UpdateSize recomputes panelControlProFrame's bounds, then SetStyle rebuilds the rounded
        /// clip regions from the current sizes. The order matters: reversed, the preview frame
        /// would keep a region cut for its old size.
        /// </summary>
        public void ReUpdate()
        {
            UpdateSize();
            SetStyle();
        }
        #endregion

        #region 功能按钮图标
        /// <summary>
        /// Picks the Chinese or English button images by comparing the culture name exactly with
        /// zh-CN, so every other culture gets the English images. Tooltip keys are the prefix, the
        /// control name and ToolTip, for example XUC_StepPage_4_Output.pictureEditSearchToolTip.
        /// Finally both time axes and the terminal column header localize themselves.
        /// </summary>
        internal  void ApplyLanguage()
        {
            string sLanguage = MainForm.DEFAULT_CULTURE.ToString();
            if (String.Equals(sLanguage, "zh-CN"))
            {
                this.pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSB_cn;
                this.pictureEditPublish.Image = global::SyriTor.Properties.Resources.Publish_cn;
            }
            else
            {
                this.pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSB_en;
                this.pictureEditPublish.Image = global::SyriTor.Properties.Resources.Publish_en;
            }
            // If playModel is neither loop nor timer mode, both panels keep their current
            // visibility.
            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            {
                this.panelControlLoop.Visible = true;
                this.panelControlTimer.Visible = false;
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                this.panelControlLoop.Visible = false;
                this.panelControlTimer.Visible = true;
            }
            this.checkEditAllRemovableDisk.Text = MainForm.GetString(m_LanguagePrefix + checkEditAllRemovableDisk.Name);
            pictureEditAdd.ToolTip = MainForm.GetString(m_LanguagePrefix + pictureEditAdd.Name + "ToolTip");
            pictureEditSearch.ToolTip = MainForm.GetString(m_LanguagePrefix + pictureEditSearch.Name + "ToolTip");
            pictureEditPublish.ToolTip = MainForm.GetString(m_LanguagePrefix + pictureEditPublish.Name + "ToolTip");
            pictureEditSaveToUSB.ToolTip = MainForm.GetString(m_LanguagePrefix + pictureEditSaveToUSB.Name + "ToolTip");
            pictureEditResolution.ToolTip = MainForm.GetString(m_LanguagePrefix + pictureEditResolution.Name + "ToolTip");
            xuC_OupPutTimeAxis1.ApplyLanguage();
            xuC_OupPutTimeAxis2.ApplyLanguage();
            xuC_TerminalColumnHead.ApplyLanguage();//终端表头
        }
        #endregion

        #region 根据分辨率产生圆角矩形
        /// <summary>
        /// Clips five areas to rounded-corner regions of radius 5: the main panel, the preview
        /// frame, the right panel, the tab area and the two tab labels. SINGLE_PAGE_WIDTH - 378 is
        /// the width left for panelControlMain beside the 378-pixel panelControlRight docked on the
        /// right; with a page width of 853, as in the designer, that is 475. The regions depend on
        /// the controls' current sizes, so they must be rebuilt after a resize.
        /// </summary>
        private void SetStyle()
        {
            //左侧播放窗口区域
            Region pLeftRegion = new Region();
            // Starting from an empty region and unioning the path yields exactly the path's area,
            // whereas a new Region alone covers everything.
            pLeftRegion.MakeEmpty();
            GraphicsPath pLeftgp = Utilities.CreateRoundedRectanglePath
                (new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 5);
            pLeftRegion.Union(pLeftgp);
            this.panelControlMain.Region = pLeftRegion;

            //右侧预览窗口区域
            Region pRightTopRegion = new Region();
            pRightTopRegion.MakeEmpty();
            // The frame's clip is two pixels smaller than the frame in each direction.
            GraphicsPath pRightTopgp = Utilities.CreateRoundedRectanglePath
                (new Rectangle(0, 0, this.panelControlProFrame.Width - 2, this.panelControlProFrame.Height - 2), 5);
            pRightTopRegion.Union(pRightTopgp);
            this.panelControlProFrame.Region = pRightTopRegion;

            //右侧内容显示
            Region pRightRegion = new Region();
            pRightRegion.MakeEmpty();
            GraphicsPath pRightgp = Utilities.CreateRoundedRectanglePath
                (new Rectangle(0, 0, this.panelControlRightMain.Width, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 5);
            pRightRegion.Union(pRightgp);
            this.panelControlRightMain.Region = pRightRegion;


            //右侧内容显示 USB 和 TERMINAL两个widget
            Region pRightBotRegion = new Region();
            pRightBotRegion.MakeEmpty();
            // Only the top corners are rounded here and on the two tab labels, so their bottom
            // corners stay square where they meet the lists below.
            GraphicsPath pRightBotgp = Utilities.CreateTopRoundedRectanglePath
                (new Rectangle(0, 0, this.panelControlUSBandTerminal.Width - 2, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2), 5);
            pRightBotRegion.Union(pRightBotgp);
            this.panelControlUSBandTerminal.Region = pRightBotRegion;

            //USB小块
            Region pTopUSBRegion = new Region();
            pTopUSBRegion.MakeEmpty();
            GraphicsPath pTopUSBgp = Utilities.CreateTopRoundedRectanglePath
                (new Rectangle(0, 0, this.lblToUSBTitle.Width, this.lblToUSBTitle.Height), 5);
            pTopUSBRegion.Union(pTopUSBgp);
            this.lblToUSBTitle.Region = pTopUSBRegion;

            //TERMINAL小块
            Region pTopTRegion = new Region();
            pTopTRegion.MakeEmpty();
            GraphicsPath pTopTgp = Utilities.CreateTopRoundedRectanglePath
                (new Rectangle(0, 0, this.lblToTerminalTitle.Width, this.lblToTerminalTitle.Height), 5);
            pTopTRegion.Union(pTopTgp);
            this.lblToTerminalTitle.Region = pTopTRegion;
        }
        #endregion


        #region 初始化数据
        // 初始化数据
        private void InitData()
        {
            // Creates the drawing resources, sets loop/timer visibility from Utilities.playModel,
            // wires the drive detector and fills the drive list. It then fakes a left mouse-down
            // on the USB tab, so selectedType is USB and the USB panel is on top.
            timeFont = new Font(MainForm.GetString("Template_Select.Youyuan"), 14, FontStyle.Regular, GraphicsUnit.Pixel);
            timeHeadBrush = new SolidBrush(Color.Black);
            timeBrush = new SolidBrush(Color.White);

            if (Utilities.dsLoop != null && 0 < Utilities.dsLoop.Tables.Count)
            {
                DataTable dt = Utilities.dsLoop.Tables[0];
            }

            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            {
                this.panelControlLoop.Visible = true;
                this.panelControlTimer.Visible = false;
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                this.panelControlLoop.Visible = false;
                this.panelControlTimer.Visible = true;
            }
            // Both handlers are subscribed before the first LoadAllRemovableDisk call below.
            m_RemovableDiskDetector = new DriveDetector();
            m_RemovableDiskDetector.DeviceArrived+=new DriveDetector.DriveDetectorEventHandler(m_RemovableDiskDetector_DeviceArrived);
            m_RemovableDiskDetector.DeviceRemoved += new DriveDetector.DriveDetectorEventHandler(m_RemovableDiskDetector_DeviceRemoved);

            // 加载所有可移动磁盘
            LoadAllRemovableDisk();

            // 默认打开USB视图
            MouseEventArgs e = new MouseEventArgs(
                System.Windows.Forms.MouseButtons.Left, 1, lblToUSBTitle.Location.X, 
                lblToUSBTitle.Location.Y, 0);
            // The handler acts only on the left button, so the synthetic event must carry
            // MouseButtons.Left; its coordinates are never read.
            this.lblToUSBTitle_MouseDown(this.lblToUSBTitle, e);
        }
        #endregion

        #region 获取USB盘列表
        //获取USB盘符列表
        internal List<string> SelectedDisks
        {
            get
            {
                return m_SelectedDisks;
            }
        }
        #endregion

        #region 检测硬盘插拔
        //插入硬盘事件
        internal void m_RemovableDiskDetector_DeviceArrived(object sender, DriveDetector.DriveDetectorEventArgs e)
        {
            // 加载USB盘
            LoadAllRemovableDisk();
        }
        //拔出硬盘事件
        internal void m_RemovableDiskDetector_DeviceRemoved(object sender, DriveDetector.DriveDetectorEventArgs e)
        {
            // 加载USB盘
            LoadAllRemovableDisk();
        }

        /// <summary>
        /// Rebuilds the USB list from scratch on each call. Ticks set on individual drives are
        /// therefore lost, and each new entry takes its initial state from the select-all checkbox.
        /// </summary>
        private void LoadAllRemovableDisk()
        {
            // 清空当前盘符
            xtraScrollableControlUSB.Controls.Clear();           
            DriveInfo[] dis = DriveInfo.GetDrives();

            #region 检测硬盘，把可移动硬盘进行列表显示
            // Writes the select-all state into the shared isChecked field, which
            // usbControl_UserControlCheckChanged also writes. The two branches below differ only
            // in the bool passed to UpdateUSB.
            isChecked = this.checkEditAllRemovableDisk.Checked;
            
            // IsReady is tested before DriveFormat because reading the format of a drive that is
            // not ready throws. Removable drives that are not ready are still listed.
            foreach (DriveInfo diskInfo in dis)
            {
                // Drives that Windows reports as Removable are listed, and vfat cards, which Mono on
                // Linux reports as Fixed with the format "msdos".
                if (diskInfo.DriveType == DriveType.Removable || (diskInfo.IsReady && diskInfo.DriveFormat == "msdos"))
                {
                    // The card writer appends folder names to the root, so it ends in a separator
                    // ("E:\", "/media/card/").
                    string driverName = diskInfo.Name.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!diskInfo.IsReady)
                    {
                        // 磁盘暂时未找到
                        string diskTips=MainForm.GetString(m_LanguagePrefix+"DiskTips");
                    }

                    // Tag holds the normalized root, for example E:\ on Windows; the select-all
                    // handler copies it into currentChangeDriverTag.
                    XUC_USB usbControl = new XUC_USB();
                    usbControl.Tag = driverName;
                    usbControl.UserControlCheckChanged += new XUC_USB.CheckChangeHandle(usbControl_UserControlCheckChanged);
                    usbControl.Dock = DockStyle.Top;
                    if (isChecked)
                    {
                        usbControl.UpdateUSB(driverName, true,driverName);
                    }
                    else
                    {
                        usbControl.UpdateUSB(driverName, false,driverName);
                    }

                    this.xtraScrollableControlUSB.Controls.Add(usbControl);
                }
            }
            #endregion

        }
        #endregion

        #region 添加终端信息
        /// <summary>
        /// Adds one terminal row. Called off the UI thread, it re-invokes itself synchronously
        /// through Control.Invoke and returns, so the body below always runs on the UI thread. Tags
        /// are terminal plus the running index, for example terminal1 and terminal2, so they are
        /// unique only within one rebuild. Dock is set after the row has been added to the
        /// scrollable list.
        /// </summary>
        private void AddTerminalInfo(int index, string clientIP, string SN, string clientName, string clientScreen)
        {
            if (this.InvokeRequired)
            {
                AddTerminal f = new AddTerminal(AddTerminalInfo);
                this.Invoke(f, new object[] { index, clientIP, SN, clientName, clientScreen });
                return;
            }

            XUC_Terminal terminal = new XUC_Terminal();
            terminal.Tag = "terminal" + index.ToString();            
            terminal.UserControlCheckChanged += new XUC_Terminal.CheckChangeHandle(terminal_UserControlCheckChanged);
            terminal.UpdateTerminalInfo(clientIP, SN, clientName, clientScreen);
            this.xtraScrollableControlTerminal.Controls.Add(terminal);
            terminal.Dock = DockStyle.Top;
        }
        #endregion

        #region 更新大小
        //页面大小有可能会随屏幕分辨率进行变化
        private int oldWidth = 0, oldHeight = 0;
        /// <summary>
        /// The page area below the title bar as of the last UpdateSize call; UpdateLoopInfo and the
        /// time-axis slide read it.
        /// </summary>
        private int newWidth = 0, newHeight = 0;
        /// <summary>
        /// Counts UpdateSize calls; only the first takes the branch that sets the old and new sizes
        /// equal.
        /// </summary>
        private int initOrUpdate = 0;
        /// <summary>
        /// Kept between calls because UpdateLoopInfo reuses them to size the preview frame. If
        /// UpdateSize has not run yet, both are 0 and that frame is sized 0 by 0.
        /// </summary>
        private Double widthScale; private Double heightScale; 
        /// <summary>
        /// Rescales the controls inside panelControlTimer by the change in page area and re-centres
        /// the preview frame. Ratios use integer division before the multiplication by 0.001, so
        /// they are truncated to three decimals. Example: growing from 602 to 903 wide gives
        /// 903000/602 = 1500, a ratio of 1.5, and growing to 700 gives 1162, a ratio of 1.162.
        /// </summary>
        private void UpdateSize()
        {
            Double widthRatio = 1.0;
            Double heightRatio = 1.0;
            initOrUpdate++;
            // First call: old and new sizes are equal, so both scales come out as exactly 1.0. The
            // ratios keep their 1.0 defaults, leaving every position unchanged.
            if (initOrUpdate == 1)
            {
                oldWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378;
                oldHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT-48;
                newWidth = oldWidth;
                newHeight = oldHeight;
                widthScale = (newWidth * 1000) / oldWidth * 0.001;
                heightScale = (newHeight * 1000) / oldHeight * 0.001;
            }
            else
            {
                // When the form is maximized, the base size is forced to 602 by 480 instead of the
                // previous call's size, so a maximized update always scales from that fixed base.
                if (XUC_FormTopBorder_ControlPanel.isMax)
                {
                    oldWidth = 602;
                    oldHeight = 480;
                }
                newWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378;
                newHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT-48;

                // widthRatio keeps the unclamped value and may fall below 1 to shrink the timer
                // children. widthScale is clamped to at least 1 for the preview frame.
                widthRatio = widthScale = (newWidth * 1000) / oldWidth * 0.001;
                widthScale = widthScale > 1 ? widthScale : 1;

                heightRatio = heightScale = (newHeight * 1000) / oldHeight * 0.001;
                heightScale = heightScale > 1 ? heightScale : 1;

                // The current size becomes the base for the next call. Example: going back from
                // 903 to 602 gives 602000/903 = 666, a ratio of 0.666 that scales the timer
                // children down again.
                oldWidth = newWidth;
                oldHeight = newHeight;

            }//widthScale 宽度比例   heightScale 高度比例

            widthScale = widthScale > 1 ? widthScale : 1;
            heightScale = heightScale > 1 ? heightScale : 1;
            foreach (Control c in this.panelControlTimer.Controls)
            {
                // Each child's position and size are multiplied by the ratios and rounded half up
                // through +0.5 and the int cast. Example: X = 23 at ratio 1.5 gives (int)35.0 =
                // 35, and a width of 202 becomes 303.
                c.Bounds = new Rectangle(new Point((int)(c.Location.X * widthRatio + 0.5), (int)(c.Location.Y * heightRatio + 0.5)), new Size((int)(c.Width * widthRatio + 0.5), (int)(c.Height * heightRatio + 0.5)));
                if (c is XUC_AddPro)
                    ((c as XUC_AddPro)).UpdateSizeLocation("Vertical", null, null);
            }
            //panelControlLoop
            if (widthScale != 1)
            {
                // Only when widthScale is not 1 are both scales set to the smaller one, keeping
                // the frame's 420:236 shape; for example 1.5 and 1.2 both become 1.2.
                widthScale = heightScale = widthScale < heightScale ? widthScale : heightScale;
            }
            {
                int _width;
                int _height;
                int _x;
                int _y;
                // Landscape frames are 420 by 236 scaled, centred horizontally and centred
                // vertically in the height above the thumbnail strip. At scale 1.2 that is 504 by
                // 283, since (int)(283.2 + 0.5) = 283. Portrait frames swap the two base sizes and
                // reserve 140 pixels for the thumbnail column docked on the right.
                if (TemplateProperty.Horizon)
                {
                    _width = (int)(420 * widthScale + 0.5);
                    _height = (int)(236 * heightScale + 0.5);
                    _x = (newWidth - _width) / 2;
                    _y = (newHeight - this.xtraScrollableControlLoopList.Height - _height) / 2;
                }
                else
                {
                    _height = (int)(420 * widthScale + 0.5);
                    _width = (int)(236 * heightScale + 0.5);
                    _x = (newWidth - _width - 140) / 2;
                    _y = (newHeight - _height) / 2;
                }
                panelControlProFrame.Bounds = new Rectangle(_x, _y, _width, _height);
            }
            xuC_OupPutTimeAxis1.UpdateSize();
            xuC_OupPutTimeAxis2.UpdateSize();
        }
        #endregion

        #region 清空数据
        //清除全部数据
        public void ClearData()
        {
            // What is cleared depends on the play mode. Loop mode drops the preview image and
            // every thumbnail. Timer mode resizes axis 1 to the whole page area at the origin,
            // puts axis 2 directly below it and resets both axes' data. For any other playModel
            // nothing happens.
            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            { 
                this.pictureEditSingelPro.Image= null;
                this.xtraScrollableControlLoopList.Controls.Clear();
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                //时间轴的横向范围
                this.xuC_OupPutTimeAxis1.Bounds = new Rectangle(new Point(0, 0), new Size(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 48));

                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;

                xuC_OupPutTimeAxis1.ResetData();
                xuC_OupPutTimeAxis2.ResetData();
            }
        }
        #endregion

        #region 循环播放，定时播放
        //更新循环播放，定时播放
        public void UpdateTitle()
        {
            //除了当前选中模式其它隐藏
            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            {
                this.panelControlLoop.Visible = true;
                this.panelControlTimer.Visible = false;
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                this.panelControlLoop.Visible = false;
                this.panelControlTimer.Visible = true;

                //时间轴的横向范围
                this.xuC_OupPutTimeAxis1.Bounds = new Rectangle(new Point(0,0), new Size(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 48));
                // Each axis receives the full page area before its own UpdateSize is called: the
                // page width minus the 378-pixel right panel, and the page height minus the
                // 48-pixel title bar.
                xuC_OupPutTimeAxis1.UpdateSize();
                this.xuC_OupPutTimeAxis2.Bounds = new Rectangle(new Point(0, 0), new Size(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 48));
                this.xuC_OupPutTimeAxis2.UpdateSize();

                // Axis 2 is placed last because axis 1's Bottom depends on its final height. The
                // two axes are stacked vertically, and the mouse-move handler scrolls between them
                // by moving axis 1's Top.
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
            }
        }
        #endregion

        #region 更新循环项目列表
        /// <summary>
        /// Rebuilds the loop preview from Utilities.dsLoop, which must hold at least one table. It
        /// re-docks the thumbnail strip, re-centres and re-clips the preview frame using the scales
        /// left by UpdateSize, then adds a thumbnail, a timer icon and a duration label for each
        /// row whose PicPath exists. Rows with a missing file leave no gap, because the position
        /// index advances only for rows that are shown.
        /// </summary>
        public void UpdateLoopInfo()
        {
            int iCount = Utilities.dsLoop.Tables[0].Rows.Count;
            this.xtraScrollableControlLoopList.Controls.Clear();

            int _width =0;
            int _height = 0;
            int _x = 0;
            int _y = 0;

            if (TemplateProperty.Horizon)
            {
                this.xtraScrollableControlLoopList.Dock = DockStyle.Bottom;
                // The width of 140 takes effect only in portrait, where the strip is docked right;
                // docked at the bottom, its width follows the parent.
                this.xtraScrollableControlLoopList.Width = 140;
                _width = (int)(420 * widthScale + 0.5);
                _height = (int)(236 * heightScale + 0.5);
                _x = (newWidth-_width) / 2;
                _y = (newHeight - this.xtraScrollableControlLoopList.Height - _height)/2;
            }
            else
            {
                this.xtraScrollableControlLoopList.Dock = DockStyle.Right; 
                this.xtraScrollableControlLoopList.Width = 140;
                _height= (int)(420 * widthScale + 0.5);
                _width = (int)(236 * heightScale + 0.5);
                _x = (newWidth - _width-this.xtraScrollableControlLoopList.Width) / 2;
                _y = (newHeight - _height) / 2;
            }
            panelControlProFrame.Bounds = new Rectangle(_x, _y, _width, _height);
            //刷新预览窗口样式
            Region region = new Region();
            region.MakeEmpty();
            // The region is rebuilt here because the frame may have just changed size, and the old
            // region would clip it to its previous shape.
            GraphicsPath gp = Utilities.CreateRoundedRectanglePath
                (new Rectangle(0, 0, this.panelControlProFrame.Width - 2, this.panelControlProFrame.Height - 2), 5);
            region.Union(gp);
            this.panelControlProFrame.Region = region;
            this.panelControlProFrame.Refresh();

            if (iCount > 0)
            {
                //计算加载滚动列表框图片
                int iIndex = 0;
                //两张图片之间的间隔距离
                int iIntervalTop = 16;
                //左侧图片距离窗口的间隔距离
                int iIntervalLeft = 16;

                foreach (DataRow dr in Utilities.dsLoop.Tables[0].Rows)
                {
                    //当前图片左上角距离
                    string pos = dr["Position"].ToString();
                    string PicPath = dr["PicPath"].ToString();
                    string itemId = dr["ScheduleItemId"].ToString();
                    string totalTime = dr["TotalTime"].ToString();
                    if (File.Exists(PicPath))
                    {
                        // The row whose Position is 1 also becomes the large preview;
                        // pictureEditSingelPro_MouseClick looks up the ScheduleItemId stored in
                        // its Tag. If no shown row has Position 1, the previous preview image
                        // stays.
                        if (pos.Equals("1"))
                        {
                            this.pictureEditSingelPro.Image = Image.FromFile(PicPath.Replace('\\', Path.DirectorySeparatorChar));
                            this.pictureEditSingelPro.Tag = itemId;
                        }
                        iIndex++;

                        PictureEdit picPro = new PictureEdit();
                        picPro.Cursor = Cursors.Hand;
                        picPro.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        picPro.Properties.AllowFocused = false;
                        picPro.Properties.ShowMenu = false;
                        // The thumbnail's Tag carries the ScheduleItemId, which picPro_MouseClick
                        // matches against ScheduleItem.Id when the play icon is clicked.
                        picPro.Tag = itemId;
                        if (TemplateProperty.Horizon)
                        {
                            picPro.Size = new Size(106, 66);
                            // Landscape thumbnails run left to right at x = 16 + (n-1)·(106+16),
                            // so 16, 138 and 260 for the first three, all at y = 16.
                            picPro.Location = new Point(iIntervalLeft + (iIndex - 1) * (picPro.Width + iIntervalLeft), iIntervalTop);
                        }
                        else
                        {
                            picPro.Size = new Size(106, 188);
                            picPro.Location = new Point(iIntervalLeft + (iIndex - 1) * (picPro.Width + iIntervalLeft), iIntervalTop);
                            // Portrait thumbnails stack downward, and this assignment replaces the
                            // one above. y = 16 + (n-1)·(188+16+23), so 16, 243 and 470, leaving
                            // room below each thumbnail for its timer icon and label.
                            picPro.Location = new Point(iIntervalLeft, iIntervalTop + (iIndex - 1) * (picPro.Height + iIntervalTop+23)) ;
                        }
                        picPro.Image = Image.FromFile(PicPath.Replace('\\', Path.DirectorySeparatorChar));
                        picPro.MouseHover += new EventHandler(picPro_MouseHover);
                        picPro.MouseLeave += new EventHandler(picPro_MouseLeave);
                        picPro.Paint += new PaintEventHandler(picPro_Paint);
                        picPro.MouseClick += new MouseEventHandler(picPro_MouseClick);
                        //画布叠加
                        this.xtraScrollableControlLoopList.Controls.Add(picPro);
                        // Each thumbnail gets a 20 by 23 timer icon and a label with the row's
                        // TotalTime text. Both are added to the same scroll list as siblings of
                        // the thumbnail, not as its children.
                        PictureEdit timerPe = new PictureEdit();
                        timerPe.BackColor = Color.Transparent;
                        timerPe.Size = new Size(20, 23);
                        timerPe.BorderStyle = BorderStyles.NoBorder;
                        timerPe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        this.xtraScrollableControlLoopList.Controls.Add(timerPe);
                        timerPe.Image = Properties.Resources.timer;
                        DevExpress.XtraEditors.LabelControl lblPlayCount = new DevExpress.XtraEditors.LabelControl();
                        lblPlayCount.Font = new System.Drawing.Font("幼圆", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                        lblPlayCount.Text = totalTime;
                        lblPlayCount.AutoSizeMode = LabelAutoSizeMode.Default;
                        this.xtraScrollableControlLoopList.Controls.Add(lblPlayCount);
                        // The icon, a 7-pixel gap and the label's current Width are centred
                        // together under the thumbnail, 4 pixels below it. Example: a 30-pixel
                        // label under a 106-pixel thumbnail at x = 16 gives 16 + (106-20-30-7)/2 =
                        // 16 + 24 = 40.
                        timerPe.Location = new Point(picPro.Location.X + (picPro.Width- timerPe.Width-lblPlayCount.Width-7) /2, picPro.Location.Y + picPro.Height + 4);
                        lblPlayCount.Location = new Point(timerPe.Location.X + timerPe.Width + 7, timerPe.Location.Y+4);
                    }

                }
            }
            else
            {
                // With no rows the large preview is blanked; the thumbnail list was already
                // cleared above.
                this.pictureEditSingelPro.Image = null;
            }

        }
        //进入预览窗口，绘制边框
        private void picPro_MouseHover(object sender, EventArgs e)
        {
            // Makes the hovered thumbnail the new peHover, then repaints the previously hovered
            // control without its overlay and the new one with it. The large preview and the
            // search and resolution buttons follow the same pattern, since all share peHover.
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = pictureEditTemplate;

            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
            pictureEditTemplate.Refresh();
        }
        //离开预览窗口，取消边框
        private void picPro_MouseLeave(object sender, EventArgs e)
        {
            // Clearing peHover before the refresh is what removes the overlay, because the paint
            // handlers draw it only for the control equal to peHover.
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = null;
            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
        }

        //绘制边框
        private void picPro_Paint(object sender, PaintEventArgs e)
        {

            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            Graphics g = e.Graphics;

            //canvas
            Pen isologtPen = new Pen(Color.FromArgb(56, 104, 170));
            // Five nested one-pixel rectangles, each inset one pixel and two pixels narrower, form
            // a 5-pixel blue border around every thumbnail, hovered or not.
            g.DrawRectangle(isologtPen, new Rectangle(0, 0, pictureEditTemplate.Width - 1, pictureEditTemplate.Height - 1));
            g.DrawRectangle(isologtPen, new Rectangle(1, 1, pictureEditTemplate.Width - 3, pictureEditTemplate.Height - 3));
            g.DrawRectangle(isologtPen, new Rectangle(2, 2, pictureEditTemplate.Width - 5, pictureEditTemplate.Height - 5));
            g.DrawRectangle(isologtPen, new Rectangle(3, 3, pictureEditTemplate.Width - 7, pictureEditTemplate.Height - 7));
            g.DrawRectangle(isologtPen, new Rectangle(4, 4, pictureEditTemplate.Width - 9, pictureEditTemplate.Height - 9));

            if (pictureEditTemplate == peHover)
            {
                // The hovered thumbnail is darkened with black at alpha 100 of 255 and gets the
                // 32-pixel play icon centred; for a 106 by 66 thumbnail the icon starts at (37,
                // 17).
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pictureEditTemplate.Width - 1, pictureEditTemplate.Height - 1));
                g.DrawImage(global::SyriTor.Properties.Resources.maskPlay, (pictureEditTemplate.Width - playIconRadius) / 2, (pictureEditTemplate.Height - playIconRadius) / 2, playIconRadius, playIconRadius);
            }
        }

        //点击窗口进行预览
        private void picPro_MouseClick(object sender, MouseEventArgs e)
        {
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            // Tag must be set, as UpdateLoopInfo does for every thumbnail, because ToString is
            // called on it without a check.
            string strUrl = pictureEditTemplate.Tag.ToString();

            if (e.Button == MouseButtons.Left)
            {
                if (pictureEditTemplate == peHover)
                {
                    int ix = pictureEditTemplate.Width - previewDelWH - 2;
                    int iy = 2;

                    // A click counts only when this thumbnail is the hovered one and the click
                    // falls strictly inside the centred 30 by 30 square. For a 106 by 66 thumbnail
                    // that means 38 < X < 68 and 18 < Y < 48.
                    int _x = (pictureEditTemplate.Width - previewPlayWH) / 2;
                    int _y = (pictureEditTemplate.Height - previewPlayWH) / 2;
                    int _x1 = _x + previewPlayWH;
                    int _y1 = _y + previewPlayWH;
                    if (_x < e.X && e.X < _x1 && _y < e.Y && e.Y < _y1)//判定点击区域
                    {
                        ScheduleItem _s = null;
                        // A linear search of the loaded schedule items by Id; the first match
                        // wins, and _s stays null when nothing matches.
                        foreach (ScheduleItem tpItem in MainForm.scheduleItemLoadList)
                        {
                            if (tpItem.Id == strUrl)
                            {
                                _s = tpItem;
                                break;
                            }
                        }
                        bool CreatedOk = false;
                        // PreviewForm reports through CreatedOk whether it could be built, and the
                        // dialog is shown only in that case.
                        PreviewForm previewForm = new PreviewForm(_s,MainForm.m_DataSet, out CreatedOk);
                        if (CreatedOk)
                        {
                            previewForm.ShowDialog(this);
                            // Switching TopMost on and then off after the modal dialog closes
                            // raises the hosting form above other windows without leaving it
                            // pinned there.
                            this.FindForm().TopMost = true;
                            this.FindForm().TopMost = false;
                        }
                        //preview
                    }
                }
            }
        }

        #endregion

        #region  标签1 标签2 时间轴左右键

        //操作时间轴
        public void UpdataTimeAxisInfo(int updateType)
        {
            // Copies the time-axis data from the schedule page's two axes into the two output
            // axes. The control must be hosted on a MainForm; otherwise the as-cast yields null.
            // updateType 0 then recomputes totals, 1 rebuilds the schedule, and any other value
            // only copies the data.
            MainForm mForm = this.FindForm() as MainForm;
            xuC_OupPutTimeAxis1.UpdataData(mForm.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis1.dsTimeAxis);
            xuC_OupPutTimeAxis2.UpdataData(mForm.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis2.dsTimeAxis);
            if (updateType == 0)
            {
                xuC_OupPutTimeAxis1.UpdateTimeTotalData();
                xuC_OupPutTimeAxis2.UpdateTimeTotalData();
            }
            else if (1 == updateType)
            {
                xuC_OupPutTimeAxis1.UpdateSchedule();
                xuC_OupPutTimeAxis2.UpdateSchedule();
            }

        }
        //timeaxis选中对应的时间轴
        private void xuC_OupPutTimeAxis1_UserControlTimeAxisMouseMove(object sender, EventArgs e)
        {
            // Handles both axes, because the designer wires axis 2 to it too, and tells them apart
            // by Tag 1 or 2. Axis 1 with the pointer at position 1 slides down to axis 2, but only
            // once at least 7 time axes have been added. Axis 2 with the pointer at position 0
            // slides back up. Only axis 1's Top is animated; axis 2 is re-pinned to axis 1's
            // Bottom after every step.
            XUC_OupPutTimeAxis xuc_timeaxis = sender as XUC_OupPutTimeAxis;
            if ("1".Equals(xuc_timeaxis.Tag.ToString()) && xuc_timeaxis.TimerMousePosition == 1)
            {//标签1区域焦点
                if(xuc_timeaxis.CurAddTimeAxisCount >= 7)
                {//填充时间轴大于7个，手动移动左右时间轴位置
                    // Each step moves the pair and calls Refresh, which repaints at once. The
                    // offsets -20, -40, -160, -240, -320 and -400 are therefore drawn as a stepped
                    // slide before the final jump to -newHeight.
                    this.xuC_OupPutTimeAxis1.Top = -20;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -40;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -160;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -240;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -320;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -400;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                    this.xuC_OupPutTimeAxis1.Top = -this.panelControlTimer.Height;
                    this.xuC_OupPutTimeAxis1.Top = -newHeight;
                    xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                    this.panelControlTimer.Refresh();
                }
                
            }
            else if("2".Equals(xuc_timeaxis.Tag.ToString()) && xuc_timeaxis.TimerMousePosition == 0)
            {
                // Reverse slide, with offsets counted from minus the panel height. With a
                // 438-pixel panel, Top goes to -418, -398, -278, -198, -118 and -38, and finally
                // to 0, where axis 1 is fully visible again.
                this.xuC_OupPutTimeAxis1.Top = 20 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 40 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 160 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 240 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 320 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 400 - this.panelControlTimer.Height;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
                this.xuC_OupPutTimeAxis1.Top = 0;
                xuC_OupPutTimeAxis2.Top = this.xuC_OupPutTimeAxis1.Bottom;
                this.panelControlTimer.Refresh();
            }
        }
        #endregion

        #region 其它事件
        // 终端、盘符选择，更新全选按钮
        private void terminal_UserControlCheckChanged(object sender, EventArgs e)
        {
            // Compares each terminal row's Tag with currentChangeTerminalTag and reads that row's
            // IsCheck; the select-all checkbox itself is not touched here.
            isTerminalChecked = false;
            foreach (Control tpControl in this.xtraScrollableControlTerminal.Controls)
            {
                if (tpControl is XUC_Terminal)
                {
                    if ((tpControl as XUC_Terminal).Tag.ToString() == currentChangeTerminalTag)
                    {
                        if (!((tpControl as XUC_Terminal).IsCheck))
                        {
                            isTerminalChecked = false;
                        }
                    }
                }
            }
        }
        private void usbControl_UserControlCheckChanged(object sender, EventArgs e)
        {
            // isChecked starts as true and becomes false only if the drive whose Tag equals
            // currentChangeDriverTag is unchecked. It is the same field LoadAllRemovableDisk sets
            // from the select-all box; the checkbox itself is not updated here.
            isChecked = true;
            foreach (Control tpControl in this.xtraScrollableControlUSB.Controls)
            {
                if (tpControl is XUC_USB)
                {
                    if ((tpControl as XUC_USB).Tag.ToString() == currentChangeDriverTag)
                    {
                        if (!((tpControl as XUC_USB).IsCheck))
                        {
                            isChecked = false;
                        }
                    }
                }
            }
        }
        //全选所有USB盘符
        private void checkEditAllRemovableDisk_CheckedChanged(object sender, EventArgs e)
        {
            // A local isChecked hides the field of the same name, so toggling select-all leaves
            // the field alone. Only drives whose state differs from the box are updated, and the
            // shared tag is set first, so usbControl_UserControlCheckChanged, whenever it runs,
            // compares against that drive.
            bool isChecked = this.checkEditAllRemovableDisk.Checked;
            foreach (Control tpControl in this.xtraScrollableControlUSB.Controls)
            {
                if (tpControl is XUC_USB)
                {
                    if ((tpControl as XUC_USB).IsCheck != isChecked)
                    {
                        currentChangeDriverTag = (tpControl as XUC_USB).Tag.ToString();
                        (tpControl as XUC_USB).UpdateUSB(null, isChecked,currentChangeDriverTag);
                    }
                }                
            }
        }

        //全选所有终端
        private bool isTerminalChecked;

        private void checkEditAllTerminal_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the drive select-all: only rows whose IsCheck differs are changed,
            // each after its Tag is stored in currentChangeTerminalTag, and the local isChecked
            // hides the field.
            bool isChecked = this.checkEditAllTerminal.Checked;
            foreach (Control tpControl in this.xtraScrollableControlTerminal.Controls)
            {
                if (tpControl is XUC_Terminal)
                {
                    if ((tpControl as XUC_Terminal).IsCheck != isChecked)
                    {
                        currentChangeTerminalTag = (tpControl as XUC_Terminal).Tag.ToString();
                        (tpControl as XUC_Terminal).UpdateCheck(isChecked, currentChangeTerminalTag);
                    }
                }
            }
        }
        #endregion

        #region 绘制边框圆角
        private void panelControlMain_Paint(object sender, PaintEventArgs e)
        {
            // Draws the page border over the rounded clip region set in SetStyle. It draws a light
            // line at y = 1, a dark-gray outline of radius 5 one pixel inside the region's width,
            // and a light-gray outline of radius 6 that starts at (-1, -1) and is 3 pixels wider,
            // so its edges fall on or just beyond the clip.
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawLine(new Pen(Color.LightGray), 0, 1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378, 1);
            //画圆角矩形
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378 - 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 378 + 3, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT ), 6));
        }

        private void panelControlRightMain_Paint(object sender, PaintEventArgs e)
        {
            // Same border drawing as panelControlMain_Paint, using the right panel's own width
            // instead of the page-width arithmetic.
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawLine(new Pen(Color.LightGray), 0, 1, this.panelControlRightMain.Width, 1);
            //画圆角矩形
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, this.panelControlRightMain.Width - 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, this.panelControlRightMain.Width + 3, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 6));
        }

        /// <summary>
        /// Writes the current playlist and its media to every ticked drive. It stops with a message
        /// when no schedule item is loaded, and silently when no drive is ticked. Otherwise it
        /// prepares buffer\ADPlaylist.GPL, builds a CreateCardParameter for SelectedDisks with the
        /// GPL, the key file and each item's media, runs CardProgressForm and shows any message it
        /// leaves.
        /// </summary>
        private void pictureEditSaveToUSB_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                #region 检查节目单及盘符
                if (MainForm.scheduleItemLoadList.Count < 1)
                {
                    MessageBoxB msg = new MessageBoxB(MainForm.GetString(m_LanguagePrefix+"NoPlayList"),MainForm.GetString("Tips"), 1);
                    msg.ShowDialog();
                    return;
                }
                // bePublish is static state on AdPlayListCard3. This handler sets it to false and
                // the Publish button sets it to true, so each action sets it before building its
                // card.
                AdPlayListCard3.bePublish = false;
                this.m_SelectedDisks.Clear();
                //获取勾选目录
                for (int i = 0; i < this.xtraScrollableControlUSB.Controls.Count; i++)
                {
                    // Every child of the USB list is treated as an XUC_USB, which holds as long as
                    // only LoadAllRemovableDisk adds to it. The driverName of each ticked drive is
                    // collected.
                    bool isChecked = (this.xtraScrollableControlUSB.Controls[i] as XUC_USB).IsCheck;
                    if (isChecked)
                    {
                        string _dir = (this.xtraScrollableControlUSB.Controls[i] as XUC_USB).driverName;
                       this.m_SelectedDisks.Add(_dir);
                    }
                }
                if (m_SelectedDisks.Count == 0)
                {
                    return;
                }
                #endregion

                // Repaints the page now, before the blocking file work below.
                this.Refresh();
                #region  修改TAG或用拷贝GPL的方式，ADPlaylist.GPL线下方式
                string filename = MainForm.m_BufferFolder +"ADPlaylist.GPL";
                // The buffer GPL is prepared in three ways. A saved or opened playlist at another
                // existing path is copied over it; the same path or a missing source deletes it;
                // an unsaved playlist also deletes it. SavePlayList then writes to this path, and
                // the card is built only if the file exists afterwards.
                if (null!=MainForm.m_Tag &&
                    (MainForm.m_Status == MainForm.PlayListStatus.Saved ||
                    MainForm.m_Status == MainForm.PlayListStatus.Opened))
                {
                    string tpSource = MainForm.m_Tag;
                    if (File.Exists(tpSource)&&  filename !=tpSource)
                    {//当执行 不同目录下文件的拷贝时
                        File.Copy(tpSource, filename, true);
                    }
                    else 
                    {//当执行 同目录下文件的拷贝时
                        if (File.Exists(filename))
                        { File.Delete(filename); }
                    }
                }
                else if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                #endregion
                MainForm.SavePlayList(filename);

                //判断产生卡片，并写入文件
                if (File.Exists(filename))
                {
                    // SelectedDisks returns m_SelectedDisks itself, as filled just above.
                    CreateCardParameter param = new CreateCardParameter(SelectedDisks);

                    // 添加gpl文件到卡片
                    
                    param.MediaFiles.Add(filename);
                    // The card's key: the card writer makes buffer\ADPKey.BIN again from the GPL
                    // for each card and copies it into the card's MEDIA\, once the file exists.
                    string keyFile = System.Windows.Forms.Application.StartupPath + "\\buffer\\ADPKey.BIN";
                    // Appending an empty string creates the file when it is missing and leaves any
                    // existing bytes unchanged, so the path exists when it is added to MediaFiles.
                    File.AppendAllText(keyFile, "");
                    param.MediaFiles.Add(keyFile);

                    //添加psi，mg文件到卡片
                    foreach (ScheduleItem tpPsi in MainForm.scheduleItemLoadList)
                    {
                        if (tpPsi != null)
                        {
                            //判定是手机端
                            if (SyriTor.PackageCore.Utilities.bePhone)
                            {
                                //添加终端配置到卡片
                                string clientPath = System.Windows.Forms.Application.StartupPath + "\\buffer\\clientParameter.cfg";
                                // This check sits inside the per-item loop, so when the file
                                // exists it is added to SystemFiles once for each schedule item.
                                if (File.Exists(clientPath))
                                    param.SystemFiles.Add(clientPath);
                            }
                            // Called on each item before its media collections are read.
                            MainForm.FillScheduleItemWithMedia(tpPsi);
                            foreach (MediaItem tpMg in tpPsi.bgdCollection)
                            {
                                // MediaFiles is de-duplicated with Contains, so a file shared by
                                // several items is listed once. Images also go to PicFiles, while
                                // videos in the next loop go only to MediaFiles. Files whose
                                // LocalHas is false are skipped.
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            foreach (MediaItem tpMg in tpPsi.vidCollection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                    param.MediaFiles.Add(tpMg.LocalPath);
                            }
                            foreach (MediaItem tpMg in tpPsi.img1Collection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            foreach (MediaItem tpMg in tpPsi.img2Collection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            foreach (MediaItem tpMg in tpPsi.img3Collection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            foreach (MediaItem tpMg in tpPsi.img4Collection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            foreach (MediaItem tpMg in tpPsi.logoCollection)
                            {
                                if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                {
                                    param.MediaFiles.Add(tpMg.LocalPath);
                                    param.PicFiles.Add(tpMg.LocalPath);
                                }
                            }
                            if (tpPsi.ScrollingText.Enabled)
                            {
                                // The scrolling-text file is added only when enabled and present
                                // on disk, without the duplicate check used for media.
                                if (File.Exists(tpPsi.ScrollingText.TextFilePath))
                                {
                                    param.MediaFiles.Add(tpPsi.ScrollingText.TextFilePath);
                                }
                            }
                            // Every non-null item ends up in ScheduleItems, in load order.
                            param.ScheduleItems.Add(tpPsi);
                        }
                    }
                    #region 发布保存

                    AdPlayListCard3.TerminalType = "SW110";

                    #endregion

                    #region 保存到USB盘符进度条
                    // The second argument is false here and true in the publish handler. The
                    // dialog is modal, so Message is read only after it closes.
                    CardProgressForm cf = new CardProgressForm(param, false);
                    cf.ShowDialog();
                    if (!String.IsNullOrEmpty(cf.Message))
                    {
                        Utilities.MessageBoxBShow(cf.Message, MainForm.GetString("Tips"), 1);
                    }
                    #endregion 保存到USB盘符进度条
                }
            }
        }
        //保存到USB
        private void pictureEditSaveToUSB_MouseEnter(object sender, EventArgs e)
        {
            // Swaps in the highlighted image for the current language; MouseLeave restores the
            // normal image, using the same zh-CN test as ApplyLanguage.
            PictureEdit pictureEditSaveToUSB = (PictureEdit)sender;
            string sLanguage = MainForm.DEFAULT_CULTURE.ToString();
            if (String.Equals(sLanguage, "zh-CN"))
            {
                pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSBHightLight_cn;
            }
            else
            {
                pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSBHightLight_en;
            }
        }
        private void pictureEditSaveToUSB_MouseLeave(object sender, EventArgs e)
        {
            string sLanguage = MainForm.DEFAULT_CULTURE.ToString();
            if (String.Equals(sLanguage, "zh-CN"))
            {
                this.pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSB_cn;
            }
            else
            {
                this.pictureEditSaveToUSB.Image = global::SyriTor.Properties.Resources.SaveToUSB_en;
            }
        }

        /// <summary>
        /// Rebuilds the terminal list from the Terminal table for the Search button, the Terminal
        /// tab and the 30-second timer. Off the UI thread it re-invokes itself synchronously with
        /// two null arguments, which works because neither argument is read. Old rows are disposed
        /// from the last index down, since disposing a child removes it from the collection and
        /// shifts later indices.
        /// </summary>
        private void pictureEditSearch_MouseClick(object sender, MouseEventArgs e)
        {
            if (base.InvokeRequired)
            {
                pictureEditSearchMouseClick f = new pictureEditSearchMouseClick(pictureEditSearch_MouseClick);
                this.Invoke(f, new object[2]);
                return;
            }
            #region 查询在线终端
          
            for (int i = this.xtraScrollableControlTerminal.Controls.Count - 1; i >= 0; i--)
                this.xtraScrollableControlTerminal.Controls[i].Dispose();
            this.xtraScrollableControlTerminal.Controls.Clear();
            int index = 0;
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
            {
                cnn.Open();
                SQLiteCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "select Online,State,IP,SN_MACHINE,Name,Screen from Terminal";
                SQLiteDataReader sqliteDataReader = cmd.ExecuteReader();
                int online=0;
                int state=0;
                string IP = "";
                string sn = "";
                string Name = "";
                string Screen = "";
                while (sqliteDataReader.Read())
                {
                    online = (int)sqliteDataReader.GetValue(0) ;
                    state = (int)sqliteDataReader.GetValue(1);
                    // A row is a candidate only when Online is 1 and State is not 1, and it also
                    // needs a non-empty IP, SN_MACHINE and Name. With SelectResolution set to All
                    // every candidate is listed; with any other value only rows whose Screen
                    // equals it exactly are listed.
                    if (online==1&&state != 1)
                    {
                        IP =sqliteDataReader.GetValue(2).ToString();
                        sn =  sqliteDataReader.GetValue(3).ToString();
                        Name =  sqliteDataReader.GetValue(4).ToString();
                        Screen = sqliteDataReader.GetValue(5).ToString();
                        if (!String.IsNullOrEmpty(IP) && !String.IsNullOrEmpty(sn) && !String.IsNullOrEmpty(Name))
                        {
                            if (Utilities.SelectResolution == "All")
                            {
                                // index counts only listed rows, so tags run terminal1, terminal2
                                // and so on without gaps.
                                index++;
                                AddTerminalInfo(index, IP, sn, Name, Screen);
                            }
                            else if (Screen == Utilities.SelectResolution && Utilities.SelectResolution != "All")
                            {
                                index++;
                                AddTerminalInfo(index, IP, sn, Name, Screen);
                            }
                        }
                    }
                }
            }
            #endregion 查询在线终端

        }

        /// <summary>
        /// Shared click handler that dispatches on Tag: Add does nothing, and Publish sends the
        /// playlist to the ticked terminals. Publishing fills the static terminalIPList and
        /// terminalSNList, refuses with one line per terminal whose screen differs from
        /// TemplateProperty.Resolution, and requires a loaded playlist. It then writes the GPL as
        /// in the USB path, stages the media into m_PublishDisk through CardProgressForm and
        /// notifies the terminals over UDP.
        /// </summary>
        private void PictureEditAdd_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                PictureEdit pictureEditAdd = (PictureEdit)sender;
                
                switch (pictureEditAdd.Tag.ToString())
                {
                    case "Add":
                        break;
                    case "Publish":
                        SyriTor.PackageCore.Utilities.terminalIPList.Clear();
                        SyriTor.PackageCore.Utilities.terminalSNList.Clear();
                        String msg = "";
                        foreach (Control c in xtraScrollableControlTerminal.Controls)
                        {
                            if ((c is XUC_Terminal) && ((c as XUC_Terminal).IsCheck))
                            {
                                // A mismatched terminal is still added to the lists below. This
                                // check only builds the message, and the whole publish stops after
                                // the loop if any line was added.
                                if ((c as XUC_Terminal).TerminalScreen != TemplateProperty.Resolution)
                                {                                   
                                    string errMsg = (c as XUC_Terminal).TerminalName + MainForm.GetString(m_LanguagePrefix + "ResolutionTips");
                                    msg += errMsg;
                                    msg += "\r\n";
                                }
                                SyriTor.PackageCore.Utilities.terminalIPList.Add((c as XUC_Terminal).TerminalIP);
                                SyriTor.PackageCore.Utilities.terminalSNList.Add((c as XUC_Terminal).TerminalSN);
                            }
                        }

                        if (msg != "")
                        {
                            MessageBoxC strTips = new MessageBoxC(msg.ToString(), MainForm.GetString("Tips"), 1);
                            strTips.ShowDialog();
                            msg = "";
                            return;
                        }

                        // An empty list, meaning no terminal is ticked, leads to the
                        // select-terminal message in the final else branch.
                        if (SyriTor.PackageCore.Utilities.terminalIPList != null &&
                            0 < SyriTor.PackageCore.Utilities.terminalIPList.Count)
                        {
                            #region 检查节目单
                            if (MainForm.scheduleItemLoadList.Count < 1)
                            {
                                MessageBoxB strTips = new MessageBoxB(MainForm.GetString(m_LanguagePrefix + "NoPlayList"), MainForm.GetString("Tips"), 1);
                                strTips.ShowDialog();
                                return;
                            }
                            #endregion

                            AdPlayListCard3.bePublish = true;

                            #region 判定是SW110
                            AdPlayListCard3.TerminalType = "SW110";
                            #endregion

                            // For publishing, m_SelectedDisks holds only the FTPServer folder
                            // under m_AppPath, while the card parameter itself is built from
                            // m_PublishDisk below.
                            this.m_SelectedDisks.Clear();
                            if (AdPlayListCard3.bePublish)
                            {
                                this.m_SelectedDisks.Add(MainForm.m_AppPath + "\\FTPServer");
                            }
                            this.Refresh();
                            #region  修改TAG或用拷贝GPL的方式，ADPlaylist.GPL线上方式
                            string filename = MainForm.m_BufferFolder + "ADPlaylist.GPL";
                            if (null != MainForm.m_Tag &&
                                (MainForm.m_Status == MainForm.PlayListStatus.Saved ||
                                MainForm.m_Status == MainForm.PlayListStatus.Opened))
                            {
                                string tpSource = MainForm.m_Tag;
                                if (File.Exists(tpSource) && filename != tpSource)
                                {//当执行 不同目录下文件的拷贝时
                                    File.Copy(tpSource, filename, true);
                                }
                                else
                                {//当执行 同目录下文件的拷贝时
                                    if (File.Exists(filename))
                                    { File.Delete(filename); }
                                }
                            }
                            else if (File.Exists(filename))
                            {
                                File.Delete(filename);
                            }
                            #endregion
                            MainForm.SavePlayList(filename);

                            //判断产生卡片，并写入文件
                            if (File.Exists(filename))
                            {
                                // The publish, media and schedule folders are created if missing
                                // before the card is built into m_PublishDisk.
                                if (!Directory.Exists(MainForm.m_PublishDisk))
                                {
                                    Directory.CreateDirectory(MainForm.m_PublishDisk);
                                }
                                if (!Directory.Exists(MainForm.m_MediaFolder))
                                {
                                    Directory.CreateDirectory(MainForm.m_MediaFolder);
                                }
                                if (!Directory.Exists(MainForm.m_SchFolder))
                                {
                                    Directory.CreateDirectory(MainForm.m_SchFolder);
                                }

                                List<string> tmpPublish = new List<string>();
                                tmpPublish.Add(MainForm.m_PublishDisk);
                                CreateCardParameter param = new CreateCardParameter(tmpPublish);
                               
                                // 添加gpl文件到卡片
                                param.MediaFiles.Add(filename);

                                //添加psi，mg文件到卡片
                                foreach (ScheduleItem tpPsi in MainForm.scheduleItemLoadList)
                                {
                                    // Media is gathered exactly as in the USB path, except that no
                                    // key file and no client configuration are added.
                                    if (tpPsi != null)
                                    {
                                        MainForm.FillScheduleItemWithMedia(tpPsi);
                                        foreach (MediaItem tpMg in tpPsi.bgdCollection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }
                                        foreach (MediaItem tpMg in tpPsi.vidCollection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                        }
                                        foreach (MediaItem tpMg in tpPsi.img1Collection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }
                                        foreach (MediaItem tpMg in tpPsi.img2Collection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }
                                        foreach (MediaItem tpMg in tpPsi.img3Collection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }
                                        foreach (MediaItem tpMg in tpPsi.img4Collection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }
                                        foreach (MediaItem tpMg in tpPsi.logoCollection)
                                        {
                                            if (tpMg.LocalHas && !param.MediaFiles.Contains(tpMg.LocalPath))
                                            {
                                                param.MediaFiles.Add(tpMg.LocalPath);
                                                param.PicFiles.Add(tpMg.LocalPath);
                                            }
                                        }

                                        if (tpPsi.ScrollingText.Enabled)
                                        {
                                            if (File.Exists(tpPsi.ScrollingText.TextFilePath))
                                            {
                                                param.MediaFiles.Add(tpPsi.ScrollingText.TextFilePath);
                                            }
                                        }
                                        param.ScheduleItems.Add(tpPsi);                                        
                                    }
                                }
                                #region 发布保存

                                AdPlayListCard3.TerminalType = "SW110";

                                // true marks this as the publish run of CardProgressForm.
                                CardProgressForm cf = new CardProgressForm(param,true);
                                cf.ShowDialog();
                                if (!String.IsNullOrEmpty(cf.Message))
                                {
                                    #region 发送通知，进行下载
                                    // Sent to every collected IP whenever the progress form leaves
                                    // a non-empty message, before the outcome text is examined.
                                    // Each IP is then logged to SyriTorNet.log through WriteErrLog
                                    // with no exception attached.
                                    MyUdpServer.SendControlData(SyriTor.PackageCore.Utilities.terminalIPList, SyriTor.MainForm.ADEPNetID, 3);
                                    Console.WriteLine("-----------------------------------发送下载通知------------------------");
                                    foreach (string _ip in SyriTor.PackageCore.Utilities.terminalIPList)
                                    {
                                        WriteErrLog(_ip+"-----------------------Send Download Prompt-------------------------------------", null);
                                    }
                                    
                                    #endregion
                                    // The outcome is decided by comparing against literal texts.
                                    // These must match the CardProgressForm resource string and
                                    // the exact message, with the newline CardProgressForm adds.
                                    // If the resource string is neither "Save to USB" nor the
                                    // Chinese title, no outcome box is shown.
                                    if (String.Equals("Save to USB", MainForm.GetString("CardProgressForm")))
                                    {
                                        if (String.Equals("Save to USB succeed." + Environment.NewLine, cf.Message))
                                        {
                                            Utilities.MessageBoxBShow("Publish Success", MainForm.GetString("Tips"), 1);
                                        }
                                        else
                                        {
                                            Utilities.MessageBoxBShow("Publish Failed", MainForm.GetString("Tips"), 1);
                                        }
                                    }
                                    else
                                    {
                                        if (String.Equals("制卡", MainForm.GetString("CardProgressForm")))
                                        {
                                            if (cf.Message.Equals("制卡成功。" + Environment.NewLine))
                                            {
                                                Utilities.MessageBoxBShow("发布成功", MainForm.GetString("Tips"), 1);
                                            }
                                            else
                                            {
                                                Utilities.MessageBoxBShow("发布失败", MainForm.GetString("Tips"), 1);
                                            }
                                        }
                                    }
                                }
                                #endregion 发布保存
                            }
                        }
                        else
                        {
                            // The literal defaults are replaced at once by the localized selectMsg
                            // and Tips strings.
                            string strMessage = "请选择终端！";
                            string strTitle = "提示";
                            strMessage = MainForm.GetString(m_LanguagePrefix + "selectMsg");
                            strTitle = MainForm.GetString("Tips");
                            MessageBoxB strTips = new MessageBoxB(strMessage, strTitle, 1);
                            strTips.ShowDialog();
                        }
                        break;
                }
            }
        }

        private void pictureEditPublish_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pictureEditPublish = (PictureEdit)sender;
            string sLanguage = MainForm.DEFAULT_CULTURE.ToString();
            if (String.Equals(sLanguage, "zh-CN"))
            {
                pictureEditPublish.Image = global::SyriTor.Properties.Resources.PublishHightLight_cn;
            }
            else
            {
                pictureEditPublish.Image = global::SyriTor.Properties.Resources.PublishHightLight_en;
            }
        }
        private void pictureEditPublish_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pictureEditPublish = (PictureEdit)sender;
            string sLanguage = MainForm.DEFAULT_CULTURE.ToString();
            if (String.Equals(sLanguage, "zh-CN"))
            {
                pictureEditPublish.Image = global::SyriTor.Properties.Resources.Publish_cn;
            }
            else
            {
                pictureEditPublish.Image = global::SyriTor.Properties.Resources.Publish_en;
            }
        }

        //绘制终端上方的添加终端，发布按钮区域
        private void PictureEditAdd_Paint(object sender, PaintEventArgs e)
        {
            // Attached to the Add, Search and Publish images. Only the control equal to peHover
            // gets the overlay, a gray rounded rectangle at alpha 200 of 255. The search button's
            // hover handler sets peHover, while the Publish button's enter handler swaps images
            // instead.
            PictureEdit pictureEditAdd = (PictureEdit)sender;
            if (pictureEditAdd == peHover)
            {
                Graphics myGraphics = e.Graphics;
                myGraphics.SmoothingMode = SmoothingMode.AntiAlias;

                GraphicsPath gp = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, pictureEditAdd.Width - 1, pictureEditAdd.Height - 2), 5);
                myGraphics.FillPath(new SolidBrush(Color.FromArgb(200, Color.Gray.R, Color.Gray.G, Color.Gray.B)), gp);
            }
        }

        private void panelControlToTerminalButton_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // USBSplit is stretched to the panel's width at its own height, starting 5 pixels
            // above the panel's bottom edge.
            g.DrawImage(global::SyriTor.Properties.Resources.USBSplit, 0, this.panelControlToTerminalButton.Height - 5, this.panelControlToTerminalButton.Width, global::SyriTor.Properties.Resources.USBSplit.Height);
        }

        private void labelControlTitleText_Paint(object sender, PaintEventArgs e)
        {
            // Draws the play-mode title twice, black at (1, 9) and then white at (0, 8), so a
            // one-pixel black copy shows below and to the right of the white text. The title is
            // empty when playModel is neither mode.
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            string title = "";
            if (Utilities.playModel == Utilities.PlayModel.LoopModel)
            { 
                title = MainForm.GetString("XUC_StepPage_4_Output.Playlist_LoopPlay");
            }
            else if (Utilities.playModel == Utilities.PlayModel.TimerModel)
            {
                title = MainForm.GetString("XUC_StepPage_4_Output.Playlist_TimingPlay");
            }
            g.DrawString(title, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 18), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new PointF(1, 9));
            g.DrawString(title, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 18), new System.Drawing.SolidBrush(System.Drawing.Color.White), new PointF(0, 8));
        }
        private void lblToUSBTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Sets selectedType first, then repaints both labels so their paint handlers swap
            // backgrounds. It then raises the USB panel above the terminal panel, which shares the
            // same Fill area.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.selectedType = "USB";
                this.lblToTerminalTitle.Refresh();
                this.lblToUSBTitle.Refresh();
                this.panelControlToUsb.BringToFront();
            }
        }

        private void lblToUSBTitle_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The selected tab is cleared to the lists' 232 gray and the other to Silver. The text
            // is centred by measuring it in the Template_Select.Youyuan font at 20 points; a
            // 170-pixel label with text 80 pixels wide gives x = 45. The black copy one pixel
            // lower and the white copy one pixel left give the same shadow as the page title.
            if (this.selectedType == "USB")
            {
                g.Clear(Color.FromArgb(232, 232, 232));
            }
            else
            {
                g.Clear(Color.Silver);
            }
            string strUSBText = MainForm.GetString(m_LanguagePrefix+"lblToUSBTitle");
            SizeF sUSBf = g.MeasureString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F));
            int iUSBpos_x = (int)((lblToUSBTitle.Width - (int)sUSBf.Width) / 2);
            int iUSBpos_y = (int)((lblToUSBTitle.Height - (int)sUSBf.Height) / 2);
            g.DrawString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new PointF(iUSBpos_x, iUSBpos_y+1));
            g.DrawString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F), new System.Drawing.SolidBrush(System.Drawing.Color.White), new PointF(iUSBpos_x-1, iUSBpos_y));
        }
        /// <summary>
        /// Removes the terminal rows without rebuilding; the next search, tab click, resolution
        /// choice or timer tick fills the list again.
        /// </summary>
        public void ClearTerminal()
        {
            xtraScrollableControlTerminal.Controls.Clear();
        }

        private void lblToTerminalTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Besides switching tabs, this clears the list and queries the database at once,
                // so the terminal view is current each time the tab is opened.
                this.selectedType = "Terminal";
                this.lblToTerminalTitle.Refresh();
                this.lblToUSBTitle.Refresh();
                this.panelControlToTerminal.BringToFront();
                this.xtraScrollableControlTerminal.Controls.Clear();
                pictureEditSearch_MouseClick(null, null);
            }
        }

        private void lblToTerminalTitle_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Mirror of lblToUSBTitle_Paint, with the Terminal resource key and selection test.
            if (this.selectedType == "Terminal")
            {
                g.Clear(Color.FromArgb(232, 232, 232));
            }
            else
            {
                g.Clear(Color.Silver);
            }
            string strUSBText = MainForm.GetString(m_LanguagePrefix+"lblToTerminalTitle");
            SizeF sUSBf = g.MeasureString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F));
            int iUSBpos_x = (int)((lblToTerminalTitle.Width - (int)sUSBf.Width) / 2);
            int iUSBpos_y = (int)((lblToTerminalTitle.Height - (int)sUSBf.Height) / 2);
            g.DrawString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new PointF(iUSBpos_x, iUSBpos_y + 1)); g.DrawString(strUSBText, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 20.0F), new System.Drawing.SolidBrush(System.Drawing.Color.White), new PointF(iUSBpos_x-1, iUSBpos_y));
        }

        private void panelControlUSBandTerminal_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Same border scheme as the other panels, with both outline heights two pixels smaller
            // than in panelControlMain_Paint.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, this.panelControlHead.Width, 1);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, this.panelControlUSBandTerminal.Width - 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2 - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, this.panelControlUSBandTerminal.Width + 3, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2), 6));
        }

        private void panelControlProFrame_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The border is drawn from the frame's current size, so it follows the bounds last set
            // by UpdateSize or UpdateLoopInfo.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, this.panelControlProFrame.Width, 1);
            //画圆角矩形
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, this.panelControlProFrame.Width - 1, this.panelControlProFrame.Height - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, this.panelControlProFrame.Width + 3, this.panelControlProFrame.Height ), 6));
        }


        /// <summary>
        /// Same hit test as picPro_MouseClick, but on the large preview, and the dialog is created
        /// only when a schedule item with the Tag's Id is found. Convert.ToString turns a null Tag
        /// into an empty string. For a 400 by 216 preview the accepted area is 185 &lt; X &lt; 215
        /// and 93 &lt; Y &lt; 123.
        /// </summary>
        private void pictureEditSingelPro_MouseClick(object sender, MouseEventArgs e)
        {
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            string strUrl = Convert.ToString(pictureEditTemplate.Tag);

            if (e.Button == MouseButtons.Left)
            {
                if (pictureEditTemplate == peHover)
                {
                    int ix = pictureEditTemplate.Width - previewDelWH - 2;
                    int iy = 2;

                    int _x = (pictureEditTemplate.Width - previewPlayWH) / 2;
                    int _y = (pictureEditTemplate.Height - previewPlayWH) / 2;
                    int _x1 = _x + previewPlayWH;
                    int _y1 = _y + previewPlayWH;
                    if (_x < e.X && e.X < _x1 && _y < e.Y && e.Y < _y1)//判定点击区域
                    {
                        ScheduleItem _s = null;
                        foreach (ScheduleItem tpItem in MainForm.scheduleItemLoadList)
                        {
                            if (tpItem.Id == strUrl)
                            {
                                _s = tpItem;
                                break;
                            }
                        }
                        bool CreatedOk = false;
                        PreviewForm previewForm;
                        if(_s != null)
                        {  previewForm = new PreviewForm(_s, MainForm.m_DataSet, out CreatedOk);
                        if (CreatedOk)
                        {
                            previewForm.ShowDialog(this);
                            this.FindForm().TopMost = true;
                            this.FindForm().TopMost = false;
                        }
                        }
                        //preview
                    }
                }
            }
        }

        private void pictureEditSingelPro_MouseHover(object sender, EventArgs e)
        {
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = pictureEditTemplate;

            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
            pictureEditTemplate.Refresh();
        }

        private void pictureEditSingelPro_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = null;
            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
        }

        private void pictureEditSingelPro_Paint(object sender, PaintEventArgs e)
        {
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            Graphics g = e.Graphics;
            // The overlay appears only while the preview is hovered and an image is loaded. The
            // play icon here is 90 by 90, at (155, 63) for a 400 by 216 preview, while the click
            // target stays the 30 by 30 centre square.
            if (pictureEditTemplate == peHover && pictureEditTemplate.Image != null)
            {
                int _x = (pictureEditTemplate.Width - previewPlayWH) / 2;
                int _y = (pictureEditTemplate.Height - previewPlayWH) / 2;
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pictureEditTemplate.Width-1, pictureEditTemplate.Height-1));
                g.DrawImage(global::SyriTor.Properties.Resources.maskPlay, (pictureEditTemplate.Width - 90) / 2, (pictureEditTemplate.Height - 90) / 2, 90, 90);
            }
        }

        private void pictureEditSearch_MouseHover(object sender, EventArgs e)
        {
            // Same peHover bookkeeping as the thumbnails; here it drives the gray overlay in
            // PictureEditAdd_Paint.
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = pictureEditTemplate;

            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
            pictureEditTemplate.Refresh();
        }

        private void pictureEditSearch_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = null;
            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
        }

        //绘制终端上方的分辨率按钮区域
        private void pictureEditResolution_Paint(object sender, PaintEventArgs e)
        {
            // Same overlay as PictureEditAdd_Paint, drawn for the resolution button while it is
            // hovered.
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            if (pictureEditTemplate == peHover)
            {
                Graphics myGraphics = e.Graphics;
                myGraphics.SmoothingMode = SmoothingMode.AntiAlias;

                GraphicsPath gp = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, pictureEditTemplate.Width - 1, pictureEditTemplate.Height - 2), 5);
                myGraphics.FillPath(new SolidBrush(Color.FromArgb(200, Color.Gray.R, Color.Gray.G, Color.Gray.B)), gp);
            }
        }

        //搜索终端->分辨率
        private void pictureEditResolution_MouseHover(object sender, EventArgs e)
        {
            PictureEdit pictureEditTemplate = (PictureEdit)sender;
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = pictureEditTemplate;

            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
            pictureEditTemplate.Refresh();
        }

        private void pictureEditResolution_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pictureEditTemplateOld = peHover;
            peHover = null;
            if (pictureEditTemplateOld != null)
            {
                pictureEditTemplateOld.Refresh();
            }
        }

        private void pictureEditResolution_MouseClick(object sender, MouseEventArgs e)
        {
            
            // Asks for a resolution and rebuilds the terminal list with the same query and filters
            // as pictureEditSearch_MouseClick, comparing against the dialog's value. The value is
            // stored in Utilities.SelectResolution first, so later searches from the timer or the
            // Terminal tab keep the filter. Cancelling, or a null result, leaves both the filter
            // and the list unchanged.
            PublishResolutionSelectForm selectForm = new PublishResolutionSelectForm();
            if (selectForm.ShowDialog() == DialogResult.OK)
            {
                if (selectForm.Resolution != null)
                {
                    Utilities.SelectResolution = selectForm.Resolution;
                    int index = 0;
            this.xtraScrollableControlTerminal.Controls.Clear();
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
            {
                cnn.Open();
                SQLiteCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "select Online,State,IP,SN_MACHINE,Name,Screen from Terminal";
                SQLiteDataReader sqliteDataReader = cmd.ExecuteReader();
                int online = 0;
                int state = 0;
                string IP = "";
                string sn = "";
                string Name = "";
                string Screen = "";
                while (sqliteDataReader.Read())
                {
                    online = (int)sqliteDataReader.GetValue(0);
                    state = (int)sqliteDataReader.GetValue(1);
                    if (online == 1 && state != 1)
                    {
                        IP =  sqliteDataReader.GetValue(2).ToString();
                        sn =sqliteDataReader.GetValue(3).ToString();
                        Name =  sqliteDataReader.GetValue(4).ToString();
                        Screen =  sqliteDataReader.GetValue(5).ToString();
                        if (!String.IsNullOrEmpty(IP) && !String.IsNullOrEmpty(sn) && !String.IsNullOrEmpty(Name))
                        {
                            if (selectForm.Resolution == "All")
                            {
                                index++;
                                AddTerminalInfo(index, IP, sn, Name, Screen);
                            }
                            else if (Screen == selectForm.Resolution && selectForm.Resolution != "All")
                            {
                                index++;
                                AddTerminalInfo(index, IP, sn, Name, Screen);
                            }
                        }

                    }
                }
            }
                }
            }

        }

        #endregion

        
        /// <summary>
        /// 异常日志 记录
        /// </summary>
        /// <param name="errTitle">异常标题</param>
        /// <param name="ex">Exception</param>
        private static void WriteErrLog(string errTitle, Exception ex)
        {
            // Appends a block to SyriTorNet.log beside the executable, holding the date, the title
            // and, when an exception is given, its message and stack trace. The file is created
            // first if missing. Any failure while logging is swallowed, so this method never
            // throws to its caller.
            try
            {
                //判断文件是否存在，不存在便创建一个文件。
                string filePath = System.Windows.Forms.Application.StartupPath + "\\SyriTorNet.log";
                if (!System.IO.File.Exists(filePath))
                {
                    System.IO.File.Create(filePath).Close();
                }
                StringBuilder sbText = new StringBuilder();
                sbText.Append("日期:" + DateTime.Now.ToString() + "\r\n");
                sbText.Append("错误标题:" + errTitle + "\r\n");
                if (ex != null)
                {
                    sbText.Append("错误信息:" + ex.Message + "\r\n");
                    sbText.Append("错误内容:" + ex.StackTrace + "\r\n");
                }
                // AppendText opens the file for appending in UTF-8, and the using block closes it
                // even if Write throws.
                using (StreamWriter writerObj = System.IO.File.AppendText(filePath))
                {//创建写入流    

                    writerObj.Write(sbText);//把数据写入文件    
                    writerObj.Flush();//清空缓存区   
                    writerObj.Close();//关闭文件               
                }
            }
            catch
            {
                //自动忽略记录异常失败
            }
        }
    }
}
