using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Drags a borderless form by its missing caption: ReleaseCapture, then SendMessage with
/// WM_SYSCOMMAND and SC_MOVE | HTCAPTION (0xF012). Where user32 is missing (Mono on Linux) the
/// move loop is done here: the form follows the mouse while the left button is held.
/// Global namespace, so SyriTor and SyritorUpdate share this one file.
/// </summary>
public static class win32
{
    public const int WM_SYSCOMMAND = 0x0112;
    public const int SC_MOVE = 0xF010;
    public const int HTCAPTION = 0x0002;

    [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
    private static extern bool NativeReleaseCapture();

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    /// <summary>Set once a user32 call has thrown; the drag is then done in managed code.</summary>
    private static bool noUser32 = Environment.OSVersion.Platform == PlatformID.Unix;

    public static bool ReleaseCapture()
    {
        if (!noUser32)
        {
            try { return NativeReleaseCapture(); }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { noUser32 = true; }
        }
        return false;
    }

    public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
    {
        if (!noUser32)
        {
            try { return (int)NativeSendMessage(hWnd, msg, wParam, lParam); }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { noUser32 = true; }
        }
        Control c = Control.FromHandle(hWnd);
        Form form = c as Form ?? (c == null ? null : c.FindForm());
        if (msg != WM_SYSCOMMAND || (wParam & 0xFFF0) != SC_MOVE || form == null)
        {
            return 0;
        }
        Point start = Cursor.Position, origin = form.Location;
        while (Control.MouseButtons == MouseButtons.Left && !form.IsDisposed)
        {
            form.Location = new Point(origin.X + Cursor.Position.X - start.X, origin.Y + Cursor.Position.Y - start.Y);
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return 0;
    }
}
