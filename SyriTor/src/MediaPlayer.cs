using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace SyriTor
{
    /// <summary>
    /// Gives the programme preview the length of an audio file of an iPoster package. The length
    /// is read with ffprobe, shipped beside the program or found on the PATH; a file it cannot
    /// read has length 0.
    /// </summary>
    public class MediaPlayer
    {
        private string m_File;

        public void Open(string file)
        {
            m_File = file;
        }

        /// <summary>
        /// Length of the opened file in milliseconds.
        /// </summary>
        public double AudioLength
        {
            get
            {
                Process p = new Process();
                p.StartInfo.FileName = SyriTor.PackageCore.Utilities.ToolPath("ffprobe.exe");
                p.StartInfo.Arguments = "-v error -show_entries format=duration -of csv=p=0 \"" + m_File.Replace('\\', Path.DirectorySeparatorChar) + "\"";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.Dispose();
                double seconds;
                double.TryParse(output.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
                return seconds * 1000;
            }
        }

        public void Close()
        {
            m_File = null;
        }
    }
}
