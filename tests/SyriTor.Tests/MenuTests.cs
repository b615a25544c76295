using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ChannelWe.AdPlayListEditor;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using SyriTor.Properties;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// The top bar's menu (XUC_FormTopBorder_ControlPanel) and the dialogs it opens, each item
    /// clicked the way its menu entry does, in a temp program folder.
    /// </summary>
    public class MenuTests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid().ToString("N"));

        public MenuTests()
        {
            Directory.CreateDirectory(app + "/buffer");
            TestApp.StartIn(app);
            MainForm.m_AppPath = app;
            File.WriteAllText(app + "/Language.txt", "en");
            MainForm.DEFAULT_CULTURE = CultureInfo.CreateSpecificCulture("en");
            MainForm.bl = new Blowfish("YOUR_BLOWFISH_KEY");
        }

        public void Dispose()
        {
            MainForm.DEFAULT_CULTURE = CultureInfo.CreateSpecificCulture("en");
            TestApp.Restore();
            Directory.Delete(app, true);
        }

        [Fact]
        public void NetworkId_EnteredInTheNetworkDialog_IsSavedEncrypted_AndReadAtTheNextStart()
        {
            string notice = null;
            WhenShown<NetWorkForm>(form =>
            {
                TestApp.Field<TextBox>(form, "txtNetID").Text = "0042";
                WhenShown<MessageBoxB>(box => { notice = TestApp.Field<LabelControl>(box, "labelControl1").Text; box.Close(); });
                TestApp.Call(form, "peOK_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            });
            Click(new XUC_FormTopBorder_ControlPanel(), "barButtonItemNetWork");

            Assert.Equal(MainForm.GetString("XUC_FormTopBorder_ControlPanel.ReStartSoft"), notice);
            Assert.DoesNotContain("0042", File.ReadAllText(app + "/Config/Server.txt"));
            MainForm.ADEPNetID = "1234";
            MainForm.GetNetID();
            Assert.Equal("0042", MainForm.ADEPNetID);
        }

        [Fact]
        public void NetworkId_NotFourDigits_IsRefused_AndNothingIsWritten()
        {
            NetWorkForm form = new NetWorkForm();
            KeyPressEventArgs letter = new KeyPressEventArgs('a');
            TestApp.Call(form, "txtNetID_KeyPress", null, letter);
            Assert.True(letter.Handled);

            string tip = null;
            WhenShown<MessageBoxB>(box => { tip = TestApp.Field<LabelControl>(box, "labelControl1").Text; box.Close(); });
            TestApp.Field<TextBox>(form, "txtNetID").Text = "42";
            TestApp.Call(form, "peOK_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

            Assert.Equal(MainForm.GetString("NetWorkForm.cueMsg"), tip);
            Assert.False(form.IsChangeNetID);
            Assert.False(File.Exists(app + "/Config/Server.txt"));
            form.Dispose();
        }

        [Fact]
        public void Language_ChosenInTheMenu_ShowsOnEveryPageAtOnce_AndTheNextStartKeepsIt()
        {
            Directory.CreateDirectory(app + "/CompanyInfo");
            File.WriteAllText(app + "/CompanyInfo/ACME.reg", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SyriTor>\n<RegisterInfo>\n<Trade>catering</Trade>\n"
                + "<Company>ACME</Company>\n<Email>user@example.com</Email>\n<SN>registered</SN>\n</RegisterInfo>\n</SyriTor>\n");
            using (MainForm main = new MainForm())
            {
                XUC_FormTopBorder_ControlPanel panel = main.xuc_formTopBorder.xuc_controlPanel;
                Click(panel, "barButtonItemChinese");

                Assert.Equal("zh-CN", File.ReadAllText(app + "/Language.txt"));
                Assert.Equal("选项", TestApp.Field<BarButtonItem>(panel, "barButtonItemOptions").Caption);
                Assert.Equal("电脑", TestApp.Field<LabelControl>(main.xuc_startPage, "labelPC").Text);
                Assert.Equal("所有移动磁盘", TestApp.Field<CheckEdit>(main.xuc_sp_container.xuc_sp_output, "checkEditAllRemovableDisk").Text);
                Assert.Equal("zh-CN", MainForm.GetDefaultCulture().Name);

                Click(panel, "barButtonItemEnglish");
                Assert.Equal("Options", TestApp.Field<BarButtonItem>(panel, "barButtonItemOptions").Caption);
                Assert.Equal("en", File.ReadAllText(app + "/Language.txt"));
            }
        }

        [Fact]
        public void OptionsAndAbout_OpenFromTheMenu_AndClose()
        {
            File.WriteAllText(app + "/Version.txt", "1.0");
            XUC_FormTopBorder_ControlPanel panel = new XUC_FormTopBorder_ControlPanel();
            int interval = Settings.Default.DefaultImageInterval, mode = Settings.Default.DefaultSlideMode;
            try
            {
                WhenShown<OptionForm>(form =>
                {
                    TestApp.Field<NumericUpDown>(form, "numImageInterval").Value = 45;
                    TestApp.Field<NumericUpDown>(form, "numSlideMode").Value = 3;
                    TestApp.Field<Button>(form, "btnOK").PerformClick();
                });
                Click(panel, "barButtonItemOptions");
                Assert.Equal(45, Settings.Default.DefaultImageInterval);
                Assert.Equal(3, Settings.Default.DefaultSlideMode);

                string version = null;
                WhenShown<AboutForm>(form => { version = TestApp.Field<Label>(form, "lblVersion").Text; TestApp.Field<Button>(form, "btnOK").PerformClick(); });
                Click(panel, "barButtonItemAbout");
                Assert.Equal("Version 1.0", version);
            }
            finally
            {
                Settings.Default.DefaultImageInterval = interval;
                Settings.Default.DefaultSlideMode = mode;
            }
        }

        [Fact]
        public void Help_AsksTheDesktopToOpenTheHelpFile_AndAMissingOpenerChangesNothing()
        {
            Directory.CreateDirectory(app + "/help");
            File.WriteAllText(app + "/help/SyriTor_help_export_V1.0.chm", "help");
            Directory.CreateDirectory(app + "/opener");
            // written under another name first, so that "opened" never stands empty
            File.WriteAllText(app + "/opener/xdg-open", "#!/bin/sh\necho \"$1\" > \"" + app + "/opening\" && mv \"" + app + "/opening\" \"" + app + "/opened\"\n");
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + app + "/opener/xdg-open\"") { UseShellExecute = false }).WaitForExit();
            XUC_FormTopBorder_ControlPanel panel = new XUC_FormTopBorder_ControlPanel();
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                Environment.SetEnvironmentVariable("PATH", app + "/opener:" + path);
                Click(panel, "barButtonItemHelp");
                Stopwatch watch = Stopwatch.StartNew();
                while (!File.Exists(app + "/opened") && watch.Elapsed.TotalSeconds < 20)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(app + "/help/SyriTor_help_export_V1.0.chm", File.ReadAllText(app + "/opened").Trim());

                Environment.SetEnvironmentVariable("PATH", app + "/help");
                Click(panel, "barButtonItemHelp");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void PhoneList_WritesTheNumbersEnteredToTheCardsConfig()
        {
            PhoneSettings form = new PhoneSettings();
            form.Show();
            try
            {
                TestApp.Field<TextEdit>(form, "textEditNameOut").Text = "Alice";
                TestApp.Field<TextEdit>(form, "textEditPhoneOut").Text = "13800138000";
                TestApp.Call(form, "pictureEdit3_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                TestApp.Field<TextEdit>(form, "textEditNameIn").Text = "Bob & Co";
                TestApp.Field<TextEdit>(form, "textEditPhoneIn").Text = "021";
                TestApp.Call(form, "pictureEditAddIn_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                TestApp.Call(form, "pictureEdit1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

                XmlDocument cfg = new XmlDocument();
                cfg.Load(app + "/buffer/clientParameter.cfg");
                XmlElement callOut = (XmlElement)cfg.SelectSingleNode("/ClientParameterConfig/CallOut/group/config");
                XmlElement callIn = (XmlElement)cfg.SelectSingleNode("/ClientParameterConfig/CallIn/config");
                Assert.Equal("13800138000", callOut.GetAttribute("phoneNumber"));
                Assert.Equal("Bob & Co", callIn.GetAttribute("name"));
                Assert.True(SyriTor.PackageCore.Utilities.bePhone);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            finally
            {
                SyriTor.PackageCore.Utilities.bePhone = false;
                form.Dispose();
            }
        }

        /// <summary>The menu entry's click, as the menu makes it.</summary>
        private static void Click(XUC_FormTopBorder_ControlPanel panel, string item)
        {
            TestApp.Call(TestApp.Field<BarItem>(panel, item), "OnClick");
        }

        /// <summary>Acts as the user on the next form of type T to show, from inside its modal loop.</summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer user = new Timer { Interval = 50 };
            user.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    user.Dispose();
                    act(form);
                }
            };
            user.Start();
        }
    }
}
