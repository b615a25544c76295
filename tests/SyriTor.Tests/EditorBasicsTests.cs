using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ChannelWe.Utilities.Logger;
using Microsoft.Win32;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// The editor's small shared pieces, each through the editor's own code: the trial record
    /// (Blowfish, DES, the net log) and a saved template's preview (Xbutton areas drawn by
    /// DrawThumbnail). The network ID's Blowfish round trip goes through NetWorkForm in MenuTests.
    /// </summary>
    public class EditorBasicsTests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"));

        public EditorBasicsTests()
        {
            Directory.CreateDirectory(app);
        }

        public void Dispose()
        {
            Directory.Delete(app, true);
        }

        [Fact]
        public void TrialStart_IsRecordedOnFirstRun_AndReadBackOnTheNext()
        {
            string key = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + ClsCreateKEY.MD532Str("REG_KEY_SEED_PLACEHOLDER");
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
            MainForm.m_Logger = Logger.CreateFileLogger(app + "/SyriTorNet.log", "{ts}{z}  [{ln:1w}]  {msg}");
            MainForm.m_Logger.Open();
            DateTime before = DateTime.Now.AddSeconds(-1);
            try
            {
                Assert.False(new CheckTrial(app).IsExistReg());
                Assert.True(File.Exists(app + "/SyriTor.dat"));

                CheckTrial next = new CheckTrial(app);
                Assert.True(next.IsExistReg());
                Assert.Equal("1", next.RegeditExpired);
                Assert.InRange(next.RegeditTime, before, DateTime.Now);
                MainForm.m_Logger.Close();
                Assert.Contains("Connection Info:", File.ReadAllText(app + "/SyriTorNet.log"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void SavedTemplate_WritesItsAreas_AndAPreviewOfTheCanvas()
        {
            MainForm.m_AppPath = app;
            MainForm.m_Trade = "exportsale";
            TemplateProperty.Horizon = true;
            TemplateProperty.Resolution = "1088*612";
            TemplateProperty.TemplateName = "T1";
            TemplateProperty.BeBackGround = false;
            Panel canvas = new Panel { Name = "T1", Size = new Size(544, 306), BackColor = Color.Black };
            canvas.Controls.Add(new Xbutton { Tag = "0", Text = "Video", Location = new Point(10, 20), Size = new Size(128, 64), BackColor = Color.MediumPurple, Xwidth = 256, Xheight = 128 });

            new SyriTor.Template.Save(canvas, app + "/T1.Xml", 1088, 612);

            XmlDocument xml = new XmlDocument();
            xml.Load(app + "/T1.Xml");
            XmlElement area = (XmlElement)xml.SelectSingleNode("/TorranoPoster/Programme/Screen/Area");
            Assert.Equal("Video", area.GetAttribute("name"));
            Assert.Equal("23.53%", area.GetAttribute("width"));
            using (Bitmap preview = new Bitmap(app + "/SCENE/exportsale/Horizontal/T1/Preview.png"))
            {
                Assert.Equal(canvas.Size, preview.Size);
                Assert.Equal(Color.MediumPurple.ToArgb(), preview.GetPixel(74, 70).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), preview.GetPixel(300, 200).ToArgb());
            }
        }
    }
}
