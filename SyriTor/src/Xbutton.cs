using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// An area box on the template designer's canvas. Xwidth, Xheight, XlocationX and XlocationY
    /// are its geometry in output pixels (the on-canvas values times the template's proportion).
    /// </summary>
    public class Xbutton : Button
    {
        public int Xwidth { get; set; }
        public int Xheight { get; set; }
        public int XlocationX { get; set; }
        public int XlocationY { get; set; }
        public int Angle { get; set; }
    }
}
