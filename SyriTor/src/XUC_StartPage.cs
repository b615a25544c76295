/*
 * Shows a start page made of a background picture with captions, explanatory text and two image
 * buttons laid over it, all built in code as children of the main picture. The constructor runs
 * the designer setup, then Init to create the overlay controls, then ApplyLanguage to fill their
 * images and text from MainForm's culture and string lookup. Both buttons share one set of mouse
 * handlers that branch on the button's Tag. Hovering swaps in highlight images, while a click sets
 * static MainForm state and swaps this page for the container view. Size changes recenter the main
 * picture within the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SyriTor
{
    public partial class XUC_StartPage : DevExpress.XtraEditors.XtraUserControl
    {
        public XUC_StartPage()
        {
            InitializeComponent();
            // OnPaint below is overridden with an empty body that does not call the base, so with
            // UserPaint set no Paint event handlers run for this control and what shows comes from
            // the child pictures.
            this.SetStyle( ControlStyles.UserPaint, true );
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // Init must run before ApplyLanguage, because ApplyLanguage dereferences the labels,
            // text boxes and picture buttons that Init creates; in the other order it would throw
            // NullReferenceException.
            Init();
            ApplyLanguage();
        }

        /// <summary>
        /// Every overlay is added to pictureEditMain rather than to this control, so its
        /// coordinates are relative to the 840x590 main picture and it moves with that picture when
        /// UpdatePictureLocation recenters it.
        /// </summary>
        public void Init()
        {
            labelPC = new DevExpress.XtraEditors.LabelControl();
            labelPC.Font = new Font(labelPC.Font.FontFamily, 12, FontStyle.Regular);
            labelPC.Location = new Point(10, 100);
            labelPC.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditMain.Controls.Add(labelPC);
            labelUSB = new DevExpress.XtraEditors.LabelControl();
            // labelUSB and labelClient take their font family from labelPC, so all three captions
            // share one family at 12 points, spaced across the picture at x = 10, 380 and 706.
            labelUSB.Font = new Font(labelPC.Font.FontFamily, 12, FontStyle.Regular);
            labelUSB.Location = new Point(380, 100);
            labelUSB.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditMain.Controls.Add(labelUSB);
            labelClient = new DevExpress.XtraEditors.LabelControl();
            labelClient.Font = new Font(labelPC.Font.FontFamily, 12, FontStyle.Regular);
            labelClient.Location = new Point(706, 100);
            labelClient.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditMain.Controls.Add(labelClient);

            textExplain = new TransParentRichText();
            textExplain.ForeColor = System.Drawing.Color.Black;
            textExplain.Font = new System.Drawing.Font(textExplain.Font.FontFamily, 17F, FontStyle.Regular);
            textExplain.BorderStyle = BorderStyle.None;
            textExplain.WordWrap = true;
            textExplain.Width = 820;
            textExplain.Location = new Point(18, 138);
            // Disabling the rich text boxes keeps them from taking focus or selection, so they
            // behave as static text; their Text is filled later by ApplyLanguage.
            textExplain.Enabled = false;
            this.pictureEditMain.Controls.Add(textExplain);

            editExplain = new TransParentRichText();
            editExplain.Font = new System.Drawing.Font(editExplain.Font.FontFamily, 12F, FontStyle.Regular);
            editExplain.BorderStyle = BorderStyle.None;
            editExplain.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            editExplain.WordWrap = true;
            editExplain.Width = 302;
            // editExplain and scheduleExplain sit at y = 415, above the two buttons at y = 475,
            // with x offsets that keep each box roughly over its button.
            editExplain.Location = new Point(46, 415);
            editExplain.Enabled = false;
            this.pictureEditMain.Controls.Add(editExplain);
            scheduleExplain = new TransParentRichText();
            scheduleExplain.Font = new System.Drawing.Font(scheduleExplain.Font.FontFamily, 12F, FontStyle.Regular);
            scheduleExplain.BorderStyle = BorderStyle.None;
            scheduleExplain.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            scheduleExplain.WordWrap = true;
            scheduleExplain.Width = 302;
            scheduleExplain.Location = new Point(494, 415);
            scheduleExplain.Enabled = false;
            this.pictureEditMain.Controls.Add(scheduleExplain);

            pictureEditSelect = new DevExpress.XtraEditors.PictureEdit();
            pictureEditSelect.BackColor = System.Drawing.Color.Transparent;
            pictureEditSelect.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditSelect.Properties.ShowMenu = false;
            pictureEditSelect.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            pictureEditSelect.Properties.AllowFocused = false;
            // The Tag strings "Select" and "Schedule" are what all three shared mouse handlers
            // switch on, so a change here must be matched in those handlers.
            pictureEditSelect.Tag = "Select";
            pictureEditSelect.Size = new Size(260, 71);
            pictureEditSelect.Location = new Point(67, 475);
            this.pictureEditMain.Controls.Add(pictureEditSelect);

            pictureEditSchedule = new DevExpress.XtraEditors.PictureEdit();
            pictureEditSchedule.BackColor = System.Drawing.Color.Transparent;
            pictureEditSchedule.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditSchedule.Properties.ShowMenu = false;
            pictureEditSchedule.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            pictureEditSchedule.Properties.AllowFocused = false;
            pictureEditSchedule.Tag = "Schedule";
            pictureEditSchedule.Size = new Size(260, 71);
            pictureEditSchedule.Location = new Point(515, 475);
            this.pictureEditMain.Controls.Add(pictureEditSchedule);


            // Both buttons are wired to the same three handlers; the sender's Tag tells them
            // apart.
            pictureEditSelect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSelect_MouseClick);
            pictureEditSelect.MouseEnter += new System.EventHandler(this.pictureEditSelect_MouseEnter);
            pictureEditSelect.MouseLeave += new System.EventHandler(this.pictureEditSelect_MouseLeave);
            pictureEditSchedule.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSelect_MouseClick);
            pictureEditSchedule.MouseEnter += new System.EventHandler(this.pictureEditSelect_MouseEnter);
            pictureEditSchedule.MouseLeave += new System.EventHandler(this.pictureEditSelect_MouseLeave);
        }

        /// <summary>
        /// Any culture string other than exactly "zh-CN" gets the English button images. All text
        /// comes from MainForm.GetString keyed by "XUC_StartPage.&lt;control&gt;", so calling this
        /// again refreshes the page after the culture changes.
        /// </summary>
        public void ApplyLanguage()
        {
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                pictureEditSelect.Image = Properties.Resources.edit_cn;
                pictureEditSchedule.Image = Properties.Resources.schedule_cn;
            }
            else
            {
                pictureEditSelect.Image = Properties.Resources.edit_en;
                pictureEditSchedule.Image = Properties.Resources.schedule_en;
            }

            labelPC.Text = MainForm.GetString("XUC_StartPage.labelPC");
            // Captions are drawn in a light gray, RGB 170,170,170.
            labelPC.ForeColor = Color.FromArgb(170, 170, 170);
            labelUSB.Text = MainForm.GetString("XUC_StartPage.labelUSB");
            labelUSB.ForeColor = Color.FromArgb(170, 170, 170);
            labelClient.Text = MainForm.GetString("XUC_StartPage.labelClient");
            labelClient.ForeColor = Color.FromArgb(170, 170, 170);
            textExplain.Text = MainForm.GetString("XUC_StartPage.textExplain");
            editExplain.Text = MainForm.GetString("XUC_StartPage.editExplain");
            scheduleExplain.Text = MainForm.GetString("XUC_StartPage.scheduleExplain");
        }

        /// <summary>
        /// Public way for other code to recenter the main picture, doing the same work as a size
        /// change.
        /// </summary>
        public void ReUpdate()
        {
            UpdatePictureLocation();
        }

        private void UpdatePictureLocation()
        {
            // Integer division centers the picture. For example, a 939-wide control and an
            // 840-wide picture give Left = 99 / 2 = 49.
            this.pictureEditMain.Left = (this.Width - this.pictureEditMain.Width) / 2;
            // The picture is lifted 20 pixels above center, and it may start above the top edge.
            // With Height 529 and picture height 590, (529 - 590) / 2 truncates toward zero to
            // -30, so Top = -50.
            this.pictureEditMain.Top = (this.Height - this.pictureEditMain.Height) / 2 - 20;
        }

        private void pictureEditSelect_MouseClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pe = sender as DevExpress.XtraEditors.PictureEdit;
            // If this control is not hosted on a MainForm, mf is null and the first member access
            // below throws.
            MainForm mf = this.FindForm() as MainForm;
            if (pe.Tag.ToString() == "Select")
            {
                // The Select branch sets SelectType 0 and pageIndex 1 before calling
                // StartPageUpdateBar and ReUpdate on the container.
                MainForm.SelectType = 0;
                MainForm.pageIndex = 1;
                mf.xuc_sp_container.StartPageUpdateBar();
                MainForm.preEnable = true;
                mf.xuc_sp_container.ReUpdate();

                mf.xuc_sp_container.xuc_sp_template.InitSelectTemplate();
                mf.Refresh();
                // Both schedule lists are emptied and DefaultItem is put back as the only entry in
                // scheduleItemList, so the template path starts from a single default item.
                MainForm.scheduleItemList.Clear();
                MainForm.scheduleItemLoadList.Clear();
                MainForm.scheduleItemList.Add(MainForm.DefaultItem);
                mf.xuc_sp_container.Visible = true;
                mf.xuc_startPage.Visible = false;
                // Next is enabled only if a template is already selected in xuc_sp_template.
                if (mf.xuc_sp_container.xuc_sp_template.peSelected != null)
                {
                    mf.xuc_sp_container.pictureEditNext.Enabled = true;
                }
                else
                {
                    mf.xuc_sp_container.pictureEditNext.Enabled = false;
                }
                mf.xuc_sp_container.pictureEditPrevious.Enabled = true;
                // Previous is brought in front of peScheduleReturn here, and the Schedule branch
                // below reverses this order.
                mf.xuc_sp_container.peScheduleReturn.SendToBack();
                mf.xuc_sp_container.pictureEditPrevious.BringToFront();

            }
            else if (pe.Tag.ToString() == "Schedule")
            {
                // The Schedule branch clears currentScale, sets SelectType 1, jumps straight to
                // pageIndex 3 and turns preEnable off. It enables Next and disables Previous.
                MainForm.currentScale = "";
                MainForm.SelectType = 1;
                MainForm.pageIndex = 3;

                mf.xuc_sp_container.StartPageUpdateBar();
                MainForm.preEnable = false;
                mf.xuc_sp_container.ReUpdate();
                mf.Refresh();
                mf.xuc_sp_container.Visible = true;
                mf.xuc_startPage.Visible = false;

                mf.xuc_sp_container.pictureEditNext.Enabled = true;
                mf.xuc_sp_container.pictureEditPrevious.Enabled = false;

                mf.xuc_sp_container.peScheduleReturn.BringToFront();
                mf.xuc_sp_container.pictureEditPrevious.SendToBack();
            }
            // Runs after either branch, and also when the Tag matches neither branch.
            mf.xuc_sp_container.xuc_sp_schedule.UpdateLoopAddSize();
        }

        private void pictureEditSelect_MouseEnter(object sender, System.EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pe = sender as DevExpress.XtraEditors.PictureEdit;
            // Only "zh-CN" and "en-US" are handled, and only the "Select" and "Schedule" tags. For
            // any other culture the image ApplyLanguage set stays unchanged while hovering.
            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    switch (pe.Tag.ToString())
                    {
                        case "Select":
                            pe.Image = Properties.Resources.editHightLight_cn;
                            break;
                        case "Schedule":
                            pe.Image = Properties.Resources.scheduleHightLight_cn;
                            break;
                    }
                    break;
                case "en-US":
                    switch (pe.Tag.ToString())
                    {
                        case "Select":
                            pe.Image = Properties.Resources.editHightLight_en;
                            break;
                        case "Schedule":
                            pe.Image = Properties.Resources.scheduleHightLight_en;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores the same normal images that ApplyLanguage assigns, for the same two cultures
        /// only.
        /// </summary>
        private void pictureEditSelect_MouseLeave(object sender, System.EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pe = sender as DevExpress.XtraEditors.PictureEdit;
            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    switch (pe.Tag.ToString())
                    {
                        case "Select":
                            pe.Image = Properties.Resources.edit_cn;
                            break;
                        case "Schedule":
                            pe.Image = Properties.Resources.schedule_cn;
                            break;
                    }
                    break;
                case "en-US":
                    switch (pe.Tag.ToString())
                    {
                        case "Select":
                            pe.Image = Properties.Resources.edit_en;
                            break;
                        case "Schedule":
                            pe.Image = Properties.Resources.schedule_en;
                            break;
                    }
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Wired to SizeChanged in InitializeComponent, so every resize recenters the main picture.
        /// </summary>
        private void XUC_StartPage_SizeChanged(object sender, EventArgs e)
        {
            UpdatePictureLocation();
        }

    }
}
