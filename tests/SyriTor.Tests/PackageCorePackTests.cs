using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SyriTor.PackageCore;
using Xunit;
using F = SyriTor.Tests.PackageCoreTestFiles;

namespace SyriTor.Tests
{
    public class PackageCorePackTests
    {
        [Fact]
        public void CompressorsPackFilesIntoTheirContainers()
        {
            string t = F.NewFolder();
            string image = F.Jpeg(t + "\\src\\i.jpg", 64, 48);
            string audio = t + "\\src\\a.mp3";
            File.WriteAllBytes(audio, new byte[] { 0xFF, 0xFB, 0x90, 0x44, 0x00 });
            DataTable table = new DataTable();
            foreach (string column in new[] { "sequenceNumber", "imageFile", "imageFileFull", "audioFile", "audioFileFull", "transferMode", "intervalTime", "audioTime" })
            {
                table.Columns.Add(column);
            }
            table.Rows.Add("1", "i.jpg", image, "a.mp3", audio, "1", "00:00:05", "00:00:03");
            List<DataRow> rows = new List<DataRow> { table.Rows[0] };

            Assert.True(new CompressImpPackage(t + "\\p.imp", rows).DoCompress(F.Worker(), new DoWorkEventArgs(null)));
            F.AssertContainer(t + "\\p.imp", "%IMP", 3);

            Dictionary<string, string> audios = new Dictionary<string, string> { { audio, "5" } };
            Assert.True(new CompressIssPackage(t + "\\p.iss", rows, audios, 0).DoCompress(F.Worker(), new DoWorkEventArgs(null)));
            F.AssertContainer(t + "\\p.iss", "%ISS", 3);

            ScheduleItem item = new ScheduleItem();
            table.TableName = item.Id;
            DataSet media = new DataSet();
            media.Tables.Add(table);
            Assert.True(new CompressAdPlayListPackage(t + "\\p.gpl", new List<ScheduleItem> { item }, media).DoCompress(F.Worker(), new DoWorkEventArgs(null)));
            F.AssertContainer(t + "\\p.gpl", "%GPL", 2);
            // the playlist names each media by the same signature MediaEncrypt gives it
            XmlDocument list = new XmlDocument();
            list.Load(Application.StartupPath + "\\buffer\\ADPL1.xml");
            Assert.Equal(MediaEncrypt.encrypt(image), list.SelectSingleNode("/programe/group/pi").Attributes["signature"].Value);
        }

        [Fact]
        public void MediaCardCopiesSystemAndMediaFilesToTheCard()
        {
            string t = F.NewFolder();
            string disk = t + "\\card\\";
            Directory.CreateDirectory(disk);
            File.WriteAllText(t + "\\src\\iPosterSysSet.cfg", "config");
            CreateCardParameter para = new CreateCardParameter(new List<string> { disk });
            para.SystemFiles.Add(t + "\\src\\iPosterSysSet.cfg");
            para.MediaFiles.Add(F.Jpeg(t + "\\src\\i.jpg", 64, 48));

            List<string> result = new MediaCard(new List<ScheduleItem>(), false).CreateCard(F.Worker(), new DoWorkEventArgs(para));

            Assert.Equal(new[] { "", "", "" }, result.GetRange(1, 3).ToArray());
            Assert.Equal("config", File.ReadAllText(disk + "iSystem\\iPosterSysSet.cfg"));
            Assert.Equal(File.ReadAllBytes(t + "\\src\\i.jpg"), File.ReadAllBytes(disk + "iMedia\\i.jpg"));
        }

        [Fact]
        public void MediaCardSchedulesAndConfigsLoadBackAsSaved()
        {
            string t = F.NewFolder();
            string buffer = Application.StartupPath + "\\buffer\\";
            ScheduleItem item = new ScheduleItem();
            item.MediaCollection.Add(new MediaItem(F.Jpeg(t + "\\src\\i.jpg", 64, 48)));
            MediaCard card = new MediaCard(t + "\\iPoster.SCH", new List<ScheduleItem> { item }, false);

            Assert.True(card.SaveSchedule());
            F.AssertContainer(t + "\\iPoster.SCH", "%SCH", 1);
            string schedule = File.ReadAllText(buffer + "iSchedule.xml");
            Assert.Contains(item.MediaCollection[0].Signature, schedule);
            File.Delete(buffer + "iSchedule.xml");
            Assert.True(card.LoadSchedule());
            Assert.Equal(schedule, File.ReadAllText(buffer + "iSchedule.xml"));

            File.WriteAllText(t + "\\src\\sysconfig.xml", "<?xml version=\"1.0\"?><config volume=\"7\"/>");
            Assert.True(card.SaveSystemConfig(t + "\\src\\sysconfig.xml", t + "\\sys.cfg"));
            F.AssertContainer(t + "\\sys.cfg", "%CFG", 1);
            Assert.True(card.LoadSystemConfig(t + "\\sys.cfg"));
            Assert.Equal(File.ReadAllText(t + "\\src\\sysconfig.xml"), File.ReadAllText(buffer + "sysconfig.xml"));
        }

        [Fact]
        public void LastDirectoriesSurviveTheSettingsXml()
        {
            SerializableStringDictionary folders = new SerializableStringDictionary();
            folders.Add("EditorUserControl.LastSaveGplFolder", "C:\\Ads & <Shop>");
            folders.Add("Empty", "");
            XmlSerializer serializer = new XmlSerializer(typeof(SerializableStringDictionary));
            // a first start saves an empty one
            foreach (SerializableStringDictionary saved in new[] { new SerializableStringDictionary(), folders })
            {
                StringWriter xml = new StringWriter();
                serializer.Serialize(xml, saved);
                Assert.Equal(saved, serializer.Deserialize(new StringReader(xml.ToString())));
            }
        }
    }
}
