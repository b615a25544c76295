using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using SyriTor.PackageCore;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// Step 4's terminal tab and the terminal network. The editor's network is started as
    /// MainForm_Load starts it (MyUdpServer, then MyServer), on free loopback ports; terminals are
    /// the stand-in stubs/Terminal (one process each) or, where only the list matters, the rows a
    /// terminal's login and status leave in the Terminal table.
    /// </summary>
    public class TerminalTests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "term-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly int tcpPort = FreePort(), editorUdpPort = FreePort(), terminalUdpPort = FreePort();
        private readonly List<Process> terminals = new List<Process>();
        private readonly List<string> printed = new List<string>();
        private XUC_StepPage_4_Output page;
        private bool serving;

        public TerminalTests()
        {
            Directory.CreateDirectory(app + "/data");
            File.WriteAllText(app + "/Language.txt", "en");
            TestApp.StartIn(app);
            MainForm.CreateNetLog();
            MainForm.DEFAULT_CULTURE = new CultureInfo("en-US");
            SyriTor.PackageCore.Utilities.dataBasePath = PackageCoreTestFiles.Database(app + "/data");
            MainForm.UDPSendPort = terminalUdpPort;
            Utilities.SelectResolution = "All";
            MainForm.m_AppPath = app;
            MainForm.m_PublishDisk = app + "\\FTPServer\\";
            MainForm.m_MediaFolder = MainForm.m_PublishDisk + "\\MEDIA\\";
            MainForm.m_SchFolder = MainForm.m_PublishDisk + "\\SCHEDULE\\";
            Sql("insert into Terminal(SN_MACHINE,Name,Online,State) values('SN0001','Lobby',0,1),('SN0002','Hall',0,1); insert into Download(TerminalID,CurrentCount) values('SN0001',0),('SN0002',0)");
        }

        public void Dispose()
        {
            foreach (Process terminal in terminals)
            {
                terminal.Kill();
                terminal.WaitForExit();
            }
            if (serving)
            {
                // its accept thread logs the interrupted accept beside the exe before it ends
                MyServer.EndListening();
                ((Thread)typeof(MyServer).GetField("thd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Join();
            }
            if (page != null)
            {
                TestApp.Field<System.Timers.Timer>(page, "timer1").Stop();
                (page.FindForm() as MainForm)?.Dispose();
            }
            Utilities.SelectResolution = "All";
            MainForm.m_Logger.Close();
            TestApp.Restore();
            Directory.Delete(app, true);
        }

        [Fact]
        public void Terminal_ComesOnlineInTheTerminalTab_AndGoesOfflineWhenItStopsReporting()
        {
            StartEditor();
            Process terminal = StartTerminal("SN0001", "1");
            WaitFor(() => Printed("status reported: HTTP 200"));
            Assert.Contains(Printed(), line => line.StartsWith("time: Received:") && line.Contains(";Verification:") && line.Contains(";Signature:"));

            OpenTerminalTab();
            Assert.Equal(new[] { "SN0001 Lobby 127.0.0.1 1920*1080" }, Rows());

            // switched off: no more status; eleven minutes later the 30-second check ages it
            terminal.Kill();
            terminal.WaitForExit();
            terminals.Remove(terminal);
            Sql("update Terminal set HeartbeatTime='" + DateTime.Now.AddMinutes(-11) + "'");
            TestApp.Call(page, "timer1_Elapsed", null, null);
            Assert.Empty(Rows());
            Assert.Equal("0 1", Sql("select Online||' '||State from Terminal where SN_MACHINE='SN0001'"));
        }

        [Fact]
        public void Publish_ToTheTickedTerminal_WritesTheSchedule_AndTheTerminalDownloadsIt()
        {
            StartEditor();
            StartTerminal("SN0001", "1");
            WaitFor(() => Printed("status reported: HTTP 200"));
            ScheduleAnImage();
            TestApp.Field<CheckEdit>(OpenTerminalTab().Single(), "Check").Checked = true;

            Assert.Equal(new[] { "Publish Success" }, Dialogs(Publish));

            string schedule = Directory.GetDirectories(app + "/FTPServer/SCHEDULE").Single();
            Assert.Equal(app + "\\FTPServer\\SCHEDULE\\" + Path.GetFileName(schedule), Sql("select SchPath from Terminal where SN_MACHINE='SN0001'"));
            Assert.Equal("1", Sql("select Total>0 from Download where TerminalID='SN0001'"));
            // the download notice: the schedule, its playlist and the three pictures, as published
            WaitFor(() => Printed("download done: 5 files in " + app + "/terminal"));
            string[] published = Directory.GetFiles(app + "/FTPServer", "*", SearchOption.AllDirectories);
            string[] got = Directory.GetFiles(app + "/terminal");
            Assert.Equal(5, got.Length);
            Assert.All(got, file => Assert.Contains(published, f => Path.GetFileName(f).StartsWith(Path.GetFileName(file)) && File.ReadAllBytes(f).SequenceEqual(File.ReadAllBytes(file))));
            Assert.Equal("5", Sql("select CurrentCount from Download where TerminalID='SN0001'"));
            // each picture in FTPServer\MEDIA under its own name, with its own bytes, as its Media row names it
            foreach (string picture in new[] { "red", "green", "blue" }.Select(name => app + "/prog/" + name + ".jpg"))
            {
                Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(Sql("select Path5159 from Media where Sig5159='" + MediaEncrypt.encrypt(picture) + "'")));
            }
        }

        [Fact]
        public void Publish_TheProgrammeMadeOnStep2_AndOneAddedWithPlus_TheTerminalGetsBoth()
        {
            StartEditor();
            StartTerminal("SN0001", "1");
            WaitFor(() => Printed("status reported: HTTP 200"));
            page = UsbCardTests.OnStep4(app).xuc_sp_output;
            TestApp.Field<CheckEdit>(OpenTerminalTab().Single(), "Check").Checked = true;

            Assert.Equal(new[] { "Publish Success" }, Dialogs(Publish));

            WaitFor(() => Printed("download done: 12 files in " + app + "/terminal"));
            // both clips, one.mp4 for each programme, and the three pictures' conversions under
            // names of their own
            string[] names = { "one.mp4", "one.mp4", "two.mp4", "blue.jpg", "green.jpg", "white.jpg" };
            Assert.All(names, name => Assert.Equal(names.Count(n => n == name), Printed().Count(line => line.StartsWith("media ") && line.EndsWith(" (" + name + "): HTTP 200"))));
            Assert.Equal(10, Directory.GetFiles(app + "/terminal").Length);
            string[] playlists = Directory.GetFiles(app + "/terminal", "*.pls").Select(File.ReadAllText).ToArray();
            Assert.Equal(2, playlists.Length);
            Assert.All(new[] { "red.jpg", "blue.jpg" }, picture => Assert.Contains(playlists, playlist => playlist.Contains("name=\"" + picture + "\"")));
            // one Media row for each signature, and each programme's Size is its own playlist's
            Assert.Equal("0", Sql("select count(*) - count(distinct Sig) from Media"));
            XmlDocument schedule = new XmlDocument();
            schedule.Load(Directory.GetDirectories(app + "/FTPServer/SCHEDULE").Single() + "/PlayList.SCH");
            Assert.All(schedule.SelectNodes("/Schedule/Programme").Cast<XmlElement>(), programme => Assert.Equal(new FileInfo(app + "/FTPServer/MEDIA/" + programme.GetAttribute("name")).Length.ToString(), programme["Size"].InnerText));
        }

        [Fact]
        public void Rename_ByDoubleClickOnTheName_RefusesADuplicateWithItsMessage()
        {
            ReportedOnline("SN0001", "1920*1080");
            ReportedOnline("SN0002", "1920*1080");
            XUC_Terminal lobby = OpenTerminalTab().First(row => row.TerminalSN == "SN0001");

            Assert.Equal(new[] { "Name already exists!" }, Dialogs(() => Rename(lobby, "Hall")));
            Assert.Equal("Lobby", TestApp.Field<LabelControl>(lobby, "lblName").Text);

            Assert.Empty(Dialogs(() => Rename(lobby, " Entrance ")));
            Assert.Equal("Entrance", TestApp.Field<LabelControl>(lobby, "lblName").Text);
            Assert.Equal("Entrance", Sql("select Name from Terminal where SN_MACHINE='SN0001'"));
        }

        [Fact]
        public void ResolutionFilter_ListsOnlyTheTerminalsOfTheChosenScreen()
        {
            ReportedOnline("SN0001", "1920*1080");
            ReportedOnline("SN0002", "1080*1920");
            OpenTerminalTab();

            List<string> offered = null;
            Dialogs(() => TestApp.Call(page, "pictureEditResolution_MouseClick", null, null), form =>
            {
                ComboBoxEdit choice = TestApp.Field<ComboBoxEdit>(form, "comboBoxEditResolution");
                offered = choice.Properties.Items.Cast<string>().ToList();
                choice.SelectedIndex = offered.IndexOf("1080*1920");
                TestApp.Call(TestApp.Field<SimpleButton>(form, "simpleButtonConfirm"), "OnClick", EventArgs.Empty);
            });

            Assert.Equal(new[] { "All", "1080*1920", "1920*1080" }, offered);
            Assert.Equal(new[] { "SN0002 Hall 127.0.0.1 1080*1920" }, Rows());
            Assert.Equal("1080*1920", Utilities.SelectResolution);
        }

        [Fact]
        public void Publish_WithNoTerminalTicked_AsksForOne()
        {
            ReportedOnline("SN0001", "1920*1080");
            OpenTerminalTab();

            Assert.Equal(new[] { "Please select a terminal!" }, Dialogs(Publish));
            Assert.False(Directory.Exists(app + "/FTPServer"));
        }

        [Fact]
        public void Publish_ToATerminalOfAnotherScreen_IsRefusedWithItsName()
        {
            ReportedOnline("SN0001", "1920*1080");
            ReportedOnline("SN0002", "1080*1920");
            TemplateProperty.Resolution = "1920*1080";
            foreach (XUC_Terminal row in OpenTerminalTab())
            {
                TestApp.Field<CheckEdit>(row, "Check").Checked = true;
            }

            Assert.Equal(new[] { "Hall: the terminal's resolution does not match the program's resolution.\r\n" }, Dialogs(Publish));
            Assert.False(Directory.Exists(app + "/FTPServer"));
        }

        [Fact]
        public void UnknownSerial_IsRefusedAtLogin_AndLeavesTheTableAlone()
        {
            StartEditor();
            StartTerminal("SN9999", "1");

            WaitFor(() => Printed("login of SN9999 refused by 127.0.0.1:" + tcpPort + ": HTTP 400"));
            Assert.Equal("2", Sql("select count(*) from Terminal where Online=0 and State=1 and IP is null"));
        }

        [Fact]
        public void AnotherEditorHoldingTheNetworkId_KeepsThisOneFromServing()
        {
            using (UdpClient other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // the other editor answers this one's claim of the ID with its own
                MyUdpServer.UdpServer(editorUdpPort, MainForm.ADEPNetID);
                MyUdpServer.UdpBroadCasetADPE(MainForm.ADEPNetID, ((IPEndPoint)other.Client.LocalEndPoint).Port, 5);
                IPEndPoint claimant = new IPEndPoint(IPAddress.Any, 0);
                string claim = Encoding.ASCII.GetString(other.Receive(ref claimant));
                Assert.StartsWith("ADPE:" + MainForm.ADEPNetID + ":5:", claim);
                byte[] answer = Encoding.ASCII.GetBytes("ADPE:" + MainForm.ADEPNetID + ":5:other");
                other.Send(answer, answer.Length, claimant);
            }
            SyriTor.PackageCore.Utilities.MainStatus = null;
            MyServer.StartListening(tcpPort);
            serving = true;

            WaitFor(() => SyriTor.PackageCore.Utilities.MainStatus != null);
            Assert.Equal("The network service could not be started. Please check the network settings.", SyriTor.PackageCore.Utilities.MainStatus);
            Form busy = null;
            WaitFor(() => (busy = Application.OpenForms.OfType<MessageBoxB>().FirstOrDefault()) != null);
            busy.Invoke(new Action(busy.Close));
        }

        // ---- the editor and its terminals

        private void StartEditor()
        {
            MyUdpServer.UdpServer(editorUdpPort, MainForm.ADEPNetID);
            MyUdpServer.UdpBroadCastClient(MainForm.ADEPNetID, terminalUdpPort, 1);
            MyUdpServer.UdpBroadCasetADPE(MainForm.ADEPNetID, editorUdpPort, 5);
            MyServer.StartListening(tcpPort);
            serving = true;
        }

        private Process StartTerminal(string sn, string sense)
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(TerminalTests).Assembly.Location), "../../../../stubs/Terminal/bin/Release/Terminal.exe"));
            Assert.True(File.Exists(exe), exe + " is built with the solution");
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Join(" ", "\"" + exe + "\"", sn, "\"" + app + "/terminal\"", MainForm.ADEPNetID, sense, terminalUdpPort, tcpPort, 1));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process terminal = Process.Start(info);
            terminal.OutputDataReceived += (s, e) => { lock (printed) { if (e.Data != null) printed.Add(e.Data); } };
            terminal.BeginOutputReadLine();
            terminals.Add(terminal);
            return terminal;
        }

        private bool Printed(string line)
        {
            return Printed().Contains(line);
        }

        /// <summary>The terminals' lines so far, copied under the lock: their output goes on arriving.</summary>
        private string[] Printed()
        {
            lock (printed)
            {
                return printed.ToArray();
            }
        }

        /// <summary>
        /// What a terminal's login and first status leave in its row.
        /// </summary>
        private void ReportedOnline(string sn, string screen)
        {
            Sql("update Terminal set Online=1,State=0,IP='127.0.0.1',Screen='" + screen + "',HeartbeatTime='" + DateTime.Now + "' where SN_MACHINE='" + sn + "'");
        }

        /// <summary>
        /// Steps 1 to 3 stood for by the statics they set: a programme of a 160x120 template whose
        /// Image1 area shows a red and a green picture and whose Image2 area a blue one, in the
        /// loop, for a 1920*1080 template resolution.
        /// </summary>
        private void ScheduleAnImage()
        {
            string prog = app + "\\prog\\";
            Directory.CreateDirectory(prog);
            Directory.CreateDirectory(MainForm.m_BufferFolder = app + "\\buffer\\");
            PackageCoreTestFiles.Jpeg(prog + "red.jpg", 64, 48);
            PackageCoreTestFiles.Jpeg(prog + "green.jpg", 48, 64);
            PackageCoreTestFiles.Jpeg(prog + "blue.jpg", 32, 32);
            File.WriteAllText(prog + "SyriTor.xml", "<TorranoPoster type=\"screentemplate\" templateType=\"1\"><Templatename>T1</Templatename><Programme id=\"\" name=\"T1\">"
                + "<ScreenType height=\"120\" rotation=\"\" width=\"160\"/><Screen count=\"2\"><Area height=\"50%\" left=\"0%\" model=\"2\" name=\"Image1\" top=\"0%\" width=\"50%\" zindex=\"1\" id=\"1\"/>"
                + "<Area height=\"50%\" left=\"50%\" model=\"2\" name=\"Image2\" top=\"0%\" width=\"50%\" zindex=\"2\" id=\"2\"/></Screen></Programme></TorranoPoster>");
            MainForm.m_Tag = string.Empty;
            MainForm.currentStatus = MainForm.PlayListStatus.New;
            MainForm.m_DataSet = new DataSet();
            MainForm.StaticTextDI = new Dictionary<string, StaticTextEdit>();
            MainForm.DefaultItem = new ScheduleItem();
            ScheduleItem item = new ScheduleItem("", "", "", "") { XmlFilePath = prog + "SyriTor.xml", ScreenMode = "300", ScreenScale = "1", Zones = "2" };
            MainForm.scheduleItemLoadList = new List<ScheduleItem> { item };
            DataTable loop = (Utilities.dsLoop = new DataSet()).Tables.Add();
            foreach (string[] area in new[] { "img1GridControl red.jpg green.jpg", "img2GridControl blue.jpg" }.Select(a => a.Split(' ')))
            {
                DataTable media = MainForm.m_DataSet.Tables.Add(item.Id + "_" + area[0]);
                foreach (string column in "sequenceNumber imageFile imageFileFull intervalTime transferMode".Split(' '))
                {
                    media.Columns.Add(column);
                }
                for (int i = 1; i < area.Length; i++)
                {
                    media.Rows.Add(i.ToString(), area[i], prog + area[i], "00:00:05", "1");
                }
            }
            foreach (string column in "Position PicPath ScheduleItemId TotalTime".Split(' '))
            {
                loop.Columns.Add(column);
            }
            loop.Rows.Add("1", "", item.Id, "00:00:05");
            Utilities.playModel = Utilities.PlayModel.LoopModel;
            TemplateProperty.Resolution = "1920*1080";
        }

        // ---- step 4

        private List<XUC_Terminal> OpenTerminalTab()
        {
            page = page ?? new XUC_StepPage_4_Output();
            TestApp.Call(page, "lblToTerminalTitle_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            return TestApp.Field<Control>(page, "xtraScrollableControlTerminal").Controls.OfType<XUC_Terminal>().ToList();
        }

        private List<string> Rows()
        {
            return TestApp.Field<Control>(page, "xtraScrollableControlTerminal").Controls.OfType<XUC_Terminal>()
                .Select(row => row.TerminalSN + " " + row.TerminalName + " " + row.TerminalIP + " " + row.TerminalScreen).ToList();
        }

        private static void Rename(XUC_Terminal row, string name)
        {
            TestApp.Call(row, "lblName_DoubleClick", null, EventArgs.Empty);
            TestApp.Field<TextEdit>(row, "textEditName").Text = name;
            TestApp.Call(row, "textEditName_Leave", null, EventArgs.Empty);
        }

        private void Publish()
        {
            TestApp.Call(page, "PictureEditAdd_MouseClick", TestApp.Field<PictureEdit>(page, "pictureEditPublish"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Runs the action and answers the dialogs it opens: the filter with choose; the message
        /// boxes are read and closed. Returns their texts.
        /// </summary>
        private static List<string> Dialogs(Action action, Action<PublishResolutionSelectForm> choose = null)
        {
            List<string> texts = new List<string>();
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
            watch.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToList())
                {
                    if (form is PublishResolutionSelectForm)
                    {
                        choose((PublishResolutionSelectForm)form);
                    }
                    else if (form is MessageBoxB || form is MessageBoxC)
                    {
                        texts.Add(TestApp.Field<Control>(form, form is MessageBoxC ? "memoEdit1" : "labelControl1").Text);
                        form.Close();
                    }
                }
            };
            watch.Start();
            try
            {
                action();
            }
            finally
            {
                watch.Dispose();
            }
            return texts;
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out");
                Thread.Sleep(50);
            }
        }

        private static string Sql(string sql)
        {
            using (SQLiteConnection db = new SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
            {
                db.Open();
                return Convert.ToString(new SQLiteCommand(sql, db).ExecuteScalar());
            }
        }

        private static int FreePort()
        {
            using (Socket probe = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                probe.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)probe.LocalEndPoint).Port;
            }
        }
    }
}
