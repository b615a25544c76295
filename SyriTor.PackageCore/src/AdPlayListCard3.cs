/*
 * Probes a media file with ffmpeg, then converts it with mencoder into an Xvid/MP3 file, following
 * progress and completion through the tools' console output. GetMediaInfo runs ffmpeg, and Output
 * parses its stderr lines into mediaTime, videoWidth, mediaBitrate and hasAudio. These fields must
 * be filled before the GetCmd* builders and ExeCommand run, because they choose the encoder
 * options and scale progress. ExeCommand starts mencoder and spins until p_OutputDataReceived sees
 * both stream summaries, timer_Elapsed finds the output drive gone, or the process exits.
 * WriteErrLog appends exception details to a text file next to the executable and swallows its own
 * failures.
 */
using System;
using System.Text;
using System.Threading;
using SyriTor.PackageCore;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SyriTor.PackageCore
{
    public sealed partial class AdPlayListCard3
    {
        private bool hasAudio = false;
        private string m_BufferFolder = "";//本地buffer目录
        /// <summary>
        /// Total duration in whole seconds from ffmpeg's Duration line; it is the divisor for
        /// progress, and zero suppresses reporting.
        /// </summary>
        private int mediaTime;
        /// <summary>
        /// Last whole second read from a mencoder Pos: line, so progress is reported only when the
        /// second changes.
        /// </summary>
        private int mediaTimePast;
        private static int progressValueGrown = 0;
        private int progressValuePer = 0;
        private int mediaFileCount = 0;
        private int mediaCount = 0;
        private int diskCount = 0;
        private System.Timers.Timer timer;
        private bool vCopyError = false;
        /// <summary>
        /// These flags are written on the output-reading thread and read by the loop in ExeCommand,
        /// hence volatile.
        /// </summary>
        private volatile bool vCompleted = false;
        private volatile bool aCompleted = false;
        private int videoWidth;
        /// <summary>
        /// Zero means no kb/s value was parsed, which the command builders treat like a high
        /// bitrate.
        /// </summary>
        private int mediaBitrate = 0;
        public Thread thrd;
        /// <summary>
        /// Holds whichever child process GetMediaInfo or ExeCommand is currently running, and is
        /// set to null after each one finishes.
        /// </summary>
        public Process p;
        /// <summary>
        /// Formats the local time as 14 digits: year, month, day, hour, minute and second with no
        /// separators.
        /// </summary>
        private static string GetDt()
        {
            DateTime dt2 = DateTime.Now;

            string dateStr = string.Format("{0:yyyyMMddHHmmss}", dt2);
            return dateStr;
        }

        private string strTime = "";
        string toolpath_s = Application.StartupPath + @"\SWF2Video\swf2videocmd";
        string toolpath_f = Utilities.ToolPath("ffmpeg");
        string toolpath_m = Utilities.ToolPath("mencoder");
        /// <summary>
        /// Drive root of the output path (for example E:\), taken from the command text in
        /// ExeCommand and polled by timer_Elapsed.
        /// </summary>
        string usbpath = "";
        string cfg_publish_folder = "";
        string NewSW110SchPath = "";
        string plsSize = "";

        /// <summary>
        /// Creates the buffer folder and hides it only when it does not exist yet; the attributes
        /// of an existing folder are left as they are.
        /// </summary>
        public AdPlayListCard3()
        {
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }
        /// <summary>
        /// Only hasAudio is reset here, so width, bitrate and duration keep their previous values
        /// if ffmpeg prints no matching line for this file.
        /// </summary>
        public void GetMediaInfo(string file)
        {
            hasAudio = false;

            p = new Process(); ;
            p.StartInfo.FileName = toolpath_f;
            p.StartInfo.Arguments = ("-i \"" + file + "\"").Replace('\\', Path.DirectorySeparatorChar);
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.ErrorDataReceived += new DataReceivedEventHandler(Output);

            p.Start();
            p.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the redirected stderr to be drained, so
            // all Output calls are done when it returns.
            p.WaitForExit();

            p.Close();
            p.Dispose();
            p = null;
        }

        void Output(object sendProcess, DataReceivedEventArgs output)
        {
            if (!String.IsNullOrEmpty(output.Data))
            {
                // The fixed offsets assume the line is "  Duration: HH:MM:SS..."; for 00:01:30 the
                // result is (0*60+1)*60+30 = 90 seconds.
                if (output.Data.Contains("Duration"))
                {
                    int mediaHH, mediaMM, mediaSS;
                    if (int.TryParse(output.Data.Substring(12, 2), out mediaHH)
                        && int.TryParse(output.Data.Substring(15, 2), out mediaMM)
                        && int.TryParse(output.Data.Substring(18, 2), out mediaSS))
                    {
                        mediaTime = (mediaHH * 60 + mediaMM) * 60 + mediaSS;
                    }
                }
                if (output.Data.Contains("Stream #0.0") || output.Data.Contains("Stream #0:0"))
                {
                    if (output.Data.Contains("Video"))
                    {
                        // The width is the four characters before the last x on the line, so
                        // "1920x1080" gives 1920 and " 720x576" gives " 720", which converts to
                        // 720.
                        int h = output.Data.LastIndexOf("x");

                        videoWidth = Convert.ToInt32(output.Data.Substring(h - 4, 4));

                        if (output.Data.Contains("kb/s"))
                        {
                            // Takes five characters starting six before the last kb/s and cuts
                            // from the first space. For ", 128 kb/s" that yields ", 128", then "
                            // 128", then 128.
                            int j = output.Data.LastIndexOf("kb/s");
                            string bse = output.Data.Substring(j - 6, 5);
                            if (bse.Contains(" "))
                            {
                                bse = bse.Substring(bse.IndexOf(" "));
                            }
                            mediaBitrate = Convert.ToInt32(bse.Trim());
                        }
                    }
                    if (output.Data.Contains("Audio"))
                    {
                        hasAudio = true;
                    }
                }

                // Video and audio may be reported as stream 0.0 or 0.1 (0:0 or 0:1 from newer
                // ffmpeg builds), so both indices are checked the same way.
                if (output.Data.Contains("Stream #0.1") || output.Data.Contains("Stream #0:1"))
                {
                    if (output.Data.Contains("Video"))
                    {
                        int h = output.Data.LastIndexOf("x");

                        videoWidth = Convert.ToInt32(output.Data.Substring(h - 4, 4));

                        if (output.Data.Contains("kb/s"))
                        {
                            int j = output.Data.LastIndexOf("kb/s");
                            string bse = output.Data.Substring(j - 6, 5);
                            if (bse.Contains(" "))
                            {
                                bse = bse.Substring(bse.IndexOf(" "));
                            }
                            mediaBitrate = Convert.ToInt32(bse.Trim());
                        }
                    }
                    if (output.Data.Contains("Audio"))
                    {
                        hasAudio = true;
                    }
                }
            }

        }

        /// <summary>
        /// Expects text built by a GetCmd* method, with the output path last and quoted.
        /// </summary>
        public void ExeCommand(string commandText)
        {
            vCompleted = false;
            aCompleted = false;
            vCopyError = false;
            if (!hasAudio)
            {
                aCompleted = true;
            }

            // LastIndexOf is needed because -oac and -ofps also contain -o; skipping four
            // characters passes over -o, the space and the opening quote.
            string tmpPath = commandText.Substring(commandText.LastIndexOf("-o") + 4).Trim();
            // Keeps everything up to and including the first :\ so that, for example,
            // E:\out\a.avi" becomes E:\.
            usbpath = tmpPath.Substring(0, tmpPath.IndexOf(":\\") + 2).Trim();

            p = new Process(); ;
            p.StartInfo.FileName = toolpath_m;
            p.StartInfo.Arguments = commandText.Replace('\\', Path.DirectorySeparatorChar);
            Console.WriteLine(commandText);
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);

            p.Start();
            p.BeginOutputReadLine();

            // This loop busy-waits on flags set from the output handler and the timer. It ends
            // when both stream summaries appear, the output drive disappears or the encoder exits.
            do
            {
                if (vCompleted && aCompleted)
                {
                    break;
                }
                else if (vCopyError)
                {
                    break;
                }
                else if (p.HasExited)
                {
                    break;
                }

            } while (true);
            // A new delegate for the same method compares equal, so this removes the handler added
            // above.
            p.OutputDataReceived -= new DataReceivedEventHandler(p_OutputDataReceived);

            p.Close();
            p.Dispose();

            // Blocks until every process named mencoder on the machine has exited, not only the
            // one started here.
            foreach (Process process in Process.GetProcessesByName("mencoder"))
            {
                process.WaitForExit();
            }
            p = null;
        }

        /// <summary>
        /// Pos: lines are parsed from index 4 up to the first dot, so "Pos:  45.3s" yields 45.
        /// </summary>
        public void p_OutputDataReceived(object sendProcess, DataReceivedEventArgs output)
        {
            if (!String.IsNullOrEmpty(output.Data))
            {
                if (output.Data.Contains("Pos:"))
                {
                    int bindex = 4;
                    int time = Convert.ToInt32(output.Data.Substring(bindex, output.Data.IndexOf(".") - bindex).Trim());
                    if (time != mediaTimePast)
                    {
                        mediaTimePast = time;
                        // Progress is scaled by 100000 against mediaTime, so half of a 90 second
                        // clip reports 45*100000/90 = 50000. A mediaTime of zero reports nothing.
                        if (mediaTime != 0) singleWorker.ReportProgress(mediaTimePast * 100000 / mediaTime);
                    }
                }
                // mencoder prints these stream summaries when encoding finishes; ExeCommand stops
                // waiting once both have been seen.
                if (output.Data.Contains("Video stream:"))
                {
                    vCompleted = true;
                }
                if (output.Data.Contains("Audio stream:"))
                {
                    aCompleted = true;
                }
            }
        }
        /// <summary>
        /// A bitrate above 5000 kb/s, or an unknown (zero) bitrate, switches to fixed_quant=2.
        /// Otherwise the probed rate is reused, so 1205 gives bitrate=1205.
        /// </summary>
        public string GetCmdText(string ipath, string opath)
        {
            string Cmdtext;
            string xvidencopts = "";
            string vf = " ";
            if (mediaBitrate > 5000 || mediaBitrate == 0)
            {
                xvidencopts = "fixed_quant=2";
            }
            else
            {
                xvidencopts = "bitrate=" + mediaBitrate.ToString();
            }
            // The scale filter is appended to the -vf chain after rotate=1. When no scale is
            // needed, vf is a lone space that separates the chain from -ofps.
            if (videoWidth > 1080)
            {
                vf = ",scale=-2:1080 ";//最大宽度好像不能大于1080
            }
            Cmdtext = " -oac mp3lame -lameopts aq=7:mode=0:vbr=2:q=6 -srate 32000 -vf harddup,rotate=1" + vf + "-ofps 25 -ovc xvid -xvidencopts " + xvidencopts + " \"" + ipath + "\" -o \"" + opath + "\"";
            return Cmdtext;
        }
        /// <summary>
        /// Same encoding options as GetCmdText, but the filter chain is only harddup, with no
        /// rotation and no width limit.
        /// </summary>
        public string GetCmdVideoText(string ipath, string opath)
        {
            string Cmdtext;
            string xvidencopts = "";
            if (mediaBitrate > 5000 || mediaBitrate == 0)
            {
                xvidencopts = "fixed_quant=2";
            }
            else
            {
                xvidencopts = "bitrate=" + mediaBitrate.ToString();
            }
            Cmdtext = " -oac mp3lame -lameopts aq=7:mode=0:vbr=2:q=6 -srate 32000  -vf harddup -ofps 25 -ovc xvid -xvidencopts " + xvidencopts + " \"" + ipath + "\" -o \"" + opath + "\"";
            return Cmdtext;
        }
        /// <summary>
        /// Identical to GetCmdText except that its filter chain applies rotate=2 twice instead of
        /// rotate=1.
        /// </summary>
        public string GetCmdVideoText_1(string ipath, string opath)
        {
            string Cmdtext;
            string xvidencopts = "";
            string vf = " ";
            if (mediaBitrate > 5000 || mediaBitrate == 0)
            {
                xvidencopts = "fixed_quant=2";
            }
            else
            {
                xvidencopts = "bitrate=" + mediaBitrate.ToString();
            }
            if (videoWidth > 1080)
            {
                vf = ",scale=-2:1080 ";//最大宽度好像不能大于1080
            }
            Cmdtext = " -oac mp3lame -lameopts aq=7:mode=0:vbr=2:q=6 -srate 32000 -vf harddup,rotate=2,rotate=2" + vf + "-ofps 25 -ovc xvid -xvidencopts " + xvidencopts + " \"" + ipath + "\" -o \"" + opath + "\"";
            return Cmdtext;
        }

        /// <summary>
        /// Once the drive root is missing, it sets the flag that ends the wait loop in ExeCommand
        /// and stops itself, so the flag is raised only once.
        /// </summary>
        private void timer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            if (!Directory.Exists(usbpath))
            {
                vCopyError = true;
                timer.Stop();
            }
        }
        /// <summary>
        /// Writes date, title, message and stack trace on separate CRLF lines. Any exception raised
        /// while logging is caught and dropped, so callers never see one.
        /// </summary>
        public static void WriteErrLog(string errTitle, Exception ex)
        {
            try
            {
                string FilePath = Application.StartupPath + @"\ErrorLog.txt";
                if (!File.Exists(FilePath))
                {
                    // Close releases the handle from File.Create so that AppendText can open the
                    // same file.
                    File.Create(FilePath).Close();
                }
                StringBuilder content = new StringBuilder();
                content.Append("日期:" + System.DateTime.Now.ToString() + "\r\n");
                content.Append("错误标题:" + errTitle + "\r\n");
                content.Append("错误信息:" + ex.Message + "\r\n");
                content.Append("错误内容:" + ex.StackTrace + "\r\n");
                using (StreamWriter readerSW = File.AppendText(FilePath))
                {
                    readerSW.Write(content);
                    readerSW.Flush();
                    readerSW.Close();
                }
            }
            catch
            {
            }

        }
    }
}
