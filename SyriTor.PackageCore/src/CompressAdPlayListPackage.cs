using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Xml;

namespace SyriTor.PackageCore
{
    public class CompressAdPlayListPackage
    {
        #region member variable
        /// <summary>
        /// buffer folder
        /// </summary>
        private String m_BufferFolder = null;
        /// <summary>
        /// package filename
        /// </summary>
        private String m_PackageFile = null;
        /// <summary>
        /// schedule item list
        /// </summary>
        private List<ScheduleItem> m_ScheduleItems = null;
        /// <summary>
        /// media item dataset
        /// </summary>
        private DataSet m_MediaDataSet = null;
        /// <summary>
        /// scrolling text item
        /// </summary>
        private ScrollingText m_ScrollingText = null;
        #endregion

        #region Property
        /// <summary>
        /// maximum progress value
        /// </summary>
        public int MaxProgressValue
        {
            get
            {
                int value = 0;
                if (m_ScheduleItems != null && m_ScheduleItems.Count > 0)
                {
                    value = 14 + m_ScheduleItems.Count * 5;
                }

                return value;
            }
        }
        internal String PackageFile
        {
            get { return m_PackageFile; }
            set { m_PackageFile = value; }
        }
        internal List<ScheduleItem> ScheduleItems
        {
            get { return m_ScheduleItems; }
            set { m_ScheduleItems = value; }
        }
        internal DataSet MediaDataSet
        {
            get { return m_MediaDataSet; }
            set { m_MediaDataSet = value; }
        }
        internal ScrollingText ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }
        #endregion
        #region Constant
        internal String SIGNATURE_TAG = "_$SIGNATURE_TAG$_";
        internal static Int64 MAX_FILE_SIGNATURE_SIZE = 33554432;
        internal static Int32 PASSWORD_ARRAY_LENGTH = 16384;
        #endregion
        #region constructor
        /// <summary>
        /// initial constructor
        /// </summary>
        /// <param name="packageFile">package filename</param>
        /// <param name="scheduleItems">schedule item list</param>
        /// <param name="mediaData">media item dataset</param>
        public CompressAdPlayListPackage(String packageFile, List<ScheduleItem> scheduleItems, DataSet mediaData)
        {
            m_PackageFile = packageFile;
            m_ScheduleItems = scheduleItems;
            m_MediaDataSet = mediaData;
            m_ScrollingText = null;
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }
        /// <summary>
        /// initial constructor
        /// </summary>
        /// <param name="packageFile">package filename</param>
        /// <param name="scheduleItems">schedule item list</param>
        /// <param name="mediaData">media item dataset</param>
        /// <param name="scrollingText">scrolling text</param>
        public CompressAdPlayListPackage(String packageFile, List<ScheduleItem> scheduleItems, DataSet mediaData, ScrollingText scrollingText)
        {
            m_PackageFile = packageFile;
            m_ScheduleItems = scheduleItems;
            m_MediaDataSet = mediaData;
            m_ScrollingText = scrollingText;
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }
        #endregion
        #region Public Method
        /// <summary>
        /// make compress package
        /// In order to extend the FileStream's operational ability
        /// 因為 FileStream 所提供的功能不夠多，所以透過寫入暫存檔方式來達到我們想要的
        /// </summary>
        /// <param name="worker">current working background worker</param>
        /// <param name="e">do work parameter</param>
        /// <returns>true: success, false: failure</returns>
        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progress = 0;
            String name = Utilities.GetFileName(m_PackageFile);
            String extension = Utilities.GetFileExtension(m_PackageFile);

            if (m_ScheduleItems == null || m_ScheduleItems.Count == 0)
            {
                return false;
            }

            List<String> list = CreateXmlFile();

            if (list == null || list.Count == 0)
            {
                return false;
            }

            foreach (String file in list)
            {
                if (!file.EndsWith("vSchedule.xml"))
                {
                    FillFileSignature(file);
                    worker.ReportProgress(++progress);
                }
            }

            worker.ReportProgress(++progress);

            if (worker.CancellationPending == true)
            {
                e.Cancel = true; // 取消作業
            }
            else
            {
                using (BinaryWriter output = new BinaryWriter(File.Open(m_PackageFile, FileMode.Create)))
                {
                    FileHeader fileHeader = new FileHeader(extension, (UInt16)(list.Count), false);

                    worker.ReportProgress(++progress);

                    FileTable table = new FileTable(list, false);

                    worker.ReportProgress(++progress);

                    fileHeader.FileSize = table.TotalFileSize;
                    fileHeader.DataOffset = table.BaseDataOffset;

                    output.Write(fileHeader.GetByteArray());

                    worker.ReportProgress(++progress);

                    output.Write(table.GetByteArray());

                    worker.ReportProgress(++progress);
                    int index = 0;
                    int ReadSize = 8192;
                    Int32 length = 0;
                    List<Int32> lengths = new List<Int32>();
                    Byte[] buffer;
                    #region  Total Signature
                    List<Byte> lstHeader = new List<Byte>();
                    #endregion
                    foreach (String file in list)
                    {
                        if (File.Exists(file))
                        {
                            FileInfo fileInfo = new FileInfo(file);

                            length = (Int32)fileInfo.Length;
                            lengths.Add((length + 3) / 4 * 4);

                            Int32 unread = length;
                            if (length > MAX_FILE_SIGNATURE_SIZE)
                            {
                                ReadSize = (Int32)Math.Ceiling(length / 4096.0);
                            }

                            worker.ReportProgress(++progress);

                            using (BinaryReader reader = new BinaryReader(fileInfo.OpenRead(), Encoding.Default))
                            {
                                List<Byte> lstSignature = new List<Byte>();

                                while (unread > 0)
                                {
                                    if (unread >= ReadSize)
                                    {
                                        buffer = new Byte[ReadSize];
                                    }
                                    else
                                    {
                                        buffer = new Byte[unread];
                                    }
                                    reader.Read(buffer, 0, buffer.Length);
                                    unread -= buffer.Length;
                                    output.Write(buffer);
                                    Byte[] md5Value = GetFileSignature(buffer, false);
                                    foreach (Byte b in md5Value)
                                        lstSignature.Add(b);
                                }

                                worker.ReportProgress(++progress);

                                lstSignature.Add((Byte)((length >> 24) & 0xFF));
                                lstSignature.Add((Byte)((length >> 16) & 0xFF));
                                lstSignature.Add((Byte)((length >> 8) & 0xFF));
                                lstSignature.Add((Byte)(length & 0xFF));
                                lstSignature.Add((Byte)('W'));
                                lstSignature.Add((Byte)('h'));
                                lstSignature.Add((Byte)('y'));
                                lstSignature.Add((Byte)('?'));
                                Byte[] fileSignature = new Byte[lstSignature.Count];
                                for (Int32 i = 0; i < lstSignature.Count; i++)
                                    fileSignature[i] = lstSignature[i];

                                //信封
                                Byte[] bFileSignature = GetFileSignature(fileSignature, true);
                                output.Seek((Int32)(FileHeader.SIZE + index * FileItem.SIZE + 16), SeekOrigin.Begin);
                                output.Write(bFileSignature);
                                output.Seek(0, SeekOrigin.End);

                                foreach (Byte b in bFileSignature)
                                    lstHeader.Add(b);
                            }

                            worker.ReportProgress(++progress);

                            Int32 reste = 4 - length % 4;
                            if (reste != 4)
                            {
                                buffer = new byte[reste];
                                for (int i = 0; i < reste; i++)
                                {
                                    buffer[i] = 0xFF;
                                }
                                output.Write(buffer);
                            }
                        }
                        index++;

                        // 回報進度
                        worker.ReportProgress(++progress);
                    }

                    //TotalFileSize
                    lstHeader.Add((Byte)((fileHeader.FileSize >> 24) & 0xFF));
                    lstHeader.Add((Byte)((fileHeader.FileSize >> 16) & 0xFF));
                    lstHeader.Add((Byte)((fileHeader.FileSize >> 8) & 0xFF));
                    lstHeader.Add((Byte)(fileHeader.FileSize & 0xFF));
                    //HEADER
                    lstHeader.Add((Byte)('I'));
                    lstHeader.Add((Byte)('S'));
                    lstHeader.Add((Byte)('e'));
                    lstHeader.Add((Byte)('e'));
                    Byte[] Signature = new Byte[lstHeader.Count];
                    for (Int32 i = 0; i < lstHeader.Count; i++)
                        Signature[i] = lstHeader[i];

                    //信封
                    Byte[] bSignature = GetFileSignature(Signature, true);
                    worker.ReportProgress(++progress);
                    output.Seek(0x40, SeekOrigin.Begin);

                    output.Write(bSignature);

                    output.Seek(0, SeekOrigin.End);

                    output.Close();

                    worker.ReportProgress(++progress);

                    UInt32 checksum = 0;

                    Byte[] password = GetPasswordArray(fileHeader.RandomNumber);

                    worker.ReportProgress(++progress);

                    using (FileStream stream = new FileStream(m_PackageFile, FileMode.Open))
                    {
                        // 第一次加密資料作十六進位不等，必需修正至 4 的倍數，資料範圍介於 1 - 3 bytes 之間
                        Int32 tmpLength = (Int32)(fileHeader.DataOffset - FileHeader.SIZE);
                        buffer = new Byte[tmpLength];
                        stream.Seek(96, SeekOrigin.Begin);
                        stream.Read(buffer, 0, tmpLength);
                        worker.ReportProgress(++progress);
                        int i = 0;
                        for (Int32 j = 0; j < buffer.Length; j++)
                        {
                            buffer[j] ^= password[i++];
                            checksum = checksum + buffer[j];
                            if (i >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                            {
                                i = 0;
                            }
                        }

                        checksum = checksum ^ 1799014021u;

                        stream.Seek(96, SeekOrigin.Begin);

                        stream.Write(buffer, 0, tmpLength);

                        worker.ReportProgress(++progress);

                        Int32 tmpOffset = (Int32)fileHeader.DataOffset;

                        foreach (Int32 reste in lengths)
                        {
                            buffer = new Byte[reste];
                            stream.Seek(tmpOffset, SeekOrigin.Begin);
                            stream.Read(buffer, 0, reste);
                            i = 0;
                            for (Int32 j = 0; j < buffer.Length; j++)
                            {
                                buffer[j] ^= password[i++];
                                if (i >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                                {
                                    i = 0;
                                }
                            }
                            stream.Seek(tmpOffset, SeekOrigin.Begin);
                            stream.Write(buffer, 0, reste);
                            tmpOffset += reste;
                        }

                        worker.ReportProgress(++progress);

                        // 修改檔頭
                        buffer = new Byte[FileHeader.SIZE];
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.Read(buffer, 0, (Int32)FileHeader.SIZE);

                        worker.ReportProgress(++progress);

                        for (Int32 j = 88; j < 92; j++)
                        {
                            buffer[j] = (Byte)(checksum >> ((91 - j) * 8));
                        }

                        checksum = 0;
                        for (Int32 j = 0; j < 92; j++)
                        {
                            checksum += buffer[j];
                        }

                        checksum = checksum ^ 2130064210u;

                        for (Int32 j = 92; j < 96; j++)
                        {
                            buffer[j] = (Byte)(checksum >> ((95 - j) * 8));
                        }

                        stream.Seek(0, SeekOrigin.Begin);
                        stream.Write(buffer, 0, (Int32)FileHeader.SIZE);

                        worker.ReportProgress(++progress);

                        stream.Close();
                    }
                }

                worker.ReportProgress(++progress);
            }

            return true;
        }
        internal static Byte[] GetPasswordArray(UInt32 random)
        {
            List<Byte> lstPass = new List<Byte>();
            Byte[] value = new Byte[12];
            value[4] = (Byte)'P';
            value[5] = (Byte)'L';
            value[6] = (Byte)'A';
            value[7] = (Byte)'C';
            value[8] = (Byte)'E';
            value[9] = (Byte)'H';
            value[10] = (Byte)'L';
            value[11] = (Byte)'D';
            UInt32 defaultKey = random;
            Byte[] tmpkey;
            MD5CryptoServiceProvider md5provider = new MD5CryptoServiceProvider();
            for (int i = 0; i < 1024; i++)
            {
                tmpkey = BitConverter.GetBytes(defaultKey);
                for (Int32 j = 3; j >= 0; j--)
                {
                    value[3 - j] = tmpkey[j];
                }
                tmpkey = md5provider.ComputeHash(value);
                foreach (Byte b in tmpkey)
                {
                    if (b == 0x00)
                    {
                        lstPass.Add((byte)0x9B);
                    }
                    else if (b == 0xFF)
                    {
                        lstPass.Add((byte)0xA6);
                    }
                    else
                    {
                        lstPass.Add(b);
                    }
                }
                defaultKey += 675;
            }
            Byte[] password = new Byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                password[i] = lstPass[i];
            }
            return password;
        }
        internal static Byte[] GetFileSignature(Byte[] buffer, bool isFull)
        {
            Byte[] bp;
            Int32 length = buffer.Length;
            if (length > 8192)
            {
                bp = new Byte[8192];
            }
            else
            {
                bp = new Byte[length];
            }
            for (Int32 j = 0; j < 8192 && j < length; j++)
            {
                bp[j] = buffer[j];
            }

            MD5CryptoServiceProvider md5provider = new MD5CryptoServiceProvider();
            if (isFull)
            {
                return md5provider.ComputeHash(buffer);
            }
            else
            {
                return md5provider.ComputeHash(bp);
            }
        }
        private void FillFileSignature(String xmlPath)
        {
            if (File.Exists(xmlPath))
            {
                String fullFilename = String.Empty;
                Int64 length;
                Int64 readSize = 8192;
                Int64 unread = 0;
                FileInfo fileInfo;
                Byte[] buffer;
                #region  Total Signature
                List<Byte> lstHeader = new List<Byte>();
                #endregion
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlPath);

                foreach (XmlNode node in doc.SelectNodes("/programe/group/pi"))
                {
                    fullFilename = node.Attributes["path"].Value;
                    if (!fullFilename.EndsWith("\\"))
                    {
                        fullFilename += "\\";
                    }
                    fullFilename += node.Attributes["file"].Value;
                    if (File.Exists(fullFilename))
                    {
                        node.Attributes["signature"].Value = GetFileSignature(fullFilename, ref readSize);
                    }
                }

                doc.Save(xmlPath);
            }
        }
        /// <summary>
        /// signature of one file: MD5 over the MD5 of the first 8192 bytes of each chunk, the
        /// length and "Why?", as 32 hex digits. readSize grows for a file over
        /// MAX_FILE_SIGNATURE_SIZE and stays grown for the caller's next file.
        /// </summary>
        internal static String GetFileSignature(String fullFilename, ref Int64 readSize)
        {
            Int64 length;
            Int64 unread = 0;
            FileInfo fileInfo;
            Byte[] buffer;
            List<Byte> lstHeader;
            fileInfo = new FileInfo(fullFilename);
            length = fileInfo.Length;
            unread = length;
            if (length > MAX_FILE_SIGNATURE_SIZE)
            {
                readSize = (Int64)Math.Ceiling(length / 4096.0);
            }
            using (BinaryReader reader = new BinaryReader(fileInfo.OpenRead(), Encoding.Default))
            {
                lstHeader = new List<Byte>();

                while (unread > 0)
                {
                    if (unread >= readSize)
                    {
                        buffer = new Byte[readSize];
                    }
                    else
                    {
                        buffer = new Byte[unread];
                    }
                    reader.Read(buffer, 0, buffer.Length);
                    unread -= buffer.Length;
                    Byte[] md5Value = GetFileSignature(buffer, false);
                    foreach (Byte b in md5Value)
                        lstHeader.Add(b);
                }

                lstHeader.Add((byte)((length >> 24) & 0xFF));
                lstHeader.Add((byte)((length >> 16) & 0xFF));
                lstHeader.Add((byte)((length >> 8) & 0xFF));
                lstHeader.Add((byte)(length & 0xFF));
                lstHeader.Add((byte)('W'));
                lstHeader.Add((byte)('h'));
                lstHeader.Add((byte)('y'));
                lstHeader.Add((byte)('?'));
                Byte[] Signature = new Byte[lstHeader.Count];
                for (Int32 i = 0; i < lstHeader.Count; i++)
                    Signature[i] = lstHeader[i];

                //信封
                Byte[] bSignature = GetFileSignature(Signature, true);
                String md5 = String.Empty;
                foreach (Byte b in bSignature)
                {
                    md5 += b.ToString("x2");
                }
                return md5;
            }
        }
        private List<String> CreateXmlFile()
        {
            if (m_ScheduleItems == null || m_ScheduleItems.Count == 0)
            {
                return null;
            }

            //要刪除的檔案
            List<string> fileLst = new List<string>();
            //vSchedule的路徑與部份名子
            string xmlPath = m_BufferFolder + "vSchedule.xml";

            //vSchedule的部份名子
            int index = 1;

            //暫時為 xml 檔的檔名
            string tmpFilename = m_BufferFolder + "ADPL{0}.xml";

            //暫時為 xml 檔的全部路徑及檔名
            string tmpFullFilename;

            //是否轉檔成功
            bool isConvert;

            //Group 的格式
            String groupFormat = "<group name=\"{0}\" begin_date=\"{1}\" end_date=\"{2}\" begin_time=\"{3}\" end_time=\"{4}\">";
            //PI 的格式
            String piFormat = "<pi name=\"1\" file=\"{0}\"/>";

            using (StreamWriter writer = new StreamWriter(xmlPath, false, Encoding.Default))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                writer.WriteLine("<programe>");
                fileLst.Add(xmlPath);

                m_ScheduleItems.Sort();

                for (int j = 1; j <= m_ScheduleItems.Count; j++)
                {

                    tmpFullFilename = String.Format(tmpFilename, index);

                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItems[j - 1].Id))
                    {
                        isConvert = CreateMediaXmlFile(tmpFullFilename, m_ScheduleItems[j - 1]);

                        if (isConvert)
                        {
                            writer.WriteLine(string.Format(groupFormat, j, m_ScheduleItems[j - 1].BeginDateString, m_ScheduleItems[j - 1].EndDateString, m_ScheduleItems[j - 1].BeginTimeString.Replace(" ", ""), m_ScheduleItems[j - 1].EndTimeString.Replace(" ", "")));
                            writer.WriteLine(string.Format(piFormat, Utilities.GetFileName(tmpFullFilename)));
                            writer.WriteLine("</group>");
                            fileLst.Add(tmpFullFilename);
                        }
                    }

                    index++;
                }

                writer.WriteLine("</programe>");
                writer.Close();
            }

            return fileLst;
        }
        private bool CreateMediaXmlFile(String fileName, ScheduleItem scheduleItem)
        {
            if (scheduleItem == null || !m_MediaDataSet.Tables.Contains(scheduleItem.Id))
            {
                return false;
            }

            //PI 的格式
            String piFormat = "<pi name=\"{0}\" file=\"{1}\" mode=\"{2}\" interval=\"{3}\" size=\"{4}\" signature=\"{5}\" path=\"{6}\"/>";
            string fullFilename = String.Empty;

            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Default))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                writer.WriteLine("<programe>");
                writer.WriteLine("<group name=\"MEDIA\">");
                foreach (DataRow row in m_MediaDataSet.Tables[scheduleItem.Id].Rows)
                {
                    fullFilename = row["imageFileFull"].ToString();
                    if (File.Exists(fullFilename))
                    {
                        //圖片檔
                        if (fullFilename.ToLower().EndsWith("jpg") || fullFilename.ToLower().EndsWith("jpeg"))
                        {
                            writer.WriteLine(string.Format(piFormat, row["sequenceNumber"].ToString(), Utilities.PreProcessFileName4Xml(row["imageFile"].ToString()), row["transferMode"].ToString(), row["intervalTime"].ToString(), Utilities.GetFileSize(fullFilename), SIGNATURE_TAG, Utilities.GetFilePath(fullFilename)));
                        }
                        //Flash檔
                        else
                        {
                            writer.WriteLine(string.Format(piFormat, row["sequenceNumber"].ToString(), Utilities.PreProcessFileName4Xml(row["imageFile"].ToString()), String.Empty, String.Empty, Utilities.GetFileSize(fullFilename), SIGNATURE_TAG, Utilities.GetFilePath(fullFilename)));
                        }
                    }
                }
                writer.WriteLine("</group>");

                //處理跑馬燈主機檔案
                if (scheduleItem.ScrollingText != null && scheduleItem.ScrollingText.Enabled)
                {
                    String tmp = scheduleItem.ScrollingText.ToString();
                    String piFormat1 = "<pi name=\"1\" file=\"{0}\" size=\"{1}\" signature=\"{2}\" path=\"{3}\"/>";
                    String fileFormat1 = scheduleItem.ScrollingText.TextFilePath;
                    if (!String.IsNullOrEmpty(tmp))
                    {
                        writer.WriteLine("<group name=\"SCROLLTEXT\">");
                        writer.WriteLine(string.Format(piFormat1, Utilities.GetFileName(fileFormat1), Utilities.GetFileSize(fileFormat1), SIGNATURE_TAG, Utilities.GetFilePath(fileFormat1)));
                        writer.WriteLine("</group>");
                    }

                }

                writer.WriteLine("</programe>");
                writer.Close();
            }
            return true;
        }
        #endregion
    }
}
