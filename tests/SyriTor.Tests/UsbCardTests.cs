using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyriTor.PackageCore;
using Xunit;
using F = SyriTor.Tests.PackageCoreTestFiles;

namespace SyriTor.Tests
{
    /// <summary>
    /// Step 4's "Save to USB" with the stick stand-in: stubs/VfatDrive, a shim preloaded into mono
    /// that shows a folder as a mounted vfat drive while the folder exists. A runner started
    /// without it builds it (gcc) and runs the test again in a runner that preloads it. Steps 2
    /// and 3 are stood for by the statics they set: one programme (a video, three pictures and a
    /// logo) added to the loop, or to a time slot; or they are worked on a MainForm.
    /// </summary>
    public class UsbCardTests : IDisposable
    {
        private static readonly HashSet<string> reran = new HashSet<string>();
        private readonly string app = Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string stick, stick2;
        private readonly List<string> messages = new List<string>();
        private XUC_StepPage_4_Output page;

        public UsbCardTests()
        {
            stick = app + "/stick";
            stick2 = app + "/stick2";
            Directory.CreateDirectory(stick);
            Directory.CreateDirectory(app + "/buffer");
            Environment.SetEnvironmentVariable("VFAT_DRIVES", stick + ":" + stick2);
            TestApp.StartIn(app);
            MainForm.DEFAULT_CULTURE = new CultureInfo("en-US");
            MainForm.m_AppPath = app;
            MainForm.m_BufferFolder = app + "\\buffer\\";
            MainForm.m_Tag = string.Empty;
            MainForm.m_DataSet = new DataSet();
            MainForm.scheduleItemLoadList = new List<ScheduleItem>();
            MainForm.StaticTextDI = new Dictionary<string, StaticTextEdit>();
            MainForm.DefaultItem = new ScheduleItem();
        }

        public void Dispose()
        {
            if (page != null)
            {
                TestApp.Field<System.Timers.Timer>(page, "timer1").Stop();
                TestApp.Field<System.Windows.Forms.Timer>(TestApp.Field<DriveDetector>(page, "m_RemovableDiskDetector"), "m_Timer").Stop();
                (page.FindForm() as MainForm)?.Dispose();
            }
            Environment.SetEnvironmentVariable("VFAT_DRIVES", null);
            TestApp.Restore();
            Directory.Delete(app, true);
        }

        [Fact]
        public void UsbTab_ListsTheStick_DropsItWhenPulled_AndListsItAgain()
        {
            if (!UnderStick())
            {
                return;
            }
            page = new XUC_StepPage_4_Output();
            Assert.Contains(stick + "/", Rows().Keys);

            Directory.Move(stick, stick + "-out");
            TestApp.WaitFor(() => !Rows().ContainsKey(stick + "/"));
            Directory.Move(stick + "-out", stick);
            TestApp.WaitFor(() => Rows().ContainsKey(stick + "/"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveToUsb_LoopOrTimedSchedule_FillsTheStick(bool timed)
        {
            if (!UnderStick())
            {
                return;
            }
            Schedule(timed, 2);
            int progress = 0;
            Save(form => progress = Math.Max(progress, TestApp.Field<ProgressBar>(form, "progressBar").Value));

            Assert.Equal(Done(stick + "/"), messages.Single());
            Assert.True(progress > 0);
            AssertCard(stick);
            // the video converted by mencoder (an AVI), once
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Directory.GetFiles(stick + "/MEDIA/VIDEO").Single()), 0, 4));
            // the schedule packed onto the stick, with the slot of a timed one
            Assert.Equal(timed, File.ReadAllText(app + "/buffer/PlayList.SCH").Contains("08:00"));
        }

        [Fact]
        public void SaveToUsb_TwoSticksAndALogo_BothGetTheWholeCard_AndASecondSaveToo()
        {
            if (!UnderStick())
            {
                return;
            }
            Directory.CreateDirectory(stick2);
            Schedule(false, 2);
            TestApp.Field<CheckEdit>(Rows()[stick2 + "/"], "Check").Checked = true;
            Save(form => { });
            Save(form => { });

            string both = string.Join(", ", Rows().Keys);
            Assert.Equal(new[] { Done(both), Done(both) }, messages);
            AssertCard(stick);
            AssertCard(stick2);
        }

        [Fact]
        public void SaveToUsb_AStickPulledAfterItWasTicked_GetsNothing_AndIsNamedNotReady()
        {
            if (!UnderStick())
            {
                return;
            }
            Schedule(false, 2);
            Directory.Move(stick, stick + "-out");
            Save(form => { });

            Assert.Equal(MainForm.GetString("CardProgressForm.Complete") + Environment.NewLine + Environment.NewLine + string.Format(MainForm.GetString("CardProgressForm.NotReady"), stick + "/"), messages.Single());
            Assert.False(Directory.Exists(stick));
        }

        [Fact]
        public void SaveToUsb_AClipTheEncoderCannotRead_EndsWithACopyError()
        {
            if (!UnderStick())
            {
                return;
            }
            Schedule(false, 2);
            File.WriteAllText(app + "/prog/v.mp4", "not a clip");
            // a writer still waiting on the encoder after half a minute is let go as a pulled
            // stick lets it go, and the test fails
            Stopwatch clock = Stopwatch.StartNew();
            bool waiting = false;
            Save(form =>
            {
                if (!waiting && clock.Elapsed.TotalSeconds > 30)
                {
                    waiting = true;
                    typeof(AdPlayListCard3).GetField("vCopyError", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(TestApp.Field<AdPlayListCard3>(form, "m_CardEngine"), true);
                }
            });

            Assert.False(waiting);
            Assert.Equal(MainForm.GetString("CardProgressForm.Error") + Environment.NewLine + string.Format(MainForm.GetString("CardProgressForm.CopyError"), stick + "/"), messages.Single());
        }

        [Fact]
        public void SaveToUsb_TheProgrammeMadeOnStep2_AndOneAddedWithPlus_AreBothWritten()
        {
            if (!UnderStick())
            {
                return;
            }
            XUC_StepPage_Container container = OnStep4(app);
            page = container.xuc_sp_output;
            // the tile of the programme made on step 2 shows its play time
            Assert.Equal(new[] { "00:01:00", "00:00:15" }, TestApp.Field<Control>(container.xuc_sp_schedule, "xtraScrollableControlLoop").Controls.OfType<XUC_AddPro>().Select(tile => tile.Controls.OfType<Label>().Single().Text));
            TestApp.Field<CheckEdit>(Rows()[stick + "/"], "Check").Checked = true;
            Save(form => { });

            Assert.Equal(Done(stick + "/"), messages.Single());
            Assert.Equal(2, Directory.GetFiles(stick + "/MEDIA", "*.pls").Length);
            foreach (string picture in new[] { "red", "blue" })
            {
                string file = app + "/media/" + picture + ".jpg";
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(stick + "/MEDIA/IMAGE/" + MediaEncrypt.encrypt(file) + ".jpg"));
            }
            // both clips converted once, each named with its extension; every clip of both
            // programmes, one.mp4 in each, named by one of them with its size
            string[] videos = Directory.GetFiles(stick + "/MEDIA/VIDEO", "*.mp4");
            Assert.Equal(2, videos.Length);
            string[] clips = Directory.GetFiles(stick + "/MEDIA", "*.pls").SelectMany(pls => Regex.Matches(File.ReadAllText(pls), "name=\"\\w+\\.mp4\".*?sw5159Signature=\"(\\w*)\" sw5159Size=\"(\\d*)\"").Cast<Match>()).Select(clip => clip.Groups[1].Value + ".mp4 " + clip.Groups[2].Value).ToArray();
            Assert.Equal(3, clips.Length);
            Assert.All(clips, clip => Assert.Contains(clip, videos.Select(video => Path.GetFileName(video) + " " + new FileInfo(video).Length)));
            // red.jpg's conversion, and one of each of the three pictures
            Assert.Equal(4, Directory.GetFiles(stick + "/MEDIA/YUV", "*.yuv").Length);
        }

        [Fact]
        public void Cancel_StopsARunningSave()
        {
            if (!UnderStick())
            {
                return;
            }
            Schedule(false, 60);
            bool cancelled = false;
            Save(form =>
            {
                // while mencoder converts the video
                if (!cancelled && TestApp.Field<AdPlayListCard3>(form, "m_CardEngine").p != null && Process.GetProcessesByName("mencoder").Length > 0)
                {
                    cancelled = true;
                    form.BeginInvoke(new Action(TestApp.Field<Button>(form, "btnCancel").PerformClick));
                }
            });

            Assert.Equal(new[] { MainForm.GetString("CardProgressForm.CancelMessage"), MainForm.GetString("CardProgressForm.Cancel") }, messages);
            Assert.Empty(Process.GetProcessesByName("mencoder"));
            Assert.False(File.Exists(stick + "/MEDIA/PlayList.SCH"));
        }

        [Fact]
        public void Save_WithNothingScheduled_SaysSo_AndWithNoDriveTicked_WritesNothing()
        {
            page = new XUC_StepPage_4_Output();
            Save(null);
            Assert.Equal(new[] { MainForm.GetString("XUC_StepPage_4_Output.NoPlayList") }, messages);

            MainForm.scheduleItemLoadList.Add(new ScheduleItem());
            Save(null);
            Assert.Single(messages);
            Assert.Empty(Directory.GetFileSystemEntries(app + "/buffer"));
            Assert.Empty(Directory.GetFileSystemEntries(stick));
        }

        private static string Done(string disks)
        {
            return MainForm.GetString("CardProgressForm.Complete") + Environment.NewLine + Environment.NewLine + string.Format(MainForm.GetString("CardProgressForm.Success"), disks);
        }

        /// <summary>
        /// The card of Schedule's programme: its folders, schedule, programme and key; the three
        /// pictures, each under its own signature with its own bytes; the converted video and the
        /// logo (a BMP) under the signatures the programme names them by.
        /// </summary>
        private void AssertCard(string disk)
        {
            Assert.True(Directory.Exists(disk + "/SYSTEM"));
            string[] pictures = new[] { "red", "green", "blue" }.Select(c => app + "/prog/" + c + ".jpg").ToArray();
            Assert.Equal(pictures.Select(p => MediaEncrypt.encrypt(p) + ".jpg").OrderBy(n => n), Directory.GetFiles(disk + "/MEDIA/IMAGE").Select(Path.GetFileName).OrderBy(n => n));
            Assert.All(pictures, p => Assert.Equal(File.ReadAllBytes(p), File.ReadAllBytes(disk + "/MEDIA/IMAGE/" + MediaEncrypt.encrypt(p) + ".jpg")));
            foreach (string[] kind in new[] { new[] { "VIDEO", "*.mp4" }, new[] { "LOGO", "*.bmp" } })
            {
                Assert.Contains(Directory.GetFiles(disk + "/MEDIA/" + kind[0], kind[1]), file => Path.GetFileNameWithoutExtension(file) == MediaEncrypt.encrypt(file));
            }
            F.AssertContainer(disk + "/MEDIA/PlayList.SCH", "%SCH", 1);
            F.AssertContainer(Directory.GetFiles(disk + "/MEDIA", "*.pls").Single(), "%PLS", 1);
            Assert.Equal(16, new FileInfo(disk + "/MEDIA/ADPKey.BIN").Length);
        }

        /// <summary>
        /// A programme of the template T1 (a 160x120 screen: Video, Image1, Image2 and Logo) with
        /// a video of the given length, red and green pictures in Image1, a blue one in Image2 and
        /// a logo, in the loop or in the slot 08:00-12:30; the stick ticked.
        /// </summary>
        private void Schedule(bool timed, int seconds)
        {
            string prog = app + "\\prog\\";
            Directory.CreateDirectory(prog);
            Process.Start("ffmpeg", "-v error -y -f lavfi -i testsrc=size=320x240:rate=25:duration=" + seconds + " -preset ultrafast -pix_fmt yuv420p " + app + "/prog/v.mp4").WaitForExit();
            F.Jpeg(prog + "red.jpg", 64, 48);
            F.Jpeg(prog + "green.jpg", 48, 64);
            F.Jpeg(prog + "blue.jpg", 32, 32);
            F.Jpeg(prog + "logo.jpg", 20, 20);
            File.WriteAllText(prog + "SyriTor.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><TorranoPoster type=\"screentemplate\" templateType=\"1\"><Templatename>T1</Templatename>"
                + "<Programme id=\"\" name=\"T1\"><ScreenType height=\"120\" rotation=\"\" width=\"160\"/><Screen count=\"5\">"
                + "<Area height=\"100%\" left=\"0%\" model=\"1\" name=\"Video\" top=\"0%\" width=\"75%\" zindex=\"1\" id=\"1\"/>"
                + "<Area height=\"50%\" left=\"75%\" model=\"2\" name=\"Image1\" top=\"0%\" width=\"25%\" zindex=\"2\" id=\"2\"/>"
                + "<Area height=\"25%\" left=\"75%\" model=\"2\" name=\"Image2\" top=\"50%\" width=\"25%\" zindex=\"3\" id=\"3\"/>"
                + "<Area height=\"25%\" left=\"75%\" model=\"8\" name=\"Logo\" top=\"75%\" width=\"25%\" zindex=\"4\" id=\"4\"/></Screen></Programme></TorranoPoster>");
            ScheduleItem item = new ScheduleItem("", "", "", "");
            item.XmlFilePath = prog + "SyriTor.xml";
            item.ScreenMode = "300";
            item.ScreenScale = "1";
            item.Zones = "4";
            MainForm.scheduleItemLoadList.Add(item);
            foreach (string[] media in new[] { "vidGridControl v.mp4", "img1GridControl red.jpg green.jpg", "img2GridControl blue.jpg", "logoGridControl logo.jpg" }.Select(m => m.Split(' ')))
            {
                DataTable table = MainForm.m_DataSet.Tables.Add(item.Id + "_" + media[0]);
                foreach (string column in new[] { "sequenceNumber", "imageFile", "imageFileFull", "intervalTime", "transferMode" })
                {
                    table.Columns.Add(column);
                }
                for (int i = 1; i < media.Length; i++)
                {
                    table.Rows.Add(i.ToString(), media[i], prog + media[i], "00:00:05", "1");
                }
            }
            Utilities.playModel = timed ? Utilities.PlayModel.TimerModel : Utilities.PlayModel.LoopModel;
            Utilities.dsLoop = new DataSet();
            DataTable loop = Utilities.dsLoop.Tables.Add();
            foreach (string column in new[] { "Position", "PicPath", "ScheduleItemId", "TotalTime" })
            {
                loop.Columns.Add(column);
            }
            if (timed)
            {
                item.IsDateAssigned = item.IsTimeAssigned = true;
                item.BeginDateTime = DateTime.Parse("2010/01/01 08:00");
                item.EndDateTime = DateTime.Parse("2030/01/01 12:30");
            }
            else
            {
                loop.Rows.Add("1", "", item.Id, "00:00:05");
            }

            page = new XUC_StepPage_4_Output();
            TestApp.Field<CheckEdit>(Rows()[stick + "/"], "Check").Checked = true;
        }

        /// <summary>
        /// The editor as a new user leaves it on step 4, on a MainForm over app: from a 1920x1080
        /// template of a background, a video area and two image areas, a programme of red.jpg and
        /// one.mp4 saved, then one made on step 2 and never saved, its media picked in the file
        /// dialog: one.mp4 and two.mp4 in the video area, blue.jpg and green.jpg in Image1,
        /// white.jpg in Image2; Next; the saved one added with step 3's "+"; Next.
        /// </summary>
        internal static XUC_StepPage_Container OnStep4(string app)
        {
            string scene = app + "/SCENE/exportsale/Horizontal/";
            Directory.CreateDirectory(app + "/CompanyInfo");
            File.WriteAllText(app + "/CompanyInfo/Tester.reg", "<SyriTor><RegisterInfo><Trade>exportsale</Trade></RegisterInfo></SyriTor>");
            Directory.CreateDirectory(scene + "T2");
            File.WriteAllText(scene + "T2.Xml", "<TorranoPoster type=\"screentemplate\" templateType=\"1\"><Programme id=\"\" name=\"T2\"><ScreenType height=\"1080\" rotation=\"\" width=\"1920\"/><Screen count=\"4\">"
                + "<Area height=\"40%\" left=\"5%\" model=\"1\" name=\"Image1\" top=\"10%\" width=\"40%\" zindex=\"1\" id=\"1\"/>"
                + "<Area height=\"40%\" left=\"55%\" model=\"1\" name=\"Image2\" top=\"10%\" width=\"40%\" zindex=\"2\" id=\"2\"/>"
                + "<Area height=\"40%\" left=\"5%\" model=\"0\" name=\"Video\" top=\"55%\" width=\"40%\" zindex=\"3\" id=\"3\"/>"
                + "<Area height=\"100%\" left=\"0%\" model=\"9\" name=\"Bg\" color=\"Black\" top=\"0%\" width=\"100%\" zindex=\"0\" id=\"0\"/></Screen></Programme></TorranoPoster>");
            F.Jpeg(scene + "T2/Bg.jpg", 192, 108);
            Directory.CreateDirectory(app + "/media");
            F.Jpeg(app + "/media/red.jpg", 64, 48);
            F.Jpeg(app + "/media/blue.jpg", 32, 32);
            F.Jpeg(app + "/media/green.jpg", 48, 32);
            F.Jpeg(app + "/media/white.jpg", 40, 40);
            Step2Tests.Clip(app + "/media/one.mp4", 1);
            Step2Tests.Clip(app + "/media/two.mp4", 2);
            XUC_StepPage_Container container = new MainForm().xuc_sp_container;
            // what MainForm_Load leaves, and step 1's choice
            MainForm.m_BufferFolder = app + "\\buffer\\";
            TestApp.Loaded();
            Utilities.playModel = Utilities.PlayModel.LoopModel;
            MainForm.currentScale = "";
            XUC_StepPage_2_PlaylistEdit.templateNameFromScene = "Horizontal\\T2.Xml";
            TemplateProperty.TemplateName = "T2";
            container.xuc_sp_schedule.ClearDataForToStart();
            container.xuc_sp_edit.UpdateTemplate();
            MainForm.resourceFileList.Clear();
            MainForm.resourceFileList.Add(new ResourceFile { AreaType = "Image1", Name = "red.jpg", FileFullName = "red.jpg", TransMode = "5", Duration = "00:00:15" });
            MainForm.resourceFileList.Add(new ResourceFile { AreaType = "Video", Name = "one.mp4", FileFullName = "one.mp4", TransMode = "0", Duration = "00:00:01" });
            container.xuc_sp_edit.AddSaveProgramMedia(app + "\\media");
            container.SaveProgram(app + "\\saved");
            container.xuc_sp_schedule.ClearDataForToStart();
            container.xuc_sp_edit.UpdateTemplate();
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            Queue<string> picks = new Queue<string>(new[] { "one.mp4 two.mp4", "blue.jpg green.jpg", "white.jpg" });
            Form answered = null;
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                foreach (FolderBrowserForm picker in Application.OpenForms.OfType<FolderBrowserForm>().Where(f => f.DialogResult == DialogResult.None).ToList())
                {
                    TestApp.Field<Control>(picker, "textEditProgramPath").Text = app;
                    TestApp.Field<Control>(picker, "textEditProgramName").Text = "saved";
                    TestApp.Call(picker, "peOK_MouseClick", picker, left);
                }
                // the file dialog, which gives the paths with "/"
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != answered && Step2Tests.All<Button>(f).Any(b => b.Text == "Open"));
                if (dialog != null)
                {
                    answered = dialog;
                    Step2Tests.Open(dialog, picks.Dequeue().Split(' ').Select(name => app + "/media/" + name));
                }
            };
            user.Start();
            foreach (string area in new[] { "Video", "Image1", "Image2" })
            {
                Step2Tests.Add(container.xuc_sp_edit, area);
            }
            MainForm.pageIndex = 2;
            TestApp.Call(container, "pictureEditNext_MouseClick", null, left);
            TestApp.Call(container.xuc_sp_schedule, "peProLoopAdd_MouseClick", TestApp.Field<Control>(container.xuc_sp_schedule, "peProLoopAdd"), left);
            user.Dispose();
            TestApp.Call(container, "pictureEditNext_MouseClick", null, left);
            return container;
        }

        /// <summary>
        /// Clicks "Save to USB"; while it runs, watch sees the card progress form, and each message
        /// box is read and answered OK.
        /// </summary>
        private void Save(Action<Form> watch)
        {
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is MessageBoxB)
                    {
                        messages.Add(TestApp.Field<Control>(form, "labelControl1").Text);
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is CardProgressForm)
                    {
                        watch(form);
                    }
                }
            };
            user.Start();
            TestApp.Call(page, "pictureEditSaveToUSB_MouseClick", TestApp.Field<Control>(page, "pictureEditSaveToUSB"), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            user.Stop();
        }

        private Dictionary<string, XUC_USB> Rows()
        {
            return TestApp.Field<Control>(page, "xtraScrollableControlUSB").Controls.OfType<XUC_USB>().ToDictionary(row => row.driverName);
        }

        /// <summary>
        /// true when the stand-in is preloaded; otherwise (once per test method) runs the test in
        /// a runner that preloads it, fails if that run fails, and returns false.
        /// </summary>
        private static bool UnderStick([CallerMemberName] string test = null)
        {
            if ((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("vfatdrive"))
            {
                return true;
            }
            if (!reran.Add(test))
            {
                return false;
            }
            string tests = typeof(UsbCardTests).Assembly.Location;
            string source = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(tests), "../../../../stubs/VfatDrive/vfatdrive.c"));
            string shim = Path.GetDirectoryName(source) + "/bin/vfatdrive.so";
            Directory.CreateDirectory(Path.GetDirectoryName(shim));
            Assert.Equal("", Run("gcc", "-shared -fPIC -O2 -o \"" + shim + "\" \"" + source + "\" -ldl", null));
            string runner = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "xunit.console").Location;
            string output = Run("mono", "\"" + runner + "\" \"" + tests + "\" -noshadow -noappdomain -parallel none -method " + typeof(UsbCardTests).FullName + "." + test, shim);
            Assert.True(output.Contains("Errors: 0, Failed: 0") && !output.Contains("Total: 0"), output);
            return false;
        }

        private static string Run(string program, string arguments, string preload)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            if (preload != null)
            {
                info.EnvironmentVariables["LD_PRELOAD"] = preload;
            }
            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output.Result + errors;
            }
        }
    }
}
