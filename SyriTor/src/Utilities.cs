using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Security.Principal;
using System.Net;
using SyriTor.PackageCore;
using ChannelWe.Utilities.Logger;
using System.IO.Ports;

namespace SyriTor
{
    /// <summary>
    /// Has only static members, so every field below is one process-wide value shared by all
    /// callers rather than per-instance state.
    /// </summary>
    class Utilities
    {
        /// <summary>
        /// 播控启动标识
        /// </summary>
        public static int m_hSplashWnd = 0;
        /// <summary>
        /// 检测是否已经注册
        /// </summary>
        public static bool BeRegister = false;
        /// <summary>
        /// 排队图片的张数（QueueImage 窗口维护）
        /// </summary>
        public static int QueueImageCount = 0;
        /// <summary>
        /// 播出方式：循环播出，定时播出
        /// </summary>
        public enum PlayModel
        {
            LoopModel,              //循环播出
            TimerModel              //定时播出
        }

        /// <summary>
        /// 播出方式：默认循环播出
        /// </summary>
        public static PlayModel playModel = PlayModel.LoopModel;

        
        /// <summary>
        /// 采集资源数据
        /// </summary>
        public static DataSet dsLoop = null;

        /// <summary>
        /// 横屏下场景宽度缩放比例
        /// </summary>
        public static double scheduleWidthScale = 1.0;
        /// <summary>
        /// 横屏下场景高度的缩放比例
        /// </summary>
        public static double scheduleHeightScale = 1.0;
        /// <summary>
        /// 服务器端版本号
        /// </summary>
        public static string server_version = null;
        /// <summary>
        /// 横向分辨率
        /// </summary>
        public static List<string> HResolution = new List<string>() { "1920*1080", "1366*768", "1280*720", "2048*1536", "1024*768" };
        /// <summary>
        /// 纵向分辨率
        /// </summary>
        public static List<string> VResolution = new List<string>() {"1080*1920", "768*1366","720*1280","1536*2048" , "768*1024" };
        /// <summary>
        /// 屏幕大小缩放比例
        /// </summary>
        public static string ScreenScale = "16:9";

        /// <summary>
        /// 屏幕选择分辨率
        /// </summary>
        public static string SelectResolution = "All";

        /// <summary>
        /// Parses the text of any object by removing the decimal point, parsing the digits as a
        /// whole number with double.Parse, and dividing by ten once per character after the first
        /// dot. The dot therefore never reaches the current culture's number format. For "12.5" the
        /// dot sits at index 2 of four characters, so one division turns 125 into 12.5, while "7"
        /// goes straight to double.Parse. Null input throws at ToString, and text that double.Parse
        /// rejects also throws.
        /// </summary>
        public static double ConvertStringToDouble(object str)
        {
            double result = 0;
            // Converts whatever object it receives to text first, so both numeric values and
            // strings such as grid cell contents are accepted.
            string str_temp = str.ToString();
            if (str_temp.Contains("."))
            {
                int length = str_temp.Length;
                int index = str_temp.IndexOf(".");
                // Counts the characters after the first dot, which sets how many times the result
                // is divided by ten below.
                int temp = length - (index + 1);

                // Removes every dot, so the remaining characters parse as an integer-valued double
                // before scaling.
                string str_new = str_temp.Replace(".", "");
                result = double.Parse(str_new);

                for (int i = 1; i <= temp; i++)
                {
                    result = result / 10;
                }
            }
            else
            {
                result = double.Parse(str_temp);
            }

            return result;
        }


        /// <summary>
        /// 创建圆角矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        /// <returns></returns>
        public static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            // Traces the outline clockwise from the top-left corner, with each corner a quarter
            // arc in a box twice the radius wide set into that corner. GDI+ joins each new segment
            // to the end of the previous one, so the lines only need to run roughly between the
            // arcs. For rect (0,0,100,40) with radius 5, the corner boxes sit at (0,0), (90,0),
            // (90,30) and (0,30), each 10 by 10.
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            // Closing the figure joins the last point back to the start of the first arc, which
            // gives one closed area for filling or for building a Region.
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// 创建底部为圆角矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        /// <returns></returns>
        public static GraphicsPath CreateBottomRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            // Keeps the top edge and the upper part of both sides straight, rounds only the two
            // bottom corners with arcs twice the radius across, and runs the left side back up to
            // the square top-left corner.
            roundedRect.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
            roundedRect.AddLine(rect.Right, rect.Y, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// 创建顶部为圆角矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        /// <returns></returns>
        public static GraphicsPath CreateTopRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            // Mirrors the bottom variant: arcs round the two top corners, and straight right,
            // bottom and left edges leave the lower corners square.
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Bottom);
            roundedRect.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
            roundedRect.AddLine(rect.X, rect.Bottom, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// 创建USBT为圆角矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        /// <returns></returns>
        public static GraphicsPath CreateTopUSBTPath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            // Builds only the top band: the top-left arc, the top edge and the top-right arc.
            // CloseFigure then draws a straight line from the right arc's end at Y plus radius
            // back to the left arc's start at the same height. The result is a cap one radius tall
            // and as wide as rect, whatever height rect has.
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// Outlines the full shape from CreateRoundedRectanglePath with the caller's pen. The using
        /// block disposes the path right after drawing, while the pen and Graphics stay with the
        /// caller.
        /// </summary>
        public static void DrawRoundRectangle(Graphics g, Pen pen, Rectangle rect, int cornerRadius)
        {
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Fills the same shape DrawRoundRectangle outlines, so passing the same rect and radius to
        /// both gives a body and border that line up.
        /// </summary>
        public static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int cornerRadius)
        {
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// 设置平台画布的样式
        /// </summary>
        /// <param name="pc"></param>
        public static void SetPanelMainStyle(PanelControl pc)
        {
            // Starting from an emptied Region and uniting the path leaves exactly the rounded
            // area, radius 5, as the control's visible region. The shape is computed from the
            // control's size at call time, so after a resize the old clip stays until this method
            // runs again.
            Region region = new Region();
            region.MakeEmpty();
            GraphicsPath pgup = CreateRoundedRectanglePath(new Rectangle(0, 0, pc.Width, pc.Height), 5);
            region.Union(pgup);
            pc.Region = region;

        }

        /// <summary>
        /// 画平台画布的效果
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="g"></param>
        public static void DrawPanel(PanelControl pc, Graphics g)
        {
            // Antialiasing is switched on first so the rounded outlines drawn below come out
            // smooth.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // A light line one pixel below the top edge spans the full panel width.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, pc.Width, 1);

            // The dark outline uses width minus one and height minus two so its right and bottom
            // strokes fall on visible pixels. The lighter path starts one pixel above and left of
            // the panel, with a larger size and a radius of 6, so it runs outside the dark
            // outline.
            g.DrawPath(new Pen(Color.DarkGray), CreateRoundedRectanglePath(new Rectangle(0, 0, pc.Width - 1, pc.Height - 2), 5));
            g.DrawPath(new Pen(Color.LightGray), CreateRoundedRectanglePath(new Rectangle(-1, -1, pc.Width + 3, pc.Height), 6));
        }

        /// <summary>
        /// 根据绝对路径获取文件名和扩展名，不显示文件完整路径
        /// </summary>
        /// <param name="fullyQualifedName"></param>
        /// <returns></returns>
        public static string RemovePath(string fullyQualifedName)
        {
            // Without a backslash (or slash, as Mono's paths have) the input is returned whole, and
            // a trailing one gives an empty string. Null throws.
            int index = fullyQualifedName.LastIndexOfAny(new char[] { '\\', '/' });
            // For C:\clips\intro.mp4 the last separator is at index 8, so the method returns
            // intro.mp4.
            if (index == -1 || index + 1 > fullyQualifedName.Length)
            {
                return fullyQualifedName;
            }
            else
            {
                return fullyQualifedName.Substring(index + 1);
            }
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileName(string fullPath)
        {
            int i = -1;

            // Null or empty input yields an empty string instead of throwing.
            if (string.IsNullOrEmpty(fullPath))
            {
                return string.Empty;
            }

            // Unlike RemovePath, a path without a backslash or slash gives an empty string here.
            i = fullPath.LastIndexOfAny(new char[] { '\\', '/' });
            // For D:/media/logo.png the last separator is a forward slash, and the result is
            // logo.png.
            if (i < 0 || i + 1 > fullPath.Length)
            {
                return string.Empty;
            }
            else
            {
                return fullPath.Substring(i + 1);
            }
        }


        /// <summary>
        /// 获取文件的路径
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string GetFilePath(string fullPath)
        {
            int i = -1;

            // Only backslashes count here, unlike GetFileName and RemovePath, so a path written
            // with forward slashes alone gives an empty string.
            if (string.IsNullOrEmpty(fullPath))
            {
                return string.Empty;
            }

            // The directory comes back without a trailing separator: C:\clips\intro.mp4 gives
            // C:\clips, and a name with no backslash gives an empty string.
            i = fullPath.LastIndexOf("\\");
            if (i < 0 || i + 1 > fullPath.Length)
            {
                return string.Empty;
            }
            else
            {
                return fullPath.Substring(0, i);
            }
        }

        /// <summary>
        /// 获取媒体文件的第一帧
        /// </summary>
        /// <param name="imageFile"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rotateType"></param>
        /// <returns></returns>
        public static Image GetPreviewImage(String imageFile, int width, int height, RotateFlipType rotateType)
        {
            // Produces a thumbnail that keeps the source aspect ratio, trying three sources in
            // turn: the file decoded as a GDI+ image, a frame ffmpeg extracts into a JPEG cache,
            // and the file's shell icon. A missing file returns null at once. Any later exception
            // is logged through MainForm.m_Logger and also returns null, so callers must handle a
            // null image.
            try
            {
                if (!File.Exists(imageFile)) //判断文件是否存在
                {
                    return null;
                }

                Image sourceImage;
                try
                {
                    // Files GDI+ cannot decode, such as video files, throw here and switch to the
                    // frame-extraction path.
                    sourceImage = Image.FromFile(imageFile.Replace('\\', Path.DirectorySeparatorChar));       //获取原图

                }
                catch 
                {
                    // Extracted frames are cached under buffer\image beside the executable, named
                    // after the source file name with image.jpg appended, so a later request for
                    // the same file skips ffmpeg.
                    string strFile = Application.StartupPath + "\\buffer\\image\\";
                    if (!Directory.Exists(strFile))
                    {
                        Directory.CreateDirectory(strFile);
                    }
                    string imagePath = strFile+Utilities.GetFileName(imageFile)+"image.jpg";
                    if (!File.Exists(imagePath))
                    {
                        // ffmpeg is located through SyriTor.PackageCore.Utilities.ToolPath and
                        // asked for one 320x240 MJPEG frame three seconds in, with audio off, best
                        // quality and -y to overwrite. RunProcess blocks until ffmpeg exits, and
                        // if no file appears the load below throws and the icon fallback takes
                        // over.
                        string avconvsExe = SyriTor.PackageCore.Utilities.ToolPath("ffmpeg.exe");
                        RunProcess(avconvsExe,
                            ("-i \"" + imageFile
                            + "\" -y -ss 00:00:03 -vframes 1 -s 320x240 -an -q:v 1 -f mjpeg "
                            + "\"" + imagePath
                            + "\"").Replace('\\', Path.DirectorySeparatorChar));
                    }
                    try
                    {
                        sourceImage = Image.FromFile(imagePath.Replace('\\', Path.DirectorySeparatorChar));
                    }
                    catch
                    {
                        // As the last fallback, the shell icon for the file is turned into a
                        // bitmap so the same resizing code below applies to it.
                        System.Drawing.Icon image = GetSystemIcon.GetIconByFileName(imageFile);
                        sourceImage = image.ToBitmap();
                        
                    }

                }
                
      
                int srcHeight = sourceImage.Height;
                int srcWidth = sourceImage.Width;
                int newHeight = height;
                int newWidth = width;

                // The longer source side is fitted to its matching target side and the other side
                // is scaled with integer arithmetic. A 640x480 source with width 160 and height
                // 120 gets height 160*480/640 = 120. A 480x640 portrait source gets width
                // 120*480/640 = 90. Square sources take the landscape branch.
                if (srcHeight > srcWidth)
                    newWidth = (newHeight * srcWidth) / srcHeight;
                else
                    newHeight = (newWidth * srcHeight) / srcWidth;

                // The callback and data arguments are null and IntPtr.Zero. The source is disposed
                // right after, which releases the lock Image.FromFile holds on its file.
                Image thumbnail = sourceImage.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);

                sourceImage.Dispose();

                sourceImage = null;

                return thumbnail;
            }
            catch (Exception ex)
            {

                // Records the path, requested size and exception text at Info level, then returns
                // null, so callers never see the exception.
                MainForm.m_Logger.Log(Level.Info, "image***********************" + imageFile.ToString());
                MainForm.m_Logger.Log(Level.Info, "width***********************" + width.ToString());
                MainForm.m_Logger.Log(Level.Info, "height***********************" + height.ToString());
                MainForm.m_Logger.Log(Level.Info, "rotateType***********************" + rotateType.ToString());
                MainForm.m_Logger.Log(Level.Info, imageFile.ToString());
                MainForm.m_Logger.Log(Level.Info, ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// 直接启动程序并等待结束
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="arguments"></param>
        private static void RunProcess(string fileName, string arguments)
        {
            // Runs the tool directly, with no shell, no console window and no output redirection,
            // and blocks the calling thread until it exits. Start failures such as a missing
            // executable are swallowed, so the caller learns of failure only when the expected
            // output file is missing.
            var p = new System.Diagnostics.Process();
            p.StartInfo.FileName = fileName;
            p.StartInfo.Arguments = arguments;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            try
            {
                p.Start();
                p.WaitForExit();
                p.Close();
                p = null;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 输出字符串命令行
        /// </summary>
        /// <param name="commandText"></param>
        public static void ExeCommand(String commandText)
        {
            // Runs the command text in cmd.exe by writing it to redirected standard input,
            // followed by exit so the shell ends after running it.
            var p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            try
            {
                p.Start();
                p.StandardInput.WriteLine(commandText);
                p.StandardInput.WriteLine("exit");
                // Reading standard output to the end before WaitForExit keeps the child from
                // stalling on a full output pipe. The text is discarded and exceptions are
                // swallowed, so callers get neither the output nor an error.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.Close();
                p = null;
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// 文件保存对话框
        /// </summary>
        /// <returns></returns>
        public static string SaveFileDialog(string filter, string initialFolderKey, string name)
        {
            // Returns the chosen path, or an empty string when the user cancels or showing the
            // dialog throws.
            string fileName = string.Empty;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = name;
            saveFileDialog.Filter = filter;
            saveFileDialog.AddExtension = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.OverwritePrompt = true;
            // The starting folder comes from MainForm's stored last directory for this key,
            // falling back to the user's Documents folder when that directory no longer exists.
            string directory = MainForm.GetLastDirectory(initialFolderKey);
            if (Directory.Exists(directory))
            {
                saveFileDialog.InitialDirectory = MainForm.GetLastDirectory(initialFolderKey);
            }
            else
            {
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = saveFileDialog.FileName;
                    // On success the folder part, with its trailing backslash, is stored back
                    // under the same key, so C:\out\report.xml stores C:\out\. A path whose only
                    // backslash is at index 0, or that has none, stores nothing.
                    int i = fileName.LastIndexOf('\\');
                    if (i > 0)
                    {
                        MainForm.SetLastDirectory(initialFolderKey, fileName.Substring(0, fileName.LastIndexOf('\\') + 1));
                    }
                }
            }
            catch
            { }
            saveFileDialog.Dispose();
            return fileName;
        }

        /// <summary>
        /// 根据资源路径获取资源后缀名
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static String GetFileExtension(string fullPath)
        {
            // Returns the text after the last dot, without the dot. For movie.final.mp4 that is
            // mp4, and null, empty, dotless input or a trailing dot gives an empty string.
            int i = -1;

            string sExtension = string.Empty;
            if (!string.IsNullOrEmpty(fullPath))
            {
                i = fullPath.LastIndexOf(".");
                if (i >= 0 && i + 1 < fullPath.Length)
                {
                    sExtension = fullPath.Substring(i + 1);
                }
            }

            return sExtension;
        }

        /// <summary>
        /// 弹出打开文件夹对话框
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="multiSelect"></param>
        /// <param name="initialFolderKey"></param>
        /// <returns></returns>
        public static string[] OpenFileDialog(string filter, bool multiSelect, string initialFolderKey)
        {
            // Returns every selected path, or null when the user cancels, so callers must check
            // for null before indexing.
            string[] fileNames = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            openFileDialog.AddExtension = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = multiSelect;
            string directory = MainForm.GetLastDirectory(initialFolderKey);
            if (Directory.Exists(directory))
            {
                openFileDialog.InitialDirectory = MainForm.GetLastDirectory(initialFolderKey);
            }
            else
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            DialogResult drResult = DialogResult.None;
            try
            {
                // If showing the dialog throws, a new dialog with the same filter and options but
                // no initial directory is shown instead. An exception on this second attempt
                // reaches the caller.
                drResult = openFileDialog.ShowDialog();
            }
            catch
            {
                openFileDialog.Dispose();
                openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = filter;
                openFileDialog.AddExtension = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = multiSelect;
                drResult = openFileDialog.ShowDialog();
            }
            if (drResult == DialogResult.OK)
            {
                fileNames = openFileDialog.FileNames;
                // Only the first selection's folder is remembered, stored with its trailing
                // backslash under initialFolderKey.
                int i = fileNames[0].LastIndexOf('\\');
                if (i > 0)
                {
                    MainForm.SetLastDirectory(initialFolderKey, fileNames[0].Substring(0, fileNames[0].LastIndexOf('\\') + 1));
                }

            }
            openFileDialog.Dispose();
            return fileNames;
        }


        /// <summary>
        /// These four statics are set by InitCodeInfo and GetEncoderInfo just before GetNewBG
        /// saves, and both image-composition methods dispose and null them in their finally blocks.
        /// They therefore hold meaningful values only during that save.
        /// </summary>
        public static ImageCodecInfo myImageCodecInfo;
        public static System.Drawing.Imaging.Encoder myEncoder;
        public static EncoderParameter myEncoderParameter;
        public static EncoderParameters myEncoderParameters;

        /// <summary>
        /// 保存图片质量
        /// </summary>
        private static void InitCodeInfo()
        {
            // Builds a one-entry parameter set that asks the encoder for quality 100, the top of
            // the 0 to 100 JPEG scale. The codec itself is chosen separately by GetEncoderInfo.
            ImageCodecInfo jgpEncoder = ImageCodecInfo.GetImageEncoders()[1];
            myEncoder = System.Drawing.Imaging.Encoder.Quality;
            myEncoderParameters = new EncoderParameters(1);
            myEncoderParameter = new EncoderParameter(myEncoder, 100L);
            myEncoderParameters.Param[0] = myEncoderParameter;
        }

        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            // Scans the installed GDI+ encoders for a MIME type equal to the argument, such as
            // image/jpeg, and returns null when none matches. The comparison is exact,
            // case-sensitive string equality.
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        //索引图像格式
        private static PixelFormat[] indexedPixelFormats = 
        {
            PixelFormat.Undefined, 
            PixelFormat.DontCare, 
            PixelFormat.Format16bppArgb1555, 
            PixelFormat.Format1bppIndexed, 
            PixelFormat.Format4bppIndexed, 
            PixelFormat.Format8bppIndexed
         
        };

        /// <summary>
        /// 判断特定图像格式是否索引图像格式
        /// </summary>
        /// <param name="imgPixelFormat"></param>
        /// <returns></returns>
        private static bool IsPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            // Checks the format against indexedPixelFormats, which holds the 1, 4 and 8 bpp
            // indexed formats plus Undefined, DontCare and 16bpp ARGB 1555. GetNewBG converts any
            // of these to 32bpp before drawing.
            foreach (PixelFormat pf in indexedPixelFormats)
            {
                if (pf.Equals(imgPixelFormat))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// 添加背景文字并保存
        /// </summary>
        public static string GetNewBG(string sourceFile, string destFile)
        {
                  
            // Splits destFile at its last backslash into the folder, kept with its trailing
            // backslash, and the extension with its dot, so D:\cache\bg.jpg gives D:\cache\ and
            // .jpg. A file name without a dot makes this Substring throw before anything else
            // runs.
            string strPath = destFile.Substring(0, destFile.LastIndexOf("\\") + 1);
            
            string tmp = destFile.Substring(destFile.LastIndexOf("\\") + 1);
            string fileStyle = tmp.Substring(tmp.LastIndexOf("."));
            String EncryptFileName = null;
            String destPath = null;

            //读取文件
            String sFile = sourceFile;

            //添加文字到图片
            if (File.Exists(sFile))
            {
                Image img = null;
                Graphics g = null;
                // A temporary TextBox supplies a screen Graphics used only to measure line widths
                // for alignment. That Graphics is disposed in finally.
                TextBox textBox = new TextBox();
                Graphics measureGraphics = textBox.CreateGraphics();
                try
                {
                    destPath = destFile;
                    string loadPath = destPath.Substring(0,destPath.LastIndexOf("\\"));
                    // A missing destination folder is created and marked hidden before the image
                    // is written into it.
                    if (!Directory.Exists(loadPath))
	                {
                        DirectoryInfo dirInfo = new DirectoryInfo(loadPath);
                        dirInfo.Create();
                        dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;//隐藏文件夹

	                }
                    // Loads with embedded color management. The source file stays locked until img
                    // is disposed in finally.
                    img = Image.FromFile(sFile.Replace('\\', Path.DirectorySeparatorChar), true);

                    // Graphics.FromImage does not accept indexed pixel formats, so such images are
                    // first copied onto a same-sized 32bpp ARGB bitmap. That bitmap replaces img
                    // and is the one that gets saved.
                    if (IsPixelFormatIndexed(img.PixelFormat))
                    {
                        //创建空的具有指定大小的、Graphics对象要求的图像格式的新Bitmap 
                        Bitmap bitmap = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
                        //根据生成的图像bitmap创建Graphics 
                        g = System.Drawing.Graphics.FromImage(bitmap);
                        //将原始图像复制到同样大小的、Graphics对象要求的图像格式的新Bitmap
                        g.DrawImage(img, 0, 0, img.Width, img.Height);
                        img.Dispose();
                        img = bitmap;
                    }
                    else
                    {
                        g = System.Drawing.Graphics.FromImage(img); 
                    }
                                
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;   //消除锯齿
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;   //用cleartype文本呈现方式创建文本
                    int iWidth = img.Width;
                    int iHeight = img.Height;

                    // Each static text item from MainForm is drawn in turn onto the same image, so
                    // a later item covers an earlier one where they overlap.
                    foreach (StaticTextEdit r in MainForm.StaticTextDI.Values)
                    {
                        Color cW = r.TextColor;       //前景色
                        String sW = r.TextStr;        //输出的内容

                        String type = r.TextFontFamily;
                        // The font size is TextSize plus 5 pixels, falling back to 20 pixels when
                        // that sum is not positive. TextSize must convert to an integer, or the
                        // whole composition is abandoned in the catch.
                        int size = Convert.ToInt32(r.TextSize)+5;    //字体大小
                        FontStyle style = FontStyle.Regular;
                        // Bold replaces Regular, and italic and underline are XOR-ed in. Since
                        // neither flag is set beforehand, each one simply adds its style.
                        if (r.TextBold)
                        {
                            style = FontStyle.Bold;
                        }
                        if (r.TextTilt)
                        {
                            style = style ^ FontStyle.Italic;
                        }
                        if (r.TextUnderline)
                        {
                            style = style ^ FontStyle.Underline;
                        }

                        SolidBrush semiTransBrushW = new SolidBrush(cW);
                        Font fY = new Font(type, size > 0 ? size : 20, style, GraphicsUnit.Pixel);
                        // TextX, TextY, TextWidth and TextHeight are percentages with one trailing
                        // character, such as 25%, which is cut off before parsing; the value is
                        // then scaled by the image size. Here x comes from TextY and the height, y
                        // from TextX and the width, and the rectangles take y as left and x as
                        // top. TextX 25% on a 1920-pixel-wide image gives a left edge of 480.
                        int x = (int)((ConvertStringToDouble(r.TextY.Substring(0, r.TextY.Length - 1)) / 100) * iHeight);//x坐标
                        int y = (int)((ConvertStringToDouble(r.TextX.Substring(0, r.TextX.Length - 1)) / 100) * iWidth);//y坐标
                        int width = (int)((ConvertStringToDouble(r.TextWidth.Substring(0, r.TextWidth.Length - 1)) / 100) * iWidth);
                        int height = (int)((ConvertStringToDouble(r.TextHeight.Substring(0, r.TextHeight.Length - 1)) / 100) * iHeight);
                        // Splits the text into lines for the centered and right-aligned cases.
                        // Each line's trailing \r from Windows line breaks is stripped before
                        // measuring.
                        string[] strArray = sW.Split('\n');
                        // A null alignment, or any value other than Left, Middle or Right, draws
                        // nothing for that item.
                        if (r.TextAlignment != null)
                        {
                            if (r.TextAlignment.Equals("Left"))
                            {
                                // Left alignment draws the whole text, line breaks included, into
                                // the box with typographic formatting in one call.
                                g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                            }
                            else if (r.TextAlignment.Equals("Middle"))
                            {
                                // Centering is done by hand for each line: the offset is (1 -
                                // measured/width)/2 of the box width, which equals (width -
                                // measured)/2. With a 400-pixel box and a 200-pixel line, the text
                                // starts 100 pixels in.
                                if (strArray != null && strArray.Length > 1)
                                {
                                    String centerStr = "";
                                    String tmpStr = strArray[0].Replace("\r", "");
                                    SizeF sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = (1 - ThisRate) / 2;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    // A line wider than the box gives a negative offset and is
                                    // drawn from the box's left edge instead.
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    for (int i = 1; i < strArray.Length; i++)
                                    {
                                        tmpStr = strArray[i].Replace("\r", "");
                                        sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                        strLength = (int)sizeF1.Width;
                                        ThisRate = ((float)strLength) / ((float)width);
                                        ThisPercent = (1 - ThisRate) / 2;
                                        ThisSpace = (int)(ThisPercent * width);
                                        // Each later line is drawn on its own, prefixed with one
                                        // \r\n per earlier line. It lands on its own row of the
                                        // same rectangle while keeping its own horizontal offset,
                                        // so the i-th line gets i line breaks.
                                        centerStr += "\r\n";
                                        if (ThisSpace < 0)
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                        }
                                        else
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                        }
                                    }
                                }
                                else
                                {
                                    // Single-line text is centered with the same offset formula in
                                    // one call.
                                    SizeF sizeF1 = measureGraphics.MeasureString(sW, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = (1 - ThisRate) / 2;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }

                                } 
                            }
                            else if (r.TextAlignment.Equals("Right"))
                            {
                                if (strArray != null && strArray.Length > 1)
                                {
                                    String centerStr = "";
                                    String tmpStr = strArray[0].Replace("\r", "");
                                    SizeF sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    // Right alignment uses the whole leftover width as the offset,
                                    // so a 200-pixel line in a 400-pixel box starts 200 pixels in
                                    // and ends at the box's right edge.
                                    float ThisPercent = 1 - ThisRate;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    // Later lines follow the same row-prefix scheme as in the
                                    // centered case, each with its own right-aligned offset.
                                    for (int i = 1; i < strArray.Length; i++)
                                    {
                                        tmpStr = strArray[i].Replace("\r", "");
                                        sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                        strLength = (int)sizeF1.Width;
                                        ThisRate = ((float)strLength) / ((float)width);
                                        ThisPercent = 1 - ThisRate;
                                        ThisSpace = (int)(ThisPercent * width);
                                        centerStr += "\r\n";
                                        if (ThisSpace < 0)
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                        }
                                        else
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                        }
                                    }
                                }
                                else
                                {
                                    SizeF sizeF1 = measureGraphics.MeasureString(sW, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = 1 - ThisRate;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                }
                            }
                        }
                    }
                    // The JPEG codec and its quality-100 setting are prepared only now, just
                    // before saving, and cleared again in finally.
                    InitCodeInfo();
                    myImageCodecInfo = GetEncoderInfo("image/jpeg");
                  
                    // Separators are converted to the platform's form. The image is written as
                    // JPEG at quality 100 whatever extension destFile has.
                    img.Save(destPath.Replace('\\', Path.DirectorySeparatorChar), myImageCodecInfo, myEncoderParameters);

                }
                catch (Exception e)
                {
                    
                }
                finally
                {
                    // Cleanup runs whether or not drawing and saving succeeded. Disposing img
                    // releases the lock on the source file.
                    if (g != null)
                        g.Dispose();
                    if (img != null)
                        img.Dispose();
                    measureGraphics.Dispose();
                    g = null;
                    img = null;
                    measureGraphics = null;
                    
                    // Releases the shared encoder statics so no parameters from this save are left
                    // for the next caller.
                    myImageCodecInfo = null;
                    myEncoder = null;
                    if (myEncoderParameter != null)
                        myEncoderParameter.Dispose();
                    myEncoderParameter = null;
                    if (myEncoderParameters != null)
                        myEncoderParameters.Dispose();
                    myEncoderParameters = null;

                    // When a file exists at destPath, whether just written or left from before,
                    // MediaEncrypt.encrypt(destPath) supplies a new base name. The file is copied
                    // in the same folder under that name plus the original extension, overwriting
                    // any earlier copy.
                    if (File.Exists(destPath))
                    {
                        EncryptFileName = MediaEncrypt.encrypt(destPath);
                        EncryptFileName = EncryptFileName + fileStyle;
                        try
                        {
                            File.Copy(destPath, strPath + EncryptFileName, true);
                        }
                        catch(Exception e)
                        {
                             
                        }
                        destPath= strPath + EncryptFileName;
                    }
                }
            }
            // Returns null when sourceFile does not exist, destFile when no file is found there
            // after the attempt, and otherwise the path of the renamed copy.
            return destPath;

        }

        /// <summary>
        /// 将背景合并至预览图
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        /// <returns></returns>
        public static String GetNewPreview(string sourceFile, string destFile,double scale)
        {
            // Splits destFile the same way as GetNewBG, with the same need for a dot in its file
            // name.
            string strPath = destFile.Substring(0, destFile.LastIndexOf("\\") + 1);

            string tmp = destFile.Substring(destFile.LastIndexOf("\\") + 1);
            string fileStyle = tmp.Substring(tmp.LastIndexOf("."));
            String EncryptFileName = null;
            String destPath = null;

            //读取文件
            String sFile = sourceFile;

            //添加文字到图片
            if (File.Exists(sFile))
            {
                Image img = null;
                Graphics g = null;
                TextBox textBox = new TextBox();
                Graphics measureGraphics = textBox.CreateGraphics();
                try
                {
                    destPath = destFile;
                    string loadPath = destPath.Substring(0, destPath.LastIndexOf("\\"));
                    if (!Directory.Exists(loadPath))
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(loadPath);
                        dirInfo.Create();
                        dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;//隐藏文件夹

                    }
                    // Unlike GetNewBG, there is no indexed-format conversion here, so an indexed
                    // source makes Graphics.FromImage throw and ends in the empty catch without
                    // saving.
                    img = Image.FromFile(sFile.Replace('\\', Path.DirectorySeparatorChar), true);

                    g = System.Drawing.Graphics.FromImage(img);
                    // Uses plain antialiasing for shapes and text, where GetNewBG uses high
                    // quality and ClearType grid fitting.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;   //消除锯齿
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    int iWidth = img.Width;
                    int iHeight = img.Height;

                    foreach (StaticTextEdit r in MainForm.StaticTextDI.Values)
                    {
                        Color cW = r.TextColor;       //前景色
                        String sW = r.TextStr;        //输出的内容

                        String type = r.TextFontFamily;
                        // The font size is TextSize, or 20 when it is not positive, multiplied by
                        // scale and truncated, with no extra 5 pixels. TextSize 30 at scale 0.5
                        // gives a 15-pixel font. A scale that brings the size to 0 makes the Font
                        // constructor throw, which abandons the preview.
                        int size = Convert.ToInt32(r.TextSize);    //字体大小
                        size = size > 0 ? size : 20;
                        size = (int)(size * scale);
                        FontStyle style = FontStyle.Regular;
                        if (r.TextBold)
                        {
                            style = FontStyle.Bold;
                        }
                        if (r.TextTilt)
                        {
                            style = style ^ FontStyle.Italic;
                        }
                        if (r.TextUnderline)
                        {
                            style = style ^ FontStyle.Underline;
                        }

                        SolidBrush semiTransBrushW = new SolidBrush(cW);
                        Font fY = new Font(type, size, style, GraphicsUnit.Pixel);
                        // Geometry is worked out as in GetNewBG: TextY and the image height give
                        // the top, and TextX and the width give the left edge, so positions follow
                        // the preview image's own size.
                        int x = ((int)(((ConvertStringToDouble(r.TextY.Substring(0, r.TextY.Length - 1)) / 100) * iHeight)));//x坐标
                        int y = ((int)(((ConvertStringToDouble(r.TextX.Substring(0, r.TextX.Length - 1)) / 100) * iWidth)));//y坐标
                        int width = (int)((ConvertStringToDouble(r.TextWidth.Substring(0, r.TextWidth.Length - 1)) / 100) * iWidth);
                        int height = (int)((ConvertStringToDouble(r.TextHeight.Substring(0, r.TextHeight.Length - 1)) / 100) * iHeight);
                        string[] strArray = sW.Split('\n');
                        if (r.TextAlignment != null)
                        {
                            if (r.TextAlignment.Equals("Left"))
                            {
                                g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                            }
                            else if (r.TextAlignment.Equals("Middle"))
                            {
                                // Centered text uses GetNewBG's offset of (width - measured)/2 per
                                // line, with the same \r\n prefixes for later rows.
                                if (strArray != null && strArray.Length > 1)
                                {
                                    String centerStr = "";
                                    String tmpStr = strArray[0].Replace("\r", "");
                                    SizeF sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = (1 - ThisRate) / 2;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    for (int i = 1; i < strArray.Length; i++)
                                    {
                                        tmpStr = strArray[i].Replace("\r", "");
                                        sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                        strLength = (int)sizeF1.Width;
                                        ThisRate = ((float)strLength) / ((float)width);
                                        ThisPercent = (1 - ThisRate) / 2;
                                        ThisSpace = (int)(ThisPercent * width);
                                        centerStr += "\r\n";
                                        if (ThisSpace < 0)
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                        }
                                        else
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                        }
                                    }
                                }
                                else
                                {
                                    SizeF sizeF1 = measureGraphics.MeasureString(sW, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = (1 - ThisRate) / 2;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }

                                }
                            }
                            else if (r.TextAlignment.Equals("Right"))
                            {
                                // Right-aligned text uses the full leftover width as its offset,
                                // line by line, as in GetNewBG.
                                if (strArray != null && strArray.Length > 1)
                                {
                                    String centerStr = "";
                                    String tmpStr = strArray[0].Replace("\r", "");
                                    SizeF sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = 1 - ThisRate;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    for (int i = 1; i < strArray.Length; i++)
                                    {
                                        tmpStr = strArray[i].Replace("\r", "");
                                        sizeF1 = measureGraphics.MeasureString(tmpStr, fY);
                                        strLength = (int)sizeF1.Width;
                                        ThisRate = ((float)strLength) / ((float)width);
                                        ThisPercent = 1 - ThisRate;
                                        ThisSpace = (int)(ThisPercent * width);
                                        centerStr += "\r\n";
                                        if (ThisSpace < 0)
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                        }
                                        else
                                        {
                                            g.DrawString(centerStr + tmpStr, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                        }
                                    }
                                }
                                else
                                {
                                    SizeF sizeF1 = measureGraphics.MeasureString(sW, fY);
                                    int strLength = (int)sizeF1.Width;
                                    float ThisRate = ((float)strLength) / ((float)width);
                                    float ThisPercent = 1 - ThisRate;
                                    int ThisSpace = (int)(ThisPercent * width);
                                    if (ThisSpace < 0)
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y, x, width, height), StringFormat.GenericTypographic);
                                    }
                                    else
                                    {
                                        g.DrawString(sW, fY, semiTransBrushW, new Rectangle(y + ThisSpace, x, width, height), StringFormat.GenericTypographic);
                                    }
                                }
                            }
                        }
                    }
                    // Saved with the default JPEG encoder settings, not the quality-100 parameters
                    // that GetNewBG passes.
                    img.Save(destPath.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Jpeg);


                }
                catch (Exception e)
                {

                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                    if (img != null)
                        img.Dispose();
                    measureGraphics.Dispose();
                    g = null;
                    img = null;
                    measureGraphics = null;

                    // Resets the shared encoder statics in the same way GetNewBG does.
                    myImageCodecInfo = null;
                    myEncoder = null;
                    if (myEncoderParameter != null)
                        myEncoderParameter.Dispose();
                    myEncoderParameter = null;
                    if (myEncoderParameters != null)
                        myEncoderParameters.Dispose();
                    myEncoderParameters = null;

                    // Renames through MediaEncrypt.encrypt as GetNewBG does, except that an
                    // existing copy with that name is kept and not overwritten.
                    if (File.Exists(destPath))
                    {
                        EncryptFileName = MediaEncrypt.encrypt(destPath);
                        EncryptFileName = EncryptFileName + fileStyle;
                        if(!File.Exists(strPath + EncryptFileName))
                        {
                            File.Copy(destPath, strPath + EncryptFileName, true);
                        }
                        destPath= strPath + EncryptFileName;
                    }
                }
            }
            // Same result rule as GetNewBG: null for a missing source, destFile when nothing was
            // written there, otherwise the renamed copy's path.
            return destPath;

        }
        //图片合成结束

        #region 计算时间，精确到时分秒
        public static String GetTotalTime(bool add, String oldTime, String addTime)
        {

            // Adds or subtracts two hh:mm:ss strings by working in whole seconds. A string that
            // does not split into exactly three parts counts as zero seconds, and three parts that
            // are not integers make Convert throw.
            String sTotalTime = "00:00:00";

            int iTotalTime = 0;
            int iOldTime = 0;
            int iH = 0;
            int iM = 0;
            int iS = 0;
            //计算原来的总时间
            String[] OldTotalTimeStr = oldTime.Split(':');
            if (OldTotalTimeStr.Length == 3)
            {
                iH = Convert.ToInt32(OldTotalTimeStr[0]);
                iM = Convert.ToInt32(OldTotalTimeStr[1]);
                iS = Convert.ToInt32(OldTotalTimeStr[2]);
                // For example, 01:02:03 becomes (1*60+2)*60+3 = 3723 seconds.
                iOldTime = (iH * 60 + iM) * 60 + iS;
            }
            int iAddTime = 0;
            int iAH = 0;
            int iAM = 0;
            int iAS = 0;
            //计算生命周期待加的时间
            String[] AddTimeStr = addTime.Split(':');
            if (AddTimeStr.Length == 3)
            {
                iAH = Convert.ToInt32(AddTimeStr[0]);
                iAM = Convert.ToInt32(AddTimeStr[1]);
                iAS = Convert.ToInt32(AddTimeStr[2]);
                iAddTime = (iAH * 60 + iAM) * 60 + iAS;
            }
            if (add)
            {
                iTotalTime = iOldTime + iAddTime;
            }
            else
            {
                iTotalTime = iOldTime - iAddTime;
            }

            // Seconds are split back into hours, minutes and seconds: 00:01:30 plus 00:02:45 is 90
            // + 165 = 255 seconds, which gives 0 hours, 4 minutes and 15 seconds. Hours are not
            // wrapped at 24.
            iAH = iTotalTime / (60 * 60);
            iAM = (iTotalTime - iAH * 60 * 60) / 60;
            iAS = iTotalTime - iAH * 60 * 60 - iAM * 60;

            // The d2 format pads each field to at least two digits but does not cut longer values,
            // so 100 hours prints as 100.
            String test = String.Format("{0:d2}:{1:d2}:{2:d2}", iAH, iAM, iAS);//时间类型要一致，否则出错
            sTotalTime = test;
            return sTotalTime;
        }
        #endregion


        /// <summary>
        /// Shows MessageBoxB modally with the given type code and maps its result to 1 for OK and 0
        /// for anything else, including closing the window.
        /// </summary>
        public static int MessageBoxBShow(string msg,string title,int msgType = 1)
        {
            MessageBoxB form1=new MessageBoxB(msg,title,msgType);
            form1.ShowDialog();
            if (form1.DialogResult == DialogResult.OK)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Cancel is 0 and OK is 1, the same integers the int overload returns, which lets the
        /// overload below cast the result directly.
        /// </summary>
        public enum DialogResultB { Cancel, OK }

        public static DialogResultB MessageBoxBShow(string msg, string title, MessageBoxButtons buttons)
        {
            // MessageBoxButtons is passed on as its underlying integer, so OKCancel arrives as 1,
            // the int overload's default type code.
            return (DialogResultB)MessageBoxBShow(msg, title, (int)buttons);
        }

        #region Http获取字符串/保存文件/下载文件/断点续传

        /// <summary>
        /// 使用Get方法获取字符串结果（没有加入Cookie）
        /// </summary>
        /// <returns></returns>
        public static string HttpGet(string Url)
        {
            // Sends a GET and reports only a status code string; the body is read in full and then
            // replaced with 200.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)
                System.Net.WebRequest.Create(Url);
            request.Method = "GET";
            request.ContentType = "text/html";
            string retString = "";
            System.Net.HttpWebResponse response = null;
            System.IO.Stream responseStream = null;
            System.IO.StreamReader reader = null;
            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                responseStream = response.GetResponseStream();
                // Decodes the body as UTF-8 whatever charset the response declares.
                reader = new System.IO.StreamReader(responseStream,
                    System.Text.Encoding.GetEncoding("utf-8"));
                retString = reader.ReadToEnd();
                reader.Close();
                responseStream.Close();
                retString = "200";
            }
            catch (System.Net.WebException exp)
            {
                // HTTP error statuses arrive as WebException, and the three characters after the
                // last opening parenthesis in its message are returned, so (404) yields 404. A
                // message without a parenthesis yields its first three characters, and other
                // exception types reach the caller.
                int start=exp.Message.LastIndexOf("(");
                retString=exp.Message.Substring(start+1,3);
                
            }

            return retString;
        }

        #endregion
     
        #region 更新软件
        /// <summary>
        /// 读取update文件中的国企的小版本名及文件名和签名，保存为字典类型数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string,string> ReadUpdateFile()
        {
            // Reads the local manifest at Update\Update.xml under the startup folder into a map
            // from each File's Path to its Signature. A missing or malformed file throws from
            // Load.
            string vpath = Application.StartupPath+"\\Update\\Update.xml";
            string Path = "";
            string signature="";
            Dictionary<string, string> dicSet = new Dictionary<string, string>();
             XmlDocument xmldoc = new XmlDocument();
            // With XmlResolver set to null, external entities and DTDs referenced by the document
            // are not fetched.
            xmldoc.XmlResolver = null;
            xmldoc.Load(vpath);
            // Expected layout: SyriTor > CheckInfo (version attribute) > File > Path and
            // Signature. A CheckInfo without a version attribute throws.
            foreach (XmlNode xn in xmldoc.ChildNodes)
            {
                if (xn.Name == "SyriTor")
                {
                    foreach (XmlNode xn1 in xn.ChildNodes)
                    {
                        if (xn1.Name == "CheckInfo")
                        {
                            string version = xn1.Attributes["version"].Value;
                            foreach (XmlNode xn2 in xn1.ChildNodes)
                            {
                                if (xn2.Name == "File")
                                {
                                    foreach (XmlNode xn3 in xn2.ChildNodes)
                                    {
                                        if (xn3.Name == "Path")
                                        {
                                            // Path and signature are declared outside the loops,
                                            // so a File element missing either one reuses the
                                            // value from the previous File.
                                            Path = xn3.InnerText;
                                        }
                                        else if (xn3.Name == "Signature")
                                        {
                                            signature = xn3.InnerText;
                                        }
                                    }
                                    // Dictionary.Add throws on a repeated Path, which abandons the
                                    // whole read.
                                    dicSet.Add(Path, signature);
                                }
                            }
                        }
                    }
                }
            }
            return dicSet;
        }
        /// <summary>
        /// 获取服务器端Update.xml内容保存为字典类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string,string> GetServerCompareFile(String encryptStr)
        {
            // Parses manifest XML passed in as a string, with the same layout and the same
            // Path-to-Signature mapping as ReadUpdateFile.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(encryptStr);
            string Path = "";
            string signature="";//这个地方要注意每个人定义的地方不一样
            Dictionary<string, string> dicSet = new Dictionary<string, string>();
            foreach (XmlNode xn in xmldoc.ChildNodes)
            {
                if (xn.Name == "SyriTor")
                {
                    foreach (XmlNode xn1 in xn.ChildNodes)
                    {
                        if (xn1.Name == "CheckInfo")
                        {
                            // Stores the version in server_version as a side effect. When there
                            // are several CheckInfo elements, the last one read wins.
                            Utilities.server_version = xn1.Attributes["version"].Value;
                            foreach (XmlNode xn2 in xn1.ChildNodes)
                            {
                                if (xn2.Name == "File")
                                {
                                    foreach (XmlNode xn3 in xn2.ChildNodes)
                                    {
                                        if (xn3.Name == "Path")
                                        {
                                            Path = xn3.InnerText;
                                        }
                                        else if (xn3.Name == "Signature")
                                        {
                                            signature = xn3.InnerText;
                                        }
                                    }
                                    // A repeated Path throws here, as in ReadUpdateFile.
                                    dicSet.Add(Path, signature);
                                }
                            }
                        }
                    }
                }
            }
            return dicSet;
        }
        
        /// <summary>
        /// 比较本地的Update.xml文件和从服务器上得到的Update.xml文件，不同就保存
        /// </summary>
        /// <param name="local"></param>
        /// <param name="server"></param>
        /// <returns></returns>
        public static Dictionary<string, string> CompareUpdateFile(Dictionary<string,string> local,Dictionary<string,string> server)
        {
            // Keeps the server entries whose path is missing locally or whose signature differs,
            // and ignores entries found only locally. With local {a: s1, b: s2} and server {a: s1,
            // b: s3, c: s4}, the result is {b: s3, c: s4}.
            Dictionary<string, string> CacheServer = new Dictionary<string, string>();
            foreach (KeyValuePair<string,string> entry in server)
            {
                if (local.ContainsKey(entry.Key))
                {
                    if (local[entry.Key] != entry.Value)
                    {
                        CacheServer.Add(entry.Key, entry.Value);
                    }
                }
                else
                {
                    CacheServer.Add(entry.Key, entry.Value);
                }
            }
            return CacheServer;
        }

        /// <summary>
        /// 下载文件程序
        /// </summary>
        /// <param name="address"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static void DownloadFile(string address, string filename)
        {
            // Downloads into a download folder under the startup directory, which is created on
            // first use.
            string tempPath = Application.StartupPath + "\\download";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            // The saved name is everything from filename's last backslash on, backslash included,
            // appended to that folder, so Files\app.dll becomes download\app.dll. A filename
            // without a backslash throws here, outside the try.
            string tempFilePath = tempPath + filename.Substring(filename.LastIndexOf("\\"));
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Network failures are swallowed as WebException, so callers have to check for
                    // the downloaded file to know whether it arrived.
                    client.DownloadFile(address, tempFilePath);
                }
            }
            catch (System.Net.WebException)
            {
            }
          
        }

        /// <summary>
        /// 升级软件
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string UpdateSoftware(string address)
        {
            // Returns HttpGet's status string for the address, 200 on success, rather than any
            // downloaded content.
            string fcontent = HttpGet(address);
            return fcontent;
        }
        #endregion
        
        public static void StartUpdate()
        {
        }


     

     }
}
