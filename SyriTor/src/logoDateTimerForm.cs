using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The programme preview's top layer: a borderless see-through form over the page that shows
    /// the logo and a live date and time, placed by the preview in screen pixels. The date and
    /// time styles are the template's ("1" to "5" and "1" to "4"), as the step 2 canvas shows them.
    /// </summary>
    public class logoDateTimerForm : Form
    {
        private static logoDateTimerForm m_Instance = null;

        public Label dateLabel;
        public Label timeLabel;
        public PictureBox pictureBox1;
        public bool isDateVisable;
        public bool isTimeVisable;

        private string m_DateStyle = "1";
        private string m_TimeStyle = "1";
        private Timer timer1;

        public logoDateTimerForm()
        {
            this.dateLabel = new ClockLabel();
            this.timeLabel = new ClockLabel();
            this.pictureBox1 = new PictureBox();
            this.timer1 = new Timer();
            this.dateLabel.BackColor = Color.Transparent;
            this.timeLabel.BackColor = Color.Transparent;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.timeLabel);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.TransparencyKey = SystemColors.Control;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "logoDateTimerForm";
            this.timer1.Start();
        }

        /// <summary>
        /// Creates the form, or reuses the live one: the logo (none for an empty path) at
        /// left, top, width x height, and the date and time labels shown as asked.
        /// </summary>
        public static logoDateTimerForm instance(string logoPath, int top, int left, int width, int height, bool dateOn, bool timeOn)
        {
            if (m_Instance == null || m_Instance.IsDisposed)
            {
                m_Instance = new logoDateTimerForm();
            }
            m_Instance.pictureBox1.Bounds = new Rectangle(left, top, width, height);
            m_Instance.pictureBox1.Image = File.Exists(logoPath) ? Image.FromFile(logoPath) : null;
            m_Instance.pictureBox1.Visible = m_Instance.pictureBox1.Image != null;
            m_Instance.isDateVisable = dateOn;
            m_Instance.isTimeVisable = timeOn;
            m_Instance.timer1_Tick(null, EventArgs.Empty);
            return m_Instance;
        }

        public void SetDateTimeStyle(string dateStyle, string timeStyle)
        {
            m_DateStyle = dateStyle;
            m_TimeStyle = timeStyle;
            timer1_Tick(null, EventArgs.Empty);
        }

        /// <summary>
        /// Draws its line even where the preview makes it taller than the label; Mono's Label
        /// would then draw nothing.
        /// </summary>
        private class ClockLabel : Label
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.DrawString(this.Text, this.Font, brush, 0, 0);
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            string date = now.ToShortDateString();
            switch (m_DateStyle)
            {
                case "1": date = now.ToString("yyyy-MM-dd"); break;
                case "2": date = now.ToString("yyyy年MM月dd日"); break;
                case "3": date = now.ToString("yyyy年MM月dd日") + " " + now.DayOfWeek.ToString(); break;
                case "4": date = now.ToString("yyyy/MM/dd"); break;
                case "5": date = now.ToString("MM/dd/yyyy"); break;
            }
            string time = now.ToShortTimeString();
            string half = now.Hour < 12 ? "AM " : "PM ";
            switch (m_TimeStyle)
            {
                case "1": time = now.ToString("HH:mm:ss"); break;
                case "2": time = now.ToString("HH:mm"); break;
                case "3": time = half + now.ToString("hh:mm"); break;
                case "4": time = half + now.ToString("hh:mm:ss"); break;
            }
            this.dateLabel.Text = date;
            this.timeLabel.Text = time;
            this.dateLabel.Visible = isDateVisable;
            this.timeLabel.Visible = isTimeVisable;
            // The form keeps only the shown logo and labels, so it never covers the preview's
            // title bar where TransparencyKey is not honoured (Mono).
            Region region = new Region(Rectangle.Empty);
            foreach (Control c in this.Controls)
            {
                if (c.Visible)
                {
                    region.Union(c.Bounds);
                }
            }
            this.Region = region;
        }
    }
}
