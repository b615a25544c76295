using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("SyriTor.Tests.UpdaterTestsFirst", "SyriTor.Tests")]

namespace SyriTor.Tests
{
    // Inside the namespace, so MainForm and MessageBoxB are the updater's, not SyriTor's.
    using SyritorUpdate;
    using SyritorUpdate.Stubs;

    /// <summary>
    /// Runs the updater's tests before the editor's, each class otherwise in xunit's order. After
    /// the editor's tests (their sockets, threads and child processes) Mono was seen, about one run
    /// in five, to lose the event of the updater's first connection, which then hung for 100 s.
    /// </summary>
    public class UpdaterTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(collection => collection.DisplayName.EndsWith(".UpdaterTests") ? 0 : 1);
        }
    }

    /// <summary>
    /// The updater (SyritorUpdate) against the update-server stand-in. The updater works beside its exe
    /// (Application.StartupPath, which Mono takes from the command line), so each test points the
    /// command line at a temp program folder holding version 1.0, and the server serves 1.1:
    /// SyriTor.exe and Plugins\a.dll changed, readme.txt the same, New.dat new.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        private readonly string served;
        private readonly int port;
        private UpdateServer server;

        public UpdaterTests()
        {
            served = app + "-new";
            Directory.CreateDirectory(app + "/Update");
            Directory.CreateDirectory(app + "/Plugins");
            Directory.CreateDirectory(served + "/Plugins");
            File.WriteAllText(app + "/SyriTor.exe", "old editor");
            File.WriteAllText(app + "/Plugins/a.dll", "old plugin");
            File.WriteAllText(app + "/readme.txt", "same");
            string files = "";
            foreach (string path in new[] { "SyriTor.exe", "Plugins\\a.dll", "readme.txt" })
            {
                files += "<File><Path>" + path + "</Path><Size>10</Size><Signature>" + UpdateServer.Signature(app + "/" + path) + "</Signature></File>";
            }
            File.WriteAllText(app + "/Update/Update.xml", "<SyriTor><CheckInfo version=\"1.0\">" + files + "</CheckInfo></SyriTor>");
            File.WriteAllText(app + "/Version.txt", "1.0");
            File.WriteAllText(app + "/Language.txt", "en");

            // The new "editor" is a managed exe that ends at once when started without arguments.
            File.Copy(typeof(UpdateServer).Assembly.Location, served + "/SyriTor.exe");
            File.WriteAllText(served + "/Plugins/a.dll", "new plugin");
            File.WriteAllText(served + "/readme.txt", "same");
            File.WriteAllBytes(served + "/New.dat", Enumerable.Range(0, 20000).Select(i => (byte)(i % 251 + 1)).ToArray());

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            File.WriteAllText(app + "/UpdateAddress.txt", "http://127.0.0.1:" + port + "/syriTor/");
            server = new UpdateServer(served, "1.1", port, "Fixes and a new data file.");
            server.Start();

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            TestApp.StartIn(app);
        }

        public void Dispose()
        {
            TestApp.Restore();
            server.Stop();
            Directory.Delete(app, true);
            Directory.Delete(served, true);
        }

        [Fact]
        public void Update_ListsDownloadsResumesInstalls_AndFinishStartsTheEditor()
        {
            // An interrupted run left New.bin with the first 8000 bytes (zeros here, so the result
            // shows they were kept and only the rest was fetched).
            Directory.CreateDirectory(app + "/download");
            File.WriteAllBytes(app + "/download/New.bin", new byte[8000]);

            MainForm form = new MainForm();
            List<DownloadInfo> list = TestApp.Field<List<DownloadInfo>>(form, "update_file");
            Assert.Equal(new[] { "New.dat 19", "Plugins\\a.dll 0" }, list.Take(2).Select(f => f.FilePath + " " + f.FileSize));
            Assert.Equal(new[] { "SyriTor.exe" }, list.Skip(2).Select(f => f.FilePath));
            Assert.Equal("Fixes and a new data file.", Find(form, "richTextBox1").Text);
            ShowAndWait(form);

            byte[] sent = File.ReadAllBytes(served + "/New.dat");
            Assert.Equal(new byte[8000].Concat(sent.Skip(8000)), File.ReadAllBytes(app + "/New.dat"));
            Assert.Equal("new plugin", File.ReadAllText(app + "/Plugins/a.dll"));
            Assert.Equal(File.ReadAllBytes(served + "/SyriTor.exe"), File.ReadAllBytes(app + "/SyriTor.exe"));
            Assert.Equal("1.1", File.ReadAllText(app + "/Version.txt"));
            Assert.False(Directory.Exists(app + "/download"));
            string xml = File.ReadAllText(app + "/Update/Update.xml");
            Assert.Contains(UpdateServer.Signature(served + "/SyriTor.exe"), xml);
            Assert.Contains(UpdateServer.Signature(served + "/Plugins/a.dll"), xml);

            TestApp.Call(form, "ButtonNext_MouseClick", Find(form, "ButtonNext"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Process editor = TestApp.Field<Process>(form, "pro");
            Assert.True(editor.WaitForExit(30000));
            Assert.Equal(0, editor.ExitCode);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FromTheBuiltProgramFolder_NewFilesAndFoldersInstall_AndLaterOnlyAChangedFileIsOffered()
        {
            // The program folder as the one build command leaves it, the updater and Update\Update.xml beside the editor.
            string built = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UpdaterTests).Assembly.Location), "../../../../SyriTor/bin/Release"));
            Assert.True(File.Exists(built + "/SyritorUpdate.exe") && File.Exists(built + "/SyritorUpdate.exe.config"));
            Directory.Delete(app, true);
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(app + file.Substring(built.Length)));
                File.Copy(file, app + file.Substring(built.Length));
            }
            File.WriteAllText(app + "/UpdateAddress.txt", "http://127.0.0.1:" + port + "/syriTor/");
            // 1.1: the editor and BroadcastAddress.txt changed, ReleaseNotes.txt new, Plugins\a.dll new in a new folder.
            File.Delete(served + "/readme.txt");
            File.Move(served + "/New.dat", served + "/Plugins/a.dll.new");
            File.Delete(served + "/Plugins/a.dll");
            File.Move(served + "/Plugins/a.dll.new", served + "/Plugins/a.dll");
            File.WriteAllText(served + "/BroadcastAddress.txt", "127.0.0.2");
            File.WriteAllText(served + "/ReleaseNotes.txt", "notes");

            MainForm form = new MainForm();
            ShowAndWait(form);
            Assert.Equal(File.ReadAllBytes(served + "/Plugins/a.dll"), File.ReadAllBytes(app + "/Plugins/a.dll"));
            Assert.Equal("127.0.0.2 notes 1.1", File.ReadAllText(app + "/BroadcastAddress.txt") + " " + File.ReadAllText(app + "/ReleaseNotes.txt") + " " + File.ReadAllText(app + "/Version.txt"));
            Assert.False(Directory.Exists(app + "/download"));
            string[] files = { "BroadcastAddress.txt", "Plugins\\a.dll", "ReleaseNotes.txt", "SyriTor.exe" };
            XmlDocument xml = new XmlDocument();
            xml.Load(app + "/Update/Update.xml");
            Assert.Equal(files.Select(f => f + " " + UpdateServer.Signature(served + "/" + f.Replace('\\', '/'))),
                xml.SelectNodes("/SyriTor/CheckInfo/File").Cast<XmlNode>().Select(f => f["Path"].InnerText + " " + f["Signature"].InnerText).OrderBy(f => f, StringComparer.Ordinal));
            TestApp.Call(form, "ButtonNext_MouseClick", Find(form, "ButtonNext"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(TestApp.Field<Process>(form, "pro").WaitForExit(30000));

            // Started again, nothing is offered and it ends; at 1.2, only the file that changed is.
            RunWithin(new MainForm(), 10000);
            File.WriteAllText(served + "/BroadcastAddress.txt", "127.0.0.3");
            Serve("1.2");
            form = new MainForm();
            Assert.Equal(new[] { "BroadcastAddress.txt" }, TestApp.Field<List<DownloadInfo>>(form, "update_file").Select(f => f.FilePath));
            form.Dispose();
        }

        [Theory]
        [InlineData("nothing newer", "1.1")]
        [InlineData("no server", "1.0")]
        [InlineData("newer, no file changed", "1.1")]
        public void NothingNewOrNoServer_EndsWithoutError(string server, string version)
        {
            if (server == "nothing newer")
            {
                File.WriteAllText(app + "/Version.txt", "1.1");
            }
            else if (server == "no server")
            {
                this.server.Stop();
            }
            else
            {
                File.WriteAllText(served + "/SyriTor.exe", "old editor");
                File.WriteAllText(served + "/Plugins/a.dll", "old plugin");
                File.Delete(served + "/New.dat");
            }
            MainForm form = new MainForm();
            RunWithin(form, 10000);
            Assert.False(Directory.Exists(app + "/download"));
            Assert.Equal("old editor", File.ReadAllText(app + "/SyriTor.exe"));
            Assert.Equal(version, File.ReadAllText(app + "/Version.txt"));
        }

        [Fact]
        public void FailedDownload_OffersRetry_AndRetryTriesAgain()
        {
            MainForm form = new MainForm();
            File.Move(served + "/New.dat", app + "-New.dat");   // listed, but gone when fetched
            ShowAndWait(form);
            Assert.True(Find(form, "simpleButtonRetry").Visible);
            Assert.Equal("New.dat     download failed", Find(form, "InfoLbl").Text);
            Assert.Equal("1.0", File.ReadAllText(app + "/Version.txt"));
            Assert.Equal("old plugin", File.ReadAllText(app + "/Plugins/a.dll"));

            File.Move(app + "-New.dat", served + "/New.dat");
            TestApp.Call(form, "simpleButtonRetry_Click", null, EventArgs.Empty);
            TestApp.WaitFor(() => !form.backgroundWorker.IsBusy);
            Assert.Equal(File.ReadAllBytes(served + "/New.dat"), File.ReadAllBytes(app + "/New.dat"));
            Assert.Equal("1.1", File.ReadAllText(app + "/Version.txt"));
            form.Dispose();
        }

        [Fact]
        public void Cancel_AsksForConfirmation_ThenCloses()
        {
            MainForm form = new MainForm();
            server.Stop();   // gone after the check: the downloads fail and Cancel stays on
            ShowAndWait(form);

            // Answers the question as a user would: first with Cancel (the updater stays), then OK.
            DialogResult answer = DialogResult.Cancel;
            string asked = null;
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.OfType<MessageBoxB>().ToList())
                {
                    asked = box.Controls.OfType<Label>().First().Text;
                    box.DialogResult = answer;
                }
            };
            user.Start();
            TestApp.Call(form, "simpleButton2_Click", null, EventArgs.Empty);
            Assert.False(form.IsDisposed);
            answer = DialogResult.OK;
            TestApp.Call(form, "simpleButton2_Click", null, EventArgs.Empty);
            user.Stop();
            Assert.Equal("Cancel the update and close the updater?", asked);
            Assert.True(form.IsDisposed);
            Assert.Equal("1.0", File.ReadAllText(app + "/Version.txt"));
        }

        private void Serve(string version)
        {
            server.Stop();
            server = new UpdateServer(served, version, port, "");
            server.Start();
        }

        private static void ShowAndWait(MainForm form)
        {
            form.Show();
            TestApp.WaitFor(() => MainForm.m_status == MainForm.DownloadStatus.Finished && !form.backgroundWorker.IsBusy);
        }

        /// <summary>Application.Run, failing instead of hanging if the form doesn't end by itself.</summary>
        private static void RunWithin(Form form, int milliseconds)
        {
            bool late = false;
            System.Windows.Forms.Timer limit = new System.Windows.Forms.Timer { Interval = milliseconds };
            limit.Tick += (s, e) => { late = true; form.Close(); };
            limit.Start();
            Application.Run(form);
            limit.Stop();
            Assert.False(late, "the updater did not end by itself");
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }
    }
}
