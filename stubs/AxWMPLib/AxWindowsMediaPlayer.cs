// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer), which
// exists only on Windows: a plain control that shows which file it would play and whether it is
// playing or stopped. It decodes nothing. Only the members MediaPreview uses are here.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            this.Ctlcontrols = new WMPControls(this);
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public AxHost.State OcxState { get; set; }
        public string uiMode { get; set; }
        public bool fullScreen { get; set; }
        public bool stretchToFit { get; set; }
        public WMPControls Ctlcontrols { get; private set; }

        /// <summary>
        /// The file to play; setting it shows the player ready for it.
        /// </summary>
        public string URL
        {
            get { return url; }
            set { url = value; this.Text = "Ready: " + url; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        public class WMPControls
        {
            private readonly AxWindowsMediaPlayer player;

            internal WMPControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void play() { player.Text = "Playing: " + player.url; }
            public void stop() { player.Text = "Stopped: " + player.url; }
        }
    }
}
