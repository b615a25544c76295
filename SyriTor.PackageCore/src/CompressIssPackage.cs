using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Security.Cryptography;

namespace SyriTor.PackageCore
{
    public class CompressIssPackage
    {
        private string m_BufferFolder;
        private string m_PackageFile;
        private List<DataRow> m_SourceItems;
        private Dictionary<string, string> m_AudioFiles;
        private ScrollingText m_ScrollingText;
        private int m_Mode;

        public int MaxProgressValue
        {
            get
            {
                int max = 0;
                if ((m_SourceItems != null) && (m_SourceItems.Count > 0))
                {
                    max = 15 + m_SourceItems.Count * 4;
                }
                return max;
            }
        }

        internal static long MAX_FILE_SIGNATURE_SIZE = 33554432L;
        internal static int PASSWORD_ARRAY_LENGTH = 16384;

        #region Properties

        internal string PackageFile
        {
            get { return m_PackageFile; }
            set { m_PackageFile = value; }
        }

        internal List<DataRow> SourceItems
        {
            get { return m_SourceItems; }
            set { m_SourceItems = value; }
        }

        internal Dictionary<string, string> AudioFiles
        {
            get { return m_AudioFiles; }
            set { m_AudioFiles = value; }
        }

        internal ScrollingText ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }

        internal int Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        #endregion

        #region Public Methods

        public CompressIssPackage(string packageFile, List<DataRow> sourceItems, Dictionary<string, string> audioFiles, int mode)
        {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_AudioFiles = audioFiles;
            m_ScrollingText = null;
            m_Mode = mode;

            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }

        public CompressIssPackage(string packageFile, List<DataRow> sourceItems, Dictionary<string, string> audioFiles, int mode, ScrollingText scrollingText)
        {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_AudioFiles = audioFiles;
            m_ScrollingText = scrollingText;
            m_Mode = mode;

            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }

        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int total = 0;
            string package = Utilities.GetFileName(m_PackageFile);
            string ext = Utilities.GetFileExtension(m_PackageFile);
            if (m_SourceItems.Count == 0)
            {
                return false;
            }

            List<string> fileList = CreateXmlFile();
            if (fileList == null || fileList.Count == 0)
            {
                return false;
            }
            worker.ReportProgress(++total);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }
            using (BinaryWriter bw = new BinaryWriter((Stream)File.Open(m_PackageFile, FileMode.Create)))
            {

                FileHeader fileHeader = new FileHeader(ext, (ushort)fileList.Count, false);
                worker.ReportProgress(++total);

                FileTable fileTable = new FileTable(fileList, false);
                worker.ReportProgress(++total);

                fileHeader.FileSize = fileTable.TotalFileSize;
                fileHeader.DataOffset = fileTable.BaseDataOffset;

                bw.Write(fileHeader.GetByteArray());
                worker.ReportProgress(++total);

                bw.Write(fileTable.GetByteArray());
                worker.ReportProgress(++total);

                int idx = 0;
                byte[] file_array;
                long file_length;
                FileInfo fi;
                int length;
                int chunk = 8192;
                int xml_length = 0;
                int current_length;

                List<byte> all_list, part_list;
                byte[] byte_array, sig_array;


                List<byte> sig_list = new List<byte>();

                foreach (string file in fileList)
                {
                    if (File.Exists(file))
                    {
                        fi = new FileInfo(file);
                        file_length = (long)fi.Length;

                        length = (int)file_length;
                        if ((file).EndsWith(".xml"))
                        {
                            xml_length = (length + 3) / 4 * 4;
                        }
                        current_length = length;
                        if (file_length > MAX_FILE_SIGNATURE_SIZE)
                        {
                            chunk = (int)Math.Ceiling((double)(file_length) / 4096);
                        }
                        worker.ReportProgress(++total);

                        using (BinaryReader br = new BinaryReader(fi.OpenRead(), Encoding.Default))
                        {
                            all_list = new List<byte>();
                            while (current_length > 0)
                            {
                                if (current_length >= chunk)
                                {
                                    file_array = new byte[chunk];
                                }
                                else
                                {
                                    file_array = new byte[current_length];
                                }

                                br.Read(file_array, 0, file_array.Length);
                                current_length -= file_array.Length;
                                bw.Write(file_array);
                                part_list = new List<byte>(GetFileSignature(file_array, false));
                                foreach (byte b in part_list)
                                {
                                    all_list.Add(b);
                                }
                            }
                            worker.ReportProgress(++total);

                            all_list.Add((byte)((length >> 24) & 0xFF));
                            all_list.Add((byte)((length >> 16) & 0xFF));
                            all_list.Add((byte)((length >> 8) & 0xFF));
                            all_list.Add((byte)(length & 0xFF));
                            all_list.Add((byte)(0x57));
                            all_list.Add((byte)(0x68));
                            all_list.Add((byte)(0x79));
                            all_list.Add((byte)(0x3f));
                            byte_array = new byte[all_list.Count];
                            for (int i = 0; i < all_list.Count; ++i)
                            {
                                byte_array[i] = all_list[i];
                            }

                            sig_array = GetFileSignature(byte_array, true);
                            bw.Seek((int)(FileHeader.SIZE + idx * FileItem.SIZE + 16), SeekOrigin.Begin);
                            bw.Write(sig_array);
                            bw.Seek(0, SeekOrigin.End);

                            foreach (byte b in sig_array)
                            {
                                sig_list.Add(b);
                            }
                        }

                        worker.ReportProgress(++total);
                        int toBeAddCount = 4 - length % 4;
                        if (toBeAddCount != 4)
                        {
                            file_array = new byte[toBeAddCount];
                            for (int i = 0; i < toBeAddCount; ++i)
                            {
                                file_array[i] = 0xFF;
                            }
                            bw.Write(file_array);
                        }
                    }
                    idx++;
                    worker.ReportProgress(++total);
                }

                sig_list.Add((byte)((fileHeader.FileSize >> 24) & 0xFF));
                sig_list.Add((byte)((fileHeader.FileSize >> 16) & 0xFF));
                sig_list.Add((byte)((fileHeader.FileSize >> 8) & 0xFF));
                sig_list.Add((byte)(fileHeader.FileSize & 0xFF));
                sig_list.Add((byte)(0x49));
                sig_list.Add((byte)(0x53));
                sig_list.Add((byte)(0x65));
                sig_list.Add((byte)(0x65));

                byte_array = new byte[sig_list.Count];
                for (int i = 0; i < sig_list.Count; ++i)
                {
                    byte_array[i] = sig_list[i];
                }

                sig_array = GetFileSignature(byte_array, true);

                worker.ReportProgress(++total);
                bw.Seek(0x40, SeekOrigin.Begin);
                bw.Write(sig_array);
                bw.Seek(0, SeekOrigin.End);
                bw.Close();
                worker.ReportProgress(++total);

                //encrypted
                uint sum = 0;
                byte[] byte_array_2;
                byte[] pwd_array = GetPasswordArray(fileHeader.RandomNumber);
                worker.ReportProgress(++total);
                idx = 0;

                using (FileStream fs = new FileStream(m_PackageFile, FileMode.Open))
                {
                    length = (int)(fileHeader.DataOffset - FileHeader.SIZE);
                    byte_array = new byte[length];
                    fs.Seek(96, SeekOrigin.Begin);
                    fs.Read(byte_array, 0, length);
                    worker.ReportProgress(++total);


                    //file table
                    idx = 0;
                    for (int i = 0; i < byte_array.Length; ++i)
                    {
                        byte_array[i] = (byte)(byte_array[i] ^ pwd_array[idx++]);
                        sum = sum + byte_array[i];
                        if (idx >= (CompressImpPackage.PASSWORD_ARRAY_LENGTH))
                        {
                            idx = 0;
                        }
                    }

                    sum = sum ^ 0x6B3AC685;


                    fs.Seek(96, SeekOrigin.Begin);
                    fs.Write(byte_array, 0, length);
                    worker.ReportProgress(++total);


                    //data
                    byte_array = new byte[xml_length];
                    fs.Seek(fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Read(byte_array, 0, xml_length);
                    worker.ReportProgress(++total);

                    idx = 0;
                    for (int i = 0; i < byte_array.Length; ++i)
                    {
                        byte_array[i] = (byte)(byte_array[i] ^ pwd_array[idx++]);

                        if (idx >= (CompressImpPackage.PASSWORD_ARRAY_LENGTH))
                        {
                            idx = 0;
                        }
                    }

                    fs.Seek(fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Write(byte_array, 0, xml_length);
                    worker.ReportProgress(++total);


                    //header
                    byte_array_2 = new byte[FileHeader.SIZE];
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(byte_array_2, 0, (int)FileHeader.SIZE);

                    worker.ReportProgress(++total);

                    for (int i = 88; i < 92; ++i)
                    {
                        byte_array_2[i] = (byte)(sum >> ((91 - i) * 8));
                    }

                    sum = 0;
                    for (int i = 0; i < 92; ++i)
                    {
                        sum = sum + byte_array_2[i];
                    }

                    sum = sum ^ 0x7EF63352;

                    for (int i = 92; i < 96; ++i)
                    {
                        byte_array_2[i] = (byte)(sum >> ((95 - i) * 8));
                    }

                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(byte_array_2, 0, (int)FileHeader.SIZE);
                    worker.ReportProgress(++total);
                    fs.Close();
                }
            }
            worker.ReportProgress(++total);
            return true;
        }
        #endregion

        #region Non-Public Methods

        private byte[] GetPasswordArray(uint random)
        {
            List<byte> list = new List<byte>();
            byte[] input = new byte[12];
            uint seed = random;
            byte[] seedArray;
            input[4] = (byte)0x58;
            input[5] = (byte)0x58;
            input[6] = (byte)0x58;
            input[7] = (byte)0x58;
            input[8] = (byte)0x58;
            input[9] = (byte)0x58;
            input[10] = (byte)0x58;
            input[11] = (byte)0x58;

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            for (int i = 0; i < 1024; ++i)
            {
                seedArray = BitConverter.GetBytes(seed);
                for (int j = 3; j >= 0; --j)
                {
                    input[3 - j] = (byte)seedArray[j];
                }

                seedArray = md5.ComputeHash(input);
                foreach (byte b in seedArray)
                {
                    if (b == 0x00)
                    {
                        list.Add(155);
                        continue;
                    }
                    if (b == 0xFF)
                    {
                        list.Add(166);
                        continue;
                    }
                    list.Add(b);
                }
                seed = seed + 0x2A3;
            }
            byte[] array = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; ++i)
            {
                array[i] = list[i];
            }

            return array;
        }

        private byte[] GetFileSignature(byte[] buffer, bool isFull)
        {
            byte[] sig;

            int file_length = buffer.Length, idx;

            if (file_length > 8192)
            {
                sig = new byte[8192];
            }
            else
            {
                sig = new byte[file_length];
            }

            for (idx = 0; idx < 8192 && idx < file_length; ++idx)
            {
                sig[idx] = buffer[idx];
            }

            MD5CryptoServiceProvider md5Signature = new MD5CryptoServiceProvider();
            if (isFull)
            {
                return md5Signature.ComputeHash(buffer);
            }
            else
            {
                return md5Signature.ComputeHash(sig);
            }
        }

        private List<string> CreateXmlFile()
        {
            if ((m_SourceItems == null) || (m_SourceItems.Count == 0))
            {
                return null;
            }
            List<string> fileList = new List<string>();
            string xmlFile = m_BufferFolder + "iPoster.xml";

            using (StreamWriter sw = new StreamWriter(xmlFile, false, System.Text.Encoding.UTF8))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.UTF8.BodyName + "\"?>");
                sw.WriteLine("<programe>");

                sw.WriteLine("<group name=\"ISS\" syncmode=\"" + m_Mode.ToString() + "\" audiolist=\"audio\">");
                fileList.Add(xmlFile);

                string itemFmt = @"<pi name=""{0}"" video=""{1}""  vfid ="""" vsig="""" mode=""{2}"" interval=""{3}""/>";
                string file;
                foreach (DataRow row in m_SourceItems)
                {
                    sw.WriteLine(string.Format(itemFmt, row["sequenceNumber"], Utilities.PreProcessFileName4Xml(row["imageFile"].ToString()), row["transferMode"], row["intervalTime"]));
                    file = row["imageFileFull"].ToString();
                    if (!string.IsNullOrEmpty(file) && File.Exists(file) && !fileList.Contains(file))
                    {
                        fileList.Add(file);
                    }
                }

                sw.WriteLine("</group>");

                int index = 0;
                sw.WriteLine("<group name=\"audio\">");
                itemFmt = @"<pi name=""{0}"" audio=""{1}"" afid ="""" asig="""" interval=""{2}""/>";
                foreach (KeyValuePair<string, string> kvp in m_AudioFiles)
                {
                    index++;
                    file = Utilities.GetFileName(kvp.Key);
                    sw.WriteLine(string.Format(itemFmt, index, file, kvp.Value));
                    if (!string.IsNullOrEmpty(kvp.Key) && File.Exists(kvp.Key) && !fileList.Contains(kvp.Key))
                    {
                        fileList.Add(kvp.Key);
                    }
                }

                sw.WriteLine("</group>");

                if ((m_ScrollingText != null) && (m_ScrollingText.Enabled))
                {
                    string scroll = m_ScrollingText.ToString();
                    if (!string.IsNullOrEmpty(scroll))
                    {
                        sw.WriteLine("<group name=\"scrolltext\" encode=\"" + Encoding.Default.BodyName + "\">");
                        sw.WriteLine(scroll);
                        sw.WriteLine("</group>");
                        fileList.Add(m_ScrollingText.TextFilePath);
                    }
                }
                sw.WriteLine("</programe>");
                sw.Close();
            }

            return fileList;
        }
        #endregion
    }
    public sealed class QueueImage
    {
        private int m_imageCount;
        public int ImageCount
        {
            get { return m_imageCount; }
            set { m_imageCount = value; }
        }
    }
}
