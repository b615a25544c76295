using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// The editor's start, tried as a new user would: each test copies the built editor into a
    /// fresh install folder and starts it in its own process (closing the editor ends its process)
    /// with its own registry folder; EditorStartDriver plays the scenario inside it.
    /// </summary>
    public class EditorStartTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string app;

        public EditorStartTests()
        {
            app = root + "/app";
            string built = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(app + file.Substring(built.Length)));
                File.Copy(file, app + file.Substring(built.Length));
            }
            Directory.CreateDirectory(root + "/registry");
            File.WriteAllText(app + "/Language.txt", "en");
            CompilerResults launcher = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = app + "/Launcher.exe" },
                "class L { static int Main(string[] a) { return (int)System.Reflection.Assembly.LoadFrom(a[0])"
                + ".GetType(\"SyriTor.Tests.EditorStartDriver\").GetMethod(\"Run\").Invoke(null, new object[] { a }); } }");
            Assert.False(launcher.Errors.HasErrors);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>The file Register writes after a valid registration.</summary>
        private void Registered()
        {
            File.WriteAllText(app + "/CompanyInfo/ACME.reg", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SyriTor>\n<RegisterInfo>\n<Trade>catering</Trade>\n"
                + "<Company>ACME</Company>\n<Email>user@example.com</Email>\n<SN>registered</SN>\n</RegisterInfo>\n</SyriTor>\n");
        }

        private Dictionary<string, string> Start(string scenario)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + app + "/Launcher.exe\" \"" + app + "/SyriTor.Tests.dll\" " + scenario);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = root + "/registry";
            Dictionary<string, string> seen = new Dictionary<string, string>();
            using (Process editor = Process.Start(info))
            {
                for (string line; (line = editor.StandardOutput.ReadLine()) != null;)
                {
                    if (line.Contains("="))
                    {
                        seen[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                    }
                }
                editor.WaitForExit();
            }
            Assert.False(seen.ContainsKey("error"), seen.ContainsKey("error") ? seen["error"] : "");
            return seen;
        }

        [Fact]
        public void FirstStart_ShowsRegister_RefusesEachBadEntryWithItsMessage_CancelEnds()
        {
            Dictionary<string, string> seen = Start("RegisterScenario");
            ResourceManager texts = new ResourceManager("SyriTor.Globalization.SyriTor", typeof(MainForm).Assembly);
            CultureInfo en = CultureInfo.CreateSpecificCulture("en");
            Assert.Equal(texts.GetString("RegisterForm.CompanyInfo", en), seen["company"]);
            Assert.Equal(texts.GetString("RegisterForm.EmailForamt", en), seen["email"]);
            Assert.Equal(texts.GetString("RegisterForm.SNChecked", en), seen["sn"]);
            Assert.Equal("0", seen["regFiles"]);
            Assert.Equal("returned False", seen["main"]);
        }

        [Fact]
        public void RegisteredInstall_StartsOnTheStartPage_AndTheNextStartReadsTheTrialBack()
        {
            Registered();
            Directory.CreateDirectory(app + "/FTPServer/MEDIA");
            Directory.CreateDirectory(app + "/FTPServer/SCHEDULE/old");
            // T1 plays the programme "keep", which shows the picture "pic"; the rest of MEDIA goes,
            // a file without an extension too
            Directory.CreateDirectory(app + "/FTPServer/SCHEDULE/t1");
            File.WriteAllText(app + "/FTPServer/SCHEDULE/t1/PlayList.SCH", "<Schedule><Programme><Signature>keep</Signature></Programme></Schedule>");
            File.WriteAllText(app + "/FTPServer/MEDIA/keep.pls", "<TorranoPoster><Programme><AreaList><Resource sw110Signature=\"pic\"/></AreaList></Programme></TorranoPoster>");
            foreach (string name in new[] { "pic.jpg", "old.jpg", "notes" })
            {
                File.WriteAllText(app + "/FTPServer/MEDIA/" + name, "");
            }
            Sqlite("insert into Terminal(SN_MACHINE, Online, State, SchPath) values ('T1', 1, 0, '" + app + "/FTPServer/SCHEDULE/t1')");

            Dictionary<string, string> first = Start("StartScenario");
            Assert.Equal("splash True True register False startPage True False oldSchedule False", first["start"]);
            Assert.Equal("2|1", Sqlite("select Online, State from Terminal"));
            Assert.Equal(new[] { "keep.pls", "pic.jpg" }, Directory.GetFiles(app + "/FTPServer/MEDIA").Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal("True 2", first["trial"]);
            DateTime expires = DateTime.Parse(first["expires"].Substring(6));
            Assert.InRange((expires - DateTime.Now).TotalDays, 29.9, 30);

            Dictionary<string, string> second = Start("StartScenario");
            Assert.Equal(first["start"], second["start"]);
            Assert.Equal("True 2", second["trial"]);
            Assert.Equal(first["expires"], second["expires"]);

            // Trial data gone while the registry remembers the first start: that counts as run out.
            File.Delete(app + "/SyriTor.dat");
            Assert.Equal("register", Start("StartScenario")["start"]);
        }

        [Fact]
        public void TopBorder_Drags_MaximiseAndRestoreResizeThePages_CloseEnds()
        {
            Registered();
            Dictionary<string, string> seen = Start("WindowScenario");
            // The control panel maximises the window at start; the pages follow the size once shown.
            string[] screen = seen["screen"].Split('x');
            Assert.StartsWith(seen["screen"] + " ", seen["started"]);
            Assert.Equal("1024x768 980x528", seen["restored"]);
            Assert.Equal(seen["restored"], seen["step1"]);
            Assert.Equal(seen["screen"] + " " + (int.Parse(screen[0]) - 44) + "x" + (int.Parse(screen[1]) - 240), seen["maximised"]);
            Assert.Equal(seen["restored"], seen["restoredAgain"]);
            Assert.Equal("80x40", seen["moved"]);
            // Then minimise (Xvfb has no window manager to show it) and close: the process has
            // ended, without the driver's timeout.
        }

        [Fact]
        public void NextAndPrevious_WalkTheSteps_TheBarFollows_AndReturnReachesTheStartPage()
        {
            Registered();
            string folder = app + "/SCENE/exportsale/Horizontal/Shop";
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + ".Xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><TorranoPoster type=\"screentemplate\" templateType=\"0\" version=\"1.0.1\"><Templatename>Shop</Templatename>"
                + "<Programme id=\"\" name=\"Shop\"><ScreenType height=\"1080\" rotation=\"\" width=\"1920\"/><Screen count=\"1\">"
                + "<Area height=\"100%\" left=\"0%\" model=\"0\" name=\"Bg\" top=\"0%\" width=\"100%\" zindex=\"0\" id=\"0\"/></Screen></Programme></TorranoPoster>");
            using (Bitmap picture = new Bitmap(192, 108))
            {
                picture.Save(folder + "/Preview.png", ImageFormat.Png);
                picture.Save(folder + "/Bg.jpg", ImageFormat.Jpeg);
            }
            Dictionary<string, string> seen = Start("StepsScenario");

            string[] page = { "", "1 XUC_StepPage_1_TemplateSelect", "2 XUC_StepPage_2_PlaylistEdit", "3 XUC_StepPage_3_PlaylistSchedule", "4 XUC_StepPage_4_Output" };
            string walk = " next True previous True return False bar ";
            Func<string, int> bar = key => int.Parse(seen[key].Substring(seen[key].LastIndexOf(' ') + 1));
            Assert.Equal(page[1] + walk + bar("select"), seen["select"]);
            Assert.Equal(page[2] + walk + bar("next1"), seen["next1"]);
            Assert.Equal(page[3] + walk + bar("next2"), seen["next2"]);
            Assert.Equal(page[4] + " next False previous True return False bar " + bar("next3"), seen["next3"]);
            Assert.True(bar("select") < bar("next1") && bar("next1") < bar("next2") && bar("next2") < bar("next3"));
            Assert.Equal(seen["next2"], seen["previous1"]);
            Assert.Equal(seen["next1"], seen["previous2"]);
            Assert.Equal(seen["select"], seen["previous3"]);
            Assert.StartsWith("1 start", seen["previous4"]);
            // The schedule flow starts at step 3, where the return button stands for Previous.
            Assert.Equal(page[3] + " next True previous False return True bar " + bar("next2"), seen["schedule"]);
            Assert.Equal(seen["next3"], seen["scheduleNext"]);
            Assert.Equal(seen["schedule"], seen["schedulePrevious"]);
            Assert.StartsWith("1 start", seen["return"]);
        }

        private string Sqlite(string sql)
        {
            ProcessStartInfo info = new ProcessStartInfo("sqlite3", app + "/data/SyriTor.db \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                return p.StandardOutput.ReadToEnd().Trim();
            }
        }
    }
}
