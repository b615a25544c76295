using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The splash window: Program shows it before the main window is built, and MainForm_Load
    /// closes it once every page has applied its language.
    /// </summary>
    public static class Splasher
    {
        private static Form m_SplashForm;

        public static void Show()
        {
            if (m_SplashForm != null)
            {
                return;
            }
            m_SplashForm = new Form();
            m_SplashForm.FormBorderStyle = FormBorderStyle.None;
            m_SplashForm.StartPosition = FormStartPosition.CenterScreen;
            m_SplashForm.ShowInTaskbar = false;
            m_SplashForm.TopMost = true;
            m_SplashForm.Text = "SyriTor";
            m_SplashForm.BackColor = Color.FromArgb(244, 244, 244);
            m_SplashForm.BackgroundImage = Properties.Resources.syritor;
            m_SplashForm.BackgroundImageLayout = ImageLayout.Center;
            m_SplashForm.ClientSize = new Size(Properties.Resources.syritor.Width + 80, Properties.Resources.syritor.Height + 80);
            m_SplashForm.Show();
            // The main window is built on this thread before its message loop runs, so the splash
            // is painted now.
            m_SplashForm.Refresh();
        }

        public static void Close()
        {
            if (m_SplashForm == null)
            {
                return;
            }
            m_SplashForm.Close();
            m_SplashForm.Dispose();
            m_SplashForm = null;
        }
    }
}
