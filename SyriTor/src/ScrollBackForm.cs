using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The ticker's band in the programme preview: a borderless form in the ticker's background
    /// colour and transparency. The ScrollTitle that draws the text is owned by it and sits on
    /// top. Like ScrollTitle there is one shared form.
    /// </summary>
    public class ScrollBackForm : Form
    {
        private static ScrollBackForm instance = null;

        public ScrollBackForm()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ScrollBackForm";
        }

        /// <summary>
        /// Creates the form, or reuses the live one, at point + thisPoint (the preview's location
        /// plus the band's place in it), width x height, in backColor at opacity 0 to 1.
        /// </summary>
        public static ScrollBackForm Instance(Point point, double opacity, Color backColor, Point thisPoint, int width, int height)
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new ScrollBackForm();
            }
            instance.Location = new Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
            instance.Width = width;
            instance.Height = height;
            instance.BackColor = backColor;
            instance.Opacity = opacity;
            return instance;
        }
    }
}
