/*
 * Main borderless window of a playlist editor, which also serves as the shared static hub for the
 * rest of the program: paths, ports, the open playlist's data and its load and save routines. The
 * constructor fixes the trade and template folders, prunes stale template folders and builds the
 * start page and the step-page container. MainForm_Load then reads the network ID, creates the
 * static collections and applies the language. It also resets terminal states in the SQLite
 * database, prunes published files nothing references, and starts the UDP and TCP services.
 * LoadPlayList reads a .pls XML into a ScheduleItem plus one DataTable per area in m_DataSet, and
 * the save methods turn those tables back into media collections through FillScheduleItemWithMedia
 * before SavePackageProgressForm writes the file. The static lists and m_DataSet exist only after
 * MainForm_Load, so those static methods must not run earlier.
 */
using ChannelWe.AdPlayListEditor;
using ChannelWe.Utilities;
using ChannelWe.Utilities.Logger;
using ChannelWe.Utilities.Logger.Loggers;
using DevExpress.XtraEditors;
using SyriTor.PackageCore;
using SyriTor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using System.Xml;

namespace SyriTor
{
    public class MainForm : DevExpress.XtraEditors.XtraForm
    {
        #region 动画效果
        /// <summary>
        /// Flag bits for AnimateWindow. Each is a single distinct bit, so any mix can be combined
        /// by OR or, as the calls below do, by addition.
        /// </summary>
        private const Int32 AW_HOR_POSITIVE = 0x00000001;//从左往右显示 
        private const Int32 AW_HOR_NEGATIVE = 0x00000002;//从右往左显示 
        private const Int32 AW_VER_POSITIVE = 0x00000004;//从上往下显示  
        private const Int32 AW_VER_NEGATIVE = 0x00000008;//从下往上显示 
        private const Int32 AW_CENTER = 0x00000010;//从中心往四周显示 
        private const Int32 AW_HIDE = 0x00010000;//隐藏窗体 
        private const Int32 AW_ACTIVATE = 0x00020000;//激活窗体 
        private const Int32 AW_SLIDE = 0x00040000;//使用滑动效果 
        private const Int32 AW_BLEND = 0x00080000;//使用淡出效果 
        /// <summary>
        /// Imported from user32. dwtime is the animation length in milliseconds and dwflag a
        /// combination of the AW_ flags above. Both callers ignore the boolean result.
        /// </summary>
        [DllImport("user32")]
        private static extern bool AnimateWindow(
             IntPtr whnd, //窗口句柄 
             Int32 dwtime, //复合效果 
             Int32 dwflag //可以片效果 
        );
        #endregion

        //无边框窗口
        public XUC_FormTopBorder xuc_formTopBorder;
        /// <summary>
        /// Step-page container. Init_XUC adds it hidden, and it holds the template, edit, schedule
        /// and output pages that MainForm_Load localizes.
        /// </summary>
        public XUC_StepPage_Container xuc_sp_container;
        public XUC_StartPage xuc_startPage;//Startup Page

        public static int pageIndex = 1;
        public static Point pNormalStatePoint = new Point();

        /// <summary>
        /// Created on first use by GetString, from the embedded SyriTor.Globalization.SyriTor
        /// resources of this assembly.
        /// </summary>
        private static System.Resources.ResourceManager LANGUAGE_RESOURCE;//language resource
        /// <summary>
        /// Culture passed to every GetString lookup. GetString replaces it with the current culture
        /// if a lookup with it throws, and null makes ResourceManager use the current UI culture.
        /// </summary>
        public static System.Globalization.CultureInfo DEFAULT_CULTURE;
        /// <summary>
        /// Path of the file that holds the chosen culture name. The constructor sets it again from
        /// m_AppPath, which is the same startup folder.
        /// </summary>
        private static string language = System.Windows.Forms.Application.StartupPath + @"\Language.txt";//系统语言

        /// <summary>
        /// Set by CreateNetLog and null until that is called.
        /// </summary>
        public static FileLogger m_Logger;
        /// <summary>
        /// Port that CreateServerSocket hands to MyServer.StartListening at the end of
        /// MainForm_Load.
        /// </summary>
        public static int TCPListenPort = 16731;

        /// <summary>
        /// Port MainForm_Load gives to MyUdpServer.UdpServer and to UdpBroadCasetADPE.
        /// </summary>
        public static int UDPListenPort = 16732;

        /// <summary>
        /// Port MainForm_Load gives to UdpBroadCastClient.
        /// </summary>
        public static int UDPSendPort = 16733;
        /// <summary>
        /// Network ID passed to the UDP services. It keeps this default unless GetNetID finds
        /// Config\Server.txt, and it becomes "0000" if that file decrypts to an empty string.
        /// </summary>
        public static string ADEPNetID = "1234";

        /// <summary>
        /// Cipher built in the constructor and used by GetNetID, so a MainForm must be constructed
        /// before GetNetID runs.
        /// </summary>
        public static Blowfish bl;

        /// <summary>
        /// Startup folder. It is set first in the constructor because GetTrade, the template paths
        /// and every later path are built on it.
        /// </summary>
        public static string m_AppPath;
        /// <summary>
        /// Set in MainForm_Load to the buffer folder (created hidden if absent and deleted on
        /// closing), followed by the FTPServer publish root with its MEDIA and SCHEDULE folders.
        /// </summary>
        public static string m_BufferFolder;
        public static string m_PublishDisk;
        public static string m_MediaFolder;
        public static string m_SchFolder;
        /// <summary>
        /// Lifecycle states of a playlist or schedule file. Init_XUC sets m_Status to Unknown and a
        /// successful SavePlayList sets it to Saved; currentStatus picks the background source in
        /// SavePlayList(string).
        /// </summary>
        public enum PlayListStatus
        {
            Unknown,
            New,
            Opened,
            Saved,
            Modified,
            Closed,
            Error,
        }
        public static PlayListStatus m_Status;
        public static PlayListStatus m_SCHStatus;
        /// <summary>
        /// Root of the trade's templates with a trailing backslash, e.g.
        /// &lt;app&gt;\SCENE\exportsale\.
        /// </summary>
        public static string m_TemplatePath;
        /// <summary>
        /// Holds one DataTable per schedule item and area, named "&lt;item
        /// Id&gt;_&lt;area&gt;GridControl", such as "&lt;Id&gt;_bgdGridControl". LoadPlayList fills
        /// these tables, and the save methods and FillScheduleItemWithMedia read them by the same
        /// names. Created in MainForm_Load.
        /// </summary>
        public static System.Data.DataSet m_DataSet;
        public static int SelectType = 9;
        public static bool preEnable = false;//区域是否已失效

        /// <summary>
        /// Items that SavePlayList(bool, string) packages into a .pls file.
        /// </summary>
        public static List<ScheduleItem> scheduleItemList;
        /// <summary>
        /// Items appended by LoadPlayList and packaged by SaveSCH and SavePlayList(string).
        /// </summary>
        public static List<ScheduleItem> scheduleItemLoadList;
        public static Dictionary<string, string> plsDictionary;
        public static List<ResourceFile> resourceFileList;
        /// <summary>
        /// Read by SavePlayList(string). New takes the background from the template folder, Opened
        /// takes it from the folder of m_SelectPlsPath, and any other value leaves the background
        /// row unchanged.
        /// </summary>
        public static PlayListStatus currentStatus = PlayListStatus.New;
        /// <summary>
        /// Set true at the very start of SavePlayList(bool, string), even when that call then
        /// returns without saving. hasListSaved does the same for SaveSCH.
        /// </summary>
        public static bool hasSaved = false;
        public static bool hasListSaved = false;
        /// <summary>
        /// Screen scale of the first loaded playlist that declares one, and empty until then.
        /// LoadPlayList refuses later playlists whose scale differs.
        /// </summary>
        public static string currentScale = "";

        public static int addMediaCount = 0; //添加媒体数量，在有插入媒体的情况下添加媒体，递归到1时，关闭进度条

        /// <summary>
        /// Last duration text that Output found in ffmpeg's error stream. GetVideoLength returns it
        /// once the process exits.
        /// </summary>
        private string mediaFormatTime = "";
        public static FrmProgress frmProgress;

        public static String m_Trade;
        public static String m_RegFile;

        //Open Play list 的时候，外部导入的时候
        public static string m_SelectPlsPath;

        /// <summary>
        /// Path of the last successful playlist save. A plain save reuses it instead of asking for
        /// a path, and m_SCHTag does the same for schedules.
        /// </summary>
        public static string m_Tag = string.Empty;//Save
        public static string m_SCHTag = string.Empty;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu appMenu;
        private DevExpress.Utils.ImageCollection ribbonImageCollection;
        private DevExpress.Utils.ImageCollection ribbonImageCollectionLarge;
        private System.Windows.Forms.ImageList navbarImageList;
        private System.Windows.Forms.ImageList navbarImageListLarge;

        public MainForm()
        {
            InitializeComponent();
            // The cipher must exist before MainForm_Load, because GetNetID decrypts with it there.
            bl = new Blowfish("YOUR_BLOWFISH_KEY");  //标明密钥

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together draw the form
            // off-screen in one pass. ResizeRedraw repaints the whole form on every resize instead
            // of only the newly exposed strip, which the border drawing needs.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
           
            //Set App Path
            m_AppPath = Application.StartupPath;
            // GetTrade reads the CompanyInfo folder under m_AppPath, so m_AppPath must be set
            // before this call.
            GetTrade();
            // Whatever GetTrade read, the template folders, ResetTemplate and the save paths in
            // this class use this fixed trade. Only PackageCore's Utilities.Trade keeps the value
            // from the .reg file.
            m_Trade = "exportsale";
            
                // Both orientation folders are created up front, so template lookups and
                // ResetTemplate find them even when the SCENE tree was empty.
                m_TemplatePath = m_AppPath + "\\SCENE\\" + m_Trade + "\\";
                if (!Directory.Exists(m_AppPath + "\\SCENE\\" + m_Trade + "\\Horizontal"))
                {
                    Directory.CreateDirectory(m_AppPath + "\\SCENE\\" + m_Trade + "\\Horizontal");
                }
                if (!Directory.Exists(m_AppPath + "\\SCENE\\" + m_Trade + "\\Vertical"))
                {
                    Directory.CreateDirectory(m_AppPath + "\\SCENE\\" + m_Trade + "\\Vertical");
                }

                #region JOIN
                // Gives the same path as the field initializer, since m_AppPath is the startup
                // folder.
                language = m_AppPath + "\\Language.txt";
                // Stale template subfolders are pruned before Init_XUC builds the pages.
                this.ResetTemplate();
                Init_XUC();
                #endregion
        }//END OF MainForm

        /// <summary>
        /// Reads the trade from the single *.reg file in CompanyInfo. GetFiles throws if
        /// CompanyInfo is missing. With zero or several .reg files nothing is read. The file needs
        /// an SyriTor/RegisterInfo/Trade element, or SelectSingleNode returns null and InnerText
        /// throws.
        /// </summary>
        private void GetTrade()
        {
            String stringPath, stringFilePath, stringResult;
            String stringPathArray = m_AppPath + "\\CompanyInfo";
            DirectoryInfo directoryInfo = new DirectoryInfo(stringPathArray);
            FileInfo[] fileInfo = directoryInfo.GetFiles("*.reg", SearchOption.TopDirectoryOnly);
            if(fileInfo != null && 1 == fileInfo.Length)
            {
                stringFilePath = fileInfo[0].FullName;
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch any external DTD or entity the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(stringFilePath);
                m_Trade = xmlDoc.SelectSingleNode("SyriTor/RegisterInfo/Trade").InnerText;
                SyriTor.PackageCore.Utilities.Trade = m_Trade;
            }
            // m_Trade starts as null, so nothing read, or an empty Trade element, closes the form.
            if(String.IsNullOrEmpty(m_Trade))
            {   
                Close();
            }
        }//END OF GetTrade

        private void Init_XUC()
        {
            // The three parts are created here rather than in InitializeComponent. The start page
            // and the container both fill the client area, and the container starts hidden, so the
            // start page shows first.
            xuc_formTopBorder = new XUC_FormTopBorder();
            xuc_sp_container = new XUC_StepPage_Container();
            xuc_startPage = new XUC_StartPage();

            this.xuc_startPage.Height = Height - this.xuc_formTopBorder.Height;
            this.xuc_startPage.Dock = DockStyle.Fill;
            Controls.Add(this.xuc_startPage);

            this.xuc_sp_container.Height = Height - this.xuc_formTopBorder.Height;
            this.xuc_sp_container.Dock = DockStyle.Fill;
            Controls.Add(this.xuc_sp_container);


            // Page width is the form width minus padding on both sides. With the borderless
            // 1024-pixel width from InitializeComponent, that is 1024 − 2 × PADING_SIZE.
            XUC_StepPage_Container.SINGLE_PAGE_WIDTH = Width - XUC_StepPage_Container.PADING_SIZE * 2;
            this.xuc_sp_container.Visible = false;

            // The top border is added last. WinForms docks controls from the back of the z-order,
            // and the last added control sits at the back, so the top strip is claimed first and
            // the two Fill controls share the area below it. Adding the border earlier would let a
            // Fill control cover it.
            xuc_formTopBorder.Dock = DockStyle.Top;
            Controls.Add(xuc_formTopBorder);
            xuc_formTopBorder.ReUpdate();
            xuc_startPage.ReUpdate();
            xuc_sp_container.ReUpdate();

            // Unknown marks that nothing has been opened or saved yet.
            m_Status = PlayListStatus.Unknown;
        }

        /// <summary>
        /// Maps one transfer-mode numbering to another through a fixed table. For example, 6 gives
        /// 1, 0 gives 12 and 31 gives 26. Any value without a case, such as 2 or -1, gives 1, the
        /// same as 6.
        /// </summary>
        public static int GetViewTransferMode(int iMode)
        {
            int viewMode = 0;
            switch (iMode)
            {
                case 6:
                    viewMode = 1;
                    break;
                case 7:
                    viewMode = 2;
                    break;
                case 5:
                    viewMode = 3;
                    break;
                case 4:
                    viewMode = 4;
                    break;
                case 13:
                    viewMode = 5;
                    break;
                case 14:
                    viewMode = 6;
                    break;
                case 15:
                    viewMode = 7;
                    break;
                case 16:
                    viewMode = 8;
                    break;
                case 8:
                    viewMode = 9;
                    break;
                case 9:
                    viewMode = 10;
                    break;
                case 1:
                    viewMode = 11;
                    break;
                case 0:
                    viewMode = 12;
                    break;
                case 25:
                    viewMode = 13;
                    break;
                case 26:
                    viewMode = 14;
                    break;
                case 17:
                    viewMode = 15;
                    break;
                case 19:
                    viewMode = 16;
                    break;
                case 18:
                    viewMode = 17;
                    break;
                case 20:
                    viewMode = 18;
                    break;
                case 27:
                    viewMode = 19;
                    break;
                case 28:
                    viewMode = 20;
                    break;
                case 29:
                    viewMode = 21;
                    break;
                case 30:
                    viewMode = 22;
                    break;
                case 10:
                    viewMode = 23;
                    break;
                case 22:
                    viewMode = 24;
                    break;
                case 21:
                    viewMode = 25;
                    break;
                case 31:
                    viewMode = 26;
                    break;
                case 24:
                    viewMode = 27;
                    break;
                case 23:
                    viewMode = 20;
                    break;
                default:
                    viewMode = 1;
                    break;
            }
            return viewMode;
        }//END OF GetViewTransferMode

        /// <summary>
        /// Reads the culture name from Language.txt and creates that file on first run with the
        /// current culture's name. Only the exact texts "zh-CN" and "ja" are recognized; anything
        /// else, including "zh-TW" or a name followed by a newline, falls back to English.
        /// CreateSpecificCulture turns "ja" into ja-JP and "en" into en-US.
        /// </summary>
        public static System.Globalization.CultureInfo GetDefaultCulture()
        {
            System.Globalization.CultureInfo culture;
            string cultureName;
            if (File.Exists(language))
            {
                cultureName = File.ReadAllText(language);
            }
            else
            {
                cultureName = System.Globalization.CultureInfo.CurrentCulture.ToString();
                // File.Create returns an open stream, and closing it releases the file before
                // WriteAllText writes the name. A name such as "en-GB" then maps to English in the
                // switch.
                File.Create(language).Close();
                File.WriteAllText(language, cultureName);
            }
            switch (cultureName)
            {
                case "zh-CN":
                    culture = System.Globalization.CultureInfo.CreateSpecificCulture(cultureName);
                    break;
                case "ja":
                    culture = System.Globalization.CultureInfo.CreateSpecificCulture("ja");
                    break;
                default:
                    culture = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                    break;
            }
            return culture;
        }//END OF GetDefaultCulture

        /// <summary>
        /// Starts the TCP listener on TCPListenPort. MainForm_Load calls it as its last step, and
        /// CloseServerSocket is its counterpart.
        /// </summary>
        private void CreateServerSocket()
        {
            MyServer.StartListening(TCPListenPort);
        }

        private void CloseServerSocket()
        {
            MyServer.EndListening();
        }

        /// <summary>
        /// Housekeeping that MainForm_Load runs once: it trims the network log, then removes
        /// published schedules and media that no terminal references. The referenced signatures
        /// come from each terminal's PlayList.SCH and from the background resources of those
        /// playlists. Schedule folders not listed as a terminal path are deleted, and so are Media
        /// rows and MEDIA files whose signature is not referenced. Beyond the log, nothing is
        /// touched unless both FTPServer folders exist.
        /// </summary>
        private void DeletePassFile()
        {
            string path = m_AppPath + "\\SyriTorNet.log";
            if (System.IO.File.Exists(path))
            {
                FileInfo logInfo = new FileInfo(path);
                // 1024 * 1024 * 6 is 6,291,456 bytes. A larger log is deleted whole rather than
                // truncated, and the next CreateNetLog writes a fresh file.
                if (logInfo.Length > 1024 * 1024 * 6)
                {
                    System.IO.File.Delete(path);
                }
            }

            string MEDIA_DIR = m_AppPath + "\\FTPServer\\MEDIA";
            List<string> mediaList = new List<string>();
            List<string> bgdMediaList = new List<string>();
            List<string> terminalList = new List<string>();
            List<string> plsList = new List<string>();

            string scheduleDir = m_AppPath + "\\FTPServer\\SCHEDULE";
            DirectoryInfo schInfo = new DirectoryInfo(scheduleDir);
            DirectoryInfo mediaInfo = new DirectoryInfo(MEDIA_DIR);
            if (Directory.Exists(scheduleDir) && Directory.Exists(MEDIA_DIR))
            {
                // Needs Utilities.dataBasePath, which MainForm_Load sets before calling this
                // method.
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
                {
                    conn.Open();
                    System.Data.SQLite.SQLiteCommand cmd = conn.CreateCommand();
                    // Each SchPath is a terminal's schedule folder. It is later compared as an
                    // exact string with DirectoryInfo.FullName, so a stored path must have that
                    // same form, without a trailing backslash, or its folder is deleted.
                    cmd.CommandText = "select SchPath from Terminal";
                    System.Data.SQLite.SQLiteDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        if (rd.GetValue(0) != null)
                        {
                            terminalList.Add(rd.GetValue(0).ToString());
                        }
                    }
                    rd.Close();

                    if (terminalList != null && terminalList.Count > 0)
                    {
                        foreach (string terminalPath in terminalList)
                        {
                            // The Signature entries in a terminal's SCH name its playlists, and
                            // MEDIA holds each playlist as <signature>.pls.
                            string schFilePath = terminalPath + "\\PlayList.SCH";
                            if (System.IO.File.Exists(schFilePath))
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.XmlResolver = null;
                                xmlDoc.Load(schFilePath);
                                foreach (XmlNode node in xmlDoc.SelectNodes("Schedule/Programme/Signature"))
                                {
                                    string middleSig = node.InnerText;
                                    plsList.Add(middleSig);
                                }
                                xmlDoc = null;
                            }
                        }//END OF For

                        if (plsList != null && plsList.Count > 0)
                        {
                            foreach (string mediaSign in plsList)
                            {
                                string mediaFilePath = MEDIA_DIR + "\\" + mediaSign + ".pls";
                                if (System.IO.File.Exists(mediaFilePath))
                                {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlDoc.XmlResolver = null;
                                    xmlDoc.Load(mediaFilePath);
                                    foreach (XmlNode node in xmlDoc.SelectNodes("TorranoPoster/Programme/AreaList"))
                                    {
                                        foreach (XmlNode xNode in node.ChildNodes)
                                        {
                                            if (xNode.Name.Equals("Resource"))
                                            {
                                                // Only Resource children directly under AreaList are
                                                // read here, and each must carry sw110Signature.
                                                string bgdSign = xNode.Attributes["sw110Signature"].Value;
                                                bgdMediaList.Add(bgdSign);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }//END OF If
                    // mediaList is the full keep-set: playlist signatures plus the signatures of
                    // those playlists' background resources.
                    mediaList.AddRange(plsList);
                    mediaList.AddRange(bgdMediaList);



                    // This loop runs even when the Terminal table is empty, and in that case every
                    // schedule folder is removed.
                    foreach (DirectoryInfo dir in schInfo.GetDirectories())
                    {
                        if (!terminalList.Contains(dir.FullName))
                        {
                            // The folder's own files are removed first, because Directory.Delete
                            // without the recursive flag needs an empty folder.
                            foreach (FileInfo xFile in dir.GetFiles())
                            {
                                if (System.IO.File.Exists(xFile.FullName))
                                {
                                    System.IO.File.Delete(xFile.FullName);
                                }
                            }
                            if (Directory.Exists(dir.FullName))
                            {
                                Directory.Delete(dir.FullName);
                            }
                        }
                    }

                    // With an empty keep-set nothing is pruned, so Media rows and MEDIA files stay
                    // untouched when no signature is referenced.
                    if (mediaList != null && mediaList.Count > 0)
                    {
                        Dictionary<string, string> picDi = new Dictionary<string, string>();
                        cmd.CommandText = "select Sig,Path from Media";
                        rd = cmd.ExecuteReader();
                        while (rd.Read())
                        {
                            // When a signature appears twice, the first row's path is kept.
                            if (!picDi.ContainsKey(rd.GetString(0)))
                            {
                                picDi.Add(rd.GetString(0), rd.GetString(1));
                            }
                        }
                        rd.Close();

                        if (picDi != null && picDi.Count > 0)
                        {
                            foreach (string Sig in picDi.Keys)
                            {
                                // Example: Media rows for "s1" and "s2" with only "s1" referenced
                                // delete s2's file and its row. If the file is already gone, the
                                // row is still deleted.
                                if (!mediaList.Contains(Sig))
                                {
                                    string filePath = null;
                                    picDi.TryGetValue(Sig, out filePath);
                                    if (System.IO.File.Exists(filePath))
                                    {
                                        System.IO.File.Delete(filePath);
                                    }
                                    // The same command object is reused. Clearing the parameters
                                    // drops the previous signature before this one is bound, and
                                    // the reader was closed above so the command is free.
                                    cmd.CommandText = "delete from Media where Sig=@sig";
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@sig", Sig);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        foreach (FileInfo xFile in mediaInfo.GetFiles())
                        {
                            // The signature is the name up to the first dot. "abc.pls" and
                            // "abc.jpg" both give "abc", so one kept signature keeps all its
                            // files, and "a.b.jpg" gives "a". A name with no dot is taken whole.
                            int dotIndex = xFile.Name.IndexOf(".");
                            string name = dotIndex < 0 ? xFile.Name : xFile.Name.Substring(0, dotIndex);
                            if (!mediaList.Contains(name))
                            {
                                System.IO.File.Delete(xFile.FullName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same SyriTorNet.log that DeletePassFile removes once it passes 6 MB.
        /// </summary>
        static public void CreateNetLog()
        {
            m_Logger = (FileLogger)Logger.CreateFileLogger(System.Windows.Forms.Application.StartupPath + "\\SyriTorNet.log", "{ts}{z}  [{ln:1w}]  {msg}");
            m_Logger.Level = ChannelWe.Utilities.Logger.Level.Info;
            m_Logger.IsBufferingEnabled = true;
            m_Logger.BufferSize = 1000;
            m_Logger.Open();
        }

        /// <summary>
        /// Reads the first line of Config\Server.txt and decrypts it with bl. When the file is
        /// missing, ADEPNetID keeps its current value. MainForm_Load calls this first so that the
        /// UDP services get the stored ID.
        /// </summary>
        static public void GetNetID()
        {
            string FileName = System.Windows.Forms.Application.StartupPath + "\\Config\\Server.txt";
            if (System.IO.File.Exists(FileName))
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    ADEPNetID = sr.ReadLine();
                    sr.Close();
                }
                ADEPNetID = bl.DecryptString(ADEPNetID);
                if (string.IsNullOrEmpty(ADEPNetID))
                {
                    ADEPNetID = "0000";
                }
            }
        }

        /// <summary>
        /// Returns the remembered folder for key, and on the first request for a key seeds it with
        /// the user's Documents folder so later calls agree. The collection lives in application
        /// settings and reaches disk through Settings.Default.Save in MainForm_FormClosing.
        /// </summary>
        public static string GetLastDirectory(string key)
        {
            if (Settings.Default.LastDirectoryCollections == null)
            {
                Settings.Default.LastDirectoryCollections = new SerializableStringDictionary();
            }

            if (Settings.Default.LastDirectoryCollections.ContainsKey(key))
            {
                return Settings.Default.LastDirectoryCollections[key].ToString();
            }
            else
            {
                Settings.Default.LastDirectoryCollections.Add(key, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                return Settings.Default.LastDirectoryCollections[key].ToString();
            }
        }

        /// <summary>
        /// Stores or overwrites the folder for key and, like GetLastDirectory, creates the
        /// collection when settings hold none. The change outlasts this run only after
        /// Settings.Default.Save.
        /// </summary>
        public static void SetLastDirectory(string key, string value)
        {
            if (Settings.Default.LastDirectoryCollections == null)
            {
                Settings.Default.LastDirectoryCollections = new SerializableStringDictionary();
            }

            if (Settings.Default.LastDirectoryCollections.ContainsKey(key))
            {
                Settings.Default.LastDirectoryCollections[key] = value;
            }
            else
            {
                Settings.Default.LastDirectoryCollections.Add(key, value);
            }
        }

        /// <summary>
        /// Runs ffmpeg with only an input file, which makes it print the file's details, including
        /// a Duration line, to standard error and exit. Output scans that stream and leaves the
        /// duration text in mediaFormatTime, which is returned as an "hh:mm:ss" string.
        /// </summary>
        public string GetVideoLength(string file)
        {
            string mediaTime = "";
            Process p = new Process();
            p.StartInfo.FileName = SyriTor.PackageCore.Utilities.ToolPath("ffmpeg.exe");
            p.StartInfo.Arguments = "-i \"" + file + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.ErrorDataReceived += new DataReceivedEventHandler(Output);
            //原 SyriTor 3.0 ;   Vista系统对_DataReceived传递参数成String[]时，会抛出异常，所以应该传递系统自定义的参数DataReceivedEventArgs
            p.Start();
            p.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the redirected stream to reach its end,
            // so every Output call has finished before mediaFormatTime is read.
            p.WaitForExit();
            p.Close();
            p.Dispose();
            mediaTime = mediaFormatTime;
            return mediaTime;
        }

        /// <summary>
        /// Called once per stderr line, off the UI thread. A null Data marks the end of the stream.
        /// </summary>
        private void Output(Object sendProcess, DataReceivedEventArgs output)
        {
            string format_time = "";
            if (!string.IsNullOrEmpty(output.Data))
            {
                if (output.Data.Contains("Duration"))
                {
                    // ffmpeg writes lines such as "  Duration: 00:01:23.45, start: 0.000000". The
                    // start index plus 10 skips "Duration: ", and the next 8 characters give
                    // "00:01:23", so the hundredths are dropped.
                    int starIndex = output.Data.LastIndexOf("Duration");
                    int count = 8;
                    format_time = output.Data.Substring(starIndex + 10, count);
                    mediaFormatTime = format_time;
                }
            }
        }

        /// <summary>
        /// Loads one .pls playlist. It returns the playlist's thumbnail signature, its total play
        /// time, and a ScheduleItem describing the enabled areas and the scrolling text. It also
        /// adds one DataTable row to m_DataSet per resource file that exists. The file is read
        /// twice: first to count Resource nodes for the progress bar's maximum, then to build the
        /// item. A missing file returns empty strings and a null item, and a file that does not
        /// parse as XML returns an item with nothing filled in.
        /// </summary>
        public static void LoadPlayList(string filePath, out string thumbSig, out ScheduleItem tempScheduleItem, out string timeTotal)
        {
            // filePath must contain a backslash. parentPath is the playlist's folder without its
            // trailing backslash, and resource names in the file are resolved against it.
            string parentPath = filePath.Substring(0, filePath.LastIndexOf("\\"));
            FrmProgress progressForm = new FrmProgress();
            progressForm.progressBar1.Value = 0;
            string thumbnailSig = "";
            string time = "";
            ScheduleItem tempItem = new ScheduleItem();

            if (!File.Exists(filePath))
            {
                thumbSig = "";
                timeTotal = "";
                tempScheduleItem = null;
                return;
            }
            progressForm.Show();
            // DoEvents lets the progress window paint before the long parse, which runs on the UI
            // thread.
            Application.DoEvents();

            string filePathTemp = filePath;
            int maxCount = 0;
            int curCount = 0;


            #region Get Count Of Layer

            // A load failure here only turns off counting; the same failure is caught again in the
            // second pass.
            bool isSchVersion = true;
            if (File.Exists(filePathTemp))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.Load(filePathTemp);
                }
                catch
                {
                    isSchVersion = false;
                }
                if (isSchVersion)
                {
                    foreach (XmlNode node in xmlDoc.SelectNodes("/TorranoPoster/Programme/AreaList"))
                    {
                        foreach (XmlNode xNode in node.SelectNodes("Resource"))
                        {

                            maxCount += 1;
                        }
                    }
                }
            }

            #endregion

            progressForm.progressBar1.Maximum = maxCount;
            // Example: D:\Show\show.pls gives the XmlFilePath D:\Show\show.xml.
            tempItem = new ScheduleItem("", "", "", "");//For Layer Tip
            tempItem.XmlFilePath = filePath.Replace("pls", "xml");
            // The item joins scheduleItemLoadList before its contents are read, so it stays in the
            // list even when a scale or resolution check below returns a null item.
            scheduleItemLoadList.Add(tempItem);

            #region Pls Load

            isSchVersion = true;
            if (File.Exists(filePathTemp))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.Load(filePathTemp);
                }
                catch
                {
                    isSchVersion = false;
                }
                if (isSchVersion)
                {
                    int width, height;
                    width = 0;
                    height = 0;

                    // Programme must carry playtime and thumbSig. The time is returned unparsed as
                    // timeTotal.
                    time = xmlDoc.SelectSingleNode("/TorranoPoster/Programme").Attributes["playtime"].Value;
                    thumbnailSig = xmlDoc.SelectSingleNode("/TorranoPoster/Programme").Attributes["thumbSig"].Value;
                    tempItem.ThumbnailSig = thumbnailSig;
                    // Without a ScreenType node, width and height stay 0 and ScreenScale keeps its
                    // initial value.
                    XmlNode screenTypeNode = xmlDoc.SelectSingleNode("/TorranoPoster/Programme/ScreenType");
                    if (screenTypeNode != null)
                    {
                        tempItem.ScreenMode = screenTypeNode.Attributes["smode"].Value;
                        tempItem.ScreenScale = screenTypeNode.Attributes["apsect"].Value;
                        tempItem.Zones = screenTypeNode.Attributes["zones"].Value;
                        width = int.Parse(screenTypeNode.Attributes["width"].Value);
                        height = int.Parse(screenTypeNode.Attributes["height"].Value);
                        System.Console.WriteLine("TemplateProperty.Resolution" + TemplateProperty.Resolution);
                    }
                    if (tempItem.ScreenScale != null)
                    {
                        // The first playlist that has a scale fixes currentScale, and later ones
                        // must match it. Example: after a "1" playlist, loading a "2" playlist
                        // shows the MainForm.NoAddVerticalInHorzontail message and returns a null
                        // item.
                        if (currentScale == "")
                        {
                            currentScale = tempItem.ScreenScale;
                        }
                        else
                        {
                            if (tempItem.ScreenScale != currentScale)
                            {
                                progressForm.Close();
                                MessageBoxB m = null;
                                if (currentScale == "1")
                                {
                                    m = new MessageBoxB(GetString("MainForm.NoAddVerticalInHorzontail"), GetString("Tips"), 1);
                                }
                                else if (currentScale == "2")
                                {
                                    m = new MessageBoxB(GetString("MainForm.NoAddHorzontailInVertical"), GetString("Tips"), 1);
                                }
                                m.ShowDialog();
                                thumbSig = "";
                                timeTotal = "";
                                tempScheduleItem = null;
                                return;
                            }
                            else
                            {
                                if (TemplateProperty.Resolution != null)
                                {
                                    // TemplateProperty.Resolution has the form "W*H". "1920*1080"
                                    // splits at '*' into 1920 and 1080, and both must equal this
                                    // playlist's width and height; otherwise a message is shown
                                    // and a null item is returned.
                                    if (width != int.Parse(TemplateProperty.Resolution.Substring(0, TemplateProperty.Resolution.IndexOf('*'))) || height != int.Parse(TemplateProperty.Resolution.Substring(TemplateProperty.Resolution.IndexOf('*') + 1)))
                                    {
                                        System.Console.WriteLine(TemplateProperty.Resolution.Substring(TemplateProperty.Resolution.IndexOf('*') + 1));
                                        progressForm.Close();
                                        MessageBoxB m = new MessageBoxB(GetString("MainForm.NoAddRightResolution"), GetString("Tips"), 1);
                                        m.ShowDialog();
                                        thumbSig = "";
                                        timeTotal = "";
                                        tempScheduleItem = null;
                                        return;
                                    }//END OF 
                                }//END OF If
                                TemplateProperty.Resolution = width.ToString() + "*" + height.ToString();
                            }//End if
                        }//End if
                    }
                    // The resolution is replaced by this playlist's size whether or not a check
                    // ran, so the next load is compared against this one.
                    TemplateProperty.Resolution = width.ToString() + "*" + height.ToString();
                    // All area flags start false, and only the areas found below turn them on.
                    tempItem.is_bgdEnabled = false;
                    tempItem.is_vidEnabled = false;
                    tempItem.is_img1Enabled = false;
                    tempItem.is_img2Enabled = false;
                    tempItem.is_img3Enabled = false;
                    tempItem.is_img4Enabled = false;
                    tempItem.is_logoEnabled = false;
                    tempItem.is_dateEnabled = false;
                    tempItem.is_timeEnabled = false;

                    // Date and time are Screen/Area entries rather than AreaList entries, and are
                    // matched by name without regard to case.
                    foreach (XmlNode node in xmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        if (node.Attributes["name"].Value.ToLower() == "date")
                        {
                            tempItem.is_dateEnabled = true;
                            continue;
                        }
                        if (node.Attributes["name"].Value.ToLower() == "time")
                        {
                            tempItem.is_timeEnabled = true;
                            continue;
                        }
                    }
                    foreach (XmlNode node in xmlDoc.SelectNodes("/TorranoPoster/Programme/AreaList"))
                    {
                        // Media areas map to per-item tables, each name prefixed by the item's Id:
                        // bg to "_bgdGridControl", video to "_vidGridControl", image1 to image4 to
                        // "_img1GridControl" to "_img4GridControl", and logo to
                        // "_logoGridControl". Any other name is ignored unless it is scrolltext.
                        if (node.Attributes["name"].Value.ToLower() == "bg" ||
                            node.Attributes["name"].Value.ToLower() == "video" ||
                            node.Attributes["name"].Value.ToLower() == "image1" ||
                            node.Attributes["name"].Value.ToLower() == "image2" ||
                            node.Attributes["name"].Value.ToLower() == "image3" ||
                            node.Attributes["name"].Value.ToLower() == "image4" ||
                            node.Attributes["name"].Value.ToLower() == "logo")
                        {
                            string tableName = tempItem.Id;
                            if (node.Attributes["name"].Value.ToLower() == "bg")
                            {
                                tempItem.is_bgdEnabled = true;
                                tableName += "_bgdGridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "video")
                            {
                                tempItem.is_vidEnabled = true;
                                tableName += "_vidGridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "image1")
                            {

                                tempItem.is_img1Enabled = true;
                                tableName += "_img1GridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "image2")
                            {

                                tempItem.is_img2Enabled = true;
                                tableName += "_img2GridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "image3")
                            {

                                tempItem.is_img3Enabled = true;
                                tableName += "_img3GridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "image4")
                            {

                                tempItem.is_img4Enabled = true;
                                tableName += "_img4GridControl";
                            }
                            else if (node.Attributes["name"].Value.ToLower() == "logo")
                            {
                                tempItem.is_logoEnabled = true;
                                tableName += "_logoGridControl";
                            }

                            // Each table is created once. If it already exists, rows are appended
                            // after the ones it holds.
                            if (!m_DataSet.Tables.Contains(tableName))
                            {
                                DataTable tmpTable = new DataTable();
                                tmpTable.TableName = tableName;
                                tmpTable.Columns.Add("sequenceNumber", typeof(string));
                                tmpTable.Columns.Add("imageFile", typeof(string));
                                tmpTable.Columns.Add("imageFileFull", typeof(string));
                                tmpTable.Columns.Add("intervalTime", typeof(string));
                                tmpTable.Columns.Add("intervalValue", typeof(int));
                                tmpTable.Columns.Add("transferMode", typeof(int));
                                tmpTable.Columns.Add("previewImage", typeof(Image));
                                tmpTable.Columns.Add("intervalIcon", typeof(Image));
                                tmpTable.Columns.Add("transferIcon", typeof(Image));
                                m_DataSet.Tables.Add(tmpTable);
                            }
                            foreach (XmlNode xmlNode in node.SelectNodes("Resource"))
                            {
                                // Progress advances before the existence check, so skipped
                                // resources still count toward the maximum set in the first pass.
                                progressForm.backgroundWorker1.ReportProgress(++curCount);
                                string filePathToCheck = parentPath;
                                int interval;
                                int intervalHour = 0;
                                int intervalMinute = 0;
                                int intervalSecond = 0;
                                int transferMode;
                                if (!filePathToCheck.EndsWith("\\"))
                                {
                                    filePathToCheck += "\\";
                                }
                                // Resource names are relative to the playlist folder: D:\Show plus
                                // "a.jpg" gives D:\Show\a.jpg. A missing file is skipped and gets
                                // no row.
                                filePathToCheck += xmlNode.Attributes["name"].Value;

                                if (!File.Exists(filePathToCheck))
                                {
                                    continue;
                                }

                                string intervalStr = xmlNode.Attributes["duration"].Value;
                                // This default interval from settings stays when duration is empty
                                // or not in a recognized form.
                                interval = Settings.Default.DefaultImageInterval;
                                intervalHour = interval / 3600;
                                intervalMinute = (interval - intervalHour * 60) / 60;
                                intervalSecond = interval - (intervalHour * 60 + intervalMinute) * 60;

                                if (!int.TryParse(xmlNode.Attributes["transmode"].Value, out transferMode))
                                {
                                    transferMode = Settings.Default.DefaultSlideMode;
                                }
                                // "h:m:s" and "m:s" are accepted. "00:01:30" gives (0 × 60 + 1) ×
                                // 60 + 30 = 90 seconds and "2:15" gives 135. Any other shape, or a
                                // part that is not a number, keeps the default.
                                if (!String.IsNullOrEmpty(intervalStr))
                                {
                                    string[] strs = intervalStr.Split(new char[] { ':' });
                                    if (strs != null)
                                    {
                                        if (strs.Length == 3)
                                        {
                                            if (int.TryParse(strs[0], out intervalHour) && int.TryParse(strs[1], out intervalMinute) && int.TryParse(strs[2], out intervalSecond))
                                            {
                                                interval = (intervalHour * 60 + intervalMinute) * 60 + intervalSecond;
                                            }
                                        }
                                        else if (strs.Length == 2)
                                        {
                                            if (int.TryParse(strs[0], out intervalMinute) && int.TryParse(strs[1], out intervalSecond))
                                            {
                                                interval = intervalMinute * 60 + intervalSecond;
                                            }
                                        }
                                    }
                                }

                                DataRow row = m_DataSet.Tables[tableName].NewRow();
                                // sequenceNumber is 1-based in row order, so the third row of a
                                // table gets 3.
                                row["sequenceNumber"] = m_DataSet.Tables[tableName].Rows.Count + 1;
                                row["intervalIcon"] = Resources.timer;
                                row["imageFile"] = Utilities.GetFileName(filePathToCheck);
                                row["imageFileFull"] = filePathToCheck;
                                row["intervalValue"] = interval;
                                row["transferMode"] = transferMode;
                                // This is a plain suffix test on the lower-cased path, so ".JPG"
                                // matches as well.
                                if (filePathToCheck.ToLower().EndsWith("jpg") || filePathToCheck.ToLower().EndsWith("jpeg") || filePathToCheck.ToLower().EndsWith("bmp") || filePathToCheck.ToLower().EndsWith("png"))
                                {
                                    row["intervalTime"] = intervalStr;
                                    if (node.Attributes["name"].Value.ToLower() == "bg" || node.Attributes["name"].Value.ToLower() == "logo")
                                    {
                                        // Background and logo images, like swf and all other
                                        // files, get the inactive icon of mode 26. Other images
                                        // get the icon of their own mode, so mode 5 loads
                                        // "Transfer_Mode_05".
                                        row["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                                    }
                                    else
                                    {
                                        row["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", transferMode));
                                    }
                                    row["previewImage"] = Utilities.GetPreviewImage(filePathToCheck, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                                }
                                else if (filePathToCheck.ToLower().EndsWith("swf"))
                                {
                                    row["intervalTime"] = intervalStr;
                                    row["transferIcon"] =Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                                    row["previewImage"] = Utilities.GetPreviewImage(filePathToCheck, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                                }
                                else
                                {
                                    row["intervalTime"] = intervalStr;
                                    row["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                                    row["previewImage"] = Utilities.GetPreviewImage(filePathToCheck, 48, 48, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                                }


                                m_DataSet.Tables[tableName].Rows.Add(row);
                            }
                        }
                        else if (node.Attributes["name"].Value.ToLower() == "scrolltext")
                        {
                            progressForm.backgroundWorker1.ReportProgress(++curCount);
                            if (node.HasChildNodes)
                            {
                                // The text settings sit on the first child of the area's first
                                // child. That element must carry path, file, encoding, size,
                                // speed, bgmix, color, bgcolor and direction.
                                string scrollTextFile = node.FirstChild.ChildNodes[0].Attributes["path"].Value;
                                if (!scrollTextFile.EndsWith("\\"))
                                {
                                    scrollTextFile += "\\";
                                }
                                scrollTextFile += node.FirstChild.ChildNodes[0].Attributes["file"].Value;
                                string txtFileEncode = node.FirstChild.ChildNodes[0].Attributes["encoding"].Value;
                                string txtFileSize = node.FirstChild.ChildNodes[0].Attributes["size"].Value;
                                string textSpeed = node.FirstChild.ChildNodes[0].Attributes["speed"].Value;
                                string txtBgTransparent = node.FirstChild.ChildNodes[0].Attributes["bgmix"].Value;

                                string fontColor = node.FirstChild.ChildNodes[0].Attributes["color"].Value;
                                string fontBgColor = node.FirstChild.ChildNodes[0].Attributes["bgcolor"].Value;
                                string rollDeriction = node.FirstChild.ChildNodes[0].Attributes["direction"].Value;

                                // Colors use HTML notation, such as "#FF0000" or "Red".
                                Color fontColorTemp = ColorTranslator.FromHtml(fontColor);
                                Color fontBgColorTemp = ColorTranslator.FromHtml(fontBgColor);
                                string txtContent = node.FirstChild.ChildNodes[0].InnerText;

                                // Scrolling text is enabled when the text file exists or the
                                // element carries inline text. In that case size and speed must
                                // parse as integers.
                                if (File.Exists(scrollTextFile) || !string.IsNullOrEmpty(txtContent))
                                {
                                    tempItem.ScrollingText.Enabled = true;
                                    tempItem.ScrollingText.FontSize = int.Parse(txtFileSize);
                                    tempItem.ScrollingText.Speed = int.Parse(textSpeed);
                                    tempItem.ScrollingText.Transparency = txtBgTransparent;
                                    tempItem.ScrollingText.ForeColor = fontColorTemp;
                                    tempItem.ScrollingText.BackColor = fontBgColorTemp;
                                    tempItem.ScrollingText.TextFilePath = scrollTextFile;
                                    tempItem.ScrollingText.ScrollDirection = rollDeriction;
                                    // Removes each CR LF that is followed by an underscore,
                                    // joining the marked lines into one.
                                    string txtContentAfterFormat = txtContent.Replace("\r\n_", "");//格式化换行显示的滚动字幕
                                    tempItem.ScrollingText.TextString = txtContentAfterFormat;
                                    tempItem.Encoding = txtFileEncode;
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            progressForm.Close();
            progressForm.Dispose();
            // The item returned here is the same object that was added to scheduleItemLoadList.
            tempScheduleItem = tempItem;
            thumbSig = thumbnailSig;
            timeTotal = time;
        }

        /// <summary>
        /// Saves the items of scheduleItemList as one .pls package. The path is m_Tag unless saveAs
        /// is set or nothing was saved yet; then a save dialog opens with strName as the suggested
        /// name, and cancelling ends without saving. Before packaging, a background with the texts
        /// drawn on it is made and written to row 0 of the default item's background table. Each
        /// item's media collections are then rebuilt from m_DataSet. m_Tag and m_Status change only
        /// when the package dialog returns OK.
        /// </summary>
        public static void SavePlayList(bool saveAs, string strName)
        {
            hasSaved = true;
            // With no items or no tables there is nothing to save and the method returns, though
            // hasSaved is already set.
            if (scheduleItemList.Count == 0 || m_DataSet.Tables.Count == 0)
            {
                return;
            }
            string filePath = string.Empty;
            if (!saveAs && m_Tag != null)
            {
                filePath = m_Tag;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Utilities.SaveFileDialog("SyriTor(*.pls)|*.pls", "EditorUserControl.LastSaveGplFolder", strName);
            }

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            // An existing file is removed first so that the package is written fresh.
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            List<ScheduleItem> fileList = new List<ScheduleItem>();
            foreach (ScheduleItem scheduleItem in scheduleItemList)
            {
                ScheduleItem item = scheduleItem as ScheduleItem;
                if (item == null)
                {
                    continue;
                }
                
                string currentTemplateNamePath = m_AppPath + "\\SCENE\\";
                string currentTemplateName = "";
                // The texts are drawn on the Bg.jpg of what step 2 was built from: a template of
                // SCENE\<trade> (Bg.jpg in its folder), or an opened programme's SyriTor.xml.
                currentTemplateName = DefaultItem.XmlFilePath;
                //XXX\SCENE\exportsale\kkkk.xml
                string oldBackgroundPath = SavePackageProgressForm.TemplateBackground(currentTemplateName);
                string newBackgroundPath = m_AppPath + "\\buffer\\newBackground.jpg";
                newBackgroundPath = Utilities.GetNewBG(oldBackgroundPath, newBackgroundPath);

                if (System.IO.File.Exists(newBackgroundPath))
                {
                    // MediaEncrypt derives the SavedBgd subfolder name from the buffer path. The
                    // copy then lives outside the buffer folder, which MainForm_FormClosing
                    // deletes.
                    string newXfilePath = MediaEncrypt.encrypt(newBackgroundPath);//防止文件名冲突
                    if (!System.IO.Directory.Exists(m_AppPath + "\\SavedBgd\\" + newXfilePath))
                    {
                        System.IO.Directory.CreateDirectory(m_AppPath + "\\SavedBgd\\" + newXfilePath);
                    }
                    if (System.IO.File.Exists(m_AppPath + "\\SavedBgd\\" + newXfilePath + "\\newBackground.jpg"))
                    {
                        System.IO.File.Delete(m_AppPath + "\\SavedBgd\\" + newXfilePath + "\\newBackground.jpg");//由于涉及到路径问题，做文件复制处理
                    }
                    System.IO.File.Copy(newBackgroundPath, m_AppPath + "\\SavedBgd\\" + newXfilePath + "\\newBackground.jpg");
                    newBackgroundPath = m_AppPath + "\\SavedBgd\\" + newXfilePath + "\\newBackground.jpg";

                    // The table is chosen by DefaultItem's Id, whichever item the loop is on, and
                    // when that table exists it must have a row 0.
                    string tableName = DefaultItem.Id.ToString() + "_";
                    string bgTableName = tableName + "bgdGridControl";
                    if (m_DataSet.Tables.Contains(bgTableName))
                    {
                        m_DataSet.Tables[bgTableName].Rows[0]["imageFileFull"] = newBackgroundPath;
                        m_DataSet.Tables[bgTableName].Rows[0]["imageFile"] = Utilities.GetFileName(newBackgroundPath);
                    }

                }
                // Every item gets the thumbnail signature currently held by the playlist-edit
                // step.
                item.ThumbnailSig = XUC_StepPage_2_PlaylistEdit.thumbSig;
                // The collections are rebuilt after the background row changed, so the package
                // refers to the new background file.
                FillScheduleItemWithMedia(item);
                fileList.Add(item);
            }
            SavePackageProgressForm savePackageProgressForm = new SavePackageProgressForm(filePath, fileList, m_DataSet);
            savePackageProgressForm.hintLabel.Text = GetString("SavePackageProgressForm.SavePackage");
            // ShowDialog blocks until the package form closes, and only an OK result counts as
            // saved.
            if (savePackageProgressForm.ShowDialog() == DialogResult.OK)
            {
                m_Tag = filePath;
                m_Status = PlayListStatus.Saved;
            }
        }//END OF SavePlayList

        /// <summary>
        /// Saves scheduleItemLoadList as a .sch schedule. It follows the same path, dialog and
        /// overwrite rules as SavePlayList(bool, string), but uses m_SCHTag and m_SCHStatus and
        /// regenerates no background.
        /// </summary>
        public static void SaveSCH(bool saveAs, string strName)
        {
            hasListSaved = true;
            if (scheduleItemLoadList.Count == 0 || m_DataSet.Tables.Count == 0)
            {
                return;
            }
            string filePath = string.Empty;
            if (!saveAs && m_SCHTag != null)
            {
                filePath = m_SCHTag;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Utilities.SaveFileDialog("SyriTor(*.sch)|*.sch", "EditorUserControl.LastSaveGplFolder", strName);
            }

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            List<ScheduleItem> fileList = new List<ScheduleItem>();
            // The list is sorted in place by ScheduleItem's own ordering, so later readers of
            // scheduleItemLoadList see the sorted order too.
            scheduleItemLoadList.Sort();
            foreach (ScheduleItem scheduleItem in scheduleItemLoadList)
            {
                ScheduleItem item = scheduleItem as ScheduleItem;
                if (item == null)
                {
                    continue;
                }
                
                FillScheduleItemWithMedia(item);
                fileList.Add(item);
            }
            SavePackageProgressForm savePackageProgressForm = new SavePackageProgressForm(filePath, fileList, m_DataSet);
            savePackageProgressForm.hintLabel.Text = GetString("SavePackageProgressForm.SavePackage");
            if (savePackageProgressForm.ShowDialog() == DialogResult.OK)
            {
                m_SCHTag = filePath;
                m_SCHStatus = PlayListStatus.Saved;
            }
        }//END OF Save Pls List

        // Save List Only Use For MediaView
        public static void SavePlayList(string filePath)
        {
            // Writes scheduleItemLoadList to the given path without a dialog and leaves m_Tag and
            // the status fields unchanged. An empty path, an empty list or a DataSet with no
            // tables ends without saving.
            if (scheduleItemLoadList.Count == 0 || m_DataSet.Tables.Count == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            List<ScheduleItem> fileList = new List<ScheduleItem>();
            foreach (ScheduleItem scheduleItem in scheduleItemLoadList)
            {
                ScheduleItem item = scheduleItem as ScheduleItem;
                if (item == null)
                {
                    continue;
                }

                    string tableName = DefaultItem.Id.ToString() + "_";
                    string bgTableName = tableName + "bgdGridControl";
                    string oldBackgroundPath = "";
                    // New takes Bg.jpg from the current template under Horizontal or Vertical,
                    // chosen by TemplateProperty.Horizon. Opened takes Bg.jpg from the folder of
                    // m_SelectPlsPath. Any other status keeps the background row as it is. Unlike
                    // SavePlayList(bool, string), the new background stays in the buffer folder.
                    if (currentStatus == PlayListStatus.New)
                    {
                        if (TemplateProperty.Horizon)
                        {
                            oldBackgroundPath = m_AppPath + "\\SCENE\\" + m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName + "\\Bg.jpg";
                        }
                        else
                        {
                            oldBackgroundPath = m_AppPath + "\\SCENE\\" + m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName + "\\Bg.jpg";
                        }
                        string newBackgroundPath = System.Windows.Forms.Application.StartupPath + "\\buffer\\newBackground.jpg";
                        newBackgroundPath = Utilities.GetNewBG(oldBackgroundPath, newBackgroundPath);

                        if (m_DataSet.Tables.Contains(bgTableName))
                        {
                            m_DataSet.Tables[bgTableName].Rows[0]["imageFileFull"] = newBackgroundPath;
                            m_DataSet.Tables[bgTableName].Rows[0]["imageFile"] = Utilities.GetFileName(newBackgroundPath);
                        }
                    }
                    else if (currentStatus == PlayListStatus.Opened)
                    {
                        if (m_DataSet.Tables.Contains(bgTableName))
                        {
                            oldBackgroundPath = m_SelectPlsPath.Substring(0, m_SelectPlsPath.LastIndexOf("\\") + 1) + "Bg.jpg";
                            string newBackgroundPath = System.Windows.Forms.Application.StartupPath + "\\buffer\\newBackground.jpg";
                            newBackgroundPath = Utilities.GetNewBG(oldBackgroundPath, newBackgroundPath);

                            m_DataSet.Tables[bgTableName].Rows[0]["imageFileFull"] = newBackgroundPath;
                            m_DataSet.Tables[bgTableName].Rows[0]["imageFile"] = Utilities.GetFileName(newBackgroundPath);
                        }

                    }

                    FillScheduleItemWithMedia(item);
                    fileList.Add(item);
            }
            SavePackageProgressForm savePackageProgressForm = new SavePackageProgressForm(filePath, fileList, m_DataSet);
            savePackageProgressForm.hintLabel.Text = GetString("MainForm.SavePackageTips");
            // The dialog result is not checked, so the caller gets no signal of whether the
            // package was written.
            savePackageProgressForm.ShowDialog();
        }//END OF SavePlayList

        /// <summary>
        /// Rebuilds the seven media collections of one item from its m_DataSet tables in row order,
        /// so the grids' current order becomes the saved order. A table that does not exist leaves
        /// its collection empty, and a null item is ignored. Example: an item whose Id is 7 reads
        /// "7_bgdGridControl", "7_vidGridControl" and so on.
        /// </summary>
        public static void FillScheduleItemWithMedia(ScheduleItem scheduleItem)
        {
            if (scheduleItem == null)
            {
                return;
            }
            scheduleItem.bgdCollection.Clear();
            scheduleItem.vidCollection.Clear();
            scheduleItem.img1Collection.Clear();
            scheduleItem.img2Collection.Clear();
            scheduleItem.img3Collection.Clear();
            scheduleItem.img4Collection.Clear();
            scheduleItem.logoCollection.Clear();

            string tableName = scheduleItem.Id.ToString() + "_";
            string bgTableName = tableName + "bgdGridControl";
            // These are the same table names that LoadPlayList creates: "<Id>_" plus the area
            // suffix.
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.bgdCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "vidGridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.vidCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "img1GridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.img1Collection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "img2GridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.img2Collection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "img3GridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.img3Collection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "img4GridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.img4Collection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            bgTableName = tableName + "logoGridControl";
            if (m_DataSet.Tables.Contains(bgTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[bgTableName].Rows)
                {
                    scheduleItem.logoCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }
        }//END OF FillScheduleItemWithMedia

        /// <summary>
        /// Reset Template FolderChildren
        /// </summary>
        private void ResetTemplate()
        {
            // Under each orientation folder of SCENE\<trade>, a subfolder is deleted with all its
            // contents unless an .Xml of the same name sits beside it. Horizontal\Shop\ survives
            // with Horizontal\Shop.Xml, while Horizontal\Old\ without Old.Xml goes. Names match
            // case-sensitively, and only within the same parent.
            string templateFolder = m_AppPath + "\\SCENE\\" + m_Trade;
            if (Directory.Exists(templateFolder))
            {
                DirectoryInfo remoteInfo = new DirectoryInfo(templateFolder);
                DirectoryInfo[] fullDirInfo = remoteInfo.GetDirectories();

                List<string> templateList = new List<string>();

                if (0 < fullDirInfo.Length)
                {
                    foreach (DirectoryInfo xDir in fullDirInfo)
                    {
                        templateList.Clear();
                        // The file pattern matches without regard to case on Windows, so
                        // "shop.xml" is found too and protects a folder named "shop".
                        FileInfo[] fileInfo = xDir.GetFiles("*.Xml", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo xFile in fileInfo)
                        {
                            string templateName = xFile.Name;
                            // Only the last extension is stripped, so "Shop.v2.Xml" protects a
                            // folder named "Shop.v2".
                            templateName = templateName.Substring(0, templateName.LastIndexOf("."));
                            templateList.Add(templateName);
                        }

                        foreach (DirectoryInfo dir in xDir.GetDirectories())
                        {
                            if (!templateList.Contains(dir.Name))
                            {
                                // The recursive delete removes the folder with all its files and
                                // subfolders.
                                dir.Delete(true);
                            }
                        }

                    }
                }
            }
        }//END OF ResetTemplate

        /// <summary>
        /// Looks up a localized string in DEFAULT_CULTURE and creates the ResourceManager on first
        /// use. If the lookup throws, DEFAULT_CULTURE is replaced with the current culture for this
        /// call and every later one. A key that is not found returns null rather than throwing.
        /// </summary>
        public static string GetString(string itemName)
        {
            string strReturn = string.Empty;
            if (LANGUAGE_RESOURCE == null)
            {
                LANGUAGE_RESOURCE = new System.Resources.ResourceManager("SyriTor.Globalization.SyriTor", Assembly.GetExecutingAssembly());
            }
            try
            {
                strReturn = LANGUAGE_RESOURCE.GetString(itemName,DEFAULT_CULTURE);
            }
            catch
            {
                DEFAULT_CULTURE = System.Globalization.CultureInfo.CurrentCulture;
                strReturn = LANGUAGE_RESOURCE.GetString(itemName,DEFAULT_CULTURE);
            }
            return strReturn;
        }//END OF GetString

        /// <summary>
        /// Startup sequence, run once when the form first loads. GetNetID comes first because the
        /// UDP services below use ADEPNetID, and the static collections are created before the
        /// pages apply their languages. The database path is set before the Terminal update and
        /// DeletePassFile, which both open the database, and the listeners start last.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            GetNetID();
            // The flags are distinct bits, so adding them equals OR-ing them. AnimateWindow blocks
            // for the 200 ms; where user32 has none (Mono), the window shows without the slide.
            try { AnimateWindow(this.Handle, 200, AW_SLIDE + AW_ACTIVATE + AW_HOR_POSITIVE); } catch (TypeLoadException) { } //显示窗体，效果为从左往右滑动，等待时间为200ms
            m_BufferFolder = m_AppPath + "\\buffer\\";
            m_PublishDisk = m_AppPath + "\\FTPServer\\";
            m_MediaFolder = m_PublishDisk + "\\MEDIA\\";
            m_SchFolder = m_PublishDisk + "\\SCHEDULE\\";

            // The buffer folder is hidden only when it is created here; a folder that already
            // exists keeps its attributes.
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(m_BufferFolder);
                dirInfo.Create();
                dirInfo.Attributes |= FileAttributes.Hidden;
            }


            // These statics are null until this point, so LoadPlayList, the save methods and users
            // of StaticTextDI depend on the form having loaded.
            m_DataSet = new DataSet();
            _StaticTextDI = new Dictionary<string, StaticTextEdit>();
            scheduleItemList = new List<ScheduleItem>();
            scheduleItemLoadList = new List<ScheduleItem>();
            plsDictionary = new Dictionary<string, string>();
            resourceFileList = new List<ResourceFile>();

            //Load Languagage
            xuc_startPage.ApplyLanguage();
            xuc_sp_container.ApplyLanguage();

            //刷新Step Bar
            xuc_sp_container.xuc_sp_stepBar.Invalidate();

            //Load Select Template
            xuc_sp_container.xuc_sp_template.Applylanguage();

            xuc_sp_container.xuc_sp_edit.Invalidate();

            //Load PlayList Edit 
            xuc_sp_container.xuc_sp_edit.ApplyLanguage();

            //Load Schedule
            xuc_sp_container.xuc_sp_schedule.xuC_RadioGroup.ApplyLanguage();

            //Load Output
            xuc_sp_container.xuc_sp_output.Invalidate();
            xuc_sp_container.xuc_sp_output.ApplyLanguage();

            xuc_sp_container.xuc_sp_schedule.Invalidate();
            xuc_sp_container.xuc_sp_schedule.ApplyLanguage();

            xuc_sp_container.xuc_sp_template.Invalidate();

            //Load Form Top Language
            xuc_formTopBorder.ApplyLanguage();
            // Closes the splash screen once localization is done, before the database and network
            // work begins.
            Splasher.Close();

            SyriTor.PackageCore.Utilities.dataBasePath = System.Windows.Forms.Application.StartupPath + "\\data\\SyriTor.db";
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
            {
                conn.Open();
                System.Data.SQLite.SQLiteCommand cmd = conn.CreateCommand();
                // Every terminal row gets Online=2 and State=1 at startup; the statement has no
                // WHERE clause.
                cmd.CommandText = "update Terminal set Online=2,State=1";
                cmd.ExecuteNonQuery();
            }

            DeletePassFile();

            //UDP服务
            MyUdpServer.UdpServer(UDPListenPort, SyriTor.MainForm.ADEPNetID);
            // The UDP server listens on UDPListenPort, one broadcast goes to UDPSendPort and
            // another to UDPListenPort. The trailing 1 and 5 are passed through unchanged.
            MyUdpServer.UdpBroadCastClient(SyriTor.MainForm.ADEPNetID, SyriTor.MainForm.UDPSendPort, 1);
            MyUdpServer.UdpBroadCasetADPE(SyriTor.MainForm.ADEPNetID, SyriTor.MainForm.UDPListenPort, 5);

            CreateServerSocket();
        }//END OF MainForm_Load

        /// <summary>
        /// Saves the settings, including the last-directory map, then removes the buffer folder
        /// with its temporary backgrounds and ignores any failure. After the hide animation the
        /// process is killed, which ends the UDP and TCP services and every other thread at once.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();

            try
            {
                if (Directory.Exists(m_AppPath + "\\buffer\\"))
                {
                    Directory.Delete(m_AppPath + "\\buffer\\", true);
                }
            }
            catch
            {
 
            }
            try { AnimateWindow(this.Handle, 200, AW_SLIDE + AW_HIDE + AW_HOR_POSITIVE); } catch (TypeLoadException) { } //关闭窗体，效果为滑动，等待时间为200ms
            Process.GetCurrentProcess().Kill();
        }//END OF MainForm_FormClosing

        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all its children bottom to top in one
        /// double-buffered pass, which avoids flicker when the docked pages repaint.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // 防止控件闪烁 
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED 
                return cp;
            }
        }//END OF CreateParams

        /// <summary>
        /// Draws the outline of the borderless window. It draws a line one pixel below the top, a
        /// rounded rectangle of radius 5 just inside the edges, and one of radius 6 that starts one
        /// pixel outside the top-left corner.
        /// </summary>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            g.DrawLine(new Pen(Color.DarkGray), new Point(0, 1), new Point(Width, 1));
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, Width - 1, Height - 2), 5));
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, Width + 3, Height), 6));
        }//END OF MainForm_Paint

        /// <summary>
        /// Created in MainForm_Load; StaticTextDI exposes it to other code by key.
        /// </summary>
        static Dictionary<string, StaticTextEdit> _StaticTextDI;
        public static Dictionary<string, StaticTextEdit> StaticTextDI
        {
            get { return MainForm._StaticTextDI; }
            set { MainForm._StaticTextDI = value; }
        }

        /// <summary>
        /// Item whose Id names the background table that both SavePlayList overloads rewrite.
        /// SavePlayList(bool, string) also takes the source of its background from this item's
        /// XmlFilePath.
        /// </summary>
        public static ScheduleItem DefaultItem
        {
            get
            {
                return defaultItem;
            }
            set
            {
                defaultItem = value;
            }
        }
        private static ScheduleItem defaultItem;
        #region IDE生产的代码 - 严禁修改！
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the image lists and the menu created in InitializeComponent, so
            // disposing it releases them with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.navbarImageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.navbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.appMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.ribbonImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.ribbonImageCollectionLarge = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollectionLarge)).BeginInit();
            this.SuspendLayout();
            // 
            // navbarImageListLarge
            // 
            this.navbarImageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("navbarImageListLarge.ImageStream")));
            this.navbarImageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.navbarImageListLarge.Images.SetKeyName(0, "Mail_16x16.png");
            this.navbarImageListLarge.Images.SetKeyName(1, "Organizer_16x16.png");
            // 
            // navbarImageList
            // 
            this.navbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("navbarImageList.ImageStream")));
            this.navbarImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.navbarImageList.Images.SetKeyName(0, "Inbox_16x16.png");
            this.navbarImageList.Images.SetKeyName(1, "Outbox_16x16.png");
            this.navbarImageList.Images.SetKeyName(2, "Drafts_16x16.png");
            this.navbarImageList.Images.SetKeyName(3, "Trash_16x16.png");
            this.navbarImageList.Images.SetKeyName(4, "Calendar_16x16.png");
            this.navbarImageList.Images.SetKeyName(5, "Tasks_16x16.png");
            // 
            // appMenu
            // 
            this.appMenu.Name = "appMenu";
            this.appMenu.ShowRightPane = true;
            // 
            // ribbonImageCollection
            // 
            this.ribbonImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonImageCollection.ImageStream")));
            this.ribbonImageCollection.Images.SetKeyName(0, "Ribbon_New_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(1, "Ribbon_Open_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(2, "Ribbon_Close_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(3, "Ribbon_Find_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(4, "Ribbon_Save_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(5, "Ribbon_SaveAs_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(6, "Ribbon_Exit_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(7, "Ribbon_Content_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(8, "Ribbon_Info_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(9, "Ribbon_Bold_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(10, "Ribbon_Italic_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(11, "Ribbon_Underline_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(12, "Ribbon_AlignLeft_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(13, "Ribbon_AlignCenter_16x16.png");
            this.ribbonImageCollection.Images.SetKeyName(14, "Ribbon_AlignRight_16x16.png");
            // 
            // ribbonImageCollectionLarge
            // 
            this.ribbonImageCollectionLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.ribbonImageCollectionLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonImageCollectionLarge.ImageStream")));
            this.ribbonImageCollectionLarge.Images.SetKeyName(0, "Ribbon_New_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(1, "Ribbon_Open_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(2, "Ribbon_Close_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(3, "Ribbon_Find_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(4, "Ribbon_Save_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(5, "Ribbon_SaveAs_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(6, "Ribbon_Exit_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(7, "Ribbon_Content_32x32.png");
            this.ribbonImageCollectionLarge.Images.SetKeyName(8, "Ribbon_Info_32x32.png");
            // 
            // MainForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::SyriTor.Properties.Resources.Androidlogo;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SyriTor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonImageCollectionLarge)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }//END OF Class MainForm
}//END OF NameSpace SyriTor
