using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// Inputs for the package tests, made at run time. Paths join with "\" as the product code
    /// does; MONO_IOMAP=all maps them.
    /// </summary>
    internal static class PackageCoreTestFiles
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pc-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder + "\\src");
            return folder;
        }

        internal static BackgroundWorker Worker()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            return worker;
        }

        internal static string Jpeg(string path, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.SteelBlue);
                    g.FillEllipse(Brushes.Orange, 0, 0, width / 2, height / 2);
                }
                bitmap.Save(path.Replace('\\', '/'), ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>
        /// a 2 s test picture with a tone, 160x120 H.264/AAC
        /// </summary>
        internal static string Video(string path)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=160x120:rate=25:duration=2 -f lavfi -i sine=duration=2 -shortest -pix_fmt yuv420p \"" + path.Replace('\\', '/') + "\"");
            info.UseShellExecute = false;
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
            }
            Assert.True(File.Exists(path), "ffmpeg made no " + path);
            return path;
        }

        /// <summary>
        /// the shipped database, copied for one test
        /// </summary>
        internal static string Database(string folder)
        {
            string testDll = new Uri(typeof(PackageCoreTestFiles).Assembly.CodeBase).LocalPath;
            string shipped = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testDll), "../../../../SyriTor/data/SyriTor.db"));
            File.Copy(shipped, folder + "\\SyriTor.db");
            // xunit runs a shadow copy of the assemblies, and Mono looks for the SQLite engine
            // beside the copy of System.Data.SQLite.dll, not beside the build output.
            string engine = Path.Combine(Path.GetDirectoryName(typeof(SQLiteConnection).Assembly.Location), "libe_sqlite3.so");
            if (!File.Exists(engine))
            {
                File.Copy(Path.Combine(Path.GetDirectoryName(testDll), "libe_sqlite3.so"), engine);
            }
            return folder + "\\SyriTor.db";
        }

        private static uint BigEndian(byte[] b, int offset)
        {
            return (uint)(b[offset] << 24 | b[offset + 1] << 16 | b[offset + 2] << 8 | b[offset + 3]);
        }

        /// <summary>
        /// checks a package: its Id, file count, total size and header checksum
        /// </summary>
        internal static void AssertContainer(string file, string id, int fileCount)
        {
            byte[] b = File.ReadAllBytes(file);
            Assert.Equal(id, Encoding.ASCII.GetString(b, 0, 4));
            Assert.Equal(fileCount, b[52] << 8 | b[53]);
            Assert.Equal((uint)b.Length, BigEndian(b, 8));
            uint sum = 0;
            for (int i = 0; i < 92; i++)
            {
                sum += b[i];
            }
            Assert.Equal(sum ^ 0x7EF63352u, BigEndian(b, 92));
        }
    }
}
