/*
 * Shows a borderless, semi-transparent dialog that runs card creation on a BackgroundWorker and
 * reports overall and per-file progress on two bars. Showing the form starts the worker. The
 * worker passes itself, a second never-started worker and its event args to the engine's
 * CreateCard. When the work ends, the returned list becomes a localized summary in Message and the
 * form closes itself. Cancelling, by the button or by closing the window, asks for confirmation,
 * then stops the engine's thread and kills its process; the close and abort flags keep FormClosing
 * from asking again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ChannelWe.Utilities;
using SyriTor.PackageCore;
using System.Diagnostics;

namespace SyriTor
{
    internal partial class CardProgressForm : Form
    {
        /// <summary>
        /// The value held when the form is shown is the one handed to the worker as its argument,
        /// so replacing it through Parameter afterwards does not reach the running job.
        /// </summary>
        private CreateCardParameter m_Parameter = null;
        /// <summary>
        /// Created in the constructor; its thrd and p members are what both cancel paths stop.
        /// </summary>
        private AdPlayListCard3 m_CardEngine = null;
        private string m_Message = null;
        /// <summary>
        /// Set only when the user confirms cancellation through the button; with close it tells
        /// FormClosing not to prompt.
        /// </summary>
        private bool abort = false;
        /// <summary>
        /// Set by RunWorkerCompleted just before it closes the form, so a finished run closes
        /// without a prompt.
        /// </summary>
        private bool close = false;

        #region 成员变量

        //生成卡片所需要的各项参数
        internal CreateCardParameter Parameter
        {
            get { return m_Parameter; }
            set { m_Parameter = value; }
        }

        //生成卡片之后返回的信息
        internal String Message
        {
            get { return m_Message; }
        }

        #endregion

        /// <summary>
        /// bePublish only picks the title: when true, the localized CardProgressForm text is
        /// compared with two known strings to choose a processing caption, and any other text
        /// leaves the title unchanged; when false, that text becomes the title.
        /// </summary>
        internal CardProgressForm(CreateCardParameter parameter, bool bePublish)
        {
            InitializeComponent();
            // 允许后台线程直接访问界面控件
            Control.CheckForIllegalCrossThreadCalls = false;
            // 得到ADPlayListCard3的实例，这个类完成制卡的所有工作
            m_CardEngine = new AdPlayListCard3();
            m_Parameter = parameter;

            hintLabel.Text = MainForm.GetString("CardProgressForm.hintLabel");
            singleFileLabel.Text = MainForm.GetString("CardProgressForm.singleFileLabel");
            // The key is built from the button's Name, giving CreateCardForm.btnCancel.
            btnCancel.Text = MainForm.GetString("CreateCardForm."+btnCancel.Name);

            String msg = MainForm.GetString("CardProgressForm");
            if (bePublish)
            {
                if ("Save to USB".Equals(msg))
                {
                    this.Text = "processing......";
                }
                else if ("制卡".Equals(msg))
                {
                    this.Text = "处理中......";
                }
            }
            else
            {
                this.Text = msg;
            }
        }

        /// <summary>
        /// Changes only the overall bar's maximum; the minimum, value and step stay as
        /// CardProgressForm_Shown set them.
        /// </summary>
        private void SetProgressBarInvokeBackground(int maxValue)
        {
            progressBar.Maximum = maxValue;
        }

        // 显示窗口的同时，启动BackgroundWorker开始制卡
        private void CardProgressForm_Shown(object sender, EventArgs e)
        {
            // 刷新界面，防止界面发白
            Refresh();

            // Both bars use a range of 0 to 100000, and reports are read on that scale: a report
            // of 25000 fills a quarter of a bar.
            progressBar.Value = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = 100000;
            progressBar.Step = 1;

            singleProgressBar.Value = 0;
            singleProgressBar.Minimum = 0;
            singleProgressBar.Maximum = 100000;
            singleProgressBar.Step = 1;

            //触发backgroundWorker的DoWork事件
            backgroundWorker.RunWorkerAsync(m_Parameter);
        }

        // 制卡过程
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This is the form's backgroundWorker; its reports reach
            // backgroundWorker_ProgressChanged on the UI thread, because RunWorkerAsync was called
            // from it.
            BackgroundWorker worker = sender as BackgroundWorker;

            // 创建单文件进度条，并注册相应的事件处理函数，获取单文件制卡的进度
            BackgroundWorker singleWorker = new BackgroundWorker();
            // It is never started with RunWorkerAsync; it only carries per-file progress to
            // singleWorker_ProgressChanged.
            singleWorker.ProgressChanged += new ProgressChangedEventHandler(singleWorker_ProgressChanged);
            singleWorker.WorkerReportsProgress = true;

            //调用制卡函数
            e.Result = m_CardEngine.CreateCard(worker, singleWorker, e);
        }

        /// <summary>
        /// Values above the 100000 maximum are skipped rather than assigned, since
        /// ProgressBar.Value throws when given a value outside its range.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //e.ProgressPercentage正在进行的任务的百分比。
            if (e.ProgressPercentage <= progressBar.Maximum)
            {
                progressBar.Value = e.ProgressPercentage;
            }
        }

        // 制卡完毕，包括制卡被取消以及出现异常的情况
        // 制卡的所有工作都交由PackageCore中的AdPlayListCard3完成
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_Message = "";
            //检查异步操作是否取消
            if (e.Cancelled)
            {
                m_Message = MainForm.GetString("CardProgressForm.Cancel");
            }
                //检查异步操作期间是否引发异常
            else if (e.Error != null)
            {
                m_Message = MainForm.GetString("CardProgressForm.Error");
            }
            else
            {
                m_Message = MainForm.GetString("CardProgressForm.Complete");

                // A completed run is expected to return four strings; any other count, or null,
                // leaves only the Complete text. For example, with result[0] = "a.jpg" and the
                // rest empty, the message is Complete, a blank line, then the Success text naming
                // a.jpg.
                List<string> result = (List<string>)e.Result;
                if (result != null && result.Count == 4)
                {
                    m_Message += Environment.NewLine;
                    // 添加成功
                    if (!String.IsNullOrEmpty(result[0]))
                    {
                        m_Message += Environment.NewLine;
                        m_Message += String.Format(MainForm.GetString("CardProgressForm.Success"), result[0]);
                    }
                    // 还未准备好，不能添加
                    if (!String.IsNullOrEmpty(result[1]))
                    {
                        m_Message += Environment.NewLine;
                        m_Message += String.Format(MainForm.GetString("CardProgressForm.NotReady"), result[1]);
                    }
                    // 图片文件过大
                    if (!String.IsNullOrEmpty(result[2]))
                    {
                        // A capacity error replaces everything built so far, success lines
                        // included, with the Error heading. A copy error below does the same, so
                        // when both are present only the copy error is reported.
                        m_Message = MainForm.GetString("CardProgressForm.Error");
                        m_Message += Environment.NewLine;
                        m_Message += String.Format(MainForm.GetString("CardProgressForm.CapacityError"), result[2]);
                    }
                    // 复制出错
                    if (!String.IsNullOrEmpty(result[3]))
                    {
                        m_Message = MainForm.GetString("CardProgressForm.Error");
                        m_Message += Environment.NewLine;
                        m_Message += String.Format(MainForm.GetString("CardProgressForm.CopyError"), result[3]);
                    }
                }
            }
            close = true;
            // 关闭窗口
            Close();
        }

        private void singleWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The never-started worker reports on the card writer's thread; the bar is set on the form's.
            if (InvokeRequired)
            {
                BeginInvoke(new ProgressChangedEventHandler(singleWorker_ProgressChanged), sender, e);
                return;
            }
            if (e.ProgressPercentage <= singleProgressBar.Maximum)
            {
                singleProgressBar.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// The prompt depends on the engine's static bePublish flag, not on the bePublish argument
        /// given to the constructor.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            String message = "";
            if (AdPlayListCard3.bePublish)
            {
                message = MainForm.GetString("CardProgressForm.CancelPublishMessage");
            }else{
                message = MainForm.GetString("CardProgressForm.CancelMessage");
            }
            
            
            MessageBoxB msbro = new MessageBoxB(message, MainForm.GetString("Tips"), 0);
            if (msbro.ShowDialog() == DialogResult.OK)
            {
                // Set before Close() so FormClosing lets the form close without prompting again.
                // The writer is stopped before its encoder: once the encoder exits, the writer
                // would carry on.
                abort = true;
                m_CardEngine.thrd.Abort();
                m_CardEngine.thrd = null;
                if (m_CardEngine.p != null)
                {
                    // After the engine's own process is killed, every running process named
                    // mencoder is killed and waited for, and any exception from that sweep is
                    // ignored; p is then closed and disposed.
                    m_CardEngine.p.Kill();
                    try
                    {
                        Process[] localByName = Process.GetProcessesByName("mencoder");
                        foreach (Process p in localByName)
                        {
                            p.Kill();
                            p.WaitForExit();
                        }
                    }
                    catch { }

                    m_CardEngine.p.Close();
                    m_CardEngine.p.Dispose();
                    
                }
                btnCancel.Enabled = false;

                m_Message = MainForm.GetString("CardProgressForm.Cancel");

                Close();
            }
        }

        private void CardProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started while the run is still going reaches this prompt. It always
            // uses the plain cancel text, and unlike the button it does not sweep mencoder
            // processes. Declining sets e.Cancel, which keeps the form open and the run going.
            if (!close && !abort)
            {
                MessageBoxB msbro = new MessageBoxB(MainForm.GetString("CardProgressForm.CancelMessage"), MainForm.GetString("Tips"), 1);
                if (msbro.ShowDialog() == DialogResult.OK)
                {
                    m_CardEngine.thrd.Abort();
                    m_CardEngine.thrd = null;
                    if (m_CardEngine.p != null)
                    {
                        m_CardEngine.p.Kill();
                        m_CardEngine.p.Close();
                        m_CardEngine.p.Dispose();
                    }
                    btnCancel.Enabled = false;

                    m_Message = MainForm.GetString("CardProgressForm.Cancel");
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
