/*
 * Builds and manages a scrollable playlist of media panels for one screen area of the editor and
 * keeps it in step with a DataTable in MainForm.m_DataSet, whose name is the DefaultItem Id, an
 * underscore and an area suffix. Files come in through the add button's file dialog
 * (peOpen_MouseClick) or from a ResourceFile list (AddMediaFile); each one appends a row and a
 * XUC_MediaFilePanel whose Tag is that row's index, and pushes panelAdd one slot down. Dragging
 * swaps Tags, screen positions and rows one neighbour at a time through UpOrDown, while DelMedia
 * rotates Tags and positions before it removes the panel and its row. mediaTotalTime keeps the
 * hh:mm:ss sum through GetTotalTime and is drawn in the title bar, and the panel with Tag 0 is
 * sent to the preview area after adds from the dialog, drops, edits and deletes that touch it.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using System.Threading;
using System.Text;

namespace SyriTor
{
    /// <summary>
    /// SyriTor
    /// 广告机视频编辑界面
    /// </summary>
    public partial class XUC_MediaEditArea_Video : XtraUserControl
    {
        /// <summary>
        /// 用来记录媒体文件视频时长
        /// </summary>
        string mediaFormatTime = "";
        /// <summary>
        /// 用来记录正在被编辑的媒体的路径
        /// </summary>
        string destMediaTag = "";
        /// <summary>
        /// 用来记录媒体文件面板数量
        /// </summary>
        int addLogoCount = 0;
        /// <summary>
        /// 用来记录媒体总长度
        /// </summary>
        string mediaTotalTime = "00:00:00";
        /// <summary>
        /// 用来保存添加按钮面板
        /// </summary>
        PanelControl panelAdd;
        /// <summary>
        /// 用来保存正在被移动的媒体面板
        /// </summary>
        XUC_MediaFilePanel xuc_mfpMoving;
        /// <summary>
        /// 用来记录媒体面板的标识
        /// </summary>
        int mediaTag = 0;
        /// <summary>
        /// 用来记录正在被选择的串联或分割媒体的面板
        /// </summary>
        PictureEdit peHover;
        /// <summary>
        /// 用来存储所有的控件
        /// </summary>
        List<Control> addControlList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public XUC_MediaEditArea_Video()
        {
            // InitializeComponent has to run first, because InitPanelAddControl adds panelAdd to
            // xtraScrollableControlMain, which the designer code creates.
            InitializeComponent();
            // After this call addControlList holds only panelAdd, at index 0. Every media panel
            // added later is appended behind it, which is why the drag code searches the list from
            // index 1 and why a panel's list position is its Tag + 1.
            InitPanelAddControl();
        }


        /// <summary>
        /// 设置区域样式
        /// </summary>
        public void SetStyle()
        {
            // Each of the three regions clips a control to a rounded outline: the region starts
            // empty and then takes exactly the path, so pixels outside the rounded corners are
            // neither drawn nor reached by the mouse.
            Region regionRightTop = new Region();
            regionRightTop.MakeEmpty();
            GraphicsPath pathRightTop = Utilities.CreateTopRoundedRectanglePath(new Rectangle(0, 0, panelControlRightTop.Width, panelControlRightTop.Height), 5);
            regionRightTop.Union(pathRightTop);
            panelControlRightTop.Region = regionRightTop;

            Region regionRightBottom = new Region();
            regionRightBottom.MakeEmpty();
            // The height comes from XUC_StepPage_Container.SINGLE_PAGE_HEIGHT minus the title bar
            // height, not from the panel's own Height, so the rounded bottom sits at the page's
            // fixed height whatever size the docked panel has when SetStyle is called.
            GraphicsPath pathRightBottom = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, panelControlRightBottom.Width, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - panelControlRightTop.Height), 5);
            regionRightBottom.Union(pathRightBottom);
            panelControlRightBottom.Region = regionRightBottom;

            Region regionScroll = new Region();
            regionScroll.MakeEmpty();
            // The scroll area is inset by one pixel on each side, is two pixels shorter and uses
            // radius 6 instead of 5, so it fits inside the border that
            // panelControlRightBottom_Paint draws around it.
            GraphicsPath pathScroll = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(1, 0, xtraScrollableControlMain.Width - 2, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - panelControlRightTop.Height - 2), 6);
            regionScroll.Union(pathScroll);
            xtraScrollableControlMain.Region = regionScroll;

            // Tag must already be set when SetStyle runs, because it is converted with ToString
            // without a null check. Only the exact value "Video" picks the video title image;
            // every other value gets the image title.
            if (Tag.ToString().Equals("Video"))
            {
                pictureEditTitle.Image = Properties.Resources.videoTitle;
            }
            else
            {
                pictureEditTitle.Image = Properties.Resources.imgTitle;
            }
        }


        #region 所有的Paint事件
        /// <summary>
        /// panelControlRightTop的Paint事件 用来在panelControlRightTop上绘制标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelControlRightTop_Paint(object sender, PaintEventArgs e)
        {
            // Repaints the title bar with a bevel of light and dark lines, a rounded outline, a
            // title chosen from Tag and the current mediaTotalTime. A change to the total
            // therefore shows only after panelControlRightTop is refreshed, which is why the add,
            // edit and delete paths call Refresh on it.
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The light line just below the top edge, the dark line two pixels above the bottom
            // and the light line on the last row give the bar a raised edge around the dark gray
            // rounded outline drawn between them.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, panelControlRightTop.Width, 1);
            g.DrawLine(new Pen(Color.DarkGray), 0, panelControlRightTop.Height - 2, panelControlRightTop.Width, panelControlRightTop.Height - 2);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateTopRoundedRectanglePath(new Rectangle(0, 0, panelControlRightTop.Width - 1, panelControlRightTop.Height - 1), 5));
            g.DrawLine(new Pen(Color.LightGray), 1, panelControlRightTop.Height - 1, panelControlRightTop.Width - 2, panelControlRightTop.Height - 1);

            // Each title is drawn twice: first in light gray at (46, 13), then in dark gray one
            // pixel up and left at (45, 12), which leaves a light shadow. Only this first test
            // checks Tag for null. "Image1" to "Image4" all match the StartsWith branch, and any
            // other tag, such as "Background", draws no title.
            if (Tag != null && Tag.ToString() == "Video")
            {
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.VideoEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.LightGray), new PointF(42 + 4, 13));
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.VideoEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x41, 0x41, 0x41)), new PointF(42 + 3, 12));
            }
            else if (Tag.ToString().StartsWith("Image"))
            {
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.PicEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.LightGray), new PointF(42 + 4, 13));
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.PicEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x41, 0x41, 0x41)), new PointF(42 + 3, 12));
            }
            else if (Tag.ToString() == "Logo")
            {
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.LogoEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.LightGray), new PointF(42 + 4, 13));
                g.DrawString(MainForm.GetString("XUC_MediaEditArea_Video.LogoEdit"), new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x41, 0x41, 0x41)), new PointF(42 + 3, 12));
            }

            // The total is drawn at a fixed x of 200 in the same dark gray and font, whatever the
            // length of the title text drawn before it.
            g.DrawString(mediaTotalTime, new System.Drawing.Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x41, 0x41, 0x41)), new PointF(151 + 49, 12));
        }

        /// <summary>
        /// panelControlRightBottom的Paint事件 用来给右下区域画边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelControlRightBottom_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Draws two bottom-rounded outlines. The dark gray one lies inside the panel's bounds
            // but is shifted one pixel up, so its top edge falls outside and only its sides and
            // bottom show. The light gray one is one pixel larger on each side, has radius 6 and
            // lies partly outside the clipping region set in SetStyle.
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, -1, panelControlRightBottom.Width - 1, panelControlRightBottom.Height - 1), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, panelControlRightBottom.Width + 2, panelControlRightBottom.Height), 6));
        }
        #endregion


        #region 所有的MouseClick事件
        #region 打开图片、视频的MouseClick事件
        /// <summary>
        /// 初始化添加按钮面板
        /// </summary>
        void InitPanelAddControl()
        {
            // 初始化控件列表
            addControlList = new List<Control>();

            // 添加面板
            panelAdd = new PanelControl();
            // panelAdd is 130 pixels high, and that height is the step used everywhere in this
            // class. Each new media panel takes panelAdd's current Top before panelAdd moves down
            // by 130, and drag animations move panels in ten steps of 130 / 10 = 13 pixels.
            panelAdd.BorderStyle = BorderStyles.NoBorder;
            panelAdd.BackColor = Color.Transparent;
            panelAdd.Size = new Size(280, 130);
            // Starting at y = 20, the first media panel sits at 20, the second at 150 and the
            // third at 280, and panelAdd always ends below the last one.
            panelAdd.Location = new Point(0, 20);

            // 添加媒体面板
            XUC_MediaFilePanel mediaFilePanel = new XUC_MediaFilePanel();
            // The add button reuses a XUC_MediaFilePanel only as a frame. It gets no drag handlers
            // and no Tag and is never put into addControlList itself; only panelAdd, which holds
            // it, is.
            mediaFilePanel.panelControlMain.Cursor = Cursors.Default;
            mediaFilePanel.Location = new Point(10, 5);

            // 构造框框
            XtraUserControl frameOpen = new XtraUserControl();
            frameOpen.BorderStyle = BorderStyle.Fixed3D;
            frameOpen.BackColor = Color.DarkGray;
            frameOpen.Size = new Size(267, 97);
            frameOpen.Location = new Point(2, 2);

            // 构造添加按钮
            PictureEdit picAdd = new PictureEdit();
            picAdd.Cursor = Cursors.Hand;
            picAdd.BackColor = Color.Transparent;
            picAdd.BorderStyle = BorderStyles.NoBorder;
            picAdd.Image = Properties.Resources.selectAdd;
            picAdd.Properties.AllowFocused = false;
            picAdd.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            picAdd.Properties.ShowMenu = false;
            picAdd.Size = new Size(37, 34);
            // The button is centred using the frame's outer size: ((267 - 37) / 2, (97 - 34) / 2)
            // = (115, 31).
            picAdd.Location = new Point((frameOpen.Width - picAdd.Width) / 2, (frameOpen.Height - picAdd.Height) / 2);
            picAdd.MouseClick += new MouseEventHandler(peOpen_MouseClick);
            frameOpen.Controls.Add(picAdd);

            mediaFilePanel.panelControlMain.Controls.Add(frameOpen);
            panelAdd.Controls.Add(mediaFilePanel);
            xtraScrollableControlMain.Controls.Add(panelAdd);
            // panelAdd must stay at index 0 of addControlList: the drag code skips index 0, and
            // DelMedia recognises panelAdd by its type and moves it to the freed slot.
            addControlList.Add(panelAdd);
        }

        /// <summary>
        /// 打开图片、视频的MouseClick事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void peOpen_MouseClick(object sender, MouseEventArgs e)
        {
            // Handles a left click on the add button. It shows a file dialog filtered for the
            // selected area, then for each chosen file appends a DataTable row and a matching
            // media panel and updates the running total, and at the end refreshes the preview
            // area. The Video area accepts video and image extensions; every other area accepts
            // images only.
            if (e.Button == MouseButtons.Left)
            {
                // The area is read from the main form's edit page rather than from this control's
                // Tag, so the control must be hosted in a MainForm whose edit page has
                // selectedArea set.
                MainForm mf = this.FindForm() as MainForm;
                String areaType = mf.xuc_sp_container.xuc_sp_edit.selectedArea;

                OpenFileDialog openFileDialog = new OpenFileDialog();

                StringBuilder sb = new StringBuilder();
                if (areaType == "Video")
                {
                    sb.Append("All Medias(*.avi;*.wmv;*.mp4;*.mpg;*.mpeg;*.ts;*.tp;*.mov;*.rmvb;*.rm;*.jpg;*.jpeg;*.bmp;*.png;)|*.avi;*.wmv;*.mp4;*.mpg;*.mpeg;*.ts;*.tp;*.mov;*.rmvb;*.rm;*.jpg;*.jpeg;*.bmp;*.png|");
                    sb.Append("Video File(*.avi;*.wmv;*.mp4;*.mpg;*.mpeg;*.ts;*.tp;*.mov;*.rmvb;*.rm)|*.avi;*.wmv;*.mp4;*.mpg;*.mpeg;*.ts;*.tp;*.mov;*.rmvb;*.rm|");
                    sb.Append("Image File(*.jpg;*.bmp;*.png;;*.jpeg)|*.bmp;*.png;;*.jpg;*.jpeg");
                }
                else
                {
                    sb.Append("Image File(*.bmp;*.png;;*.jpg;*.jpeg)|*.bmp;*.png;;*.jpg;*.jpeg");
                }

                openFileDialog.Filter = sb.ToString();
                // Only the Background area limits the dialog to a single file; every other area
                // allows multiple selection.
                if (areaType == "Background")
                {
                    openFileDialog.Multiselect = false;
                }
                else
                {
                    openFileDialog.Multiselect = true;
                }

                // 判断当前是哪个类型 找到相应的 DataTable
                string destGridControlVideo = "";
                // A table name is the current item's Id, an underscore and a per-area suffix; for
                // example, an Id of 3 in the Video area gives "3_vidGridControl". If selectedArea
                // matches none of the seven names, the name stays empty.
                string strTradeId = MainForm.DefaultItem.Id.ToString() + "_";
                if (areaType == "Background")
                {
                    destGridControlVideo = strTradeId + "bgdGridControl";
                }
                else if (areaType == "Video")
                {
                    destGridControlVideo = strTradeId + "vidGridControl";
                }
                else if (areaType == "Image1")
                {
                    destGridControlVideo = strTradeId + "img1GridControl";
                }
                else if (areaType == "Image2")
                {
                    destGridControlVideo = strTradeId + "img2GridControl";
                }
                else if (areaType == "Image3")
                {
                    destGridControlVideo = strTradeId + "img3GridControl";
                }
                else if (areaType == "Image4")
                {
                    destGridControlVideo = strTradeId + "img4GridControl";
                }
                else if (areaType == "Logo")
                {
                    destGridControlVideo = strTradeId + "logoGridControl";
                }

                int mediaMark = 0;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // 记录logo数量，超出上限时撤销
                    addLogoCount += openFileDialog.FileNames.Length;
                    // addLogoCount grows by the number of chosen files in any area, but the limit
                    // is tested only for Logo. When the count would go past 10, for example 8
                    // existing plus 3 chosen giving 11, the message is shown, the count drops back
                    // to 8 and nothing from that selection is added.
                    if (areaType == "Logo" && addLogoCount > 10)
                    {
                        MessageBoxB messageBoxB_AddLogoFailedTips = new MessageBoxB(MainForm.GetString("XUC_MediaEditArea_Video.AddLogoCountTips"), MainForm.GetString("Tips"), 1);
                        messageBoxB_AddLogoFailedTips.ShowDialog();
                        addLogoCount -= openFileDialog.FileNames.Length;
                        return;
                    }

                    // hasSaved is cleared as soon as the dialog returns files, before any file is
                    // checked, so the document counts as changed even if every file is then
                    // rejected.
                    MainForm.hasSaved = false;
                    foreach (string file in openFileDialog.FileNames)
                    {
                        try
                        {
                            // A file with an image extension is opened once to check its size;
                            // more than 6000 × 6000 = 36,000,000 pixels skips it with a message.
                            // Any exception while opening it, such as a damaged file, goes to the
                            // catch and shows the same message. The using block releases the file
                            // before it is read again for the previews.
                            if (file.ToLower().EndsWith(".jpg") || file.ToLower().EndsWith(".jpeg") || file.ToLower().EndsWith(".bmp") || file.ToLower().EndsWith(".png") || file.ToLower().EndsWith(".gif"))
                            {
                                using (Image image = Image.FromFile(file))
                                {
                                    if (image.Width * image.Height > 6000 * 6000)
                                    {
                                        MessageBox.Show(MainForm.GetString("Template_Select.LargeImageTips"), file, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show(MainForm.GetString("Template_Select.LargeImageTips"), file, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            continue;
                        }

                        // intervalTime is overwritten in both branches below, so the "10" it
                        // starts with never reaches the row or the panel.
                        string intervalTime = "10";
                        string strFileName = "";

                        // 添加一行数据
                        DataRow newDataRow = MainForm.m_DataSet.Tables[destGridControlVideo].NewRow();
                        // sequenceNumber is 1-based and is set to the row count plus one, while
                        // the panel Tag set further down is 0-based. Because rows and panels are
                        // both appended, row i carries sequenceNumber i + 1 and belongs to the
                        // panel with Tag i, as long as earlier rows and Tags have stayed aligned.
                        newDataRow["sequenceNumber"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows.Count + 1;
                        // previewImage and transferIcon both start as a 48 × 48 preview of the
                        // file. The branch below then replaces transferIcon with a transfer-mode
                        // resource.
                        newDataRow["previewImage"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                        strFileName = Utilities.RemovePath(file);
                        newDataRow["imageFile"] = strFileName;
                        newDataRow["transferIcon"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                        newDataRow["imageFileFull"] = file;
                        newDataRow["transferMode"] = Properties.Settings.Default.DefaultSlideMode;

                        if (file.ToLower().EndsWith(".jpg") || file.ToLower().EndsWith(".jpeg") || file.ToLower().EndsWith(".bmp") || file.ToLower().EndsWith(".png") || file.ToLower().EndsWith(".gif"))
                        {
                            mediaMark = 0;
                            int imageInterval = Convert.ToInt32(Properties.Settings.Default.DefaultImageInterval);
                            // DefaultImageInterval is a number of seconds split into hh:mm:ss. For
                            // example, 75 becomes 75 / 3600 = 0 hours, 75 % 3600 / 60 = 1 minute
                            // and 75 % 60 = 15 seconds, giving "00:01:15".
                            intervalTime = String.Format("{0:d2}:{1:d2}:{2:d2}", imageInterval / 3600, imageInterval % 3600 / 60, imageInterval % 60);
                            newDataRow["intervalTime"] = intervalTime;
                            // The icon resource is looked up by the slide mode formatted with two
                            // digits, so an integer mode 5 gives "Transfer_Mode_05".
                            // ResourceManager.GetObject returns null when no resource has that
                            // name.
                            newDataRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}", Properties.Settings.Default.DefaultSlideMode));
                        }
                        else
                        {
                            mediaMark = 1;
                            // Here the video length comes from the hosting MainForm's
                            // GetVideoLength, not from the method of the same name in this class
                            // that AddMediaFile uses. Videos get the fixed inactive icon for mode
                            // 26 and, further down, a disabled transfer picture.
                            intervalTime = (this.FindForm() as MainForm).GetVideoLength(file);
                            newDataRow["intervalTime"] = intervalTime;
                            newDataRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                        }

                        // 对datatable进行操作
                        MainForm.m_DataSet.Tables[destGridControlVideo].Rows.Add(newDataRow);

                        // 生成媒体面板
                        XUC_MediaFilePanel xuc_mediaFilePanel = new XUC_MediaFilePanel();
                        // The panel keeps its own copies of the full path and the interval.
                        // DelMedia subtracts the panel's interval from the total, and the Tag 0
                        // search sends the panel's path to the preview area, so both must be
                        // updated whenever the row changes.
                        xuc_mediaFilePanel.imageFileFullName = file;
                        xuc_mediaFilePanel.intervalTime = intervalTime;
                        //控件位置
                        xuc_mediaFilePanel.Location = new Point(10, panelAdd.Top);
                        // mediaTag is the next free Tag and equals the number of media panels,
                        // because DelMedia lowers it by one for each removed panel. After this,
                        // the new panel's preview is attached and panelAdd moves down by its
                        // height, so the next file lands one slot lower.
                        xuc_mediaFilePanel.Tag = mediaTag++;

                        // 给媒体面板添加事件
                        xuc_mediaFilePanel.panelControlMain.MouseDown += new MouseEventHandler(xuc_mediaFilePanel_MouseDown);
                        // The drag handlers go on the inner panelControlMain, so in those handlers
                        // sender is that inner panel and its Parent is the XUC_MediaFilePanel
                        // being dragged.
                        xuc_mediaFilePanel.panelControlMain.MouseUp += new MouseEventHandler(xuc_mediaFilePanel_MouseUp);
                        xuc_mediaFilePanel.panelControlMain.MouseMove += new MouseEventHandler(xuc_mediaFilePanel_MouseMove);

                        xtraScrollableControlMain.Controls.Add(xuc_mediaFilePanel);
                        addControlList.Add(xuc_mediaFilePanel);

                        // 媒体面板上箭头空间
                        PictureEdit picArrowHead = new PictureEdit();
                        picArrowHead.BorderStyle = BorderStyles.NoBorder;
                        picArrowHead.BackColor = Color.Transparent;
                        picArrowHead.Properties.ShowMenu = false;
                        picArrowHead.Image = Properties.Resources.arrowHead;
                        picArrowHead.Properties.AllowFocused = false;
                        picArrowHead.Size = new Size(Properties.Resources.arrowHead.Width, Properties.Resources.arrowHead.Height);
                        // The arrow is placed at the panel's horizontal middle, 12 pixels below
                        // panelControlMain, in the gap toward the next panel.
                        picArrowHead.Location = new Point(xuc_mediaFilePanel.Width / 2, xuc_mediaFilePanel.panelControlMain.Height+12);
                        picArrowHead.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        xuc_mediaFilePanel.Controls.Add(picArrowHead);

                        // 媒体面板上的预览图控件
                        PictureEdit picPreview = new PictureEdit();
                        picPreview.Cursor = Cursors.Hand;
                        // Child controls are told apart by their Tag strings "Preview",
                        // "FileName", "Timer", "TimerLength" and "Transfer". After an edit,
                        // pe_MouseClick finds the FileName, Transfer and TimerLength controls by
                        // these strings, so the strings have to match exactly.
                        picPreview.Tag = "Preview";
                        picPreview.Properties.ShowMenu = false;
                        // The preview is at most 148 × 148 and is stretched into a 150 × 90 box.
                        // The hover overlay drawn by pe_Paint and the click zones in pe_MouseClick
                        // are computed from this 150 × 90 size.
                        picPreview.Image = Utilities.GetPreviewImage(file, 148, 148, RotateFlipType.RotateNoneFlipNone);
                        picPreview.Properties.AllowFocused = false;
                        picPreview.Size = new Size(150, 90);
                        picPreview.Location = new Point(5, 5);
                        picPreview.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        picPreview.Paint += new PaintEventHandler(pe_Paint);
                        picPreview.MouseHover += new EventHandler(pe_MouseHover);
                        picPreview.MouseLeave += new EventHandler(pe_MouseLeave);
                        picPreview.MouseClick += new MouseEventHandler(pe_MouseClick);
                        xuc_mediaFilePanel.panelControlMain.Controls.Add(picPreview);

                        // panelAdd 下移 出现加一个新媒体的动画效果
                        panelAdd.Top += panelAdd.Height;

                        LabelControl lbFileName = new LabelControl();
                        lbFileName.Tag = "FileName";
                        lbFileName.Text = strFileName;
                        xuc_mediaFilePanel.panelControlMain.Controls.Add(lbFileName);

                        PictureEdit picTimer = new PictureEdit();
                        picTimer.Tag = "Timer";
                        picTimer.Properties.ShowMenu = false;
                        picTimer.Properties.AllowFocused = false;
                        picTimer.BackColor = Color.Transparent;
                        picTimer.Size = new Size(20, 23);
                        picTimer.BorderStyle = BorderStyles.NoBorder;
                        picTimer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        picTimer.Image = Properties.Resources.timer;
                        xuc_mediaFilePanel.panelControlMain.Controls.Add(picTimer);

                        LabelControl lbTimerLength = new LabelControl();
                        lbTimerLength.Tag = "TimerLength";
                        lbTimerLength.Text = intervalTime;
                        xuc_mediaFilePanel.panelControlMain.Controls.Add(lbTimerLength);
                        // The running total adds this item's hh:mm:ss interval; for example,
                        // "00:01:15" plus "00:00:50" is 125 seconds, giving "00:02:05". An
                        // interval that does not split into three parts adds nothing.
                        mediaTotalTime = GetTotalTime(true, mediaTotalTime, intervalTime);

                        lbFileName.Location = new Point(166, 2);

                        PictureEdit picTransfer = new PictureEdit();
                        picTransfer.Tag = "Transfer";
                        picTransfer.Properties.AllowFocused = false;
                        picTransfer.Properties.ShowMenu = false;
                        picTransfer.BackColor = Color.Transparent;
                        picTransfer.Size = new Size(67, 45);
                        picTransfer.BorderStyle = BorderStyles.NoBorder;
                        picTransfer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        // The transfer picture shows the icon stored in the row, so it matches
                        // whichever icon the branch above chose.
                        picTransfer.Image = newDataRow["transferIcon"] as Image;
                        xuc_mediaFilePanel.panelControlMain.Controls.Add(picTransfer);

                        picTransfer.Location = new Point(166, 25);
                        picTimer.Location = new Point(picTransfer.Left, 76);
                        lbTimerLength.Location = new Point(187, 78);
                        // The transfer picture is enabled for images (mediaMark 0) and disabled
                        // for videos (mediaMark 1); pe_MouseClick applies the same rule by file
                        // extension after an edit.
                        if (mediaMark == 1)
                        {
                            (picTransfer as PictureEdit).Enabled = false;
                        }
                        else if (mediaMark == 0)
                        {
                            (picTransfer as PictureEdit).Enabled = true;
                        }

                        xuc_mediaFilePanel.Focus();
                        xuc_mediaFilePanel.Refresh();
                    }

                    // 当添加媒体完成后 更新预览区域的背景
                    foreach (Control ctlImageFile in xtraScrollableControlMain.Controls)
                    {
                        // Once all files are added, the panel whose Tag is "0", the first in play
                        // order, goes to the preview area. Images are loaded at full size with
                        // Image.FromFile and passed with flag 0; other files get a 1920 × 1920
                        // preview frame and flag 1. The loop stops at the first match.
                        if (ctlImageFile is XUC_MediaFilePanel && (ctlImageFile as XUC_MediaFilePanel).Tag.ToString().Equals("0"))
                        {
                            string bgImageFile = (ctlImageFile as XUC_MediaFilePanel).imageFileFullName;
                            if (bgImageFile.ToLower().EndsWith(".jpg") || bgImageFile.ToLower().EndsWith(".jpeg") || bgImageFile.ToLower().EndsWith(".bmp") || bgImageFile.ToLower().EndsWith(".png") || bgImageFile.ToLower().EndsWith(".gif"))
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(bgImageFile));
                            }
                            else
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 1, Utilities.GetPreviewImage(bgImageFile, 1920, 1920, RotateFlipType.RotateNoneFlipNone));
                            }
                            break;
                        }
                    }
                }

                // 刷新 panelControlRightTop，更新时长
                panelControlRightTop.Refresh();
            }
        }
        #endregion

        #region 媒体面板的MouseDown MouseUp MouseMove事件
        /// <summary>
        /// 拖动媒体面板的MouseDown事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xuc_mediaFilePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press on a panel's inner area marks its XUC_MediaFilePanel as the one being
            // dragged, colours it RoyalBlue until MouseUp puts WhiteSmoke back, and shows the move
            // cursor. xtraScrollableControlMain_MouseMove relies on xuc_mfpMoving having been set
            // here first.
            if (e.Button == MouseButtons.Left)
            {
                // 按下鼠标移动媒体文件面板
                xuc_mfpMoving = ((sender as PanelControl).Parent as XUC_MediaFilePanel);
                // Refresh repaints the new colour at once, because the MouseMove handling that
                // follows runs its own animation loops before the message queue is processed
                // again.
                xuc_mfpMoving.panelControlMain.BackColor = Color.RoyalBlue;
                xuc_mfpMoving.Refresh();
                this.Cursor = Cursors.SizeAll;
                xuc_mfpMoving.Focus();
            }
        }

        /// <summary>
        /// 拖动媒体面板的MouseUp事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xuc_mediaFilePanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the left button restores the panel's colour and the cursor. It then
            // refreshes the preview area from whichever panel now has Tag 0, because the drag may
            // have changed the first item.
            if (e.Button == MouseButtons.Left)
            {
                // 松开鼠标
                xuc_mfpMoving = ((sender as PanelControl).Parent as XUC_MediaFilePanel);
                xuc_mfpMoving.panelControlMain.BackColor = Color.WhiteSmoke;
                xuc_mfpMoving.Refresh();
                this.Cursor = Cursors.Arrow;

                // 当播放列表区域变化后将第1张图片or视频显示到预览区(RightMain)
                MainForm mf = this.FindForm() as MainForm;
                // The area is read again on release, so the preview update goes to the area
                // currently selected on the edit page.
                string areaType = mf.xuc_sp_container.xuc_sp_edit.selectedArea;
                foreach (Control ctlImageFile in xtraScrollableControlMain.Controls)
                {
                    if (ctlImageFile is XUC_MediaFilePanel && (ctlImageFile as XUC_MediaFilePanel).Tag.ToString().Equals("0"))
                    {
                        string bgImageFile = (ctlImageFile as XUC_MediaFilePanel).imageFileFullName;
                        if (bgImageFile.ToLower().EndsWith(".jpg") || bgImageFile.ToLower().EndsWith(".jpeg") || bgImageFile.ToLower().EndsWith(".bmp") || bgImageFile.ToLower().EndsWith(".png") || bgImageFile.ToLower().EndsWith(".gif"))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(bgImageFile));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 1, Utilities.GetPreviewImage(bgImageFile, 1920, 1920, RotateFlipType.RotateNoneFlipNone));
                        }
                        break;
                    }
                }

                // Writes the Tags of the media panels in addControlList order to the console,
                // which lets the list order be compared with the Tags after each drop.
                Console.WriteLine("After Swap:");
                for (int i = 0; i < addControlList.Count; i++)
                {
                    if (addControlList[i] is XUC_MediaFilePanel)
                        Console.WriteLine((addControlList[i] as XUC_MediaFilePanel).Tag.ToString() + "\r\n");
                }
            }
        }

        /// <summary>
        /// 拖动媒体面板的MouseMove事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xuc_mediaFilePanel_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held over a panel's inner area, the mouse point is
            // converted through screen coordinates into xtraScrollableControlMain's client
            // coordinates and passed on, so all drag logic works in the scroll area's frame. For
            // example, (10, 10) in an inner area whose top-left lies at (10, 150) in the scroll
            // area becomes (20, 160).
            if (sender != null && e.Button == MouseButtons.Left)
            {
                PanelControl pc = sender as PanelControl;
                Point pLocation = xtraScrollableControlMain.PointToClient(pc.PointToScreen(new Point(e.X, e.Y)));
                MouseEventArgs eNew = new MouseEventArgs(MouseButtons.Left, 0, pLocation.X, pLocation.Y, 0);
                xtraScrollableControlMain_MouseMove(null, eNew);
            }
        }

        /// <summary>
        /// 拖动媒体面板的xtraScrollableControl的MouseMove事件 通过controls数组检测鼠标与哪个媒体面板交换位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xtraScrollableControlMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Two cases are tested in order. If the vertical scroll bar is enabled and the point
            // lies within the width and inside a band from 100 pixels above to 10 pixels below the
            // top edge, or from 10 pixels above to 100 below the bottom edge, the area scrolls.
            // Otherwise, if the point is over another media panel, the dragged panel is swapped
            // toward it.
            if (((e.X > 0 && e.X < xtraScrollableControlMain.Width && e.Y < 10 && e.Y > -100) || (e.X > 0 && e.X < xtraScrollableControlMain.Width && e.Y > xtraScrollableControlMain.Height - 10 && e.Y < xtraScrollableControlMain.Height + 100)) && xtraScrollableControlMain.VerticalScroll.Enabled)
            {// 鼠标在scrollControl边沿一定范围内移动
                if (e.Y < 10)
                {
                    // The scroll step grows with the distance past the edge: at y = -20 it is (10
                    // - (-20)) / 2 = 15, and at y = 5 it is 2. When the step is larger than the
                    // current Value, Value is set to 0 instead of going below it.
                    if (xtraScrollableControlMain.VerticalScroll.Value >= (10 - e.Y) / 2)
                    {
                        xtraScrollableControlMain.VerticalScroll.Value -= (10 - e.Y) / 2;
                    }
                    else
                    {
                        xtraScrollableControlMain.VerticalScroll.Value = 0;
                    }
                }
                else if (e.Y > xtraScrollableControlMain.Height - 10)
                {
                    // At the bottom the step is (y - Height + 10) / 2; with a 355 pixel area and y
                    // = 375, that is (375 - 355 + 10) / 2 = 15.
                    xtraScrollableControlMain.VerticalScroll.Value += (e.Y - xtraScrollableControlMain.Height + 10) / 2;
                }
            }
            else if (xtraScrollableControlMain.GetChildAtPoint(new Point(e.X, e.Y)) != null && xtraScrollableControlMain.GetChildAtPoint(new Point(e.X, e.Y)) is XUC_MediaFilePanel)
            {
                // Hovering over panelAdd does nothing, because the test above only accepts a
                // XUC_MediaFilePanel, and hovering over the dragged panel itself is excluded just
                // below.
                XUC_MediaFilePanel xuc_Next = (XUC_MediaFilePanel)xtraScrollableControlMain.GetChildAtPoint(new Point(e.X, e.Y));
                Control control = null;
                if (xuc_Next != xuc_mfpMoving)
                {
                    // currentIndex is the dragged panel's position in addControlList, found by
                    // matching Tag strings from index 1 so that panelAdd at index 0 is skipped. It
                    // is used at the end to move the dragged panel's list entry.
                    int currentIndex = 0;
                    for (int i = 1; i < addControlList.Count; i++)
                    {
                        if (xuc_mfpMoving.Tag.ToString().Equals(addControlList[i].Tag.ToString()))
                        {
                            currentIndex = i;
                        }
                    }

                    // A Tag difference above 1 means other panels lie between the dragged panel
                    // and the hovered one. The dragged panel then walks toward the hovered one a
                    // neighbour at a time, and each step is an animated swap, a row swap through
                    // UpOrDown and a Tag swap.
                    if (Math.Abs(Convert.ToInt32(xuc_Next.Tag) - Convert.ToInt32(xuc_mfpMoving.Tag)) > 1)//被拖动的上下间有两个（不相邻）
                    {
                        if (xuc_Next.Top < xuc_mfpMoving.Top)
                        {
                            // Upward walk: each pass looks for the panel whose Tag is one less
                            // than the dragged panel's and stops once that neighbour's Tag is at
                            // or below the hovered panel's Tag. For example, dragging Tag 5 over
                            // Tag 2 swaps with 4, then 3, and stops when the neighbour is 2. The
                            // dragged panel is left at Tag 3, just below the hovered one, and a
                            // further move over that panel takes the adjacent branch.
                            bool flag = false;
                            while (!flag)//判断是否完成移动
                            {
                                foreach (Control c in xtraScrollableControlMain.Controls)
                                {
                                    if (c is XUC_MediaFilePanel)
                                    {
                                        XUC_MediaFilePanel xuc_Pre = (XUC_MediaFilePanel)c;
                                        if (Convert.ToInt32(xuc_Pre.Tag) == Convert.ToInt32(xuc_mfpMoving.Tag) - 1)
                                        {
                                            if (Convert.ToInt32(xuc_Pre.Tag) <= Convert.ToInt32(xuc_Next.Tag))
                                            {
                                                flag = true;//跳出whlie
                                                xuc_Pre = null;
                                                break;
                                            }

                                            // Ten steps of panelAdd.Height / 10, 13 pixels for a
                                            // height of 130, move the two panels past each other.
                                            // Update repaints at once and Sleep(0) yields the time
                                            // slice, so the swap is seen as motion inside this
                                            // handler.
                                            for (int i = 0; i < 10; i++)
                                            {
                                                xuc_Pre.Top += panelAdd.Height / 10;//让上一个面板向下移动
                                                xuc_mfpMoving.Top -= panelAdd.Height / 10;//让拖动着的面板向上移动
                                                xtraScrollableControlMain.Update();
                                                Thread.Sleep(0);
                                            }
                                            // UpOrDown receives the dragged panel's Tag before it
                                            // changes, which is its current row index, so the
                                            // DataTable rows swap in the same step as the panels.
                                            UpOrDown(true, Convert.ToInt32(xuc_mfpMoving.Tag));

                                            // The Tags are swapped after the row swap, so each Tag
                                            // again equals its panel's row index.
                                            xuc_Pre.Tag = Convert.ToInt32(xuc_Pre.Tag) + 1;//交换面板标志
                                            xuc_mfpMoving.Tag = Convert.ToInt32(xuc_mfpMoving.Tag) - 1;
                                            xuc_Pre = null;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The downward walk mirrors the upward one: it swaps with the panel
                            // whose Tag is one more and stops once that neighbour's Tag is greater
                            // than the hovered Tag minus one. Dragging Tag 1 over Tag 4 swaps with
                            // 2 and then 3, and stops with the dragged panel at Tag 3, just above
                            // the hovered one.
                            bool flag = false;
                            while (!flag)//判断是否完成移动
                            {
                                foreach (Control c in xtraScrollableControlMain.Controls)
                                {
                                    if (c is XUC_MediaFilePanel)
                                    {
                                        XUC_MediaFilePanel xuc_Pre = (XUC_MediaFilePanel)c;
                                        if (Convert.ToInt32(xuc_Pre.Tag) == Convert.ToInt32(xuc_mfpMoving.Tag) + 1)
                                        {
                                            if (Convert.ToInt32(xuc_Pre.Tag) > Convert.ToInt32(xuc_Next.Tag) - 1)
                                            {
                                                flag = true;//跳出whlie
                                                xuc_Pre = null;
                                                break;
                                            }

                                            //视觉效果
                                            for (int i = 0; i < 10; i++)
                                            {
                                                xuc_Pre.Top -= panelAdd.Height / 10;
                                                xuc_mfpMoving.Top += panelAdd.Height / 10;
                                                xtraScrollableControlMain.Update();
                                                Thread.Sleep(0);
                                            }
                                            UpOrDown(false, Convert.ToInt32(xuc_mfpMoving.Tag));
                                            //交换标志
                                            xuc_Pre.Tag = Convert.ToInt32(xuc_Pre.Tag) - 1;
                                            xuc_mfpMoving.Tag = Convert.ToInt32(xuc_mfpMoving.Tag) + 1;
                                            xuc_Pre = null;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else//相邻的两个面板
                    {
                        // Adjacent panels swap in a single animated step: the hovered panel moves
                        // into the dragged panel's slot and the dragged panel into the hovered
                        // one's, followed by the row swap and the Tag swap, exactly as in one step
                        // of the walks above.
                        if (xuc_Next.Top < xuc_mfpMoving.Top)
                        {
                            for (int i = 0; i < 10; i++)//视觉效果
                            {
                                xuc_Next.Top += panelAdd.Height / 10;
                                xuc_mfpMoving.Top -= panelAdd.Height / 10;
                                xtraScrollableControlMain.Update();
                                Thread.Sleep(0);
                            }
                            UpOrDown(true, Convert.ToInt32(xuc_mfpMoving.Tag));

                            xuc_Next.Tag = Convert.ToInt32(xuc_Next.Tag) + 1;//交换标志
                            xuc_mfpMoving.Tag = Convert.ToInt32(xuc_mfpMoving.Tag) - 1;
                        }
                        else
                        {
                            for (int i = 0; i < 10; i++)//视觉效果
                            {
                                xuc_Next.Top -= panelAdd.Height / 10;
                                xuc_mfpMoving.Top += panelAdd.Height / 10;
                                xtraScrollableControlMain.Update();
                                Thread.Sleep(0);
                            }
                            UpOrDown(false, Convert.ToInt32(xuc_mfpMoving.Tag));
                            //交换标志
                            xuc_Next.Tag = Convert.ToInt32(xuc_Next.Tag) - 1;
                            xuc_mfpMoving.Tag = Convert.ToInt32(xuc_mfpMoving.Tag) + 1;
                        }
                    }
                    // The dragged panel's entry in addControlList moves to its new Tag's place
                    // (Tag + 1, after panelAdd), as the panels it passed moved one step.
                    // DelMedia walks this list by position.
                    control = addControlList[currentIndex];
                    addControlList.RemoveAt(currentIndex);
                    addControlList.Insert(Convert.ToInt32(xuc_mfpMoving.Tag) + 1, control);
                }
                xuc_Next = null;
            }
        }
        #endregion

        #region 媒体面板上的控件的MouseHover MouseLeave MouseClick Paint事件
        /// <summary>
        /// 媒体面板上的控件的MouseHover事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_MouseHover(object sender, EventArgs e)
        {
            // peHover holds the single preview picture under the mouse. The previous picture and
            // the new one are both refreshed, so pe_Paint removes the overlay from the old one and
            // draws it on the new one.
            PictureEdit nowPicEdit = sender as PictureEdit;
            PictureEdit lastPicEdit = peHover;
            peHover = nowPicEdit;
            if (lastPicEdit != null)
            {
                lastPicEdit.Refresh();
            }
            nowPicEdit.Refresh();
        }

        /// <summary>
        /// 媒体面板上的控件的MouseLeave事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_MouseLeave(object sender, EventArgs e)
        {
            // Leaving clears peHover before the refresh, so pe_Paint redraws the picture without
            // the overlay.
            PictureEdit nowPicEdit = peHover;
            peHover = null;
            if (nowPicEdit != null)
            {
                nowPicEdit.Refresh();
            }
        }

        /// <summary>
        /// 媒体面板上的控件的MouseClick事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_MouseClick(object sender, MouseEventArgs e)
        {
            // Handles a left click on a preview picture by zone, using its 150 × 90 size. Delete
            // is x 125 to 145 and y 5 to 25. Edit starts at x 100, but because delete is tested
            // first only x 100 to 125 reaches it. Play is the 50 × 50 centre square, x 50 to 100
            // and y 20 to 70. All bounds are exclusive, and the zones match the icons pe_Paint
            // draws.
            if (e.Button == MouseButtons.Left)
            {
                // 根据预览图控件在媒体面板上的位置计算 编辑、删除核心区域
                PictureEdit pictureEdit = sender as PictureEdit;
                // The picture sits in panelControlMain inside the XUC_MediaFilePanel, so
                // Parent.Parent.Tag is the panel's Tag and therefore the row index in the area's
                // DataTable.
                int tag = Convert.ToInt32((pictureEdit.Parent.Parent.Tag).ToString());
                int delStartX = pictureEdit.Width - 20 - 5;
                int delStartY = 5;
                int delEndX = delStartX + 20;
                int delEndY = delStartY + 20;
                int edtiStartX = pictureEdit.Width - 20 - 5 - 20 - 5;
                int edtiStartY = 5;
                int edtiEndX = delStartX + 20;
                int edtiEndY = delStartY + 20;
                int playStartX = (pictureEdit.Width - 50) / 2;
                int playStartY = (pictureEdit.Height - 50) / 2;
                int playEndX = playStartX + 50;
                int playEndY = playStartY + 50;

                // 当前区域类型
                MainForm mf = this.FindForm() as MainForm;
                String areaType = mf.xuc_sp_container.xuc_sp_edit.selectedArea;
                String MediaType = "vid";
                // Only the Video area passes "vid" to the edit form; every other area, including
                // Background and Logo, passes "pic".
                if (areaType != "Video")
                {
                    MediaType = "pic";
                }

                // 根据区域类型找到相应DataTable
                string gridControlVideo = "";
                // The table is chosen as in peOpen_MouseClick. The file path is then read from the
                // row at index tag before any zone is tested, so every click, inside a zone or
                // not, needs that row to exist.
                string strTradeId = MainForm.DefaultItem.Id.ToString() + "_";
                if (areaType == "Background")
                {
                    gridControlVideo = strTradeId + "bgdGridControl";
                }
                else if (areaType == "Video")
                {
                    gridControlVideo = strTradeId + "vidGridControl";
                }
                else if (areaType == "Image1")
                {
                    gridControlVideo = strTradeId + "img1GridControl";
                }
                else if (areaType == "Image2")
                {
                    gridControlVideo = strTradeId + "img2GridControl";
                }
                else if (areaType == "Image3")
                {
                    gridControlVideo = strTradeId + "img3GridControl";
                }
                else if (areaType == "Image4")
                {
                    gridControlVideo = strTradeId + "img4GridControl";
                }
                else if (areaType == "Logo")
                {
                    gridControlVideo = strTradeId + "logoGridControl";
                }

                // 找到当前文件全路径
                string selectedImageFullName = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["imageFileFull"].ToString();

                // 删除图片、视频
                if (delStartX < e.X && e.X < delEndX && delStartY < e.Y && e.Y < delEndY)
                {
                    // Deleting asks for confirmation first. On OK, a Logo area lowers addLogoCount
                    // by one so that another logo can be added, and DelMedia removes the panel and
                    // the row. On cancel nothing changes.
                    MessageBoxB messageBoxB_IsDelMedia = new MessageBoxB(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.DeleteMedia"), MainForm.GetString("Tips"), 0);
                    if (messageBoxB_IsDelMedia.ShowDialog() == DialogResult.OK)
                    {
                        // 移除一个标志
                        if (areaType == "Logo")
                        {
                            addLogoCount--;
                        }

                        DelMedia(tag);

                        return;
                    }
                    
                }
                //编辑图片、视频
                //点击编辑区域
                else if (edtiStartX < e.X && e.X < edtiEndX && edtiStartY < e.Y && e.Y < edtiEndY)
                {
                    // 保存原来图片预览时间
                    string oldPreImageTime = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["intervalTime"].ToString();
                    // The old interval is converted to seconds so that the edit can be applied to
                    // mediaTotalTime as a difference instead of a recount. For example, "00:01:30"
                    // gives (0 × 60 + 1) × 60 + 30 = 90. A value without exactly three parts
                    // counts as 0.
                    string[] oldPreImageTimeArray = oldPreImageTime.Split(':');
                    int oldPreImageTimeSecond = 0;
                    if (oldPreImageTimeArray.Length == 3)
                    {
                        int oldPreImageTimeHour = Convert.ToInt32(oldPreImageTimeArray[0]);
                        int oldPreImageTimeMin = Convert.ToInt32(oldPreImageTimeArray[1]);
                        int oldPreImageTimeSec = Convert.ToInt32(oldPreImageTimeArray[2]);
                        oldPreImageTimeSecond = (oldPreImageTimeHour * 60 + oldPreImageTimeMin) * 60 + oldPreImageTimeSec;
                    }

                    //打开修改子窗口
                    PlayListItemEditForm playListItemEditForm = new PlayListItemEditForm(MainForm.m_DataSet.Tables[gridControlVideo], MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag], null, MediaType, this.FindForm() as MainForm);
                    // The form receives the area's table and the row at index tag. After OK every
                    // value the panel shows is read back from that row, so any changes the form
                    // made to it appear on the panel.
                    if (playListItemEditForm.ShowDialog() == DialogResult.OK)
                    {
                        MainForm.hasSaved = false;
                        // 找到当前文件全路径
                        selectedImageFullName = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["imageFileFull"].ToString();
                        string selectedImageInterval = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["intervalTime"].ToString();

                        // 刷新媒体面板
                        foreach (Control c in pictureEdit.Parent.Controls)
                        {
                            // Only the siblings tagged FileName, Transfer and TimerLength are
                            // updated. The transfer picture is enabled for image extensions and
                            // disabled for anything else, as when the item was added.
                            if (c.Tag.ToString().Equals("FileName"))
                            {
                                (c as LabelControl).Text = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["imageFile"].ToString();
                            }
                            else if (c.Tag.ToString().Equals("Transfer"))
                            {
                                (c as PictureEdit).Image = MainForm.m_DataSet.Tables[gridControlVideo].Rows[tag]["transferIcon"] as Image;
                                if (selectedImageFullName.ToLower().EndsWith(".jpg") || selectedImageFullName.ToLower().EndsWith(".jpeg") || selectedImageFullName.ToLower().EndsWith(".bmp") || selectedImageFullName.ToLower().EndsWith(".png") || selectedImageFullName.ToLower().EndsWith(".gif"))
                                {
                                    (c as PictureEdit).Enabled = true;
                                }
                                else
                                {
                                    (c as PictureEdit).Enabled = false;
                                }
                            }
                            else if (c.Tag.ToString().Equals("TimerLength"))
                            {
                                (c as LabelControl).Text = selectedImageInterval;
                            }
                        }

                        // 保存时长
                        (pictureEdit.Parent.Parent as XUC_MediaFilePanel).intervalTime = selectedImageInterval;

                        // 计算播放列表总时间
                        string[] newPreImageTimeArray = selectedImageInterval.Split(':');
                        int newPreImageTimeSecond = 0;
                        if (newPreImageTimeArray.Length == 3)
                        {
                            int newPreImageTimeHour = Convert.ToInt32(newPreImageTimeArray[0]);
                            int newPreImageTimeMin = Convert.ToInt32(newPreImageTimeArray[1]);
                            int newPreImageTimeSec = Convert.ToInt32(newPreImageTimeArray[2]);
                            newPreImageTimeSecond = (newPreImageTimeHour * 60 + newPreImageTimeMin) * 60 + newPreImageTimeSec;
                        }
                        // The total is adjusted by the absolute change, which is added when the
                        // new time is longer and subtracted when it is shorter. For example, 90
                        // seconds before and 150 after gives 60, "00:01:00", which is added to the
                        // total.
                        int addTime = Math.Abs(oldPreImageTimeSecond - newPreImageTimeSecond);
                        int addHour = addTime / 3600;
                        int addMin = (addTime - addHour * 3600) / 60;
                        int addSec = addTime - addHour * 3600 - addMin * 60;
                        string addTimes = String.Format("{0:d2}:{1:d2}:{2:d2}", addHour, addMin, addSec);
                        if (oldPreImageTimeSecond > newPreImageTimeSecond)
                        {
                            mediaTotalTime = GetTotalTime(false, mediaTotalTime, addTimes);
                        }
                        else
                        {
                            mediaTotalTime = GetTotalTime(true, mediaTotalTime, addTimes);
                        }
                        panelControlRightTop.Refresh();

                        // 更新预览效果
                        pictureEdit.Image = Utilities.GetPreviewImage(selectedImageFullName, 148, 148, RotateFlipType.RotateNoneFlipNone);

                        // 保存路径
                        if ((pictureEdit.Parent.Parent) is XUC_MediaFilePanel)
                        {
                            (pictureEdit.Parent.Parent as XUC_MediaFilePanel).imageFileFullName = selectedImageFullName;
                        }

                        // 更新背景预览效果
                        if (tag == 0)
                        {
                            // Only the item at row index 0 drives the preview area, so editing
                            // that item refreshes the area with its new file: full-size images
                            // with flag 0, 1920 × 1920 frames for other files with flag 1.
                            if (selectedImageFullName.ToLower().EndsWith(".jpg") || selectedImageFullName.ToLower().EndsWith(".jpeg") || selectedImageFullName.ToLower().EndsWith(".bmp") || selectedImageFullName.ToLower().EndsWith(".png") || selectedImageFullName.ToLower().EndsWith(".gif"))
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(selectedImageFullName));
                            }
                            else
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 1, Utilities.GetPreviewImage(selectedImageFullName, 1920, 1920, RotateFlipType.RotateNoneFlipNone));
                            }
                        }
                    }
                }
                // 播放图片、视频
                else if (playStartX < e.X && e.X < playEndX && playStartY < e.Y && e.Y < playEndY)
                {
                    // Here mediaMark follows MediaPreview's convention, 1 for images and 0 for
                    // videos, which is the reverse of the values used when adding. Both branches
                    // assign it, so the preview always opens.
                    int mediaMark = 9;
                    if (selectedImageFullName.ToLower().EndsWith(".jpg") || selectedImageFullName.ToLower().EndsWith(".jpeg") || selectedImageFullName.ToLower().EndsWith(".bmp") || selectedImageFullName.ToLower().EndsWith(".png") || selectedImageFullName.ToLower().EndsWith(".gif"))
                    {
                        mediaMark = 1;
                    }
                    else
                    {
                        mediaMark = 0;
                    }

                    if (mediaMark != 9)
                    {
                        //预览窗口，（0，1）表示（视频，图片）
                        MediaPreview frmMediaPreview = new MediaPreview(selectedImageFullName, mediaMark, 0);
                        frmMediaPreview.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// 媒体面板上的控件的Paint事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pe_Paint(object sender, PaintEventArgs e)
        {
            // The overlay is drawn only on the picture stored in peHover. A black fill with alpha
            // 100 darkens the preview, then the play icon is drawn in the centre, edit at x =
            // Width - 50 and delete at x = Width - 25, both at y = 5 and 20 pixels square. These
            // are the zones that pe_MouseClick tests.
            PictureEdit pictureEdit = sender as PictureEdit;
            Graphics g = e.Graphics;
            if (pictureEdit == peHover)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pictureEdit.Width - 1, pictureEdit.Height - 1));
                g.DrawImage(Properties.Resources.maskPlay, new Rectangle((pictureEdit.Width - 50) / 2, (pictureEdit.Height - 50) / 2, 50, 50));
                g.DrawImage(Properties.Resources.maskEdit, new Rectangle(pictureEdit.Width - 40 - 10, 5, 20, 20));
                g.DrawImage(Properties.Resources.maskDel, new Rectangle(pictureEdit.Width - 20 - 5, 5, 20, 20));
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// 记录对媒体文件面板的操作 主要用于记录上移和下移，并修改数据集
        /// </summary>
        /// <param name="up"></param>
        /// <param name="seqNum"></param>
        void UpOrDown(bool up, int seqNum)
        {
            // Swaps row seqNum of the current area's table with the neighbour above (up) or below
            // (not up) by inserting a copy of the row and removing the original, then renumbers
            // sequenceNumber for the two rows involved. Only the seven named columns are copied,
            // so a column added to the table needs a line here or its value is lost on every move.
            // Both directions need a neighbour row on that side.
            MainForm.hasSaved = false;
            string destGridControlVideo = "";
            string strTradeId = MainForm.DefaultItem.Id.ToString() + "_";
            MainForm mf = this.FindForm() as MainForm;
            string areaType = mf.xuc_sp_container.xuc_sp_edit.selectedArea;
            if (areaType == "Background")
            {
                destGridControlVideo = strTradeId + "bgdGridControl";
            }
            else if (areaType == "Video")
            {
                destGridControlVideo = strTradeId + "vidGridControl";
            }
            else if (areaType == "Image1")
            {
                destGridControlVideo = strTradeId + "img1GridControl";
            }
            else if (areaType == "Image2")
            {
                destGridControlVideo = strTradeId + "img2GridControl";
            }
            else if (areaType == "Image3")
            {
                destGridControlVideo = strTradeId + "img3GridControl";
            }
            else if (areaType == "Image4")
            {
                destGridControlVideo = strTradeId + "img4GridControl";
            }
            else if (areaType == "Logo")
            {
                destGridControlVideo = strTradeId + "logoGridControl";
            }

            int start = seqNum;

            if (up)
            {
                // Up, traced with rows a(1), b(2), c(3) and seqNum 2: a copy of c numbered 2 is
                // inserted at index 1, giving a, c', b, c. start becomes 3, b at index 2 gets
                // number 3, and the original c at index 3 is removed, leaving a(1), c'(2), b(3).
                DataRow dr = MainForm.m_DataSet.Tables[destGridControlVideo].NewRow();
                dr["sequenceNumber"] = start;
                dr["previewImage"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["previewImage"];
                dr["imageFile"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["imageFile"];
                dr["intervalTime"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["intervalTime"];
                dr["transferIcon"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["transferIcon"];
                dr["imageFileFull"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["imageFileFull"];
                dr["transferMode"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["transferMode"];
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.InsertAt(dr, start - 1);
                start++;
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start - 1]["sequenceNumber"] = start;
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.RemoveAt(start);
            }
            else
            {
                // Down, traced with seqNum 0: a copy of a numbered 2 is inserted at index 2,
                // giving a, b, a', c. b at index 1 gets number 1, and the original a at index 0 is
                // removed, leaving b(1), a'(2), c(3).
                DataRow dr = MainForm.m_DataSet.Tables[destGridControlVideo].NewRow();
                dr["sequenceNumber"] = start + 2;
                dr["previewImage"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["previewImage"];
                dr["imageFile"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["imageFile"];
                dr["intervalTime"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["intervalTime"];
                dr["transferIcon"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["transferIcon"];
                dr["imageFileFull"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["imageFileFull"];
                dr["transferMode"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start]["transferMode"];
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.InsertAt(dr, start + 2);
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows[start + 1]["sequenceNumber"] = start + 1;
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.RemoveAt(start);
            }
        }

        /// <summary>
        /// 获取时间差
        /// </summary>
        /// <param name="add">加 或 减</param>
        /// <param name="oldTime">时分秒</param>
        /// <param name="addTime">要加或减的时间</param>
        /// <returns>时分秒</returns>
        string GetTotalTime(bool add, string oldTime, string addTime)
        {
            // Converts both hh:mm:ss strings to seconds, adds or subtracts them and formats the
            // result back. A string that does not split into exactly three parts counts as 0. For
            // example, "00:59:50" plus "00:00:15" is 3590 + 15 = 3605 seconds, which is 1 hour, 0
            // minutes and 5 seconds, "01:00:05".
            String totalTime = "00:00:00";
            int totalTimeSecond = 0;

            //计算旧时间的秒数
            int oldTimeSecond = 0;
            int oldTimeHour = 0;
            int oldTimeMin = 0;
            int oldTimeSecond1 = 0;
            string[] o_oldTime = oldTime.Split(':');
            // Only the number of parts is checked; Convert.ToInt32 throws on a part that is not a
            // whole number.
            if (o_oldTime.Length == 3)
            {
                oldTimeHour = Convert.ToInt32(o_oldTime[0]);
                oldTimeMin = Convert.ToInt32(o_oldTime[1]);
                oldTimeSecond1 = Convert.ToInt32(o_oldTime[2]);
                oldTimeSecond = (oldTimeHour * 60 + oldTimeMin) * 60 + oldTimeSecond1;
            }

            int addTimeSecond = 0;
            int addTimeHour = 0;
            int addTimeMin = 0;
            int addTimeSecond1 = 0;
            string[] o_addTime = addTime.Split(':');
            if (o_addTime.Length == 3)
            {
                addTimeHour = Convert.ToInt32(o_addTime[0]);
                addTimeMin = Convert.ToInt32(o_addTime[1]);
                addTimeSecond1 = Convert.ToInt32(o_addTime[2]);
                addTimeSecond = (addTimeHour * 60 + addTimeMin) * 60 + addTimeSecond1;
            }

            if (add)
            {
                totalTimeSecond = oldTimeSecond + addTimeSecond;
            }
            else
            {
                totalTimeSecond = oldTimeSecond - addTimeSecond;
            }
            // The total is split back by integer division. d2 is only a minimum width, so 100
            // hours or more print with three digits.
            addTimeHour = totalTimeSecond / 3600;
            addTimeMin = (totalTimeSecond - addTimeHour * 3600) / 60;
            addTimeSecond1 = totalTimeSecond - addTimeHour * 3600 - addTimeMin * 60;

            string strTotalTime = String.Format("{0:d2}:{1:d2}:{2:d2}", addTimeHour, addTimeMin, addTimeSecond1);
            totalTime = strTotalTime;

            return totalTime;
        }

        /// <summary>
        /// 删除播放列表中的一条记录 界面效果与数据删除
        /// </summary>
        /// <param name="seqNum"></param>
        void DelMedia(int seqNum)
        {
            // Removes the panel whose Tag equals seqNum, together with its row. It first rotates
            // Tags and positions so the panels after it move up one slot, updates the preview area
            // when the first item is removed, then subtracts the item's time, removes the panel,
            // its list entry and its row, and renumbers the rows behind it.
            MainForm mf = this.FindForm() as MainForm;
            MainForm.hasSaved = false;
            // 当前区域类型
            string areaType = mf.xuc_sp_container.xuc_sp_edit.selectedArea;
            // 获取正在操作的DataTable表名
            string destGridControlVideo = "";
            string strTradeId = MainForm.DefaultItem.Id.ToString() + "_";
            if (areaType == "Background")
            {
                destGridControlVideo = strTradeId + "bgdGridControl";
            }
            else if (areaType == "Video")
            {
                destGridControlVideo = strTradeId + "vidGridControl";
            }
            else if (areaType == "Image1")
            {
                destGridControlVideo = strTradeId + "img1GridControl";
            }
            else if (areaType == "Image2")
            {
                destGridControlVideo = strTradeId + "img2GridControl";
            }
            else if (areaType == "Image3")
            {
                destGridControlVideo = strTradeId + "img3GridControl";
            }
            else if (areaType == "Image4")
            {
                destGridControlVideo = strTradeId + "img4GridControl";
            }
            else if (areaType == "Logo")
            {
                destGridControlVideo = strTradeId + "logoGridControl";
            }

            //记录要被删除的媒体面板和panelAdd
            Control control = null;
            Control currentControl = null;
            Control nextControl = null;
            //交换位置产生的临时变量，用于记录大小，用于delete后移动control
            Control tempControl = new Control();
            //移动面板的个数
            int num = xtraScrollableControlMain.Controls.Count;
            //找到被删除的媒体面板，并挪动后面的面板
            for (int i = 0; i < num; i++)
            {
                // num is the scroll area's control count, which is panelAdd plus every media panel
                // and equals addControlList's length while each control in the area is also in the
                // list. ToArray builds a new array on each use, but its elements are the same
                // control objects, so setting Tag or Location through it changes the panels
                // themselves.
                currentControl = addControlList.ToArray()[i];
                if (currentControl is PanelControl)
                {
                    control = currentControl;
                    // panelAdd moves to the last entry's position, the slot that becomes free once
                    // one panel is gone.
                    control.Location = addControlList.ToArray()[num - 1].Location;
                }
                else if (currentControl is XUC_MediaFilePanel && seqNum.ToString().Equals(((currentControl as XUC_MediaFilePanel)).Tag.ToString()))
                {
                    nextControl = currentControl;
                    // The loop swaps Tag and Location between the deleted panel at i and each
                    // later entry in turn, which shifts every later panel up one slot. With P0,
                    // P1, P2 at L0, L1, L2 and seqNum 0: after the first step P1 has Tag 0 at L0;
                    // after the next, P2 has Tag 1 at L1, and the deleted P0 ends with Tag 2 at
                    // L2.
                    for (int j = i; j < num - 1; j++)
                    {
                        tempControl.Tag = addControlList.ToArray()[i].Tag;
                        tempControl.Location = addControlList.ToArray()[i].Location;
                        addControlList.ToArray()[i].Tag = addControlList.ToArray()[j + 1].Tag;
                        addControlList.ToArray()[i].Location = addControlList.ToArray()[j + 1].Location;
                        addControlList.ToArray()[j + 1].Tag = tempControl.Tag;
                        addControlList.ToArray()[j + 1].Location = tempControl.Location;
                    }
                    // Only the first panel with a matching Tag is handled. If no panel has that
                    // Tag, nextControl stays null and nothing is removed below.
                    break;
                }
            }

            // 删除图片信息，播放图片
            if (seqNum == 0)
            {
                //删除所有图片时，RightMain区域也需要刷新
                if (2 < xtraScrollableControlMain.Controls.Count)
                {
                    // The deleted panel is still in the scroll area at this point, so a count
                    // above 2 means at least one other media panel remains besides it and
                    // panelAdd. The rotation has already given that panel Tag 0, so it becomes the
                    // new preview.
                    foreach (Control ctlImageFile in xtraScrollableControlMain.Controls)
                    {
                        if (ctlImageFile is XUC_MediaFilePanel && ctlImageFile.Tag.ToString().Equals("0"))
                        {
                            string bgImageFile = (ctlImageFile as XUC_MediaFilePanel).imageFileFullName;
                            if (bgImageFile.ToLower().EndsWith(".jpg") || bgImageFile.ToLower().EndsWith(".jpeg") || bgImageFile.ToLower().EndsWith(".bmp") || bgImageFile.ToLower().EndsWith(".png") || bgImageFile.ToLower().EndsWith(".gif"))
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(bgImageFile));
                            }
                            else
                            {
                                mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 1, Utilities.GetPreviewImage(bgImageFile, 1920, 1920, RotateFlipType.RotateNoneFlipNone));
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // With no media left, the preview falls back for each area to the image in the
                    // current template folder, then to the scene's DefaultImage folder under the
                    // application path and trade, then to a built-in resource. The Video test uses
                    // StartsWith while the others compare exactly, and Background has no branch,
                    // so its preview is left unchanged.
                    string sceneDefaultImage = "";
                    string templateImagePath = "";
                    if (areaType.StartsWith("Video"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Video.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Video.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Video);
                        }
                    }
                    else if (areaType.Equals("Image1"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image1.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Image1.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Image);
                        }
                    }
                    else if (areaType.Equals("Image2"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image2.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Image2.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Image);
                        }
                    }
                    else if (areaType.Equals("Image3"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image3.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Image3.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Image);
                        }
                    }
                    else if (areaType.Equals("Image4"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Image4.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Image4.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Image);
                        }
                    }
                    else if (areaType.Equals("Logo"))
                    {
                        sceneDefaultImage = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\DefaultImage\\Logo.jpg";
                        templateImagePath = XUC_StepPage_2_PlaylistEdit.currentTemplatePath + "\\Logo.jpg";
                        if (File.Exists(templateImagePath))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(templateImagePath));
                        }
                        else if (File.Exists(sceneDefaultImage))
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Image.FromFile(sceneDefaultImage));
                        }
                        else
                        {
                            mf.xuc_sp_container.xuc_sp_edit.UpdateMediaShow(areaType, 0, Properties.Resources.Temp_Logo);
                        }
                    }
                }
            }

            // 界面效果 删除媒体文件面板 删除相应DataTable内容
            if (nextControl != null)
            {
                // The total loses the removed item's interval, which is read from the panel rather
                // than from the row.
                string intervalTime = (nextControl as XUC_MediaFilePanel).intervalTime;
                mediaTotalTime = GetTotalTime(false, mediaTotalTime, intervalTime);
                xtraScrollableControlMain.Controls.Remove(nextControl);
                addControlList.Remove(nextControl);
                // mediaTag drops by one, so the next panel added gets the Tag just freed at the
                // end of the list.
                mediaTag--;

                // The rows after the removed one are renumbered before it is removed: row i gets
                // sequenceNumber i, one less than its old i + 1, so after RemoveAt(seqNum) the
                // numbers run from 1 again without gaps. For 3 rows, num is 4; with seqNum 0, rows
                // 1 and 2 get 1 and 2, and row 0 is then removed.
                for (int i = seqNum + 1; i < num - 1; i++)
                {
                    MainForm.m_DataSet.Tables[destGridControlVideo].Rows[i]["sequenceNumber"] = i;
                }
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.RemoveAt(seqNum);
            }

            // 刷新 panelControlRightTop，更新时长
            panelControlRightTop.Refresh();
        }

        /// <summary>
        /// 根据资源文件列表向指定区域添加媒体文件
        /// </summary>
        /// <param name="selectArea">区域类型</param>
        /// <param name="resourceFileList">资源文件列表</param>
        /// <param name="oppositePath">资源文件所在目录</param>
        public void AddMediaFile(string selectArea, List<ResourceFile> resourceFileList, string oppositePath)
        {
            // Adds media from a ResourceFile list to the given area's table and scroll area in the
            // same way as peOpen_MouseClick, but without a dialog, without the logo limit and
            // without updating the preview area. Each path is oppositePath, a backslash and the
            // entry's Name.
            string areaType = selectArea;

            // 根据区域类型找到相应DataTable
            string destGridControlVideo = "";
            string strTradeId = MainForm.DefaultItem.Id.ToString() + "_";
            if (areaType == "Background")
            {
                destGridControlVideo = strTradeId + "bgdGridControl";
            }
            else if (areaType == "Video")
            {
                destGridControlVideo = strTradeId + "vidGridControl";
            }
            else if (areaType == "Image1")
            {
                destGridControlVideo = strTradeId + "img1GridControl";
            }
            else if (areaType == "Image2")
            {
                destGridControlVideo = strTradeId + "img2GridControl";
            }
            else if (areaType == "Image3")
            {
                destGridControlVideo = strTradeId + "img3GridControl";
            }
            else if (areaType == "Image4")
            {
                destGridControlVideo = strTradeId + "img4GridControl";
            }
            else if (areaType == "Logo")
            {
                destGridControlVideo = strTradeId + "logoGridControl";
            }

            int mediaMark = 0;
            MainForm.hasSaved = false;
            foreach (ResourceFile resourceFile in resourceFileList)
            {
                string file = oppositePath + "\\" + resourceFile.Name;
                // Entries whose AreaType differs from selectArea are skipped before any check, and
                // skipped entries do not raise the progress count.
                if (!resourceFile.AreaType.Equals(areaType))
                {
                    continue;
                }

                try
                {
                    string lowerFullName = resourceFile.FileFullName.ToLower();
                    // The extension test uses FileFullName, while the size check and everything
                    // after it use the path built from oppositePath and Name. A missing file skips
                    // only the size check.
                    if (lowerFullName.EndsWith(".jpg") || lowerFullName.EndsWith(".jpeg") || lowerFullName.EndsWith(".bmp") || lowerFullName.EndsWith(".png") || lowerFullName.EndsWith(".gif"))
                    {
                        if (File.Exists(file))
                        {
                            // Backslashes are replaced with the platform's directory separator
                            // before the file is opened, so the built path also works where the
                            // separator is different.
                            using (Image image = Image.FromFile(file.Replace('\\', Path.DirectorySeparatorChar)))
                            {
                                if (image.Width * image.Height > 6000 * 6000)
                                {
                                    MessageBox.Show(MainForm.GetString("Template_Select.LargeImageTips"), resourceFile.FileFullName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    continue;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(MainForm.GetString("Template_Select.LargeImageTips"), resourceFile.FileFullName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    continue;
                }

                string intervalTime = "10";
                string strFileName = "";

                // 添加一行数据
                DataRow newDataRow = MainForm.m_DataSet.Tables[destGridControlVideo].NewRow();
                newDataRow["sequenceNumber"] = MainForm.m_DataSet.Tables[destGridControlVideo].Rows.Count + 1;
                newDataRow["previewImage"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                strFileName = Utilities.RemovePath(file);
                newDataRow["imageFile"] = strFileName;
                newDataRow["transferIcon"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                newDataRow["imageFileFull"] = file;
                int tempTransMode = 0;
                // A TransMode that parses as an integer is mapped through
                // MainForm.GetViewTransferMode; anything else, including null or an empty string,
                // falls back to the default slide mode.
                if (int.TryParse(resourceFile.TransMode, out tempTransMode))
                {
                    newDataRow["transferMode"] = MainForm.GetViewTransferMode(tempTransMode);
                }
                else
                {
                    newDataRow["transferMode"] = Properties.Settings.Default.DefaultSlideMode;
                }

                string lowerFile = file.ToLower();
                if (lowerFile.EndsWith(".jpg") || lowerFile.EndsWith(".jpeg") || lowerFile.EndsWith(".bmp") || lowerFile.EndsWith(".png") || lowerFile.EndsWith(".gif"))
                {
                    mediaMark = 0;
                    // Images take their interval from the entry's Duration as given. A Duration
                    // that does not split into three parts is shown on the panel as is but adds 0
                    // to the total.
                    intervalTime = resourceFile.Duration;
                    newDataRow["intervalTime"] = intervalTime;
                    // The icon name is built from the row's stored transferMode rather than from
                    // the default, so an imported mode shows its own icon.
                    newDataRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}", newDataRow["transferMode"]));
                }
                else
                {
                    mediaMark = 1;
                    // Here the length comes from this class's own GetVideoLength, which runs
                    // ffmpeg and blocks until it exits.
                    intervalTime = GetVideoLength(file);
                    newDataRow["intervalTime"] = intervalTime;
                    newDataRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                }

                // 对datatable进行操作
                MainForm.m_DataSet.Tables[destGridControlVideo].Rows.Add(newDataRow);

                // 生成媒体面板
                XUC_MediaFilePanel xuc_mediaFilePanel = new XUC_MediaFilePanel();
                xuc_mediaFilePanel.imageFileFullName = file;
                xuc_mediaFilePanel.intervalTime = intervalTime;
                // Panels stack as in the dialog path: the panel goes to panelAdd.Top, takes its
                // Tag from mediaTag, and panelAdd then moves down by its height.
                xuc_mediaFilePanel.Location = new Point(10, panelAdd.Top);
                xuc_mediaFilePanel.Tag = mediaTag++;

                // 给媒体面板添加事件
                xuc_mediaFilePanel.panelControlMain.MouseDown += new MouseEventHandler(xuc_mediaFilePanel_MouseDown);
                xuc_mediaFilePanel.panelControlMain.MouseUp += new MouseEventHandler(xuc_mediaFilePanel_MouseUp);
                xuc_mediaFilePanel.panelControlMain.MouseMove += new MouseEventHandler(xuc_mediaFilePanel_MouseMove);

                xtraScrollableControlMain.Controls.Add(xuc_mediaFilePanel);
                addControlList.Add(xuc_mediaFilePanel);

                // 媒体面板上的箭头
                PictureEdit picArrowHead = new PictureEdit();
                picArrowHead.BorderStyle = BorderStyles.NoBorder;
                picArrowHead.BackColor = Color.Transparent;
                picArrowHead.Properties.ShowMenu = false;
                picArrowHead.Image = Properties.Resources.arrowHead;
                picArrowHead.Properties.AllowFocused = false;
                picArrowHead.Size = new Size(Properties.Resources.arrowHead.Width, Properties.Resources.arrowHead.Height);
                picArrowHead.Location = new Point(xuc_mediaFilePanel.Width / 2, xuc_mediaFilePanel.panelControlMain.Height + 12);
                picArrowHead.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                xuc_mediaFilePanel.Controls.Add(picArrowHead);

                // 媒体面板上的预览图控件
                PictureEdit picPreview = new PictureEdit();
                picPreview.Cursor = Cursors.Hand;
                picPreview.Tag = "Preview";
                picPreview.Properties.ShowMenu = false;
                picPreview.Image = Utilities.GetPreviewImage(file, 148, 148, RotateFlipType.RotateNoneFlipNone);
                picPreview.Properties.AllowFocused = false;
                picPreview.Size = new Size(150, 90);
                picPreview.Location = new Point(5, 5);
                picPreview.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                picPreview.Paint += new PaintEventHandler(pe_Paint);
                picPreview.MouseHover += new EventHandler(pe_MouseHover);
                picPreview.MouseLeave += new EventHandler(pe_MouseLeave);
                picPreview.MouseClick += new MouseEventHandler(pe_MouseClick);
                xuc_mediaFilePanel.panelControlMain.Controls.Add(picPreview);

                // panelAdd 下移
                panelAdd.Top += panelAdd.Height;

                LabelControl lbFileName = new LabelControl();
                lbFileName.Tag = "FileName";
                lbFileName.Text = strFileName;
                xuc_mediaFilePanel.panelControlMain.Controls.Add(lbFileName);

                PictureEdit picTimer = new PictureEdit();
                picTimer.Tag = "Timer";
                picTimer.Properties.ShowMenu = false;
                picTimer.Properties.AllowFocused = false;
                picTimer.BackColor = Color.Transparent;
                picTimer.Size = new Size(20, 23);
                picTimer.BorderStyle = BorderStyles.NoBorder;
                picTimer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                picTimer.Image = Properties.Resources.timer;
                xuc_mediaFilePanel.panelControlMain.Controls.Add(picTimer);

                LabelControl lbTimerLength = new LabelControl();
                lbTimerLength.Tag = "TimerLength";
                lbTimerLength.Text = intervalTime;
                xuc_mediaFilePanel.panelControlMain.Controls.Add(lbTimerLength);
                mediaTotalTime = GetTotalTime(true, mediaTotalTime, intervalTime);

                lbFileName.Location = new Point(166, 2);

                PictureEdit picTransfer = new PictureEdit();
                picTransfer.Tag = "Transfer";
                picTransfer.Properties.AllowFocused = false;
                picTransfer.Properties.ShowMenu = false;
                picTransfer.BackColor = Color.Transparent;
                picTransfer.Size = new Size(67, 45);
                picTransfer.BorderStyle = BorderStyles.NoBorder;
                picTransfer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                picTransfer.Image = newDataRow["transferIcon"] as Image;
                xuc_mediaFilePanel.panelControlMain.Controls.Add(picTransfer);

                picTransfer.Location = new Point(166, 25);
                picTimer.Location = new Point(166, 76);
                lbTimerLength.Location = new Point(187, 78);
                if (mediaMark == 1)
                {
                    picTransfer.Enabled = false;
                }
                else if (mediaMark == 0)
                {
                    picTransfer.Enabled = true;
                }

                xuc_mediaFilePanel.Focus();
                xuc_mediaFilePanel.Refresh();
                // Each added entry raises MainForm.addMediaCount and reports it through the
                // progress form's BackgroundWorker. Entries skipped for another area or for size
                // do not count.
                MainForm.frmProgress.backgroundWorker1.ReportProgress(++MainForm.addMediaCount);
            }

            // 刷新 panelControlRightTop，更新时长
            panelControlRightTop.Refresh();
        }


        /// <summary>
        /// 获取视频长度 回调方法
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string GetVideoLength(string file)
        {
            // Runs ffmpeg.exe from the application folder (else ffmpeg from the PATH) with only an
            // input file. ffmpeg prints the file information, including the Duration line, to
            // stderr, which is why only stderr is redirected. The caller is blocked until ffmpeg
            // exits.
            string strRet = "";

            Process process = new Process();
            process.StartInfo.FileName = SyriTor.PackageCore.Utilities.ToolPath("ffmpeg.exe");
            process.StartInfo.Arguments = "-i \"" + file.Replace('\\', Path.DirectorySeparatorChar) + "\"";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            // Output is raised once for each stderr line, on a thread other than the UI thread,
            // and it only writes a field.
            process.ErrorDataReceived += new DataReceivedEventHandler(Output);
            process.Start();
            process.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the asynchronous stderr reads to
            // finish, so Output has seen every line before mediaFormatTime is read.
            process.WaitForExit();
            process.Close();
            process.Dispose();

            // mediaFormatTime is a field shared across calls and is written only when a Duration
            // line arrives. For output with no such line, the value from an earlier call, or the
            // initial empty string, is returned.
            strRet = mediaFormatTime;
            return strRet;
        }

        /// <summary>
        /// 对 程序输出的格式字符串进行处理，只保留时/分/秒
        /// </summary>
        /// Duration: 00:05:47.5, start: 0.000000, bitrate: 3298 kb/s
        ///  Duration: N/A, bitrate: N/A
        /// <param name="output"></param>
        void Output(Object sendProcess, DataReceivedEventArgs output)
        {
            // Takes the eight characters after the last "Duration" in the line, starting 10
            // characters on to skip the word, the colon and the space. In "Duration: 00:05:47.5,
            // start: ..." that gives "00:05:47" and drops the fraction. A line such as "Duration:
            // N/A, bitrate: N/A" yields "N/A, bit", which is stored as is.
            string formatData = "";
            if (!String.IsNullOrEmpty(output.Data))
            {
                if (output.Data.Contains("Duration"))
                {
                    int i = output.Data.LastIndexOf("Duration");
                    formatData = output.Data.Substring(i + 10, 8);
                    mediaFormatTime = formatData;
                    return;
                }
            }
        }
    }
}
