using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The template designer's tool column: one icon per area type, 60 px apart, each a PictureBox
    /// whose Tag is its key (Bgd, Video, Image, Text, Logo, Date, Time, StaticText).
    /// </summary>
    public class XUC_Ctrl : DevExpress.XtraEditors.XtraUserControl
    {
        private static readonly string[] Keys = { "Bgd", "Video", "Image", "Text", "Logo", "Date", "Time", "StaticText" };

        public XUC_Ctrl()
        {
            Image[] icons = { Properties.Resources.icon_bgd, Properties.Resources.icon_video, Properties.Resources.icon_img, Properties.Resources.icon_scrolltext,
                              Properties.Resources.icon_logo, Properties.Resources.icon_date, Properties.Resources.icon_time, Properties.Resources.icon_statictext };
            this.BackColor = Color.Transparent;
            this.Size = new Size(112, 60 * Keys.Length);
            for (int i = 0; i < Keys.Length; i++)
            {
                this.Controls.Add(new PictureBox { Tag = Keys[i], Image = icons[i], Location = new Point(0, 60 * i), Size = new Size(112, 56), SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Transparent, Cursor = Cursors.Hand });
            }
        }

        private PictureBox GetIcon(string key)
        {
            foreach (PictureBox pb in this.Controls)
            {
                if (key == (string)pb.Tag)
                {
                    return pb;
                }
            }
            return null;
        }

        public void SetIconClickEvent(string key, MouseEventHandler handler)
        {
            GetIcon(key).MouseClick += handler;
        }

        /// <summary>A key that names no icon (e.g. "Image2") changes nothing.</summary>
        public void SetIconImage(Image image, string key)
        {
            PictureBox pb = GetIcon(key);
            if (pb != null)
            {
                pb.Image = image;
            }
        }

        public void SetIconImageEnable(string key, bool enable)
        {
            PictureBox pb = GetIcon(key);
            if (pb != null)
            {
                pb.Enabled = enable;
            }
        }
    }
}
