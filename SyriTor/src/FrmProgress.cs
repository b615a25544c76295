using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The small progress window shown while a saved programme's media are loaded. The loader
    /// sets progressBar1.Maximum, then reports each file through backgroundWorker1.ReportProgress
    /// from the UI thread; with no work running, the report moves the bar at once.
    /// </summary>
    public class FrmProgress : Form
    {
        public ProgressBar progressBar1;
        public BackgroundWorker backgroundWorker1;

        public FrmProgress()
        {
            this.progressBar1 = new ProgressBar();
            this.backgroundWorker1 = new BackgroundWorker();
            this.progressBar1.Location = new Point(8, 26);
            this.progressBar1.Size = new Size(334, 21);
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.ClientSize = new Size(350, 72);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar1.Value = e.ProgressPercentage;
            this.progressBar1.Refresh();
        }
    }
}
