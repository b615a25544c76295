/*
 * Converts the image media of a schedule item into raw YUV files with 4:1:1 chroma subsampling,
 * copies each result into an output folder under a signature-based name, and can record the result
 * in the SQLite Media table. The two ScheduleItem overloads pick a target size and rotation for
 * each zone, either fixed per screen mode or taken from GetResourceSize. They pass each local file
 * to the string overload, which scales and rotates it, writes a temporary BMP, splits it into Y, U
 * and V temp files and joins those into the final file. Progress goes to two background workers,
 * and the zone's signature is then updated through ModifySw110Signature or ModifyBgSw110Signature.
 */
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
        /// Inserts or updates one Media row keyed by sig, storing both paths and sig5159 along with
        /// it. The lookup and the write share one connection and one command object. An empty or
        /// null sig skips the whole method, so no row is written.
        /// </summary>
        private void FileToDataBase(string sig, string filePath, string filepath_5159, string sig5159)
        {
            if (!string.IsNullOrEmpty(sig))
            {
                try
                {
                    // Each call opens its own connection to the database file at
                    // Utilities.dataBasePath and closes it when the using block ends.
                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                    {
                        string fid = "";
                        connection.Open();
                        SQLiteCommand command = connection.CreateCommand();
                        // Only the fid column is read. It is used solely to decide between insert
                        // and update, and its value is never written back.
                        command.CommandText = "select fid from Media where Sig=@Sig";
                        command.Parameters.AddWithValue("@Sig", sig);
                        SQLiteDataReader reader = command.ExecuteReader();
                        // An empty fid after the loop means no row has this signature. When
                        // several rows match, the last fid read wins.
                        while (reader.Read())
                        {
                            fid = reader.GetValue(0).ToString();
                        }
                        reader.Close();
                        reader.Dispose();
                        // The timestamp is stored as text in the current culture's default format,
                        // so the stored form depends on the machine's regional settings.
                        string lastModify = DateTime.Now.ToString();
                        // The same command object is reused for the write. Clearing drops the
                        // lookup's @Sig, so each parameter name is added only once for the next
                        // statement.
                        command.Parameters.Clear();
                        if (fid == "")
                        {
                            // A new row starts with RefCount 1.
                            command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                            command.Parameters.AddWithValue("@Sig", sig);
                            command.Parameters.AddWithValue("@Sig5159", sig5159);
                            command.Parameters.AddWithValue("@Path", filePath);
                            command.Parameters.AddWithValue("@Path5159", filepath_5159);
                            command.Parameters.AddWithValue("@LastModify", lastModify);
                            command.Parameters.AddWithValue("@RefCount", 1);
                            command.ExecuteNonQuery();
                        }
                        else
                        {
                            // An existing row gets new paths, timestamp and Sig5159, but its
                            // RefCount is left unchanged.
                            command.CommandText = "update Media set Path=@Path, Path5159=@Path5159, LastModify=@LastModify, Sig5159=@Sig5159 where Sig=@Sig";
                            command.Parameters.AddWithValue("@Path", filePath);
                            command.Parameters.AddWithValue("@Path5159", filepath_5159);
                            command.Parameters.AddWithValue("@LastModify", lastModify);
                            command.Parameters.AddWithValue("@Sig5159", sig5159);
                            command.Parameters.AddWithValue("@Sig", sig);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                }
                catch (Exception exception)
                {
                    // Any database or I/O failure is only printed to the console. The caller gets
                    // no signal and the row may or may not have been written.
                    Console.WriteLine(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Converts every local image in zones Image1 to Image4 of scheduleItem into YUV files in
        /// toFolder, optionally recording each in the database. For every file it picks the target
        /// size, converts it, copies the result under its signature, stores the signature and path
        /// on the MediaItem, and updates the zone's signature. Progress is reported on both workers
        /// for every item, including items that are skipped.
        /// </summary>
        private void Convert2Yuv1080P411(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para)
        {
            string sig = "";
            // Screen modes "100" and "200", and a null item, produce no output and no progress
            // reports.
            if (scheduleItem != null && ((scheduleItem.ScreenMode != "100") && (scheduleItem.ScreenMode != "200")))
            {
                // toFolder is later joined to file names by plain concatenation, so it must
                // already end with a directory separator.
                if (!Directory.Exists(toFolder))
                {
                    Directory.CreateDirectory(toFolder);
                }
                // width, height and rotate carry over from one item and zone to the next. Each
                // branch below sets all three before use, so no stale value reaches the converter.
                int width = 0;
                int height = 0;
                int rotate = 0;
                string sourceImage = string.Empty;
                foreach (MediaItem image1Media in scheduleItem.img1Collection)
                {
                    sourceImage = string.Empty;
                    if (image1Media.LocalHas)
                    {
                        // Modes "101" and "102" use a fixed 640 x 960 target with no rotation for
                        // this zone.
                        if ((scheduleItem.ScreenMode == "101") || (scheduleItem.ScreenMode == "102"))
                        {
                            width = 0x280;
                            height = 960;
                            rotate = 0;
                        }
                        else if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            // Modes "201" and "202" use 880 x 1080 with rotate set to 1. The
                            // converter then scales to 1080 x 880 and turns the bitmap 90 degrees,
                            // so the output is 880 x 1080.
                            width = 880;
                            height = 0x438;
                            rotate = 1;
                        }
                        else
                        {
                            // For other modes the size comes from GetResourceSize for this zone.
                            // Width is rounded down to a multiple of 4 and height to a multiple of
                            // 2, which the converter's BMP header checks require. For example,
                            // 1366 x 769 becomes 1364 x 768.
                            string typeForFolder = "Image1";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            width = (resourceSize[0] / 4) * 4;
                            height = (resourceSize[1] / 2) * 2;
                            rotate = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        // Returns the path of the YUV file in the buffer folder. It returns an
                        // empty string if the source is missing or the conversion failed.
                        sourceImage = this.Convert2Yuv1080P411(image1Media.LocalPath, width, height, rotate);
                        // This check covers both the empty result and a failed conversion, so a
                        // bad file gets no signature, no copy and no database row.
                        if (File.Exists(sourceImage))
                        {
                            // The signature is computed from the converted YUV file, not from the
                            // original image.
                            string signature = MediaEncrypt.encrypt(sourceImage);
                            int dotIndex = sourceImage.LastIndexOf(".");
                            // The destination keeps the extension found after the last dot of the
                            // converted path, so its name is toFolder + signature + ".yuv". Two
                            // items whose output has the same signature map to the same file.
                            string destFileName = toFolder + signature + sourceImage.Substring(dotIndex);
                            // Overwrite is allowed, so an earlier copy with the same signature is
                            // replaced without an error.
                            File.Copy(sourceImage, destFileName, true);
                            image1Media.Sw110Signature = signature;
                            image1Media.OutPath = destFileName;
                            // The database is touched only when bePublish is set. Otherwise the
                            // signature and output path live only on the MediaItem.
                            if (bePublish)
                            {
                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    // Despite its name, sig holds the fid found for the signature.
                                    // An empty value after the read loop means no matching row,
                                    // and with several matches the last one read wins.
                                    sig = "";
                                    connection.Open();
                                    SQLiteCommand command = connection.CreateCommand();
                                    command.CommandText = "select fid from Media where Sig=@Sig";
                                    command.Parameters.AddWithValue("@Sig", image1Media.Sw110Signature);
                                    SQLiteDataReader reader = command.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        sig = reader.GetValue(0).ToString();
                                    }
                                    reader.Close();
                                    reader.Dispose();
                                    string lastModify = DateTime.Now.ToString();
                                    command.Parameters.Clear();
                                    if (sig == "")
                                    {
                                        // The first record for a signature stores only Sig, Path,
                                        // LastModify and a RefCount of 1. The Sig5159 and Path5159
                                        // columns written by FileToDataBase are not set here.
                                        command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command.Parameters.AddWithValue("@Sig", image1Media.Sw110Signature);
                                        command.Parameters.AddWithValue("@Path", image1Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@RefCount", 1);
                                        command.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        // A known signature only gets its path and timestamp
                                        // refreshed. RefCount is not changed.
                                        command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command.Parameters.AddWithValue("@Path", image1Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@Sig", image1Media.Sw110Signature);
                                        command.ExecuteNonQuery();
                                    }
                                    connection.Close();
                                }
                            }
                            string zoneFolder = "Image1";
                            // Passes the bare file name of the copied output so the zone's entry
                            // can refer to it by name.
                            this.ModifySw110Signature(scheduleItem, para, image1Media, zoneFolder, Utilities.GetFileName(destFileName));
                        }
                        // Reported once for each local item, whether or not its conversion
                        // succeeded.
                        singleWorker.ReportProgress(0x186a0);
                    }
                    // The overall progress grows by progressValuePer for every item in the
                    // collection, including items that are not local.
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                foreach (MediaItem image2Media in scheduleItem.img2Collection)
                {
                    sourceImage = string.Empty;
                    if (image2Media.LocalHas)
                    {
                        // This zone has a fixed size only in modes "201" and "202" (160 x 1080,
                        // rotated). Modes "101" and "102" fall through to GetResourceSize.
                        if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            width = 160;
                            height = 0x438;
                            rotate = 1;
                        }
                        else
                        {
                            string typeForFolder = "Image2";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            width = (resourceSize[0] / 4) * 4;
                            height = (resourceSize[1] / 2) * 2;
                            rotate = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        sourceImage = this.Convert2Yuv1080P411(image2Media.LocalPath, width, height, rotate);
                        if (File.Exists(sourceImage))
                        {
                            string signature = MediaEncrypt.encrypt(sourceImage);
                            int dotIndex = sourceImage.LastIndexOf(".");
                            string destFileName = toFolder + signature + sourceImage.Substring(dotIndex);
                            File.Copy(sourceImage, destFileName, true);
                            image2Media.Sw110Signature = signature;
                            image2Media.OutPath = destFileName;
                            if (bePublish)
                            {
                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    sig = "";
                                    connection.Open();
                                    SQLiteCommand command = connection.CreateCommand();
                                    command.CommandText = "select fid from Media where Sig=@Sig";
                                    command.Parameters.AddWithValue("@Sig", image2Media.Sw110Signature);
                                    SQLiteDataReader reader = command.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        sig = reader.GetValue(0).ToString();
                                    }
                                    reader.Close();
                                    reader.Dispose();
                                    string lastModify = DateTime.Now.ToString();
                                    command.Parameters.Clear();
                                    if (sig == "")
                                    {
                                        command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command.Parameters.AddWithValue("@Sig", image2Media.Sw110Signature);
                                        command.Parameters.AddWithValue("@Path", image2Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@RefCount", 1);
                                        command.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command.Parameters.AddWithValue("@Path", image2Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@Sig", image2Media.Sw110Signature);
                                        command.ExecuteNonQuery();
                                    }
                                    connection.Close();
                                }
                            }
                            string zoneFolder = "Image2";
                            this.ModifySw110Signature(scheduleItem, para, image2Media, zoneFolder, Utilities.GetFileName(destFileName));
                        }
                        singleWorker.ReportProgress(0x186a0);
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                foreach (MediaItem image3Media in scheduleItem.img3Collection)
                {
                    sourceImage = string.Empty;
                    if (image3Media.LocalHas)
                    {
                        // Modes "101" and "102" use a fixed 1920 x 120 strip with no rotation for
                        // this zone.
                        if ((scheduleItem.ScreenMode == "101") || (scheduleItem.ScreenMode == "102"))
                        {
                            width = 0x780;
                            height = 120;
                            rotate = 0;
                        }
                        else if ((scheduleItem.ScreenMode == "201") || (scheduleItem.ScreenMode == "202"))
                        {
                            // Modes "201" and "202" use 80 x 1080 with rotation, so the converter
                            // scales to 1080 x 80 before turning the bitmap.
                            width = 80;
                            height = 0x438;
                            rotate = 1;
                        }
                        else
                        {
                            string typeForFolder = "Image3";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            width = (resourceSize[0] / 4) * 4;
                            height = (resourceSize[1] / 2) * 2;
                            rotate = this.GetRotate(scheduleItem.ScreenScale);
                        }
                        sourceImage = this.Convert2Yuv1080P411(image3Media.LocalPath, width, height, rotate);
                        if (File.Exists(sourceImage))
                        {
                            string signature = MediaEncrypt.encrypt(sourceImage);
                            int dotIndex = sourceImage.LastIndexOf(".");
                            string destFileName = toFolder + signature + sourceImage.Substring(dotIndex);
                            File.Copy(sourceImage, destFileName, true);
                            image3Media.Sw110Signature = signature;
                            image3Media.OutPath = destFileName;
                            if (bePublish)
                            {
                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                {
                                    sig = "";
                                    connection.Open();
                                    SQLiteCommand command = connection.CreateCommand();
                                    command.CommandText = "select fid from Media where Sig=@Sig";
                                    command.Parameters.AddWithValue("@Sig", image3Media.Sw110Signature);
                                    SQLiteDataReader reader = command.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        sig = reader.GetValue(0).ToString();
                                    }
                                    reader.Close();
                                    reader.Dispose();
                                    string lastModify = DateTime.Now.ToString();
                                    command.Parameters.Clear();
                                    if (sig == "")
                                    {
                                        command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                        command.Parameters.AddWithValue("@Sig", image3Media.Sw110Signature);
                                        command.Parameters.AddWithValue("@Path", image3Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@RefCount", 1);
                                        command.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                        command.Parameters.AddWithValue("@Path", image3Media.OutPath);
                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                        command.Parameters.AddWithValue("@Sig", image3Media.Sw110Signature);
                                        command.ExecuteNonQuery();
                                    }
                                    connection.Close();
                                }
                            }
                            string zoneFolder = "Image3";
                            this.ModifySw110Signature(scheduleItem, para, image3Media, zoneFolder, Utilities.GetFileName(destFileName));
                        }
                        singleWorker.ReportProgress(0x186a0);
                    }
                    progressValueGrown += this.progressValuePer;
                    myWorker.ReportProgress(progressValueGrown);
                }
                // Image4 has no fixed sizes for any mode, and only still-image files are
                // converted.
                foreach (MediaItem image4Media in scheduleItem.img4Collection)
                {
                    // The extension test ignores case and accepts JPG, JPEG, GIF, PNG and BMP. Any
                    // other file is skipped but still adds to the overall progress below.
                    if ((Utilities.GetFileExtension(image4Media.FileName).ToUpper() == "JPG") || (Utilities.GetFileExtension(image4Media.FileName).ToUpper() == "JPEG") || ((Utilities.GetFileExtension(image4Media.FileName).ToUpper() == "GIF") || ((Utilities.GetFileExtension(image4Media.FileName).ToUpper() == "PNG") || (Utilities.GetFileExtension(image4Media.FileName).ToUpper() == "BMP"))))
                    {
                        sourceImage = string.Empty;
                        if (image4Media.LocalHas)
                        {
                            string typeForFolder = "Image4";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            width = (resourceSize[0] / 4) * 4;
                            height = (resourceSize[1] / 2) * 2;
                            rotate = this.GetRotate(scheduleItem.ScreenScale);
                            sourceImage = this.Convert2Yuv1080P411(image4Media.LocalPath, width, height, rotate);
                            if (File.Exists(sourceImage))
                            {
                                string signature = MediaEncrypt.encrypt(sourceImage);
                                int dotIndex = sourceImage.LastIndexOf(".");
                                string destFileName = toFolder + signature + sourceImage.Substring(dotIndex);
                                File.Copy(sourceImage, destFileName, true);
                                image4Media.Sw110Signature = signature;
                                image4Media.OutPath = destFileName;
                                if (bePublish)
                                {
                                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                    {
                                        sig = "";
                                        connection.Open();
                                        SQLiteCommand command = connection.CreateCommand();
                                        command.CommandText = "select fid from Media where Sig=@Sig";
                                        command.Parameters.AddWithValue("@Sig", image4Media.Sw110Signature);
                                        SQLiteDataReader reader = command.ExecuteReader();
                                        while (reader.Read())
                                        {
                                            sig = reader.GetValue(0).ToString();
                                        }
                                        reader.Close();
                                        reader.Dispose();
                                        string lastModify = DateTime.Now.ToString();
                                        command.Parameters.Clear();
                                        if (sig == "")
                                        {
                                            command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                            command.Parameters.AddWithValue("@Sig", image4Media.Sw110Signature);
                                            command.Parameters.AddWithValue("@Path", image4Media.OutPath);
                                            command.Parameters.AddWithValue("@LastModify", lastModify);
                                            command.Parameters.AddWithValue("@RefCount", 1);
                                            command.ExecuteNonQuery();
                                        }
                                        else
                                        {
                                            command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                            command.Parameters.AddWithValue("@Path", image4Media.OutPath);
                                            command.Parameters.AddWithValue("@LastModify", lastModify);
                                            command.Parameters.AddWithValue("@Sig", image4Media.Sw110Signature);
                                            command.ExecuteNonQuery();
                                        }
                                        connection.Close();
                                    }
                                }
                                string zoneFolder = "Image4";
                                this.ModifySw110Signature(scheduleItem, para, image4Media, zoneFolder, Utilities.GetFileName(destFileName));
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
        /// Converts the background images of scheduleItem in the same way, but stores two
        /// signatures per file. The background flag must be true, or nothing happens at all,
        /// including progress reporting.
        /// </summary>
        private void Convert2Yuv1080P411(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para, bool background)
        {
            // As in the zone overload, modes "100" and "200" and a null item are skipped.
            if (background && ((scheduleItem != null) && ((scheduleItem.ScreenMode != "100") && (scheduleItem.ScreenMode != "200"))))
            {
                if (!Directory.Exists(toFolder))
                {
                    Directory.CreateDirectory(toFolder);
                }
                int width = 0;
                int height = 0;
                int rotate = 0;
                string sourceImage = string.Empty;
                foreach (MediaItem bgMedia in scheduleItem.bgdCollection)
                {
                    // Only files whose extension is JPG, JPEG, GIF, PNG or BMP are converted.
                    // Other background files add progress but produce no output.
                    if ((Utilities.GetFileExtension(bgMedia.FileName).ToUpper() == "JPG") || (Utilities.GetFileExtension(bgMedia.FileName).ToUpper() == "JPEG") || ((Utilities.GetFileExtension(bgMedia.FileName).ToUpper() == "GIF") || ((Utilities.GetFileExtension(bgMedia.FileName).ToUpper() == "PNG") || (Utilities.GetFileExtension(bgMedia.FileName).ToUpper() == "BMP"))))
                    {
                        string sig = "";
                        sourceImage = string.Empty;
                        if (bgMedia.LocalHas)
                        {
                            string typeForFolder = "Bg";
                            int zoneIndex = 0;
                            int index = 0;
                            int[] resourceSize = new int[2];
                            resourceSize = this.GetResourceSize(scheduleItem, typeForFolder, zoneIndex, index);
                            width = (resourceSize[0] / 4) * 4;
                            // Unlike the zones, the background height is rounded down to a
                            // multiple of 4, not 2. For example, 1080 stays 1080 but 1082 becomes
                            // 1080.
                            height = (resourceSize[1] / 4) * 4;
                            rotate = this.GetRotate(scheduleItem.ScreenScale);
                            sourceImage = this.Convert2Yuv1080P411(bgMedia.LocalPath, width, height, rotate);
                            if (File.Exists(sourceImage))
                            {
                                string signature = MediaEncrypt.encrypt(sourceImage);
                                // A second signature is computed with encryptFull from the same
                                // converted file. Each signature gets its own copy in toFolder.
                                string fullSignature = MediaEncrypt.encryptFull(sourceImage);
                                int dotIndex = sourceImage.LastIndexOf(".");
                                string destFileName = toFolder + signature + sourceImage.Substring(dotIndex);
                                string fullDestFileName = toFolder + fullSignature + sourceImage.Substring(dotIndex);
                                File.Copy(sourceImage, destFileName, true);
                                // Both copies hold identical data and differ only in name. OutPath
                                // and OutPath1 record them separately.
                                File.Copy(sourceImage, fullDestFileName, true);
                                bgMedia.Sw110Signature = signature;
                                bgMedia.Sw110Signature1 = fullSignature;
                                bgMedia.OutPath = destFileName;
                                bgMedia.OutPath1 = fullDestFileName;
                                if (bePublish)
                                {
                                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                    {
                                        sig = "";
                                        connection.Open();
                                        SQLiteCommand command = connection.CreateCommand();
                                        // A row counts as a match only when both signatures agree.
                                        // The same Sig paired with a different Sig1 leads to an
                                        // insert.
                                        command.CommandText = "select fid from Media where Sig=@Sig and Sig1=@Sig1";
                                        command.Parameters.AddWithValue("@Sig", bgMedia.Sw110Signature);
                                        command.Parameters.AddWithValue("@Sig1", bgMedia.Sw110Signature1);
                                        SQLiteDataReader reader = command.ExecuteReader();
                                        while (reader.Read())
                                        {
                                            sig = reader.GetValue(0).ToString();
                                        }
                                        reader.Close();
                                        reader.Dispose();
                                        string lastModify = DateTime.Now.ToString();
                                        command.Parameters.Clear();
                                        if (sig == "")
                                        {
                                            // New background rows carry both signatures and both
                                            // paths, with RefCount 1.
                                            command.CommandText = "insert into Media(Sig,Sig1,Path,Path1,LastModify,RefCount) values(@Sig,@Sig1,@Path,@Path1,@LastModify,@RefCount)";
                                            command.Parameters.AddWithValue("@Sig", bgMedia.Sw110Signature);
                                            command.Parameters.AddWithValue("@Sig1", bgMedia.Sw110Signature1);
                                            command.Parameters.AddWithValue("@Path", bgMedia.OutPath);
                                            command.Parameters.AddWithValue("@Path1", bgMedia.OutPath1);
                                            command.Parameters.AddWithValue("@LastModify", lastModify);
                                            command.Parameters.AddWithValue("@RefCount", 1);
                                            command.ExecuteNonQuery();
                                        }
                                        else
                                        {
                                            // An update refreshes both paths and the timestamp and
                                            // leaves RefCount unchanged.
                                            command.CommandText = "update Media set Path=@Path,Path1=@Path1,LastModify=@LastModify where Sig=@Sig and Sig1=@Sig1";
                                            command.Parameters.AddWithValue("@Path", bgMedia.OutPath);
                                            command.Parameters.AddWithValue("@Path1", bgMedia.OutPath1);
                                            command.Parameters.AddWithValue("@LastModify", lastModify);
                                            command.Parameters.AddWithValue("@Sig", bgMedia.Sw110Signature);
                                            command.Parameters.AddWithValue("@Sig1", bgMedia.Sw110Signature1);
                                            command.ExecuteNonQuery();
                                        }
                                        connection.Close();
                                    }
                                }
                                string zoneFolder = "Bg";
                                // The background signature is updated from the MediaItem itself,
                                // so no file name is passed here.
                                this.ModifyBgSw110Signature(scheduleItem, para, bgMedia, zoneFolder);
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
        /// Converts one image file to a YUV file of width x height in the buffer folder under the
        /// application's startup path, and returns its path. It returns an empty string on any
        /// failure. The file holds a YuvHeader, then the Y plane (one byte per pixel), then the U
        /// plane and then the V plane (one byte per four pixels in a row each). For 640 x 960 that
        /// is 614400 Y bytes followed by 153600 U bytes and 153600 V bytes.
        /// </summary>
        private string Convert2Yuv1080P411(string sourceImage, int width, int height, int rotate)
        {
            // The cache name is built from the source's file name and the target size, such as
            // "<name>.640x960.yuv". The same image at another size gets a separate file.
            string fileName = Utilities.GetFileName(sourceImage) + "." + width.ToString() + "x" + height.ToString() + ".yuv";
            string path = Application.StartupPath + @"\buffer\" + fileName;
            // These five temp names are fixed, so every call works with the same files in the
            // buffer folder.
            string bmpTempPath = Application.StartupPath + @"\buffer\$_DUMMY_BMP_IMAGE_$.tmp";
            string y1TempPath = Application.StartupPath + @"\buffer\$_DUMMY_Y1_DATA_$.tmp";
            string y2TempPath = Application.StartupPath + @"\buffer\$_DUMMY_Y2_DATA_$.tmp";
            string uTempPath = Application.StartupPath + @"\buffer\$_DUMMY_U_DATA_$.tmp";
            string vTempPath = Application.StartupPath + @"\buffer\$_DUMMY_V_DATA_$.tmp";
            // A missing source returns an empty path before anything is created or deleted.
            if (!File.Exists(sourceImage))
            {
                return string.Empty;
            }
            // An existing output with the same name is returned as is. The source is not
            // reconverted, even if its content has changed.
            if (File.Exists(path))
            {
                return path;
            }
            FileStream bmpStream = null;
            FileStream firstPlaneStream = null;
            FileStream secondPlaneStream = null;
            BinaryWriter yuvWriter = null;
            BinaryWriter y1Writer = null;
            BinaryWriter y2Writer = null;
            BinaryWriter uWriter = null;
            BinaryWriter vWriter = null;
            // Leftover temp files are removed before the conversion starts.
            if (File.Exists(bmpTempPath))
            {
                File.Delete(bmpTempPath);
            }
            if (File.Exists(y1TempPath))
            {
                File.Delete(y1TempPath);
            }
            if (File.Exists(y2TempPath))
            {
                File.Delete(y2TempPath);
            }
            if (File.Exists(uTempPath))
            {
                File.Delete(uTempPath);
            }
            if (File.Exists(vTempPath))
            {
                File.Delete(vTempPath);
            }
            try
            {
                // With rotate set to 1 the image is scaled to the swapped size and then turned 90
                // degrees. For example, a 160 x 1080 target is scaled to 1080 x 160 and comes out
                // 160 x 1080.
                int scaledWidth = width;
                int scaledHeight = height;
                if (rotate == 1)
                {
                    scaledWidth = height;
                    scaledHeight = width;
                }
                Image image = Image.FromFile(sourceImage.Replace('\\', Path.DirectorySeparatorChar));
                // Scaling to the exact target size ignores the aspect ratio, so the image is
                // stretched to fill the frame.
                Bitmap bitmap = new Bitmap(image, new Size(scaledWidth, scaledHeight));
                if (rotate == 1)
                {
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                // The bitmap is saved as an uncompressed BMP so its pixel rows can be read by
                // offset below.
                bitmap.Save(bmpTempPath.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Bmp);
                bmpStream = File.Open(bmpTempPath, FileMode.Open);
                // The output file is opened before the checks. Until the writer is set to null on
                // success, the finally block deletes it.
                yuvWriter = new BinaryWriter(File.Open(path, FileMode.Create));
                y1Writer = new BinaryWriter(File.Open(y1TempPath, FileMode.Create));
                y2Writer = new BinaryWriter(File.Open(y2TempPath, FileMode.Create));
                uWriter = new BinaryWriter(File.Open(uTempPath, FileMode.Create));
                vWriter = new BinaryWriter(File.Open(vTempPath, FileMode.Create));
                // BmpHeader.SIZE bytes from the start of the temp BMP are parsed into the header
                // used for all offsets below.
                byte[] buffer = new byte[BmpHeader.SIZE];
                buffer = new byte[BmpHeader.SIZE];
                bmpStream.Seek(0L, SeekOrigin.Begin);
                bmpStream.Read(buffer, 0, (int) BmpHeader.SIZE);
                BmpHeader header = BmpHeader.FromByteArray(buffer);
                if (header == null)
                {
                    return string.Empty;
                }
                // 0x4D42 is the standard "BM" signature at the start of a BMP file. Anything else
                // ends the conversion with an empty result.
                if (header.Identifier != 0x4d42)
                {
                    return string.Empty;
                }
                // The width must be a multiple of 4 because pixels are read in groups of four for
                // each U/V pair.
                if ((header.Width % 4) != 0)
                {
                    return string.Empty;
                }
                if ((header.Height % 2) != 0)
                {
                    return string.Empty;
                }
                // A BMP with other than one plane, or with any compression, is rejected, since the
                // reader assumes raw packed pixels.
                if (header.Planes != 1)
                {
                    return string.Empty;
                }
                if (header.Compression != 0)
                {
                    return string.Empty;
                }
                YuvHeader yuvHeader = new YuvHeader();
                // Only the low 16 bits of the size are kept, so a width of 70000 would be stored
                // as 4464.
                yuvHeader.Width = (ushort) (width & 0xffff);
                yuvHeader.Height = (ushort) (height & 0xffff);
                yuvWriter.Write(yuvHeader.GetByteArray());
                byte[] reds = new byte[4];
                byte[] greens = new byte[4];
                byte[] blues = new byte[4];
                // The header's bit depth sets the step between pixels. Because the width is a
                // multiple of 4, each row of width x bytesPerPixel bytes is already 4-byte
                // aligned, so no row padding has to be skipped.
                int bytesPerPixel = header.BitPerPixel / 8;
                // BMP rows are stored bottom-up. The offset starts just past the last stored row
                // and moves back one row per pass, so the top row of the picture is read and
                // written first.
                long rowOffset = header.DataOffset + (((header.Width * bytesPerPixel) * header.Height));
                int rowLength = (int) (header.Width * bytesPerPixel);
                for (long i = 0L; i < header.Height; i += 1L)
                {
                    buffer = new byte[rowLength];
                    rowOffset -= rowLength;
                    bmpStream.Seek(rowOffset, SeekOrigin.Begin);
                    bmpStream.Read(buffer, 0, rowLength);
                    for (long j = 0L; j < header.Width; j += 4L)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            // BMP pixels are stored in blue, green, red order, so red is at +2,
                            // green at +1 and blue at +0 within each pixel.
                            reds[k] = buffer[(((int) (j + k)) * bytesPerPixel) + 2];
                            greens[k] = buffer[(((int) (j + k)) * bytesPerPixel) + 1];
                            blues[k] = buffer[(int) (((j + k) * bytesPerPixel) + 0L)];
                            // Each of the four pixels writes its own luma byte, so the Y temp file
                            // ends up with width x height bytes in top-down row order.
                            byte yValue = this.CalculateY411(reds[k], greens[k], blues[k]);
                            y1Writer.Write(yValue);
                        }
                        byte uValue = 0;
                        byte vValue = 0;
                        // The four pixels just read share a single U and a single V value, which
                        // gives the 4:1:1 subsampling. An 8-pixel row yields 8 Y bytes, 2 U bytes
                        // and 2 V bytes.
                        this.CalculateUV411(reds, greens, blues, out uValue, out vValue);
                        uWriter.Write(uValue);
                        vWriter.Write(vValue);
                    }
                }
                // The writers are closed here so their data is flushed before the temp files are
                // reopened for reading.
                y1Writer.Close();
                y2Writer.Close();
                uWriter.Close();
                vWriter.Close();
                bmpStream.Close();
                // The Y plane is copied into the output one row of width bytes at a time, height
                // times, right after the header.
                firstPlaneStream = File.Open(y1TempPath, FileMode.Open);
                secondPlaneStream = File.Open(y2TempPath, FileMode.Open);
                rowLength = (int) header.Width;
                int rowCount = (int) header.Height;
                for (int m = 0; m < rowCount; m++)
                {
                    buffer = new byte[rowLength];
                    firstPlaneStream.Read(buffer, 0, rowLength);
                    yuvWriter.Write(buffer);
                }
                firstPlaneStream.Close();
                secondPlaneStream.Close();
                firstPlaneStream = File.Open(uTempPath, FileMode.Open);
                secondPlaneStream = File.Open(vTempPath, FileMode.Open);
                // The U plane and then the V plane follow, each with width / 4 bytes per row for
                // every row. With width 640 that is 160 bytes per row.
                rowLength = ((int) header.Width) / 4;
                rowCount = (int) header.Height;
                for (int n = 0; n < rowCount; n++)
                {
                    buffer = new byte[rowLength];
                    firstPlaneStream.Read(buffer, 0, rowLength);
                    yuvWriter.Write(buffer);
                }
                for (int row = 0; row < rowCount; row++)
                {
                    buffer = new byte[rowLength];
                    secondPlaneStream.Read(buffer, 0, rowLength);
                    yuvWriter.Write(buffer);
                }
                firstPlaneStream.Close();
                secondPlaneStream.Close();
                yuvWriter.Close();
                // Clearing the writer marks success, so the finally block keeps the finished
                // output instead of deleting it.
                yuvWriter = null;
            }
            catch
            {
                // Any exception, such as an unreadable image or a locked file, turns the result
                // into an empty path.
                path = string.Empty;
            }
            finally
            {
                if (bmpStream != null)
                {
                    bmpStream.Close();
                }
                if (firstPlaneStream != null)
                {
                    firstPlaneStream.Close();
                }
                if (secondPlaneStream != null)
                {
                    secondPlaneStream.Close();
                }
                if (y1Writer != null)
                {
                    y1Writer.Close();
                }
                if (y2Writer != null)
                {
                    y2Writer.Close();
                }
                if (uWriter != null)
                {
                    uWriter.Close();
                }
                if (vWriter != null)
                {
                    vWriter.Close();
                }
                if (yuvWriter != null)
                {
                    // The output was opened but not finished (a header check failed or a step
                    // threw), so it goes: the cache check above would return it next time.
                    yuvWriter.Close();
                    File.Delete(Application.StartupPath + @"\buffer\" + fileName);
                }
                // All temp files are removed on every path out of the method, so only the final
                // YUV file stays in the buffer folder.
                if (File.Exists(bmpTempPath))
                {
                    File.Delete(bmpTempPath);
                }
                if (File.Exists(y1TempPath))
                {
                    File.Delete(y1TempPath);
                }
                if (File.Exists(y2TempPath))
                {
                    File.Delete(y2TempPath);
                }
                if (File.Exists(uTempPath))
                {
                    File.Delete(uTempPath);
                }
                if (File.Exists(vTempPath))
                {
                    File.Delete(vTempPath);
                }
            }
            return path;
        }

        /// <summary>
        /// Computes luma as (77 R + 150 G + 29 B) / 256 with integer division. The weights add up
        /// to 256, so white (255, 255, 255) maps to 255 and black to 0.
        /// </summary>
        private byte CalculateY411(byte r, byte g, byte b)
        {
            // For example, pure red (255, 0, 0) gives 77 x 255 = 19635, which divided by 256 is
            // 76.
            int luma = ((0x4d * r) + (150 * g)) + (0x1d * b);
            luma /= 0x100;
            if (luma < 0)
            {
                luma = 0;
            }
            else if (luma > 0xff)
            {
                luma = 0xff;
            }
            return (byte) (luma & 0xff);
        }

        /// <summary>
        /// Computes one U and one V byte from the average colour of four pixels. Arrays that are
        /// not all four entries long leave both outputs at 0.
        /// </summary>
        private void CalculateUV411(byte[] rMatrix, byte[] gMatrix, byte[] bMatrix, out byte u, out byte v)
        {
            u = 0;
            v = 0;
            if (((rMatrix.Length == 4) && (gMatrix.Length == 4)) && (bMatrix.Length == 4))
            {
                int red = 0;
                int green = 0;
                int blue = 0;
                for (int i = 0; i < 4; i++)
                {
                    red += rMatrix[i];
                    green += gMatrix[i];
                    blue += bMatrix[i];
                }
                // Each channel is summed over the four pixels and divided by 4 with a right shift.
                // For example, reds of 100, 101, 102 and 103 sum to 406 and average to 101.
                red = red >> 2;
                green = green >> 2;
                blue = blue >> 2;
                if (red > 0xff)
                {
                    red = 0xff;
                }
                if (green > 0xff)
                {
                    red = 0xff;
                }
                if (blue > 0xff)
                {
                    red = 0xff;
                }
                // U = (-44 R - 87 G + 131 B) / 256 + 128, clamped to 0..255. Integer division
                // truncates toward zero. For grey (128, 128, 128) the weights cancel, so U is 128.
                int chroma = (((-44 * red) - (0x57 * green)) + (0x83 * blue)) / 0x100;
                chroma += 0x80;
                if (chroma < 0)
                {
                    chroma = 0;
                }
                else if (chroma > 0xff)
                {
                    chroma = 0xff;
                }
                u = (byte) (chroma & 0xff);
                // V = (131 R - 110 G - 21 B) / 256 + 128, clamped the same way. For pure red (255,
                // 0, 0) this gives 33405 / 256 = 130, plus 128, which is 258 and is clamped to
                // 255.
                chroma = ((((0x83 * red) - (110 * green)) - (0x15 * blue)) / 0x100) + 0x80;
                if (chroma < 0)
                {
                    chroma = 0;
                }
                else if (chroma > 0xff)
                {
                    chroma = 0xff;
                }
                v = (byte) (chroma & 0xff);
            }
        }
    }
}
