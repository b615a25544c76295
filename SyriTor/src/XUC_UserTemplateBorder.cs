using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The 48 px title bar of the borderless template designer (UserTemplate): dragging it moves
    /// the form, and the close button in its right corner closes the form.
    /// </summary>
    public class XUC_UserTemplateBorder : DevExpress.XtraEditors.XtraUserControl
    {
        public XUC_UserTemplateBorder()
        {
            this.Size = new Size(1024, 48);
            // UserTemplate sets AutoSize; the bar keeps its 48 px instead of shrinking to its
            // close button.
            this.MinimumSize = new Size(0, 48);
            XUC_UserTemplate_CloseBtn closeBtn = new XUC_UserTemplate_CloseBtn();
            closeBtn.Location = new Point(this.Width - closeBtn.Width - 2, 0);
            closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Controls.Add(closeBtn);
            this.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && this.FindForm() != null)
                {
                    win32.ReleaseCapture();
                    win32.SendMessage(this.FindForm().Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
                }
            };
        }
    }
}
