/*
 * Holds an hour and a minute as two-digit strings, shown in two text edits that each sit beside an
 * up and a down picture button. The designer wires both text edits to one shared KeyPress and one
 * shared EditValueChanged handler, and all four buttons to one shared set of Click, Paint and
 * hover handlers; each handler tells its sender apart by Tag ("H", "M", "HUP", "HDOWN", "MUP",
 * "MDOWN"). Typed or stepped text is clamped and zero-padded by the edit-value handler, which also
 * stores the result in _Hour and _Minute. The peHover field is the state shared by the hover,
 * leave and paint handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace SyriTor
{
    public partial class XUC_NumUpDown : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The picture button under the mouse, or null; Paint draws the highlight only on this one.
        /// </summary>
        public PictureEdit peHover;

        /// <summary>
        /// Kept as padded strings such as "07", so callers reading Hour or Minute get display text,
        /// not numbers.
        /// </summary>
        string _Hour;

        public string Hour
        {
            set { _Hour = value; }
            get { return _Hour; }
        }
        string _Minute;

        public string Minute
        {
            set { _Minute = value; }
            get { return _Minute; }
        }

        public XUC_NumUpDown()
        {
            InitializeComponent();
        }

        /// <summary>
        /// "Start" gives 00:00 and "End" gives 23:59; any other string leaves the stored values
        /// unchanged and just copies them into the text edits.
        /// </summary>
        public void InitData(string typeStr)
        {
            if (typeStr.Equals("Start"))
            {
                this._Hour = "00";
                this._Minute = "00";
            }
            else if (typeStr.Equals("End"))
            {
                this._Hour = "23";
                this._Minute = "59";
            }

            this.textEditStartHour.Text = this._Hour;
            this.textEditStartMinute.Text = this._Minute;
        }

        public void UpdateData(string Hour, string Minute)
        {
            this._Hour = Hour;
            this._Minute = Minute;

            this.textEditStartHour.Text = this._Hour;
            this.textEditStartMinute.Text = this._Minute;
        }

        private void textEditStartHour_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only '0'–'9' (codes 48–57) and backspace (8) get through; every other key is
            // swallowed by setting Handled.
            if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void textEditStartHour_EditValueChanged(object sender, EventArgs e)
        {
            TextEdit te = sender as TextEdit;
            // An emptied box returns early, so the stored value keeps its last good string instead
            // of becoming "00".
            if (string.IsNullOrEmpty(te.Text.Trim()))
            {
                return;
            }
            switch (te.Tag.ToString())
            {
                case "H":
                    int hour = 0;
                    if (!string.IsNullOrEmpty(te.Text.Trim()))
                        int.TryParse(te.Text.Trim(), out hour);
                    // Out-of-range input is capped rather than wrapped: "75" typed as minutes
                    // becomes 59, "9" becomes "09", and text that fails to parse counts as 0.
                    // Writing the padded text back sets a value that is already normal, so a
                    // second pass changes nothing.
                    if (hour > 23 || hour < 0)
                        hour = 23;
                    if (hour < 10)
                        this._Hour = "0" + hour.ToString();
                    else
                        this._Hour = hour.ToString();
                    te.Text = this._Hour;
                    break;
                case "M":
                    int minute = 0;
                    if (!string.IsNullOrEmpty(te.Text.Trim()))
                        int.TryParse(te.Text.Trim(), out minute);
                    if (minute > 59 || minute < 0)
                        minute = 59;
                    if (minute < 10)
                        this._Minute = "0" + minute.ToString();
                    else
                        this._Minute = minute.ToString();
                    te.Text = this._Minute;
                    break;
            }
        }

        /// <summary>
        /// Steps from the current text, not from the stored field, and pads below 10. Down stops at
        /// 0; up has no cap here, so 23 becomes "24" and the hour clamp in the edit-value handler
        /// brings it back to 23.
        /// </summary>
        private void UpdateNum(string hourStr, string upOrDown)
        {
            int hour = 0;
            int minute = 0;


            if (hourStr.Equals("H"))
            {
                int.TryParse(this.textEditStartHour.Text.Trim(), out hour);
                if (upOrDown.Equals("UP"))
                {
                    hour += 1;
                }
                else if (upOrDown.Equals("DOWN"))
                {
                    hour -= 1;
                    if (hour < 0)
                    {
                        hour = 0;
                    }
                }
                if (hour < 10 && hour > -1)
                { this.textEditStartHour.Text = "0" + hour.ToString(); }
                else
                { this.textEditStartHour.Text = hour.ToString(); }
            }
            else if (hourStr.Equals("M"))
            {
                int.TryParse(this.textEditStartMinute.Text.Trim(), out minute);
                if (upOrDown.Equals("UP"))
                {
                    minute += 1;
                }
                else if (upOrDown.Equals("DOWN"))
                {
                    minute -= 1;
                    if (minute < 0)
                    {
                        minute = 0;
                    }
                }
                if (minute < 10 && minute > -1)
                { this.textEditStartMinute.Text = "0" + minute.ToString(); }
                else
                { this.textEditStartMinute.Text = minute.ToString(); }
            }
        }

        /// <summary>
        /// The Tag set on each button in the designer picks the field and the direction.
        /// </summary>
        private void peStartHourUp_Click(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            switch (pe.Tag.ToString())
            {
                case "HUP":
                    UpdateNum("H", "UP");
                    break;
                case "HDOWN":
                    UpdateNum("H", "DOWN");
                    break;
                case "MUP":
                    UpdateNum("M", "UP");
                    break;
                case "MDOWN":
                    UpdateNum("M", "DOWN");
                    break;
            }
        }

        private void peStartHourUp_Paint(object sender, PaintEventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            if (pe == this.peHover)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // A translucent rounded rectangle, inset 2 px on each side with a corner radius of
                // 5, is painted over the arrow image.
                System.Drawing.Drawing2D.GraphicsPath aa = Utilities.CreateRoundedRectanglePath(new Rectangle(2, 2, pe.Width - 4, pe.Height - 4), 5);
                g.FillPath(new SolidBrush(Color.FromArgb(200, 100, 160, 200)), aa);
            }
        }

        private void peStartHourUp_MouseHover(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            // The old button is refreshed as well, so it loses its highlight when the new one
            // gains it.
            PictureEdit tempPe = this.peHover;
            this.peHover = pe;

            if (tempPe != null)
            {
                tempPe.Refresh();
            }
            pe.Refresh();
        }

        private void peStartHourUp_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = this.peHover;
            // Cleared before the refresh, so the repaint sees no hovered button and draws no
            // overlay.
            this.peHover = null;
            if (pe != null)
            {
                pe.Refresh();
            }
        }
    }
}
