using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;

namespace SyriTor
{
    /// <summary>
    /// Holds the step bar, the four step pages and the Next, Previous and return buttons. Only the
    /// page for MainForm.pageIndex is shown; the step bar paints the glow for it.
    /// </summary>
    public class XUC_StepPage_Container : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Gap between the window edge and the pages, on each side.
        /// </summary>
        public const int PADING_SIZE = 22;

        /// <summary>
        /// Page size, shared by every page. The defaults are the 1024 x 768 window; MainForm sets
        /// the width from its own, the control panel sets both on maximise and restore.
        /// </summary>
        public static int SINGLE_PAGE_WIDTH = 1024 - PADING_SIZE * 2;
        public static int SINGLE_PAGE_HEIGHT = 528;

        /// <summary>
        /// Name of the template chosen in step 1.
        /// </summary>
        public static string strTemplateName;

        /// <summary>
        /// Room above the pages for the step bar, and below them for the buttons. With the 50 px
        /// top border they add up to the 240 px the control panel takes off the screen height.
        /// </summary>
        private const int STEP_BAR_AREA = 110;
        private const int BUTTON_AREA = 80;

        public XUC_StepPage_StepBar xuc_sp_stepBar;
        public XUC_StepPage_1_TemplateSelect xuc_sp_template;
        public XUC_StepPage_2_PlaylistEdit xuc_sp_edit;
        public XUC_StepPage_3_PlaylistSchedule xuc_sp_schedule;
        public XUC_StepPage_4_Output xuc_sp_output;
        public PictureEdit pictureEditNext;
        public PictureEdit pictureEditPrevious;
        public PictureEdit peScheduleReturn;

        /// <summary>
        /// Page size the pages were last laid out for. Steps 3 and 4 scale their contents from
        /// their previous size, so they are re-laid out only when the size has changed.
        /// </summary>
        private Size m_LayoutSize = Size.Empty;

        public XUC_StepPage_Container()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Lays out the bar, the pages and the buttons for the current page size, then shows the
        /// page for MainForm.pageIndex.
        /// </summary>
        public void ReUpdate()
        {
            this.xuc_sp_stepBar.Bounds = new Rectangle(PADING_SIZE, 0, SINGLE_PAGE_WIDTH, this.xuc_sp_stepBar.Height);
            this.xuc_sp_stepBar.UpdateIconLocation();

            Rectangle pageBounds = new Rectangle(PADING_SIZE, STEP_BAR_AREA, SINGLE_PAGE_WIDTH, SINGLE_PAGE_HEIGHT);
            this.xuc_sp_template.Bounds = pageBounds;
            this.xuc_sp_edit.Bounds = pageBounds;
            this.xuc_sp_schedule.Bounds = pageBounds;
            this.xuc_sp_output.Bounds = pageBounds;

            int buttonTop = pageBounds.Bottom + (BUTTON_AREA - this.pictureEditNext.Height) / 2;
            this.pictureEditPrevious.Location = new Point(PADING_SIZE, buttonTop);
            this.peScheduleReturn.Location = new Point(PADING_SIZE, buttonTop);
            this.pictureEditNext.Location = new Point(pageBounds.Right - this.pictureEditNext.Width, buttonTop);

            if (m_LayoutSize != pageBounds.Size)
            {
                m_LayoutSize = pageBounds.Size;
                this.xuc_sp_template.ReUpdate();
                this.xuc_sp_edit.ReUpdate();
                this.xuc_sp_schedule.ReUpdate();
                this.xuc_sp_output.ReUpdate();
            }
            ShowPage();
        }

        public void ApplyLanguage()
        {
            // The step texts and the tip are painted from the resources, on the bar's child panels.
            this.xuc_sp_stepBar.Invalidate(true);
        }

        /// <summary>
        /// The start page's buttons call this after setting MainForm.pageIndex. "Schedule" clears
        /// currentScale, so the programmes a schedule loaded before are dropped and the first one
        /// added sets the orientation again. Then the step bar is repainted.
        /// </summary>
        public void StartPageUpdateBar()
        {
            if (MainForm.SelectType == 1)
            {
                this.xuc_sp_schedule.OpenSchLoadPls(Utilities.playModel == Utilities.PlayModel.LoopModel);
            }
            UpdateBar();
        }

        /// <summary>
        /// Repaints the step bar, whose glow and tip follow MainForm.pageIndex.
        /// </summary>
        private void UpdateBar()
        {
            this.xuc_sp_stepBar.UpdateIconLocation();
            this.xuc_sp_stepBar.Refresh();
        }

        /// <summary>
        /// Saves the edited programme as SyriTor.pls in the folder, with its thumbnail beside it,
        /// where step 3 loads it from. An empty folder saves it where it was saved or opened.
        /// </summary>
        public void SaveProgram(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
                MainForm.m_Tag = folder + "\\SyriTor.pls";
            }
            this.xuc_sp_edit.CreateThumb();
            MainForm.SavePlayList(false, "SyriTor");
            if (MainForm.m_Status == MainForm.PlayListStatus.Saved && !string.IsNullOrEmpty(MainForm.m_Tag))
            {
                string thumb = MainForm.m_AppPath + "\\buffer\\" + XUC_StepPage_2_PlaylistEdit.thumbSig + ".png";
                if (File.Exists(thumb))
                {
                    File.Copy(thumb, Utilities.GetFilePath(MainForm.m_Tag) + "\\" + XUC_StepPage_2_PlaylistEdit.thumbSig + ".png", true);
                }
                // Once on step 3, the schedule names it by the file it is now saved as.
                if (MainForm.plsDictionary.ContainsKey(MainForm.DefaultItem.Id))
                {
                    MainForm.plsDictionary[MainForm.DefaultItem.Id] = MainForm.m_Tag;
                }
            }
        }

        /// <summary>
        /// Saves the schedule of step 3 as SyriTor.sch in the folder, or over the schedule already
        /// saved there.
        /// </summary>
        public void SaveSCH(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
                if (string.IsNullOrEmpty(MainForm.m_SCHTag))
                {
                    MainForm.m_SCHTag = folder + "\\SyriTor.sch";
                }
            }
            MainForm.SaveSCH(false, "SyriTor");
            if (MainForm.m_SCHStatus == MainForm.PlayListStatus.Saved && Utilities.playModel == Utilities.PlayModel.TimerModel && File.Exists(MainForm.m_SCHTag))
            {
                // The time slots, the empty ones too, go with the programmes: OpenSch lays them out again.
                XmlDocument schedule = new XmlDocument();
                schedule.Load(MainForm.m_SCHTag);
                foreach (XUC_ScheduleTimeAxis axis in new XUC_ScheduleTimeAxis[] { this.xuc_sp_schedule.xuC_ScheduleTimeAxis1, this.xuc_sp_schedule.xuC_ScheduleTimeAxis2 })
                {
                    foreach (System.Data.DataTable slot in axis.dsTimeAxis.Tables)
                    {
                        XmlElement element = schedule.CreateElement("Slot");
                        element.SetAttribute("begin", slot.Rows[0]["StartTime"].ToString());
                        element.SetAttribute("end", slot.Rows[0]["EndTime"].ToString());
                        schedule.DocumentElement.AppendChild(element);
                    }
                }
                schedule.Save(MainForm.m_SCHTag);
            }
        }

        /// <summary>
        /// Shows the page for MainForm.pageIndex and sets the buttons for it. The schedule flow
        /// starts at step 3: there the return button stands in front of a disabled Previous.
        /// </summary>
        private void ShowPage()
        {
            this.xuc_sp_template.Visible = MainForm.pageIndex == 1;
            this.xuc_sp_edit.Visible = MainForm.pageIndex == 2;
            this.xuc_sp_schedule.Visible = MainForm.pageIndex == 3;
            this.xuc_sp_output.Visible = MainForm.pageIndex == 4;

            this.pictureEditNext.Enabled = MainForm.pageIndex < 4 && (MainForm.pageIndex != 1 || this.xuc_sp_template.peSelected != null);
            if (MainForm.SelectType == 1 && MainForm.pageIndex == 3)
            {
                this.pictureEditPrevious.Enabled = false;
                this.peScheduleReturn.BringToFront();
                this.pictureEditPrevious.SendToBack();
            }
            else
            {
                this.pictureEditPrevious.Enabled = true;
                this.peScheduleReturn.SendToBack();
                this.pictureEditPrevious.BringToFront();
            }
            UpdateBar();
        }

        /// <summary>
        /// Leaving step 2 puts the edited programme on step 3, with its play time: the first time
        /// as a new loop tile (after step 3 drops the tiles of an earlier template) and into the
        /// schedule step 4 outputs, later by updating its thumbnail.
        /// </summary>
        private void AddEditedProgramToSchedule()
        {
            this.xuc_sp_edit.CreateThumb();
            string totalTime = SavePackageProgressForm.PlayTime(MainForm.DefaultItem, MainForm.m_DataSet);
            if (!MainForm.plsDictionary.ContainsKey(MainForm.DefaultItem.Id))
            {
                this.xuc_sp_schedule.ClearDataForFirstLoadTemplate();
                this.xuc_sp_schedule.AddLoopProgram(MainForm.m_Tag, XUC_StepPage_2_PlaylistEdit.thumbSig, MainForm.DefaultItem, totalTime);
                this.xuc_sp_schedule.curEditProgramNum = this.xuc_sp_schedule.curAddLoopProCount;
                MainForm.scheduleItemLoadList.Add(MainForm.DefaultItem);
            }
            else
            {
                this.xuc_sp_schedule.UpateCurrentThumb(XUC_StepPage_2_PlaylistEdit.thumbSig, totalTime);
            }
        }

        private void ReturnToStartPage()
        {
            MainForm mf = this.FindForm() as MainForm;
            // The edited programme's pictures keep their files open until they are disposed.
            this.xuc_sp_edit.DisPoseAllImg();
            MainForm.pageIndex = 1;
            this.Visible = false;
            mf.xuc_startPage.Visible = true;
            mf.xuc_startPage.ReUpdate();
        }

        private void pictureEditNext_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || MainForm.pageIndex >= 4)
            {
                return;
            }
            if (MainForm.pageIndex == 2)
            {
                AddEditedProgramToSchedule();
            }
            MainForm.pageIndex++;
            ShowPage();
        }

        private void pictureEditPrevious_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Previous on step 1 leads back to the start page.
            if (MainForm.pageIndex <= 1)
            {
                ReturnToStartPage();
                return;
            }
            MainForm.pageIndex--;
            ShowPage();
        }

        private void peScheduleReturn_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReturnToStartPage();
            }
        }

        private PictureEdit CreateButton(string name, Image image)
        {
            PictureEdit pe = new PictureEdit();
            pe.Name = name;
            pe.Image = image;
            pe.Size = image.Size;
            pe.Cursor = Cursors.Hand;
            pe.BackColor = Color.Transparent;
            pe.Properties.AllowFocused = false;
            pe.Properties.ShowMenu = false;
            pe.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pe.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            return pe;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.xuc_sp_stepBar = new XUC_StepPage_StepBar();
            // Built with no item, step 1 creates MainForm.DefaultItem, which step 2 needs.
            this.xuc_sp_template = new XUC_StepPage_1_TemplateSelect(null);
            this.xuc_sp_edit = new XUC_StepPage_2_PlaylistEdit();
            this.xuc_sp_schedule = new XUC_StepPage_3_PlaylistSchedule();
            this.xuc_sp_output = new XUC_StepPage_4_Output();
            this.pictureEditPrevious = CreateButton("pictureEditPrevious", Properties.Resources.leftPre);
            this.peScheduleReturn = CreateButton("peScheduleReturn", Properties.Resources.Back);
            this.pictureEditNext = CreateButton("pictureEditNext", Properties.Resources.rightNext);
            this.pictureEditNext.MouseClick += new MouseEventHandler(this.pictureEditNext_MouseClick);
            this.pictureEditPrevious.MouseClick += new MouseEventHandler(this.pictureEditPrevious_MouseClick);
            this.peScheduleReturn.MouseClick += new MouseEventHandler(this.peScheduleReturn_MouseClick);

            this.Appearance.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.xuc_sp_stepBar);
            this.Controls.Add(this.xuc_sp_template);
            this.Controls.Add(this.xuc_sp_edit);
            this.Controls.Add(this.xuc_sp_schedule);
            this.Controls.Add(this.xuc_sp_output);
            this.Controls.Add(this.peScheduleReturn);
            this.Controls.Add(this.pictureEditPrevious);
            this.Controls.Add(this.pictureEditNext);
            this.Name = "XUC_StepPage_Container";
            this.Size = new System.Drawing.Size(1024, 718);
            this.ResumeLayout(false);
        }
    }
}
