using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// One resolution in ResolutionSelect: a check box picture and the resolution text. Tag holds
    /// the check state ("1" or 1 checked, anything else unchecked); a left click toggles it.
    /// </summary>
    public class XUC_ResolutionSelect : DevExpress.XtraEditors.XtraUserControl
    {
        public string Resolution { get; set; }

        public XUC_ResolutionSelect()
        {
            this.Size = new Size(86, 39);
            this.Tag = "0";
            this.DoubleBuffered = true;
            this.MouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.Tag = IsChecked ? "0" : "1";
                    this.Refresh();
                }
            };
        }

        private bool IsChecked
        {
            get { return this.Tag != null && this.Tag.ToString() == "1"; }
        }

        public void SetText(string text)
        {
            this.Resolution = text;
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(IsChecked ? Properties.Resources.checkTrue : Properties.Resources.checkFalse, 0, (this.Height - 20) / 2, 20, 20);
            TextRenderer.DrawText(e.Graphics, this.Resolution, this.Font, new Rectangle(22, 0, this.Width - 22, this.Height), Color.FromArgb(75, 75, 75), TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
        }
    }
}
