/*
 * Draws and runs a 180-by-30 caption-button strip, with four 40-to-50-pixel zones from left to
 * right for the menu, minimize, maximize/restore and close. MouseMove sets one highlight flag per
 * zone and OnPaint reads the flags to draw a gradient and a white glyph in that zone, while
 * MouseClick acts on whichever flag is set. Close and the popup's Exit item ask about saving the
 * program and the playlist through MainForm's static state before closing the form. Maximize and
 * restore share the static isMax with OnPaint, resize the page statics of XUC_StepPage_Container,
 * then re-lay out the pages and the parent top border. The popup menu's items open dialogs, switch
 * the UI language or open the help file.
 */
namespace SyriTor
{
    #region

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;

    #endregion

    /// <summary>
    /// The xuc_ form top border_ control panel.
    /// </summary>
    public partial class XUC_FormTopBorder_ControlPanel : XtraUserControl
    {
        #region Fields

        /// <summary>
        /// The band.
        /// </summary>
        private const int BAND = 5;

        /// <summary>
        /// The xuc_output.
        /// </summary>
        public static string XUC_OUTPUT = "SyriTor.XUC_StepPage_4_Output";

        /// <summary>
        /// The xuc stepbar.
        /// </summary>
        public static string XUC_STEPBAR = "SyriTor.XUC_StepPage_StepBar";

        /// <summary>
        /// The is close high light.
        /// </summary>
        private bool isCloseHighLight;

        /// <summary>
        /// The is max high light.
        /// </summary>
        private bool isMaxHighLight;

        /// <summary>
        /// The is min high light.
        /// </summary>
        private bool isMinHighLight;

        /// <summary>
        /// The is menu high light.
        /// </summary>
        private bool isMenuHighLight;

        /// <summary>
        /// The is max.
        /// </summary>
        public static bool isMax = false;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XUC_FormTopBorder_ControlPanel"/> class.
        /// </summary>
        public XUC_FormTopBorder_ControlPanel()
        {
            // InitializeComponent must run first, because the visibility lines below use bar items
            // that it creates.
            this.InitializeComponent();
            // ResizeRedraw repaints the whole control on resize, which OnPaint needs because its
            // glyphs are placed from this.Width. UserPaint, AllPaintingInWmPaint and
            // OptimizedDoubleBuffer let the many single-pixel lines draw without flicker.
            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, 
                true);

            // These two items stay linked in popupMenu1 with their click handlers wired. Never
            // only keeps them from being shown.
            this.barButtonItemPhoneList.Visibility = BarItemVisibility.Never;
            this.barButtonItemQueueImage.Visibility = BarItemVisibility.Never;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The apply language.
        /// </summary>
        public void ApplyLanguage()
        {
            // Each caption is looked up under "XUC_FormTopBorder_ControlPanel." plus the item's
            // field name. The Language sub-item, both language choices and the Exit item are
            // covered as well.
            this.barButtonItemOptions.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemOptions");
            this.barButtonItemNetWork.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemNetWork");
            this.barSubItemLanguage.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barSubItemLanguage");
            this.barButtonItemEnglish.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemEnglish");
            this.barButtonItemChinese.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemChinese");
            this.barButtonItemExit.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemExit");
            this.barButtonItemAbout.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemAbout");
            this.barButtonItemHelp.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemHelp");
            this.barButtonItemPhoneList.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemPhoneList");
            this.barButtonItemQueueImage.Caption = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemQueueImage");
            // The glyphs are painted rather than taken from captions, so the invalidate just
            // repaints the strip after the text change.
            this.Invalidate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Paint"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The control's back colour is Black (set in the designer). Everything below is drawn
            // on top of the base paint.
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Color penColor = Color.DarkGray;
            // Colour of the two darker rows that flank the bright middle line of the minimize
            // glyph and the line under the menu glyph's top bar.
            Color mainPointColor = Color.FromArgb(55, 55, 55);

            // The else-if chain highlights at most one zone. Its rectangles are fixed coordinates
            // that match the 180-pixel width: close 130–180, maximize 90–130, minimize 50–90, menu
            // 0–50.
            if (this.isCloseHighLight)
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(130, 0, 50, 30), 
                    Color.Transparent, 
                    Color.Red, 
                    LinearGradientMode.Vertical);
                // With focus 0 the bell-shaped blend puts the full end colour at the top edge. It
                // fades toward transparent lower down the 30-pixel height.
                brush.SetSigmaBellShape(0);
                g.FillRectangle(brush, 130, 0, 50, 30);
            }
            else if (this.isMaxHighLight)
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(90, 0, 40, 30), 
                    Color.Transparent, 
                    Color.Gray, 
                    LinearGradientMode.Vertical);
                brush.SetSigmaBellShape(0);
                g.FillRectangle(brush, 90, 0, 40, 30);
            }
            else if (this.isMinHighLight)
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(50, 0, 40, 30), 
                    Color.Transparent, 
                    Color.Gray, 
                    LinearGradientMode.Vertical);
                brush.SetSigmaBellShape(0);
                g.FillRectangle(brush, 50, 0, 40, 30);
            }
            else if (this.isMenuHighLight)
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(0, 0, 50, 30), 
                    Color.Transparent, 
                    Color.Gray, 
                    LinearGradientMode.Vertical);
                brush.SetSigmaBellShape(0);
                g.FillRectangle(brush, 0, 0, 50, 30);
            }

            Color borderColor = Color.FromArgb(75, 75, 75);
            // Every path is Width wide and Height+BAND tall, starting above the top edge: at y =
            // -3 it spans -3 to 32 for a 30-high control. So mostly the bottom edge and lower
            // corners fall inside the control.
            GraphicsPath gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -3, this.Width, this.Height + BAND), BAND);
            // The four paths at y = -3 to -6 are stroked in the parent's back colour. They blend
            // the control's lower edge into its container, so this.Parent must be set when
            // painting.
            g.DrawPath(new Pen(this.Parent.BackColor), gp);
            gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -4, this.Width, this.Height + BAND), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), gp);
            gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -5, this.Width, this.Height + BAND), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), gp);
            gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -6, this.Width, this.Height + BAND), BAND);
            g.DrawPath(new Pen(this.Parent.BackColor), gp);
            gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -7, this.Width, this.Height + BAND), BAND);
            // The last two paths, at y = -7 and -8, sit one and two pixels higher and draw the
            // visible darker border lines.
            g.DrawPath(new Pen(Color.FromArgb(50, 50, 50)), gp);
            gp = Utilities.CreateRoundedRectanglePath(new Rectangle(-1, -8, this.Width, this.Height + BAND), BAND);
            g.DrawPath(new Pen(borderColor), gp);
            if (this.isCloseHighLight)
            {
                penColor = Color.White;
            }
            else
            {
                penColor = Color.DarkGray;
            }

            // The six lines draw a three-pixel-thick X between Width-33 and Width-20. At Width 180
            // that is x 147–160, inside the close zone.
            g.DrawLine(new Pen(penColor), new Point(this.Width - 32, 7), new Point(this.Width - 20, 19));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 32, 8), new Point(this.Width - 21, 19));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 33, 8), new Point(this.Width - 21, 20));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 20, 8), new Point(this.Width - 32, 20));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 21, 8), new Point(this.Width - 32, 19));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 21, 7), new Point(this.Width - 33, 19));

            // maxButton
            if (this.isMaxHighLight)
            {
                penColor = Color.White;
            }
            else
            {
                penColor = Color.DarkGray;
            }

            // isMax is static, so every instance shows the same icon. True draws two overlapping
            // outlined boxes (restore); false draws one box whose top rows 7–11 are filled.
            if (isMax)
            {
                // Front box of the restore icon, x Width-77 to Width-67 and y 11 to 20. At Width
                // 180 that is 103–113.
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 11), new Point(this.Width - 67, 11));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 12), new Point(this.Width - 67, 12));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 12), new Point(this.Width - 77, 20));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 67, 12), new Point(this.Width - 67, 20));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 20), new Point(this.Width - 67, 20));
                // Back box, offset up and right. Its left side stops at y 11 and its right side at
                // y 16, so it shows only where the front box doesn't cover it.
                g.DrawLine(new Pen(penColor), new Point(this.Width - 74, 7), new Point(this.Width - 63, 7));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 74, 8), new Point(this.Width - 63, 8));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 74, 8), new Point(this.Width - 74, 11));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 63, 8), new Point(this.Width - 63, 16));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 63, 16), new Point(this.Width - 67, 16));
            }
            else
            {
                // Five stacked rows make the thick top band of the maximize box. The sides and the
                // bottom line follow.
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 7), new Point(this.Width - 63, 7));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 8), new Point(this.Width - 63, 8));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 9), new Point(this.Width - 63, 9));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 10), new Point(this.Width - 63, 10));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 11), new Point(this.Width - 63, 11));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 12), new Point(this.Width - 77, 19));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 63, 12), new Point(this.Width - 63, 19));
                g.DrawLine(new Pen(penColor), new Point(this.Width - 77, 20), new Point(this.Width - 63, 20));
            }

            // minButton
            if (this.isMinHighLight)
            {
                penColor = Color.White;
            }
            else
            {
                penColor = Color.DarkGray;
            }

            // Minimize glyph at x Width-117 to Width-105, 63–75 at Width 180. Only the middle line
            // takes the highlight colour.
            g.DrawLine(new Pen(mainPointColor), new Point(this.Width - 117, 18), new Point(this.Width - 105, 18));
            g.DrawLine(new Pen(penColor), new Point(this.Width - 117, 19), new Point(this.Width - 105, 19));
            g.DrawLine(new Pen(mainPointColor), new Point(this.Width - 117, 20), new Point(this.Width - 105, 20));

            // barButton
            if (this.isMenuHighLight)
            {
                penColor = Color.White;
            }
            else
            {
                penColor = Color.DarkGray;
            }

            // Menu glyph: a bar at y 9 over a downward triangle from y 13 to 19, at x 18–30 for
            // Width 180.
            g.DrawLine(new Pen(penColor), new Point(this.Width - 162, 9), new Point(this.Width - 151, 9));
            g.DrawLine(new Pen(mainPointColor), new Point(this.Width - 162, 10), new Point(this.Width - 151, 10));

            PointF[] ff = new PointF[3];
            ff[0] = new PointF(this.Width - 162, 13);
            ff[1] = new PointF(this.Width - 150, 13);
            ff[2] = new PointF(this.Width - 156, 19);
            // The triangle is filled with penColor, so it turns white together with the bar when
            // the menu zone is highlighted.
            g.FillPolygon(new SolidBrush(penColor), ff);
        }

        /// <summary>
        /// The mouse point position.
        /// </summary>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <returns>
        /// The SyriTor.EnumMousePointPosition.
        /// </returns>
        private EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            // The four bounds are joined with the non-short-circuit |, so the test passes when any
            // one of them holds.
            if (e.X >= -5 | e.X <= size.Width | e.Y >= -5 | e.Y <= size.Height)
            {
                // Points within 5 pixels of the left edge map to left-side sizing positions. The
                // top and bottom 5 pixels there select the corners.
                if (e.X < 5)
                {
                    if (e.Y < 5)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    else if (e.Y > -5 + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeLeft;
                    }
                }
                else if (e.X > -5 + size.Width)
                {
                    if (e.Y < 5)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;
                    }
                    else if (e.Y > -5 + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeRight;
                    }
                }
                else
                {
                    if (e.Y < 5)
                    {
                        return EnumMousePointPosition.MouseSizeTop;
                    }
                    else if (e.Y > -5 + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottom;
                    }
                    else if (e.X > this.Width - 14 && e.X < this.Width - 1 && e.Y > 1 && e.Y < 14)
                    {
                        return EnumMousePointPosition.MouseClose;
                    }
                    else
                    {
                        // Any remaining interior point counts as a drag position.
                        return EnumMousePointPosition.MouseDrag;
                    }
                }
            }
            else
            {
                return EnumMousePointPosition.MouseSizeNone;
            }
        }

        /// <summary>
        /// The xtra user control control panel_ mouse move.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void XtraUserControlControlPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // The four zone tests are independent and use strict bounds. For example x = 100 sets
            // only isMaxHighLight, while x = 50, 90 or 130 (or y = 0) highlights nothing.
            if (e.X > 130 && e.X < this.Width && e.Y > 0 && e.Y < this.Height)
            {
                this.isCloseHighLight = true;
                // Refresh repaints synchronously, and each of the four tests calls it, so one
                // mouse move paints the strip four times.
                this.Refresh();
            }
            else
            {
                this.isCloseHighLight = false;
                this.Refresh();
            }

            if (e.X > 90 && e.X < 130 && e.Y > 0 && e.Y < this.Height)
            {
                this.isMaxHighLight = true;
                this.Refresh();
            }
            else
            {
                this.isMaxHighLight = false;
                this.Refresh();
            }

            if (e.X > 50 && e.X < 90 && e.Y > 0 && e.Y < this.Height)
            {
                this.isMinHighLight = true;
                this.Refresh();
            }
            else
            {
                this.isMinHighLight = false;
                this.Refresh();
            }

            if (e.X > 0 && e.X < 50 && e.Y > 0 && e.Y < this.Height)
            {
                this.isMenuHighLight = true;
                this.Refresh();
            }
            else
            {
                this.isMenuHighLight = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// The xtra user control control panel_ mouse leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void XtraUserControlControlPanel_MouseLeave(object sender, EventArgs e)
        {
            // All flags are cleared when the pointer leaves, so no zone stays highlighted and a
            // later click outside a fresh move does nothing.
            this.isCloseHighLight = false;
            this.isMaxHighLight = false;
            this.isMinHighLight = false;
            this.isMenuHighLight = false;
            this.Refresh();
        }

        /// <summary>
        /// The xtra user control control panel_ mouse click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void XtraUserControlControlPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // The click acts on the zone the last mouse move highlighted, not on e's coordinates.
            // So the Load handler can pass null sender and args.
            if (this.isCloseHighLight)
            {
                // On page 1 there is nothing to save, and the form closes straight away.
                if (MainForm.pageIndex != 1)
                {
                    // First question: unsaved program items. A return value of 1 means save.
                    if (MainForm.scheduleItemList.Count > 0 && !MainForm.hasSaved)
                    {
                        var messageBox = Utilities.MessageBoxBShow(MainForm.GetString("XUC_StepPage_Container.ProgramSaveTips"), MainForm.GetString("Tips"), 0);
                        // ReSatus 2 is checked before the answer and aborts the close entirely.
                        // Any other answer that isn't 1 skips the save and goes on toward closing.
                        if (MessageBoxB.ReSatus == 2)
                        {
                            return;
                        }

                        if (messageBox == 1)
                        {
                            string programFile = string.Empty;
                            // A program that was saved or opened before keeps programFile empty.
                            // Only a new one asks for a folder, and cancelling that folder dialog
                            // aborts the close.
                            if (MainForm.m_Status != MainForm.PlayListStatus.Saved && MainForm.m_Status != MainForm.PlayListStatus.Opened)
                            {
                                using (FolderBrowserForm folder = new FolderBrowserForm(0, 0))
                                {
                                    if (folder.ShowDialog() == DialogResult.OK)
                                    {
                                        programFile = folder.ProgramPath;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }

                            if (!MainForm.hasSaved)
                            {
                                MainForm main = this.FindForm() as MainForm;
                                // SaveProgram gets an empty path when the program was already
                                // saved or opened.
                                main.xuc_sp_container.SaveProgram(programFile);
                            }
                        }
                    }

                    // Second question, asked separately, for a playlist whose schedule items are
                    // unsaved.
                    if (MainForm.scheduleItemLoadList.Count > 0 && !MainForm.hasListSaved)
                    {
                        int messageBox = Utilities.MessageBoxBShow(MainForm.GetString("XUC_StepPage_Container.PlaylistSaveTips"), MainForm.GetString("Tips"), 0);
                        if (messageBox == 1)
                        {
                            foreach (var path in MainForm.plsDictionary.Values)
                            {
                                // If any playlist path is empty, a notice is shown and the close
                                // is abandoned. In that case no playlist save happens.
                                if (string.IsNullOrEmpty(path))
                                {
                                    MessageBoxB message = new MessageBoxB(MainForm.GetString("XUC_StepPage_Container.CurrentSaveTips"), MainForm.GetString("Tips"), 1);
                                    message.ShowDialog();
                                    return;
                                }
                            }

                            MainForm main = this.FindForm() as MainForm;
                            string scheFile = string.Empty;
                            // With no m_SCHTag the user picks a folder. Cancelling aborts the
                            // close.
                            if (string.IsNullOrEmpty(MainForm.m_SCHTag))
                            {
                                using (FolderBrowserForm folder = new FolderBrowserForm(0, 1))
                                {
                                    if (folder.ShowDialog() == DialogResult.OK)
                                    {
                                        scheFile = folder.ProgramPath;
                                        main.xuc_sp_container.SaveSCH(scheFile);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the folder is m_SCHTag up to its last backslash:
                                // "C:\\lists\\a.sch" gives "C:\\lists".
                                scheFile = MainForm.m_SCHTag.Substring(0, MainForm.m_SCHTag.LastIndexOf("\\"));
                                main.xuc_sp_container.SaveSCH(scheFile);
                            }
                        }
                    }
                }

                // Reached after both prompts unless one of the earlier returns fired.
                this.ParentForm.Close();
            }
            else if (this.isMaxHighLight)
            {
                // The cast results are used without null checks. The control must sit on an
                // XUC_FormTopBorder inside a MainForm.
                MainForm main = this.ParentForm as MainForm;
                XUC_FormTopBorder topBorder = this.Parent as XUC_FormTopBorder;
                if (isMax)
                {
                    // Restore: the page size statics are set back to the 1024-wide layout before
                    // the visible page's ReUpdate is called.
                    isMax = false;

                    XUC_StepPage_Container.SINGLE_PAGE_WIDTH = 1024 - XUC_StepPage_Container.PADING_SIZE * 2;
                    XUC_StepPage_Container.SINGLE_PAGE_HEIGHT = 528;

                    // Only the visible one of the start page or the step-page container is re-laid
                    // out.
                    if (main.xuc_startPage.Visible)
                    {
                        main.xuc_startPage.ReUpdate();
                    }
                    else
                    {
                        main.xuc_sp_container.ReUpdate();
                    }

                    // The window goes back to 1024×768 at the location saved when it was last
                    // maximized.
                    main.Bounds = new Rectangle(MainForm.pNormalStatePoint, new Size(1024, 768));
                    topBorder.ReUpdate();
                    // After the top border re-lays out, this strip is pinned 200 pixels from its
                    // right edge.
                    this.Location = new System.Drawing.Point(topBorder.Width - 200, 0);
                }
                else
                {
                    isMax = true;

                    // The current location is stored, for the restore branch to reuse.
                    MainForm.pNormalStatePoint = main.Location;

                    Screen myScreen = Screen.PrimaryScreen;
                    // WorkingArea is the primary screen minus taskbars. The window fills it on
                    // that screen only, wherever the form currently is.
                    Rectangle r = myScreen.WorkingArea;

                    XUC_StepPage_Container.SINGLE_PAGE_WIDTH = r.Width - XUC_StepPage_Container.PADING_SIZE * 2;
                    // A fixed 240 pixels in total is subtracted from the height: a 1040-high
                    // working area gives 800.
                    XUC_StepPage_Container.SINGLE_PAGE_HEIGHT = r.Height - 110 - 80 - 50;
                    if (main.xuc_startPage.Visible)
                    {
                        main.xuc_startPage.ReUpdate();
                    }
                    else
                    {
                        main.xuc_sp_container.ReUpdate();
                    }

                    main.Bounds = r;
                    topBorder.ReUpdate();
                    this.Location = new System.Drawing.Point(topBorder.Width - 200, 0);
                }
            }
            else if (this.isMinHighLight)
            {
                this.ParentForm.WindowState = FormWindowState.Minimized;
            }
            else if (this.isMenuHighLight)
            {
                // Point (0, 30) is just below the 30-pixel-high strip, so the menu drops from the
                // menu zone's bottom-left corner.
                this.popupMenu1.ShowPopup(this.PointToScreen(new Point(0, 30)));
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the barButtonItemOptions control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.
        /// </param>
        private void barButtonItemOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Shown modally, so the handler waits until the options dialog closes.
            OptionForm option = new OptionForm();
            option.ShowDialog();
        }

        /// <summary>
        /// The bar button item netwok_ item click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void barButtonItemNetWork_ItemClick(object sender, ItemClickEventArgs e)
        {
            NetWorkForm network = new NetWorkForm();
            if (network.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed dialog that changed the network ID triggers the notice stored
                // under the ReStartSoft key.
                if (network.IsChangeNetID)
                {
                    MessageBoxB message = new MessageBoxB(MainForm.GetString("XUC_FormTopBorder_ControlPanel.ReStartSoft"), MainForm.GetString("Tips"), 1);
                    message.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The bar button item_ item click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The chosen culture name is written to Language.txt in the application folder,
            // replacing any earlier content.
            string configPath = MainForm.m_AppPath + @"\Language.txt";
            try
            {
                // The item's Tag carries the culture name: "en" for English and "zh-CN" for
                // Chinese, as set in the designer. An item with another tag changes neither the
                // file nor the culture.
                if (e.Item.Tag.ToString() == "en")
                {
                    if (File.Exists(configPath))
                    {
                        File.WriteAllText(configPath, "en");
                    }
                    else
                    {
                        // The file is created and closed first, so the write below opens an
                        // existing empty file.
                        File.Create(configPath).Close();
                        File.WriteAllText(configPath, "en");
                    }

                    // The culture is set before the pages are told to re-apply their text below.
                    MainForm.DEFAULT_CULTURE = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                }
                else if (e.Item.Tag.ToString() == "zh-CN")
                {
                    if (File.Exists(configPath))
                    {
                        File.WriteAllText(configPath, "zh-CN");
                    }
                    else
                    {
                        File.Create(configPath).Close();
                        File.WriteAllText(configPath, "zh-CN");
                    }

                    MainForm.DEFAULT_CULTURE = System.Globalization.CultureInfo.CreateSpecificCulture("zh-CN");
                }
            }
            catch (Exception)
            {
                if (File.Exists(configPath))
                {
                    File.WriteAllText(configPath, "en");
                }
                else
                {
                    File.Create(configPath).Close();
                    File.WriteAllText(configPath, "en");
                }

                MainForm.DEFAULT_CULTURE = System.Globalization.CultureInfo.CreateSpecificCulture("en");
            }

            // Each page re-applies its text and is invalidated. This control updates itself last.
            MainForm main = this.FindForm() as MainForm;
            main.xuc_startPage.ApplyLanguage();
            main.xuc_sp_container.ApplyLanguage();
            main.xuc_sp_container.xuc_sp_stepBar.Invalidate();
            main.xuc_sp_container.xuc_sp_template.Applylanguage();
            main.xuc_sp_container.xuc_sp_edit.Invalidate();
            main.xuc_sp_container.xuc_sp_edit.ApplyLanguage();
            main.xuc_sp_container.xuc_sp_schedule.xuC_RadioGroup.ApplyLanguage();
            main.xuc_sp_container.xuc_sp_output.Invalidate();
            main.xuc_sp_container.xuc_sp_output.ApplyLanguage();
            main.xuc_sp_container.xuc_sp_schedule.Invalidate();
            main.xuc_sp_container.xuc_sp_schedule.ApplyLanguage();
            main.xuc_sp_container.xuc_sp_template.Invalidate();
            this.ApplyLanguage();
        }

        /// <summary>
        /// Follows the same two save prompts as the close button, except that MessageBoxB.ReSatus
        /// is not checked. Only the returns inside the prompts stop the close.
        /// </summary>
        private void barButtonItemExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MainForm.pageIndex != 1)
            {
                if (MainForm.scheduleItemList.Count > 0 && !MainForm.hasSaved)
                {
                    var messageBox = Utilities.MessageBoxBShow(MainForm.GetString("XUC_StepPage_Container.ProgramSaveTips"), MainForm.GetString("Tips"), 0);

                    if (messageBox == 1)
                    {
                        string programFile = string.Empty;
                        // As in the close button: only a program that was neither saved nor opened
                        // asks for a target folder.
                        if (MainForm.m_Status != MainForm.PlayListStatus.Saved && MainForm.m_Status != MainForm.PlayListStatus.Opened)
                        {
                            using (FolderBrowserForm folder = new FolderBrowserForm(0, 0))
                            {
                                if (folder.ShowDialog() == DialogResult.OK)
                                {
                                    programFile = folder.ProgramPath;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }

                        if (!MainForm.hasSaved)
                        {
                            MainForm main = this.FindForm() as MainForm;
                            main.xuc_sp_container.SaveProgram(programFile);
                        }
                    }
                }
                
                if (MainForm.scheduleItemLoadList.Count > 0 && !MainForm.hasListSaved)
                {
                    int messageBox = Utilities.MessageBoxBShow(MainForm.GetString("XUC_StepPage_Container.PlaylistSaveTips"), MainForm.GetString("Tips"), 0);
                    if (messageBox == 1)
                    {
                        foreach (var path in MainForm.plsDictionary.Values)
                        {
                            // An empty playlist path stops the exit after the notice.
                            if (string.IsNullOrEmpty(path))
                            {
                                MessageBoxB message = new MessageBoxB(MainForm.GetString("XUC_StepPage_Container.CurrentSaveTips"), MainForm.GetString("Tips"), 1);
                                message.ShowDialog();
                                return;
                            }
                        }

                        MainForm main = this.FindForm() as MainForm;
                        string scheFile = string.Empty;
                        if (string.IsNullOrEmpty(MainForm.m_SCHTag))
                        {
                            using (FolderBrowserForm folder = new FolderBrowserForm(0, 1))
                            {
                                if (folder.ShowDialog() == DialogResult.OK)
                                {
                                    scheFile = folder.ProgramPath;
                                    main.xuc_sp_container.SaveSCH(scheFile);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // The schedule is saved into the directory part of m_SCHTag.
                            scheFile = MainForm.m_SCHTag.Substring(0, MainForm.m_SCHTag.LastIndexOf("\\"));
                            main.xuc_sp_container.SaveSCH(scheFile);
                        }
                    }
                }
            }

            // Closes the containing form, the same step the close button ends with.
            this.ParentForm.Close();
        }

        private void barButtonItemAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the about dialog modally.
            AboutForm about = new AboutForm();
            about.ShowDialog();
        }

        private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The help file is looked up in a help folder under the startup path. If it is missing
            // the click does nothing.
            string chmPath = Application.StartupPath + @"\help\";
            chmPath += "SyriTor_help_export_V1.0.chm";

            if (File.Exists(chmPath))
            {
                try
                {
                    // Mono's shell start runs only programs, so there the desktop's opener
                    // (xdg-open) is asked, with the path in this system's separators.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        System.Diagnostics.Process.Start("xdg-open", "\"" + chmPath.Replace('\\', Path.DirectorySeparatorChar) + "\"");
                    else
                    System.Diagnostics.Process.Start(chmPath);
                }
                catch { }
            }
        }

        private void barButtonItemPhoneList_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the phone settings dialog modally; the item is hidden in the constructor.
            PhoneSettings settings = new PhoneSettings();
            settings.ShowDialog();
        }

        private void XUC_FormTopBorder_ControlPanel_Load(object sender, EventArgs e)
        {
            // Setting the flag and calling the click handler runs the maximize branch. While isMax
            // is false, as it starts, the window opens maximized to the working area. The flag
            // stays set until the next mouse move or leave clears it.
            this.isMaxHighLight = true;
            XtraUserControlControlPanel_MouseClick(null, null);
        }

        private void barButtonItemQueueImage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the queue image dialog modally; its menu item is hidden in the constructor.
            QueueImage queue = new QueueImage();
            queue.ShowDialog();            
        }
        #endregion
    }
}
