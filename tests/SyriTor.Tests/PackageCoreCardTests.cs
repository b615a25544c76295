using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SyriTor.PackageCore;
using Xunit;
using F = SyriTor.Tests.PackageCoreTestFiles;

namespace SyriTor.Tests
{
    public class PackageCoreCardTests
    {
        /// <summary>
        /// One programme as the editor saves it beside ADPlaylist.GPL: PlayList.SCH naming p1.pls,
        /// whose Video area plays v.mp4, whose Image1 area shows i.jpg and whose Logo is l.jpg.
        /// </summary>
        private static CreateCardParameter Playlist(string t, string disk)
        {
            string src = t + "\\src\\";
            ScheduleItem item = new ScheduleItem();
            item.ScreenMode = "300";
            item.XmlFilePath = src + "p1.pls";
            item.MediaCollection.Add(new MediaItem(F.Video(src + "v.mp4")));
            item.img1Collection.Add(new MediaItem(F.Jpeg(src + "i.jpg", 64, 48)));
            item.logoCollection.Add(new MediaItem(F.Jpeg(src + "l.jpg", 32, 32)));
            string resource = "<Resource name=\"{0}\" sw110Signature=\"{1}\" sw110Signature1=\"\" sw5159Signature=\"{1}\" sw5159Size=\"0\" fid=\"\" mode=\"\"><URL>" + t + "\\src</URL></Resource>";
            File.WriteAllText(src + "p1.pls", "<?xml version=\"1.0\" encoding=\"utf-8\"?><TorranoPoster><Programme id=\"" + item.Id + "\">"
                + "<ScreenType width=\"160\" height=\"120\"/><Screen><Area name=\"Video\" width=\"75%\" height=\"100%\"/><Area name=\"Image1\" width=\"25%\" height=\"50%\"/><Area name=\"Logo\" width=\"10%\" height=\"10%\"/></Screen>"
                + "<AreaList name=\"Video\">" + string.Format(resource, "v.mp4", item.MediaCollection[0].Signature) + "</AreaList>"
                + "<AreaList name=\"Image1\">" + string.Format(resource, "i.jpg", item.img1Collection[0].Signature) + "</AreaList>"
                + "<AreaList name=\"Logo\">" + string.Format(resource, "l.jpg", item.logoCollection[0].Signature) + "</AreaList></Programme></TorranoPoster>");
            File.WriteAllText(src + "PlayList.SCH", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Schedule><Programme id=\"1\" name=\"p1.pls\" fid=\"\"><Signature>p1</Signature><Size>0</Size></Programme></Schedule>");
            File.WriteAllText(src + "ADPlaylist.GPL", "playlist");
            CreateCardParameter para = new CreateCardParameter(new List<string> { disk });
            para.MediaFiles.AddRange(new[] { src + "ADPlaylist.GPL", src + "v.mp4", src + "i.jpg", src + "l.jpg" });
            para.ScheduleItems.Add(item);
            return para;
        }

        private static List<string> CreateCard(CreateCardParameter para, bool publish)
        {
            AdPlayListCard3.bePublish = publish;
            AdPlayListCard3.TerminalType = "SW110";
            // a conversion whose end mencoder never reports would keep CreateCard waiting
            Task<List<string>> run = Task.Run(() => new AdPlayListCard3().CreateCard(F.Worker(), F.Worker(), new DoWorkEventArgs(para)));
            Assert.True(run.Wait(TimeSpan.FromMinutes(2)), "CreateCard did not end");
            return run.Result;
        }

        [Fact]
        public void CardModeWritesTheCardFolders()
        {
            string t = F.NewFolder();
            string disk = t + "\\card\\";
            Directory.CreateDirectory(disk);
            CreateCardParameter para = Playlist(t, disk);
            File.WriteAllText(t + "\\src\\key.BIN", "key");
            para.MediaFiles.Add(t + "\\src\\key.BIN");
            string key = Application.StartupPath + "\\buffer\\ADPKey.BIN";
            if (File.Exists(key))
            {
                File.Delete(key);
            }

            Assert.Equal(new[] { disk, "", "", "" }, CreateCard(para, false).ToArray());

            foreach (string folder in new[] { "SYSTEM", "SCHEDULE", "MEDIA\\BG", "MEDIA\\IMP\\IMAGE", "MEDIA\\IMP\\AUDIO" })
            {
                Assert.True(Directory.Exists(disk + folder), folder);
            }
            // mencoder's AVI, named by its own signature
            string video = Assert.Single(Directory.GetFiles(disk + "MEDIA\\VIDEO"));
            Assert.Equal(Path.GetFileNameWithoutExtension(video), MediaEncrypt.encrypt(video));
            Assert.Equal("RIFF", Encoding.ASCII.GetString(File.ReadAllBytes(video), 0, 4));
            // 40x60 zone: 4-byte header, Y plane, quarter-width U and V planes
            byte[] yuv = File.ReadAllBytes(Assert.Single(Directory.GetFiles(disk + "MEDIA\\YUV")));
            Assert.Equal(4 + 40 * 60 + 2 * 10 * 60, yuv.Length);
            Assert.Equal(new byte[] { 0, 40, 0, 60 }, new[] { yuv[0], yuv[1], yuv[2], yuv[3] });
            Assert.Single(Directory.GetFiles(disk + "MEDIA\\IMAGE"));
            // the logo, re-drawn as a BMP, named by its signature
            string logo = Assert.Single(Directory.GetFiles(disk + "MEDIA\\LOGO", "*.bmp"));
            Assert.Equal(Path.GetFileNameWithoutExtension(logo), MediaEncrypt.encrypt(logo));
            F.AssertContainer(disk + "MEDIA\\PlayList.SCH", "%SCH", 1);
            F.AssertContainer(Assert.Single(Directory.GetFiles(disk + "MEDIA", "*.pls")), "%PLS", 1);
            F.AssertContainer(disk + "MEDIA\\ADPlaylist.GPL", "%GPL", 2);
            Assert.Equal("key", File.ReadAllText(disk + "MEDIA\\key.BIN"));
            Assert.Equal(16, File.ReadAllBytes(key).Length);
        }

        [Fact]
        public void PublishModeFillsFtpFoldersAndDatabase()
        {
            string t = F.NewFolder();
            string disk = t + "\\FTPServer\\";
            Directory.CreateDirectory(disk + "MEDIA");
            Directory.CreateDirectory(disk + "SCHEDULE");
            PackageCore.Utilities.dataBasePath = F.Database(t);
            using (SQLiteConnection db = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
            {
                db.Open();
                new SQLiteCommand("insert into Terminal(SN_MACHINE,Online,State) values('SN1',1,0); insert into Download(TerminalID) values('SN1')", db).ExecuteNonQuery();
            }
            PackageCore.Utilities.terminalSNList.Clear();
            PackageCore.Utilities.terminalSNList.Add("SN1");

            Assert.Equal(new[] { "", "", "", "" }, CreateCard(Playlist(t, disk), true).ToArray());

            string schedule = Assert.Single(Directory.GetDirectories(disk + "SCHEDULE"));
            Assert.True(File.Exists(schedule + "/PlayList.SCH"));
            string video = Assert.Single(Directory.GetFiles(disk + "MEDIA", "*.mp4"));
            using (SQLiteConnection db = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
            {
                db.Open();
                SQLiteCommand query = new SQLiteCommand("select SchPath from Terminal where SN_MACHINE='SN1'", db);
                Assert.Equal(Application.StartupPath + "\\FTPServer\\SCHEDULE\\" + Path.GetFileName(schedule), query.ExecuteScalar());
                query.CommandText = "select Total > 0 and MediaTotal = 2 from Download where TerminalID='SN1'";
                Assert.Equal(1L, query.ExecuteScalar());
                query.CommandText = "select count(*) from Media where Sig=@sig and RefCount=1";
                query.Parameters.AddWithValue("@sig", Path.GetFileNameWithoutExtension(video));
                Assert.NotEqual(0L, query.ExecuteScalar());
                // the editor reads Online and State with a plain (int) cast
                query.CommandText = "select State from Terminal";
                Assert.IsType<int>(query.ExecuteScalar());
            }
        }
    }
}
