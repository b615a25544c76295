using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// card operator class
    /// </summary>
    public sealed class MediaCard
    {
        internal static long MAX_FILE_SIGNATURE_SIZE = 33554432L;
        internal static int PASSWORD_ARRAY_LENGTH = 16384;

        private string m_BufferFolder;
        private int m_MaxProgressValue;
        private string m_SchedulePackage;
        private bool m_IsAdvancedSchedule;
        private List<ScheduleItem> m_ScheduleItems;

        internal String SchedulePackage
        {
            get { return m_SchedulePackage; }
            set { m_SchedulePackage = value; }
        }

        internal Boolean IsAdvancedSchedule
        {
            get { return m_IsAdvancedSchedule; }
            set { m_IsAdvancedSchedule = value; }
        }

        internal List<ScheduleItem> ScheduleItems
        {
            get { return m_ScheduleItems; }
            set { m_ScheduleItems = value; }
        }

        #region constructor
        /// <summary>
        /// create media card
        /// </summary>
        /// <param name="items"></param>
        /// <param name="advancedSchedule"></param>
        public MediaCard(List<ScheduleItem> items, bool advancedSchedule) : this(null, items, advancedSchedule) { }

        /// <summary>
        /// create media card
        /// </summary>
        /// <param name="schedulePackage"></param>
        /// <param name="items"></param>
        /// <param name="advancedSchedule"></param>
        public MediaCard(string schedulePackage, List<ScheduleItem> items, bool advancedSchedule)
        {
            m_BufferFolder = Application.StartupPath + @"\buffer\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dicInfo = new DirectoryInfo(m_BufferFolder);
                dicInfo.Create();
                dicInfo.Attributes |= FileAttributes.Hidden;
            }
            m_SchedulePackage = schedulePackage;
            m_IsAdvancedSchedule = advancedSchedule;
            m_ScheduleItems = items;

            if (string.IsNullOrEmpty(schedulePackage))
            {
                m_SchedulePackage = m_BufferFolder + @"iPoster.SCH";
            }

            if (m_ScheduleItems == null)
            {
                m_ScheduleItems = new List<ScheduleItem>();
            }
        }
        #endregion

        #region create card
        /// <summary>
        /// get max progress bar vlaue before create medai card package
        /// </summary>
        /// <param name="diskCount"></param>
        /// <returns></returns>
        public int GetMaxProgressValue(int diskCount)
        {
            m_MaxProgressValue = 0;
            foreach (ScheduleItem item in m_ScheduleItems)
            {
                m_MaxProgressValue += item.MediaCollection.Count;
            }
            m_MaxProgressValue = (m_MaxProgressValue + 1) * diskCount + 1;
            return m_MaxProgressValue;
        }
        /// <summary>
        /// create media card package after remove device insert PC
        /// </summary>
        /// <param name="worker">BackgroundWorker class instance of caller</param>
        /// <param name="e">parameter from BackgroundWorker's caller, when call BackgroundWorker run, through e pass a object,
        /// DoWorkEventArgs , its property "Result = args",args from this method;
        /// Actually, after call this method,the content of this param is created,for create thread finish,report result</param>
        /// <returns>drive names: created, not ready, no enough space, other failure</returns>
        public List<string> CreateCard(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int index = 0;
            CreateCardParameter para = (CreateCardParameter)e.Argument;
            if (para == null || !para.IsValidParamenter)
            {
                return null;
            }
            long RequireFreeSpace = 0;
            int groupCount = 1;
            if (para.IsGroupImport)
            {
                groupCount = para.Groups.Count;
            }
            foreach (string system in para.SystemFiles)
            {
                if (File.Exists(system))
                {
                    FileInfo file = new FileInfo(system);
                    RequireFreeSpace += (long)(file.Length * groupCount);
                }
            }
            foreach (string media in para.MediaFiles)
            {
                if (File.Exists(media))
                {
                    FileInfo file = new FileInfo(media);
                    if (file.Extension.ToUpper() == ".SCH")
                    {
                        RequireFreeSpace += file.Length * groupCount;
                    }
                    else
                    {
                        RequireFreeSpace += file.Length;
                    }
                }
            }
            RequireFreeSpace = (long)(RequireFreeSpace * 1.05);

            //Step 1.create file and folder and, show progress
            worker.ReportProgress(++index);
            #region Step 1
            List<string> createDiskDir = new List<string>();
            string createSuccess = String.Empty;
            string createFailRemoval = String.Empty;
            string createFailFreeSpace = String.Empty;
            string createFailOther = String.Empty;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                foreach (string disk in para.Disks)
                {
                    DriveInfo driver = new DriveInfo(disk);
                    bool test = false;

                    if (!driver.IsReady)
                    {
                        //disk not ready
                        createFailRemoval += driver.Name + ", ";
                        worker.ReportProgress(index + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                    }
                    else if (driver.AvailableFreeSpace < RequireFreeSpace)
                    {
                        //no enough space
                        createFailFreeSpace += driver.Name + ", ";
                        worker.ReportProgress(index + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                    }
                    else
                    {
                        try
                        {
                            test = PrepareRemovableDisk(driver, para, disk);
                            worker.ReportProgress(++index);
                        }
                        catch
                        {
                            test = false;
                            createFailOther += driver.Name + ", ";
                            worker.ReportProgress(index + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                        }
                        if (test)
                        {
                            #region copy files
                            string systemPath = disk + @"iSystem\";
                            string mediaPath = disk + @"iMedia\";
                            List<string> repeatFiles = para.GetRepeatFiles();
                            string destination = String.Empty;
                            try
                            {
                                //copy system files
                                foreach (string system in para.SystemFiles)
                                {
                                    if (File.Exists(system))
                                    {
                                        if (para.IsGroupImport)
                                        {
                                            if (para.Groups.Count > 0)
                                            {
                                                if (repeatFiles.Contains(system))
                                                {
                                                    foreach (string group in para.Groups)
                                                    {
                                                        destination = GetGroupFileName(systemPath, system, group);
                                                        if (!String.IsNullOrEmpty(destination))
                                                        {
                                                            File.Copy(system, destination, true);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (!system.StartsWith(systemPath))
                                                    {
                                                        File.Copy(system, systemPath + Utilities.GetFileName(system), true);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!system.StartsWith(systemPath))
                                            {
                                                File.Copy(system, systemPath + Utilities.GetFileName(system), true);
                                            }
                                        }
                                    }
                                    worker.ReportProgress(++index);
                                }
                                //copy media files
                                foreach (string media in para.MediaFiles)
                                {
                                    if (File.Exists(media))
                                    {
                                        if (para.IsGroupImport)
                                        {
                                            if (repeatFiles.Contains(media))
                                            {
                                                if (para.Groups.Count > 0)
                                                {
                                                    foreach (string group in para.Groups)
                                                    {
                                                        destination = GetGroupFileName(mediaPath, media, group);
                                                        if (!String.IsNullOrEmpty(destination))
                                                        {
                                                            File.Copy(media, destination, true);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!media.StartsWith(mediaPath))
                                                {
                                                    File.Copy(media, mediaPath + Utilities.GetFileName(media), true);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!media.StartsWith(mediaPath))
                                            {
                                                File.Copy(media, mediaPath + Utilities.GetFileName(media), true);
                                            }
                                        }
                                    }
                                    worker.ReportProgress(++index);
                                }
                                createSuccess += driver.Name + ", ";
                            }
                            catch
                            {
                                createFailOther += driver.Name + ", ";
                            }
                            #endregion
                        }
                    }
                }
                if (createSuccess.EndsWith(", "))
                {
                    createSuccess = createSuccess.Substring(0, createSuccess.Length - 2);
                }
                if (createFailRemoval.EndsWith(", "))
                {
                    createFailRemoval = createFailRemoval.Substring(0, createFailRemoval.Length - 2);
                }
                if (createFailFreeSpace.EndsWith(", "))
                {
                    createFailFreeSpace = createFailFreeSpace.Substring(0, createFailFreeSpace.Length - 2);
                }
                if (createFailOther.EndsWith(", "))
                {
                    createFailOther = createFailOther.Substring(0, createFailOther.Length - 2);
                }
            }
            createDiskDir.Add(createSuccess);
            createDiskDir.Add(createFailRemoval);   //create error: disk not ready
            createDiskDir.Add(createFailFreeSpace); //create error: no enough space
            createDiskDir.Add(createFailOther);     //create error: other reason
            worker.ReportProgress(m_MaxProgressValue);
            return createDiskDir;
            #endregion
        }
        /// <summary>
        /// get new file name include "group" name
        /// </summary>
        /// <param name="folder">containing file folder name</param>
        /// <param name="fullFileName">original file name</param>
        /// <param name="group">group name</param>
        /// <returns></returns>
        private String GetGroupFileName(string folder, string fullFileName, string group)
        {
            string newFileName = folder;
            FileInfo file = new FileInfo(fullFileName);
            string orginalName = file.Name;
            int dotIndex = orginalName.LastIndexOf('.');
            if (dotIndex >= 0)
            {
                newFileName += orginalName.Substring(0, dotIndex) + "_" + group + file.Extension;
            }
            else
            {
                newFileName = String.Empty;
            }
            return newFileName;
        }
        /// <summary>
        /// create folder "iSystem\" and folder "iMedia\" in removal device, under its root disk
        /// </summary>
        /// <param name="driver">removal device</param>
        /// <param name="para">create card parameter</param>
        /// <param name="disk">root of the device as listed in para.Disks, such as "E:\"</param>
        /// <returns></returns>
        private Boolean PrepareRemovableDisk(DriveInfo driver, CreateCardParameter para, string disk)
        {
            Boolean result = driver.IsReady;
            string systemPath = disk + @"iSystem\";
            string mediaPath = disk + @"iMedia\";
            if (result)
            {
                if (Directory.Exists(systemPath))
                {
                    if (!para.IsConfigSystem)
                    {
                        string straightGroup = String.Empty;
                        foreach (string group in para.Groups)
                        {
                            straightGroup += group + ",";
                        }
                        DirectoryInfo systemDir = new DirectoryInfo(systemPath);
                        string strName = String.Empty;
                        foreach (FileInfo file in systemDir.GetFiles())
                        {
                            strName = file.Name.ToUpper();
                            if (strName.StartsWith("IPOSTERSYSSET"))
                            {
                                if (para.IsGroupImport)
                                {
                                    strName = strName.Replace("IPOSTERSYSSET_", string.Empty).Replace(".CFG", string.Empty);
                                    if (straightGroup.Contains(strName))
                                    {
                                        file.Delete();
                                    }
                                }
                                else
                                {
                                    file.Delete();
                                }
                            }
                        }
                    }
                }
                else
                {
                    //create a new folder
                    Directory.CreateDirectory(systemPath);
                }
                if (!Directory.Exists(mediaPath))
                {
                    Directory.CreateDirectory(mediaPath);
                }
            }
            return result;
        }
        #endregion

        #region Load and Save
        public Boolean SaveSchedule()
        {
            if (m_ScheduleItems.Count == 0)
            {
                return false;
            }
            List<string> files = CreateXmlFile();
            if (files == null || files.Count == 0)
            {
                return false;
            }
            return SaveSingleFile(files[0], m_SchedulePackage);
        }

        public Boolean LoadSchedule()
        {
            if (!File.Exists(m_SchedulePackage))
            {
                return false;
            }
            return LoadSingleFile(m_SchedulePackage);
        }

        public Boolean SaveSystemConfig(string xmlFile, string configFile)
        {
            if (!File.Exists(xmlFile))
            {
                return false;
            }
            return SaveSingleFile(xmlFile, configFile);
        }

        public Boolean LoadSystemConfig(string configFile)
        {
            if (!File.Exists(configFile))
            {
                return false;
            }
            return LoadSingleFile(configFile);
        }

        /// <summary>
        /// create card setting file, and encrypt
        /// </summary>
        /// <param name="xmlFile">xml file name with full path</param>
        /// <param name="configFile">encrypt file with config detail</param>
        /// <returns></returns>
        private Boolean SaveSingleFile(string xmlFile, string configFile)
        {
            string fileName = Utilities.GetFileName(configFile);
            string fileExtenstion = Utilities.GetFileExtension(configFile);
            List<string> files = new List<string>();
            files.Add(xmlFile);
            return SaveFiles(files, configFile, fileExtenstion);
        }
        /// <summary>
        /// write files into one encrypted package, its header type taken from fileExtenstion
        /// </summary>
        /// <param name="files">files to pack, in order</param>
        /// <param name="configFile">package file name with full path</param>
        /// <param name="fileExtenstion">package type: sch, cfg, gpl, pls...</param>
        /// <returns></returns>
        internal Boolean SaveFiles(List<string> files, string configFile, string fileExtenstion)
        {
            using (BinaryWriter sw = new BinaryWriter(File.Open(configFile, FileMode.Create), Encoding.Default))
            {
                FileHeader fh = new FileHeader(fileExtenstion, (ushort)files.Count, false);
                FileTable ft = new FileTable(files, false);
                fh.FileSize = ft.TotalFileSize;
                fh.DataOffset = ft.BaseDataOffset;
                sw.Write(fh.GetByteArray());
                sw.Write(ft.GetByteArray());
                int index = 0;
                byte[] bitSource;
                //xml data length, aligned to 4 bytes
                int iDataLength = 0;
                //bytes read per step
                int iBlockSize = 8192;
                List<byte> bytes = new List<byte>();
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        FileInfo fInfo = new FileInfo(file);
                        int iLength = (int)fInfo.Length;
                        //file actually length
                        int iActualLength = iLength;
                        if (file.EndsWith(".xml"))
                        {
                            iDataLength = ((iLength + 3) / 4) * 4;
                        }
                        int i = iActualLength;
                        if (iLength > MAX_FILE_SIGNATURE_SIZE)
                        {
                            iBlockSize = (int)Math.Ceiling(iLength / 4096d);
                        }
                        using (BinaryReader br = new BinaryReader(fInfo.OpenRead(), Encoding.Default))
                        {
                            List<byte> totalBytes = new List<byte>();
                            while (i > 0)
                            {
                                if (i >= iBlockSize)
                                {
                                    bitSource = new byte[iBlockSize];
                                }
                                else
                                {
                                    bitSource = new byte[i];
                                }
                                br.Read(bitSource, 0, bitSource.Length);
                                i -= bitSource.Length;
                                sw.Write(bitSource);
                                //block signature is first 8192 bytes' MD5 value
                                byte[] stepBytes = GetFileSignature(bitSource);
                                foreach (byte step in stepBytes)
                                {
                                    totalBytes.Add(step);
                                }
                            }
                            //file signature is 4 byte: length; 4 byte: "Why?"
                            //add 4 byte file length
                            totalBytes.Add((byte)(iLength >> 24 & 255));
                            totalBytes.Add((byte)(iLength >> 16 & 255));
                            totalBytes.Add((byte)(iLength >> 8 & 255));
                            totalBytes.Add((byte)(iLength & 255));
                            //add "Why?" 4 bytes
                            totalBytes.Add(0x57);
                            totalBytes.Add(0x68);
                            totalBytes.Add(0x79);
                            totalBytes.Add(0x3f);

                            byte[] dataTempBytes = new byte[totalBytes.Count];
                            for (int j = 0; j < totalBytes.Count; j++)
                            {
                                dataTempBytes[j] = totalBytes[j];
                            }
                            byte[] fileSignature = GetFileSignature(dataTempBytes);
                            sw.Seek((int)(FileHeader.SIZE + index * FileItem.SIZE + 16), SeekOrigin.Begin);
                            sw.Write(fileSignature);
                            sw.Seek(0, SeekOrigin.End);
                            foreach (byte signature in fileSignature)
                            {
                                bytes.Add(signature);
                            }
                        }
                        //adjust length
                        int iPlus = 4 - iActualLength % 4;
                        if (iPlus != 4)
                        {
                            bitSource = new byte[iPlus];

                            for (int j = 0; j < iPlus; j++)
                            {
                                bitSource[j] = 0xff;
                            }
                            sw.Write(bitSource);
                        }
                    }
                    index++;
                }

                #region file signature
                #region file signatures + file size + ISee
                bytes.Add((byte)(fh.FileSize >> 24 & 0xff));
                bytes.Add((byte)(fh.FileSize >> 16 & 0xff));
                bytes.Add((byte)(fh.FileSize >> 8 & 0xff));
                bytes.Add((byte)(fh.FileSize & 0xff));
                bytes.Add(0x49);
                bytes.Add(0x53);
                bytes.Add(0x65);
                bytes.Add(0x65);
                byte[] tempBytes = new byte[bytes.Count];
                for (int i = 0; i < bytes.Count; i++)
                {
                    tempBytes[i] = bytes[i];
                }
                byte[] fileListSignature = GetFileSignature(tempBytes);
                sw.Seek(64, SeekOrigin.Begin);
                sw.Write(fileListSignature);
                sw.Seek(0, SeekOrigin.End);
                #endregion
                #endregion
                sw.Close();

                #region EncryptFile
                uint DataSignature = 0;
                const uint SCRAMBEST = 1799014021;
                const uint SCRAMBEST_HEADER = 2130064210;

                byte[] bytePassword = GetPasswordArray(fh.RandomNumber);
                FileStream fs = new FileStream(configFile, FileMode.Open);
                try
                {
                    // not encrypt first 96 bytes
                    //before file list real offset encrypt

                    int iTableLength = (int)(fh.DataOffset - FileHeader.SIZE);
                    bitSource = new byte[iTableLength];
                    fs.Seek(96, SeekOrigin.Begin);
                    fs.Read(bitSource, 0, iTableLength);

                    int iPassIndex = 0;
                    for (int i = 0; i < bitSource.Length; i++)
                    {
                        bitSource[i] ^= bytePassword[iPassIndex++];
                        DataSignature += bitSource[i];//calculate checksum
                        if (iPassIndex >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            iPassIndex = 0;
                        }
                    }
                    DataSignature ^= SCRAMBEST;

                    fs.Seek(96, SeekOrigin.Begin);
                    fs.Write(bitSource, 0, iTableLength);

                    //real data encrypt
                    bitSource = new byte[iDataLength];
                    fs.Seek((int)fh.DataOffset, SeekOrigin.Begin);
                    fs.Read(bitSource, 0, iDataLength);

                    iPassIndex = 0;
                    for (int i = 0; i < bitSource.Length; i++)
                    {
                        bitSource[i] ^= bytePassword[iPassIndex++];
                        if (iPassIndex >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            iPassIndex = 0;
                        }
                    }

                    fs.Seek((int)fh.DataOffset, SeekOrigin.Begin);
                    fs.Write(bitSource, 0, iDataLength);
                    //write checksum

                    bitSource = new byte[FileHeader.SIZE];
                    fs.Seek(0L, SeekOrigin.Begin);
                    fs.Read(bitSource, 0, (int)FileHeader.SIZE);//read file header
                    for (int i = 88; i < 92; ++i)
                    {
                        bitSource[i] = (byte)(DataSignature >> ((91 - i) << 3));
                    }
                    DataSignature = 0;
                    for (int i = 0; i < 92; ++i)
                    {
                        DataSignature += bitSource[i];
                    }
                    DataSignature ^= SCRAMBEST_HEADER;
                    for (int i = 92; i < 96; ++i)
                    {
                        bitSource[i] = (byte)(DataSignature >> ((95 - i) << 3));
                    }

                    fs.Seek(0L, SeekOrigin.Begin);
                    fs.Write(bitSource, 0, (int)FileHeader.SIZE);
                    fs.Close();
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
                #endregion
            }
            return true;
        }
        /// <summary>
        /// load single schedule file into buffer folder
        /// </summary>
        /// <param name="configFile">schedule file name with full path</param>
        /// <returns></returns>
        private Boolean LoadSingleFile(string configFile)
        {
            FileStream fs = System.IO.File.Open(configFile, System.IO.FileMode.Open);
            try
            {
                byte[] bytes = new byte[(int)FileHeader.SIZE];
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                fs.Read(bytes, 0, (int)FileHeader.SIZE);
                FileHeader header = FileHeader.FromByteArray(bytes);
                if (header == null)
                {
                    fs.Close();
                    return false;
                }
                byte[] bytePassword = GetPasswordArray(header.RandomNumber);
                //-------------decrypt--------------
                bytes = new byte[header.DataOffset - FileHeader.SIZE];
                fs.Seek((int)FileHeader.SIZE, System.IO.SeekOrigin.Begin);
                fs.Read(bytes, 0, bytes.Length);
                int iPassIndex = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] ^= bytePassword[iPassIndex++];
                    if (iPassIndex >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                    {
                        iPassIndex = 0;
                    }
                }
                //-------------decrypt--------------

                FileTable table = FileTable.FromByteArray(bytes, header.FileCount);
                if (table == null)
                {
                    fs.Close();
                    return false;
                }
                int iLength;
                int iBytePerTime;
                //get files in system/media folder with temporary
                foreach (FileItem item in table.FileList)
                {
                    //FULL file name
                    string filename = item.Name;
                    string bufferFile = GetBufferFilePath(filename);
                    if (bufferFile == null)
                    {
                        fs.Close();
                        return false;
                    }

                    int readOffset = (int)(header.DataOffset + item.FileOffset);
                    if (filename.EndsWith(".xml"))
                    {
                        iLength = (int)item.FileSize;
                        using (StreamWriter swr = new StreamWriter(bufferFile, false, Encoding.Default))
                        {
                            bytes = new byte[iLength];
                            fs.Seek(readOffset, System.IO.SeekOrigin.Begin);
                            fs.Read(bytes, 0, iLength);
                            iPassIndex = 0;
                            for (int i = 0; i < bytes.Length; i++)
                            {
                                bytes[i] ^= bytePassword[iPassIndex++];
                                if (iPassIndex >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                                {
                                    iPassIndex = 0;
                                }
                            }
                            swr.Write(Encoding.Default.GetString(bytes).TrimStart('\uFEFF'));
                            readOffset += iLength;
                            swr.Close();
                        }
                        continue;
                    }
                    iBytePerTime = 8192;
                    iLength = (int)item.FileSize;

                    using (FileStream ws = System.IO.File.Create(bufferFile))
                    {
                        while (iLength != 0)
                        {
                            if (iLength < iBytePerTime)
                            {
                                iBytePerTime = iLength;
                            }
                            bytes = new byte[iBytePerTime];
                            fs.Seek(readOffset, System.IO.SeekOrigin.Begin);
                            fs.Read(bytes, 0, iBytePerTime);
                            ws.Write(bytes, 0, iBytePerTime);
                            readOffset += iBytePerTime;
                            iLength -= iBytePerTime;
                        }
                        ws.Close();
                    }
                }
                fs.Close();
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
            return true;
        }
        /// <summary>
        /// get full path of a package file inside buffer folder, null if it lies outside
        /// </summary>
        /// <param name="fileName">file name from package file table</param>
        /// <returns></returns>
        private string GetBufferFilePath(string fileName)
        {
            string baseFolder = Path.GetFullPath(m_BufferFolder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            if (fullPath.Length <= baseFolder.Length || !fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }
        /// <summary>
        /// get 16k bytes password
        /// </summary>
        /// <param name="random"></param>
        /// <returns></returns>
        private byte[] GetPasswordArray(uint random)
        {
            List<byte> chars = new List<byte>();
            byte[] source = new byte[12];
            uint key = random;
            //4 bytes are replaced by temp key
            //salt bytes (placeholder)
            source[4] = 0x00;
            source[5] = 0x00;
            source[6] = 0x00;
            source[7] = 0x00;
            source[8] = 0x00;
            source[9] = 0x00;
            source[10] = 0x00;
            source[11] = 0x00;
            for (int j = 0; j < 1024; j++)
            {
                byte[] temp = BitConverter.GetBytes(key);
                for (int i = 3; i >= 0; i--)
                {
                    source[3 - i] = temp[i];
                }
                using (MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider())
                {
                    temp = md5Provider.ComputeHash(source);
                }
                foreach (byte value in temp)
                {
                    if (value == 0)
                    {
                        chars.Add(0x9b);
                    }
                    else if (value == 0xff)
                    {
                        chars.Add(0xa6);
                    }
                    else
                    {
                        chars.Add(value);
                    }
                }
                key += 675;
            }
            byte[] buffer = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                buffer[i] = chars[i];
            }
            return buffer;
        }
        /// <summary>
        /// get file signature, first 8192 bytes's md5 code 
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private byte[] GetFileSignature(byte[] buffer)
        {
            long length = buffer.Length;
            byte[] temp;
            if (length > 8192)
            {
                temp = new byte[8192];
            }
            else
            {
                temp = new byte[length];
            }
            for (int i = 0; i < length && i < 8192; i++)
            {
                temp[i] = buffer[i];
            }
            using (MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider())
            {
                return md5Provider.ComputeHash(temp);
            }
        }
        #endregion

        #region content formatting
        /// <summary>
        /// create schedule xml file
        /// </summary>
        /// <returns>different files</returns>
        private List<string> CreateXmlFile()
        {
            if (m_ScheduleItems == null || m_ScheduleItems.Count == 0)
            {
                return null;
            }
            List<string> possibleFiles = new List<string>();

            #region with filter
            string systemXml = m_BufferFolder + @"iSchedule.xml";

            string optionGroup = "<group name=\"{0}\" begin_date=\"{1}\" end_date=\"{2}\" begin_time=\"{3}\" end_time=\"{4}\">";
            string resultForGroup = "<pi name=\"{0}\" file=\"{1}\" path=\"{2}\" size=\"{3}\" signature=\"{4}\"/>";
            using (StreamWriter sw = new StreamWriter(systemXml, false, Encoding.Default))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                sw.WriteLine("<programe>");
                possibleFiles.Add(systemXml);
                if (m_IsAdvancedSchedule)
                {
                    m_ScheduleItems.Sort();
                    for (int i = 1; i <= m_ScheduleItems.Count; i++)
                    {
                        sw.WriteLine(string.Format(optionGroup, i, m_ScheduleItems[i - 1].BeginDateString, m_ScheduleItems[i - 1].EndDateString, m_ScheduleItems[i - 1].BeginTimeString.Replace(" ", ""), m_ScheduleItems[i - 1].EndTimeString.Replace(" ", "")));
                        int j = 1;
                        foreach (MediaItem media in m_ScheduleItems[i - 1].MediaCollection)
                        {
                            if (media.LocalHas)//Media In Local
                            {
                                string destination = media.LocalPath.Substring(0, media.LocalPath.Length - media.FileName.Length);
                                if (media.Signature.StartsWith("$DUMMY_SIGNATURE$"))
                                {
                                    sw.WriteLine(string.Format(resultForGroup, j, media.FileName, destination, media.Size, String.Empty));
                                }
                                else
                                {
                                    sw.WriteLine(string.Format(resultForGroup, j, media.FileName, destination, media.Size, media.Signature));
                                }
                            }
                            else if (media.ServerHas)
                            {
                                if (media.Signature.StartsWith("$DUMMY_SIGNATURE$"))
                                {
                                    sw.WriteLine(string.Format(resultForGroup, j, media.FileName, media.ServerPath, media.Size, String.Empty));
                                }
                                else
                                {
                                    sw.WriteLine(string.Format(resultForGroup, j, media.FileName, media.ServerPath, media.Size, media.Signature));
                                }
                            }
                            j++;
                        }
                        sw.WriteLine("</group>");
                    }
                    sw.WriteLine("</programe>");
                }
                else
                {
                    sw.WriteLine("<group name=\"1\" begin_date=\"\" end_date=\"\" begin_time=\"\" end_time=\"\">");
                    int i = 1;
                    foreach (MediaItem media in m_ScheduleItems[0].MediaCollection)
                    {
                        if (media.LocalHas)//Media In Local
                        {
                            string destination = media.LocalPath.Substring(0, media.LocalPath.Length - media.FileName.Length);
                            if (media.Signature.StartsWith("$DUMMY_SIGNATURE$"))
                            {
                                sw.WriteLine(string.Format(resultForGroup, i, media.FileName, destination, media.Size, String.Empty));
                            }
                            else
                            {
                                sw.WriteLine(string.Format(resultForGroup, i, media.FileName, destination, media.Size, media.Signature));
                            }
                        }
                        else if (media.ServerHas)
                        {
                            if (media.Signature.StartsWith("$DUMMY_SIGNATURE$"))
                            {
                                sw.WriteLine(string.Format(resultForGroup, i, media.FileName, media.ServerPath, media.Size, String.Empty));
                            }
                            else
                            {
                                sw.WriteLine(string.Format(resultForGroup, i, media.FileName, media.ServerPath, media.Size, media.Signature));
                            }
                        }
                        i++;
                    }
                    sw.WriteLine("</group>");
                    sw.WriteLine("</programe>");
                }
                sw.Close();
            }
            #endregion
            return possibleFiles;
        }
        #endregion
    }
}
