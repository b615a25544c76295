/*
 * A borderless dialog lets the user pick screen resolutions for one orientation. The constructor
 * labels five tiles with landscape or portrait sizes, picks culture-specific button images and
 * applies translated label text. Each tile's Tag acts as its checked mark. The check-all picture
 * sets every tile's mark at once. The confirm click copies the Resolution of every tile marked "1"
 * into Utilities.HResolution or Utilities.VResolution, depending on the orientation fixed at
 * construction.
 */
namespace SyriTor
{
    #region Using
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;


    #endregion


    public partial class ResolutionSelect : XtraForm
    {

        /// <summary>
        /// Joined with a control's Name to form a lookup key, e.g. "ResolutionSelect." +
        /// "labelCheckAll" gives "ResolutionSelect.labelCheckAll".
        /// </summary>
        private string m_LanguagePrefix = "ResolutionSelect.";

        /// <summary>
        /// Horizontal true labels tiles width*height; false swaps each pair, so the tile that shows
        /// "1920*1080" in landscape shows "1080*1920". The field names keep the landscape width in
        /// both cases.
        /// </summary>
        public ResolutionSelect(bool Horizontal)
        {
            InitializeComponent();
            beH = Horizontal;
            if (beH)
            {
                xuC_ResolutionSelect1920.SetText("1920*1080");
                xuC_ResolutionSelect1366.SetText("1366*768");
                xuC_ResolutionSelect1280.SetText("1280*720");
                xuC_ResolutionSelect2048.SetText("2048*1536");
                xuC_ResolutionSelect1024.SetText("1024*768");
            }
            else
            {
                xuC_ResolutionSelect1920.SetText("1080*1920");
                xuC_ResolutionSelect1366.SetText("768*1366");
                xuC_ResolutionSelect1280.SetText("720*1280");
                xuC_ResolutionSelect2048.SetText("1536*2048");
                xuC_ResolutionSelect1024.SetText("768*1024");
            }

            // The culture is compared as a string; any culture other than zh-CN or en-US keeps the
            // images set by the designer.
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_cn;
                simpleButtonCancel.Image = Properties.Resources.cancel_cn;
            }
            else if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_en;
                simpleButtonCancel.Image = Properties.Resources.cancel_en;
            }

            // Runs after InitializeComponent so the translated text replaces the designer's
            // "Resolution" and "Check All".
            ApplyLanguage();
        }



        /// <summary>
        /// Only passes _SelectResokution through; nothing in this class fills it.
        /// </summary>
        public List<string> SelectResokution
        {
            get
            {
                return _SelectResokution;
            }
            set { _SelectResokution = value; }
        }

        private void ApplyLanguage()
        {
            labelControlResolution.Text = MainForm.GetString(this.m_LanguagePrefix + this.labelControlResolution.Name);
            this.labelCheckAll.Text = MainForm.GetString(this.m_LanguagePrefix + this.labelCheckAll.Name);

        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {

            // Capture is released first so panel1 no longer holds the mouse when the message
            // reaches this form's own handle.
            win32.ReleaseCapture();
            win32.SendMessage(base.Handle, 274, 61458, 0);
        }

        private void pictureEditCheckAll_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The flag is static, so its value carries over from any earlier instance of this
                // dialog.
                checkALL = !checkALL;
                if (checkALL)
                {
                    pictureEditCheckAll.Image = Properties.Resources.checkTrue;
                    foreach (Control ctrl in panel2.Controls)
                    {   
                        // Only the resolution tiles are touched; panel3, the label and the picture
                        // in panel2 are skipped.
                        if (ctrl is XUC_ResolutionSelect)
                        {
                            // This stores the int 1, while the designer stores the string "0";
                            // confirm compares Tag.ToString() with "1", so both forms are read
                            // correctly.
                            ctrl.Tag = 1;
                            // Refresh forces a repaint so the tile can redraw for its new Tag
                            // value.
                            ctrl.Refresh();
                        }
                    }
                }
                else
                {
                    pictureEditCheckAll.Image = Properties.Resources.checkFalse;
                    foreach (Control ctrl in panel2.Controls)
                    {
                        if (ctrl is XUC_ResolutionSelect)
                        {
                            ctrl.Tag = 0;
                            ctrl.Refresh();
                        }
                    }
                }


            }

        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog also closes; this handler only builds the
        /// result list, and only for a left click.
        /// </summary>
        private void simpleButtonConfirm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                XUC_ResolutionSelect ctrl;
                if (beH)
                {
                    // Clearing first means the list holds just this confirmation's choices. If no
                    // tile is checked, the list ends up empty.
                    Utilities.HResolution.Clear();
                    // Entries are added in panel2.Controls order, not in on-screen order.
                    foreach (Control ctr in panel2.Controls)
                    {
                        if (ctr is XUC_ResolutionSelect)
                        {
                            if (ctr.Tag.ToString() == "1")
                            {
                                ctrl = (XUC_ResolutionSelect)ctr;
                                Utilities.HResolution.Add(ctrl.Resolution);
                            }

                        }
                    }
                }
                else
                {
                    Utilities.VResolution.Clear();
                    foreach (Control ctr in panel2.Controls)
                    {
                        if (ctr is XUC_ResolutionSelect)
                        {
                            if (ctr.Tag.ToString() == "1")
                            {
                                ctrl = (XUC_ResolutionSelect)ctr;
                                Utilities.VResolution.Add(ctrl.Resolution);
                            }

                        }
                    }
                }



            }
        }

        /// <summary>
        /// Exposes the same static flag that the check-all click toggles.
        /// </summary>
        public static bool CheckAll
        {
            get
            {
                return checkALL;
            }
            set { checkALL = value; }
        }

        /// <summary>
        /// Hovering swaps in the highlight image for the current culture; MouseLeave swaps the
        /// normal image back.
        /// </summary>
        private void simpleButtonConfirm_MouseEnter(object sender, EventArgs e)
        {
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonConfirm.Image = Properties.Resources.okHightLight_cn;
            }
            else if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                simpleButtonConfirm.Image = Properties.Resources.okHightLight_en;
            }
        }

        private void simpleButtonConfirm_MouseLeave(object sender, EventArgs e)
        {
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_cn;
            }
            else  if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_en;
            }
        }

       

        private void simpleButtonCancel_MouseEnter(object sender, EventArgs e)
        {
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonCancel.Image = Properties.Resources.cancelHightLight_cn;
            }
            else  if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                simpleButtonCancel.Image = Properties.Resources.cancelHightLight_en;
            }
        }

        private void simpleButtonCancel_MouseLeave(object sender, EventArgs e)
        {
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonCancel.Image = Properties.Resources.cancel_cn;
            }
            else  if (MainForm.DEFAULT_CULTURE.ToString() == "en-US")
            {
                simpleButtonCancel.Image = Properties.Resources.cancel_en;
            }
        }

        /// <summary>
        /// Static, so every ResolutionSelect instance and the CheckAll property share this one
        /// value.
        /// </summary>
        private static bool checkALL = false;
        public List<string> _SelectResokution;
        /// <summary>
        /// Set once in the constructor; it chooses both the tile labels and which Utilities list
        /// confirm fills.
        /// </summary>
        private bool beH;
    }
}
