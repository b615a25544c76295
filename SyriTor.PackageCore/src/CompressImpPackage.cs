using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyriTor.PackageCore {
    public class CompressImpPackage {
        internal static long MAX_FILE_SIGNATURE_SIZE = 33554432L;
        internal static int PASSWORD_ARRAY_LENGTH = 16384;

        private string m_BufferFolder;
        private string m_PackageFile;
        private List<DataRow> m_SourceItems;
        private ScrollingText m_ScrollingText;

        public int MaxProgressValue {
            get {
                int maxValue = 0;
                if (m_SourceItems != null && m_SourceItems.Count > 0) {
                    maxValue = 15 + m_SourceItems.Count * 4;
                }
                return maxValue;
            }
        }

        internal string PackageFile {
            get { return m_PackageFile; }
            set { m_PackageFile = value; }
        }

        internal List<DataRow> SourceItems {
            get { return m_SourceItems; }
            set { m_SourceItems = value; }
        }

        internal ScrollingText ScrollingText {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }

        public CompressImpPackage(string packageFile, List<DataRow> sourceItems) {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_ScrollingText = null;
            m_BufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder)) {
                DirectoryInfo dirInfo = new DirectoryInfo(m_BufferFolder);
                dirInfo.Create();
                dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;
            }
        }

        public CompressImpPackage(string packageFile, List<DataRow> sourceItems, ScrollingText scrollingText) {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_ScrollingText = scrollingText;
            m_BufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder)) {
                DirectoryInfo dirInfo = new DirectoryInfo(m_BufferFolder);
                dirInfo.Create();
                dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;
            }
        }

        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e) {
            int stepCount = 0;

            Utilities.GetFileName(m_PackageFile);
            string fileType = Utilities.GetFileExtension(m_PackageFile);
            if (m_SourceItems.Count == 0) {
                return false;
            }

            List<string> files = CreateXmlFile();
            if (files == null || files.Count == 0) {
                return false;
            }
            worker.ReportProgress(++stepCount);

            if (worker.CancellationPending) {
                e.Cancel = true;
            } else {
                using (BinaryWriter writer = new BinaryWriter(File.Open(m_PackageFile, FileMode.Create))) {
                    FileHeader fileHeader = new FileHeader(fileType, (ushort)files.Count, false);
                    worker.ReportProgress(++stepCount);

                    FileTable fileTable = new FileTable(files, false);
                    worker.ReportProgress(++stepCount);

                    fileHeader.FileSize = fileTable.TotalFileSize;
                    fileHeader.DataOffset = fileTable.BaseDataOffset;

                    writer.Write(fileHeader.GetByteArray());
                    worker.ReportProgress(++stepCount);

                    writer.Write(fileTable.GetByteArray());
                    worker.ReportProgress(++stepCount);

                    int index = 0;
                    int alignment = 0;
                    int nRead = 8192;
                    List<byte> signBytes = new List<byte>();
                    foreach (string filePath in files) {
                        if (File.Exists(filePath)) {
                            FileInfo fileInfo = new FileInfo(filePath);
                            int fileSize = (int)fileInfo.Length;
                            if (filePath.EndsWith(".xml")) {
                                alignment = ((fileSize + 3) / 4) * 4;
                            }
                            int nLeft = fileSize;
                            if (fileSize > MAX_FILE_SIGNATURE_SIZE) {
                                nRead = (int)Math.Ceiling((double)fileSize / ((double)4096));
                            }
                            worker.ReportProgress(++stepCount);

                            byte[] buffer;
                            List<byte> calcBytes;
                            using (BinaryReader reader = new BinaryReader(fileInfo.OpenRead(), Encoding.Default)) {
                                calcBytes = new List<byte>();
                                while (nLeft > 0) {
                                    if (nLeft >= nRead) {
                                        buffer = new byte[nRead];
                                    } else {
                                        buffer = new byte[nLeft];
                                    }
                                    reader.Read(buffer, 0, buffer.Length);
                                    nLeft -= buffer.Length;

                                    writer.Write(buffer);

                                    byte[] signBuffer = GetFileSignature(buffer, false);
                                    foreach (byte b in signBuffer) {
                                        calcBytes.Add(b);
                                    }
                                }
                                worker.ReportProgress(++stepCount);

                                calcBytes.Add((byte)((fileSize >> 24) & 0xFF));
                                calcBytes.Add((byte)((fileSize >> 16) & 0xFF));
                                calcBytes.Add((byte)((fileSize >> 8) & 0xFF));
                                calcBytes.Add((byte)((fileSize >> 0) & 0xFF));
                                calcBytes.Add((byte)'W');
                                calcBytes.Add((byte)'h');
                                calcBytes.Add((byte)'y');
                                calcBytes.Add((byte)'?');

                                byte[] bytes = new byte[calcBytes.Count];
                                for (int i = 0; i < calcBytes.Count; i++) {
                                    bytes[i] = calcBytes[i];
                                }

                                byte[] fileSignature = GetFileSignature(bytes, true);
                                writer.Seek((int)(FileHeader.SIZE + index * FileItem.SIZE + 16), SeekOrigin.Begin);
                                writer.Write(fileSignature);
                                writer.Seek(0, SeekOrigin.End);
                                foreach (byte b in fileSignature) {
                                    signBytes.Add(b);
                                }
                            }
                            worker.ReportProgress(++stepCount);

                            int fillbytesCount = 4 - fileSize % 4;
                            if (fillbytesCount != 4) {
                                byte[] fillbytes = new byte[fillbytesCount];
                                for (int i = 0; i < fillbytesCount; i++) {
                                    fillbytes[i] = 0xFF;
                                }
                                writer.Write(fillbytes);
                            }
                        }
                        index++;
                        worker.ReportProgress(++stepCount);
                    }

                    signBytes.Add((byte)((fileHeader.FileSize >> 24) & 0xFF));
                    signBytes.Add((byte)((fileHeader.FileSize >> 16) & 0xFF));
                    signBytes.Add((byte)((fileHeader.FileSize >> 8) & 0xFF));
                    signBytes.Add((byte)((fileHeader.FileSize >> 0) & 0xFF));
                    signBytes.Add((byte)'I');
                    signBytes.Add((byte)'S');
                    signBytes.Add((byte)'e');
                    signBytes.Add((byte)'e');

                    byte[] calcbuffer = new byte[signBytes.Count];
                    for (int i = 0; i < signBytes.Count; i++) {
                        calcbuffer[i] = signBytes[i];
                    }
                    byte[] signature = GetFileSignature(calcbuffer, true);
                    worker.ReportProgress(++stepCount);

                    writer.Seek(64, SeekOrigin.Begin);
                    writer.Write(signature);
                    writer.Seek(0, SeekOrigin.End);
                    writer.Close();
                    worker.ReportProgress(++stepCount);
                    
                    uint sum = 0x00;
                    {
                        int offset;
                        int bufferLength;
                        
                        byte[] pwdBuffer = GetPasswordArray(fileHeader.RandomNumber);
                        worker.ReportProgress(++stepCount);
                        using (FileStream fs = new FileStream(m_PackageFile, FileMode.Open)) {
                            byte[] buffer;

                            nRead = (int)fileHeader.DataOffset - (int)FileHeader.SIZE;
                            buffer = new byte[nRead];
                            fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                            fs.Read(buffer, 0, nRead);
                            worker.ReportProgress(++stepCount);

                            offset = 0x0000;
                            for (int i = 0; i < buffer.Length; i++) {
                                buffer[i] ^= pwdBuffer[offset++];
                                sum += buffer[i];
                                if (offset >= PASSWORD_ARRAY_LENGTH) {
                                    offset = 0x0000;
                                }
                            }
                            sum ^= 0x6B3AC685;
                            fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                            fs.Write(buffer, 0, nRead);
                            worker.ReportProgress(++stepCount);

                            buffer = new byte[alignment];
                            fs.Seek(fileHeader.DataOffset, SeekOrigin.Begin);
                            fs.Read(buffer, 0, alignment);
                            worker.ReportProgress(++stepCount);

                            offset = 0x0000;
                            for (int i = 0; i < buffer.Length; i++) {
                                buffer[i] ^= pwdBuffer[offset++];
                                if (offset >= PASSWORD_ARRAY_LENGTH) {
                                    offset = 0x0000;
                                }
                            }
                            fs.Seek(fileHeader.DataOffset, SeekOrigin.Begin);
                            fs.Write(buffer, 0, alignment);
                            worker.ReportProgress(++stepCount);

                            buffer = new byte[FileHeader.SIZE];
                            fs.Seek(0, SeekOrigin.Begin);
                            fs.Read(buffer, 0, (int)FileHeader.SIZE);
                            worker.ReportProgress(++stepCount);
                            
                            for (bufferLength = 0x58; bufferLength < 0x5C; bufferLength++) {
                                buffer[bufferLength] = (byte)((sum >> ((0x5B - bufferLength) * 8)) & 0xFF);
                            }
                            sum = 0x00;
                            for (bufferLength = 0x00; bufferLength < 0x5C; bufferLength++) {
                                sum += buffer[bufferLength];
                            }
                            sum ^= 0x7EF63352;
                            for (bufferLength = 0x5C; bufferLength < 0x60; bufferLength++) {
                                buffer[bufferLength] = (byte)((sum >> ((0x5F - bufferLength) * 8)) & 0xFF);
                            }

                            fs.Seek(0, SeekOrigin.Begin);
                            fs.Write(buffer, 0, (int)FileHeader.SIZE);
                            worker.ReportProgress(++stepCount);

                            fs.Close();
                        }                        
                    }
                }
                worker.ReportProgress(++stepCount);
            }
            return true;
        }

        private byte[] GetPasswordArray(uint random) {
            List<byte> buffer = new List<byte>();

            byte[] passwdBuffer = new byte[12];
            uint num = random;
            passwdBuffer[4] = 0x53;
            passwdBuffer[5] = 0x41;
            passwdBuffer[6] = 0x4C;
            passwdBuffer[7] = 0x54;
            passwdBuffer[8] = 0x5F;
            passwdBuffer[9] = 0x4B;
            passwdBuffer[10] = 0x45;
            passwdBuffer[11] = 0x59;
            byte[] numBuffer;
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            for (int i = 0; i < 1024; i++) {
                numBuffer = System.BitConverter.GetBytes(num);
                for (int j = 3; j >= 0; j--) {
                    passwdBuffer[3 - j] = numBuffer[j];
                }
                numBuffer = md5Provider.ComputeHash(passwdBuffer);
                foreach (byte b in numBuffer) {
                    if (b == 0x00) {
                        buffer.Add(0x9B);
                    } else if (b == (byte)0xFF) {
                        buffer.Add(0xA6);
                    } else {
                        buffer.Add(b);
                    }
                }
                num += 675;
            }

            byte[] bytes = new byte[PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < PASSWORD_ARRAY_LENGTH; i++) {
                bytes[i] = buffer[i];
            }
            return bytes;
        }

        private byte[] GetFileSignature(byte[] buffer, bool isFull) {
            byte[] calcBuffer;

            Int32 bufferSize = buffer.Length;
            if (bufferSize > 8192) {
                calcBuffer = new byte[8192];
            } else {
                calcBuffer = new byte[bufferSize];
            }

            for (int i = 0; i < 0x2000 && i < bufferSize; i++) {
                calcBuffer[i] = buffer[i];
            }
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            if (isFull) {
                return md5Provider.ComputeHash(buffer);
            } else {
                return md5Provider.ComputeHash(calcBuffer);
            }
        }

        private List<string> CreateXmlFile() {
            if (m_SourceItems == null || m_SourceItems.Count == 0) {
                return null;
            }
            string extraXml;

            List<string> files = new List<string>();
            string filename = m_BufferFolder + "iPoster.xml";
            string pi = "<pi name=\"{0}\" video=\"{1}\" vfid =\"\" vsig=\"\" audio=\"{2}\" afid =\"\" asig=\"\" mode=\"{3}\" interval=\"{4}\"/>";
            using (StreamWriter writer = new StreamWriter(filename, false, Encoding.UTF8)) {
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.UTF8.BodyName + "\"?>");
                writer.WriteLine("<programe>");
                writer.WriteLine("<group name=\"IMP\" syncmode=\"0\">");
                files.Add(filename);

                foreach (DataRow dr in m_SourceItems) {
                    int audioTime = -1;
                    int intervalTime = -1;

                    audioTime = int.Parse(dr["audioTime"].ToString().Substring(0, 2)) * 3600 + int.Parse(dr["audioTime"].ToString().Substring(3, 2)) * 60 + int.Parse(dr["audioTime"].ToString().Substring(6, 2));
                    intervalTime = int.Parse(dr["intervalTime"].ToString().Substring(0, 2)) * 3600 + int.Parse(dr["intervalTime"].ToString().Substring(3, 2)) * 60 + int.Parse(dr["intervalTime"].ToString().Substring(6, 2));

                    string interval = "";
                    if (audioTime > intervalTime) {
                        interval = dr["audioTime"].ToString();
                    } else {
                        interval = dr["intervalTime"].ToString();
                    }

                    writer.WriteLine(string.Format(pi,
                        dr["sequenceNumber"],
                        Utilities.PreProcessFileName4Xml(dr["imageFile"].ToString()),
                        Utilities.PreProcessFileName4Xml(dr["audioFile"].ToString()),
                        dr["transferMode"],
                        interval
                        ));

                    extraXml = dr["imageFileFull"].ToString();
                    if (!string.IsNullOrEmpty(extraXml) && File.Exists(extraXml)) {
                        if (!files.Contains(extraXml)) {
                            files.Add(extraXml);
                        }
                    }

                    extraXml = dr["audioFileFull"].ToString();
                    if (!string.IsNullOrEmpty(extraXml) && File.Exists(extraXml)) {
                        if (!files.Contains(extraXml)) {
                            files.Add(extraXml);
                        }
                    }
                }
                writer.WriteLine("</group>");

                if (m_ScrollingText != null && m_ScrollingText.Enabled) {
                    extraXml = m_ScrollingText.ToString();
                    if (!string.IsNullOrEmpty(extraXml)) {
                        writer.WriteLine("<group name=\"scrolltext\" encode=\"" + Encoding.Default.BodyName + "\">");
                        writer.WriteLine(extraXml);
                        writer.WriteLine("</group>");
                        files.Add(m_ScrollingText.TextFilePath);
                    }
                }

                writer.WriteLine("</programe>");
                writer.Close();
            }

            return files;
        }
    }

    public class ScrollingText {
        private const string PATTERN = "<pi name=\"1\" text=\"{0}\" fg_color=\"\" bg_color=\"\" style=\"\" speed=\"1\"/>";
        private bool m_Enabled;
        private string m_Name;
        private string m_TextFilePath;
        private System.Drawing.Color m_ForeColor;
        private System.Drawing.Color m_BackColor;
        private int m_Style;
        private int m_Speed;
        private int m_FontSize;
        private string m_ScrollingSpeed;
        private string m_Transparency;
        private string m_Position;
        private string m_ScrollDirection;
        private string m_textstring;

        public string TextString
        {
            get {
                return m_textstring;
            }
            set {
                m_textstring = value;
            }

        }
        public bool Enabled {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public string Name {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string TextFilePath {
            get { return m_TextFilePath; }
            set { m_TextFilePath = value; }
        }

        public System.Drawing.Color ForeColor {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        public System.Drawing.Color BackColor {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        public int FontSize {
            get { return m_FontSize; }
            set {
                if (value == 20) {
                    m_FontSize = 24; 
                } else if (value == 24) {
                    m_FontSize = 20;
                } else {
                    m_FontSize = value; 
                }
            }
        }

        public string ScrollingSpeed {
            get { return m_ScrollingSpeed; }
            set { m_ScrollingSpeed = value; }
        }

        public string Transparency {
            get { return m_Transparency; }
            set { m_Transparency = value; }
        }

        public int Style {
            get { return m_Style; }
            set { m_Style = value; }
        }

        public int Speed {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public string Position {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public string ScrollDirection {
            get { return m_ScrollDirection; }
            set { m_ScrollDirection = value; }
        }

        public ScrollingText()
            : this(null) {
        }

        public ScrollingText(string textPath) {
            m_Enabled = true;
            m_Name = "1";
            m_TextFilePath = textPath;
            m_ForeColor = System.Drawing.Color.Black;
            m_BackColor = System.Drawing.Color.White;
            m_Style = 1;
            m_Speed = 1;
            m_Position = null;
            m_ScrollDirection = "1";
            if (string.IsNullOrEmpty(m_TextFilePath) || !System.IO.File.Exists(m_TextFilePath)) {
                m_Enabled = false;
                m_TextFilePath = string.Empty;
            }

        }

        public override string ToString() {
            if (!m_Enabled) {
                return string.Empty;
            }
            if (!System.IO.File.Exists(m_TextFilePath)) {
                return string.Empty;
            }
            return string.Format(PATTERN, Utilities.GetFileName(m_TextFilePath));
        }
    }
}
