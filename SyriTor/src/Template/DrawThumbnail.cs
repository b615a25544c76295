using System.Drawing;
using System.Windows.Forms;
using SyriTor.Template;

namespace GDIPlusTest
{
    /// <summary>
    /// Draws the template designer's canvas as a picture of its size: the background picture or
    /// colour, then each area (from AnalysisControls) back to front, filled with its colour and
    /// picture and framed; with drawNames each area also shows its name.
    /// </summary>
    class DrawThumbnail
    {
        private readonly Control canvas;
        private readonly AnalysisControls areas;
        private readonly bool drawNames;

        internal DrawThumbnail(Control canvas, AnalysisControls areas, bool drawNames)
        {
            this.canvas = canvas;
            this.areas = areas;
            this.drawNames = drawNames;
        }

        public Image Todraw()
        {
            Bitmap bitmap = new Bitmap(canvas.Width, canvas.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(canvas.BackColor);
                if (canvas.BackgroundImage != null)
                {
                    g.DrawImage(canvas.BackgroundImage, 0, 0, canvas.Width, canvas.Height);
                }
                // ListControl follows the child order, whose first entry is the frontmost.
                for (int i = areas.ListControl.Count - 1; i >= 0; i--)
                {
                    object[] area = areas.ListControl[i];
                    Rectangle r = new Rectangle(int.Parse((string)area[2]), int.Parse((string)area[3]), int.Parse((string)area[1]), int.Parse((string)area[0]));
                    using (SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml((string)area[10])))
                    {
                        g.FillRectangle(brush, r);
                    }
                    if (area[7] != null)
                    {
                        g.DrawImage((Image)area[7], r);
                    }
                    g.DrawRectangle(Pens.White, r.X, r.Y, r.Width - 1, r.Height - 1);
                    if (drawNames)
                    {
                        TextRenderer.DrawText(g, (string)area[6], SystemFonts.DefaultFont, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
                    }
                }
            }
            return bitmap;
        }
    }
}
