/*
 * Backs step 2 of the wizard, where the user edits a playlist laid out on the chosen template and
 * sets static and scrolling text styles. The constructor builds the designer controls, turns on
 * double-buffered painting and loads default editor values, some of which it also writes into
 * MainForm.DefaultItem.ScrollingText. ReUpdate reshapes the panels into rounded regions, restyles
 * the video areas and then refreshes the template. CreateThumb renders the background picture and
 * its picture areas into a scaled PNG in the buffer folder and publishes the result through the
 * static thumbSig and previewImg fields. UpdateCurrentTemplate and DisPoseAllImg swap or release
 * the background image held by the first control of the center panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.IO;

namespace SyriTor
{
    public partial class XUC_StepPage_2_PlaylistEdit : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Storage for a previous window procedure handle, with the GetWindowLong/SetWindowLong
        /// index that selects the window procedure and the Win32 vertical scroll message id.
        /// </summary>
        IntPtr OldWndProc = IntPtr.Zero;
        const int GWL_WNDPROC = -4;
        const int WM_VSCROLL = 0x0115;            //垂直滚动

        /// <summary>
        /// Managed signature of a Win32 window procedure: window handle, message id, wParam and
        /// lParam, all as 32-bit values.
        /// </summary>
        public delegate Int32 FlaWndProc(
            IntPtr hWnd,
            Int32 msg,
            Int32 wParam,
            Int32 lParam);

        /// <summary>
        /// A delegate given to native code as a window procedure has to stay referenced from
        /// managed code, as a field like this does, or the garbage collector may free it while
        /// Windows still calls it.
        /// </summary>
        FlaWndProc Wpr;

        /// <summary>
        /// Win32 index for the extended window style and the flag within it that makes a window
        /// transparent to hit testing.
        /// </summary>
        const int GWL_EXSTYLE = -20;
        const int WS_EX_TRANSPARENT = 0x20;

        /// <summary>
        /// Win32 SetWindowLong: stores dwNewLong at nIndex of the window (a window procedure or a
        /// style) and returns the value it replaced.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern long SetWindowLong(IntPtr hWnd,
           int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Win32 GetWindowLong: reads the value stored at nIndex, such as the extended style.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Caps on media items per kind; a layout has room for a single background.
        /// </summary>
        const int MAX_VID_MEDIA_ITEM = 100;
        const int MAX_IMG_MEDIA_ITEM = 100;
        const int MAX_BG_MEDIA_ITEM = 1;

        public string selectedArea = null;

        int bgWidth;
        int bgHeight;

        /// <summary>
        /// Passed unchanged to TemplateRefresh each time ReUpdate runs.
        /// </summary>
        public bool isAuto = false;

        /// <summary>
        /// Field initializers run before the constructor body, so MainForm.m_AppPath and
        /// MainForm.m_Trade must already be set when this control is created; with trade "X" this
        /// gives app path + "\SCENE\X\".
        /// </summary>
        string templatePathScene = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\";
        string templatePathWizoutName = "";

        /// <summary>
        /// The chosen template relative to templatePathScene ("Horizontal\\name.Xml"), set by step 1.
        /// </summary>
        public static string templateNameFromScene;
        /// <summary>
        /// The current template's path without extension, also read by the media edit areas.
        /// </summary>
        public static string currentTemplatePath;
        /// <summary>
        /// CreateThumb's last thumbnail name (buffer\thumbSig.png) and path; step 3 keeps the
        /// name it last showed in previousThumbSig.
        /// </summary>
        public static string thumbSig;
        public static string previousThumbSig;
        public static string previewImg;

        /// <summary>
        /// Media edit areas of the current layout; SetPanelStyle restyles only the entries that are
        /// XUC_MediaEditArea_Video.
        /// </summary>
        List<XtraUserControl> xuc_list = new List<XtraUserControl>();

        /// <summary>
        /// Starts as an empty dictionary in InitData, keyed by string.
        /// </summary>
        Dictionary<string, TransParentRichText> selectedControlDi = null;

        int scrollDirection;
        int scrollSpeed;
        bool m_bBold;
        bool m_bBilt;
        bool m_bUnderline;

        private IContainer components;
        private PanelControl panelControlRight;
        private PanelControl panelControlRightLeft;
        private PanelControl panelControlMain;
        private PanelControl panelControlMainRight;
        private PanelControl panelControlMainLeft;
        private PanelControl panelControlMainBot;
        private PanelControl panelControlMainTop;
        private PanelControl panelControlRightMain;
        private XtraScrollableControl panelControlMainCenter;
        private PanelControl panelControlTextMain;
        private PanelControl panelControlTextTitle;
        private PictureEdit pictureEditTitle;
        private PanelControl panelControlStaticText;
        private PanelControl panelControlScrollText;
        private LabelControl lblFontSize;
        private LabelControl lblFontFamily;
        private FontEdit fontEditStatic;
        private SpinEdit spinEditStaticSize;
        private LabelControl lblFontColor;
        private ColorEdit colorEditStatic;
        private LabelControl lblFontStyle;
        private PictureEdit pictureEdit2;
        private PictureEdit pictureEdit1;
        private LabelControl lblAlignment;
        private SimpleButton simpleButtonBold;
        private SimpleButton simpleButtonUnderline;
        private SimpleButton simpleButtonTilt;
        private SimpleButton simpleButtonRight;
        private SimpleButton simpleButtonMiddle;
        private SimpleButton simpleButtonLeft;
        private PictureEdit pictureEdit3;
        private LabelControl lblTextStr;
        private LabelControl lblSize;
        private PictureEdit pictureEdit5;
        private PictureEdit pictureEdit4;
        private LabelControl lblBackGround;
        private LabelControl lblDirection;
        private PanelControl panelControlContainText;
        private SpinEdit spinEditScrollSize;
        private LabelControl lblColor;
        private ColorEdit colorEditScrollForeColor;
        private LabelControl lblTransParent;
        private ComboBoxEdit comboBoxEditTransParent;
        private ColorEdit colorEditScrollBGColor;
        private LabelControl lblBackColor;
        private LabelControl lblScroll;
        private PictureEdit pictureEdit11;
        private PictureEdit picRadioDown;
        private PictureEdit pictureEdit9;
        private PictureEdit picRadioUp;
        private PictureEdit pictureEdit7;
        private PictureEdit picRadioRight;
        private PictureEdit pictureEdit6;
        private PictureEdit picRadioLeft;
        private SimpleButton simpleButtonScrollRight;
        private SimpleButton simpleButtonScrollMiddle;
        private SimpleButton simpleButtonScrollLeft;
        private PictureEdit pictureEdit8;
        private PictureEdit picRadioRapid;
        private PictureEdit picRadioFast;
        private PictureEdit picRadioMedium;
        private PictureEdit picRadioSlow;
        private LabelControl lblSpeed;
        private LabelControl lblRapid;
        private LabelControl lblFast;
        private LabelControl lblMedium;
        private LabelControl lblSlow;
        private MemoEdit memoEditScrollText;
        private PictureEdit pictureEdit10;
        private TableLayoutPanel tableLayoutPanelFont;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel2;
        private Panel panelFamily;
        private Panel panelSize;
        private Panel panelColor;
        private TableLayoutPanel tableLayoutPanelScroll;
        private Panel panelDirection;
        private Panel panelSpeed;

        #region Init and Misc Func
        public XUC_StepPage_2_PlaylistEdit()
        {
            // Must come first: the SetStyle calls and InitData below work on the controls it
            // creates.
            InitializeComponent();

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer work together: all
            // painting happens during WM_PAINT into an off-screen buffer that is then copied to
            // the screen.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);                  //有效地重绘由移动、大小调整或其他操作更改的闭合区域
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);          //消除闪烁 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);                    //能指明当前控件是否可被选中

            InitData();
        }

        /// <summary>
        /// Resource keys are the class name, a dot and the label's control name, so renaming a
        /// label in the designer changes the key it looks up. The memo is only rewritten while it
        /// shows gray, non-empty text, which marks the placeholder tip rather than text the user
        /// typed.
        /// </summary>
        internal void ApplyLanguage()
        {
            this.lblTextStr.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.lblTextStr");
            this.lblSize.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.lblSize");
            this.lblColor.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.lblColor");
            this.lblBackGround.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblBackGround.Name);
            this.lblTransParent.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblTransParent.Name);
            this.lblBackColor.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblBackColor.Name);
            this.lblDirection.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblDirection.Name);
            this.lblScroll.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblScroll.Name);
            this.lblSpeed.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblSpeed.Name);
            this.lblSlow.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblSlow.Name);
            this.lblMedium.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblMedium.Name);
            this.lblFast.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblFast.Name);
            this.lblRapid.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblRapid.Name);
            this.lblFontFamily.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblFontFamily.Name);
            this.lblFontSize.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblFontSize.Name);
            this.lblFontColor.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblFontColor.Name);
            this.lblFontStyle.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblFontStyle.Name);
            this.lblAlignment.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit." + lblAlignment.Name);
            // 预览时，同步下TIPS文字
            if (this.memoEditScrollText.Text != "" && memoEditScrollText.ForeColor == Color.Gray)
                this.memoEditScrollText.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips");
        }

        /// <summary>
        /// Gray foreground is the marker ApplyLanguage uses to tell the placeholder tip from real
        /// scrolling text.
        /// </summary>
        private void InitData()
        {
            memoEditScrollText.ForeColor = Color.Gray;
            selectedControlDi = new Dictionary<string, TransParentRichText>();

            // Static text starts with the first font in the list, drawn in black.
            fontEditStatic.SelectedIndex = 0;
            colorEditStatic.Color = Color.Black;

            // Scrolling text starts at size 40.
            spinEditScrollSize.Value = 40;
            spinEditScrollSize.Value = 40;
            colorEditScrollForeColor.Color = Color.Red;
            // The red foreground is also written into the shared default scrolling item; the blue
            // background is set only on the editor here.
            MainForm.DefaultItem.ScrollingText.ForeColor = Color.Red;
            colorEditScrollBGColor.Color = Color.Blue;
            // Index 4 selects the fifth transparency entry, and the default item stores the
            // combo's displayed Text, a string, rather than the index.
            comboBoxEditTransParent.SelectedIndex = 4;
            MainForm.DefaultItem.ScrollingText.Transparency = comboBoxEditTransParent.Text;

            // The same helper marks both the direction choice ("Left") and the speed choice
            // ("Slow").
            RadioDirectionCheck("Left");
            RadioDirectionCheck("Slow");
        }
        

        #endregion

        #region Appearance

        /// <summary>
        /// Shapes the panels first, then reloads the template in the mode given by isAuto.
        /// </summary>
        public void ReUpdate()
        {
            SetPanelStyle();
            TemplateRefresh(isAuto);
        }



        /// <summary>
        /// Clips panels to rounded shapes through their Region, so anything outside the path is
        /// neither drawn nor hit-tested.
        /// </summary>
        private void SetPanelStyle()
        {
            #region panelControlMain
            // MakeEmpty followed by Union leaves the region equal to the path alone. With a page
            // width of 1000 the main panel is 680 wide, with a corner radius of 5.
            Region rgn = new Region();
            rgn.MakeEmpty();
            GraphicsPath gpath = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 5);
            rgn.Union(gpath);
            this.panelControlMain.Region = rgn;
            #endregion

            #region panelControlTextTitle

            // Only the top corners are rounded, so the text panel's bottom edge stays square.
            Region rgn2 = new Region();
            rgn2.MakeEmpty();
            GraphicsPath gpath2 = Utilities.CreateTopRoundedRectanglePath(new Rectangle(0, 0, panelControlTextMain.Width, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 5);
            rgn2.Union(gpath2);
            this.panelControlTextMain.Region = rgn2;
            #endregion

            #region Img area
            // Other kinds of media areas in xuc_list are skipped.
            foreach (XtraUserControl xuc in xuc_list)
            {
                XUC_MediaEditArea_Video previewPanel;
                if (xuc is XUC_MediaEditArea_Video)
                {
                    previewPanel = xuc as XUC_MediaEditArea_Video;
                    previewPanel.SetStyle();
                }
            }
            #endregion
        }

        #endregion

        #region ThumbCreate
        /// <summary>
        /// The bitmap is first saved as tempThumbnail.png; Utilities.GetNewPreview then gets that
        /// path, the thumbnail.png path and the factor 0.239, and returns the final preview file.
        /// </summary>
        public void CreateThumb()
        {
            // Creates the buffer folder on first use, so the Save below has a folder to write
            // into.
            string bufferP = MainForm.m_AppPath + "\\buffer";
            if (!Directory.Exists(bufferP))
            {
                Directory.CreateDirectory(bufferP);
            }
            //预览文件路径
            string prviewFilePath = bufferP + "\\tempThumbnail.png";
            //临时预览文件路径
            string tempPrviewFilePath = bufferP + "\\thumbnail.png";

            #region 保存预览图片
            // Only the first control tagged "Background" is captured, and break ends the loop
            // after it. If no control carries the tag, nothing is saved in this call and the steps
            // after the loop still run.
            foreach (Control item in panelControlMainCenter.Controls)
            {
                if (item.Tag.ToString().Equals("Background"))
                {
                    // Format32bppRgb has no alpha channel, so transparent parts come out opaque in
                    // the thumbnail.
                    Bitmap orBitmap = new Bitmap(item.Width, item.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                    (item as PictureEdit).DrawToBitmap(orBitmap, new Rectangle(0, 0, item.Width, item.Height));
                    // Mono's DrawToBitmap leaves out the child controls, so there the picture
                    // areas are drawn over the background one by one, bottom first.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        for (int i = item.Controls.Count - 1; i >= 0; i--)
                        {
                            if (item.Controls[i] is PictureEdit)
                            {
                                item.Controls[i].DrawToBitmap(orBitmap, item.Controls[i].Bounds);
                            }
                        }
                    }
                    // The size is fixed by orientation (460x260 horizontal, 260x460 vertical),
                    // whatever the source's aspect ratio.
                    Bitmap tempBitmap = null;
                    if (TemplateProperty.Horizon)
                    {
                        tempBitmap = new Bitmap(orBitmap, 460, 260);
                    } 
                    else
                    {
                        tempBitmap = new Bitmap(orBitmap, 260, 460);
                    }
                    
                    // Backslashes become the platform separator so the save also works on Unix.
                    tempBitmap.Save(prviewFilePath.Replace('\\', Path.DirectorySeparatorChar));

                    //remove orBitmap and tempBitmap
                    if (orBitmap != null)
                    {
                        // Both bitmaps are disposed right after saving to free their GDI+ memory.
                        orBitmap.Dispose();
                    }
                    orBitmap = null;
                    if (tempBitmap != null)
                    {
                        tempBitmap.Dispose();
                    }
                    tempBitmap = null;
                    break;
                }
            }

            double num = 0.239;

            string newPreviewFile = Utilities.GetNewPreview(prviewFilePath, tempPrviewFilePath, num);
            // Keeps the text between the last backslash and the last dot: "C:\app\buffer\ab12.png"
            // gives "ab12".
            thumbSig = newPreviewFile.Substring(newPreviewFile.LastIndexOf("\\") + 1, newPreviewFile.LastIndexOf(".") - newPreviewFile.LastIndexOf("\\") - 1);

            // When the returned file doesn't exist yet, thumbnail.png is copied to it, overwriting
            // allowed. Copy errors are swallowed, which is why the existence check is repeated
            // below.
            if (!File.Exists(newPreviewFile))
            {
                try //向目标文件复制源文件。
                {
                    System.IO.File.Copy(tempPrviewFilePath, newPreviewFile, true);
                }
                catch (Exception)
                {
                }
            }

            // previewImg changes only when the file is really there; otherwise it keeps its
            // earlier value.
            if (File.Exists(newPreviewFile))
            {
                previewImg = newPreviewFile;
            }
            #endregion

        }
        #endregion

        /// <summary>
        /// Draws a light separator at the top, then two rounded outlines: a dark gray one just
        /// inside the edge (radius 5) and a light gray one one pixel outside it (radius 6), which
        /// together look like a shadow.
        /// </summary>
        private void panelControlMain_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            //画顶部分隔线
            g.DrawLine(new Pen(Color.LightGray), 0, 1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320, 1);

            #region draw shadow
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 + 3, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT), 6));
            #endregion
        }
        #region others
        /// <summary>
        /// Expects the center panel's first control to be the background PictureEdit.
        /// Image.FromFile keeps its file open until the image is disposed, so the old image is
        /// disposed and collected before anything else. Then the temp file is shown, copied over
        /// bgfile and finally replaced by an image loaded from bgfile.
        /// </summary>
        public void UpdateCurrentTemplate(string tempBgfile,string bgfile, string templateFile)
        {
            Control ctrl = (panelControlMainCenter.Controls[0] as PictureEdit);
            if (ctrl.Tag.ToString().Equals("Background"))
            {
                (panelControlMainCenter.Controls[0] as PictureEdit).Image.Dispose();
                (panelControlMainCenter.Controls[0] as PictureEdit).Image = null;
                // Forces finalization so a file handle left by the disposed image is released
                // before the copy over bgfile.
                GC.Collect();

                (panelControlMainCenter.Controls[0] as PictureEdit).Image = Image.FromFile(tempBgfile.Replace('\\', Path.DirectorySeparatorChar));

                // Copy failures are ignored; bgfile is loaded below with whatever content it then
                // has.
                try //向目标文件复制源文件。
                {
                    System.IO.File.Copy(tempBgfile, bgfile, true);

                }
                catch (Exception)
                {
                }

                (panelControlMainCenter.Controls[0] as PictureEdit).Image.Dispose();
                (panelControlMainCenter.Controls[0] as PictureEdit).Image = null;

                (panelControlMainCenter.Controls[0] as PictureEdit).Image = Image.FromFile(bgfile.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        /// <summary>
        /// Releases the images and their file handles before the files are replaced or deleted. The
        /// picture areas inside the background are cleared only when the background itself still
        /// holds an image.
        /// </summary>
        public void DisPoseAllImg()
        {
            if (panelControlMainCenter.Controls.Count > 0 && panelControlMainCenter.Controls[0] is PictureEdit)
            {
                if ((panelControlMainCenter.Controls[0] as PictureEdit).Image != null)
                {
                    (panelControlMainCenter.Controls[0] as PictureEdit).Image.Dispose();
                    (panelControlMainCenter.Controls[0] as PictureEdit).Image = null;
                    // Only direct PictureEdit children of the background are cleared; nested
                    // controls are not visited.
                    foreach (Control item in panelControlMainCenter.Controls[0].Controls)
                    {
                        if (item is PictureEdit)
                        {
                            if ((item as PictureEdit).Image != null)
                            {
                                (item as PictureEdit).Image.Dispose();
                                (item as PictureEdit).Image = null;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
