/*
 * Copies media into per-type folders of a playlist directory, first converting SWF input to FLV
 * with an external tool, and rewrites the signature and fid attributes of matching Resource
 * elements in the .pls XML files that sit beside each .gpl entry of a card's media list. When
 * bePublish is set, fid values come from the Media table of the SQLite database at
 * Utilities.dataBasePath, looked up by signature. GetResourceSize and GetRotate turn a schedule's
 * area percentages and screen scale into pixel sizes and a rotation flag. issDoCompress builds a
 * package from a header template in the buffer folder plus XML files, signs it through
 * GetFileSignature, XORs two regions with a key from GetPasswordArray and stores two checksums in
 * the header, while cfw_OnCopyFile forwards copy progress to singleWorker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data.SQLite;
using System.Linq;

namespace SyriTor.PackageCore {
    public sealed partial class AdPlayListCard3 {
         /// <summary>
         /// The incoming sMedia value is replaced in both branches, so it serves only as scratch
         /// space for the target folder. The SWF test reads the extension of LocalPath, while the
         /// image/video test reads FileName. Every comparison upper-cases the extension, so "Png"
         /// and "PNG" match alike.
         /// </summary>
         private void mediaFileCopy(MediaItem media, string sMedia, string plsFolder, string plsFlash, string plsImge, string plsVideo)
         {
             //swf视频转码成flash文件格式，将转码后的缓存文件拷贝到目标文件（存放视频的文件夹中）
             if (Utilities.GetFileExtension(media.LocalPath).ToUpper() == "SWF")
             {
                 // Runs the converter at toolpath_s with quoted input and output paths. The output
                 // always goes to the fixed file buffer\tmp.flv under the startup folder, so each
                 // SWF overwrites the previous conversion and the copy below must follow this
                 // call.
                 string cmdStr = "\""+ toolpath_s + "\" \"" + media.LocalPath + "\" -out \"" + Application.StartupPath + "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                 ExeCommand(cmdStr);
                 sMedia = plsFolder + "\\" + plsFlash;
                 if (!Directory.Exists(sMedia))
                 {
                     Directory.CreateDirectory(sMedia);
                 }
                  // The destination name is the media Signature plus the extension of FileName,
                  // appended directly to the folder string with no separator added. Overwrite is
                  // true, so an existing copy with the same signature is replaced.
                  File.Copy(Application.StartupPath + "\\buffer\\tmp.flv", sMedia + media.Signature + "." + Utilities.GetFileExtension(media.FileName), true);
             }
             else
             {
                 // Only jpg, jpeg, png, gif and bmp go to the image folder; every other non-SWF
                 // extension, including an empty one, is treated as video.
                 if (Utilities.GetFileExtension(media.FileName).ToUpper() == "JPG" || Utilities.GetFileExtension(media.FileName).ToUpper() == "JPEG" || Utilities.GetFileExtension(media.FileName).ToUpper() == "PNG" || Utilities.GetFileExtension(media.FileName).ToUpper() == "GIF" || Utilities.GetFileExtension(media.FileName).ToUpper() == "BMP")
                 {
                     sMedia = plsFolder + "\\" + plsImge;
                 }
                 else
                 {
                     sMedia = plsFolder + "\\" + plsVideo;
                 }
                 // CreateDirectory also builds missing parent folders, so plsFolder need not exist
                 // beforehand.
                 if (!Directory.Exists(sMedia))
                 {
                     Directory.CreateDirectory(sMedia);
                 }
                 File.Copy(media.LocalPath, sMedia + media.Signature + "." + Utilities.GetFileExtension(media.FileName), true);
             }
         }
         /// <summary>
         /// 修改BG.gpl的sw110签名
         /// </summary>
         private void ModifyBgSw110Signature(ScheduleItem scheduleItem, CreateCardParameter para, MediaItem media, string collection)
         {
             string plsFilePath = "";
             // Each .gpl entry in para.MediaFiles makes every .pls file in that entry's directory
             // be scanned, so two .gpl entries in one directory process the same .pls files twice.
             foreach (string str in para.MediaFiles)
             {
                 //找到gpl文件
                 if (Utilities.GetFileExtension(str).ToUpper() == "GPL")
                 {
                     //获取.pls文件路径
                     plsFilePath = Utilities.GetFilePath(str);
                     foreach (string pls in Directory.GetFiles(plsFilePath))
                     {
                         //找到.pls文件
                         if (Utilities.GetFileExtension(pls).ToUpper() == "PLS")
                         {
                             XmlDocument xmlPls = new XmlDocument();
                             //加载xml
                             xmlPls.Load(pls);
                             //写新的torrano，以及sw110元素
                             foreach (XmlNode n in xmlPls.ChildNodes)
                             {
                                 // Only direct children of the document are tested, so
                                 // TorranoPoster must be the root element. The walk goes to the
                                 // Programme whose id equals the schedule id, then the AreaList
                                 // whose name equals collection, then the Resource whose name
                                 // equals the media file name.
                                 if (n.Name.Equals("TorranoPoster"))
                                 {
                                     foreach (XmlNode nChild in n.ChildNodes)
                                     {
                                         // The Attributes indexer yields null for a missing
                                         // attribute, so a Programme without id throws
                                         // NullReferenceException here. The same holds for name on
                                         // AreaList and Resource, and the signature and fid
                                         // attributes must already exist, since only their values
                                         // are set.
                                         if (nChild.Name.Equals("Programme") && nChild.Attributes["id"].Value == scheduleItem.Id)
                                         {
                                             foreach (XmlNode nGrandChild in nChild.ChildNodes)
                                             {
                                                 if (nGrandChild.Name.Equals("AreaList") && nGrandChild.Attributes["name"].Value == collection)
                                                 {
                                                     foreach (XmlNode ResourceNode in nGrandChild.ChildNodes)
                                                     {
                                                         if (ResourceNode.Name.Equals("Resource") && ResourceNode.Attributes["name"].Value==media.FileName)
                                                         {
                                                             ResourceNode.Attributes["sw110Signature"].Value = media.Sw110Signature;
                                                             ResourceNode.Attributes["sw110Signature1"].Value = media.Sw110Signature1;
                                                             if (bePublish)
                                                             {
                                                                 // A new connection is opened for each matching
                                                                 // Resource, and only when bePublish is set;
                                                                 // otherwise fid is left as it was.
                                                                 using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Utilities.dataBasePath)) //连接播放word的缓存数据库文件
                                                                 {
                                                                     conn.Open();
                                                                     SQLiteCommand command = conn.CreateCommand();
                                                                     command.CommandText = "select Fid from Media where Sig=@sig and Sig1=@sig1";
                                                                     // Null signatures are bound as empty strings, so a
                                                                     // media item without signatures matches rows whose
                                                                     // Sig and Sig1 are empty text.
                                                                     command.Parameters.AddWithValue("@sig", media.Sw110Signature ?? "");
                                                                     command.Parameters.AddWithValue("@sig1", media.Sw110Signature1 ?? "");
                                                                     SQLiteDataReader reader = command.ExecuteReader();
                                                                     // Every returned row overwrites fid, so with several
                                                                     // matching rows the last one read wins; with none,
                                                                     // fid keeps its prior value.
                                                                     while (reader.Read())
                                                                     {
                                                                         ResourceNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                     }
                                                                     reader.Close(); reader.Dispose();
                                                                     conn.Close();
                                                                 }
                                                             }
                                                         }
                                                     }
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                             // Saves every .pls file that was loaded, even when nothing in it
                             // matched.
                             xmlPls.Save(pls);
                         }
                     }
                 }
             }

         }
         /// <summary>
         /// 修改sw110签名，并且生成包含签名的yuv文件
         /// </summary>
         private void ModifySw110Signature(ScheduleItem scheduleItem, CreateCardParameter para, MediaItem media, string collection,string yuvName)
         {
             string plsFilePath = "";
             // Walks the same TorranoPoster, Programme, AreaList and Resource path as
             // ModifyBgSw110Signature. Only sw110Signature is written here, and its value is taken
             // from yuvName rather than from the media item.
             foreach (string str in para.MediaFiles)
             {
                 //找到gpl文件
                 if (Utilities.GetFileExtension(str).ToUpper() == "GPL")
                 {
                     //获取.pls文件路径
                     plsFilePath = Utilities.GetFilePath(str);
                     foreach (string pls in Directory.GetFiles(plsFilePath))
                     {
                         //找到.pls文件
                         if (Utilities.GetFileExtension(pls).ToUpper() == "PLS")
                         {
                             XmlDocument xmlPls = new XmlDocument();
                             //加载xml
                             xmlPls.Load(pls);
                             //写新的torrano，以及sw110元素
                             foreach (XmlNode n in xmlPls.ChildNodes)
                             {
                                 if (n.Name.Equals("TorranoPoster"))
                                 {
                                     foreach (XmlNode nChild in n.ChildNodes)
                                     {
                                         if (nChild.Name.Equals("Programme") && nChild.Attributes["id"].Value == scheduleItem.Id)
                                         {
                                             foreach (XmlNode nGrandChild in nChild.ChildNodes)
                                             {
                                                 if (nGrandChild.Name.Equals("AreaList") && nGrandChild.Attributes["name"].Value == collection)
                                                 {
                                                     foreach (XmlNode node in nGrandChild.ChildNodes)
                                                     {
                                                         if (node.Name.Equals("Resource") && node.Attributes["name"].Value == media.FileName)
                                                         {
                                                             // Drops everything from the last dot onward:
                                                             // "clip.part.yuv" becomes "clip.part", and a name
                                                             // with no dot is kept whole.
                                                             int index = yuvName.LastIndexOf(".");
                                                             if (index!=-1)
                                                             {
                                                                 yuvName=yuvName.Substring(0,index); 
                                                             }
                                                             node.Attributes["sw110Signature"].Value = yuvName;
                                                             if (bePublish)
                                                             {
                                                                 using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))//连接播放word的缓存数据库文件
                                                                 {
                                                                     conn.Open();
                                                                     SQLiteCommand command = conn.CreateCommand();
                                                                     // The lookup matches on Sig alone, unlike the
                                                                     // two-column lookup in ModifyBgSw110Signature. As
                                                                     // there, the last returned row decides fid.
                                                                     command.CommandText = "select Fid from Media where Sig=@sig";
                                                                     command.Parameters.AddWithValue("@sig", yuvName);
                                                                     SQLiteDataReader reader = command.ExecuteReader();
                                                                     while (reader.Read())
                                                                     {
                                                                         node.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                     }
                                                                     reader.Close(); reader.Dispose();
                                                                     conn.Close();
                                                                 }
                                                             }
                                                         }
                                                     }
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                             xmlPls.Save(pls);
                         }
                     }
                 }
             }
         }
         /// <summary>
         /// 根据区域像素b比计算垫图像素大小
         /// </summary>
         private int[] GetResourceSize(ScheduleItem schItem, string areaName,int width,int height)
         {
             // Starts as {0, 0} and is returned that way when no Area named areaName exists, or
             // when a non-Logo area has a screen scale other than "1" or "2". The width and height
             // parameters are overwritten before use, so their incoming values never affect the
             // result.
             int[] actuallSize=new int[2];
             string plsPath = schItem.XmlFilePath;//指定pls文件路径
             XmlDocument xmlPls = new XmlDocument();
             xmlPls.Load(plsPath);//找到pls,加载
             float screenHeight =0;
             float screenWidth =0;
             // ScreenType must come before Screen within a Programme, because sizes computed
             // earlier see a screen of 0 and yield 0. With several Programme elements, the latest
             // ScreenType read applies.
             foreach (XmlNode node in xmlPls.ChildNodes)
             {
                 if (node.Name.Equals("TorranoPoster"))
                 {
                     foreach (XmlNode childOfroot in node.ChildNodes)
                     {
                         if (childOfroot.Name.Equals("Programme"))
                         {
                             foreach (XmlNode gradchildOfroot in childOfroot.ChildNodes)
                             {
                                 if (gradchildOfroot.Name.Equals("ScreenType"))
                                 {
                                     // A missing attribute throws NullReferenceException, and
                                     // non-numeric text throws FormatException.
                                     screenHeight = float.Parse(gradchildOfroot.Attributes["height"].Value);
                                     screenWidth = float.Parse(gradchildOfroot.Attributes["width"].Value);
                                 }
                                 if (gradchildOfroot.Name.Equals("Screen"))
                                 {
                                     foreach (XmlNode node2 in gradchildOfroot.ChildNodes)
                                     {
                                         if (node2.Name.Equals("Area") && node2.Attributes["name"].Value == areaName)
                                         {
                                             string hei = node2.Attributes["height"].Value; string wid = node2.Attributes["width"].Value;
                                             // Area sizes are percentages whose last character is
                                             // cut off: height "50%" on a 1080-high screen gives
                                             // 50 × 1080 × 0.01 = 540. Math.Round without a
                                             // midpoint mode rounds halves to even, so 12.5
                                             // becomes 12 and 13.5 becomes 14.
                                             height = (int)Math.Round((float.Parse(hei.Substring(0, hei.Length - 1)) * screenHeight * 0.01),0);
                                             width = (int)Math.Round((float.Parse(wid.Substring(0, wid.Length - 1)) * screenWidth * 0.01),0);
                                             // The Logo area always keeps the width-then-height
                                             // order, whatever ScreenScale holds.
                                             if (areaName == "Logo")
                                             {
                                                 actuallSize[0] = width;
                                                 actuallSize[1] = height;
                                             }
                                             else
                                             {
                                                 // Scale "2" swaps the pair, so a 480 × 270 area
                                                 // yields {270, 480}; this matches the 90° turn
                                                 // GetRotate reports for the same value.
                                                 switch (schItem.ScreenScale)
                                                 {
                                                     case "1":    //垫图横版
                                                         actuallSize[0] = width;
                                                         actuallSize[1] = height;
                                                         break;
                                                     case "2":  //垫图竖版
                                                         actuallSize[0] = height;
                                                         actuallSize[1] = width;
                                                         break;
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }
             }
             // The document is saved back even though this method changes nothing in it.
             xmlPls.Save(plsPath);
             return actuallSize;
         }
         /// <summary>
         /// 根据垫图屏幕类型获取垫图轮次，0为不转,1为顺时针转90°
         /// </summary>
         /// <param name="screenscale"></param>
         /// <returns></returns>
         private int GetRotate(string screenscale)
         {
             // Any value other than "1" or "2", including null, returns 0, the same as "1".
             int rotatevalue = 0;
             switch (screenscale)
             {
                 case "1":    //垫图横版
                 rotatevalue =0;
                 break;
                 case "2": //垫图竖电
                     rotatevalue = 1;
                 break;
             }
             return rotatevalue;
         }
         #region 压缩
         /// <summary>
         /// 压缩包复制进度
         /// </summary>
         /// <param name="lngHad"></param>
         /// <param name="lngCount"></param>
         private void cfw_OnCopyFile(long lngHad, long lngCount)
         {
             // DoEvents lets the UI thread process pending messages between copy callbacks.
             Application.DoEvents();
             // Progress is reported in hundred-thousandths rather than percent, so 3 of 4 units
             // gives 75000. A lngCount of 0 throws DivideByZeroException.
             singleWorker.ReportProgress((int)(lngHad * 100000 / lngCount));
         }
         /// <summary>
         /// 打包文件
         /// </summary>
         /// <param name="m_PackageFile">存放文件路径</param>
         /// <param name="fileList">文件名称集合</param>
         private bool issDoCompress(string m_PackageFile, List<string> fileList, string issFile)
         {
             string button = Utilities.GetFileName(m_PackageFile);
             string extension = Utilities.GetFileExtension(m_PackageFile);
             // Returns false before the package file is created or truncated.
             if (fileList == null || fileList.Count == 0)
             {
                 return false;
             }
             byte[] fileContent;
             // FileMode.Create truncates an existing package. File.Open with only a mode shares
             // nothing, so the file stays locked until bw.Close below.
             BinaryWriter bw = new BinaryWriter(File.Open(m_PackageFile, FileMode.Create));
             try
             {
                 #region 获取打包的文件名
                 // The template folder name is issFile with backslashes, colons and spaces
                 // removed: "C:\a b\x.iss" gives buffer\Cabx.iss\, with the header template x.txt
                 // inside it.
                 string issTmpName = issFile.Replace("\\", "");
                 issTmpName = issTmpName.Replace(":", "");
                 issTmpName = issTmpName.Replace(" ", "");
                 string issFilePath = Application.StartupPath + "\\buffer\\" + issTmpName + "\\";
                 // A file name without a dot makes iss_index -1, and Substring then throws
                 // ArgumentOutOfRangeException.
                 int iss_index = Utilities.GetFileName(issFile).LastIndexOf(".");
                 string path = issFilePath + Utilities.GetFileName(issFile).Substring(0, iss_index) + ".txt";
                 #endregion

                 FileStream fsHead = File.Open(path, FileMode.Open);
                 fileContent = new byte[FileHeader.SIZE];
                 fsHead.Seek(0, SeekOrigin.Begin);  //获取文件头
                 fsHead.Read(fileContent, 0, (int)FileHeader.SIZE);
                 // Bytes 54 and 55 are set to 0 and 1 before parsing, so the header written out
                 // carries these values whatever the template holds.
                 fileContent[54] = 0;
                 fileContent[55] = 1;
                 FileHeader header = FileHeader.FromByteArray(fileContent);
                 // The block between the header and DataOffset is read from offset 96 of the
                 // template. It is later patched, hashed and encrypted.
                 fileContent = new byte[header.DataOffset - FileHeader.SIZE];
                 fsHead.Seek(96, SeekOrigin.Begin);
                 fsHead.Read(fileContent, 0, fileContent.Length);
                 fsHead.Close();
                 uint signaureSize = 0;
                 // Each iteration overwrites signaureSize, so it ends as the length of the last
                 // list entry. A missing file throws FileNotFoundException from Length.
                 foreach (string fileName in fileList)
                 {
                     FileInfo fInfo = new FileInfo(fileName);
                     signaureSize = (uint)fInfo.Length;
                 }
                 header.FileSize = FileHeader.SIZE + (uint)fileContent.Length + (uint)signaureSize;
                 // Pads the total to a multiple of four: a 10-byte entry gives 4 − 2 = 2 extra
                 // bytes, while a 12-byte entry gives 4, which means no padding.
                 uint webConfigSize = 4 - (signaureSize % 4);
                 if (webConfigSize != 4)
                     header.FileSize += webConfigSize;
                 byte[] listSize = BitConverter.GetBytes(signaureSize);
                 // Copies the size into block bytes 8 to 11, most significant byte first on a
                 // little-endian machine, where BitConverter puts the low byte at index 0. For
                 // example, 0x1234 becomes 00 00 12 34.
                 for (int size = 3; size >= 0; size--)
                 {
                     int flag = 3 - size;
                     fileContent[8 + flag] = listSize[size];
                 }
                 bw.Write(header.GetByteArray());
                 bw.Write(fileContent);
                 int count = 0;
                 int alignSize = 0;
                 int tmpSize = 0;
                 int MAX_COPYTO_SIZE = 8192;
                 byte[] buffer;
                 List<byte> list = new List<byte>();
                 foreach (string fileName in fileList)
                 {
                     // Only existing files whose names end in ".xml" (case-sensitive) are written;
                     // all others are skipped without error.
                     if (File.Exists(fileName) && fileName.EndsWith(".xml"))
                     {
                         FileInfo fInfo = new FileInfo(fileName);
                         int flen = (int)fInfo.Length;
                         if (fileName.EndsWith(".xml"))
                         {
                             // alignSize is the length rounded up to four, e.g. 10 becomes 12. It
                             // is overwritten for each file, so the later data encryption XORs
                             // alignSize bytes from DataOffset using the last XML file's rounded
                             // length.
                             alignSize = (flen + 3) / 4 * 4;
                         }
                         tmpSize = flen;
                         // Chunks are 8192 bytes unless the file exceeds MAX_FILE_SIGNATURE_SIZE.
                         // In that case the chunk size becomes ceil(flen / 4096), so a
                         // 1,000,000-byte file gives 245-byte chunks, and that size carries over
                         // to later files.
                         if (flen > MAX_FILE_SIGNATURE_SIZE)
                             MAX_COPYTO_SIZE = (int)Math.Ceiling(flen / 4096.0);
                         using (BinaryReader br = new BinaryReader(fInfo.OpenRead(), Encoding.UTF8))
                         {
                             List<byte> hashList = new List<byte>();
                             while (tmpSize > 0)
                             {
                                 // The final chunk is sized to the remaining bytes, so the total
                                 // written equals flen.
                                 if (tmpSize >= MAX_COPYTO_SIZE)
                                     buffer = new byte[MAX_COPYTO_SIZE];
                                 else
                                     buffer = new byte[tmpSize];
                                 //输入数据
                                 br.Read(buffer, 0, buffer.Length);
                                 tmpSize -= buffer.Length;
                                 bw.Write(buffer);

                                 // Each chunk is signed separately by GetFileSignature in its
                                 // false mode, and the results are concatenated in order.
                                 byte[] hashed = GetFileSignature(buffer, false);

                                 foreach (byte b in hashed)
                                 {
                                     hashList.Add(b);
                                 }
                             }
                             // The trailer is flen in big-endian order followed by four fixed
                             // bytes.
                             hashList.Add((byte)((flen >> 24) & 0xff));
                             hashList.Add((byte)((flen >> 16) & 0xff));
                             hashList.Add((byte)((flen >> 8) & 0xff));
                             hashList.Add((byte)(flen & 0xff));
                             hashList.Add(0x57);
                             hashList.Add(0x68);
                             hashList.Add(0x79);
                             hashList.Add(0x3F);
                             byte[] signature = new byte[hashList.Count];
                             for (int i = 0; i < hashList.Count; i++)
                             {
                                 signature[i] = hashList[i];
                             }
                         }
                         // Pads the data with 0xff bytes up to a four-byte boundary, so 10 bytes
                         // get two.
                         int nRest = 4 - (flen % 4);
                         if (nRest != 4)
                         {
                             buffer = new byte[nRest];
                             for (int i = 0; i < nRest; i++)
                             {
                                 buffer[i] = 0xff;
                             }
                             bw.Write(buffer);
                         }
                     }
                     count++;
                 }
                 // For each of header.FileCount entries, collects the 16 bytes at offset 16 within
                 // that entry's FileItem.SIZE slot of the block. The block must therefore hold
                 // FileCount full entries, or indexing throws.
                 for (int item = 0; item < header.FileCount; item++)
                 {
                     for (int byteOffset = 0; byteOffset < 16; byteOffset++)
                     {
                         int tmp = (int)(item * FileItem.SIZE + 16) + byteOffset;
                         list.Add(fileContent[tmp]);
                     }
                 }
                 // Appends the final FileSize in big-endian order and four fixed bytes, then signs
                 // the whole list in GetFileSignature's true mode.
                 list.Add((byte)((header.FileSize >> 24) & 0xff));
                 list.Add((byte)((header.FileSize >> 16) & 0xff));
                 list.Add((byte)((header.FileSize >> 8) & 0xff));
                 list.Add((byte)(header.FileSize & 0xff));
                 list.Add(0x49);
                 list.Add(0x53);
                 list.Add(0x65);
                 list.Add(0x65);
                 byte[] tmpBuffer = new byte[list.Count];
                 for (int i = 0; i < list.Count; i++)
                 {
                     tmpBuffer[i] = list[i];
                 }
                 byte[] hashed3 = GetFileSignature(tmpBuffer, true);
                 // The combined signature goes to offset 64 of the package header, replacing
                 // whatever the template had there.
                 bw.Seek(64, SeekOrigin.Begin);
                 bw.Write(hashed3);
                 bw.Seek(0, SeekOrigin.End);
                 // The writer must be closed before the FileStream below opens the same file; its
                 // unshared handle would otherwise make that open fail with IOException.
                 bw.Close();
                 #region 加密

                 uint sum = 0;
                 uint packageCheckSum;
                 int i1;
                 // The key comes from the header's RandomNumber. Both encrypted regions restart at
                 // key index 0 and wrap at PASSWORD_ARRAY_LENGTH.
                 byte[] passwordArray = GetPasswordArray(header.RandomNumber);
                 FileStream fs = new FileStream(m_PackageFile, FileMode.Open);
                 try
                 {

                     #region 文件头信息 和 目录信息加密
                     int cryBufferSize = (int)(header.DataOffset - FileHeader.SIZE);
                     buffer = new byte[cryBufferSize];
                     fs.Seek(96, SeekOrigin.Begin);
                     fs.Read(buffer, 0, cryBufferSize);
                     i1 = 0;
                     for (int k = 0; k < buffer.Length; k++)
                     {
                         // The checksum adds up the encrypted bytes, not the plain ones, in a uint
                         // that wraps on overflow, and is then XORed with a fixed constant.
                         buffer[k] = (byte)(buffer[k] ^ passwordArray[i1++]);
                         sum += buffer[k];
                         if (i1 >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                             i1 = 0;
                     }
                     packageCheckSum = sum ^ 0x6B3AC685;//checksum
                     fs.Seek(96, SeekOrigin.Begin);
                     fs.Write(buffer, 0, cryBufferSize);

                     // Encrypts alignSize bytes from DataOffset; if no XML file was written,
                     // alignSize is 0 and this region is left unchanged.
                     buffer = new byte[alignSize];
                     fs.Seek(header.DataOffset, SeekOrigin.Begin);
                     fs.Read(buffer, 0, alignSize);
                     i1 = 0;
                     for (int k = 0; k < buffer.Length; k++)
                     {
                         buffer[k] = (byte)(buffer[k] ^ passwordArray[i1++]);
                         if (i1 >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                             i1 = 0;
                     }
                     fs.Seek(header.DataOffset, SeekOrigin.Begin);
                     fs.Write(buffer, 0, alignSize);
                     buffer = new byte[FileHeader.SIZE];
                     fs.Seek(0, SeekOrigin.Begin);
                     fs.Read(buffer, 0, (int)FileHeader.SIZE);
                     // Stores the block checksum big-endian in header bytes 88 to 91: k = 88
                     // shifts by 24 and k = 91 by 0.
                     for (int k = 88; k < 92; k++)
                     {
                         buffer[k] = (byte)((packageCheckSum) >> ((91 - k) * 8));
                     }
                     //文件头校验和
                     sum = 0;
                     // The header checksum covers bytes 0 to 91, so it must be computed after the
                     // block checksum is placed in 88 to 91. It is then written big-endian into
                     // bytes 92 to 95.
                     for (int k = 0; k < 92; k++)
                     {
                         sum += buffer[k];
                     }
                     sum = sum ^ 0x7EF63352;
                     //文件头校验和-end
                     for (int k = 92; k < 96; k++)
                     {
                         buffer[k] = (byte)(sum >> ((95 - k) * 8));
                     }
                     fs.Seek(0, SeekOrigin.Begin);
                     fs.Write(buffer, 0, (int)FileHeader.SIZE);
                     fs.Close();
                     #endregion

                 }
                 finally
                 {
                     // Disposing after Close has no further effect; the outer finally likewise
                     // disposes bw, which is already closed when no exception occurred.
                     if (fs != null)
                         fs.Dispose();
                 }

                 #endregion
             }
             finally
             {
                 if (bw != null)
                     bw.Dispose();
             }
             // Reaching this point means both the writing and encryption passes finished; failures
             // along the way surface as exceptions rather than as false.
             return true;
         }
         #endregion
    }
}
