using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SyriTor.PackageCore;

namespace SyriTor
{
    /// <summary>
    /// Writes the file MainForm's save methods name, on a worker thread behind a progress bar, and
    /// answers OK once it is written. By its extension the file is:
    /// - a programme (.pls): the template of the item with the programme's media, texts and
    ///   ticker, the form LoadPlayList and step 2's AddSaveProgram read back, with the media and
    ///   the template's Bg.jpg copied beside it;
    /// - a schedule (.sch): the scheduled programmes in play order, the form of PlayList.SCH;
    /// - the playlist package (.GPL) that CompressAdPlayListPackage packs, with the PlayList.SCH
    ///   and one programme file per item beside it, where the card writer looks for them.
    /// </summary>
    public class SavePackageProgressForm : Form
    {
        /// <summary>
        /// AreaList name of each media area, the suffix of its table in the DataSet (after the
        /// item Id and "_"), and the Tag of its edit panel on step 2.
        /// </summary>
        internal static readonly string[][] AREAS = new string[][]
        {
            new string[] { "Bg", "bgdGridControl", "Background" },
            new string[] { "Video", "vidGridControl", "Video" },
            new string[] { "Image1", "img1GridControl", "Image1" },
            new string[] { "Image2", "img2GridControl", "Image2" },
            new string[] { "Image3", "img3GridControl", "Image3" },
            new string[] { "Image4", "img4GridControl", "Image4" },
            new string[] { "Logo", "logoGridControl", "Logo" },
        };

        public Label hintLabel;
        private ProgressBar progressBar;
        private BackgroundWorker backgroundWorker;

        private string m_PackageFile;
        private List<ScheduleItem> m_ScheduleItems;
        private DataSet m_MediaDataSet;
        private int m_Progress;

        public SavePackageProgressForm(string packageFile, List<ScheduleItem> scheduleItems, DataSet mediaData)
        {
            InitializeComponent();
            m_PackageFile = packageFile;
            m_ScheduleItems = scheduleItems;
            m_MediaDataSet = mediaData;
        }

        /// <summary>
        /// Bg.jpg of the template a programme was made from: in the folder named after a
        /// template file, or, for a saved programme's SyriTor.xml, beside it.
        /// </summary>
        internal static string TemplateBackground(string templateFile)
        {
            string background = templateFile.Substring(0, templateFile.LastIndexOf('.')) + "\\Bg.jpg";
            if (!File.Exists(background))
            {
                background = Utilities.GetFilePath(templateFile) + "\\Bg.jpg";
            }
            return background;
        }

        private void SavePackageProgressForm_Shown(object sender, EventArgs e)
        {
            progressBar.Maximum = 1;
            foreach (ScheduleItem item in m_ScheduleItems)
            {
                foreach (string[] area in AREAS)
                {
                    if (m_MediaDataSet.Tables.Contains(item.Id + "_" + area[1]))
                    {
                        progressBar.Maximum += m_MediaDataSet.Tables[item.Id + "_" + area[1]].Rows.Count;
                    }
                }
                progressBar.Maximum += 2;
            }
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string extension = Path.GetExtension(m_PackageFile).ToLower();
            if (extension == ".pls")
            {
                WriteProgramme(m_ScheduleItems[0], m_PackageFile, true);
            }
            else if (extension == ".sch")
            {
                WriteSchedule(m_PackageFile, null);
            }
            else
            {
                if (!new CompressAdPlayListPackage(m_PackageFile, m_ScheduleItems, m_MediaDataSet).DoCompress(backgroundWorker, e))
                {
                    throw new InvalidOperationException(m_PackageFile);
                }
                // Each programme file is named after its content signature, as the schedule names it.
                string folder = Utilities.GetFilePath(m_PackageFile);
                Dictionary<string, string> programmes = new Dictionary<string, string>();
                foreach (ScheduleItem item in m_ScheduleItems)
                {
                    string programme = folder + "\\" + item.Id + ".pls";
                    WriteProgramme(item, programme, false);
                    string signed = folder + "\\" + MediaEncrypt.encrypt(programme) + ".pls";
                    File.Delete(signed);
                    File.Move(programme, signed);
                    programmes.Add(item.Id, signed);
                }
                WriteSchedule(folder + "\\PlayList.SCH", programmes);
            }
        }

        /// <summary>
        /// One item as a programme file. The template the item was made from (its XmlFilePath)
        /// gives the screen and its areas; the programme being edited (DefaultItem) takes its
        /// static texts as edited. Each media table becomes an AreaList of Resources named by
        /// file, with the duration and the transition as the file records them, the source
        /// folder as URL, and the signature and fid the card writer fills in. The play time is
        /// the longest area's total.
        /// </summary>
        private void WriteProgramme(ScheduleItem item, string programmeFile, bool copyMedia)
        {
            string folder = Utilities.GetFilePath(programmeFile);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(item.XmlFilePath);
            XmlElement programme = (XmlElement)document.SelectSingleNode("/TorranoPoster/Programme");
            foreach (XmlNode old in programme.SelectNodes("AreaList"))
            {
                programme.RemoveChild(old);
            }
            XmlElement screenType = (XmlElement)programme.SelectSingleNode("ScreenType");
            screenType.SetAttribute("smode", item.ScreenMode);
            screenType.SetAttribute("apsect", item.ScreenScale);
            screenType.SetAttribute("zones", item.Zones);

            if (item == MainForm.DefaultItem)
            {
                foreach (XmlElement area in programme.SelectNodes("Screen/Area[@model='18']"))
                {
                    StaticTextEdit text;
                    if (MainForm.StaticTextDI.TryGetValue(area.GetAttribute("name"), out text))
                    {
                        area.InnerText = text.TextStr;
                        area.SetAttribute("color", ColorTranslator.ToHtml(text.TextColor));
                        area.SetAttribute("family", text.TextFontFamily);
                        area.SetAttribute("textSize", text.TextSize);
                        area.SetAttribute("bold", text.TextBold ? "1" : "0");
                        area.SetAttribute("tilt", text.TextTilt ? "1" : "0");
                        area.SetAttribute("underline", text.TextUnderline ? "1" : "0");
                        area.SetAttribute("textAlign", text.TextAlignment);
                    }
                }
            }

            foreach (string[] area in AREAS)
            {
                DataTable table = m_MediaDataSet.Tables[item.Id + "_" + area[1]];
                if (table == null)
                {
                    continue;
                }
                XmlElement areaList = AddElement(programme, "AreaList");
                areaList.SetAttribute("name", area[0]);
                foreach (DataRow row in table.Rows)
                {
                    string source = row["imageFileFull"].ToString();
                    string name = Path.GetFileName(source.Replace('\\', Path.DirectorySeparatorChar));
                    string sourceFolder = Utilities.GetFilePath(source.Replace(Path.DirectorySeparatorChar, '\\'));
                    if (copyMedia && File.Exists(source) && !SamePath(source, folder + "\\" + name))
                    {
                        File.Copy(source, folder + "\\" + name, true);
                    }
                    XmlElement resource = AddElement(areaList, "Resource");
                    resource.SetAttribute("name", name);
                    resource.SetAttribute("duration", row["intervalTime"].ToString());
                    resource.SetAttribute("transmode", GetFileTransferMode(row["transferMode"]));
                    // The card writer names the copy of a picture after its sw5159Signature (it
                    // signs the copy of a video itself).
                    string signature = File.Exists(source) ? MediaEncrypt.encrypt(source) : "";
                    resource.SetAttribute("sw110Signature", signature);
                    resource.SetAttribute("sw110Signature1", "");
                    resource.SetAttribute("sw5159Signature", signature);
                    resource.SetAttribute("sw5159Size", "");
                    resource.SetAttribute("fid", "");
                    resource.SetAttribute("mode", "");
                    AddElement(resource, "URL").InnerText = copyMedia ? folder : sourceFolder;
                    backgroundWorker.ReportProgress(++m_Progress);
                }
            }

            ScrollingText ticker = item.ScrollingText;
            if (ticker != null && ticker.Enabled)
            {
                XmlElement areaList = AddElement(programme, "AreaList");
                areaList.SetAttribute("name", "ScrollText");
                XmlElement text = AddElement(AddElement(areaList, "Resource"), "Text");
                text.SetAttribute("path", Utilities.GetFilePath(ticker.TextFilePath));
                text.SetAttribute("file", Utilities.GetFileName(ticker.TextFilePath));
                text.SetAttribute("encoding", item.Encoding ?? "");
                // LoadPlayList sets FontSize from this, and the setter swaps 20 and 24.
                text.SetAttribute("size", (ticker.FontSize == 20 ? 24 : ticker.FontSize == 24 ? 20 : ticker.FontSize).ToString());
                text.SetAttribute("speed", ticker.Speed.ToString());
                text.SetAttribute("bgmix", ticker.Transparency);
                text.SetAttribute("color", ColorTranslator.ToHtml(ticker.ForeColor));
                text.SetAttribute("bgcolor", ColorTranslator.ToHtml(ticker.BackColor));
                text.SetAttribute("direction", ticker.ScrollDirection);
                text.InnerText = ticker.TextString;
            }

            programme.SetAttribute("id", item.Id);
            programme.SetAttribute("name", Utilities.GetFileName(folder));
            programme.SetAttribute("playtime", PlayTime(item, m_MediaDataSet));
            programme.SetAttribute("thumbSig", item.ThumbnailSig);

            document.Save(programmeFile);
            if (copyMedia)
            {
                // LoadPlayList gives the loaded item this name as its XmlFilePath (the .pls with
                // "pls" replaced by "xml"): the template step 2 and the card writer read.
                document.Save(folder + "\\SyriTor.xml");
                string background = TemplateBackground(item.XmlFilePath);
                if (File.Exists(background) && !SamePath(background, folder + "\\Bg.jpg"))
                {
                    File.Copy(background, folder + "\\Bg.jpg", true);
                }
            }
            backgroundWorker.ReportProgress(++m_Progress);
        }

        /// <summary>
        /// The play time of the item's programme: the longest area's total of its media's durations.
        /// </summary>
        internal static string PlayTime(ScheduleItem item, DataSet mediaData)
        {
            string playTime = "00:00:00";
            foreach (string[] area in AREAS)
            {
                DataTable table = mediaData.Tables[item.Id + "_" + area[1]];
                if (table == null)
                {
                    continue;
                }
                string areaTime = "00:00:00";
                foreach (DataRow row in table.Rows)
                {
                    areaTime = Utilities.GetTotalTime(true, areaTime, row["intervalTime"].ToString());
                }
                if (string.CompareOrdinal(areaTime, playTime) > 0)
                {
                    playTime = areaTime;
                }
            }
            return playTime;
        }

        /// <summary>
        /// The schedule: the play mode, then one Programme per item in play order (the loop's
        /// tile order, or by time) with the programme file's signature and size, and the start
        /// and end of a timed one. programmes gives each item's programme file; without it the
        /// files are the ones the items were saved as or opened from (plsDictionary).
        /// </summary>
        private void WriteSchedule(string scheduleFile, Dictionary<string, string> programmes)
        {
            List<ScheduleItem> items = new List<ScheduleItem>(m_ScheduleItems);
            bool loop = Utilities.playModel == Utilities.PlayModel.LoopModel;
            if (loop)
            {
                items.Sort(delegate(ScheduleItem a, ScheduleItem b) { return LoopPosition(a).CompareTo(LoopPosition(b)); });
            }

            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement schedule = AddElement(document, "Schedule");
            schedule.SetAttribute("mode", loop ? "loop" : "timer");
            foreach (ScheduleItem item in items)
            {
                string programmeFile = programmes == null ? MainForm.plsDictionary[item.Id] : programmes[item.Id];
                XmlElement programme = AddElement(schedule, "Programme");
                programme.SetAttribute("id", item.Id);
                programme.SetAttribute("name", Utilities.GetFileName(programmeFile));
                programme.SetAttribute("fid", "");
                programme.SetAttribute("path", programmeFile);
                if (!loop)
                {
                    programme.SetAttribute("begin", item.BeginDateTime.ToString("HH:mm"));
                    programme.SetAttribute("end", item.EndDateTime.ToString("HH:mm"));
                }
                AddElement(programme, "Signature").InnerText = MediaEncrypt.encrypt(programmeFile);
                AddElement(programme, "Size").InnerText = new FileInfo(programmeFile).Length.ToString();
                backgroundWorker.ReportProgress(++m_Progress);
            }
            document.Save(scheduleFile);
        }

        /// <summary>
        /// Position of the item's tile in the loop (its dsLoop row); items without one go last.
        /// </summary>
        private static int LoopPosition(ScheduleItem item)
        {
            foreach (DataRow row in Utilities.dsLoop.Tables[0].Rows)
            {
                if (row["ScheduleItemId"].ToString() == item.Id)
                {
                    return int.Parse(row["Position"].ToString());
                }
            }
            return int.MaxValue;
        }

        /// <summary>
        /// The transition as a file records it: the code GetViewTransferMode turns into the
        /// editor's own. Codes it doesn't know show as 1, which 6 stands for.
        /// </summary>
        private static string GetFileTransferMode(object viewMode)
        {
            int mode;
            if (int.TryParse(viewMode.ToString(), out mode))
            {
                for (int fileMode = 0; fileMode < 32; fileMode++)
                {
                    if (MainForm.GetViewTransferMode(fileMode) == mode && (mode != 1 || fileMode == 6))
                    {
                        return fileMode.ToString();
                    }
                }
            }
            return viewMode.ToString();
        }

        private static XmlElement AddElement(XmlNode parent, string name)
        {
            XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
            return (XmlElement)parent.AppendChild(document.CreateElement(name));
        }

        private static bool SamePath(string a, string b)
        {
            return Path.GetFullPath(a.Replace('\\', Path.DirectorySeparatorChar)) == Path.GetFullPath(b.Replace('\\', Path.DirectorySeparatorChar));
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = Math.Min(e.ProgressPercentage, progressBar.Maximum);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null && MainForm.m_Logger != null)
            {
                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Exception, m_PackageFile + ": " + e.Error.Message);
            }
            this.DialogResult = e.Error == null && !e.Cancelled ? DialogResult.OK : DialogResult.Abort;
            Close();
        }

        private void InitializeComponent()
        {
            this.hintLabel = new Label();
            this.progressBar = new ProgressBar();
            this.backgroundWorker = new BackgroundWorker();
            this.SuspendLayout();
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new Point(5, 8);
            this.hintLabel.Name = "hintLabel";
            this.progressBar.Location = new Point(8, 30);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(334, 21);
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(227, 227, 227);
            this.ClientSize = new Size(352, 62);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SavePackageProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.SavePackageProgressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
