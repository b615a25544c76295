using System.Drawing;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// A static text area of a template: its text and font settings, and its place as
    /// percentage strings such as "12.5%".
    /// </summary>
    public sealed class StaticTextEdit
    {
        public string TextID { get; set; }
        public string TextStr { get; set; }
        public Color TextColor { get; set; }
        public string TextFontFamily { get; set; }
        public string TextFont { get; set; }
        public string TextSize { get; set; }
        public bool TextBold { get; set; }
        public bool TextTilt { get; set; }
        public bool TextUnderline { get; set; }
        public string TextAlignment { get; set; }
        public string TextX { get; set; }
        public string TextY { get; set; }
        public string TextWidth { get; set; }
        public string TextHeight { get; set; }
    }
}
