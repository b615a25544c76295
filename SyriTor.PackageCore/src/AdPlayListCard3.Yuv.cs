namespace SyriTor.PackageCore
{
    using System.Data.SQLite;
    using System;
    using System.Data.Common;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public sealed partial class AdPlayListCard3
    {
        /// <summary>
        /// Records a media file and its 5159 companion under signature sig. An empty or null sig
        /// does nothing. Any database error is only written to the console and never reaches the
        /// caller.
        /// </summary>
        private void FileToDataBase(string sig, string filePath, string filepath_5159, string sig5159)
        {
            if (!string.IsNullOrEmpty(sig))
            {
                try
                {
                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                    {
                        string str = "";
                        connection.Open();
                        SQLiteCommand command = connection.CreateCommand();
                        command.CommandText = "select fid from Media where Sig=@Sig";
                        command.Parameters.AddWithValue("@Sig", sig);
                        SQLiteDataReader reader = command.ExecuteReader();
                        // An empty str after the loop means no row has this signature. When
                        // several rows match, the last fid read wins.
                        while (reader.Read())
                        {
                            str = reader.GetValue(0).ToString();
                        }
                        reader.Close();
                        reader.Dispose();
                        // LastModify is stored as local time text in the current culture's format.
                        string str2 = DateTime.Now.ToString();
                        command.Parameters.Clear();
                        // A new row starts with RefCount 1. The update branch leaves RefCount as
                        // it is and changes only the paths, the time and Sig5159.
                        if (str == "")
                        {
                            command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                            command.Parameters.AddWithValue("@Sig", sig);
                            command.Parameters.AddWithValue("@Sig5159", sig5159);
                            command.Parameters.AddWithValue("@Path", filePath);
                            command.Parameters.AddWithValue("@Path5159", filepath_5159);
                            command.Parameters.AddWithValue("@LastModify", str2);
                            command.Parameters.AddWithValue("@RefCount", 1);
                            command.ExecuteNonQuery();
                        }
                        else
                        {
                            command.CommandText = "update Media set Path=@Path, Path5159=@Path5159, LastModify=@LastModify, Sig5159=@Sig5159 where Sig=@Sig";
                            command.Parameters.AddWithValue("@Path", filePath);
                            command.Parameters.AddWithValue("@Path5159", filepath_5159);
                            command.Parameters.AddWithValue("@LastModify", str2);
                            command.Parameters.AddWithValue("@Sig5159", sig5159);
                            command.Parameters.AddWithValue("@Sig", sig);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Converts the pictures of zones Image1 to Image4 of one schedule item into YUV files in
        /// toFolder. Screen modes "100" and "200" are skipped entirely, as is a null item.
        /// </summary>
        private void Convert2Yuv1080P411(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para)
        {
            string sig = "";
            if (scheduleItem != null && ((scheduleItem.ScreenMode != "100") && (scheduleItem.ScreenMode != "200")))
            {
                if (!Directory.Exists(toFolder))
                {
                    Directory.CreateDirectory(toFolder);
                }
                int width = 0;
                int height = 0;
                int num4 = 0;
                string sourceImage = string.Empty;
                foreach (MediaItem item in scheduleItem.img1Collection)
                {
                    sourceImage = string.Empty;
                    if (item.LocalHas)
                    {
                        // Modes 101/102 use fixed unrotated sizes. Modes 201/202 use fixed sizes
                        // rotated 90 degrees. Any other mode asks the layout for the zone size and
                        // rotation.
                        if ((scheduleItem.ScreenMode == "101") || (scheduleItem.ScreenMode == "102"))
                        {
                            width = 0x280;
                            height = 960;
                            num4 = 0;
                        }
                        else if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            width = 880;
                            height = 0x438;
                            num4 = 1;
                        }
                        else
                        {
                            string typeForFolder = "Image1";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            // The zone width is rounded down to a multiple of 4 and the height to
                            // a multiple of 2, which the converter requires. For example, 1366x769
                            // becomes 1364x768.
                            width = (resourceSize[0] / 4) * 4;
                            height = (resourceSize[1] / 2) * 2;
                            num4 = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        sourceImage = this.Convert2Yuv1080P411(item.LocalPath, width, height, num4);
                        if (File.Exists(sourceImage))
                        {
                            // The copy is named by a signature computed from the converted file.
                            // Identical output always lands on the same name, and an existing copy
                            // is overwritten.
                            string str3 = MediaEncrypt.encrypt(sourceImage);
                            int length = sourceImage.LastIndexOf(".");
                            // toFolder is joined by plain concatenation, so it must already end
                            // with a path separator. The extension comes from the converter output
                            // and is ".yuv".
                            string destFileName = toFolder + str3 + sourceImage.Substring(length);
                            File.Copy(sourceImage, destFileName, true);
                            item.Sw110Signature = str3;
                            item.OutPath = destFileName;
                            // The database is touched only when publishing. Otherwise only the
                            // item's signature and output path change.
                            if (bePublish)
                            {
                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    sig = "";
                                    connection.Open();
                                    SQLiteCommand command = connection.CreateCommand();
                                    command.CommandText = "select fid from Media where Sig=@Sig";
                                    command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                    SQLiteDataReader reader = command.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        sig = reader.GetValue(0).ToString();
                                    }
                                    reader.Close();
                                    reader.Dispose();
                                    string str5 = DateTime.Now.ToString();
                                    command.Parameters.Clear();
                                    // No matching row means this signature is new: insert it with
                                    // RefCount 1. A known signature only gets its path and time
                                    // refreshed.
                                    if (sig == "")
                                    {
                                        command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                        command.Parameters.AddWithValue("@Path", item.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", str5);
                                        command.Parameters.AddWithValue("@RefCount", 1);
                                        command.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command.Parameters.AddWithValue("@Path", item.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", str5);
                                        command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                        command.ExecuteNonQuery();
                                    }
                                    connection.Close();
                                }
                            }
                            string zoneFolder = "Image1";
                            // Only the file name of the copy is passed on, not its folder.
                            this.ModifySw110Signature(scheduleItem, para, item, zoneFolder, Utilities.GetFileName(destFileName));
                        }
                        // The single-item progress receives a fixed 100000 for each converted
                        // picture.
                        singleWorker.ReportProgress(0x186a0);
                    }
                    // Overall progress grows once per item, even when the item is not held
                    // locally. The per-item step therefore adds up over all items.
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                foreach (MediaItem item2 in scheduleItem.img2Collection)
                {
                    sourceImage = string.Empty;
                    if (item2.LocalHas)
                    {
                        // Image2 has a fixed size only in modes 201/202. All other modes read the
                        // zone size from the layout.
                        if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            width = 160;
                            height = 0x438;
                            num4 = 1;
                        }
                        else
                        {
                            string str7 = "Image2";
                            int num5 = 0;
                            int num6 = 0;
                            int[] numArray2 = new int[2];
                            numArray2 = this.GetResourceSize(scheduleItem, str7, num5, num6);
                            width = (numArray2[0] / 4) * 4;
                            height = (numArray2[1] / 2) * 2;
                            num4 = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        sourceImage = this.Convert2Yuv1080P411(item2.LocalPath, width, height, num4);
                        if (File.Exists(sourceImage))
                        {
                            string str9 = MediaEncrypt.encrypt(sourceImage);
                            int num7 = sourceImage.LastIndexOf(".");
                            string str10 = toFolder + str9 + sourceImage.Substring(num7);
                            File.Copy(sourceImage, str10, true);
                            item2.Sw110Signature = str9;
                            item2.OutPath = str10;
                            if (bePublish)
                            {
                                using (SQLiteConnection connection2 = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    sig = "";
                                    connection2.Open();
                                    SQLiteCommand command2 = connection2.CreateCommand();
                                    command2.CommandText = "select fid from Media where Sig=@Sig";
                                    command2.Parameters.AddWithValue("@Sig", item2.Sw110Signature);
                                    SQLiteDataReader reader2 = command2.ExecuteReader();
                                    while (reader2.Read())
                                    {
                                        sig = reader2.GetValue(0).ToString();
                                    }
                                    reader2.Close();
                                    reader2.Dispose();
                                    string str11 = DateTime.Now.ToString();
                                    command2.Parameters.Clear();
                                    if (sig == "")
                                    {
                                        command2.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command2.Parameters.AddWithValue("@Sig", item2.Sw110Signature);
                                        command2.Parameters.AddWithValue("@Path", item2.OutPath);
                                        command2.Parameters.AddWithValue("@LastModify", str11);
                                        command2.Parameters.AddWithValue("@RefCount", 1);
                                        command2.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        command2.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command2.Parameters.AddWithValue("@Path", item2.OutPath);
                                        command2.Parameters.AddWithValue("@LastModify", str11);
                                        command2.Parameters.AddWithValue("@Sig", item2.Sw110Signature);
                                        command2.ExecuteNonQuery();
                                    }
                                    connection2.Close();
                                }
                            }
                            string str12 = "Image2";
                            this.ModifySw110Signature(scheduleItem, para, item2, str12, Utilities.GetFileName(str10));
                        }
                        singleWorker.ReportProgress(0x186a0);
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                foreach (MediaItem item3 in scheduleItem.img3Collection)
                {
                    sourceImage = string.Empty;
                    if (item3.LocalHas)
                    {
                        // Image3 is a full-width strip in modes 101/102 and a narrow rotated
                        // column in modes 201/202.
                        if ((scheduleItem.ScreenMode == "101") || (scheduleItem.ScreenMode == "102"))
                        {
                            width = 0x780;
                            height = 120;
                            num4 = 0;
                        }
                        else if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            width = 80;
                            height = 0x438;
                            num4 = 1;
                        }
                        else
                        {
                            string str13 = "Image3";
                            int num8 = 0;
                            int num9 = 0;
                            int[] numArray3 = new int[2];
                            numArray3 = this.GetResourceSize(scheduleItem, str13, num8, num9);
                            width = (numArray3[0] / 4) * 4;
                            height = (numArray3[1] / 2) * 2;
                            num4 = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        sourceImage = this.Convert2Yuv1080P411(item3.LocalPath, width, height, num4);
                        if (File.Exists(sourceImage))
                        {
                            string str15 = MediaEncrypt.encrypt(sourceImage);
                            int num10 = sourceImage.LastIndexOf(".");
                            string str16 = toFolder + str15 + sourceImage.Substring(num10);
                            File.Copy(sourceImage, str16, true);
                            item3.Sw110Signature = str15;
                            item3.OutPath = str16;
                            if (bePublish)
                            {
                                using (SQLiteConnection connection3 = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    sig = "";
                                    connection3.Open();
                                    SQLiteCommand command3 = connection3.CreateCommand();
                                    command3.CommandText = "select fid from Media where Sig=@Sig";
                                    command3.Parameters.AddWithValue("@Sig", item3.Sw110Signature);
                                    SQLiteDataReader reader3 = command3.ExecuteReader();
                                    while (reader3.Read())
                                    {
                                        sig = reader3.GetValue(0).ToString();
                                    }
                                    reader3.Close();
                                    reader3.Dispose();
                                    string str17 = DateTime.Now.ToString();
                                    command3.Parameters.Clear();
                                    if (sig == "")
                                    {
                                        command3.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command3.Parameters.AddWithValue("@Sig", item3.Sw110Signature);
                                        command3.Parameters.AddWithValue("@Path", item3.OutPath);
                                        command3.Parameters.AddWithValue("@LastModify", str17);
                                        command3.Parameters.AddWithValue("@RefCount", 1);
                                        command3.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        command3.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command3.Parameters.AddWithValue("@Path", item3.OutPath);
                                        command3.Parameters.AddWithValue("@LastModify", str17);
                                        command3.Parameters.AddWithValue("@Sig", item3.Sw110Signature);
                                        command3.ExecuteNonQuery();
                                    }
                                    connection3.Close();
                                }
                            }
                            string str18 = "Image3";
                            this.ModifySw110Signature(scheduleItem, para, item3, str18, Utilities.GetFileName(str16));
                        }
                        singleWorker.ReportProgress(0x186a0);
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                foreach (MediaItem item4 in scheduleItem.img4Collection)
                {
                    // Only JPG, JPEG, GIF, PNG and BMP entries in zone Image4 are converted. Other
                    // entries still advance overall progress below.
                    if ((Utilities.GetFileExtension(item4.FileName).ToUpper() == "JPG") || (Utilities.GetFileExtension(item4.FileName).ToUpper() == "JPEG") || ((Utilities.GetFileExtension(item4.FileName).ToUpper() == "GIF") || ((Utilities.GetFileExtension(item4.FileName).ToUpper() == "PNG") || (Utilities.GetFileExtension(item4.FileName).ToUpper() == "BMP"))))
                    {
                        sourceImage = string.Empty;
                        if (item4.LocalHas)
                        {
                            string str19 = "Image4";
                            int num11 = 0;
                            int num12 = 0;
                            int[] numArray4 = new int[2];
                            numArray4 = this.GetResourceSize(scheduleItem, str19, num11, num12);
                            width = (numArray4[0] / 4) * 4;
                            height = (numArray4[1] / 2) * 2;
                            num4 = this.GetRotate(scheduleItem.ScreenScale);
                            sourceImage = this.Convert2Yuv1080P411(item4.LocalPath, width, height, num4);
                            if (File.Exists(sourceImage))
                            {
                                string str21 = MediaEncrypt.encrypt(sourceImage);
                                int num13 = sourceImage.LastIndexOf(".");
                                string str22 = toFolder + str21 + sourceImage.Substring(num13);
                                File.Copy(sourceImage, str22, true);
                                item4.Sw110Signature = str21;
                                item4.OutPath = str22;
                                if (bePublish)
                                {
                                    using (SQLiteConnection connection4 = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                    {
                                        sig = "";
                                        connection4.Open();
                                        SQLiteCommand command4 = connection4.CreateCommand();
                                        command4.CommandText = "select fid from Media where Sig=@Sig";
                                        command4.Parameters.AddWithValue("@Sig", item4.Sw110Signature);
                                        SQLiteDataReader reader4 = command4.ExecuteReader();
                                        while (reader4.Read())
                                        {
                                            sig = reader4.GetValue(0).ToString();
                                        }
                                        reader4.Close();
                                        reader4.Dispose();
                                        string str23 = DateTime.Now.ToString();
                                        command4.Parameters.Clear();
                                        if (sig == "")
                                        {
                                            command4.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                            command4.Parameters.AddWithValue("@Sig", item4.Sw110Signature);
                                            command4.Parameters.AddWithValue("@Path", item4.OutPath);
                                            command4.Parameters.AddWithValue("@LastModify", str23);
                                            command4.Parameters.AddWithValue("@RefCount", 1);
                                            command4.ExecuteNonQuery();
                                        }
                                        else
                                        {
                                            command4.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                            command4.Parameters.AddWithValue("@Path", item4.OutPath);
                                            command4.Parameters.AddWithValue("@LastModify", str23);
                                            command4.Parameters.AddWithValue("@Sig", item4.Sw110Signature);
                                            command4.ExecuteNonQuery();
                                        }
                                        connection4.Close();
                                    }
                                }
                                string str24 = "Image4";
                                this.ModifySw110Signature(scheduleItem, para, item4, str24, Utilities.GetFileName(str22));
                            }
                            singleWorker.ReportProgress(0x186a0);
                        }
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
            }
        }

        /// <summary>
        /// Converts background pictures when background is true. Each result is copied under two
        /// different signatures, and both names are recorded together.
        /// </summary>
        private void Convert2Yuv1080P411(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para, bool background)
        {
            if (background && ((scheduleItem != null) && ((scheduleItem.ScreenMode != "100") && (scheduleItem.ScreenMode != "200"))))
            {
                if (!Directory.Exists(toFolder))
                {
                    Directory.CreateDirectory(toFolder);
                }
                int num3 = 0;
                int num4 = 0;
                int num5 = 0;
                string sourceImage = string.Empty;
                foreach (MediaItem item in scheduleItem.bgdCollection)
                {
                    if ((Utilities.GetFileExtension(item.FileName).ToUpper() == "JPG") || (Utilities.GetFileExtension(item.FileName).ToUpper() == "JPEG") || ((Utilities.GetFileExtension(item.FileName).ToUpper() == "GIF") || ((Utilities.GetFileExtension(item.FileName).ToUpper() == "PNG") || (Utilities.GetFileExtension(item.FileName).ToUpper() == "BMP"))))
                    {
                        string sig = "";
                        sourceImage = string.Empty;
                        if (item.LocalHas)
                        {
                            string str4 = "Bg";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, str4, zoneIndex, index);
                            num3 = (resourceSize[0] / 4) * 4;
                            // Background height is rounded down to a multiple of 4, not 2. For
                            // example, 1082 becomes 1080.
                            num4 = (resourceSize[1] / 4) * 4;
                            num5 = this.GetRotate(scheduleItem.ScreenScale);
                            sourceImage = this.Convert2Yuv1080P411(item.LocalPath, num3, num4, num5);
                            if (File.Exists(sourceImage))
                            {
                                // The two signatures come from different functions over the same
                                // converted file. Each copy's name follows from its own signature.
                                string str5 = MediaEncrypt.encrypt(sourceImage);
                                string str6 = MediaEncrypt.encryptFull(sourceImage);
                                int length = sourceImage.LastIndexOf(".");
                                string destFileName = toFolder + str5 + sourceImage.Substring(length);
                                string str8 = toFolder + str6 + sourceImage.Substring(length);
                                File.Copy(sourceImage, destFileName, true);
                                File.Copy(sourceImage, str8, true);
                                item.Sw110Signature = str5;
                                item.Sw110Signature1 = str6;
                                item.OutPath = destFileName;
                                item.OutPath1 = str8;
                                if (bePublish)
                                {
                                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                    {
                                        sig = "";
                                        connection.Open();
                                        SQLiteCommand command = connection.CreateCommand();
                                        // A background row matches only when both signatures
                                        // agree. A file known by only one of them is inserted as a
                                        // new row.
                                        command.CommandText = "select fid from Media where Sig=@Sig and Sig1=@Sig1";
                                        command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                        command.Parameters.AddWithValue("@Sig1", item.Sw110Signature1);
                                        SQLiteDataReader reader = command.ExecuteReader();
                                        while (reader.Read())
                                        {
                                            sig = reader.GetValue(0).ToString();
                                        }
                                        reader.Close();
                                        reader.Dispose();
                                        string str9 = DateTime.Now.ToString();
                                        command.Parameters.Clear();
                                        if (sig == "")
                                        {
                                            command.CommandText = "insert into Media(Sig,Sig1,Path,Path1,LastModify,RefCount) values(@Sig,@Sig1,@Path,@Path1,@LastModify,@RefCount)";
                                            command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                            command.Parameters.AddWithValue("@Sig1", item.Sw110Signature1);
                                            command.Parameters.AddWithValue("@Path", item.OutPath);
                                            command.Parameters.AddWithValue("@Path1", item.OutPath1);
                                            command.Parameters.AddWithValue("@LastModify", str9);
                                            command.Parameters.AddWithValue("@RefCount", 1);
                                            command.ExecuteNonQuery();
                                        }
                                        else
                                        {
                                            command.CommandText = "update Media set Path=@Path,Path1=@Path1,LastModify=@LastModify where Sig=@Sig and Sig1=@Sig1";
                                            command.Parameters.AddWithValue("@Path", item.OutPath);
                                            command.Parameters.AddWithValue("@Path1", item.OutPath1);
                                            command.Parameters.AddWithValue("@LastModify", str9);
                                            command.Parameters.AddWithValue("@Sig", item.Sw110Signature);
                                            command.Parameters.AddWithValue("@Sig1", item.Sw110Signature1);
                                            command.ExecuteNonQuery();
                                        }
                                        connection.Close();
                                    }
                                }
                                string zoneFolder = "Bg";
                                // The background update reads the names from the item's signature
                                // fields set above, so those must be assigned before this call.
                                this.ModifyBgSw110Signature(scheduleItem, para, item, zoneFolder);
                            }
                            singleWorker.ReportProgress(0x186a0);
                        }
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
            }
        }

        /// <summary>
        /// Converts one picture into a raw YUV 4:1:1 file in the buffer folder and returns its
        /// path. It returns an empty string when the source is missing or conversion fails. The
        /// file holds a YuvHeader, then a full Y plane, then a U plane and a V plane, each a
        /// quarter of the width. For 1920x120 that is 230400 Y bytes, then 57600 U bytes and 57600
        /// V bytes.
        /// </summary>
        private string Convert2Yuv1080P411(string sourceImage, int width, int height, int rotate)
        {
            // The output name is built from the source file name and the target size, such as
            // "ad.1920x120.yuv". Each size of the same picture therefore gets its own cached file.
            string str2 = Utilities.GetFileName(sourceImage) + "." + width.ToString() + "x" + height.ToString() + ".yuv";
            string path = Application.StartupPath + @"\buffer\" + str2;
            // These scratch files have fixed names in one shared folder. Only one conversion may
            // run at a time, or the runs overwrite each other's planes.
            string str4 = Application.StartupPath + @"\buffer\$_DUMMY_BMP_IMAGE_$.tmp";
            string str5 = Application.StartupPath + @"\buffer\$_DUMMY_Y1_DATA_$.tmp";
            string str6 = Application.StartupPath + @"\buffer\$_DUMMY_Y2_DATA_$.tmp";
            string str7 = Application.StartupPath + @"\buffer\$_DUMMY_U_DATA_$.tmp";
            string str8 = Application.StartupPath + @"\buffer\$_DUMMY_V_DATA_$.tmp";
            if (!File.Exists(sourceImage))
            {
                return string.Empty;
            }
            // An existing output is reused without converting again. A changed picture saved under
            // the same file name and size keeps returning the older result.
            if (File.Exists(path))
            {
                return path;
            }
            FileStream stream = null;
            FileStream stream2 = null;
            FileStream stream3 = null;
            BinaryWriter writer = null;
            BinaryWriter writer2 = null;
            BinaryWriter writer3 = null;
            BinaryWriter writer4 = null;
            BinaryWriter writer5 = null;
            // Leftovers from an earlier run are removed first, so the later reads only ever see
            // data written by this call.
            if (File.Exists(str4))
            {
                File.Delete(str4);
            }
            if (File.Exists(str5))
            {
                File.Delete(str5);
            }
            if (File.Exists(str6))
            {
                File.Delete(str6);
            }
            if (File.Exists(str7))
            {
                File.Delete(str7);
            }
            if (File.Exists(str8))
            {
                File.Delete(str8);
            }
            try
            {
                int num = width;
                int num2 = height;
                // For a rotated zone the picture is scaled to the swapped size and then turned 90
                // degrees. The final bitmap is then width by height. For example, 880x1080 is
                // scaled to 1080x880 and rotated back to 880x1080.
                if (rotate == 1)
                {
                    num = height;
                    num2 = width;
                }
                Image image = Image.FromFile(sourceImage.Replace('\\', Path.DirectorySeparatorChar));
                Bitmap image2 = new Bitmap(image, new Size(num, num2));
                if (rotate == 1)
                {
                    image2.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                // The bitmap is saved as an uncompressed BMP so its pixel rows can be read
                // straight from the file by offset.
                image2.Save(str4.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Bmp);
                stream = File.Open(str4, FileMode.Open);
                writer = new BinaryWriter(File.Open(path, FileMode.Create));
                writer2 = new BinaryWriter(File.Open(str5, FileMode.Create));
                writer3 = new BinaryWriter(File.Open(str6, FileMode.Create));
                writer4 = new BinaryWriter(File.Open(str7, FileMode.Create));
                writer5 = new BinaryWriter(File.Open(str8, FileMode.Create));
                byte[] buffer = new byte[BmpHeader.SIZE];
                buffer = new byte[BmpHeader.SIZE];
                stream.Seek(0L, SeekOrigin.Begin);
                stream.Read(buffer, 0, (int) BmpHeader.SIZE);
                BmpHeader header = BmpHeader.FromByteArray(buffer);
                if (header == null)
                {
                    return string.Empty;
                }
                // 0x4d42 is the "BM" signature read as a little-endian ushort. Anything else is
                // not a bitmap this reader can walk.
                if (header.Identifier != 0x4d42)
                {
                    return string.Empty;
                }
                // Chroma is taken from groups of 4 pixels in a row, so the width must divide by 4.
                // Callers round it down beforehand: 1366 becomes 1364.
                if ((header.Width % 4) != 0)
                {
                    return string.Empty;
                }
                // Height must be even. Callers round image zones down to a multiple of 2 and
                // background zones to a multiple of 4.
                if ((header.Height % 2) != 0)
                {
                    return string.Empty;
                }
                if (header.Planes != 1)
                {
                    return string.Empty;
                }
                // Only uncompressed pixel data can be read by plain seeking, so compressed bitmaps
                // are rejected.
                if (header.Compression != 0)
                {
                    return string.Empty;
                }
                YuvHeader header2 = new YuvHeader();
                // The size is stored as 16-bit values. Dimensions above 65535 would wrap, so zones
                // must stay below that.
                header2.Width = (ushort) (width & 0xffff);
                header2.Height = (ushort) (height & 0xffff);
                writer.Write(header2.GetByteArray());
                byte[] buffer2 = new byte[4];
                byte[] buffer3 = new byte[4];
                byte[] buffer4 = new byte[4];
                // Bytes per pixel come from the header, so both 24-bit and 32-bit bitmaps are
                // walked the same way.
                int num3 = header.BitPerPixel / 8;
                // The read position starts just past the last stored row. Rows are taken as width
                // times bytes per pixel with no padding. That holds for 32-bit pixels, and for
                // 24-bit pixels when the width is a multiple of 4.
                long num4 = header.DataOffset + (((header.Width * num3) * header.Height));
                int num5 = (int) (header.Width * num3);
                for (long i = 0L; i < header.Height; i += 1L)
                {
                    buffer = new byte[num5];
                    // BMP rows are stored bottom-up. Stepping back one row before each read yields
                    // the rows top-down, which is the order the YUV planes need.
                    num4 -= num5;
                    stream.Seek(num4, SeekOrigin.Begin);
                    stream.Read(buffer, 0, num5);
                    for (long j = 0L; j < header.Width; j += 4L)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            // BMP pixels are stored blue, green, red, so offset 2 is red, offset 1
                            // green and offset 0 blue.
                            buffer2[k] = buffer[(((int) (j + k)) * num3) + 2];
                            buffer3[k] = buffer[(((int) (j + k)) * num3) + 1];
                            buffer4[k] = buffer[(int) (((j + k) * num3) + 0L)];
                            // One Y byte is written for every pixel, so the Y scratch file ends up
                            // exactly width times height bytes.
                            byte num7 = this.CalculateY411(buffer2[k], buffer3[k], buffer4[k]);
                            writer2.Write(num7);
                        }
                        byte num8 = 0;
                        byte num9 = 0;
                        // One U byte and one V byte are written per group of 4 pixels. That gives
                        // the 4:1:1 horizontal subsampling at full vertical resolution.
                        this.CalculateUV411(buffer2, buffer3, buffer4, out num8, out num9);
                        writer4.Write(num8);
                        writer5.Write(num9);
                    }
                }
                // The plane writers must be closed before their files are reopened for reading.
                // Otherwise buffered bytes are missing from the copy.
                writer2.Close();
                writer3.Close();
                writer4.Close();
                writer5.Close();
                stream.Close();
                // The final file is assembled in a fixed order: header, Y plane, U plane, V plane.
                // A reader of this format depends on that order.
                stream2 = File.Open(str5, FileMode.Open);
                stream3 = File.Open(str6, FileMode.Open);
                num5 = (int) header.Width;
                int num11 = (int) header.Height;
                for (int m = 0; m < num11; m++)
                {
                    buffer = new byte[num5];
                    stream2.Read(buffer, 0, num5);
                    writer.Write(buffer);
                }
                stream2.Close();
                stream3.Close();
                stream2 = File.Open(str7, FileMode.Open);
                stream3 = File.Open(str8, FileMode.Open);
                // Each chroma row holds one byte per 4 pixels. A 1920-wide picture gives 480 bytes
                // per row, repeated for every row.
                num5 = ((int) header.Width) / 4;
                num11 = (int) header.Height;
                for (int n = 0; n < num11; n++)
                {
                    buffer = new byte[num5];
                    stream2.Read(buffer, 0, num5);
                    writer.Write(buffer);
                }
                for (int num14 = 0; num14 < num11; num14++)
                {
                    buffer = new byte[num5];
                    stream3.Read(buffer, 0, num5);
                    writer.Write(buffer);
                }
                stream2.Close();
                stream3.Close();
                writer.Close();
            }
            catch
            {
                path = string.Empty;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                if (stream2 != null)
                {
                    stream2.Close();
                }
                if (stream3 != null)
                {
                    stream3.Close();
                }
                if (writer2 != null)
                {
                    writer2.Close();
                }
                if (writer3 != null)
                {
                    writer3.Close();
                }
                if (writer4 != null)
                {
                    writer4.Close();
                }
                if (writer5 != null)
                {
                    writer5.Close();
                }
                if (writer != null)
                {
                    writer.Close();
                }
                if (File.Exists(str4))
                {
                    File.Delete(str4);
                }
                if (File.Exists(str5))
                {
                    File.Delete(str5);
                }
                if (File.Exists(str6))
                {
                    File.Delete(str6);
                }
                if (File.Exists(str7))
                {
                    File.Delete(str7);
                }
                if (File.Exists(str8))
                {
                    File.Delete(str8);
                }
            }
            return path;
        }

        /// <summary>
        /// Computes luma with integer weights 77, 150 and 29, which sum to 256. Dividing by 256
        /// keeps the result at or below 255: white (255,255,255) gives 255 and black gives 0.
        /// </summary>
        private byte CalculateY411(byte r, byte g, byte b)
        {
            int num = ((0x4d * r) + (150 * g)) + (0x1d * b);
            num /= 0x100;
            if (num < 0)
            {
                num = 0;
            }
            else if (num > 0xff)
            {
                num = 0xff;
            }
            return (byte) (num & 0xff);
        }

        /// <summary>
        /// Produces one U and one V value from the average colour of 4 pixels. Arrays of any length
        /// other than 4 leave both outputs at 0.
        /// </summary>
        private void CalculateUV411(byte[] rMatrix, byte[] gMatrix, byte[] bMatrix, out byte u, out byte v)
        {
            u = 0;
            v = 0;
            if (((rMatrix.Length == 4) && (gMatrix.Length == 4)) && (bMatrix.Length == 4))
            {
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                for (int i = 0; i < 4; i++)
                {
                    num += rMatrix[i];
                    num2 += gMatrix[i];
                    num3 += bMatrix[i];
                }
                // Shifting right by 2 divides each channel sum by 4. For example, red values 100,
                // 120, 140 and 160 average to 130.
                num = num >> 2;
                num2 = num2 >> 2;
                num3 = num3 >> 2;
                if (num > 0xff)
                {
                    num = 0xff;
                }
                if (num2 > 0xff)
                {
                    num = 0xff;
                }
                if (num3 > 0xff)
                {
                    num = 0xff;
                }
                // The U weights -44, -87 and 131 sum to zero. Any grey pixel therefore gives 0
                // before the 128 offset, and U comes out as 128.
                int num5 = (((-44 * num) - (0x57 * num2)) + (0x83 * num3)) / 0x100;
                num5 += 0x80;
                // Results are clamped into 0..255 before the cast, so strongly saturated colours
                // cannot wrap around.
                if (num5 < 0)
                {
                    num5 = 0;
                }
                else if (num5 > 0xff)
                {
                    num5 = 0xff;
                }
                u = (byte) (num5 & 0xff);
                // The V weights 131, -110 and -21 also sum to zero, so grey gives V = 128. Pure
                // red (255,0,0) gives 130 + 128 = 258, which is clamped to 255.
                num5 = ((((0x83 * num) - (110 * num2)) - (0x15 * num3)) / 0x100) + 0x80;
                if (num5 < 0)
                {
                    num5 = 0;
                }
                else if (num5 > 0xff)
                {
                    num5 = 0xff;
                }
                v = (byte) (num5 & 0xff);
            }
        }
    }
}
