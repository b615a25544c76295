/*
 * A two-option selector that switches between loop and timer play modes, drawn as two checkbox
 * pictures with labels. The flags _IsLoopCheck and _IsTimerCheck hold the choice, and
 * RadioCheckChange turns them into checked or unchecked images. Both pictures send their clicks to
 * picRadioLoop_Click, which tells them apart by Tag. A click on the mode already in
 * Utilities.playModel is ignored. Otherwise the handler asks for confirmation when schedule items
 * are loaded, clears MainForm.m_SCHTag, sets the flags, refreshes the images and raises
 * UserControlRadioCheckChanged.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SyriTor.Properties;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace SyriTor
{
    public partial class XUC_Radio : XtraUserControl
    {
        public delegate void RadioCheckChangeHandle(object sender, EventArgs e);
        //回调函数
        public event RadioCheckChangeHandle UserControlRadioCheckChanged;

        bool _IsLoopCheck;
        bool _IsTimerCheck;

        /// <summary>
        /// The setter only stores the flag: it neither clears the other flag nor redraws, so
        /// callers must run RadioCheckChange afterwards.
        /// </summary>
        public bool IsLoopCheck
        {
            get { return _IsLoopCheck; }
            set { _IsLoopCheck = value; }
        }

        public bool IsTimerCheck
        {
            get { return _IsTimerCheck; }
            set { _IsTimerCheck = value; }
        }

        public XUC_Radio()
        {
            InitializeComponent();
            InitData();
        }

        /// <summary>
        /// Apply language string to controls in this form.
        /// </summary>
        internal void ApplyLanguage()
        {
            // The resource key is the control name with a prefix, for example
            // "XUC_Radio.lblRadioLoopText".
            lblRadioLoopText.Text = MainForm.GetString("XUC_Radio." + lblRadioLoopText.Name);
            lblRadioTimerText.Text = MainForm.GetString("XUC_Radio." + lblRadioTimerText.Name);
        }

        /// <summary>
        /// The control starts in loop mode with the loop image checked.
        /// </summary>
        void InitData()
        {
            _IsLoopCheck = true;
            _IsTimerCheck = false;
            RadioCheckChange();
        }

        public void SetText(string loopStr, string timerStr)
        {
            lblRadioLoopText.Text = loopStr;
            lblRadioTimerText.Text = timerStr;
        }

        /// <summary>
        /// If both flags are true, loop wins and the timer flag is cleared. If both are false, no
        /// branch runs and flags and images stay unchanged.
        /// </summary>
        public void RadioCheckChange()
        {
            if (_IsLoopCheck == true)
            {
                _IsTimerCheck = false;
                picRadioLoop.Image = Resources.checkTrue;
                picRadioTimer.Image = Resources.checkFalse;
            }
            else if (_IsTimerCheck == true)
            {
                _IsLoopCheck = false;
                picRadioLoop.Image = Resources.checkFalse;
                picRadioTimer.Image = Resources.checkTrue;
            }
        }

        private void picRadioLoop_Click(object sender, EventArgs e)
        {
            var thisPic = sender as PictureEdit;

            // 只有点击的模式与目前的播放模式不同时才继续。
            if (thisPic.Tag.ToString() == "Loop" && Utilities.playModel == Utilities.PlayModel.LoopModel)
                return;
            if (thisPic.Tag.ToString() == "Timer" && Utilities.playModel == Utilities.PlayModel.TimerModel)
                return;

            // With schedule items loaded, the switch happens only if the dialog returns OK; any
            // other result leaves everything as it was.
            if (MainForm.scheduleItemLoadList.Count > 0) //排期列表
            {
                var msg = (MessageBoxB)new MessageBoxB(MainForm.GetString("XUC_Radio.ChangeModel"), MainForm.GetString("Tips"), MessageBoxButtons.OK);
                if (msg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MainForm.m_SCHTag = null;

                    switch (thisPic.Tag.ToString())
                    {
                        case "Loop":
                            _IsLoopCheck = true;
                            _IsTimerCheck = false;
                            break;
                        case "Timer":
                            _IsLoopCheck = false;
                            _IsTimerCheck = true;
                            break;
                    }
                    RadioCheckChange();
                    // The clicked picture is passed as sender; Utilities.playModel is not changed
                    // here.
                    UserControlRadioCheckChanged((object)sender, new EventArgs());
                }
            }
            else  //没有排期列表
            {
                // Same steps as the confirmed branch, without the prompt.
                MainForm.m_SCHTag = null;

                switch (thisPic.Tag.ToString())
                {
                    case "Loop":
                        _IsLoopCheck = true;
                        _IsTimerCheck = false;
                        break;
                    case "Timer":
                        _IsLoopCheck = false;
                        _IsTimerCheck = true;
                        break;
                }
                RadioCheckChange();
                UserControlRadioCheckChanged((object)sender, new EventArgs());
            }
        }
    }
}
