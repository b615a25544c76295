using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// The 50x30 close button in the top-right corner of a borderless form: a cross that lights up
/// under the mouse, and a left click closes the form it sits on. Same pattern as
/// XUC_PreviewClose, close part only. Global namespace, so SyriTor and SyritorUpdate share it.
/// </summary>
public class XUC_UserTemplate_CloseBtn : DevExpress.XtraEditors.XtraUserControl
{
    private bool isCloseHighLight;

    public XUC_UserTemplate_CloseBtn()
    {
        this.Appearance.BackColor = Color.FromArgb(50, 50, 50);
        this.Appearance.Options.UseBackColor = true;
        this.Name = "XUC_UserTemplate_CloseBtn";
        this.Size = new Size(50, 30);
        SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        this.MouseEnter += (s, e) => { isCloseHighLight = true; this.Refresh(); };
        this.MouseLeave += (s, e) => { isCloseHighLight = false; this.Refresh(); };
        this.MouseClick += (s, e) =>
        {
            if (e.Button == MouseButtons.Left && this.FindForm() != null)
            {
                this.FindForm().Close();
            }
        };
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        Graphics g = e.Graphics;
        if (isCloseHighLight)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, this.Width, this.Height), Color.Transparent, Color.Red, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            }
        }
        // The cross is centred: two diagonals 12 px long, 3 px thick.
        using (Pen pen = new Pen(isCloseHighLight ? Color.White : Color.DarkGray, 3f))
        {
            int x = this.Width / 2, y = this.Height / 2;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawLine(pen, x - 6, y - 6, x + 6, y + 6);
            g.DrawLine(pen, x + 6, y - 6, x - 6, y + 6);
        }
    }
}
