using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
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
    /// and 3 are stood for by the statics they set: one programme (a video and an image) added to
    /// the loop, or to a time slot.
    /// </summary>
    public class UsbCardTests : IDisposable
    {
        private static readonly HashSet<string> reran = new HashSet<string>();
        private readonly string app = Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string stick;
        private readonly List<string> messages = new List<string>();
        private XUC_StepPage_4_Output page;

        public UsbCardTests()
        {
            stick = app + "/stick";
            Directory.CreateDirectory(stick);
            Directory.CreateDirectory(app + "/buffer");
            Environment.SetEnvironmentVariable("VFAT_DRIVES", stick);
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

            Assert.Equal(MainForm.GetString("CardProgressForm.Complete") + Environment.NewLine + Environment.NewLine + string.Format(MainForm.GetString("CardProgressForm.Success"), stick + "/"), messages.Single());
            Assert.True(progress > 0);
            Assert.True(Directory.Exists(stick + "/SYSTEM"));
            // the video converted by mencoder (an AVI) and the image, each once
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Directory.GetFiles(stick + "/MEDIA/VIDEO").Single()), 0, 4));
            Assert.Equal(0xD8FF, BitConverter.ToUInt16(File.ReadAllBytes(Directory.GetFiles(stick + "/MEDIA/IMAGE").Single()), 0));
            F.AssertContainer(stick + "/MEDIA/PlayList.SCH", "%SCH", 1);
            F.AssertContainer(Directory.GetFiles(stick + "/MEDIA", "*.pls").Single(), "%PLS", 1);
            Assert.Equal(16, new FileInfo(stick + "/MEDIA/ADPKey.BIN").Length);
            // the schedule packed onto the stick, with the slot of a timed one
            Assert.Equal(timed, File.ReadAllText(app + "/buffer/PlayList.SCH").Contains("08:00"));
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

        /// <summary>
        /// A programme of the template T1 (a 160x120 screen: Video and Image1) with a video of the
        /// given length and an image, in the loop or in the slot 08:00-12:30; the stick ticked.
        /// </summary>
        private void Schedule(bool timed, int seconds)
        {
            string prog = app + "\\prog\\";
            Directory.CreateDirectory(prog);
            Process.Start("ffmpeg", "-v error -y -f lavfi -i testsrc=size=320x240:rate=25:duration=" + seconds + " -preset ultrafast -pix_fmt yuv420p " + app + "/prog/v.mp4").WaitForExit();
            F.Jpeg(prog + "i.jpg", 64, 48);
            File.WriteAllText(prog + "SyriTor.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><TorranoPoster type=\"screentemplate\" templateType=\"1\"><Templatename>T1</Templatename>"
                + "<Programme id=\"\" name=\"T1\"><ScreenType height=\"120\" rotation=\"\" width=\"160\"/><Screen count=\"3\">"
                + "<Area height=\"100%\" left=\"0%\" model=\"1\" name=\"Video\" top=\"0%\" width=\"75%\" zindex=\"1\" id=\"1\"/>"
                + "<Area height=\"50%\" left=\"75%\" model=\"2\" name=\"Image1\" top=\"0%\" width=\"25%\" zindex=\"2\" id=\"2\"/></Screen></Programme></TorranoPoster>");
            ScheduleItem item = new ScheduleItem("", "", "", "");
            item.XmlFilePath = prog + "SyriTor.xml";
            item.ScreenMode = "300";
            item.ScreenScale = "1";
            item.Zones = "2";
            MainForm.scheduleItemLoadList.Add(item);
            foreach (string[] media in new[] { new[] { "vidGridControl", "v.mp4" }, new[] { "img1GridControl", "i.jpg" } })
            {
                DataTable table = MainForm.m_DataSet.Tables.Add(item.Id + "_" + media[0]);
                foreach (string column in new[] { "sequenceNumber", "imageFile", "imageFileFull", "intervalTime", "transferMode" })
                {
                    table.Columns.Add(column);
                }
                table.Rows.Add("1", media[1], prog + media[1], "00:00:05", "1");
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
            string output = Run("mono", "\"" + runner + "\" \"" + tests + "\" -noshadow -parallel none -method " + typeof(UsbCardTests).FullName + "." + test, shim);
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
