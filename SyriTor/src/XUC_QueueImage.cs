/*
 * Shows one image slot of a queue. An empty slot shows an add graphic; clicking it opens a file
 * picker, loads the chosen picture and records its path in ImagePath and Tag. Once the slot is
 * filled, hovering darkens it and draws a centred play icon and a delete icon at the top right. A
 * left click while hovered sets DelOrPlay by hit-testing those two areas, then raises
 * UserControlPeMouseClick. beAddImage tells the empty and filled states apart, and DeleteImage and
 * SetImage let the owner switch between them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SyriTor.Properties;
using SyriTor.PackageCore;
using Res = SyriTor.Properties.Resources;

namespace SyriTor
{
    /// <summary>
    /// 图片指标类
    /// </summary>
    public partial class XUC_QueueImage : UserControl
    {
        #region fields
        /// <summary>
        /// The hovered picture box, or null; the paint handler draws the overlay only for it, and
        /// clicks on a filled slot count only while it is set.
        /// </summary>
        private PictureBox peHover = null;
        private bool beAddImage = false;
        /// <summary>
        /// Read by the UserControlPeMouseClick handler: 0 for the delete icon, 1 for the play icon,
        /// 9 elsewhere; it starts at 2, which a click never sets.
        /// </summary>
        private int _DelOrPlay = 2;
        private string _imagePath = "";
        #endregion

        #region property
        public int DelOrPlay
        {
            get { return _DelOrPlay; }
            set { _DelOrPlay = value; }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; }
        }
        #endregion

        #region event

        /// <summary>
        /// 点击已添加的图片时触发的事件
        /// </summary>
        public event peMouseClickHandel UserControlPeMouseClick;

        #endregion

        #region delege
        public delegate void peMouseClickHandel(object sender, EventArgs e);
        #endregion

        public XUC_QueueImage()
        {
            InitializeComponent();
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (!beAddImage)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "All Picture(*.jpg;*.jpeg;*.bmp;*.png)|*.jpg;*.jpeg;*.bmp;*.png";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    pictureBox1.BackgroundImage = Image.FromFile(openFileDialog.FileName);
                    pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;

                    _imagePath = openFileDialog.FileName;
                    this.Tag = openFileDialog.FileName;

                    // The number is assigned, and QueueImage.Add called, only while the label is
                    // empty or the shared count is zero, so refilling a slot after DeleteImage
                    // keeps its old number. For example, with a count of 3 and an empty label the
                    // slot shows 4.
                    if (label1.Text == "" || Utilities.QueueImageCount == 0)
                    {
                        label1.Text = (Utilities.QueueImageCount + 1).ToString();
                        QueueImage.Add();
                    }
                    beAddImage = true;
                }
            }
            else
            {
                PictureBox pb = sender as PictureBox;

                if (e.Button == MouseButtons.Left && pb == peHover)
                {
                    // The hit areas match what pictureBox1_Paint draws. For the 162 by 92 box, the
                    // delete area spans x 140 to 160 and y 2 to 22, and the play area spans x 61
                    // to 101 and y 26 to 66. The bounds are exclusive, so a click exactly on an
                    // edge counts as elsewhere.
                    int dele_rectangle_X_start = pb.Width - 20 - 2;
                    int dele_rectangle_Y_start = 2;
                    int dele_rectangle_X_end = dele_rectangle_X_start + 20;
                    int dele_rectangle_Y_end = dele_rectangle_Y_start + 20;

                    int play_rectangle_X_start = (pb.Width - 40) / 2;
                    int play_rectangle_Y_start = (pb.Height - 40) / 2;
                    int play_rectangle_X_end = play_rectangle_X_start + 40;
                    int play_rectangle_Y_end = play_rectangle_Y_start + 40;

                    if (dele_rectangle_X_start < e.X && e.X < dele_rectangle_X_end && dele_rectangle_Y_start < e.Y && e.Y < dele_rectangle_Y_end)
                    {
                        _DelOrPlay = 0;
                    }
                    else if (play_rectangle_X_start < e.X && e.X < play_rectangle_X_end && play_rectangle_Y_start < e.Y && e.Y < play_rectangle_Y_end)
                    {
                        _DelOrPlay = 1;
                    }
                    else
                    {
                        _DelOrPlay = 9;
                    }

                    // Raised without a null check, so a handler must be attached before a filled
                    // slot is clicked.
                    UserControlPeMouseClick(this, new EventArgs());
                }
            }
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            if (beAddImage)
            {
                PictureBox pb = sender as PictureBox;

                // The previous box is repainted to remove its overlay, then the new one is
                // repainted to draw it.
                PictureBox pePrev = peHover;
                peHover = pb;

                if (pePrev != null)
                { pePrev.Refresh(); }

                pb.Refresh();
            }
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            Graphics graphics = e.Graphics;

            if (pb == peHover)
            {
                int tempX = (pb.Width - 40) / 2;
                int tempY = (pb.Height - 40) / 2;

                // A black fill at alpha 100 darkens the picture before the icons are drawn on top.
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pb.Width - 1, pb.Height - 1));
                graphics.DrawImage(Res.maskPlay, new Rectangle(new Point(tempX, tempY), new Size(40, 40)));
                graphics.DrawImage(Res.proDel, new Point(pb.Width - 20 - 2, 2));
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pePrev = peHover;

            peHover = null;
            if (pePrev != null)
            { pePrev.Refresh(); }
        }

        /// <summary>
        /// Shows the add graphic again; ImagePath, Tag, the number label and the Stretch layout
        /// keep their values.
        /// </summary>
        public void DeleteImage()
        {
            beAddImage = false;
            pictureBox1.BackgroundImage = Res.loopAdd;
        }
        /// <summary>
        /// Fills the slot and sets its number directly, without a file picker or a QueueImage.Add
        /// call; ImagePath and Tag are not updated.
        /// </summary>
        public void SetImage(string imagePath, int index)
        {
            beAddImage = true;
            pictureBox1.BackgroundImage = Image.FromFile(imagePath);
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            label1.Text = index.ToString();
        }
    }
}
