/*
 * Runs an update check and the file downloads that follow it. The server's manifest text, fetched
 * through HttpGet or UpdateSoftware, is decrypted and parsed by GetServerCompareFile, and the
 * local Update\Update.xml is parsed by ReadUpdateFile. CompareUpdateFile turns those two
 * DownloadInfo lists into the list of files to fetch. The files are written by DownloadFile,
 * fileDownload or HttpDownLoadFile; the last two stream into a .bin temp file beside the target
 * and copy it over only once the whole body has arrived. State shared across calls sits in static
 * fields: the server version, a failure flag and a byte counter, all changed without any locking.
 */
using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace SyritorUpdate
{
    class Utilities
    {
        /// <summary>
        /// Set by GetServerCompareFile from the version attribute of each CheckInfo element, so the
        /// last one read wins; it stays null until that method reaches a CheckInfo element.
        /// </summary>
        public static string server_version = null;
        /// <summary>
        /// Starts true, and HttpDownLoadFile sets it false on every path that returns 4; nothing in
        /// this class sets it back to true, so it records whether any such failure has happened
        /// since start.
        /// </summary>
        public static bool m_Download = true;
        /// <summary>
        /// Byte counter for the running HttpDownLoadFile call: reset to 0 for a fresh download, or
        /// to the temp file's size on resume. Being static, it is shared by all calls at once.
        /// </summary>
        public static int m_CurrentDownloadLength = 0;
        public int downloadFileSign;

        /// <summary>
        /// HttpGet httpUrl
        /// </summary>
        public static string HttpGet(string Url, ref string status)
        {
            // Create runs outside the try, and only WebException is caught, so a malformed URL or
            // any other exception goes straight to the caller.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "GET";
            request.ContentType = "text/html";
            string retString = string.Empty;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Stream myResponseStream = response.GetResponseStream();
                    StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
                    retString = myStreamReader.ReadToEnd();
                    myStreamReader.Close();
                    myResponseStream.Close();
                    // GetResponse throws WebException for error status codes, so any response it
                    // returns normally is reported as "200", with the body as the result.
                    status = "200";
                    return retString;
                }
            }
            catch (WebException ex)
            {
                // The status is the three characters after the last '(' in the message, e.g.
                // "(404) Not Found" gives "404", and it is also returned in place of a body. A
                // message with no '(', such as a timeout's "The operation has timed out", gives
                // index -1, so the first three characters, "The", are taken.
                int i = ex.Message.LastIndexOf("(");
                retString = ex.Message.Substring(i + 1, 3);
                status = retString;
                return retString;
            }
        }

        public static List<DownloadInfo> ReadUpdateFile()
        {
            // The path is fixed under the application folder; Load throws to the caller if the
            // file is missing or is not well-formed XML.
            string xmlLocal = System.Windows.Forms.Application.StartupPath + "\\Update\\Update.xml";
            List<DownloadInfo> List = new List<DownloadInfo>();
            XmlDocument xml = new XmlDocument();
            // With no resolver, Load fetches no external DTD or entity that the file refers to.
            xml.XmlResolver = null;
            xml.Load(xmlLocal);
            foreach (XmlNode node in xml.ChildNodes)
            {
                // Only the nesting root, then CheckInfo, then File is walked; File elements
                // elsewhere are ignored, and duplicate paths are kept as separate entries.
                if (node.Name == "SyriTor")//顶级
                {
                    foreach (XmlNode node1 in node.ChildNodes)
                    {
                        if (node1.Name == "CheckInfo")//二级
                        {
                           String address = node1.InnerText;
                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                if (node2.Name == "File")//三级
                                {
                                    // Each File element yields one entry, even when it lacks Path,
                                    // Size or Signature; those properties then stay null.
                                    DownloadInfo info = new DownloadInfo();
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "Path")
                                        {
                                            info.FilePath = node3.InnerText;
                                        }
                                        else if (node3.Name == "Size")
                                        {
                                            // The size is kept as raw text here, unlike the server
                                            // reader; CompareUpdateFile never looks at it, so the
                                            // mismatch in units does not affect which files are
                                            // chosen.
                                            info.FileSize = node3.InnerText;
                                        }
                                        else if (node3.Name == "Signature")
                                        {
                                            info.FileSignature = node3.InnerText;
                                        }
                                    }
                                    List.Add(info);
                                }
                            }
                        }
                    }
                }
            }
            return List;
        }

        public static List<DownloadInfo> GetServerCompareFile(string encryptStr, ref string updateText)
        {
            // The key is the 8 UTF-8 bytes of a fixed literal, which matches DES's 8-byte key
            // size; InitKey is not called, so the key is used as is.
            DESCrypt des = new DESCrypt(encryptStr, Encoding.UTF8.GetBytes("CHANGEME"));
            encryptStr = des.DeCrypt();
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            // When decryption fails, DeCrypt returns its input, so LoadXml parses the received
            // text as it stands; text that is not XML throws XmlException to the caller.
            xml.LoadXml(encryptStr);
            List<DownloadInfo> List = new List<DownloadInfo>();
            foreach (XmlNode node in xml.ChildNodes)
            {
                if (node.Name == "SyriTor")//顶级
                {
                    foreach (XmlNode node1 in node.ChildNodes)
                    {
                        if (node1.Name == "CheckInfo")//二级
                        {
                            // Every CheckInfo element must carry a version attribute. When it is
                            // missing, the indexer yields null and reading Value throws
                            // NullReferenceException.
                            server_version = node1.Attributes["version"].Value;
                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                if (node2.Name == "File")//三级
                                {
                                    DownloadInfo info = new DownloadInfo();
                                    foreach (XmlNode node3 in node2.ChildNodes)
                                    {
                                        if (node3.Name == "Path")
                                        {
                                            info.FilePath = node3.InnerText;
                                        }
                                        else if (node3.Name == "Size")
                                        {
                                            string address = node3.InnerText;
                                            // The size becomes whole kilobytes by integer
                                            // division: "5000" gives 4 and "1023" gives 0. Text
                                            // that is not a number throws FormatException and
                                            // stops the whole parse.
                                            info.FileSize = (Convert.ToInt32(address) / 1024).ToString();
                                        }
                                        else if (node3.Name == "Signature")
                                        {
                                            info.FileSignature = node3.InnerText;
                                        }
                                    }
                                    List.Add(info);
                                }
                            }
                        }
                        else if (node1.Name == "Description")//二级
                        {
                            // updateText takes the text of the last Description element under the
                            // root and is left as the caller passed it if there is none.
                            updateText = node1.InnerText;
                        }
                       
                    }
                }
            }
            return List;
        }

        /// <summary>
        /// The result keeps the server order. A server entry is queued when no local entry has the
        /// same FilePath (exact, case-sensitive match), or once for each local entry that has that
        /// path and a different signature. For example, server {a.dll sig1, b.dll sig2} against
        /// local {a.dll sig1} gives [b.dll]. Files that exist only locally are never returned, and
        /// a path listed twice locally with two other signatures is queued twice.
        /// </summary>
        public static List<DownloadInfo> CompareUpdateFile(List<DownloadInfo> local, List<DownloadInfo> server)
        {
            List<DownloadInfo> List = new List<DownloadInfo>();
            foreach (DownloadInfo file in server)
            {
                bool isStaData = false;
                foreach (DownloadInfo localFile in local)
                {
                    if (file.FilePath == localFile.FilePath)
                    {
                        isStaData = true;
                        if (file.FileSignature != localFile.FileSignature)
                        {
                            List.Add(file);
                        }
                    }
                }
                if (!isStaData)
                {
                    List.Add(file);
                }
            }
            return List;
        }

        public static void DownloadFile(string address, string filename)
        {
            string dirPath = System.Windows.Forms.Application.StartupPath + "\\download";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // The filename may hold subfolders: "lib\x.dll" saves to download\lib\x.dll, and
            // GetFilePath yields download\lib, which is created first, because WebClient does not
            // create folders.
            string savafile = dirPath  + "\\" + filename;
            if (!Directory.Exists(GetFilePath(savafile)))
            {
                Directory.CreateDirectory(GetFilePath(savafile));
            }
            WebClient wc = new WebClient();

            try
            {
                wc.DownloadFile(address, savafile);

            }
            catch (Exception)
            {
                // On any failure a MessageBoxB dialog is shown, and Application.Exit is called
                // only if it closes with DialogResult.OK. The method then returns normally either
                // way, giving the caller no sign of the failure.
                MessageBoxB msgb = new MessageBoxB(filename + "下载文件失败", "警告", 1);
                msgb.ShowDialog();
                if (msgb.DialogResult == DialogResult.OK)
                {
                    Application.Exit();
                }
            }
            finally
            {
                wc.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when a 200 reply with a positive length was fully written and moved
        /// into place. Every other outcome, including any exception, returns false.
        /// </summary>
        public static bool fileDownload(string downloadUrl, string fileSaveDir, string fileName, string signature = null)
        {
            // Keeps the name up to and including its last dot, so "app.exe" gives the temp file
            // "app.bin". A name with no dot gives index -1 + 1 = 0, an empty prefix, and a temp
            // file named just "bin".
            string saveName = fileName.Substring(0, fileName.LastIndexOf(".") + 1);
            if (!System.IO.Directory.Exists(fileSaveDir))
            {
                System.IO.Directory.CreateDirectory(fileSaveDir);
            }
            string roor = Application.StartupPath;
            string sid = @fileSaveDir + @"\" + saveName + "bin"; //临时文件
            string sdir = @fileSaveDir + @"\" + fileName; //目标文件
            // Any temp file left from an earlier attempt is removed, so this method always
            // downloads from the first byte and never resumes.
            if (System.IO.File.Exists(sid))
            {
                System.IO.File.Delete(sid);
            }
            HttpWebResponse webres = null;
            try
            {
                //打开请求  
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(downloadUrl);
                webReq.Method = "GET";
                webReq.Accept = "*/*";
                if (System.IO.File.Exists(sdir))
                    webReq.IfModifiedSince = System.IO.File.GetCreationTime(sdir);
                //获取响应内容  
                webres = (HttpWebResponse)webReq.GetResponse();
                //如果返回状态是200正常
                if (HttpStatusCode.OK == webres.StatusCode)
                {
                    #region 获取文件信息
                    // ContentLength is -1 when the server sends no length. That lands in the bytes
                    // <= 0 branch, which writes nothing and returns false.
                    int bytes = (int)webres.ContentLength;
                    DateTime lastModified = webres.LastModified;
                    #endregion
                    if (bytes <= 0)
                    {
                        if (webres != null)
                        {
                            webres.Close();
                        }
                    }
                    else
                    {
                        #region 服务器上读取文件流
                        System.IO.Stream getstream = webres.GetResponseStream();
                        if (getstream != null)
                        {
                            //读取文件流  
                            System.IO.BinaryReader sr = new System.IO.BinaryReader(getstream);
                            //缓存  
                            byte[] by = new byte[4096];
                            System.IO.FileStream fs = null;
                            try
                            {
                                int readByte = 0;
                                fs = System.IO.File.Create(@sid);
                                // Reads at most 4096 bytes at a time and never more than remain,
                                // so writing stops exactly at ContentLength. Read may return fewer
                                // bytes than asked, so bytes drops by the actual count; 10000
                                // bytes could arrive as 4096, 4096 and 1808.
                                if (bytes > 4096)
                                    readByte = sr.Read(by, 0, 4096);
                                else
                                    readByte = sr.Read(by, 0, bytes);
                                fs.Write(by, 0, readByte);
                                bytes -= readByte;
                                while (bytes > 0)
                                {
                                    if (bytes > 4096)
                                        readByte = sr.Read(by, 0, 4096);
                                    else
                                        readByte = sr.Read(by, 0, bytes);
                                    // A zero-byte read before the expected length is reached means
                                    // the stream ended early. The throw sends control to the inner
                                    // catch, which leaves the target file untouched.
                                    if (readByte <= 0)
                                        throw new System.IO.EndOfStreamException();

                                    fs.Write(by, 0, readByte);
                                    fs.Flush();
                                    bytes -= readByte;
                                }
                                // The temp stream must be closed before Copy can read it. The
                                // target is overwritten only now, after the full body is on disk,
                                // and it is then stamped with the server's Last-Modified time for
                                // the next If-Modified-Since request.
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                                System.IO.File.Copy(sid, sdir, true);
                                System.IO.File.SetCreationTime(sdir, lastModified);
                                System.IO.File.Delete(sid);

                                return true;

                            }
                            catch (System.Exception ex)
                            {
                                // The error is logged and control falls through to return false,
                                // with the partial temp file left in place. If playLog itself
                                // throws, for instance when the Logs folder is missing, the outer
                                // catch still returns false.
                                playLog(Application.StartupPath, "下载地址:" + downloadUrl + "错误:" + ex.Message + ex.StackTrace);

                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Network errors, error statuses and timeouts are all swallowed here, so the
                // caller sees only false.
                string str = ex.Message;
            }
            finally
            {
                if (webres != null)
                {
                    webres.Close();
                    webres = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Return codes: 0 when the target already exists, with no request made. 1 when the resume
        /// branch ends without an exception, and 2 when the fresh branch does, even if no data was
        /// written. 3 when the fresh branch fails for either of two named files. 4 on any other
        /// failure, which also clears m_Download.
        /// </summary>
        public static int HttpDownLoadFile(string downloadUrl, string fileSaveDir, string fileName, string signature = null)
        {
            string saveName = fileName.Substring(0, fileName.LastIndexOf(".", StringComparison.Ordinal) + 1);
            if (!System.IO.Directory.Exists(fileSaveDir))
                System.IO.Directory.CreateDirectory(fileSaveDir);
            string sid = @fileSaveDir + @"\" + saveName + "bin"; //临时文件
            string sdir = @fileSaveDir + @"\" + fileName; //目标文件
            if (System.IO.File.Exists(sdir))
            {
                return 0;
            }
            // A non-empty temp file means an earlier call stopped partway. OpenWrite starts at
            // position 0, so seeking startPoint bytes from there moves to the end; with 3000 bytes
            // on disk, the request asks for bytes=3000- and new data is written from offset 3000.
            if (System.IO.File.Exists(sid) && new System.IO.FileInfo(sid).Length > 0) //已下载部分
            {
                long startPoint = 0;
                System.IO.FileStream stwrite = System.IO.File.OpenWrite(sid);
                startPoint = stwrite.Length;
                stwrite.Seek(startPoint, System.IO.SeekOrigin.Current);
                HttpWebResponse webr = null;
                try
                {
                    //打开请求
                    HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(downloadUrl);
                    //设置连接超时
                    webReq.Timeout = 30000;
                    webReq.Method = "GET";
                    webReq.Accept = "*/*";
                    if (startPoint > 0)
                        webReq.AddRange((int)startPoint);
                    //获取响应内容
                    webr = (HttpWebResponse)webReq.GetResponse();
                    //206部分返回
                    if (webr.StatusCode == HttpStatusCode.PartialContent)
                    {
                        #region 获取文件信息
                        // In a 206 reply ContentLength counts only the remaining bytes, so the
                        // loop appends exactly the missing tail.
                        int bytes = (int)webr.ContentLength;
                        DateTime lastModified = webr.LastModified;
                        #endregion
                        if (bytes <= 0)
                        {
                            if (webr != null)
                            {
                                webr.Close();
                            }
                        }
                        else
                        {
                            #region 服务器上读取文件流
                            System.IO.Stream getstream = webr.GetResponseStream();
                            System.IO.BinaryReader sr = new System.IO.BinaryReader(getstream);
                            //缓存
                            byte[] by = new byte[4096];
                            // The counter starts at the bytes already on disk, so it counts the
                            // progress of the whole file, not just of this request.
                            m_CurrentDownloadLength = Convert.ToInt32(startPoint);
                            try
                            {
                                int readByte = 0;
                                if (bytes > 4096)
                                    readByte = sr.Read(by, 0, 4096);
                                else
                                    readByte = sr.Read(by, 0, bytes);
                                stwrite.Write(by, 0, readByte);
                                bytes -= readByte;
                                while (bytes > 0)
                                {
                                    if (bytes > 4096)
                                        readByte = sr.Read(by, 0, 4096);
                                    else
                                        readByte = sr.Read(by, 0, bytes);
                                    if (readByte <= 0)
                                        throw new System.IO.EndOfStreamException();

                                    stwrite.Write(by, 0, readByte);
                                    stwrite.Flush();
                                    bytes -= readByte;
                                    m_CurrentDownloadLength += readByte;
                                }
                                m_CurrentDownloadLength += readByte;
                                if (stwrite != null)
                                {
                                    stwrite.Close();
                                    stwrite.Dispose();
                                    stwrite = null;
                                }
                                if (getstream != null)
                                {
                                    getstream.Close();
                                    getstream.Dispose();
                                    getstream = null;
                                }
                                // Both streams are closed first so the temp file is complete and
                                // unlocked before it is copied over the target and deleted.
                                System.IO.File.Copy(sid, sdir, true);
                                System.IO.File.SetCreationTime(sdir, lastModified);
                                System.IO.File.Delete(sid);
                            }
                            catch (Exception)
                            {
                                // The temp file is kept with whatever was flushed to it, so the
                                // next call takes the resume branch and continues from there.
                                if (stwrite != null)
                                {
                                    stwrite.Close();
                                    stwrite.Dispose();
                                    stwrite = null;
                                }
                                if (getstream != null)
                                {
                                    getstream.Close();
                                    getstream.Dispose();
                                    getstream = null;
                                }
                                m_Download = false;
                                return 4;
                            }
                            finally
                            {
                                if (stwrite != null)
                                {
                                    stwrite.Close();
                                    stwrite.Dispose();
                                    stwrite = null;
                                }
                                if (getstream != null)
                                {
                                    getstream.Close();
                                    getstream.Dispose();
                                    getstream = null;
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception)
                {
                    // Reached on a timeout, an error status or any other failure of the request
                    // itself. The temp file is kept for a later resume.
                    if (stwrite != null)
                    {
                        stwrite.Close();
                        stwrite.Dispose();
                        stwrite = null;
                    }
                    if (webr != null)
                    {
                        webr.Close();
                        webr = null;
                    }
                    m_Download = false;
                    return 4;
                }
                finally
                {
                    if (stwrite != null)
                    {
                        stwrite.Close();
                        stwrite = null;
                    }
                    if (webr != null)
                    {
                        webr.Close();
                        webr = null;
                    }
                }
                return 1;
            }
            else
            {
                //从开始进行下载
                HttpWebResponse webr = null;
                try
                {
                    //打开请求
                    HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(downloadUrl);
                    //设置连接超时
                    webReq.Timeout = 30000;
                    webReq.Method = "GET";
                    webReq.Accept = "*/*";
                    if (System.IO.File.Exists(sdir))
                        webReq.IfModifiedSince = System.IO.File.GetCreationTime(sdir);
                    //获取响应内容
                    webr = (HttpWebResponse)webReq.GetResponse();
                    //如果返回状态是200正常
                    if (HttpStatusCode.OK == webr.StatusCode)
                    {
                        #region 获取文件信息
                        int bytes = (int)webr.ContentLength;
                        DateTime lastModified = webr.LastModified;
                        #endregion
                        if (bytes <= 0)
                        {
                            if (webr != null)
                            {
                                webr.Close();
                            }
                        }
                        else
                        {
                            #region 服务器上读取文件流
                            System.IO.Stream getstream = webr.GetResponseStream();
                            //读取文件流
                            System.IO.BinaryReader sr = new System.IO.BinaryReader(getstream);
                            byte[] by = new byte[4096];
                            System.IO.FileStream fs = null;
                            try
                            {
                                int readByte = 0;
                                // The counter is reset because this branch starts from byte 0;
                                // File.Create then truncates any empty temp file left behind.
                                m_CurrentDownloadLength = 0;
                                fs = System.IO.File.Create(@sid);
                                if (bytes > 4096)
                                    readByte = sr.Read(by, 0, 4096);
                                else
                                    readByte = sr.Read(by, 0, bytes);
                                fs.Write(by, 0, readByte);
                                bytes -= readByte;
                                while (bytes > 0)
                                {
                                    if (bytes > 4096)
                                        readByte = sr.Read(by, 0, 4096);
                                    else
                                        readByte = sr.Read(by, 0, bytes);
                                    if (readByte <= 0)
                                        throw new System.IO.EndOfStreamException();
                                    fs.Write(by, 0, readByte);
                                    fs.Flush();
                                    bytes -= readByte;
                                    m_CurrentDownloadLength += readByte;
                                }
                                m_CurrentDownloadLength += readByte;
                                System.Console.WriteLine(sdir + "***" + m_CurrentDownloadLength.ToString() + "\r\n");
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                                System.IO.File.Copy(sid, sdir, true);
                                System.IO.File.SetCreationTime(sdir, lastModified);
                                System.IO.File.Delete(sid);
                            }
                            catch (Exception)
                            {
                                // Failures on these two file names return 3 before m_Download is
                                // cleared; the finally block still closes fs and getstream.
                                if (fileName.Equals("SyriTor.exe") || fileName.Equals("BlowfishClass.dll"))
                                {
                                    return 3;
                                }
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (getstream != null)
                                {
                                    getstream.Close();
                                    getstream.Dispose();
                                    getstream = null;
                                }
                                m_Download = false;
                                return 4;
                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (getstream != null)
                                {
                                    getstream.Close();
                                    getstream.Dispose();
                                    getstream = null;
                                }
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception)
                {
                    // Returns 3 for the same two names when the request itself fails; webr is then
                    // closed by the finally block instead of here.
                    if (fileName.Equals("SyriTor.exe") || fileName.Equals("BlowfishClass.dll"))
                    {
                        return 3;
                    }
                    if (webr != null)
                    {
                        webr.Close();
                        webr = null;
                    }
                    m_Download = false;
                    return 4;
                }
                finally
                {
                    if (webr != null)
                    {
                        webr.Close();
                        webr = null;
                    }
                }
                // Reached after a 200 reply was written, and also when the reply was not 200 or
                // had no length, since neither case throws.
                return 2;
            }
        }

        public static void playLog(string logPath, string str)
        {
            // The file is created if missing, but the Logs folder is not. When the folder is
            // absent, File.Create throws DirectoryNotFoundException to the caller.
            string fileName = string.Format(@"{0}\Logs\NetLog.txt", logPath);
            if (!System.IO.File.Exists(fileName))
                System.IO.File.Create(fileName).Close();
            StringBuilder msg = new StringBuilder();
            // Each entry is a date label followed by the operation text and a newline, written in
            // a single append.
            msg.Append(string.Format("日期:{0}", DateTime.Now));
            msg.Append(string.Format("操作:{0}{1}", str, Environment.NewLine));
            using (StreamWriter stream = System.IO.File.AppendText(fileName))
            {
                stream.Write(msg);
                stream.Flush();
                stream.Close();
            }
        }

        #region 【更新程序】
        /// <summary>
        /// 更新程序
        /// </summary>
        public static string UpdateSoftware(string address, ref string status)
        {
            // A thin wrapper: status and the returned text follow HttpGet exactly, so an error
            // code comes back as the returned string.
            string retString = HttpGet(address, ref status);
            return retString;
        }
        #endregion

        #region 取得指定路径的文件夹
        /// <summary>
        /// 功能描述：取得指定路径的文件夹
        /// </summary>
        public static string GetFilePath(string fullPath)
        {
            // Returns the text before the last backslash: "C:\a\b.txt" gives "C:\a", "C:\a\" gives
            // "C:\a", and a path with no backslash gives an empty string.
            int place = -1;
            //检测输入参数
            if (string.IsNullOrEmpty(fullPath))
                return string.Empty;

            //获得指定字符的位置
            place = fullPath.LastIndexOf("\\");

            //如果未找到指定该符号，或者该符号位置过于靠后，返回空字符串
            if (place < 0 || place + 1 > fullPath.Length)
                return string.Empty;

            //返回该字符到首字符的所有内容
            return fullPath.Substring(0, place);
        }
        #endregion

        /// <summary>
        /// 功能描述：取得指定路径的文件名
        /// </summary>
        public static string GetFileName(string fullPath)
        {
            // Returns the text after the last backslash: "C:\a\b.txt" gives "b.txt", a trailing
            // backslash gives an empty string, and a bare name with no backslash also gives an
            // empty string, not the name itself.
            int place = -1;
            //检测输入参数
            if (string.IsNullOrEmpty(fullPath))
                return string.Empty;

            //获得指定字符的位置
            place = fullPath.LastIndexOf("\\");

            //如果未找到指定该符号，或者该符号位置过于靠后，返回空字符串
            if (place < 0 || place + 1 > fullPath.Length)
                return string.Empty;

            //返回该字符之后的所有内容
            return fullPath.Substring(place + 1);
        }
    }
}
