namespace SyriTor {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;

	using DevExpress.XtraEditors;

	using SyriTor.PackageCore;

	using System.Xml;
	using Microsoft.Win32;
	public class PreviewForm : XtraForm {
		private ScheduleItem m_ScheduleItems;
		private System.Data.DataSet m_MediaDataSet;
		private double Bmix;
		private string htmlBackColor = "#FFFFE0";

		private Font font;
		private double scrollAreaHeight;
		private int hDefault, wDefault;
		private int ScreenH, ScreenW;
		private string scrollText = "";//滚动文字
		private string scrollTextSplit = "";//分屏滚动文字

		private string strColor = "";
		private string BmixSplit = "100";

		private int fontsize = 10;//文字大小
		private Color backcolor = Color.Black;//文字背景颜色
		private int speed = 10;//文字滚动速度
		private string direction = "1";//文字滚动方向
		private Color forecolor = Color.Black;//文字颜色

		private Point scrollLocation; ////文字滚动位置 单屏

		private double scrollLocationX;//单屏滚动位置相对于屏幕比例
		private double scrollLocationY;
		private double scrollHeight;//文字区域高 单屏
		private double scrollWidth;//文字去宽 单屏
		private Point scrollLocation_DIY;

		private double sw, sh;//放大缩小后宽高

		private string screenMode = "100";

		private Point scrollLoc;//文字区域 分屏

		private double iPercent = 1.0;//放大缩小倍数

		private List<Area> areaList = new List<Area>();
		private List<Resource> resourceList = new List<Resource>();
		private List<Mp3Resource> mp3List = new List<Mp3Resource>();
		double aLeft = 0, aTop = 0, aWidth = 0, aHight = 0;
		private string[] iPosterList = { "imp", "iss" };
		private string[] picTypeList = { "jpg", "jpeg", "png", "bmp", "gif" };
		private string[] videoTypeList = { "avi","flv","mpeg","wmv","mpg","ra","rm","ram","rmvb","dat","mov","asf","mtv","mkv","3gp","mp4","amv","dmv","divx", "ts" };

		#region Dates and Time
		System.Windows.Forms.HtmlWindow hw;
		int WebScrollTop = 0, WebScrollLeft = 0;
		private Point scrollLocation_Now;//记录滚动窗口当前位置,确保拖动预览窗体滚动窗口也跟随

		private ScrollBackForm scrollbackFrom;//底色
		private ScrollTitle scrolltitle;//文字
		private logoDateTimerForm ldtForm;
		int errorWidth = 0;
		private Point ldtLoc;
		private Point ldtLoc_Now;
		int iwidth, iheight, itop, ileft;
		#endregion

		private System.ComponentModel.IContainer components = null;

		public PreviewForm(ScheduleItem scheduleItem, System.Data.DataSet mediaData, out bool isPlay) {
			this.InitializeComponent();

			this.SetStyle(
				 ControlStyles.AllPaintingInWmPaint |
				 ControlStyles.OptimizedDoubleBuffer |
				 ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();   // 通知采用新样式

			ScreenH = Screen.PrimaryScreen.Bounds.Height;
			ScreenW = Screen.PrimaryScreen.Bounds.Width;

			m_ScheduleItems = scheduleItem;
			m_MediaDataSet = mediaData;
			string unpackPath = Application.StartupPath + "\\Program";
			screenMode = scheduleItem.ScreenMode;
			
			DeleteFolder(unpackPath);
			CreateFolder();
			GetScrollText();

			bool isCreate = true;

			string filePath = "";
			filePath = m_ScheduleItems.XmlFilePath;

			if (File.Exists(filePath)) {
				XmlDocument doc = new XmlDocument();
				try {
					doc.Load(filePath);
				} catch {
					isCreate = false;
				}
				if (isCreate) {
					foreach (XmlNode xn in doc.SelectNodes("/TorranoPoster/Programme/ScreenType")) {
						wDefault = Convert.ToInt32(xn.Attributes["width"].Value);
						hDefault = Convert.ToInt32(xn.Attributes["height"].Value);
					}
					foreach (XmlNode xn in doc.SelectNodes("/TorranoPoster/Programme/Screen/Area")) {
						if (xn.Attributes["name"].Value == "Date") {
							dateFontSize = Utilities.ConvertStringToDouble(xn.Attributes["size"].Value.Substring(0, xn.Attributes["size"].Value.IndexOf("p")));
						} else if (xn.Attributes["name"].Value == "Time") {
							timeFontSize = Utilities.ConvertStringToDouble(xn.Attributes["size"].Value.Substring(0, xn.Attributes["size"].Value.IndexOf("p")));
						}
					}
					this.ClientSize = new Size(wDefault, hDefault + 28); ;

					string logoPath = "";
					int top = 0, left = 0, width = 0, height = 0;
					if (m_ScheduleItems.is_logoEnabled) {

						foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_logoGridControl"].Rows) {
							logoPath = dr["imageFileFull"].ToString().Replace("\\", "/");
							GetAreaSize("Logo");
							top = (int)(aTop * hDefault / 100);
							left = (int)(aLeft * wDefault / 100);
							width = (int)(aWidth * wDefault / 100);
							height = (int)(aHight * hDefault / 100);
						}
					}

					ldtForm = logoDateTimerForm.instance(logoPath, top, left, width, height, m_ScheduleItems.is_dateEnabled, m_ScheduleItems.is_timeEnabled);
					ldtForm.Bounds = new Rectangle(new Point(this.webBrowserLoad.Left, this.webBrowserLoad.Top), new Size(this.wDefault - 15, this.hDefault + this.panelControl1.Height));
					ldtLoc = new Point(ldtForm.Location.X, ldtForm.Location.Y);

					if (m_ScheduleItems.is_dateEnabled) {
						GetAreaSize("Date");
						ldtForm.dateLabel.Top = (int)(aTop * hDefault / 100);
						ldtForm.dateLabel.Left = (int)(aLeft * wDefault / 100);
						ldtForm.dateLabel.Width = (int)(aWidth * wDefault / 100);
						ldtForm.dateLabel.Height = (int)(aHight * hDefault / 100);
						ldtForm.dateLabel.Font = new Font("Arial", (float)dateFontSize);
						ldtForm.dateLabel.ForeColor = dateColor;
					}
					if (m_ScheduleItems.is_timeEnabled) {
						GetAreaSize("Time");
						ldtForm.timeLabel.Top = (int)(aTop * hDefault / 100);
						ldtForm.timeLabel.Left = (int)(aLeft * wDefault / 100);
						ldtForm.timeLabel.Width = (int)(aWidth * wDefault / 100);
						ldtForm.timeLabel.Height = (int)(aHight * hDefault / 100);
						ldtForm.timeLabel.Font = new Font("Arial", (float)timeFontSize);
						ldtForm.timeLabel.ForeColor = timeColor;
					}
					ldtForm.SetDateTimeStyle(dateStyle, timeStyle);

					this.AddOwnedForm(ldtForm);
					ldtForm.Show();

					#region 插入文字区域
					if (scrollTextSplit != "") {
						try {
							string tempTransparency = scheduleItem.ScrollingText.Transparency;
							string tempBmix = tempTransparency.Substring(0, tempTransparency.LastIndexOf("%"));
							BmixSplit = tempBmix;
						} catch (Exception ex) {
							string str = ex.Message;
							BmixSplit = "100";
						}
					}

					if (scrollText != "") {
						try {
							try {
								string tempTransparency = scheduleItem.ScrollingText.Transparency;
								string tempBmix = tempTransparency.Substring(0, tempTransparency.LastIndexOf("%"));
								double aa = Utilities.ConvertStringToDouble(tempBmix);
								Bmix = Utilities.ConvertStringToDouble(aa / 100);
							} catch (Exception ex) {
								string str = ex.Message;
								Bmix = 1;
							}

							backcolor = scheduleItem.ScrollingText.BackColor;
							forecolor = scheduleItem.ScrollingText.ForeColor;
							fontsize = scheduleItem.ScrollingText.FontSize;
							switch (fontsize) {
								case 20:
									scrollAreaHeight = 20 + 17;
									break;
								case 40:
									scrollAreaHeight = 40 + 34;
									break;
								case 60:
									scrollAreaHeight = 60 + 51;
									break;
							}
							font = new Font("宋体", fontsize);
							speed = Convert.ToInt32(scheduleItem.ScrollingText.Speed);
							direction = scheduleItem.ScrollingText.ScrollDirection;
							if (screenMode == "100" || screenMode == "200") //分屏字幕位置固定
							{
								scrollLoc = new Point(3, (int)(hDefault - scrollAreaHeight + 60));
								scrollbackFrom = ScrollBackForm.Instance(this.Location, Bmix, backcolor, scrollLoc, this.Width - 23, (int)scrollAreaHeight);
								scrolltitle = ScrollTitle.Instantce1(this.Location, font, forecolor, scrollText, speed, direction, scrollLoc, this.Width - 20, (int)scrollAreaHeight);
								ldtForm.AddOwnedForm(scrollbackFrom);
								scrollbackFrom.AddOwnedForm(scrolltitle);
								scrollbackFrom.Show();
								scrolltitle.Show();
								scrollLocation_Now = scrollbackFrom.Location;
							} else //单屏字幕位置可更改
							  {
								GetScrollSize();

								sw = scrollWidth;
								sh = scrollHeight;

								scrollLocation_DIY = new Point((int)scrollLocationX + 3, (int)scrollLocationY + panelControl1.Height);
								if (scrollLocation_DIY.X + (int)sw > this.Right - 20) {
									errorWidth = scrollLocation_DIY.X + (int)sw - (this.Right - 20);
								}
								scrollbackFrom = ScrollBackForm.Instance(this.Location, Bmix, backcolor, scrollLocation_DIY, (int)scrollWidth - errorWidth, (int)scrollHeight);
								scrolltitle = ScrollTitle.Instantce1(this.Location, font, forecolor, scrollText, speed, direction, scrollLocation_DIY, (int)scrollWidth - errorWidth, (int)scrollHeight);

								ldtForm.AddOwnedForm(scrollbackFrom);
								scrollbackFrom.AddOwnedForm(scrolltitle);

								scrollbackFrom.Show();
								scrolltitle.Show();

								scrollLocation_Now = scrollbackFrom.Location;
							}
						} catch (Exception ex) {
							string str = ex.Message;
							MessageBox.Show(str);
						}
					}
					#endregion

					GetResource();
					switch (wDefault) {
						case 1080:
						case 1536:
						case 1920:
						case 2048:
							this.QuearterRadioButton.Select();
							break;
						case 720:
						case 768:
						case 1024:
						case 1280:
						case 1366:
							this.halfRadioButton.Select();
							break;
						default:
							this.QuearterRadioButton.Select();
							break;
					}
					PreviewProgram();
					isPlay = true;
				} else {
					MessageBoxB msg = new MessageBoxB(MainForm.GetString("Preview.viewError"), MainForm.GetString("Tips"), 1);//视屏播放出错。
					msg.ShowDialog();
					isPlay = false;
				}
			} else {
				MessageBoxB msg = new MessageBoxB(MainForm.GetString("Preview.TemplateNotExists"), MainForm.GetString("Tips"), 1);//节目模板不存在。
				msg.ShowDialog();
				isPlay = false;
			}
		}

		private void ApplyLanguage() {
			this.Text = MainForm.GetString("Preview.Name");
			labelControlTitle.Text = MainForm.GetString("Preview.Name");
		}

		#region Methods
		private void GetAreaSize(string areaName) {
			bool isCreate = true;

			aHight = 0;
			aWidth = 0;
			string filePath = "";
			filePath = m_ScheduleItems.XmlFilePath;
			XmlDocument doc = new XmlDocument();
			try {
				doc.Load(filePath);
			} catch {
				isCreate = false;
			}
			if (isCreate) {
				foreach (XmlNode xn in doc.SelectNodes("/TorranoPoster/Programme/Screen/Area")) {
					if (xn.Attributes["name"].Value.Equals(areaName)) {
						aLeft = Utilities.ConvertStringToDouble(xn.Attributes["left"].Value.Substring(0, xn.Attributes["left"].Value.IndexOf('%')));
						aTop = Utilities.ConvertStringToDouble(xn.Attributes["top"].Value.Substring(0, xn.Attributes["top"].Value.IndexOf('%')));
						aWidth = Utilities.ConvertStringToDouble(xn.Attributes["width"].Value.Substring(0, xn.Attributes["width"].Value.IndexOf('%')));
						aHight = Utilities.ConvertStringToDouble(xn.Attributes["height"].Value.Substring(0, xn.Attributes["height"].Value.IndexOf('%')));

						if (xn.Attributes["name"].Value == "Date") {
							String ss = xn.Attributes["color"].Value;
							dateColor = ColorTranslator.FromHtml(ss);
							dateStyle = xn.Attributes["style"].Value;
						} else if (xn.Attributes["name"].Value == "Time") {
							String ss = xn.Attributes["color"].Value;
							timeColor = ColorTranslator.FromHtml(ss);
							timeStyle = xn.Attributes["style"].Value;
						}
					}
					if (xn.Attributes["name"].Value == "Bg") {
						htmlBackColor = xn.Attributes["color"].Value;
					}
				}
			}
		}

		#region  删除文件
		public static void DeleteFolder(string dir) {
			try
			{
				if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
				{
					foreach (string d in Directory.GetFileSystemEntries(dir))
					{
						if (File.Exists(d))
						{
							File.Delete(d);//直接删除其中的文件 
						}
						else
							DeleteFolder(d);//递归删除子文件夹 
					}
					Directory.Delete(dir);//删除已空文件夹                   
				}
			}
			catch (Exception ex) { string str = ex.Message; }
		}
		#endregion

		#region 创建文件
		public static void CreateFolder() {
			string unpackPath = Application.StartupPath + "\\Program";
			//判断program文件夹是否存在，不存在创建一个文件夹
			if (Directory.Exists(unpackPath)) {
				return;
			} else {
				Directory.CreateDirectory(unpackPath);
			}
		}

		#endregion
		#region 获取文字滚动区域
		private void GetScrollSize() {
			bool isCreate = true;
			string filePath = "";
			filePath = m_ScheduleItems.XmlFilePath;
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(filePath);
			}
			catch
			{
				isCreate = false;
			}
			if (isCreate)
			{
				foreach (XmlNode xn in doc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
				{
					if (xn.Attributes["name"].Value.Equals("Text"))
					{
						scrollLocationX = wDefault * Utilities.ConvertStringToDouble(xn.Attributes["left"].Value.Substring(0, xn.Attributes["left"].Value.IndexOf('%'))) / 100;
						scrollLocationY = hDefault * Utilities.ConvertStringToDouble(xn.Attributes["top"].Value.Substring(0, xn.Attributes["top"].Value.IndexOf('%'))) / 100;
						scrollWidth = wDefault * Utilities.ConvertStringToDouble(xn.Attributes["width"].Value.Substring(0, xn.Attributes["width"].Value.IndexOf('%'))) / 100;
						scrollHeight = hDefault * Utilities.ConvertStringToDouble(xn.Attributes["height"].Value.Substring(0, xn.Attributes["height"].Value.IndexOf('%'))) / 100;
						scrollLocation = new Point((int)scrollLocationX, (int)scrollLocationY);
						break;
					}
				}
			}
		}
		#endregion

		#region 获取滚动文字
		/// <summary>
		/// 为滚动文字赋值
		/// </summary>
		public void GetScrollText() {
			if (!string.IsNullOrEmpty(m_ScheduleItems.ScrollingText.TextString)) {
				StringBuilder sb = new StringBuilder();
				sb.Append(m_ScheduleItems.ScrollingText.TextString);

				if (screenMode != "101" && screenMode != "102" && screenMode != "201" && screenMode != "202")
				{
					scrollText = sb.ToString();
					scrollText = scrollText.Replace("\r", "");
					scrollText = scrollText.Replace("\n", "");
				}
				else
				{
					scrollTextSplit = sb.ToString();
					scrollTextSplit = scrollTextSplit.Replace("\r", "");
					scrollTextSplit = scrollTextSplit.Replace("\n", "");
				}
				sb = null;
			}

			strColor = ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(m_ScheduleItems.ScrollingText.ForeColor.R, m_ScheduleItems.ScrollingText.ForeColor.G, m_ScheduleItems.ScrollingText.ForeColor.B));
		}
		#endregion

		#region 获取缩放比例
		/// <summary>
		/// 得到缩放比例
		/// </summary>
		/// <param name="img"></param>
		/// <param name="areaWidth"></param>
		/// <param name="areaHeight"></param>
		private void GetImgScale(Image img, int areaWidth, int areaHeight) {
			if ((float)img.Width / (float)areaWidth > (float)img.Height / (float)areaHeight) {
				iwidth = areaWidth;
				iheight = img.Height * areaWidth / img.Width;

				itop = (areaHeight - iheight) / 2;
				ileft = 0;
			} else {
				iheight = areaHeight;
				iwidth = img.Width * areaHeight / img.Height;

				ileft = (areaWidth - iwidth) / 2;
				itop = 0;
			}
		}
		#endregion

		/// <summary>
		/// 设置资源文件路径
		/// </summary>
		public void GetResource() {
			//首先提取版面，读取每个版面的图尺寸，进而在预览界面附加显示
			areaList.Clear();
			resourceList.Clear();
			if (m_ScheduleItems.is_bgdEnabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_bgdGridControl")) {
				//背景区域信息
				Area area = new Area();
				area.areaID = 1;//预览界面显示ID
				GetAreaSize("Bg");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;
				int resoureIndex = 0;
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_bgdGridControl"].Rows) {
					Resource resource = new Resource();
					resoureIndex = resoureIndex + 1;
					resource.ID = resoureIndex;
					resource.areaID = 1;
					resource.resourceType = ReType.jpg;

					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					resource.MediaOppositePath = resource.ID + resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					string times = dr["intervalTime"].ToString();
					DateTime dt = DateTime.Parse(times);
					int playTime = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
					resource.PlayTime = playTime;
					resource.aType = areaType.BGD;
					resource.transferMode = dr["transferMode"].ToString();
					resource.mp3Index = -1;
					resourceList.Add(resource);
					resource = null;
				}
				areaList.Add(area);
				area = null;
			}
			if (m_ScheduleItems.is_vidEnabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_vidGridControl")) {
				//视频区域信息
				Area area = new Area();
				area.areaID = 2;
				GetAreaSize("Video");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;

				int resourceIndex = 0;
				Resource resource = new Resource();
				Resource video = null;
				StringBuilder sb = null;
				StreamWriter streamWriter = null;
				string time = "";
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_vidGridControl"].Rows) {
					resource = new Resource();
					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					string medianamebefore = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					if (videoTypeList.Contains(medianamebefore.ToLower())) {
						if (sb == null) {
							video = new Resource();

							video.areaID = 2;
							video.resourceType = ReType.video;
							resourceIndex++;
							video.ID = resourceIndex;
							video.PlayTime = 0;
							string times = dr["intervalTime"].ToString();
							DateTime dt = DateTime.Parse(times);
							var tt = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
							video.PlayTime += tt;
							time = dr["transferMode"].ToString();

							streamWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, video.ID));
							sb = new StringBuilder();
							sb.Append("\r\n<?wpl version='1.0'?>");
							sb.Append("\r\n<smil><head>");
							sb.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
							sb.Append("\r\n<author>TorraNo</author>");
							sb.Append("\r\n<title>视频播放列表</title>");
							sb.Append("\r\n</head>");
							sb.Append("\r\n<body><seq>");
							sb.AppendFormat("\r\n<media src='{0}'/>", resource.MediaPath);

						} else {
							sb.AppendFormat("\r\n<media src='{0}'/>", resource.MediaPath);
							string times = dr["intervalTime"].ToString();
							DateTime dt = DateTime.Parse(times);
							var tt = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
							video.PlayTime += tt;
						}
					} else if (iPosterList.Contains(medianamebefore.ToLower())) {
						if (sb != null) {
							sb.Append("\r\n</seq></body>");
							sb.Append("\r\n</smil>");
							streamWriter.Write(sb);
							streamWriter.Close();
							sb = null;
							streamWriter = null;
							video.MediaOppositePath = video.ID + ".wpl";
							video.aType = areaType.VID;
							video.transferMode = dr["transferMode"].ToString();
							resourceList.Add(video);
							video = null;
						}
						string floderName = resource.MediaPath.Replace("/", "");
						floderName = floderName.Replace(":", "");
						floderName = floderName.Replace(" ", "");
						string strPath = Application.StartupPath + "\\buffer\\" + floderName + "\\\\";
						XmlDocument iPosterDocument = new XmlDocument();
						iPosterDocument.Load(strPath + "iPoster.xml");

						string mode = "";
						foreach (XmlNode xn in iPosterDocument.SelectNodes("/programe/group")) {
							if (xn.Attributes["name"].Value.ToLower() == "imp") {
								mode = "imp"; //类型为图文同步
							} else if (xn.Attributes["name"].Value.ToLower() == "iss") {
								if (xn.Attributes["syncmode"].Value == "2") {
									mode = "iss2";//类型为视频播完后继续播图
								} else {
									mode = "iss1";//类型为视频音频同步
								}
							}
						}
						if (mode == "imp") {
							//image module type
							foreach (XmlNode xnGroups in iPosterDocument.SelectNodes("/programe/group")) {
								foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
									int playTime = 0;
									int intervalTime = 0;
									string transeMode = xn.Attributes["mode"].Value;
									string interval = xn.Attributes["interval"].Value;
									intervalTime = System.Convert.ToInt32(interval.Substring(0, 2)) * 3600 + System.Convert.ToInt32(interval.Substring(3, 2)) * 60 + System.Convert.ToInt32(interval.Substring(6, 2));
									string medianame = strPath + xn.Attributes["audio"].Value;
									if (File.Exists(medianame)) {
										MediaPlayer myPlay = new MediaPlayer();
										myPlay.Open(medianame);
										playTime = (int)(myPlay.AudioLength / 1000);
										myPlay.Close();
										Mp3Resource mp3 = new Mp3Resource();
										mp3.ID = mp3List.Count;
										mp3.isLess = false;
										streamWriter = new StreamWriter(string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID));
										sb = new StringBuilder();
										sb.Append("\r\n<?wpl version='1.0'?>");
										sb.Append("\r\n<smil><head>");
										sb.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
										sb.Append("\r\n<author>TorraNo</author>");
										sb.Append("\r\n<title>视频播放列表</title>");
										sb.Append("\r\n</head>");
										sb.Append("\r\n<body><seq>");
										sb.AppendFormat("\r\n<media src='{0}'/>", medianame);
										sb.Append("\r\n</seq></body>");
										sb.Append("\r\n</smil>");
										streamWriter.Write(sb);
										streamWriter.Close();
										sb = null;
										streamWriter = null;
										mp3.MediaPath = string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID);
										mp3List.Add(mp3);
									}
									resource = new Resource();
									resource.areaID = 1;
									resource.MediaPath = strPath + xn.Attributes["video"].Value;
									resourceIndex++;
									resource.ID = resourceIndex;


									if (File.Exists(medianame)) {
										resource.mp3Index = mp3List.Count - 1;
									} else {
										resource.mp3Index = -1;
									}
									resource.nextPicIndex = -1;
									resource.resourceType = ReType.jpg;
									resource.MediaOppositePath = resource.ID + ".wpl";
									resource.PlayTime = intervalTime > playTime ? intervalTime : playTime;
									resource.aType = areaType.VID;
									resource.transferMode = transeMode;
									resourceList.Add(resource);
									resource = null;
								}
							}
						} else if (mode == "iss1") {
							//video module type 2
							int playTime = 0, intervalTime = 0, nupo = 1;
							string medianame = "";
							foreach (XmlNode xnGroups in iPosterDocument.SelectNodes("/programe/group")) {
								if (xnGroups.Attributes["name"].Value.ToLower() == "audio") {
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										medianame = strPath + xn.Attributes["audio"].Value;
										if (File.Exists(medianame)) {
											MediaPlayer myPlay = new MediaPlayer();
											myPlay.Open(medianame);
											playTime = (int)(myPlay.AudioLength / 1000);
											myPlay.Close();

											Mp3Resource mp3 = new Mp3Resource();
											mp3.ID = mp3List.Count;
											mp3.isLess = false;
											streamWriter = new StreamWriter(string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID));
											sb = new StringBuilder();
											sb.Append("\r\n<?wpl version='1.0'?>");
											sb.Append("\r\n<smil><head>");
											sb.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
											sb.Append("\r\n<author>TorraNo</author>");
											sb.Append("\r\n<title>视频播放列表</title>");
											sb.Append("\r\n</head>");
											sb.Append("\r\n<body><seq>");
											sb.AppendFormat("\r\n<media src='{0}'/>", medianame);
											sb.Append("\r\n</seq></body>");
											sb.Append("\r\n</smil>");
											streamWriter.Write(sb);
											streamWriter.Close();
											sb = null;
											streamWriter = null;
											mp3.MediaPath = string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID);
											mp3List.Add(mp3);
										}
									}
								}
							}
							foreach (XmlNode xnGroups in iPosterDocument.SelectNodes("/programe/group")) {
								if (xnGroups.Attributes["name"].Value.ToLower() == "iss") {
									List<int> timeIntervals = new List<int>();
									int temp = 0;
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										string interval = xn.Attributes["interval"].Value;
										intervalTime = System.Convert.ToInt32(interval.Substring(0, 2)) * 3600 + System.Convert.ToInt32(interval.Substring(3, 2)) * 60 + System.Convert.ToInt32(interval.Substring(6, 2));
										int timeInterv = intervalTime - temp;
										timeIntervals.Add(timeInterv);
										temp = intervalTime;
										if (intervalTime > playTime) {
											break;
										}
										nupo = nupo + 1;
									}
									int index = 0;
									int temptime = 0;
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										if (index < nupo - 1) {
											string transeMode1 = xn.Attributes["mode"].Value;
											resource = new Resource();
											resource.areaID = 1;
											resource.MediaPath = strPath + xn.Attributes["video"].Value;
											resourceIndex++;
											resource.ID = resourceIndex;

											if (index == 0) {
												resource.mp3Index = mp3List.Count - 1;
											} else {
												resource.mp3Index = -1;
											}
											resource.nextPicIndex = -1;
											resource.resourceType = ReType.jpg;
											resource.MediaOppositePath = resource.ID + ".wpl";
											if (index == nupo - 2) {
												resource.PlayTime = playTime - temptime;
											} else {
												resource.PlayTime = timeIntervals[index + 1];
												temptime += timeIntervals[index + 1];
											}
											resource.aType = areaType.VID;
											resource.transferMode = transeMode1;
											resourceList.Add(resource);
											resource = null;
											index++;
										}
									}
								}
							}
						} else if (mode == "iss2") {
							int totalplaytime = 0;
							int sustaintime = 0;
							int numPi = 0;
							foreach (XmlNode xnGroups in iPosterDocument.SelectNodes("/programe/group")) {
								//音频是重点，确定播放总时长；视频是衬托，随着音频长度而定。
								if (xnGroups.Attributes["name"].Value.ToLower() == "audio") {
									#region add
									Mp3Resource mp3 = new Mp3Resource();
									mp3.ID = mp3List.Count;
									streamWriter = new StreamWriter(string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID));
									sb = new StringBuilder();
									sb.Append("\r\n<?wpl version='1.0'?>");
									sb.Append("\r\n<smil><head>");
									sb.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
									sb.Append("\r\n<author>TorraNo</author>");
									sb.Append("\r\n<title>视频播放列表</title>");
									sb.Append("\r\n</head>");
									sb.Append("\r\n<body><seq>");
									#endregion
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										string medianame = strPath + xn.Attributes["audio"].Value;
										if (File.Exists(medianame)) {
											MediaPlayer myPlay = new MediaPlayer();
											myPlay.Open(medianame);
											totalplaytime += (int)(myPlay.AudioLength / 1000);
											myPlay.Close();

											sb.AppendFormat("\r\n<media src='{0}'/>", medianame);
										}
									}
									#region add
									sb.Append("\r\n</seq></body>");
									sb.Append("\r\n</smil>");
									streamWriter.Write(sb);
									streamWriter.Close();
									sb = null;
									streamWriter = null;
									if (totalplaytime > sustaintime) {
										mp3.isLess = false;
									} else {
										mp3.isLess = true;
									}
									mp3.MediaPath = string.Format("{0}\\Program\\mp3_{1}.wpl", Application.StartupPath, mp3.ID);
									mp3List.Add(mp3);
									#endregion
								}
								if (xnGroups.Attributes["name"].Value.ToLower() == "iss") {
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										numPi = numPi + 1;
										string sustain = xn.Attributes["interval"].Value;
										sustaintime += System.Convert.ToInt32(sustain.Substring(0, 2)) * 3600 + System.Convert.ToInt32(sustain.Substring(3, 2)) * 60 + System.Convert.ToInt32(sustain.Substring(6, 2));
									}
								}
							}
							int index = 0;

							bool judge = true;
							if (totalplaytime < sustaintime) {
								judge = false;
							}
							foreach (XmlNode xnGroups in iPosterDocument.SelectNodes("/programe/group")) {
								if (xnGroups.Attributes["name"].Value.ToLower() == "iss") {
									int copyTime = 0;
									foreach (XmlNode xn in xnGroups.SelectNodes("pi")) {
										string transeMode = xn.Attributes["mode"].Value;
										string interval = xn.Attributes["interval"].Value;
										sustaintime = System.Convert.ToInt32(interval.Substring(0, 2)) * 3600 + System.Convert.ToInt32(interval.Substring(3, 2)) * 60 + System.Convert.ToInt32(interval.Substring(6, 2));
										resource = new Resource();
										resource.areaID = 1;
										resource.MediaPath = strPath + xn.Attributes["video"].Value;
										resourceIndex++;
										resource.ID = resourceIndex;

										if (index == 0) {
											resource.mp3Index = mp3List.Count - 1;
										} else {
											resource.mp3Index = -1;
										}
										resource.resourceType = ReType.jpg;
										resource.MediaOppositePath = resource.ID + ".wpl";
										resource.PlayTime = sustaintime;
										copyTime += sustaintime;

										if (index == numPi - 1) {
											if (judge) {
												resource.nextPicIndex = resourceList.Count - numPi + 1;
											} else {
												resource.nextPicIndex = -2;
											}
										} else {
											resource.nextPicIndex = -1;
										}
										resource.aType = areaType.VID;
										resource.transferMode = transeMode;
										resourceList.Add(resource);
										resource = null;
										index++;
									}
								}
							}
						}
					} else {
						if (sb != null) {
							sb.Append("\r\n</seq></body>");
							sb.Append("\r\n</smil>");
							streamWriter.Write(sb);
							streamWriter.Close();
							sb = null;
							streamWriter = null;
							video.MediaOppositePath = video.ID + ".wpl";
							video.aType = areaType.VID;
							video.transferMode = dr["transferMode"].ToString();
							resourceList.Add(video);
							video = null;
						}
						resource = new Resource();
						resource.areaID = 2;
						resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
						resourceIndex++;
						resource.ID = resourceIndex;
						if (picTypeList.Contains(medianamebefore.ToLower())) {
							resource.resourceType = ReType.jpg;
						}
						else if (medianamebefore.Equals("swf"))
						{
							resource.resourceType = ReType.flash;
						}
						resource.mp3Index = -1;
						resource.nextPicIndex = -1;
						resource.MediaOppositePath = resource.ID + ".wpl";
						string times = dr["intervalTime"].ToString();
						DateTime dt = DateTime.Parse(times);
						var tt = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
						resource.PlayTime = tt;
						resource.aType = areaType.VID;
						resource.transferMode = dr["transferMode"].ToString();
						resourceList.Add(resource);
						resource = null;
					}
				}
				if (sb != null) {
					sb.Append("\r\n</seq></body>");
					sb.Append("\r\n</smil>");
					streamWriter.Write(sb);
					streamWriter.Close();
					sb = null;
					streamWriter = null;
					video.MediaOppositePath = video.ID + ".wpl";
					video.aType = areaType.VID;
					video.transferMode = time;
					resourceList.Add(video);
					video = null;
				}

				areaList.Add(area);
				area = null;
			}
			if (m_ScheduleItems.is_img1Enabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_img1GridControl")) {
				//图片1区域信息
				Area area = new Area();
				area.areaID = 3;
				GetAreaSize("Image1");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;
				int resoureIndex = 0;
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_img1GridControl"].Rows) {
					Resource resource = new Resource();
					resoureIndex = resoureIndex + 1;
					resource.ID = resoureIndex;
					resource.areaID = 3;
					resource.resourceType = ReType.jpg;

					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					resource.MediaOppositePath = resource.ID + resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					string times = dr["intervalTime"].ToString();
					DateTime dt = DateTime.Parse(times);
					int playTime = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
					resource.PlayTime = playTime;
					resource.aType = areaType.IMG1;
					resource.transferMode = dr["transferMode"].ToString();
					resource.mp3Index = -1;
					resourceList.Add(resource);
					resource = null;
				}
				areaList.Add(area);
				area = null;
			}
			if (m_ScheduleItems.is_img2Enabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_img2GridControl")) {
				//图片2区域信息
				Area area = new Area();
				area.areaID = 4;
				GetAreaSize("Image2");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;
				int resoureIndex = 0;
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_img2GridControl"].Rows) {
					Resource resource = new Resource();
					resoureIndex = resoureIndex + 1;
					resource.ID = resoureIndex;
					resource.areaID = 4;
					resource.resourceType = ReType.jpg;

					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					resource.MediaOppositePath = resource.ID + resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					string times = dr["intervalTime"].ToString();
					DateTime dt = DateTime.Parse(times);
					int playTime = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
					resource.PlayTime = playTime;
					resource.aType = areaType.IMG2;
					resource.transferMode = dr["transferMode"].ToString();
					resource.mp3Index = -1;
					resourceList.Add(resource);
					resource = null;
				}
				areaList.Add(area);
				area = null;
			}
			if (m_ScheduleItems.is_img3Enabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_img3GridControl")) {
				//图片3区域信息
				Area area = new Area();
				area.areaID = 5;
				GetAreaSize("Image3");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;
				int resoureIndex = 0;
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_img3GridControl"].Rows) {
					Resource resource = new Resource();
					resoureIndex = resoureIndex + 1;
					resource.ID = resoureIndex;
					resource.areaID = 5;
					resource.resourceType = ReType.jpg;

					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					resource.MediaOppositePath = resource.ID + resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					string times = dr["intervalTime"].ToString();
					DateTime dt = DateTime.Parse(times);
					int playTime = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
					resource.PlayTime = playTime;
					resource.aType = areaType.IMG3;
					resource.transferMode = dr["transferMode"].ToString();
					resource.mp3Index = -1;
					resourceList.Add(resource);
					resource = null;
				}
				areaList.Add(area);
				area = null;
			}
			if (m_ScheduleItems.is_img4Enabled && this.m_MediaDataSet.Tables.Contains(m_ScheduleItems.Id.ToString() + "_img4GridControl")) {
				//图片4区域信息
				Area area = new Area();
				area.areaID = 6;
				GetAreaSize("Image4");
				area.areaTop = aTop;
				area.areaLeft = aLeft;
				area.areaWidth = aWidth;
				area.areaHeight = aHight;
				int resoureIndex = 0;
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[m_ScheduleItems.Id.ToString() + "_img4GridControl"].Rows) {
					Resource resource = new Resource();
					resoureIndex = resoureIndex + 1;
					resource.ID = resoureIndex;
					resource.areaID = 6;
					resource.resourceType = ReType.jpg;

					resource.MediaPath = dr["imageFileFull"].ToString().Replace("\\", "/");
					resource.MediaOppositePath = resource.ID + resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
					string times = dr["intervalTime"].ToString();
					DateTime dt = DateTime.Parse(times);
					int playTime = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
					resource.PlayTime = playTime;
					resource.aType = areaType.IMG4;
					resource.transferMode = dr["transferMode"].ToString();
					resource.mp3Index = -1;
					resourceList.Add(resource);
					resource = null;
				}
				areaList.Add(area);
				area = null;
			}
		}

		/// <summary>
		/// 生成预览网页
		/// </summary>
		public void GetHtml(int h, int w) {
			int tempH = h;
			int tempW = w;
			StreamWriter streamWriter = new StreamWriter(string.Format("{0}\\Program\\output.html", Application.StartupPath));
			StringBuilder sb = new StringBuilder();
			sb.Append("<HEAD>");
			sb.Append("<META content=\"IE=5.0000\"http-equiv=\"X-UA-Compatible\">");
			sb.Append("\r\n<META content=\"blendTrans(Duration=1.0)\" http-equiv=Page-Enter>");
			sb.Append("\r\n<META content=\"text/html; charset=utf-8\" http-equiv=Content-Type>");
			sb.Append("\r\n<META name=GENERATOR content=\"MSHTML 8.00.6001.18975\">");
			sb.Append("\r\n<SCRIPT type=text/javascript>window.onerror = function(){return true;}</SCRIPT>");
			sb.Append("\r\n<SCRIPT id=jquery type=text/javascript src=\"js/jquery.js\"></SCRIPT>");
			sb.Append("\r\n<SCRIPT id=jquery.marquee type=text/javascript src=\"js/jquery.marquee.js\"></SCRIPT>");
			if (QuearterRadioButton.Checked || (halfRadioButton.Checked && h < w) || defaultRadioButton.Checked) {
				sb.Append("\r\n<style>BODY{ border:0px; overflow:hidden; }</style>");
			}
			sb.Append("\r\n<SCRIPT id=marqueeScript>");
			sb.Append("\r\n    jQuery(function($){");

			sb.Append("\r\n        $(\".optimizeMarquee\").marquee();");
			sb.Append("\r\n    });");
			sb.Append("\r\n</SCRIPT>");
			sb.Append("\r\n</HEAD>");
			sb.Append("\r\n<BODY scroll='yes' style=\"MARGIN-TOP: 0px;background-color: " + htmlBackColor + "; WIDTH: 2000px; HEIGHT: 2000px; MARGIN-LEFT: 0px\"");
			sb.Append(">");

			#region 页面分区显示

			foreach (Area area in areaList.ToArray()) {
				int num_area = 0;
				int num_video = 0;
				double top = tempH * area.areaTop / 100;
				double left = tempW * area.areaLeft / 100;
				double width = tempW * area.areaWidth / 100;
				double height = tempH * area.areaHeight / 100;

				sb.AppendFormat("\r\n<P id=Area{0}Playlist style=\"POSITION: absolute; TOP: {1}px; LEFT: {2}px; WIDTH: {3}px; HEIGHT: {4}px;\">", area.areaID, top, left, width, height);
				sb.AppendFormat("\r\n<DIV id=Area{0}_Items style=\"POSITION: absolute; FILTER: progid:DXImageTransform.Microsoft.Wipe(GradientSize=.50, wipeStyle=1, motion=forward); TOP: {1}px; LEFT: {2}px; WIDTH: {3}px; HEIGHT: {4}px; OVERFLOW: hidden\">", area.areaID, top, left, width, height);
				foreach (Resource res in resourceList.ToArray()) {
					if (res.areaID == area.areaID) {
						num_area++;
						switch (res.resourceType) {
							case ReType.jpg:
								string s = res.MediaPath.Replace("/", "\\");
								s = s.Replace("\\", "\\\\");
								sb.AppendFormat("\r\n<IMG id=Area{0}_ImgObj{1} style=\"DISPLAY: none;WIDTH: {2}px; HEIGHT: {3}px\" border=0 src=\"{4}\">", area.areaID, res.ID, width, height, s);
								break;
							case ReType.flash:
								sb.AppendFormat("\r\n<OBJECT id=Area{0}_SwfObj{1} style=\"DISPLAY: none; WIDTH: {2}px; HEIGHT: {3}px; VideoAttribute: 2000\" codeBase=http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0 classid=clsid:D27CDB6E-AE6D-11cf-96B8-444553540000>", area.areaID, res.ID, width, height);
								sb.Append("\r\n<PARAM NAME=\"_cx\" VALUE=\"7646\">");
								sb.Append("\r\n<PARAM NAME=\"_cy\" VALUE=\"15293\">");
								sb.Append("\r\n<PARAM NAME=\"FlashVars\" VALUE=\"\">");
								sb.AppendFormat("\r\n<PARAM NAME=\"Movie\" VALUE=\"{0}\">", res.MediaPath);
								sb.AppendFormat("\r\n<PARAM NAME=\"Src\" VALUE=\"{0}\">", res.MediaPath);
								sb.Append("\r\n<PARAM NAME=\"WMode\" VALUE=\"Opaque\">");
								sb.Append("\r\n<PARAM NAME=\"Play\" VALUE=\"false\">");
								sb.Append("\r\n<PARAM NAME=\"Loop\" VALUE=\"false\">");
								sb.Append("\r\n<PARAM NAME=\"Quality\" VALUE=\"High\">");
								sb.Append("\r\n<PARAM NAME=\"SAlign\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"Menu\" VALUE=\"-1\">");
								sb.Append("\r\n<PARAM NAME=\"Base\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"AllowScriptAccess\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"Scale\" VALUE=\"ShowAll\">");
								sb.Append("\r\n<PARAM NAME=\"DeviceFont\" VALUE=\"0\">");
								sb.Append("\r\n<PARAM NAME=\"EmbedMovie\" VALUE=\"0\">");
								sb.Append("\r\n<PARAM NAME=\"BGColor\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"SWRemote\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"MovieData\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"SeamlessTabbing\" VALUE=\"1\">");
								sb.Append("\r\n<PARAM NAME=\"Profile\" VALUE=\"0\">");
								sb.Append("\r\n<PARAM NAME=\"ProfileAddress\" VALUE=\"\">");
								sb.Append("\r\n<PARAM NAME=\"ProfilePort\" VALUE=\"0\">");
								sb.Append("\r\n<PARAM NAME=\"AllowNetworking\" VALUE=\"all\">");
								sb.Append("\r\n<PARAM NAME=\"AllowFullScreen\" VALUE=\"false\">");
								sb.Append("\r\n</OBJECT>");
								break;
							case ReType.video:
								sb.AppendFormat("\r\n<object id=\"Area{0}_VidObj{1}\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" type=\"application/x-oleobject\" background=\"white\" color=\"white\" bgcolor=\"white\" width=\"{2}\" height=\"{3}\">",area.areaID,res.ID,width,height);
								sb.AppendFormat("\r\n<param name=\"url\" value=\"{0}\" />",res.MediaOppositePath);
								sb.Append("\r\n<param name=\"stretchToFit\" value=\"true\">");
								sb.Append("\r\n<param name=\"transparentatStart\" value=\"false\" />");
								sb.Append("\r\n<param name=\"animationatStart\" value=\"false\" />");
								sb.Append("\r\n<param name=\"showtracker\" value=\"false\" />");
								sb.Append("\r\n<param name=\"showstatusbar\" value=\"false\" />");
								if (num_video == 0)
								{
									if (num_area == 1)
									{
										sb.Append("\r\n<param name=\"autoStart\" value=\"true\" />");
									}
									else
									{
										sb.Append("\r\n<param name=\"autoStart\" value=\"false\" />");
									}
									num_video = num_video + 1;
								}
								else 
								{
									sb.Append("\r\n<param name=\"autoStart\" value=\"false\" />");
								}
								sb.Append("\r\n<param name=\"showcontrols\" value=\"false\">");
								sb.Append("\r\n<param name=\"uiMode\" value=\"NONE\">");
								sb.Append("\r\n<param name=\"EnableContextMenu\" value=\"false\" />");
								sb.Append("\r\n<param name=\"enabled\" value=\"0\" />");
								if (resourceList.Count == 1 && res.resourceType == default(ReType)){
									sb.Append("\r\n<param name=\"PlayCount\" value=\"10000\" />");
								}
								sb.Append("\r\n</object>");
								break;
						}
					}
				}
				sb.Append("\r\n</DIV>");
				if (area.areaID == 1) {
					sb.Append("\r\n<DIV id=Area1_Items2 style=\"POSITION: absolute;  FILTER: progid:DXImageTransform.Microsoft.Wipe(GradientSize=.50, wipeStyle=1, motion=forward); TOP: 0px; LEFT: 0px; WIDTH: 10px; HEIGHT: 10px; OVERFLOW: hidden\">");
					foreach (Mp3Resource mp3 in mp3List) {
						sb.AppendFormat("\r\n<object id=\"Area1_mp3_{0}\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" type=\"application/x-oleobject\" background=\"white\" color=\"white\" bgcolor=\"white\" width=\"480\" height=\"270\" >",mp3.ID);
						sb.AppendFormat("\r\n<param name=\"url\" value=\"{0}\" />", mp3.MediaPath);
						sb.Append("\r\n<param name=\"stretchToFit\" value=\"true\"/>");
						sb.Append("\r\n<param name=\"transparentatStart\" value=\"false\" />");
						sb.Append("\r\n<param name=\"animationatStart\" value=\"false\" />");
						sb.Append("\r\n<param name=\"showtracker\" value=\"false\" />");
						sb.Append("\r\n<param name=\"showstatusbar\" value=\"false\" />");
						sb.Append("\r\n<param name=\"enabled\" value=\"0\" />");
						sb.Append("\r\n<param name=\"autoStart\" value=\"false\" />");
						sb.Append("\r\n<param name=\"showcontrols\" value=\"false\" />");
						sb.Append("\r\n<param name=\"uiMode\" value=\"invisible\" />");
						sb.Append("\r\n<param name=\"EnableContextMenu\" value=\"false\" />");
						if (mp3.isLess) {
							sb.Append("\r\n<param name=\"PlayCount\" value=\"10000\" />");
						}
						sb.Append("\r\n</object>");
					}
					sb.Append("\r\n</DIV>");
				}

				sb.AppendFormat("\r\n<SCRIPT id=Area{0}_PlaylistScript type=text/javascript>", area.areaID);
				sb.AppendFormat("\r\nvar Area{0}_Prev=0;", area.areaID);
				sb.AppendFormat("\r\nvar Area{0}_Curr=-1;", area.areaID);
				sb.AppendFormat("\r\nvar Area{0}_Items_ELM = document.getElementById(\"Area{0}_Items\");", area.areaID, area.areaID);
				sb.AppendFormat("\r\nvar Area{0}_Count=0;", area.areaID);
				sb.AppendFormat("\r\nvar Area{0}_Re=0;", area.areaID);
				sb.AppendFormat("\r\nvar Cur_Music;");
				sb.AppendFormat("\r\nvar mBool;");
				sb.AppendFormat("\r\nvar isEnable=true;"); //控制声音自动播放

				sb.AppendFormat("\r\nvar Area{0}_Playlist = ", area.areaID);
				sb.Append("{");
				sb.AppendFormat("Pmax:{0},Px:{1},Py:{2},Pw:{3},Ph:{4},", num_area, left, top, width, height);
				sb.Append("\r\nMedia:[");
				foreach (Resource res in resourceList.ToArray()) {
					if (area.areaID == res.areaID) {
						sb.Append("\r\n{");
						switch (res.resourceType) {
							case ReType.jpg:
								string s = res.MediaPath.Replace("/", "\\");
								s = s.Replace("\\", "\\\\");
								string transfereTime = null;
								TransferMode(res.transferMode, out transfereTime);
								sb.AppendFormat("Mclass:'img',Mid:'Area{0}_ImgObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:\"{3}\",Msrc:'{4}',Mp3Index:{5} ,NextPicIndex:{6}", area.areaID, res.ID, res.PlayTime, transfereTime, res.MediaPath, res.mp3Index, res.nextPicIndex);
								break;
							case ReType.flash:
								sb.AppendFormat("Mclass:'swf',Mid:'Area{0}_SwfObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:-1,Msrc:'{3}'", area.areaID, res.ID, res.PlayTime, res.MediaPath);
								break;
							case ReType.video:
								sb.AppendFormat("Mclass:'vid',Mid:'Area{0}_VidObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:-1,Msrc:'{3}'", area.areaID, res.ID, res.PlayTime, res.MediaOppositePath);
								break;
						}
						sb.Append("},");
					}
				}
				sb.Remove(sb.Length - 1, 1);
				//播放音乐

				if (mp3List.Count != 0 && area.areaID == 1) {
					sb.Append("],");
					sb.Append("\r\nMedia2:[");
					foreach (Mp3Resource mp3 in mp3List) {
						sb.Append("\r\n{");
						sb.AppendFormat("Mclass:'mp3',Mid:'Area1_mp3_{0}',Msrc:'{1}'", mp3.ID, mp3.MediaPath);
						sb.Append("},");
					}
					sb.Remove(sb.Length - 1, 1);
					sb.Append("]");
				} else
				  {
					sb.Append("]");
				}
				sb.Append("\r\n};");
				sb.AppendFormat("\r\nif (Area{0}_Curr < 0)", area.areaID);
				sb.Append(" {");
				sb.AppendFormat("\r\nArea{0}_Curr = 0;", area.areaID);
				sb.AppendFormat("\r\nArea{0}_PlayNextItem(0);", area.areaID);
				sb.Append("}");

				#region JavaScript
				sb.AppendFormat("\r\nfunction Area{0}_PlayMedia()", area.areaID);
				sb.Append("{");
				sb.Append("\r\ntransferArray = new Array(0, 1 , 4, 5, 6, 7, 8, 9, 13, 14, 15,16);");
				sb.Append("\r\nvar transferMode;");
				sb.AppendFormat("\r\nvar CurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", area.areaID, area.areaID);
				sb.AppendFormat("\r\nvar PrevELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Prev].Mid);", area.areaID, area.areaID);
				sb.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", area.areaID, area.areaID);
				sb.Append("\r\nvar endtimeout;");

				sb.Append("\r\nif (CurrELM) {");
				sb.Append("\r\nswitch (m.Mclass) {");
				sb.Append("\r\ncase 'img':");
				sb.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 5000;");
				sb.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', endtimeout);", area.areaID);
				//添加音乐
				if (mp3List.Count != 0 && area.areaID == 1)
				{
					sb.Append("\r\nif(m.Mp3Index!=-1)");
					sb.Append("\r\n{");
					sb.Append("\r\nArea1_PlayMusic(m.Mp3Index);");

					sb.Append("\r\n}");
				}

				sb.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", area.areaID, area.areaID);
				sb.Append(" {");
				sb.AppendFormat("\r\nif (Area{0}_Playlist.Media[Area{1}_Prev].Mclass == 'img')", area.areaID, area.areaID);
				sb.Append(" {");

				sb.Append("\r\nif(m.Mtransition != \"null\"){");
				sb.AppendFormat("\r\nArea{0}_Items_ELM.style.filter = m.Mtransition;", area.areaID);
				sb.AppendFormat("\r\nArea{0}_Items_ELM.filters[0].apply();", area.areaID);
				//刷新Div，播放当前媒体
				sb.Append("\r\nCurrELM.style.display = \"\";");
				//设置当前Div为不显示，表示应该播放当前区域的前一个媒体
				sb.Append("\r\nPrevELM.style.display = \"none\";");
				//设置刷新时间
				sb.AppendFormat("\r\nArea{0}_Items_ELM.filters[0].Play(duration=1);", area.areaID);
				sb.Append("\r\n}");
				sb.Append("\r\nelse{CurrELM.style.display = \"\";PrevELM.style.display = \"none\";}");
				sb.Append("\r\n} else {");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\nPrevELM.style.display = \"none\"; ");
				sb.Append("\r\n}");
				sb.Append("\r\n} else if ");
				sb.AppendFormat("(Area{0}_Curr == 0) ", area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");


				sb.Append("\r\ncase 'swf':");
				sb.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
				sb.Append("\r\nsetTimeout('");
				sb.AppendFormat("Area{0}_PlayEnd()', endtimeout);", area.areaID);

				sb.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", area.areaID, area.areaID);
				sb.Append(" {");
				sb.Append("\r\n CurrELM.style.display = \"\";");
				sb.Append("\r\nPrevELM.style.display = \"none\";");
				sb.Append("\r\nCurrELM.Rewind();");
				sb.Append("\r\nCurrELM.play();");
				sb.Append("\r\n}");
				sb.AppendFormat(" else if (Area{0}_Curr == 0)", area.areaID);
				sb.Append(" {");
				sb.Append("\r\n CurrELM.style.display = \"\";");
				sb.Append("\r\nCurrELM.Rewind();");
				sb.Append("\r\nCurrELM.play();");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");


				sb.Append("\r\ncase 'vid':");
				sb.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
				sb.Append("\r\nsetTimeout('");
				sb.AppendFormat("Area{0}_PlayEnd()', endtimeout);", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev) ", area.areaID, area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\nPrevELM.style.display = \"none\";");
				sb.Append("\r\nCurrELM.controls.play();");
				sb.Append("\r\n} ");
				sb.AppendFormat("else if (Area{0}_Curr == 0) ", area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\nCurrELM.controls.play();");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");

				sb.Append("\r\ncase 'rmv':");
				sb.Append("\r\nCurrELM.DoPlay();");
				sb.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
				sb.Append("\r\nsetTimeout('");
				sb.AppendFormat("Area{0}_PlayEnd()', endtimeout);", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", area.areaID, area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\nPrevELM.style.display = \"none\";");
				sb.Append("\r\n} else if ");
				sb.AppendFormat("(Area{0}_Curr == 0) ", area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");
				#endregion //End Js

				sb.Append("\r\ncase 'doc':");
				sb.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 5000;");
				sb.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', endtimeout);", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev) ", area.areaID, area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\nPrevELM.style.display = \"none\";");
				sb.Append("\r\n} else if ");
				sb.AppendFormat("(Area{0}_Curr == 0) ", area.areaID);
				sb.Append("{");
				sb.Append("\r\nCurrELM.style.display = \"\";");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");
				sb.Append("\r\ndefault:");
				sb.Append("\r\nbreak;");
				sb.Append("\r\n}");
				sb.Append("\r\n}");
				sb.Append("\r\n}");


				sb.AppendFormat("\r\nfunction Area{0}_PlayNextItem(next) ", area.areaID);
				sb.Append("{");
				sb.Append("\r\nvar CurrELM;");
				sb.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", area.areaID, area.areaID);
				sb.Append("\r\nvar go_next = 1;");
				sb.Append("\r\nif (next > 0 && m.Mrepeat > 0) ");
				sb.Append("{");
				sb.AppendFormat("\r\nArea{0}_Count++;", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Count < m.Mrepeat)", area.areaID);
				sb.Append("\r\ngo_next = 0;");
				sb.Append("\r\n}");
				sb.Append("\r\nif (go_next) {");
				sb.AppendFormat("\r\nArea{0}_Prev = Area{1}_Curr;", area.areaID, area.areaID);
				sb.Append("\r\ndo {");
				sb.AppendFormat("\r\nArea{0}_Curr += next;", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Curr >= Area{1}_Playlist.Pmax)", area.areaID, area.areaID);
				sb.AppendFormat("\r\nArea{0}_Curr = 0;", area.areaID);
				sb.AppendFormat("\r\nif (Area{0}_Prev == Area{1}_Curr)", area.areaID, area.areaID);
				sb.Append("\r\nbreak;");
				sb.AppendFormat("\r\nCurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", area.areaID, area.areaID);
				sb.Append("\r\n}while(CurrELM == null);");
				sb.AppendFormat("\r\nArea{0}_Count = 0;", area.areaID);
				sb.Append("\r\n}");
				sb.AppendFormat("\r\nArea{0}_PlayMedia();", area.areaID);
				sb.Append("\r\n}");




				sb.AppendFormat("\r\nfunction Area{0}_PlayEnd()", area.areaID);
				sb.Append(" {");

				//Cancel voice
				if (mp3List.Count != 0 && area.areaID == 1)
				{
					sb.Append("\r\nif(isEnable){");
				}
				sb.AppendFormat("\r\nvar CurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", area.areaID, area.areaID);
				sb.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", area.areaID, area.areaID);
				sb.Append("\r\nvar playnext = 0;");

				sb.Append("\r\nswitch(m.Mclass) {");
				sb.Append("\r\ncase 'img':");
				if (mp3List.Count != 0 && area.areaID == 1)
				{
					sb.Append("\r\nif(m.NextPicIndex>=0) {");
					sb.Append("\r\nplaynext=m.NextPicIndex-Area1_Curr;");
					sb.Append("\r\nArea1_Re=1+Area1_Curr;");
					sb.Append("\r\nmBool=true;");
					sb.Append("\r\nsetTimeout('Area1_IsEnd()', 1000); }");
					sb.Append("\r\nelse if(m.NextPicIndex==-2) {");
					sb.Append("\r\nCurMusic.controls.stop();");
					sb.Append("\r\nplaynext=1; }");
					sb.Append("\r\nelse");
				}
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\nbreak;");
				sb.Append("\r\ncase 'swf':");
				sb.Append("\r\nif (m.Mtime <= 0) {");
				sb.Append("\r\nif (CurrELM.CurrentFrame()==CurrELM.TotalFrames-1) {");
				sb.Append("\r\nCurrELM.StopPlay();");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\n} ");
				sb.Append("else {");
				sb.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', 100);", area.areaID);
				sb.Append("\r\n}");
				sb.Append("\r\n} else {");
				sb.Append("\r\nCurrELM.StopPlay();");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");
				sb.Append("\r\ncase 'vid':");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\nbreak;");

				sb.Append("\r\ncase 'rmv':");
				sb.Append("\r\nif (m.Mtime <= 0) {");
				sb.Append("\r\nif (CurrELM.GetPlayState() == 0) {");
				sb.Append("\r\nCurrELM.DoStop();");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\n} else {");
				sb.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', 100);", area.areaID);
				sb.Append("\r\n}");
				sb.Append("\r\n} else {");
				sb.Append("\r\nCurrELM.DoStop();");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\n}");
				sb.Append("\r\nbreak;");

				sb.Append("\r\ncase 'doc':");
				sb.Append("\r\nplaynext = 1;");
				sb.Append("\r\nbreak;");
				sb.Append("\r\ndefault:");
				sb.Append("\r\nbreak;");
				sb.Append("\r\n}");

				sb.Append("\r\nif (playnext)");
				sb.AppendFormat("\r\nArea{0}_PlayNextItem(playnext);", area.areaID);
				if (mp3List.Count != 0 && area.areaID == 1)
				{
					sb.Append("\r\n}else{");
					sb.Append("\r\nisEnable=true;}");
				}
				sb.Append("\r\n}");
				if (mp3List.Count != 0 && area.areaID == 1)
				{
					sb.Append("\r\nfunction Area1_IsEnd(){");
					sb.Append("\r\nif(mBool){");
					sb.Append("\r\nif(CurMusic.Playstate==10){");
					sb.Append("\r\nCurMusic.controls.stop();");
					sb.Append("\r\nmBool=false;");
					sb.Append("\r\nisEnable=false;");
					sb.Append("\r\nArea1_PlayNextItem(Area1_Re-Area1_Curr);}");
					sb.Append("\r\nelse{");
					sb.Append("\r\nsetTimeout('Area1_IsEnd()', 1000);}}}");
					sb.Append("\r\nfunction Area1_PlayMusic(index)");
					sb.Append("{");
					sb.Append("\r\nCurMusic=document.getElementById(Area1_Playlist.Media2[index].Mid);");
					sb.Append("\r\nif(CurMusic.Playstate==10){");
					sb.Append("\r\nCurMusic.controls.stop();");
					sb.Append("\r\nCurMusic.style.display = \"\";");
					sb.Append("\r\nCurMusic.controls.play();");
					sb.Append("\r\n}}");
				}
				sb.Append("\r\n</SCRIPT>");
				sb.Append("\r\n<DIV style=\"POSITION:absolute; top: " + (h - 35) + "px;filter:alpha(opacity=0);\">_</DIV>");
				sb.Append("\r\n<DIV style=\"POSITION:absolute; left: " + (w - 5) + "px;filter:alpha(opacity=0);\">_</DIV>");
				sb.Append("\r\n</P>");
			}
			#endregion

			#region 输出滚动文字
			if (scrollTextSplit != "")
			{
				if (screenMode == "101" || screenMode == "102" || screenMode == "201" || screenMode == "202")//字幕分屏
				{
					string backcolortext = "";
					System.Drawing.Color backColor = m_ScheduleItems.ScrollingText.BackColor;
					backcolortext = ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(backColor.R, backColor.G, backColor.B));
					int rowY = 0;

					//分屏                       
					if (iPercent == 2.0)
					{
						if (screenMode == "201" || screenMode == "202")
						{
							rowY = 10;
						}
					}
					sb.AppendFormat("\r\n <div id=\"marqueediv\" style=\"display: block;background-color: {4};filter:alpha(opacity={5});z-index:2;POSITION: absolute; " +
						"WIDTH: {0}; HEIGHT: {1}; TOP: {2}; LEFT: {3};\"></div>",
						  w, m_ScheduleItems.ScrollingText.FontSize / iPercent * 5.0 / 4.0, h - (int)(m_ScheduleItems.ScrollingText.FontSize / iPercent) * 5 / 4 - rowY, 0, backcolortext, BmixSplit);
					sb.AppendFormat("\r\n <div style=\"display: block;z-index:2;POSITION: absolute; WIDTH: {0}; HEIGHT: {1}; TOP: {2}; LEFT: {3};\"" +
					"onselectstart=\"return false;\">", w, m_ScheduleItems.ScrollingText.FontSize / iPercent * 5.0 / 4.0, h - (int)(m_ScheduleItems.ScrollingText.FontSize / iPercent) * 5.0 / 4.0, 0);
					sb.AppendFormat("\r\n <MARQUEE id=\"marquee\" direction=\"left\" loop=\"-1\" style=\"\" scrollAmount=\"{0}\">", m_ScheduleItems.ScrollingText.Speed);
					sb.AppendFormat("\r\n <font style=\"FONT-FAMILY:Chinese-黑体; COLOR: {0}; FONT-SIZE: {1}px; fontWeight: bold\">{2}</font>", strColor, (int)(m_ScheduleItems.ScrollingText.FontSize / iPercent), scrollTextSplit);
					sb.Append("\r\n</MARQUEE>");
					sb.Append("\r\n</div>");
				}
			}
			#endregion

			sb.Append("\r\n</BODY>");
			streamWriter.Write(sb);
			streamWriter.Close();
			sb = null;
			streamWriter = null;
		}
		#endregion

		public void PreviewProgram() {
			string strRunDir = Application.StartupPath + "\\Program\\output.html";
			if (File.Exists(strRunDir)) {
				this.webBrowserLoad.Navigate(strRunDir);
			}
		}

		private double dateFontSize = 20;
		private double timeFontSize = 20;
		private Color dateColor = Color.White;
		private Color timeColor = Color.White;
		private string dateStyle = "1";
		private string timeStyle = "1";
		private int transtmode = 23;

		private void TransferMode(string inTransferMode, out string outTransferMode) {
			if (inTransferMode != null) {
				if (inTransferMode.Equals("1"))//右穿
				{
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=right)";
				} else if (inTransferMode.Equals("2"))//左穿
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=left)";
				} else if (inTransferMode.Equals("3"))//下穿
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=down)";
				} else if (inTransferMode.Equals("4"))//上穿
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=up)";
				} else if (inTransferMode.Equals("5"))//开窗
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=in,orientation=vertical)";
				} else if (inTransferMode.Equals("6"))//关窗
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=out,orientation=vertical)";
				} else if (inTransferMode.Equals("7"))//横向关门
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=in,orientation=horizontal)";
				} else if (inTransferMode.Equals("8"))//横向开门
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=out,orientation=horizontal)";
				} else if (inTransferMode.Equals("9"))//右移
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=6,direction=right)";
				} else if (inTransferMode.Equals("10"))//下移
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=6,direction=down)";
				} else if (inTransferMode.Equals("11"))//外延
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Iris(irisstyle=square,motion=out)";
				} else if (inTransferMode.Equals("12"))//内缩
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Iris(irisstyle=square,motion=in)";
				} else if (inTransferMode.Equals("15"))//左下楼梯
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=leftdown)";
				} else if (inTransferMode.Equals("16")) //右下楼梯
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=rightdown)";
				} else if (inTransferMode.Equals("17"))//左上楼梯
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=leftup)";
				} else if (inTransferMode.Equals("18"))//右上楼梯
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=rightup)";
				} else if (inTransferMode.Equals("23"))//百叶窗
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.CheckerBoard(direction=right,squaresX=12,squaresY=12)";
				} else if (inTransferMode.Equals("24"))//横向扫描
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.RandomBars(orientation=vertical)";
				} else if (inTransferMode.Equals("25"))//竖向扫描
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.RandomBars(orientation=horizontal)";
				} else if (inTransferMode.Equals("27"))//渐变
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Fade(enabled=ture,overlap=1.0)";
				} else if (inTransferMode.Equals("0"))//随机
				{
					Random random1 = new Random(transtmode++);
					transtmode = 23 + random1.Next(23);
					string newtransetfile = transtmode.ToString();
					outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=" + newtransetfile + ")";
				} else if (inTransferMode.Equals("13"))//百叶窗
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Slide(bands=8,slideStyle=push)";
				} else if (inTransferMode.Equals("21"))//右穿2
				  {
					outTransferMode = "progid:DXImageTransform.Microsoft.Slide(bands=1,slideStyle=push)";
				} else if (inTransferMode.Equals("26")) //消失
				  {
					outTransferMode = "null";
				} else {
					outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=23)";
				}
			} else {
				outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=23)";
			}
		}

		private void PreviewForm_Load(object sender, EventArgs e) {
			this.ApplyLanguage();
		}

		public class Area {
			public int areaID { get; set; }
			public double areaTop { get; set; }
			public double areaLeft { get; set; }
			public double areaWidth { get; set; }
			public double areaHeight { get; set; }
		}
		public class Resource {
			public int ID { get; set; }
			public int areaID { get; set; }
			public string MediaPath { get; set; }
			public string MediaOppositePath { get; set; }
			public int PlayTime { get; set; }
			public areaType aType { get; set; }
			public ReType resourceType { get; set; }
			public string transferMode { get; set; }

			//当 aType==BGD 或者IMG* resoueceType==jpg mp3Index nextPicIndex无作用。
			public int mp3Index { get; set; }
			public int nextPicIndex { get; set; }
		}
		public class Mp3Resource {
			public int ID { get; set; }
			public string MediaPath { get; set; }//播放地址
			public bool isLess { get; set; }
		}
		#region ExtendCall
		public void ExtendCallRadioChecked(bool isMax) {
			if (isMax)
				this.fullRadioButton.Checked = true;
			else
				this.halfRadioButton.Checked = true;
		}
		#endregion

		#region 比率按钮调用
		private void ratioButtonChecked() {
			errorWidth = 0;
			string strRunDir = Application.StartupPath + "\\Program\\output.html";

			int tempH = 0, tempW = 0;
			scrollLocation_DIY = scrollLocation;
			sw = scrollWidth;
			sh = scrollHeight;
			int fc = fontsize;
			int fs = (int)scrollAreaHeight;
			if (QuearterRadioButton.Checked) {
				tempH = hDefault / 3;
				tempW = wDefault / 3;
				iPercent = 3;
				scrollLocation_DIY.X = scrollLocation_DIY.X / 3 + 3;
				scrollLocation_DIY.Y = scrollLocation_DIY.Y / 3 + this.panelControl1.Height;
				sw = (int)(sw / 3);
				sh = (int)(sh / 3);
				fc = fontsize / 3;
				fs = fs / 3;
			}
			if (halfRadioButton.Checked) {
				tempH = hDefault * 50 / 100;
				tempW = wDefault * 50 / 100;
				iPercent = 2;
				scrollLocation_DIY.X = scrollLocation_DIY.X * 50 / 100 + 3;
				scrollLocation_DIY.Y = scrollLocation_DIY.Y * 50 / 100 + 55;
				sw = sw * 50 / 100;
				sh = sh * 50 / 100;
				fc = fontsize * 50 / 100;
				fs = fs * 50 / 100;
			}
			if (fullRadioButton.Checked) {
				tempH = hDefault;
				tempW = wDefault;
				scrollLocation_DIY.X = scrollLocation_DIY.X + 3;
				scrollLocation_DIY.Y = scrollLocation_DIY.Y + 55;
				iPercent = 1;
			}
			if (defaultRadioButton.Checked) {
				Screen primaryScreen = Screen.PrimaryScreen;
				Rectangle secondBounds = primaryScreen.WorkingArea;
				if ((double)hDefault / secondBounds.Height > (double)wDefault / secondBounds.Width) {
					tempH = secondBounds.Height - 58;
					if (wDefault > hDefault) {
						tempW = tempH * 1920 / 1080;
					} else {
						tempW = tempH * 1080 / 1920;
					}
				} else {
					tempW = secondBounds.Width - 6;
					if (wDefault > hDefault) {
						tempH = tempW * 1080 / 1920;
					} else {
						tempH = tempW * 1920 / 1080;
					}

				}
				iPercent = (double)wDefault / tempW;
				fc = (int)(fontsize / iPercent);
				fs = (int)(fs / iPercent);
				scrollLocation_DIY.X = (int)(scrollLocation_DIY.X / iPercent + 3);
				scrollLocation_DIY.Y = (int)(scrollLocation_DIY.Y / iPercent + 30);
				sw = sw / iPercent;
				sh = sh / iPercent;
			}
			this.ClientSize = new Size(tempW, tempH + this.panelControl1.Height);

			int timer_screen = 0;
			if ((iPercent == 1) || (iPercent == 2 && hDefault > wDefault)) {
				timer_screen = 17;
			}

			if (scrollLocation_DIY.X + (int)sw > this.Right - this.Left - 6 - timer_screen) {
				errorWidth = scrollLocation_DIY.X + (int)sw - (this.Right - this.Left - 3 - timer_screen);
				if ((iPercent == 1) || (iPercent == 2 && hDefault > wDefault)) {
					errorWidth += 7;
				}
			}

			int timer_date_err = 0;
			if ((wDefault > hDefault && iPercent == 1) || (hDefault > wDefault && iPercent == 1) || (hDefault > wDefault && iPercent == 2)) {
				timer_date_err = 15;
			}

			#region 更新日历与时钟
			string logoPath = this.m_ScheduleItems.Id + "_logoGridControl";
			// 更新数据
			ldtForm.Bounds = new Rectangle(new Point(this.webBrowserLoad.Left + 3, this.webBrowserLoad.Top), new Size((int)(wDefault / iPercent) - timer_date_err, (int)(hDefault / iPercent) + this.panelControl1.Height));

			if (m_ScheduleItems.is_logoEnabled) {
				foreach (System.Data.DataRow dr in this.m_MediaDataSet.Tables[logoPath].Rows) {
					GetAreaSize("Logo");
					ldtForm.pictureBox1.Top = (int)(aTop * hDefault / 100 / iPercent) + this.panelControl1.Height;
					ldtForm.pictureBox1.Left = (int)(aLeft * wDefault / 100 / iPercent);
					ldtForm.pictureBox1.Width = (int)(aWidth * wDefault / 100 / iPercent);
					ldtForm.pictureBox1.Height = (int)(aHight * hDefault / 100 / iPercent);
					ldtForm.pictureBox1.Visible = true;
				}
			}

			if (m_ScheduleItems.is_dateEnabled) {
				GetAreaSize("Date");
				ldtForm.dateLabel.Top = (int)(aTop * hDefault / 100 / iPercent) + this.panelControl1.Height;
				ldtForm.dateLabel.Left = (int)(aLeft * wDefault / 100 / iPercent);
				ldtForm.dateLabel.Width = (int)(aWidth * wDefault / 100 / iPercent);
				ldtForm.dateLabel.Height = (int)(aHight * hDefault / 100 / iPercent);
				ldtForm.dateLabel.Font = new Font("Arial", (float)(dateFontSize / iPercent));
				ldtForm.dateLabel.ForeColor = dateColor;
				ldtForm.isDateVisable = true;
			}
			if (m_ScheduleItems.is_timeEnabled) {
				GetAreaSize("Time");
				ldtForm.timeLabel.Top = (int)(aTop * hDefault / 100 / iPercent) + this.panelControl1.Height;
				ldtForm.timeLabel.Left = (int)(aLeft * wDefault / 100 / iPercent);
				ldtForm.timeLabel.Width = (int)(aWidth * wDefault / 100 / iPercent);
				ldtForm.timeLabel.Height = (int)(aHight * hDefault / 100 / iPercent);
				ldtForm.timeLabel.Font = new Font("Arial", (float)(timeFontSize / iPercent));
				ldtForm.timeLabel.ForeColor = timeColor;
				ldtForm.isTimeVisable = true;
			}
			ldtForm.SetDateTimeStyle(dateStyle, timeStyle);
			ldtForm.Refresh();
			ldtForm.Location = new Point(this.Location.X + ldtLoc.X, this.Location.Y + ldtLoc.Y);
			#endregion

			if (scrollText != "") {
				try {
					font = new Font("宋体", fc);
					scrollbackFrom = ScrollBackForm.Instance(this.Location, Bmix, backcolor, scrollLocation_DIY, (int)sw - errorWidth, (int)sh);
					scrollbackFrom.Show();
					scrolltitle = ScrollTitle.Instantce1(this.Location, font, forecolor, scrollText, speed, direction, scrollLocation_DIY, (int)sw - errorWidth, (int)sh);
					scrolltitle.Show();
					scrollbackFrom.Refresh();
					scrolltitle.Refresh();
					scrollLocation_Now = scrollbackFrom.Location;
				} catch (Exception ex) {
					string str = ex.Message;
				}
			}

			GetHtml(tempH, tempW);
			PreviewProgram();
			this.labelControlTitle.Location = new Point((this.panelControl1.Width - this.labelControlTitle.Width) / 2, (this.panelControl1.Height - this.labelControlTitle.Height) / 2);
			this.xuC_UserTemplate_CloseBtn1.Location = new Point(this.panelControl1.Width - 53, 0);
		}
		#endregion
		#region RatioButton
		private void QuearterRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (QuearterRadioButton.Checked) {
				ratioButtonChecked();
			}
		}

		private void halfRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (halfRadioButton.Checked) {
				ratioButtonChecked();
			}
		}

		private void fullRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (fullRadioButton.Checked) {
				ratioButtonChecked();
			}
		}

		private void defaultRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (defaultRadioButton.Checked) {
				ratioButtonChecked();
			}
		}
		#endregion

		#region Form

		private void PreviewForm_Move(object sender, EventArgs e) {
			try {
				if (scrollText != "") {
					Point lastLocation = scrollbackFrom.Location;
					scrollbackFrom.Location = new Point(this.Location.X + scrollLocation_DIY.X, this.Location.Y + scrollLocation_DIY.Y);
					scrolltitle.Location = new Point(this.Location.X + scrollLocation_DIY.X, this.Location.Y + scrollLocation_DIY.Y);
					scrollLocation_Now = new Point(scrollLocation_Now.X + scrollbackFrom.Location.X - lastLocation.X, scrollLocation_Now.Y + scrollbackFrom.Location.Y - lastLocation.Y);
				}
				ldtForm.Location = new Point(this.Location.X + ldtLoc.X, this.Location.Y + ldtLoc.Y);
			} catch (Exception ex) {
				string str = ex.Message;
			}
		}

		private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e) {
			try {
				webBrowserLoad.Dispose();
				if (scrollbackFrom != null) {
					scrollbackFrom.Dispose();
				}
				if (scrolltitle != null) {
					scrolltitle.Dispose();
				}
				if (ldtForm != null) {
					ldtForm.Dispose();
				}
			} catch (Exception ex) {
				string str = ex.Message;
			}
		}

		private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e) {
			//清空output.html文件
			string path = Application.StartupPath + "\\Program\\output.html";
			if (File.Exists(path)) {
				StreamWriter streamWriter = new StreamWriter(path);
				streamWriter.Write("");
				streamWriter.Close();
				streamWriter = null;
				webBrowserLoad.Navigate(path);
			}
		}
		#endregion

		#region Dates and Time
		private void hw_Scroll(object sender, HtmlElementEventArgs e) {
			int addWebScrollTop = webBrowserLoad.Document.Body.ScrollTop - WebScrollTop;
			int addWebScrollLeft = webBrowserLoad.Document.Body.ScrollLeft - WebScrollLeft;
			if (m_ScheduleItems.ScrollingText != null && m_ScheduleItems.ScrollingText.Enabled) {
				if (screenMode != "100" && screenMode != "200")
				{
					//形成X偏差，非左上角固定
					scrollLocation_Now = new Point(scrollLocation_Now.X - addWebScrollLeft, scrollLocation_Now.Y - addWebScrollTop);
					if ((scrollLocation_Now.X >= this.PointToScreen(this.ClientRectangle.Location).X))
					{
						if (scrollLocation_Now.Y >= this.PointToScreen(this.ClientRectangle.Location).Y + 25)
						{
							if ((iPercent == 1) || (iPercent == 2 && hDefault > wDefault))
							{
								if (scrollLocation_Now.X + (int)sw > (this.Right - 20))
								{
									scrollbackFrom.Width = (int)sw - (scrollLocation_Now.X + (int)sw - (this.Right - 20));
									scrolltitle.Width = (int)sw - (scrollLocation_Now.X + (int)sw - (this.Right - 20));
									scrollbackFrom.Height = (int)sh;
									scrolltitle.Height = (int)sh;
								}
								else
								{
									scrollbackFrom.Size = new Size((int)sw, (int)sh);
									scrolltitle.Size = new Size((int)sw, (int)sh);
								}
							}
							else
							{
								scrollbackFrom.Size = new Size((int)sw, (int)sh);
								scrolltitle.Size = new Size((int)sw, (int)sh);
							}
							if (addWebScrollLeft < 0)
							{
								scrollbackFrom.Refresh();
								scrolltitle.Refresh();
								this.Refresh();
							}
							scrollbackFrom.Location = scrolltitle.Location = scrollLocation_Now;
						}
					}
					if (scrollLocation_Now.X < this.PointToScreen(this.ClientRectangle.Location).X)
					{
						scrollbackFrom.Location = new Point(this.PointToScreen(this.ClientRectangle.Location).X, scrollbackFrom.Location.Y);
						scrollbackFrom.Width = scrollLocation_Now.X + (int)sw - this.PointToScreen(this.ClientRectangle.Location).X;
						scrolltitle.Location = new Point(this.PointToScreen(this.ClientRectangle.Location).X, scrolltitle.Location.Y);
						scrolltitle.Width = scrollLocation_Now.X + (int)sw - this.PointToScreen(this.ClientRectangle.Location).X;
						if ((iPercent == 1) || (iPercent == 2 && hDefault > wDefault))
						{
							if (scrollbackFrom.Right > (this.Right - 20))
							{
								scrollbackFrom.Width = scrollbackFrom.Width - (scrollbackFrom.Right - (this.Right - 20));
								scrolltitle.Width = scrolltitle.Width - (scrolltitle.Right - (this.Right - 20));
							}
						}
					}
					if (scrollLocation_Now.Y < this.PointToScreen(this.ClientRectangle.Location).Y + 25)
					{
						scrollbackFrom.Location = new Point(scrollbackFrom.Location.X, this.PointToScreen(this.ClientRectangle.Location).Y + 25);
						scrollbackFrom.Height = scrollLocation_Now.Y + (int)sh - (this.PointToScreen(this.ClientRectangle.Location).Y + 25);
						scrolltitle.Location = new Point(scrolltitle.Location.X, this.PointToScreen(this.ClientRectangle.Location).Y + 25);
						scrolltitle.Height = scrollLocation_Now.Y + (int)sh - (this.PointToScreen(this.ClientRectangle.Location).Y + 25);
					}
					//滚动文字超出显示范围拆开资源
					if ((scrollLocation_Now.X < this.PointToScreen(this.ClientRectangle.Location).X - sw) || (scrollLocation_Now.Y < this.PointToScreen(this.ClientRectangle.Location).Y + 25 - sh))
					{
						this.RemoveOwnedForm(scrollbackFrom);
						scrollbackFrom.Visible = false;
						scrolltitle.Visible = false;
						this.AddOwnedForm(scrollbackFrom);
					}
					else
					{
						scrollbackFrom.Visible = true;
						scrolltitle.Visible = true;
					}
					scrollLocation_DIY = this.PointToClient(new Point(scrollbackFrom.Location.X + 3, scrollbackFrom.Location.Y + 30));
					WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
					WebScrollLeft = webBrowserLoad.Document.Body.ScrollLeft;
				}
				else
				{
					scrollbackFrom.Location = new Point(scrollbackFrom.Location.X, scrollbackFrom.Location.Y - addWebScrollTop);
					scrolltitle.Location = new Point(scrolltitle.Location.X, scrolltitle.Location.Y - addWebScrollTop);
					scrollLoc = new Point(scrollLoc.X, scrollLoc.Y - addWebScrollTop);
					WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
				}
				scrollbackFrom.Refresh();
				scrolltitle.Refresh();
			}

			if (m_ScheduleItems.is_logoEnabled || m_ScheduleItems.is_dateEnabled || m_ScheduleItems.is_timeEnabled) {
				ldtLoc_Now = new Point(ldtForm.Location.X - addWebScrollLeft, ldtForm.Location.Y - addWebScrollTop);
				ldtForm.dateLabel.Location = new Point(ldtForm.dateLabel.Location.X - addWebScrollLeft, ldtForm.dateLabel.Location.Y - addWebScrollTop);
				ldtForm.timeLabel.Location = new Point(ldtForm.timeLabel.Location.X - addWebScrollLeft, ldtForm.timeLabel.Location.Y - addWebScrollTop);
				ldtForm.pictureBox1.Location = new Point(ldtForm.pictureBox1.Location.X - addWebScrollLeft, ldtForm.pictureBox1.Location.Y - addWebScrollTop);
				ldtForm.Refresh();
				WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
				WebScrollLeft = webBrowserLoad.Document.Body.ScrollLeft;
			}
			this.Refresh();
		}
		#endregion
		private void webBrowserLoad_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
			//弹出窗口位置改变，此处用于预览整体缩放窗口同步

			if (screenMode != "101" && screenMode != "102" && screenMode != "201" && screenMode != "202") //单屏时响应
			{
				if ((m_ScheduleItems.ScrollingText != null && m_ScheduleItems.ScrollingText.Enabled) || (m_ScheduleItems.is_logoEnabled || m_ScheduleItems.is_dateEnabled || m_ScheduleItems.is_timeEnabled))
				{
					hw = webBrowserLoad.Document.Window;
					hw.Scroll += new HtmlElementEventHandler(hw_Scroll);
					WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
					WebScrollLeft = webBrowserLoad.Document.Body.ScrollLeft;
				}
			}
		}

		private void panelControl1_MouseDown(object sender, MouseEventArgs e) {
			win32.ReleaseCapture();
			win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);//使控件在拖动控件后仍能自动向下执行流程，并对该控件执行其他操作
		}

		protected override void Dispose(bool disposing) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyriTor.PreviewForm));
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.peTitle = new DevExpress.XtraEditors.PictureEdit();
			this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
			this.labelControlTitle = new DevExpress.XtraEditors.LabelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.Toppanel = new System.Windows.Forms.Panel();
			this.fullRadioButton = new System.Windows.Forms.RadioButton();
			this.halfRadioButton = new System.Windows.Forms.RadioButton();
			this.QuearterRadioButton = new System.Windows.Forms.RadioButton();
			this.defaultRadioButton = new System.Windows.Forms.RadioButton();
			this.webBrowserLoad = new System.Windows.Forms.WebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.Toppanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.peTitle);
			this.panelControl1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
			this.panelControl1.Controls.Add(this.labelControlTitle);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(363, 36);
			this.panelControl1.TabIndex = 2;
			this.panelControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControl1_MouseDown);
			// 
			// peTitle
			// 
			this.peTitle.EditValue = global::SyriTor.Properties.Resources.previewIco;
			this.peTitle.Location = new System.Drawing.Point(12, 4);
			this.peTitle.Name = "peTitle";
			this.peTitle.Properties.AllowFocused = false;
			this.peTitle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peTitle.Properties.Appearance.Options.UseBackColor = true;
			this.peTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peTitle.Properties.ShowMenu = false;
			this.peTitle.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peTitle.Size = new System.Drawing.Size(32, 30);
			this.peTitle.TabIndex = 6;
			// 
			// xuC_UserTemplate_CloseBtn1
			// 
			this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
			this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(310, 0);
			this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
			this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
			this.xuC_UserTemplate_CloseBtn1.TabIndex = 2;
			// 
			// labelControlTitle
			// 
			this.labelControlTitle.Appearance.Font = new System.Drawing.Font("YouYuan", 20F);
			this.labelControlTitle.Appearance.ForeColor = System.Drawing.Color.White;
			this.labelControlTitle.Location = new System.Drawing.Point(116, 3);
			this.labelControlTitle.Name = "labelControlTitle";
			this.labelControlTitle.Size = new System.Drawing.Size(98, 27);
			this.labelControlTitle.TabIndex = 1;
			this.labelControlTitle.Text = "Preview";
			// 
			// panelControl2
			// 
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Controls.Add(this.Toppanel);
			this.panelControl2.Controls.Add(this.webBrowserLoad);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Location = new System.Drawing.Point(0, 36);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(363, 292);
			this.panelControl2.TabIndex = 3;
			// 
			// Toppanel
			// 
			this.Toppanel.Controls.Add(this.fullRadioButton);
			this.Toppanel.Controls.Add(this.halfRadioButton);
			this.Toppanel.Controls.Add(this.QuearterRadioButton);
			this.Toppanel.Controls.Add(this.defaultRadioButton);
			this.Toppanel.Location = new System.Drawing.Point(0, 106);
			this.Toppanel.Name = "Toppanel";
			this.Toppanel.Size = new System.Drawing.Size(490, 25);
			this.Toppanel.TabIndex = 1;
			this.Toppanel.Visible = false;
			// 
			// fullRadioButton
			// 
			this.fullRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.fullRadioButton.AutoSize = true;
			this.fullRadioButton.Location = new System.Drawing.Point(206, 3);
			this.fullRadioButton.Name = "fullRadioButton";
			this.fullRadioButton.Size = new System.Drawing.Size(58, 18);
			this.fullRadioButton.TabIndex = 3;
			this.fullRadioButton.Text = "100%";
			this.fullRadioButton.UseVisualStyleBackColor = true;
			this.fullRadioButton.CheckedChanged += new System.EventHandler(this.fullRadioButton_CheckedChanged);
			// 
			// halfRadioButton
			// 
			this.halfRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.halfRadioButton.AutoSize = true;
			this.halfRadioButton.Location = new System.Drawing.Point(152, 3);
			this.halfRadioButton.Name = "halfRadioButton";
			this.halfRadioButton.Size = new System.Drawing.Size(51, 18);
			this.halfRadioButton.TabIndex = 2;
			this.halfRadioButton.Text = "50%";
			this.halfRadioButton.UseVisualStyleBackColor = true;
			this.halfRadioButton.CheckedChanged += new System.EventHandler(this.halfRadioButton_CheckedChanged);
			// 
			// QuearterRadioButton
			// 
			this.QuearterRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.QuearterRadioButton.AutoSize = true;
			this.QuearterRadioButton.Location = new System.Drawing.Point(97, 3);
			this.QuearterRadioButton.Name = "QuearterRadioButton";
			this.QuearterRadioButton.Size = new System.Drawing.Size(51, 18);
			this.QuearterRadioButton.TabIndex = 1;
			this.QuearterRadioButton.Text = "25%";
			this.QuearterRadioButton.UseVisualStyleBackColor = true;
			this.QuearterRadioButton.CheckedChanged += new System.EventHandler(this.QuearterRadioButton_CheckedChanged);
			// 
			// defaultRadioButton
			// 
			this.defaultRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.defaultRadioButton.AutoSize = true;
			this.defaultRadioButton.Location = new System.Drawing.Point(17, 3);
			this.defaultRadioButton.Name = "defaultRadioButton";
			this.defaultRadioButton.Size = new System.Drawing.Size(64, 18);
			this.defaultRadioButton.TabIndex = 0;
			this.defaultRadioButton.Text = "Default";
			this.defaultRadioButton.UseVisualStyleBackColor = true;
			this.defaultRadioButton.CheckedChanged += new System.EventHandler(this.defaultRadioButton_CheckedChanged);
			// 
			// webBrowserLoad
			// 
			this.webBrowserLoad.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserLoad.Location = new System.Drawing.Point(0, 0);
			this.webBrowserLoad.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserLoad.Name = "webBrowserLoad";
			this.webBrowserLoad.ScrollBarsEnabled = false;
			this.webBrowserLoad.Size = new System.Drawing.Size(363, 292);
			this.webBrowserLoad.TabIndex = 0;
			this.webBrowserLoad.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserLoad_DocumentCompleted);
			// 
			// PreviewForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(363, 328);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PreviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PreviewForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewForm_FormClosed);
			this.Load += new System.EventHandler(this.PreviewForm_Load);
			this.Move += new System.EventHandler(this.PreviewForm_Move);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.Toppanel.ResumeLayout(false);
			this.Toppanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private WebBrowser webBrowserLoad;
		private PanelControl panelControl1;
		private PanelControl panelControl2;
		private Panel Toppanel;
		private RadioButton fullRadioButton;
		private RadioButton halfRadioButton;
		private RadioButton QuearterRadioButton;
		private RadioButton defaultRadioButton;
		private LabelControl labelControlTitle;
		private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
		private DevExpress.XtraEditors.PictureEdit peTitle;
	}
}
