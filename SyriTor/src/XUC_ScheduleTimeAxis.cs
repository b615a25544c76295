/*
 * Keeps a schedule time axis of up to seven slots. Each slot is a DataTable named TimeAxisN in
 * dsTimeAxis: its first row holds position, start and end, and each later row holds one programme.
 * Slots are created by the time panel's OK, by AddTimeSlot or by AddProgram, and the delete button
 * removes only the last one. Each slot also owns a clickable picture in the playlist area plus a
 * timer icon and a total label below, all tagged TimeAxisN so the handlers can find them by tag.
 * Programmes stacked under a slot are tagged TimeAxisN|M, and every position comes from the static
 * layout constants times the scales kept by UpdateSize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using SyriTor.Properties;
using SyriTor.PackageCore;

namespace SyriTor
{
    /// <summary>
    /// Each instance reads its Tag as "1" or "2". With "1" the arrow button leads forward and a
    /// full axis wakes the form's xuC_ScheduleTimeAxis2. With "2" the arrow leads back and an empty
    /// axis takes its first start from xuC_ScheduleTimeAxis1's end time. Tag must be set before
    /// ApplyLanguage, UpdateSize or any click, because they call Tag.ToString().
    /// </summary>
    public class XUC_ScheduleTimeAxis : XtraUserControl
    {
        #region Initialization
        /// <summary>
        /// Layout constants in unscaled pixels. The slot picture, add button, time texts and split
        /// markers all sit at timeOriginalPoint, plus a multiple of this radius, plus timeAxisPer
        /// times the slot index, and the sum is then scaled.
        /// </summary>
        private static int timePointRadious = 7;
        private static int timeAxisHeight = 10;
        /// <summary>
        /// Horizontal distance between neighbouring slots, so zero-based slot index k is shifted by
        /// 120 * k before scaling.
        /// </summary>
        private static int timeAxisPer = 120;
        private static int timeAxisX = 14;
        /// <summary>
        /// Top of the axis image in the paint handler. Buttons sit 10 above it and time texts 21
        /// above it.
        /// </summary>
        private static int timeAxisY = 27;
        /// <summary>
        /// Static initialisers run in textual order, so this reads timeAxisX as 14 and yields 37.
        /// Declared above timeAxisX, it would read 0 and yield 23.
        /// </summary>
        private static int timeOriginalPoint = timeAxisX + 23;

        /// <summary>
        /// Counts UpdateSize calls. The first call only fixes the reference size; later calls
        /// compute a resize ratio.
        /// </summary>
        private int initOrUpdate;
        /// <summary>
        /// Page size at the previous UpdateSize pass (old) and at the current one (new). The ratio
        /// between them drives each rescale step.
        /// </summary>
        private int newWidth;
        private int oldWidth;
        private int newHeight;
        private int oldHeight;
        /// <summary>
        /// Number of slots, kept equal to the N of the last TimeAxisN table. The add paths stop at
        /// 7, delete lowers it by one, and every position formula multiplies timeAxisPer by it.
        /// </summary>
        private int curAddTimeAxisCount;
        /// <summary>
        /// Source of the M in programme tags TimeAxisN|M. It runs across all slots, so M is unique
        /// in the whole axis, not per slot.
        /// </summary>
        private int curAddProCount;
        private Font timeFont;
        /// <summary>
        /// Black is for the first slot's start time and blue for every end time drawn by the paint
        /// handler.
        /// </summary>
        private SolidBrush timeHeadBrush;
        private SolidBrush timeBrush;

        /// <summary>
        /// End time of the most recently added slot, written by each add path. The Tag "2" instance
        /// reads it from the Tag "1" instance as its first default start.
        /// </summary>
        private String _timeAxisEndTime;

        public String timeAxisEndTime
        {
            get { return _timeAxisEndTime; }
            set { _timeAxisEndTime = value; }
        }
        /// <summary>
        /// Holds one table per slot. ClearData empties it, and the paint handler and all click
        /// handlers read it. The Tag "1" instance tests the second axis's table count before
        /// offering delete.
        /// </summary>
        private DataSet _dsTimeAxis;

        public DataSet dsTimeAxis
        {
            get { return _dsTimeAxis; }
            set { _dsTimeAxis = value; }
        }

        public XUC_ScheduleTimeAxis()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);// 禁止擦除背景.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); // 禁止擦除背景.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);// 双缓冲
            this.SetStyle(ControlStyles.Selectable, true); //激活能接受鼠标及键盘事件

            // Both calls use controls created by InitializeComponent, so they must stay after it.
            InitEnable();
            Init();
        }

        /// <summary>
        /// Sets the axis to its empty layout. ClearData repeats the add-button and mouse-position
        /// steps, so both leave the same state.
        /// </summary>
        private void Init()
        {
            // Starts with no tables, so the first slot added becomes TimeAxis1.
            _dsTimeAxis = new DataSet("PlayListInfo");
            // With no slots the add button sits at 37 + 42 = 79, y 17. That is the x the first
            // slot's timer icon takes once that slot exists.
            peBtnTimeAxisAdd.Location = new Point(timeOriginalPoint + timePointRadious * 6, timeAxisY - 10);
            _MousePosition = 9; // 9:不位于任何可以点击的区域

            // Shared by the paint handler and every total label. Its size is in pixels, so it does
            // not follow the system DPI setting.
            timeFont = new Font("幼圆", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            timeHeadBrush = new SolidBrush(Color.Black);
            timeBrush = new SolidBrush(Color.Blue);

            // The arrow button stays hidden until a full axis or ShowMoveImg shows it.
            peNext.Visible = false;
        }
        #endregion

        #region The Interface of Language Resource
        /// <summary>
        /// public API called by the main form.
        /// if you need to change language, please invoke
        /// the function to update the interface language immediately.
        /// </summary>
        public void ApplyLanguage()
        {
            // Tooltip keys are built from the control names, so renaming a control in the designer
            // changes the key looked up.
            peBtnTimeAxisAdd.ToolTip = MainForm.GetString("XUC_ScheduleTimeAxis." + peBtnTimeAxisAdd.Name + "ToolTip");
            peBtnTimeAxisDel.ToolTip = MainForm.GetString("XUC_ScheduleTimeAxis." + peBtnTimeAxisDel.Name + "ToolTip");
            simpleButtonOK.Text = MainForm.GetString("Template_Select." + "Confirm");
            simpleButtonCancel.Text = MainForm.GetString("Template_Select." + "Cancel");
            // Tag "1" gets the forward tooltip and Tag "2" the backward one. Any other Tag leaves
            // the designer's tooltip.
            if (this.Tag.ToString() == "1")
            {
                this.peNext.ToolTip = MainForm.GetString("XUC_ScheduleTimeAxis." + peNext.Name + "ToolTip");
            }
            else if (this.Tag.ToString() == "2")
            {
                this.peNext.ToolTip = MainForm.GetString("XUC_ScheduleTimeAxis." + "pePreviousToolTip");
            }
        }
        #endregion

        #region 初始化使能
        /// <summary>
        /// 初始化使能
        /// </summary>
        private void InitEnable()
        {
            // The delete button is shown later by the mouse-move handler, when the pointer is over
            // the last slot's marker.
            peBtnTimeAxisDel.Visible = false;
            pnlTimerSet.Visible = false;
            // Moves the time panel out of the scrollable playlist area into the main panel.
            // ClearData's Controls.Clear and the tag loops over the playlist area then no longer
            // meet it, and BringToFront in the add handler lifts it over the docked area.
            pnlTimerSet.Parent = pnlTimeMain;
        }
        #endregion

        #region 清空数据，回到初始化界面
        /// <summary>
        /// 清空数据，回到初始化界面
        /// </summary>
        public void ClearData()
        {
            // Returns to the state Init leaves. Tables, both counters, slot pictures, programmes
            // and totals are cleared, and the add button goes back to its first spot.
            peNext.Visible = false;
            // Tables are cleared rather than the DataSet replaced, so callers holding dsTimeAxis
            // see the empty state.
            this._dsTimeAxis.Tables.Clear();
            this.curAddProCount = 0;
            this.curAddTimeAxisCount = 0;
            this.pnlTimeTotal.Controls.Clear();
            // Removes slot pictures and programmes alike. The time panel was moved to the main
            // panel by InitEnable, so it stays.
            this.xtraScrollableControlOnlyPlayList.Controls.Clear();

            peBtnTimeAxisAdd.Location = new Point(timeOriginalPoint + timePointRadious * 6, timeAxisY - 10);
            _MousePosition = 9; // 9:不位于任何可以点击的区域

            // Child locations in a scrolled container are relative to the visible area, so the
            // next slot's computed locations match the content's origin only after scrolling to
            // the top.
            this.xtraScrollableControlOnlyPlayList.VerticalScroll.Value = 0;

            // Undoes the hiding done when the axis reached seven slots.
            peBtnTimeAxisAdd.Visible = true;
        }
        #endregion

        #region 增加节目到时间轴
        /// <summary>
        /// 增加节目到时间轴
        /// </summary>
        public void AddProgram(string plsFullName, string thumbSig, ScheduleItem tempScheduleItem, string tempTotalTime
            , string tempStartTime, string tempEndTime)
        {
            // Rebuilds one programme into the axis from a loaded schedule. A programme whose start
            // equals the last slot's start joins that slot; any other start opens a new slot while
            // the axis holds fewer than seven, with a filler slot before it only when both fit. The
            // dictionary entry is removed first so that Add below cannot meet an existing key. The
            // entry is written before the thumbnail check, so it is set even when nothing is added
            // to the axis.
            if (MainForm.plsDictionary.Count > 0)
            {
                String plsName = "";
                if (MainForm.plsDictionary.TryGetValue(tempScheduleItem.Id, out plsName))
                {
                    MainForm.plsDictionary.Remove(tempScheduleItem.Id);
                }
            }
            MainForm.plsDictionary.Add(tempScheduleItem.Id, plsFullName);

            // The thumbnail sits beside the playlist file, named by thumbSig with a .png
            // extension. Without that file nothing is added to the axis.
            string thumbPath = Utilities.GetFilePath(plsFullName) + @"\" + thumbSig + ".png";
            if (!XtraForm.Equals(thumbPath, "") && File.Exists(thumbPath))
            {
                // With fewer than seven slots the left test is true and the right one is never
                // evaluated, so an empty DataSet is not indexed here. At seven slots, the
                // programme is taken only if it joins the last slot.
                if (curAddTimeAxisCount < 7 || _dsTimeAxis.Tables[_dsTimeAxis.Tables.Count - 1].Rows[0]["StartTime"].ToString() == tempStartTime)
                {
                    int timeRowCount = _dsTimeAxis.Tables.Count;

                    // The form is cast to MainForm and used below with no null test, so the
                    // control must sit on a MainForm.
                    MainForm parent = this.FindForm() as MainForm;
                    string StartCount = "";
                    if (timeRowCount > 0)
                    {
                        // Only the last slot is compared. Programmes of one slot must therefore
                        // arrive one after another; a start repeated after a different slot opens
                        // a new slot.
                        StartCount = _dsTimeAxis.Tables[timeRowCount - 1].Rows[0]["StartTime"].ToString();
                    }
                    if (timeRowCount < 1 || StartCount != tempStartTime)
                    {
                        if (timeRowCount > 0)
                        {
                            string EndCount = _dsTimeAxis.Tables[timeRowCount - 1].Rows[0]["EndTime"].ToString();
                            // A gap exists when the last slot's end differs from the new start,
                            // for example last end 10:00 and new start 12:00. The 10:00 to 12:00
                            // filler is added only while at most five slots exist, which leaves
                            // room for the programme's own slot.
                            if (EndCount != tempStartTime && curAddTimeAxisCount < 6)
                            {
                                MainForm.hasListSaved = false;
                                //插入一个新的空白时间
                                _timeAxisEndTime = tempEndTime;
                                curAddTimeAxisCount++;
                                // Scrolled to the top so that the locations computed below, which
                                // assume an unscrolled area, land where expected.
                                this.xtraScrollableControlOnlyPlayList.VerticalScroll.Value = 0;
                                DataTable dt1 = new DataTable("TimeAxis" + curAddTimeAxisCount.ToString());
                                dt1.Columns.Add("Position");
                                dt1.Columns.Add("StartTime");
                                dt1.Columns.Add("EndTime");
                                dt1.Columns.Add("IsProgram");
                                dt1.Columns.Add("Tag");
                                dt1.Columns.Add("PicPath");
                                dt1.Columns.Add("TimeTotal");
                                dt1.Columns.Add("ScheduleItermID");
                                if (!this._dsTimeAxis.Tables.Contains(dt1.TableName))
                                {
                                    _dsTimeAxis.Tables.Add(dt1);
                                }
                                // The filler's header row runs from the previous end to the new
                                // start and carries the programme's schedule Id. Slots made by OK
                                // carry an empty Id instead.
                                dt1.Rows.Add(CreateRowData(dt1, this.curAddTimeAxisCount.ToString(), EndCount, tempStartTime, "false", "0", null, "00:00:00", tempScheduleItem.Id));
                                // Moves the add button past the newest slot. With two slots at
                                // scale 1 it goes to 37 + 42 + 240 = 319.
                                peBtnTimeAxisAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5), timeAxisY - 10);

                                PictureEdit proAdd1 = new PictureEdit();
                                proAdd1.BackColor = Color.FromArgb(137, 136, 136);
                                proAdd1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                                proAdd1.MouseClick += new MouseEventHandler(proAdd_MouseClick);
                                proAdd1.Properties.AllowFocused = false;
                                if (TemplateProperty.Horizon)
                                {
                                    // When TemplateProperty.Horizon is true the tile is 97 x 56.
                                    // Otherwise it is three heights plus 4, so 56 * 3 + 4 = 172 at
                                    // scale 1.
                                    proAdd1.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5));/*DIP 101 113*/;
                                }
                                else
                                {
                                    proAdd1.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5) * 3 + 4);/*DIP 101 113*/;
                                }
                                this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd1);
                                proAdd1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
                                proAdd1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
                                // The slot picture starts 21 to the right of the origin for its
                                // index: slot 1 at 37 + 21 = 58 and slot 2 at 178, both 17 *
                                // heightScale down.
                                proAdd1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 3 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), (int)((timeAxisY - 10) * heightScale + 0.5));
                                proAdd1.Image = Resources.proTimerAddPng;
                                PictureEdit proTotalTimer1 = new PictureEdit();
                                proTotalTimer1.BackColor = Color.Transparent;
                                proTotalTimer1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                                proTotalTimer1.Size = new Size(20, 23);
                                proTotalTimer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                                proTotalTimer1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                                this.pnlTimeTotal.Controls.Add(proTotalTimer1);
                                // Only x is scaled. The timer icon's y stays 2 and the label's y
                                // stays 7, whatever the scale.
                                proTotalTimer1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 25);
                                proTotalTimer1.Image = Resources.timer;
                                LabelControl strTotalTime1 = new LabelControl();
                                strTotalTime1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                                strTotalTime1.Font = timeFont;
                                strTotalTime1.Text = "00:00:00";
                                strTotalTime1.AutoSizeMode = LabelAutoSizeMode.Default;
                                this.pnlTimeTotal.Controls.Add(strTotalTime1);
                                // The label starts right after the 20-pixel icon. For slot 1 at
                                // scale 1 that is 37 + 49 + 20 = 106.
                                strTotalTime1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 7 + proTotalTimer1.Width + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 20);
                                parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);

                            }
                        }
                        //插入新的时间
                        _timeAxisEndTime = tempEndTime;
                        // The programme's own slot, from tempStartTime to tempEndTime. When a
                        // filler was just added, this slot takes the next number.
                        curAddTimeAxisCount++;
                        // The scroll is reset again, since the filler branch may not have run.
                        this.xtraScrollableControlOnlyPlayList.VerticalScroll.Value = 0;
                        DataTable dt = new DataTable("TimeAxis" + curAddTimeAxisCount.ToString());
                        dt.Columns.Add("Position");
                        dt.Columns.Add("StartTime");
                        dt.Columns.Add("EndTime");
                        dt.Columns.Add("IsProgram");
                        dt.Columns.Add("Tag");
                        dt.Columns.Add("PicPath");
                        dt.Columns.Add("TimeTotal");
                        dt.Columns.Add("ScheduleItermID");
                        if (!this._dsTimeAxis.Tables.Contains(dt.TableName))
                        {
                            _dsTimeAxis.Tables.Add(dt);
                        }
                        // Header row: position N, IsProgram false, Tag "0", no picture and a zero
                        // total. Programme rows added later copy its position and times.
                        dt.Rows.Add(CreateRowData(dt, this.curAddTimeAxisCount.ToString(), tempStartTime, tempEndTime, "false", "0", null, "00:00:00", tempScheduleItem.Id));
                        peBtnTimeAxisAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5), timeAxisY - 10);
                        //新的时间对应图片
                        PictureEdit proAdd = new PictureEdit();
                        proAdd.BackColor = Color.FromArgb(137, 136, 136);
                        proAdd.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                        proAdd.MouseClick += new MouseEventHandler(proAdd_MouseClick);
                        proAdd.Properties.AllowFocused = false;
                        if (TemplateProperty.Horizon)
                        {
                            // Same tile size rule as for the filler slot.
                            proAdd.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5));/*DIP 101 113*/;
                        }
                        else
                        {
                            proAdd.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5) * 3 + 4);/*DIP 101 113*/;
                        }
                        this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd);
                        proAdd.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
                        proAdd.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
                        proAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 3 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), (int)((timeAxisY - 10) * heightScale + 0.5));
                        proAdd.Image = Resources.proTimerAddPng;
                        PictureEdit proTotalTimer = new PictureEdit();
                        proTotalTimer.BackColor = Color.Transparent;
                        proTotalTimer.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                        proTotalTimer.Size = new Size(20, 23);
                        proTotalTimer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                        proTotalTimer.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                        this.pnlTimeTotal.Controls.Add(proTotalTimer);
                        proTotalTimer.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 25);
                        proTotalTimer.Image = Resources.timer;

                        LabelControl strTotalTime = new LabelControl();
                        strTotalTime.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                        strTotalTime.Font = timeFont;
                        strTotalTime.Text = "00:00:00";
                        strTotalTime.AutoSizeMode = LabelAutoSizeMode.Default;
                        this.pnlTimeTotal.Controls.Add(strTotalTime);
                        strTotalTime.Location = new Point((int)((timeOriginalPoint + timePointRadious * 7 + proTotalTimer.Width + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 20);
                        parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);

                        if (!XtraForm.Equals(thumbPath, "") && File.Exists(thumbPath))
                        {
                            //新增节目
                            curAddProCount++;
                            // From here the programme is stacked under the new slot, as the
                            // slot-picture click does, but with the schedule item passed in by the
                            // caller.
                            XUC_AddPro proAdd1 = new XUC_AddPro();
                            proAdd1.scheduleID = tempScheduleItem.Id;
                            proAdd1.scheduleName = tempScheduleItem.ScreenMode;
                            proAdd1.UserControlPeMouseClick += new XUC_AddPro.peMouseClickHandel(xuc_proAdd_UserControlPeMouseClick);
                            // The tag TimeAxisN|M links this control to its row in the slot table,
                            // whose Tag column holds the same text. The programme delete handler
                            // relies on the two matching.
                            proAdd1.Tag = proAdd.Tag.ToString() + "|" + curAddProCount.ToString();
                            // The programme takes the slot picture's place and is 17 * heightScale
                            // taller. The picture then drops by its height plus 22 * heightScale.
                            // With a 56-high picture at y 17 and scale 1, the programme spans 17
                            // to 90 and the picture moves to 17 + 56 + 22 = 95.
                            proAdd1.Bounds = new Rectangle(proAdd.Location, new Size(proAdd.Width, (int)(proAdd.Height + 17 * heightScale + 0.5)));/*DIP 17*/
                            proAdd1.UpdateSizeLocation("Vertical", thumbPath, tempTotalTime);
                            this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd1);
                            proAdd.Location = new Point(proAdd.Location.X, proAdd.Location.Y + proAdd.Height + (int)(22 * heightScale + 0.5));/*DIP 22*/;

                            string startTime = "";
                            string endTime = "";
                            string position = "";
                            // Finds the slot's table by name. The loop breaks after the first
                            // match, so only that table is touched.
                            foreach (DataTable dt1 in _dsTimeAxis.Tables)
                            {
                                if (dt1.TableName.Equals(proAdd.Tag))
                                {
                                    position = dt1.Rows[0]["Position"].ToString();
                                    startTime = dt1.Rows[0]["StartTime"].ToString();
                                    endTime = dt1.Rows[0]["EndTime"].ToString();
                                    // Programme rows copy the header's position, start and end, so
                                    // the paint handler and the schedule item both see the slot's
                                    // times.
                                    dt1.Rows.Add(CreateRowData(dt1, position, startTime, endTime, "true", proAdd.Tag.ToString() + "|" + curAddProCount.ToString(), thumbPath, "00:00:00", tempScheduleItem.Id));

                                    if (tempScheduleItem != null)
                                    {
                                        for (int i = 0; i < MainForm.scheduleItemLoadList.Count; i++)
                                        {
                                            ScheduleItem item = MainForm.scheduleItemLoadList[i];
                                            if (item.Id == tempScheduleItem.Id)
                                            {
                                                item.IsDateAssigned = true;
                                                item.IsTimeAssigned = true;
                                                // The loop has no break, so every list entry with
                                                // this Id is dated. The date parts are fixed and
                                                // only the time of day comes from the slot; for
                                                // example, start 08:30 becomes 2010/01/01 08:30.
                                                item.BeginDateTime = System.DateTime.Parse("2010/01/01 " + startTime);
                                                item.EndDateTime = System.DateTime.Parse("2030/01/01 " + endTime);
                                            }
                                        }
                                    }

                                    foreach (Control c in pnlTimeTotal.Controls)
                                    {
                                        if (c is LabelControl)
                                        {
                                            // The total label is found by matching its Tag to the
                                            // slot picture's Tag, TimeAxisN.
                                            if ((c as LabelControl).Tag.ToString() == proAdd.Tag.ToString())
                                            {
                                                int timestampTotalTime = 0;
                                                int hour1 = 0;
                                                int min1 = 0;
                                                int sec1 = 0;
                                                string strTime = (c as LabelControl).Text;
                                                string[] strArray = strTime.Split(':');
                                                if (strArray.Length == 3)
                                                {
                                                    //获取当前时间戳
                                                    hour1 = System.Convert.ToInt32(strArray[0]);
                                                    min1 = System.Convert.ToInt32(strArray[1]);
                                                    sec1 = System.Convert.ToInt32(strArray[2]);
                                                    // Both texts are turned into seconds. A text that
                                                    // does not split into three parts counts as zero.
                                                    timestampTotalTime = ((hour1 * 60 + min1) * 60 + sec1);
                                                }
                                                int time2 = 0;
                                                int hour2 = 0;
                                                int min2 = 0;
                                                int sec2 = 0;
                                                string ttotalTime = tempTotalTime;
                                                string[] strArray2 = ttotalTime.Split(':');
                                                if (strArray2.Length == 3)
                                                {
                                                    //获取要增加节目的时间戳
                                                    hour2 = System.Convert.ToInt32(strArray2[0]);
                                                    min2 = System.Convert.ToInt32(strArray2[1]);
                                                    sec2 = System.Convert.ToInt32(strArray2[2]);
                                                    time2 = ((hour2 * 60 + min2) * 60 + sec2);
                                                }
                                                //获取增加节目后的时间戳
                                                time2 += timestampTotalTime;

                                                // Splits the sum back into parts. For 00:05:30 plus
                                                // 01:00:45, 330 + 3645 = 3975 gives 1 hour, (3975 -
                                                // 3600) / 60 = 6 minutes and 15 seconds, so
                                                // 01:06:15. Hours above 99 are printed with more
                                                // digits.
                                                hour2 = time2 / 3600;
                                                min2 = (time2 - hour2 * 3600) / 60;
                                                sec2 = time2 - hour2 * 3600 - min2 * 60;
                                                //转成时分秒的形式
                                                string str = string.Format("{0:d2}:{1:d2}:{2:d2}", hour2, min2, sec2);
                                                (c as LabelControl).Text = str;

                                                //更新dsTimeAxis，保存显示状值
                                                foreach (DataRow row in dt1.Rows)
                                                {
                                                    // Every row of the slot, header included, stores the
                                                    // same total, so the table carries the figure the
                                                    // label shows.
                                                    row["TimeTotal"] = str;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                            panelControlTimeAxis.Refresh();
                            // Every programme addition in this file makes these two calls in this
                            // order. The slot delete handler makes them in the opposite order.
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(1);
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);

                        }
                    }
                    else if (StartCount == tempStartTime)
                    {
                        // Joining the last slot: no table is made, and the programme goes under
                        // that slot's picture.
                        if (!XtraForm.Equals(thumbPath, "") && File.Exists(thumbPath))
                        {
                            PictureEdit proAdd = null;
                            foreach (Control c in xtraScrollableControlOnlyPlayList.Controls)
                            {
                                // The slot picture is the first playlist control whose Tag is
                                // TimeAxis plus the last table's position. The header's position
                                // and the table name carry the same N.
                                if (c.Tag.ToString() == "TimeAxis" + _dsTimeAxis.Tables[timeRowCount - 1].Rows[0]["Position"].ToString())
                                {
                                    proAdd = c as PictureEdit;
                                    break;
                                }
                            }
                            //新增节目
                            curAddProCount++;
                            XUC_AddPro proAdd1 = new XUC_AddPro();
                            proAdd1.scheduleID = tempScheduleItem.Id;
                            proAdd1.scheduleName = tempScheduleItem.ScreenMode;
                            proAdd1.UserControlPeMouseClick += new XUC_AddPro.peMouseClickHandel(xuc_proAdd_UserControlPeMouseClick);
                            proAdd1.Tag = proAdd.Tag.ToString() + "|" + curAddProCount.ToString();
                            proAdd1.Bounds = new Rectangle(proAdd.Location, new Size(proAdd.Width, (int)(proAdd.Height + 17 * heightScale + 0.5)));/*DIP 17*/
                            // Unlike the new-slot branch, no total time is passed to the control
                            // here. The total label is still raised by tempTotalTime below.
                            proAdd1.UpdateSizeLocation("Vertical", thumbPath, null);
                            this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd1);
                            proAdd.Location = new Point(proAdd.Location.X, proAdd.Location.Y + proAdd.Height + (int)(22 * heightScale + 0.5));/*DIP 22*/;

                            string startTime = "";
                            string endTime = "";
                            string position = "";
                            foreach (DataTable dt1 in _dsTimeAxis.Tables)
                            {
                                if (dt1.TableName.Equals(proAdd.Tag))
                                {
                                    position = dt1.Rows[0]["Position"].ToString();
                                    startTime = dt1.Rows[0]["StartTime"].ToString();
                                    endTime = dt1.Rows[0]["EndTime"].ToString();
                                    dt1.Rows.Add(CreateRowData(dt1, position, startTime, endTime, "true", proAdd.Tag.ToString() + "|" + curAddProCount.ToString(), thumbPath, "00:00:00", tempScheduleItem.Id));

                                    if (tempScheduleItem != null)
                                    {
                                        for (int i = 0; i < MainForm.scheduleItemLoadList.Count; i++)
                                        {
                                            ScheduleItem item = MainForm.scheduleItemLoadList[i];
                                            if (item.Id == tempScheduleItem.Id)
                                            {
                                                item.IsDateAssigned = true;
                                                item.IsTimeAssigned = true;
                                                item.BeginDateTime = System.DateTime.Parse("2010/01/01 " + startTime);
                                                item.EndDateTime = System.DateTime.Parse("2030/01/01 " + endTime);
                                            }
                                        }
                                    }

                                    foreach (Control c in pnlTimeTotal.Controls)
                                    {
                                        if (c is LabelControl)
                                        {
                                            if ((c as LabelControl).Tag.ToString() == proAdd.Tag.ToString())
                                            {
                                                int timestampTotalTime = 0;
                                                int hour1 = 0;
                                                int min1 = 0;
                                                int sec1 = 0;
                                                string strTime = (c as LabelControl).Text;
                                                string[] strArray = strTime.Split(':');
                                                if (strArray.Length == 3)
                                                {
                                                    //获取当前时间戳
                                                    hour1 = System.Convert.ToInt32(strArray[0]);
                                                    min1 = System.Convert.ToInt32(strArray[1]);
                                                    sec1 = System.Convert.ToInt32(strArray[2]);
                                                    timestampTotalTime = ((hour1 * 60 + min1) * 60 + sec1);
                                                }
                                                int time2 = 0;
                                                int hour2 = 0;
                                                int min2 = 0;
                                                int sec2 = 0;
                                                string ttotalTime = tempTotalTime;
                                                string[] strArray2 = ttotalTime.Split(':');
                                                if (strArray2.Length == 3)
                                                {
                                                    //获取要增加节目的时间戳
                                                    hour2 = System.Convert.ToInt32(strArray2[0]);
                                                    min2 = System.Convert.ToInt32(strArray2[1]);
                                                    sec2 = System.Convert.ToInt32(strArray2[2]);
                                                    time2 = ((hour2 * 60 + min2) * 60 + sec2);
                                                }
                                                //获取增加节目后的时间戳
                                                time2 += timestampTotalTime;

                                                hour2 = time2 / 3600;
                                                min2 = (time2 - hour2 * 3600) / 60;
                                                sec2 = time2 - hour2 * 3600 - min2 * 60;
                                                //转成时分秒的形式
                                                string str = string.Format("{0:d2}:{1:d2}:{2:d2}", hour2, min2, sec2);
                                                (c as LabelControl).Text = str;

                                                //更新dsTimeAxis，保存显示状值
                                                foreach (DataRow row in dt1.Rows)
                                                {
                                                    row["TimeTotal"] = str;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                            panelControlTimeAxis.Refresh();
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(1);
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);
                        }
                    }

                    // Filling the seventh slot on the Tag "1" axis does four things: it hides the
                    // add button, shows the forward arrow 23 pixels to its right, shows the
                    // backward arrow on the second axis, and calls UpdateShowImg(true) on both
                    // output axes.
                    if (this.curAddTimeAxisCount == 7)
                    {
                        if (this.Tag.ToString() == "1")
                        {
                            this.peNext.Visible = true;
                            this.peNext.Image = Resources.rightNext;
                            this.peNext.Location = new Point(this.peBtnTimeAxisAdd.Location.X + 23, this.peBtnTimeAxisAdd.Location.Y);
                            this.peBtnTimeAxisAdd.Visible = false;
                            MainForm parentUI = this.FindForm() as MainForm;
                            parentUI.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis2.ShowMoveImg();
                            parent.xuc_sp_container.xuc_sp_output.xuC_OupPutTimeAxis1.UpdateShowImg(true);
                            parent.xuc_sp_container.xuc_sp_output.xuC_OupPutTimeAxis2.UpdateShowImg(true);
                        }
                    }

                }
                // The time panel is closed whenever the thumbnail exists, whether or not the axis
                // changed.
                pnlTimerSet.Visible = false;
                panelControlTimeAxis.Refresh();
            }
        }
        #endregion

        #region 屏幕自适应
        /// <summary>
        /// Scales applied to the unscaled layout numbers when controls are placed. After UpdateSize
        /// both are at least 1.0, and heightScale equals widthScale.
        /// </summary>
        double widthScale = 1.0;
        double heightScale = 1.0;
        /// <summary>
        /// 屏幕自适应
        /// </summary>
        public void UpdateSize()
        {
            Console.WriteLine(this.Tag.ToString() + "****" + peBtnTimeAxisAdd.Visible.ToString() + "****" + peBtnTimeAxisAdd.Location.Y.ToString());
            double scaleTmpWidth = 1.0;
            double scaleTmpHeight = 1.0;
            // The first call takes the current page size as both old and new, so both ratios are
            // exactly 1 and the child passes below leave every control where it is.
            initOrUpdate++;
            if (initOrUpdate == 1)
            {
                oldWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH;
                oldHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 38;
                newWidth = oldWidth;
                newHeight = oldHeight;
                widthScale = (newWidth * 1000 / oldWidth) * 0.001;
                heightScale = (newHeight * 1000 / oldHeight) * 0.001;
            }
            else
            {
                // When XUC_FormTopBorder_ControlPanel.isMax is true, the old size is reset to 980
                // x 490, so the ratio is measured from that size rather than from the last pass.
                if (XUC_FormTopBorder_ControlPanel.isMax == true)
                {
                    oldWidth = 980; /*DIP 968*/
                    oldHeight = 490;/*DIP 490*/
                }
                newWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH;
                newHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 38;
                // An unchanged width ends the pass before anything moves, even if the height
                // changed.
                if (newWidth == oldWidth)
                {
                    return;
                }
                //新宽度/原始宽度 = 每次更新比例
                scaleTmpWidth = widthScale = (newWidth * 1000 / oldWidth) * 0.001;/*DIP 总宽度*/
                // scaleTmpWidth keeps the raw step ratio, which is below 1 when the page shrinks,
                // and is used to move existing controls. widthScale is clamped to at least 1 and
                // is used to place new ones.
                widthScale = widthScale > 1.0 ? widthScale : 1.0;
                scaleTmpHeight = heightScale = ((newHeight * 1000) / oldHeight) * 0.001;
                heightScale = heightScale > 1.0 ? heightScale : 1.0;
                // This pass's size becomes the base for the next one, so successive ratios chain
                // step by step.
                oldWidth = newWidth;/*DIP 总宽度*/
                oldHeight = newHeight;
            }
            widthScale = widthScale > 1.0 ? widthScale : 1.0;
            heightScale = heightScale > 1.0 ? heightScale : 1.0;

            // 保证播放轴高度不变
            heightScale = widthScale;

            // The add button is placed from scratch with the current scale, and its y is not
            // scaled.
            peBtnTimeAxisAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5), timeAxisY - 10);// AddTimer 
            // 修改布局（添加时间节目添加时间设置窗口）
            if (curAddTimeAxisCount < 7)
            {
                // With six slots the time panel sits 30 pixels left of the add button, otherwise
                // directly under it. At seven slots it is not moved. The add handler uses the same
                // rule.
                if (curAddTimeAxisCount == 6)
                {
                    pnlTimerSet.Location = new Point(peBtnTimeAxisAdd.Location.X - 30, peBtnTimeAxisAdd.Location.Y + 30);
                }
                else
                {
                    pnlTimerSet.Location = new Point(peBtnTimeAxisAdd.Location.X, peBtnTimeAxisAdd.Location.Y + 30);
                }
            }

            foreach (Control c in this.xtraScrollableControlOnlyPlayList.Controls)
            {
                // Playlist controls are scaled by the width step ratio in x, y, width and height
                // alike. At ratio 1.5, a control at 100, 17 moves to 150, 26, since 25.5 + 0.5
                // truncates to 26.
                c.Bounds = new Rectangle(new Point((int)(c.Location.X * scaleTmpWidth + 0.5), (int)(c.Location.Y * scaleTmpWidth + 0.5)), new Size((int)(c.Width * scaleTmpWidth + 0.5), (int)(c.Height * scaleTmpWidth + 0.5)));
                if (c is XUC_AddPro)
                {
                    (c as XUC_AddPro).UpdateSizeLocation("Vertical", null, null);
                }
            }
            foreach (Control c in this.pnlTimeTotal.Controls)
            {
                // Bottom-strip items only move, x by the width ratio and y by the height ratio;
                // their sizes stay.
                c.Location = new Point((int)(c.Location.X * scaleTmpWidth + 0.5), (int)(c.Location.Y * scaleTmpHeight + 0.5));
            } 
            if (this.Tag.ToString().Equals("1"))
            {
                // The arrow sits 26 pixels right of the add button at scale 1. At 1.5 the offset
                // is (int)(26 * 1.5 + 0.5) + 23 = 62.
                int offset = 26;
                if (widthScale > 1.0)
                {
                    offset = (int)(offset * widthScale + 0.5) + 23;
                }
                peNext.Location = new Point(peBtnTimeAxisAdd.Location.X + offset, peBtnTimeAxisAdd.Location.Y);
            }
        }
        #endregion

        #region CreateRowData
        /// <summary>
        /// 用于附加节目
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="pos"></param>
        /// <param name="startT"></param>
        /// <param name="endT"></param>
        /// <param name="IsP"></param>
        /// <param name="tag"></param>
        /// <param name="picPath"></param>
        private DataRow CreateRowData(DataTable dt, string pos, string startT, string endT, string IsP, string tag, string picPath, string timeTotal, string itemID)
        {
            // Fills one row in the column order that every slot table shares. The row is returned
            // unattached, and each caller adds it to the same table it came from.
            DataRow dr = dt.NewRow();
            dr["Position"] = pos;
            dr["StartTime"] = startT;
            dr["EndTime"] = endT;
            dr["IsProgram"] = IsP;
            dr["Tag"] = tag;
            dr["PicPath"] = picPath;
            dr["TimeTotal"] = timeTotal;
            dr["ScheduleItermID"] = itemID;

            return dr;
        }
        #endregion

        #region 左右可点击图片
        /// <summary>
        /// 只显示在STEP2:时间轴界面、STEP3:输出时间轴界面
        /// </summary>
        public void ShowMoveImg()
        {
            // Called on the Tag "2" axis when the Tag "1" axis fills its seventh slot. The arrow
            // goes to the left end at 14, 17 with the backward image.
            this.peNext.Visible = true;
            this.peNext.Image = Resources.leftPre;
            this.peNext.Location = new Point(timeAxisX, timeAxisY - 10);
        }
        #endregion
        #region API
        /// <summary>
        /// Set to 9 by Init and ClearData, and to 1 or 0 by the arrow click just before
        /// UserControlTimeAxisMouseMove is raised. Subscribers read it through MousePosition.
        /// </summary>
        private int _MousePosition;
        public int MousePosition
        {
            get { return _MousePosition; }
        }
        #endregion

        #region 绘制时间轴
        /// <summary>
        /// 绘制时间轴
        /// </summary>
        private void panelControlTimeAxis_Paint(object sender, PaintEventArgs e)
        {
            // The whole axis is redrawn from the tables on each paint, so changing the tables and
            // calling Refresh is enough to update it.
            Graphics g = e.Graphics;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.CompositingQuality = CompositingQuality.HighQuality;

            //绘制时间轴
            g.DrawImage(Resources.timeAxis, timeAxisX, timeAxisY, this.panelControlTimeAxis.Width - timeAxisX * 2, timeAxisHeight);

            //延时间轴依次绘制内容
            for (int i = 0; i < _dsTimeAxis.Tables.Count; i++)
            {
                // Tables with no rows are skipped. Every table created here gets its header row at
                // once.
                int Count = _dsTimeAxis.Tables[i].Rows.Count;
                if (Count > 0)
                {
                    // The header's Position must be integer text for this parse.
                    int pos = int.Parse(_dsTimeAxis.Tables[i].Rows[0]["Position"].ToString());
                    string startTime = _dsTimeAxis.Tables[i].Rows[0]["StartTime"].ToString();
                    string endTime = _dsTimeAxis.Tables[i].Rows[0]["EndTime"].ToString();
                    // Only slot 1 draws its start time, at 30 * widthScale. Each slot draws its
                    // end at 30 + 120 * N, which is where slot N + 1's start would be.
                    if (pos == 1)
                    {
                        g.DrawString(startTime, timeFont, timeHeadBrush, (int)((timeOriginalPoint - timePointRadious + timeAxisPer * (pos - 1)) * widthScale + 0.5), timeAxisY - timePointRadious * 3);
                    }
                    g.DrawString(endTime, timeFont, timeBrush, (int)((timeOriginalPoint - timePointRadious + timeAxisPer * pos) * widthScale + 0.5), timeAxisY - timePointRadious * 3);
                    // A second row means at least one programme. Only then is the filled segment
                    // image drawn, from 44 + 120 * (N - 1).
                    if (Count > 1)
                    {
                        g.DrawImage(Resources.timeAxisPer, (int)((timeOriginalPoint + timePointRadious + timeAxisPer * (pos - 1)) * widthScale + 0.5), timeAxisY + 1, (int)((Resources.timeAxisPer.Width + timePointRadious) * widthScale + 0.5), Resources.timeAxisPer.Height);
                    }
                }
            }

            // Split markers: one at 44 for the axis start, then one at 44 + 120 * k for each slot
            // k, for example 164, 284 and 404 for three slots.
            g.DrawImage(Resources.split, (int)((timeOriginalPoint + timePointRadious) * widthScale + 0.5), 1);
            for (int i = 0; i < curAddTimeAxisCount; i++)
            {
                g.DrawImage(Resources.split, (int)((timeOriginalPoint + timePointRadious + timeAxisPer * (i + 1)) * widthScale + 0.5), 1);
            }
        }
        #endregion

        #region 时间轴和添加时间修改
        private void panelControlTimeAxis_MouseMove(object sender, MouseEventArgs e)
        {
            // The delete hot spot is 20 pixels tall around the panel's middle. In x it spans 44 +
            // 120 * count to 51 + 120 * count, which is the marker drawn for the last slot; with
            // two slots at scale 1 that is x 284 to 291.
            int YTop = this.panelControlTimeAxis.Height / 2 - 10;
            int YBottom = this.panelControlTimeAxis.Height / 2 + 10;
            int XLeft = (int)((timeOriginalPoint + timePointRadious + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5);
            int XRight = (int)((timeOriginalPoint + timePointRadious * 2 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5);
            if (YTop < e.Y && e.Y < YBottom && XLeft < e.X && e.X < XRight)
            {
                if (!peBtnTimeAxisDel.Visible)
                {
                    // With no slots there is nothing to delete, so the button stays hidden.
                    if (curAddTimeAxisCount > 0)
                    {
                        //在时间轴增加界面第2在步骤时
                        if (this.Tag.ToString() == "1")
                        {
                            //在时间轴增加界面第2在步骤时且存在输出时间
                            MainForm pf = this.FindForm() as MainForm;
                            // On the Tag "1" axis, delete is offered only while the form's
                            // xuC_ScheduleTimeAxis2 holds no tables.
                            if (pf.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis2.dsTimeAxis.Tables.Count < 1)
                            {
                                peBtnTimeAxisDel.Location = new Point(XLeft, timeAxisY - 10);
                                peBtnTimeAxisDel.Visible = true;
                            }
                        }
                        else
                        {
                            peBtnTimeAxisDel.Location = new Point(XLeft, timeAxisY - 10);
                            peBtnTimeAxisDel.Visible = true;
                        }
                    }
                }
            }
            else if (peBtnTimeAxisDel.Visible)
            {
                //在时间轴增加界面且未存在可添加的时间块时
                if (curAddTimeAxisCount >= 0)
                {
                    peBtnTimeAxisDel.Visible = false;
                }
            }
        }
        #endregion

        #region 添加时间
        /// <summary>
        /// 添加时间段
        /// </summary>
        private void peBtnTimeAxisAdd_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the time panel to define the next slot. Clicks are ignored once seven slots
            // exist.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && curAddTimeAxisCount < 7)
            {
                //每当点击【+】时，【开始时间】设为可修改
                if (curAddTimeAxisCount == 0)
                {
                    // Only the first slot's start can be chosen; each later slot starts at the
                    // previous slot's end.
                    xuC_NumUpDownStart.Enabled = true;
                }
                else
                {
                    xuC_NumUpDownStart.Enabled = false;
                }

                if (curAddTimeAxisCount == 6)
                {
                    pnlTimerSet.Location = new Point(peBtnTimeAxisAdd.Location.X - 30, peBtnTimeAxisAdd.Location.Y + 30);
                }
                else
                {
                    pnlTimerSet.Location = new Point(peBtnTimeAxisAdd.Location.X, peBtnTimeAxisAdd.Location.Y + 30);
                }

                pnlTimerSet.Visible = true;
                pnlTimerSet.BringToFront();
                pnlTimerSet.BackColor = Color.Transparent;

                if (_dsTimeAxis != null)
                {
                    // The default start is the previous slot's end. If there are no slots, it is
                    // the first axis's end time on a Tag "2" axis, or 00:00 otherwise. The default
                    // end is one hour after the start.
                    string lastClockTime = "";
                    if (_dsTimeAxis.Tables.Count < 1)
                    {
                        if (this.Tag.ToString() == "2")
                        {
                            MainForm parentUI = this.FindForm() as MainForm;
                            lastClockTime = parentUI.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis1.timeAxisEndTime;
                        }
                        else
                        {
                            lastClockTime = "00:00";
                        }
                    }
                    else
                    {
                        lastClockTime = _dsTimeAxis.Tables[_dsTimeAxis.Tables.Count - 1].Rows[0]["EndTime"].ToString();
                    }
                    String[] sArray = lastClockTime.Split(':');
                    String strHour = sArray[0];
                    String strAfterHour = strHour;
                    // Hour arithmetic on the text: 08:30 gives an end of 09:30 and 09:00 gives
                    // 10:00. For 23:15 the end hour is held at 23, so the end equals the start and
                    // OK rejects it.
                    int hourInt = int.Parse(strAfterHour);
                    hourInt++;
                    if (hourInt < 10)
                    {
                        strAfterHour = "0" + hourInt;
                    }
                    else if (hourInt > 23)
                    {
                        strAfterHour = "23";
                    }
                    else
                    {
                        strAfterHour = hourInt + "";
                    }

                    String strMinute = sArray[1];
                    // The minutes are copied unchanged from the default start to the default end.
                    xuC_NumUpDownStart.UpdateData(strHour, strMinute);
                    xuC_NumUpDownEnd.UpdateData(strAfterHour, strMinute);

                }
            }
        }
        #endregion

        #region 删除时间
        /// <summary>
        /// 删除时间段
        /// </summary>
        private void peBtnTimeAxisDel_MouseClick(object sender, MouseEventArgs e)
        {
            // After confirmation, deletes the last slot together with its pictures, programmes and
            // schedule items.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MessageBoxB msgbox = new MessageBoxB(MainForm.GetString("XUC_ScheduleTimeAxis." + "Delete"), MainForm.GetString("Tips"), MessageBoxButtons.OK);
                if (msgbox.ShowDialog() == DialogResult.OK)
                {
                    if (curAddTimeAxisCount > 0)
                    {
                        /*删除*/
                        MainForm parent = this.FindForm() as MainForm;
                        // Undoes the full-axis state: the add button returns, and on the Tag "1"
                        // axis the forward arrow hides.
                        if (curAddTimeAxisCount == 7)
                        {
                            if (this.Tag.ToString() == "1")
                            {
                                parent.xuc_sp_container.xuc_sp_output.xuC_OupPutTimeAxis1.UpdateShowImg(false);
                                this.peNext.Visible = false;
                            }
                            this.peBtnTimeAxisAdd.Visible = true;
                        }
                        foreach (DataTable dt in _dsTimeAxis.Tables)
                        {
                            // Only the table numbered by the slot count, the last slot, is
                            // handled.
                            string tableName = "TimeAxis" + curAddTimeAxisCount.ToString();
                            if (dt.TableName.Equals(tableName))
                            {
                                // Collects the tags of every row, header "0" included, to know
                                // which programme controls belong to the slot.
                                List<String> tagList = new List<string>();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    string tag = dr["Tag"].ToString();
                                    if (!tagList.Contains(tag))
                                    {
                                        tagList.Add(tag);
                                    }
                                }
                                for (int i = 0; i < this.xtraScrollableControlOnlyPlayList.Controls.Count; i++)
                                {
                                    Control c = this.xtraScrollableControlOnlyPlayList.Controls[i];
                                    if (c is PictureEdit)
                                    {

                                        if (c.Tag != null && c.Tag.ToString().Equals(tableName))
                                        {
                                            this.xtraScrollableControlOnlyPlayList.Controls.Remove(c);
                                            // Removing a control shifts the later ones down one
                                            // index, so the index steps back to visit the control
                                            // now at i.
                                            i--;
                                        }
                                    }
                                    else if (c is XUC_AddPro)
                                    {
                                        if (c.Tag != null && tagList.Contains(c.Tag.ToString()))
                                        {
                                            this.xtraScrollableControlOnlyPlayList.Controls.Remove(c);

                                            XUC_AddPro xucAdd = c as XUC_AddPro;
                                            string itemID = xucAdd.scheduleID;
                                            // Removes the first schedule item with the programme's
                                            // Id.
                                            for (int j = 0; j < MainForm.scheduleItemLoadList.Count; j++)
                                            {
                                                if (itemID.Equals(MainForm.scheduleItemLoadList[j].Id))
                                                {
                                                    MainForm.scheduleItemLoadList.RemoveAt(j);
                                                    break;
                                                }
                                            }

                                            i--;
                                        }
                                    }
                                }

                                for (int i = 0; i < this.pnlTimeTotal.Controls.Count; i++)
                                {
                                    Control c = this.pnlTimeTotal.Controls[i];
                                    if (c.Tag != null && c.Tag.ToString().Equals(tableName))
                                    {
                                        this.pnlTimeTotal.Controls.Remove(c);
                                        i--;
                                    }
                                }
                            }
                        }
                        // The table is removed after the foreach over the tables has finished,
                        // because removing it during that enumeration would invalidate it.
                        _dsTimeAxis.Tables.Remove("TimeAxis" + curAddTimeAxisCount.ToString());
                        curAddTimeAxisCount--;

                        // With the count lowered, the add button lands where the removed slot
                        // began. Going from two slots to one at scale 1, it moves from 319 back to
                        // 199.
                        peBtnTimeAxisAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5), timeAxisY - 10);
                        peBtnTimeAxisDel.Visible = false;
                        panelControlTimeAxis.Refresh();
                        parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);
                        parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(1);
                    }
                }
            }
        }
        #endregion

        #region 数字控件的确定和取消按钮操作
        /// <summary>
        /// 数字控件的确定和取消按钮操作
        /// </summary>
        /// <summary>
        /// Adds a slot from start to end ("HH:mm"), as the time panel's OK does.
        /// </summary>
        public void AddTimeSlot(string start, string end)
        {
            // Expects HH:mm with a two-digit hour. 08:30 becomes hour 08 and minute 30, because
            // Substring(3) takes everything after the colon.
            xuC_NumUpDownStart.UpdateData(start.Substring(0, 2), start.Substring(3));
            xuC_NumUpDownEnd.UpdateData(end.Substring(0, 2), end.Substring(3));
            // Passing simpleButtonOK makes the shared handler see Tag OK. The slot is then added
            // as a click would add it, including the start-before-end check and the seven-slot
            // limit.
            simpleButtonOK_Click(simpleButtonOK, EventArgs.Empty);
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            // OK and Cancel both use this handler, and their designer Tags, OK and Cancel, select
            // the branch.
            SimpleButton btn = sender as SimpleButton;
            if (btn.Tag.ToString() == "OK")
            {
                string strStartTime = xuC_NumUpDownStart.Hour + ":"
                    + xuC_NumUpDownStart.Minute;
                string strEndTime = xuC_NumUpDownEnd.Hour + ":"
                    + xuC_NumUpDownEnd.Minute;

                // Both texts become today's date at that time, so a slot cannot cross midnight.
                // For example, 22:00 to 01:00 fails the check below.
                DateTime startTime = Convert.ToDateTime(strStartTime);
                DateTime endTime = Convert.ToDateTime(strEndTime);

                if (System.DateTime.Compare(startTime, endTime) >= 0)
                {
                    Utilities.MessageBoxBShow(MainForm.GetString("XUC_ScheduleTimeAxis." + "TimeTips"), MainForm.GetString("Tips"));
                    return;
                }

                // At seven slots OK adds nothing and only closes the panel.
                if (curAddTimeAxisCount < 7)
                {
                    _timeAxisEndTime = strEndTime;
                    curAddTimeAxisCount++;
                    // Scrolled to the top so the locations computed below, which assume an
                    // unscrolled area, land where expected.
                    this.xtraScrollableControlOnlyPlayList.VerticalScroll.Value = 0;
                    DataTable dt = new DataTable("TimeAxis" + curAddTimeAxisCount.ToString());
                    dt.Columns.Add("Position");
                    dt.Columns.Add("StartTime");
                    dt.Columns.Add("EndTime");
                    dt.Columns.Add("IsProgram");
                    dt.Columns.Add("Tag");
                    dt.Columns.Add("PicPath");
                    dt.Columns.Add("TimeTotal");
                    dt.Columns.Add("ScheduleItermID");
                    if (!this._dsTimeAxis.Tables.Contains(dt.TableName))
                    {
                        _dsTimeAxis.Tables.Add(dt);
                    }
                    // Slots created here carry an empty schedule Id in their header row.
                    dt.Rows.Add(CreateRowData(dt, this.curAddTimeAxisCount.ToString(), strStartTime, strEndTime, "false", "0", null, "00:00:00", ""));
                    peBtnTimeAxisAdd.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * curAddTimeAxisCount) * widthScale + 0.5), timeAxisY - 10);

                    PictureEdit proAdd1 = new PictureEdit();
                    proAdd1.BackColor = Color.FromArgb(137, 136, 136);
                    proAdd1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                    proAdd1.MouseClick += new MouseEventHandler(proAdd_MouseClick);
                    proAdd1.Properties.AllowFocused = false;
                    if (TemplateProperty.Horizon)
                    {
                        // Same tile size rule as in AddProgram.
                        proAdd1.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5));/*DIP 101 113*/;
                    }
                    else
                    {
                        proAdd1.Size = new Size((int)(97 * widthScale + 0.5), (int)(56 * heightScale + 0.5) * 3 + 4);/*DIP 101 113*/;
                    }
                    this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd1);
                    proAdd1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
                    proAdd1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
                    proAdd1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 3 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), (int)((timeAxisY - 10) * heightScale + 0.5));
                    proAdd1.Image = Resources.proTimerAddPng;
                    PictureEdit proTotalTimer1 = new PictureEdit();
                    proTotalTimer1.BackColor = Color.Transparent;
                    proTotalTimer1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                    proTotalTimer1.Size = new Size(20, 23);
                    proTotalTimer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    proTotalTimer1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                    this.pnlTimeTotal.Controls.Add(proTotalTimer1);
                    proTotalTimer1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 6 + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 25);
                    proTotalTimer1.Image = Resources.timer;
                    LabelControl strTotalTime1 = new LabelControl();
                    strTotalTime1.Tag = "TimeAxis" + this.curAddTimeAxisCount.ToString();
                    strTotalTime1.Font = timeFont;
                    strTotalTime1.Text = "00:00:00";
                    strTotalTime1.AutoSizeMode = LabelAutoSizeMode.Default;
                    this.pnlTimeTotal.Controls.Add(strTotalTime1);
                    strTotalTime1.Location = new Point((int)((timeOriginalPoint + timePointRadious * 7 + proTotalTimer1.Width + timeAxisPer * (curAddTimeAxisCount - 1)) * widthScale + 0.5), timeAxisY - 20);

                    // A new empty slot triggers only this one output call, with 0.
                    MainForm parent = this.FindForm() as MainForm;
                    parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);

                    // Reaching seven slots here sets the full-axis state without testing Tag,
                    // unlike AddProgram.
                    if (curAddTimeAxisCount == 7)
                    {
                        //添加时间完成，显示下一步图片，并将各操作按钮设置为不可见，并判断是否可以显示移动图片
                        peBtnTimeAxisAdd.Visible = false;
                        this.peNext.Visible = true;
                        this.peNext.Image = Resources.rightNext;
                        this.peNext.Location = new Point(this.peBtnTimeAxisAdd.Location.X + 23, this.peBtnTimeAxisAdd.Location.Y);
                        MainForm parentUI = this.FindForm() as MainForm;
                        parentUI.xuc_sp_container.xuc_sp_schedule.xuC_ScheduleTimeAxis2.ShowMoveImg();
                        parent.xuc_sp_container.xuc_sp_output.xuC_OupPutTimeAxis1.UpdateShowImg(true);
                        parent.xuc_sp_container.xuc_sp_output.xuC_OupPutTimeAxis2.UpdateShowImg(true);
                    }
                }
                pnlTimerSet.Visible = false;
                panelControlTimeAxis.Refresh();
            }
            else
            {
                // Cancel only hides the panel; nothing else changes.
                if (pnlTimerSet.Visible)
                {
                    pnlTimerSet.Visible = false;
                }
            }
        }
        private void peNext_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.Tag.ToString() == "1")
                {
                    _MousePosition = 1; //1:下一步;
                    // The event is raised right after MousePosition is set, so a handler that
                    // reads MousePosition sees this click's value.
                    this.UserControlTimeAxisMouseMove(this, new EventArgs());
                }
                else if (this.Tag.ToString() == "2")
                {
                    _MousePosition = 0; //0:上一步;
                    this.UserControlTimeAxisMouseMove(this, new EventArgs());
                }
            }
        }
        #endregion

        #region 追加节目
        /// <summary>
        /// 追加节目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void proAdd_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The folder dialog picks a programme folder. Its SyriTor.pls is loaded, and the
                // out parameters return the thumbnail name, the schedule item and its total time.
                FolderBrowserForm programsPath = new FolderBrowserForm(1, 0);//追加节目
                if (programsPath.ShowDialog() == DialogResult.OK)
                {
                    string programPath = programsPath.ProgramPath;
                    string plsFile = programPath + @"\" + "SyriTor.pls";
                    string thumbSig = "";
                    ScheduleItem itemTriggerAtTime;
                    String totalTime="";

                    MainForm.LoadPlayList(plsFile, out thumbSig, out itemTriggerAtTime, out totalTime);
                    string thumbPath = programPath + @"\" + thumbSig + ".png";
                    if (!XtraForm.Equals(thumbPath, "") && File.Exists(thumbPath))
                    {
                        MainForm.hasListSaved = false;

                        // The sender is the clicked slot picture. Its Tag TimeAxisN names the
                        // slot, and its current location is where the new programme goes.
                        Control proAdd = sender as Control;

                        //新增节目
                        curAddProCount++;
                        XUC_AddPro proAdd1 = new XUC_AddPro();
                        proAdd1.scheduleID = itemTriggerAtTime.Id;
                        proAdd1.scheduleName = itemTriggerAtTime.ScreenMode;
                        // Of the three programme paths in this file, only this one sets
                        // proTotalTime, which the programme delete handler later passes to
                        // GetTotalTime.
                        proAdd1.proTotalTime = totalTime;
                        proAdd1.UserControlPeMouseClick += new XUC_AddPro.peMouseClickHandel(xuc_proAdd_UserControlPeMouseClick);
                        proAdd1.Tag = proAdd.Tag.ToString() + "|" + curAddProCount.ToString();
                        proAdd1.Bounds = new Rectangle(proAdd.Location, new Size(proAdd.Width, (int)(proAdd.Height + 17 * heightScale + 0.5)));/*DIP 17*/
                        proAdd1.UpdateSizeLocation("Vertical", thumbPath, totalTime);
                        this.xtraScrollableControlOnlyPlayList.Controls.Add(proAdd1);
                        proAdd.Location = new Point(proAdd.Location.X, proAdd.Location.Y + proAdd.Height + (int)(22 * heightScale + 0.5));/*DIP 22*/;

                        string startTime = "";
                        string endTime = "";
                        string position = "";
                        foreach (DataTable dt in _dsTimeAxis.Tables)
                        {
                            // The table is looked up by the slot picture's Tag, and its header
                            // supplies the position and times for the new row.
                            if (dt.TableName.Equals(proAdd.Tag))
                            {
                                position = dt.Rows[0]["Position"].ToString();
                                startTime = dt.Rows[0]["StartTime"].ToString();
                                endTime = dt.Rows[0]["EndTime"].ToString();
                                dt.Rows.Add(CreateRowData(dt, position, startTime, endTime, "true", proAdd.Tag.ToString() + "|" + curAddProCount.ToString(), thumbPath, "00:00:00", itemTriggerAtTime.Id));

                                if (itemTriggerAtTime != null)
                                {
                                    for (int i = 0; i < MainForm.scheduleItemLoadList.Count; i++)
                                    {
                                        ScheduleItem item = MainForm.scheduleItemLoadList[i];
                                        if (item.Id == itemTriggerAtTime.Id)
                                        {
                                            item.IsDateAssigned = true;
                                            item.IsTimeAssigned = true;
                                            // Same fixed dates as in AddProgram: only the time of
                                            // day comes from the slot.
                                            item.BeginDateTime = System.DateTime.Parse("2010/01/01 " + startTime);
                                            item.EndDateTime = System.DateTime.Parse("2030/01/01 " + endTime);
                                        }
                                    }
                                }

                                foreach (Control c in pnlTimeTotal.Controls)
                                {
                                    if (c is LabelControl)
                                    {
                                        if ((c as LabelControl).Tag.ToString() == proAdd.Tag.ToString())
                                        {
                                            int timestampTotalTime = 0;
                                            int hour1 = 0;
                                            int min1 = 0;
                                            int sec1 = 0;
                                            string strTime = (c as LabelControl).Text;
                                            string[] strArray = strTime.Split(':');
                                            if (strArray.Length == 3)
                                            {
                                                //获取当前时间戳
                                                hour1 = System.Convert.ToInt32(strArray[0]);
                                                min1 = System.Convert.ToInt32(strArray[1]);
                                                sec1 = System.Convert.ToInt32(strArray[2]);
                                                // Same seconds arithmetic as in AddProgram, with the
                                                // added time read from the loaded playlist.
                                                timestampTotalTime = ((hour1 * 60 + min1) * 60 + sec1);
                                            }
                                            int time2 = 0;
                                            int hour2 = 0;
                                            int min2 = 0;
                                            int sec2 = 0;
                                            string ttotalTime = totalTime;
                                            string[] strArray2 = ttotalTime.Split(':');
                                            if (strArray2.Length == 3)
                                            {
                                                //获取要增加节目的时间戳
                                                hour2 = System.Convert.ToInt32(strArray2[0]);
                                                min2 = System.Convert.ToInt32(strArray2[1]);
                                                sec2 = System.Convert.ToInt32(strArray2[2]);
                                                time2 = ((hour2 * 60 + min2) * 60 + sec2);
                                            }
                                            //获取增加节目后的时间戳
                                            time2 += timestampTotalTime;

                                            hour2 = time2 / 3600;
                                            min2 = (time2 - hour2 * 3600) / 60;
                                            sec2 = time2 - hour2 * 3600 - min2 * 60;
                                            //转成时分秒的形式
                                            string str = string.Format("{0:d2}:{1:d2}:{2:d2}", hour2, min2, sec2);
                                            (c as LabelControl).Text = str;

                                            //更新dsTimeAxis，保存显示状值
                                            foreach (DataRow row in dt.Rows)
                                            {
                                                row["TimeTotal"] = str;
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                        panelControlTimeAxis.Refresh();
                        MainForm parent = this.FindForm() as MainForm;
                        parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(1);
                        parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);
                        // The playlist file is recorded under the item's Id after the axis has
                        // been updated.
                        MainForm.plsDictionary.Add(itemTriggerAtTime.Id,plsFile);
                    }
                }
            }
        }
        #endregion

        #region 节目删除或播放
        private void xuc_proAdd_UserControlPeMouseClick(object sender, EventArgs e)
        {
            XUC_AddPro proSet = sender as XUC_AddPro;
            string itemID = proSet.scheduleID;
            string totalNeedTime = proSet.proTotalTime;
            // DelOrPlay 0 leads to the delete confirmation; 1 leads to the preview.
            if (proSet.DelOrPlay == 0)
            {
                MessageBoxB msgbox = new MessageBoxB(MainForm.GetString("XUC_StepPage_3_PlaylistSchedule." + "DeleteProgram"), MainForm.GetString("Tips"), MessageBoxButtons.OK);
                if (msgbox.ShowDialog() == DialogResult.OK)
                {
                    string accurateConstraintTag = proSet.Tag.ToString();
                    string[] ConstraintTagChild = accurateConstraintTag.Split('|');//预约时间轴段落XUC_TimeAxis_StepX_X|X|;第一个数字表示表用的Tag属性，第二个表示追加项的Tag属性
                    string yueTag = ConstraintTagChild[0];//预约时间轴段落XUC_TimeAxis_StepX_X

                    List<Control> tList = new List<Control>();
                    // Collects the slot picture and all its programmes, in playlist-control order,
                    // by comparing the part of each Tag before the bar.
                    foreach (Control c in this.xtraScrollableControlOnlyPlayList.Controls)
                    {
                        string tag = c.Tag.ToString().Split('|')[0];
                        if (yueTag.Equals(tag))
                        {
                            tList.Add(c);
                        }
                    }

                    if (tList != null && 0 < tList.Count)
                    {
                        Control clZero = null;
                        Control clNow = null;

                        // A scratch control that only holds one tag and location during each swap.
                        Control ctmp = new Control();
                        int tListCount = tList.Count;
                        for (int i = 0; i < tListCount; i++)
                        {
                            // Each element is read through a fresh array copy. The elements are
                            // control references, so tag and location changes reach the real
                            // controls.
                            clNow = tList.ToArray()[i];
                            if (yueTag.Equals(clNow.Tag.ToString()))
                            {
                                clZero = clNow;
                                // The slot picture moves to the location of the last control in
                                // the list, which is one step up once a programme is gone.
                                clZero.Location = tList.ToArray()[tListCount - 1].Location;
                            }
                            else
                            {
                                if (accurateConstraintTag.Equals(clNow.Tag.ToString()))
                                {
                                    // Rotates tags and locations. For clicked A followed by B and
                                    // C, A ends with C's tag and place, B with A's, and C with
                                    // B's. Each later programme moves up one step, and the clicked
                                    // control, about to be removed, holds the last tag and place.
                                    for (int j = i; j < tListCount - 1; j++)
                                    {
                                        ctmp.Tag = tList.ToArray()[i].Tag;
                                        ctmp.Location = tList.ToArray()[i].Location;
                                        tList.ToArray()[i].Tag = tList.ToArray()[j + 1].Tag;
                                        tList.ToArray()[i].Location = tList.ToArray()[j + 1].Location;
                                        tList.ToArray()[j + 1].Tag = ctmp.Tag;
                                        tList.ToArray()[j + 1].Location = ctmp.Location;
                                    }
                                    break;
                                }
                            }
                        }

                        ///删除
                        if (clNow != null)
                        {
                            // After the rotation, clNow is the clicked control.
                            this.xtraScrollableControlOnlyPlayList.Controls.Remove(clNow);
                            foreach (DataTable dt in _dsTimeAxis.Tables)
                            {
                                if (yueTag.Equals(dt.TableName))
                                {
                                    DataRow drNow = null;
                                    string dtag = null;

                                    int drCount = dt.Rows.Count;
                                    // The rows' Tag column is rotated the same way, so each
                                    // remaining row ends with the same tag as its own programme
                                    // control.
                                    for (int i = 0; i < drCount; i++)
                                    {
                                        dtag = dt.Rows[i]["Tag"].ToString();
                                        if (accurateConstraintTag.Equals(dtag))
                                        {
                                            drNow = dt.Rows[i];
                                            for (int j = i; j < drCount - 1; j++)
                                            {
                                                dtag = dt.Rows[i]["Tag"].ToString();
                                                dt.Rows[i]["Tag"] = dt.Rows[j + 1]["Tag"].ToString();
                                                dt.Rows[j + 1]["Tag"] = dtag;
                                            }
                                            break;
                                        }
                                    }
                                    // With no matching row, the table is left as it is.
                                    if (drNow == null)
                                    {
                                        break;
                                    }
                                    dt.Rows.Remove(drNow);
                                    break;
                                }
                            }

                            // The counter only feeds the "|M" part of new tags. It steps back
                            // only when the removed control carried its last value, so a new
                            // programme never takes an M that a programme of any slot still has.
                            if (clNow.Tag.ToString().EndsWith("|" + curAddProCount.ToString()))
                            {
                                // Because of the rotation, the removed control carries the slot's
                                // last tag, not necessarily the one that was clicked.
                                curAddProCount--;
                            }
                            //删除对应的内存的中的播放列表
                            for (int i = 0; i < MainForm.scheduleItemLoadList.Count; i++)
                            {
                                // Only the first list entry with the Id is removed, together with
                                // its playlist file record.
                                if (itemID.Equals(MainForm.scheduleItemLoadList[i].Id))
                                {
                                    MainForm.scheduleItemLoadList.RemoveAt(i);
                                    MainForm.plsDictionary.Remove(itemID);
                                    break;
                                }
                            }

                            //同步删除对应的预览数据
                            int count = MainForm.m_DataSet.Tables.Count;
                            // Counts down so that RemoveAt does not shift tables not yet visited.
                            // Every preview table whose name contains the Id is removed.
                            for (int i = count - 1; i >= 0; i--)
                            {
                                if (MainForm.m_DataSet.Tables[i].TableName.Contains(itemID))
                                {
                                    MainForm.m_DataSet.Tables.RemoveAt(i);
                                }
                            }

                            foreach (Control c in this.pnlTimeTotal.Controls)
                            {
                                if (c is LabelControl)
                                {
                                    if ((c as LabelControl).Tag.ToString() == yueTag)
                                    {
                                        // Utilities.GetTotalTime is called with false, the label
                                        // text and the programme's proTotalTime. Its result
                                        // becomes the label text and every row's TimeTotal.
                                        string strTReduce = Utilities.GetTotalTime(false, (c as LabelControl).Text.Trim(), totalNeedTime);
                                        (c as LabelControl).Text = strTReduce;

                                        foreach (DataTable dt in _dsTimeAxis.Tables)
                                        {
                                            if (dt.TableName.Equals(yueTag))
                                            {
                                                foreach (DataRow row in dt.Rows)
                                                {
                                                    row["TimeTotal"] = strTReduce;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }

                            panelControlTimeAxis.Refresh();
                            MainForm parent = this.FindForm() as MainForm;
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(1);
                            parent.xuc_sp_container.xuc_sp_output.UpdataTimeAxisInfo(0);

                        }
                    }
                    if (this.Tag.ToString() == "1")
                    {
                        // If one playlist control remains on the Tag "1" axis, such as a lone
                        // empty slot picture, MainForm.currentScale is cleared.
                        if (this.xtraScrollableControlOnlyPlayList.Controls.Count == 1)
                        {
                            MainForm.currentScale = "";
                        }
                    }
                }
            }
            else if (proSet.DelOrPlay == 1)
            {
                //实例化对象
                ScheduleItem m_item = null;
                // The first item with the Id is previewed. If there is none, null is passed to the
                // preview form.
                foreach (ScheduleItem si in MainForm.scheduleItemLoadList)
                {
                    if (si.Id == itemID)
                    {
                        m_item = si;
                        break;
                    }
                }

                bool isInvokeEzController = false;
                PreviewForm pf = new PreviewForm(m_item, MainForm.m_DataSet, out isInvokeEzController);
                // The preview opens only when the form's out flag is set.
                if (isInvokeEzController)
                {
                    pf.ShowDialog(this);
                    // Turning TopMost on and then off raises the owning form above other windows
                    // once the preview closes, without leaving it topmost.
                    this.FindForm().TopMost = true;
                    this.FindForm().TopMost = false;
                }

            }
        }
        #endregion

        #region 背景图片修改
        /// <summary>
        /// 使用GraphicsPath[创建添加时间的圆角矩形框]
        /// </summary>
        private void peBtnTimeAxisAdd_Paint(object sender, PaintEventArgs e)
        {
            // The add and delete buttons share these three handlers. peHover names the button
            // under the mouse, and only that button gets the rounded fill.
            PictureEdit picBtn = sender as PictureEdit;
            if (picBtn == peHover)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                //圆角矩形框并填充颜色
                Rectangle rect = new Rectangle(1, 1, picBtn.Width - 3, picBtn.Height - 3);
                GraphicsPath gp = Utilities.CreateRoundedRectanglePath(rect, 10);
                // A translucent fill, alpha 200, inset by 1 at the top and left and by 2 at the
                // right and bottom, with corners rounded by 10.
                g.FillPath(new SolidBrush(Color.FromArgb(200, 100, 160, 200)), gp);
            }
        }
        private void peBtnTimeAxisAdd_MouseHover(object sender, EventArgs e)
        {
            PictureEdit picBtn = sender as PictureEdit;
            // The previous hover button is repainted to lose its fill, then the new one to gain
            // it.
            PictureEdit tmp = peHover;
            peHover = picBtn;
            if (tmp != null)
            {
                tmp.Refresh();
            }
            picBtn.Refresh();
        }
        private void peBtnTimeAxisAdd_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit tmp = peHover;
            peHover = null;
            if (tmp != null)
            {
                tmp.Refresh();
            }
        }
        /// <summary>
        /// Null means no button is highlighted.
        /// </summary>
        public PictureEdit peHover;
        #endregion

        #region TimeAxis.cs触发事件
        public delegate void TimeAxisAddHandel(object sender, EventArgs e);
        public event TimeAxisAddHandel UserControlTimeAxisAddClick;
        /// <summary>
        /// Setting the count moves no controls or tables. It only changes what later position
        /// formulas and limits use.
        /// </summary>
        public int CurAddTimeAxisCount
        {
            get { return curAddTimeAxisCount; }
            set { curAddTimeAxisCount = value; }
        }
        public delegate void TimeAxisMouseMoveHandel(object sender, EventArgs e);
        /// <summary>
        /// Raised by the arrow click after MousePosition is set.
        /// </summary>
        public event TimeAxisMouseMoveHandel UserControlTimeAxisMouseMove;
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer container that Dispose releases along with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlTimeMain;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlOnlyPlayList;
        private System.Windows.Forms.Panel pnlTimerSet;
        private XUC_NumUpDown xuC_NumUpDownEnd;
        private XUC_NumUpDown xuC_NumUpDownStart;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.PanelControl pnlTimeTotal;
        private DevExpress.XtraEditors.PanelControl panelControlTimeAxis;
        private DevExpress.XtraEditors.PictureEdit peBtnTimeAxisDel;
        private DevExpress.XtraEditors.PictureEdit peBtnTimeAxisAdd;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.PictureEdit peNext;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XUC_ScheduleTimeAxis));
            pnlTimeMain = new DevExpress.XtraEditors.PanelControl();
            xtraScrollableControlOnlyPlayList = new DevExpress.XtraEditors.XtraScrollableControl();
            pnlTimerSet = new System.Windows.Forms.Panel();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            xuC_NumUpDownEnd = new XUC_NumUpDown();
            xuC_NumUpDownStart = new XUC_NumUpDown();
            simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            pnlTimeTotal = new DevExpress.XtraEditors.PanelControl();
            panelControlTimeAxis = new DevExpress.XtraEditors.PanelControl();
            peNext = new DevExpress.XtraEditors.PictureEdit();
            peBtnTimeAxisDel = new DevExpress.XtraEditors.PictureEdit();
            peBtnTimeAxisAdd = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)pnlTimeMain).BeginInit();
            pnlTimeMain.SuspendLayout();
            xtraScrollableControlOnlyPlayList.SuspendLayout();
            pnlTimerSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlTimeTotal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlTimeAxis).BeginInit();
            panelControlTimeAxis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)peNext.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)peBtnTimeAxisDel.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)peBtnTimeAxisAdd.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlTimeMain
            //             
            pnlTimeMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlTimeMain.Controls.Add(xtraScrollableControlOnlyPlayList);
            pnlTimeMain.Controls.Add(pnlTimeTotal);
            pnlTimeMain.Controls.Add(panelControlTimeAxis);
            pnlTimeMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlTimeMain.Location = new System.Drawing.Point(0, 0);
            pnlTimeMain.Name = "pnlTimeMain";
            pnlTimeMain.Size = new System.Drawing.Size(847, 384);
            pnlTimeMain.TabIndex = 3;
            // 
            // xtraScrollableControlOnlyPlayList
            // 
            xtraScrollableControlOnlyPlayList.Appearance.BackColor = Color.FromArgb(227, 227, 227);
            xtraScrollableControlOnlyPlayList.Appearance.Options.UseBackColor = true;
            xtraScrollableControlOnlyPlayList.Controls.Add(pnlTimerSet);
            xtraScrollableControlOnlyPlayList.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraScrollableControlOnlyPlayList.Location = new System.Drawing.Point(0, 62);
            xtraScrollableControlOnlyPlayList.Name = "xtraScrollableControlOnlyPlayList";
            xtraScrollableControlOnlyPlayList.Size = new System.Drawing.Size(847, 292);
            xtraScrollableControlOnlyPlayList.TabIndex = 3;
            // 
            // pnlTimerSet
            // 
            pnlTimerSet.BackColor = System.Drawing.Color.Transparent;
            pnlTimerSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTimerSet.BackgroundImage")));
            pnlTimerSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pnlTimerSet.Controls.Add(simpleButtonCancel);
            pnlTimerSet.Controls.Add(xuC_NumUpDownEnd);
            pnlTimerSet.Controls.Add(xuC_NumUpDownStart);
            pnlTimerSet.Controls.Add(simpleButtonOK);
            pnlTimerSet.Location = new System.Drawing.Point(601, 76);
            pnlTimerSet.Name = "pnlTimerSet";
            pnlTimerSet.Size = new System.Drawing.Size(194, 114);
            pnlTimerSet.TabIndex = 2;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.AllowFocus = false;
            simpleButtonCancel.Appearance.Font = new Font("YouYuan", 9, FontStyle.Bold);
            simpleButtonCancel.Appearance.ForeColor = Color.Gray;
            simpleButtonCancel.Appearance.Options.UseFont = true;
            simpleButtonCancel.Appearance.Options.UseForeColor = true;
            simpleButtonCancel.Image = Resources.CancelSmall;
            simpleButtonCancel.Location = new System.Drawing.Point(107, 73);
            simpleButtonCancel.LookAndFeel.SkinName = "Black";
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(72, 29);
            simpleButtonCancel.TabIndex = 6;
            simpleButtonCancel.Tag = "Cancel";
            simpleButtonCancel.Text = "Cancel";
            simpleButtonCancel.Click += new System.EventHandler(simpleButtonOK_Click);
            // 
            // xuC_NumUpDownEnd
            // 
            xuC_NumUpDownEnd.Appearance.BackColor = System.Drawing.Color.Transparent;
            xuC_NumUpDownEnd.Appearance.Options.UseBackColor = true;
            xuC_NumUpDownEnd.Hour = null;
            xuC_NumUpDownEnd.Location = new System.Drawing.Point(107, 24);
            xuC_NumUpDownEnd.Minute = null;
            xuC_NumUpDownEnd.Name = "xuC_NumUpDownEnd";
            xuC_NumUpDownEnd.Size = new System.Drawing.Size(84, 39);
            xuC_NumUpDownEnd.TabIndex = 5;
            // 
            // xuC_NumUpDownStart
            // 
            xuC_NumUpDownStart.Appearance.BackColor = System.Drawing.Color.Transparent;
            xuC_NumUpDownStart.Appearance.Options.UseBackColor = true;
            xuC_NumUpDownStart.Enabled = false;
            xuC_NumUpDownStart.Hour = null;
            xuC_NumUpDownStart.Location = new System.Drawing.Point(5, 24);
            xuC_NumUpDownStart.Minute = null;
            xuC_NumUpDownStart.Name = "xuC_NumUpDownStart";
            xuC_NumUpDownStart.Size = new System.Drawing.Size(84, 39);
            xuC_NumUpDownStart.TabIndex = 4;
            // 
            // simpleButtonOK
            // 
            simpleButtonOK.AllowFocus = false;
            simpleButtonOK.Appearance.Font = new Font("YouYuan", 9, FontStyle.Bold);
            simpleButtonOK.Appearance.ForeColor = Color.Gray;
            simpleButtonOK.Appearance.Options.UseFont = true;
            simpleButtonOK.Appearance.Options.UseForeColor = true;
            simpleButtonOK.Image = Resources.ConfirmSmall;
            simpleButtonOK.Location = new System.Drawing.Point(20, 73);
            simpleButtonOK.LookAndFeel.SkinName = "Black";
            simpleButtonOK.Name = "simpleButtonOK";
            simpleButtonOK.Size = new System.Drawing.Size(69, 29);
            simpleButtonOK.TabIndex = 3;
            simpleButtonOK.Tag = "OK";
            simpleButtonOK.Text = "OK";
            simpleButtonOK.Click += new System.EventHandler(simpleButtonOK_Click);
            // 
            // pnlTimeTotal
            // 
            pnlTimeTotal.Appearance.BackColor = Color.FromArgb(235, 235, 235);
            pnlTimeTotal.Appearance.Options.UseBackColor = true;
            pnlTimeTotal.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlTimeTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlTimeTotal.Location = new System.Drawing.Point(0, 354);
            pnlTimeTotal.Name = "pnlTimeTotal";
            pnlTimeTotal.Size = new System.Drawing.Size(847, 30);
            pnlTimeTotal.TabIndex = 2;
            // 
            // panelControlTimeAxis
            // 
            panelControlTimeAxis.Appearance.BackColor = Color.FromArgb(227, 227, 227);
            panelControlTimeAxis.Appearance.Options.UseBackColor = true;
            panelControlTimeAxis.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlTimeAxis.Controls.Add(peNext);
            panelControlTimeAxis.Controls.Add(peBtnTimeAxisDel);
            panelControlTimeAxis.Controls.Add(peBtnTimeAxisAdd);
            panelControlTimeAxis.Dock = System.Windows.Forms.DockStyle.Top;
            panelControlTimeAxis.Location = new System.Drawing.Point(0, 0);
            panelControlTimeAxis.Name = "panelControlTimeAxis";
            panelControlTimeAxis.Size = new System.Drawing.Size(847, 62);
            panelControlTimeAxis.TabIndex = 1;
            panelControlTimeAxis.Paint += new System.Windows.Forms.PaintEventHandler(panelControlTimeAxis_Paint);
            panelControlTimeAxis.MouseMove += new System.Windows.Forms.MouseEventHandler(panelControlTimeAxis_MouseMove);
            // 
            // peNext
            // 
            peNext.Cursor = System.Windows.Forms.Cursors.Hand;
            peNext.Location = new System.Drawing.Point(625, 25);
            peNext.Name = "peNext";
            peNext.Properties.AllowFocused = false;
            peNext.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            peNext.Properties.Appearance.Options.UseBackColor = true;
            peNext.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            peNext.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            peNext.Size = new System.Drawing.Size(30, 30);
            peNext.TabIndex = 2;
            peNext.ToolTip = "Next";
            peNext.MouseClick += new System.Windows.Forms.MouseEventHandler(peNext_MouseClick);
            // 
            // peBtnTimeAxisDel
            // 
            peBtnTimeAxisDel.Cursor = System.Windows.Forms.Cursors.Hand;
            peBtnTimeAxisDel.EditValue = Resources.timeAxisDel;
            peBtnTimeAxisDel.Location = new System.Drawing.Point(410, 16);
            peBtnTimeAxisDel.Name = "peBtnTimeAxisDel";
            peBtnTimeAxisDel.Properties.AllowFocused = false;
            peBtnTimeAxisDel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            peBtnTimeAxisDel.Properties.Appearance.Options.UseBackColor = true;
            peBtnTimeAxisDel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            peBtnTimeAxisDel.Properties.ShowMenu = false;
            peBtnTimeAxisDel.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            peBtnTimeAxisDel.Size = new System.Drawing.Size(30, 30);
            peBtnTimeAxisDel.TabIndex = 1;
            peBtnTimeAxisDel.ToolTip = "Delete";
            peBtnTimeAxisDel.Paint += new System.Windows.Forms.PaintEventHandler(peBtnTimeAxisAdd_Paint);
            peBtnTimeAxisDel.MouseClick += new System.Windows.Forms.MouseEventHandler(peBtnTimeAxisDel_MouseClick);
            peBtnTimeAxisDel.MouseLeave += new EventHandler(peBtnTimeAxisAdd_MouseLeave);
            peBtnTimeAxisDel.MouseHover += new EventHandler(peBtnTimeAxisAdd_MouseHover);
            // 
            // peBtnTimeAxisAdd
            // 
            peBtnTimeAxisAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            peBtnTimeAxisAdd.EditValue = Resources.timeAxisAdd;
            peBtnTimeAxisAdd.Location = new System.Drawing.Point(132, 18);
            peBtnTimeAxisAdd.Name = "peBtnTimeAxisAdd";
            peBtnTimeAxisAdd.Properties.AllowFocused = false;
            peBtnTimeAxisAdd.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            peBtnTimeAxisAdd.Properties.Appearance.Options.UseBackColor = true;
            peBtnTimeAxisAdd.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            peBtnTimeAxisAdd.Properties.ShowMenu = false;
            peBtnTimeAxisAdd.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            peBtnTimeAxisAdd.Size = new System.Drawing.Size(30, 30);
            peBtnTimeAxisAdd.TabIndex = 0;
            peBtnTimeAxisAdd.ToolTip = "Add";
            peBtnTimeAxisAdd.Paint += new System.Windows.Forms.PaintEventHandler(peBtnTimeAxisAdd_Paint);
            peBtnTimeAxisAdd.MouseClick += new System.Windows.Forms.MouseEventHandler(peBtnTimeAxisAdd_MouseClick);
            peBtnTimeAxisAdd.MouseLeave += new EventHandler(peBtnTimeAxisAdd_MouseLeave);
            peBtnTimeAxisAdd.MouseHover += new EventHandler(peBtnTimeAxisAdd_MouseHover);
            // 
            // XUC_ScheduleTimeAxis
            // 
            Appearance.BackColor = System.Drawing.Color.Transparent;
            Appearance.Options.UseBackColor = true;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(pnlTimeMain);
            Name = "XUC_ScheduleTimeAxis";
            Size = new System.Drawing.Size(847, 384);
            ((System.ComponentModel.ISupportInitialize)pnlTimeMain).EndInit();
            pnlTimeMain.ResumeLayout(false);
            xtraScrollableControlOnlyPlayList.ResumeLayout(false);
            pnlTimerSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlTimeTotal).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlTimeAxis).EndInit();
            panelControlTimeAxis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)peNext.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)peBtnTimeAxisDel.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)peBtnTimeAxisAdd.Properties).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
