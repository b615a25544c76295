/*
 * Builds playback content for each target disk from a CreateCardParameter, running on a
 * BackgroundWorker. It first sizes and counts the work. It then sorts the disks into ready, not
 * ready, short of space or failed. For each ready disk it converts, rotates, copies and signs
 * media into folders under the disk root, renames files to their MediaEncrypt.encrypt signatures,
 * and rewrites the iPoster.xml, PLS and SCH documents to carry those names. In publish mode
 * (bePublish) everything goes under MEDIA and SCHEDULE and is recorded in the SQLite Media,
 * Terminal and Download tables. Progress counters, workers and conversion state live in instance
 * fields shared with the class's other members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml;
namespace SyriTor.PackageCore
{
    public sealed partial class AdPlayListCard3
    {
        /// <summary>
        /// Returns null when e.Argument holds no valid CreateCardParameter. Otherwise it returns
        /// four comma-joined disk lists in the order done, not ready, low space, failed. worker
        /// carries overall progress on a 0 to 100000 scale, and its CancellationPending is read
        /// once, before any disk is touched. sWorker carries per-file progress. An error inside one
        /// disk's work is caught and logged, so the next disk still runs. An error before the disk
        /// loop, such as in the counting or the divisions, propagates to the caller.
        /// </summary>
        public List<string> CreateCard(BackgroundWorker worker, BackgroundWorker sWorker, DoWorkEventArgs e)
        {
            // Holds the command line built by GetCmdText or GetCmdVideoText for the conversion
            // that ExeCommand runs next. The same variable is reused for every conversion in every
            // branch below.
            string zoomMediaCommandText;
            // Ends up as the signature of the last PlayList.SCH signed during any disk's pass. The
            // publish step at the end builds each terminal's SchPath from it, so it keeps its
            // initial value when no schedule was signed at all.
            string scheduleSignature = "";
            // The thread running this call is stored in the thrd field, where the class's other
            // members can reach it while the work is in progress.
            Thread currentThread = Thread.CurrentThread;
            thrd = currentThread;
            // result is filled only after the disk loop. A cancelled run therefore still returns a
            // list of four entries, and all four are empty strings.
            List<string> result = new List<string>();
            // Each of these four strings collects disk names, each followed by ", ". The trailing
            // separator is cut after the loop, so "E:\, F:\, " is returned as "E:\, F:\".
            string doneDisks = string.Empty;
            string failedDisks = string.Empty;
            string lowSpaceDisks = string.Empty;
            string notReadyDisks = string.Empty;
            // The cast throws InvalidCastException if e.Argument holds some other type. A null
            // argument passes the cast and is then caught by the test below.
            CreateCardParameter createCardParameter = (CreateCardParameter)e.Argument;
            // Returning null skips all counting and all disk work. Callers must handle null
            // separately from a list of four empty strings, which is what a cancelled or fruitless
            // run returns.
            if (createCardParameter == null || !createCardParameter.IsValidParamenter)
            {
                return null;
            }
            // Both workers are stored in fields shared with the class's other members. myWorker
            // receives the running total in progressValueGrown. singleWorker receives a 0 and a
            // 100000 bracketing a single file.
            myWorker = worker;
            singleWorker = sWorker;
            // These counters are reset on every call. mediaFileCount is the number of progress
            // steps, diskCount is the divisor applied once the disks are checked, and
            // progressValueGrown is the running total reported to myWorker.
            diskCount = 0;
            mediaFileCount = 0;
            progressValueGrown = 0;
            progressValuePer = 0;
            // totalSize sums the lengths of every listed system and media file that exists. It
            // becomes the free space each disk must offer outside publish mode.
            long totalSize = 0L;
            foreach (string systemFile in createCardParameter.SystemFiles)
            {
                // File.Exists guards each length, so a listed path that is missing adds nothing,
                // and the count goes on without raising an error.
                if (File.Exists(systemFile))
                {
                    FileInfo fileInfo = new FileInfo(systemFile);
                    totalSize += fileInfo.Length;
                }
            }
            foreach (string mediaFile in createCardParameter.MediaFiles)
            {
                if (File.Exists(mediaFile))
                {
                    FileInfo fileInfo = new FileInfo(mediaFile);
                    totalSize += fileInfo.Length;
                }
            }
            // A 5% margin is added, with the fraction cut off by the cast. For example,
            // 1,000,000,000 bytes becomes 1,050,000,000, and 999 bytes becomes 1048, because
            // 1048.95 is truncated.
            totalSize = (long)(totalSize * 1.05);
            // mediaFileCount counts progress steps, one for each file copy the disk pass reports.
            // The count is taken once for the whole call, not once per disk.
            foreach (string mediaFile in createCardParameter.MediaFiles)
            {
                // A GPL counts as a step only outside publish mode, matching the GPL copy below,
                // which is also skipped in publish mode. A TXT counts in both modes.
                if (Utilities.GetFileExtension(mediaFile).ToUpper() == "GPL" && !bePublish)
                {
                    mediaFileCount++;
                }
                if (Utilities.GetFileExtension(mediaFile).ToUpper() == "TXT")
                {
                    mediaFileCount++;
                }
            }
            foreach (string systemFile in createCardParameter.SystemFiles)
            {
                // BIN is compared without ToUpper, unlike CFG just below. A BIN file is therefore
                // counted only when GetFileExtension returns exactly the upper-case text BIN.
                if (Utilities.GetFileExtension(systemFile) == "BIN")
                {
                    mediaFileCount++;
                }
                if (Utilities.GetFileExtension(systemFile).ToUpper() == "CFG")
                {
                    mediaFileCount++;
                }
            }
            // Each media item of a schedule adds one step, plus one more when the item's Rotate
            // flag is set. mediaCount counts the same items except those in img1Collection. For
            // example, 3 MediaCollection items and 2 img1Collection items with Rotate set raise
            // mediaFileCount by 10 and mediaCount by 3. Both totals go to the Download table in
            // publish mode.
            foreach (ScheduleItem scheduleItem in createCardParameter.ScheduleItems)
            {
                foreach (MediaItem media in scheduleItem.MediaCollection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.bgdCollection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.img1Collection)
                {
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.img2Collection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.img3Collection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.img4Collection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
                foreach (MediaItem media in scheduleItem.logoCollection)
                {
                    mediaCount++;
                    mediaFileCount++;
                    if (scheduleItem.Rotate)
                    {
                        mediaFileCount++;
                    }
                }
            }
            // Splits the full scale of 100000 evenly over the counted steps using integer
            // division, so 40 steps give 2500 each and 3 steps give 33333. At least one step must
            // have been counted: a zero mediaFileCount throws DivideByZeroException here, before
            // any disk is checked.
            progressValuePer = 100000 / mediaFileCount;

            // Cancellation is checked only this once. When a cancel is pending, no disk is
            // touched, e.Cancel is set and four empty lists are returned. The publish database
            // step at the end still runs in that case.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                // readyDisks collects the disks that will receive content. Each is kept exactly as
                // listed in Disks, so the folder paths below can be built by appending text to it.
                List<string> readyDisks = new List<string>();
                // rotateScreen is declared outside the disk loop. Once a schedule item with
                // ScreenScale "2" has been seen for one disk, it stays true for the package step
                // of that disk and of every later disk in this call.
                bool rotateScreen = false;
                foreach (string diskName in createCardParameter.Disks)
                {
                    // diskCount rises once here for every listed disk, and again for each
                    // successful preparation below. Two listed disks that both prepare therefore
                    // give 4. A disk that is not ready, lacks space or fails to prepare still adds
                    // 1.
                    diskCount++;
                    // In publish mode every listed disk is taken as ready, with no readiness,
                    // space or preparation check, and diskCount rises only once per disk.
                    if (bePublish)
                    {
                        readyDisks.Add(diskName);
                    }
                    else
                    {
                        // DriveInfo is built from the listed name. Readiness, free space and the
                        // name used in the low-space and failed lists all come from it.
                        DriveInfo driveInfo = new DriveInfo(diskName);
                        // A stick pulled out is not ready, though Mono answers for its vanished
                        // folder from the mount that holds its parent.
                        if (!driveInfo.IsReady || !Directory.Exists(diskName))
                        {
                            notReadyDisks = notReadyDisks + diskName + ", ";
                        }
                        else if (driveInfo.AvailableFreeSpace < totalSize)
                        {
                            // Disks with less free space than the margin-padded totalSize are
                            // reported by DriveInfo.Name, not by the name as given in Disks.
                            lowSpaceDisks = lowSpaceDisks + driveInfo.Name + ", ";
                        }
                        else
                        {
                            bool prepared;
                            try
                            {
                                // PrepareRemovableDisk gets the drive, the whole parameter and the
                                // listed name. An exception marks the disk failed. A plain false
                                // return leaves the disk out of readyDisks without adding it to
                                // any of the four reported lists.
                                prepared = PrepareRemovableDisk(driveInfo, createCardParameter, diskName);
                            }
                            catch
                            {
                                prepared = false;
                                failedDisks = failedDisks + driveInfo.Name + ", ";
                            }
                            if (prepared)
                            {
                                // The disk is kept as listed, a root such as "E:\" (or a folder
                                // standing for one), which ends in a backslash. The folder paths
                                // below rely on that trailing separator.
                                readyDisks.Add(diskName);
                                diskCount++;
                            }
                        }
                    }
                }
                // Continuing the example, 2500 per step with a diskCount of 4 gives 625 per step.
                // An empty Disks list leaves diskCount at zero, and this division then throws
                // DivideByZeroException.
                progressValuePer /= diskCount;
                // Making a disk signs the schedule and playlists beside the GPL in place, and the
                // next disk is made from them again, so each disk starts from them as written.
                Dictionary<string, byte[]> playlistFiles = new Dictionary<string, byte[]>();
                // The snapshot takes every PLS and SCH file in the folder of each existing GPL,
                // keyed by full path. Two GPLs in one folder simply store the same files under the
                // same keys again.
                foreach (string mediaFile in createCardParameter.MediaFiles)
                {
                    if (Utilities.GetFileExtension(mediaFile).ToUpper() == "GPL" && File.Exists(mediaFile))
                    {
                        foreach (string file in Directory.GetFiles(Utilities.GetFilePath(mediaFile)))
                        {
                            string extension = Utilities.GetFileExtension(file).ToUpper();
                            if (extension == "PLS" || extension == "SCH")
                            {
                                // ReadAllBytes keeps the exact bytes, encoding included, so
                                // writing them back reproduces the files exactly as they were
                                // before the first disk.
                                playlistFiles[file] = File.ReadAllBytes(file);
                            }
                        }
                    }
                }
                foreach (string disk in readyDisks)
                {
                    // For the first disk this rewrites each file with the bytes just read. For
                    // each later disk it replaces what the previous pass saved, including the
                    // signature comments appended to PlayList.SCH and the new signatures written
                    // into the playlists.
                    foreach (KeyValuePair<string, byte[]> playlistFile in playlistFiles)
                    {
                        File.WriteAllBytes(playlistFile.Key, playlistFile.Value);
                    }
                    // All folder paths are plain string concatenation with backslashes on the
                    // listed disk root. Disk "E:\" gives E:\SYSTEM\ and E:\MEDIA\, and outside
                    // publish mode also E:\MEDIA\VIDEO\ and the other subfolders. These lines only
                    // build strings and create no folders.
                    string systemFolder = disk + "SYSTEM\\";
                    string mediaFolder = disk + "MEDIA\\";
                    string videoFolder;
                    string imageFolder;
                    string yuvFolder;
                    string logoFolder;
                    string bgFolder;
                    string impFolder;
                    string impImageFolder;
                    string impAudioFolder;
                    // Outside publish mode each kind of media gets its own MEDIA subfolder, and
                    // package images and audio get subfolders under IMP.
                    if (!bePublish)
                    {
                        videoFolder = mediaFolder + "VIDEO\\";
                        imageFolder = mediaFolder + "IMAGE\\";
                        yuvFolder = mediaFolder + "YUV\\";
                        logoFolder = mediaFolder + "LOGO\\";
                        bgFolder = mediaFolder + "BG\\";
                        impFolder = mediaFolder + "IMP\\";
                        impImageFolder = impFolder + "IMAGE\\";
                        impAudioFolder = impFolder + "AUDIO\\";
                    }
                    else
                    {
                        // In publish mode every kind of media goes straight into MEDIA. Videos,
                        // images, logos and package files therefore sit side by side, told apart
                        // only by their signature names and extensions.
                        videoFolder = mediaFolder;
                        imageFolder = mediaFolder;
                        yuvFolder = mediaFolder;
                        logoFolder = mediaFolder;
                        bgFolder = mediaFolder;
                        impFolder = mediaFolder;
                        impImageFolder = impFolder;
                        impAudioFolder = impFolder;
                    }
                    // SCHEDULE is used only in publish mode. There each signed schedule gets a
                    // subfolder named after its signature.
                    string scheduleFolder = disk + "SCHEDULE\\";
                    // Everything done for one disk sits inside this try. An exception abandons the
                    // rest of that disk, lists it as failed outside publish mode, logs it, and
                    // moves on to the next disk. Files already written to the disk or rewritten in
                    // the source folders by then stay as they are.
                    try
                    {
                        // Handles each existing system file that ends in lower-case .cfg and is
                        // not already in this disk's SYSTEM folder. A fresh AdPlayListCard3
                        // receives a target under MEDIA and a one-item list holding that cfg.
                        // Nothing is done here in publish mode.
                        foreach (string systemFile in createCardParameter.SystemFiles)
                        {
                            if (File.Exists(systemFile) && !systemFile.StartsWith(systemFolder) && !bePublish && systemFile.EndsWith(".cfg"))
                            {
                                string gplFileName = mediaFolder + "\\ClientParameter.cfg";
                                AdPlayListCard3 adPlayListCard = new AdPlayListCard3();
                                List<string> scheduleFiles = new List<string>();
                                scheduleFiles.Add(systemFile);
                                adPlayListCard.GetNewGpl(gplFileName, scheduleFiles);
                            }
                        }
                        // First copy of the GPL and TXT files into MEDIA, skipping any file
                        // already under this disk's MEDIA folder. Each copy overwrites an existing
                        // file. singleWorker is sent 0 and then 100000, so the per-file bar runs
                        // from empty to full around the copy.
                        foreach (string mediaFile in createCardParameter.MediaFiles)
                        {
                            if (File.Exists(mediaFile) && !mediaFile.StartsWith(mediaFolder))
                            {
                                if (Utilities.GetFileExtension(mediaFile).ToUpper() == "GPL" && !bePublish)
                                {
                                    // This increment comes after progressValuePer was fixed, so it
                                    // changes no step size. It only raises the final
                                    // mediaFileCount.
                                    mediaFileCount++;
                                    singleWorker.ReportProgress(0);
                                    // The destination keeps the source file's own name, and
                                    // overwrite is true, so a file of that name left from an
                                    // earlier run is replaced.
                                    File.Copy(mediaFile, mediaFolder + Utilities.GetFileName(mediaFile), true);
                                    singleWorker.ReportProgress(100000);
                                    progressValueGrown += progressValuePer;
                                    myWorker.ReportProgress(progressValueGrown);
                                }
                                else if (Utilities.GetFileExtension(mediaFile).ToUpper() == "TXT")
                                {
                                    singleWorker.ReportProgress(0);
                                    File.Copy(mediaFile, mediaFolder + Utilities.GetFileName(mediaFile), true);
                                    singleWorker.ReportProgress(100000);
                                    progressValueGrown += progressValuePer;
                                    myWorker.ReportProgress(progressValueGrown);
                                }
                            }
                        }
                        // Every schedule item is passed to Convert2Yuv1080P411 twice, first into
                        // the YUV folder and then into BG with the extra true argument. Both calls
                        // happen before any item's media is copied.
                        foreach (ScheduleItem scheduleItem in createCardParameter.ScheduleItems)
                        {
                            Convert2Yuv1080P411(scheduleItem, yuvFolder, createCardParameter);
                            Convert2Yuv1080P411(scheduleItem, bgFolder, createCardParameter, true);
                        }
                        // Second pass over the schedule items. Media of items with ScreenScale "2"
                        // are rotated or converted; media of the other items are copied or
                        // converted unrotated. The logos of every item are then redrawn as BMP.
                        // Each file is first written under the item's Signature, then signed by
                        // content into Sw110Signature, with OutPath naming that signature.
                        foreach (ScheduleItem scheduleItem in createCardParameter.ScheduleItems)
                        {
                            // Any single item with ScreenScale "2" sets rotateScreen, which then
                            // steers the package step for every IMP and ISS file on this disk, not
                            // only this item's.
                            if (scheduleItem.ScreenScale == "2")
                            {
                                rotateScreen = true;
                                foreach (MediaItem mediaItem in scheduleItem.MediaCollection)
                                {
                                    // Anything whose LocalPath extension is none of the five image
                                    // types goes through SWF, IMP, ISS or video handling. Images
                                    // go to the else branch further down, where GDI+ rotates them.
                                    if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() != "JPG"
                                        && Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() != "JPEG"
                                        && Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() != "PNG"
                                        && Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() != "GIF"
                                        && Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() != "BMP")
                                    {
                                        if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "SWF")
                                        {
                                            // The toolpath_s tool turns SWF into buffer\tmp.flv,
                                            // and toolpath_f takes a frame of it into
                                            // buffer\tmp.jpg. tmp.flv is then converted with
                                            // GetCmdText into VIDEO, named by Signature and the
                                            // FileName extension. All SWF items share these two
                                            // buffer files. This branch sets neither
                                            // Sw110Signature nor OutPath and reports no progress.
                                            string commandText = "\"" + toolpath_s + "\" \"" + mediaItem.LocalPath + "\" -out \"" + System.Windows.Forms.Application.StartupPath + "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                                            ExeCommand(commandText);
                                            commandText = "\"" + toolpath_f + "\" -i \"" + System.Windows.Forms.Application.StartupPath + "\\buffer\\tmp.flv\" \"" + System.Windows.Forms.Application.StartupPath + "\\buffer\\tmp.jpg\"";
                                            ExeCommand(commandText);
                                            string outFile = videoFolder + mediaItem.Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                            string sourceFile = System.Windows.Forms.Application.StartupPath + "\\buffer\\tmp.flv";
                                            string convertCommand = GetCmdText(sourceFile, outFile);
                                            ExeCommand(convertCommand);
                                        }
                                        else if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "IMP")
                                        {
                                            // The buffer folder's name is LocalPath with colons,
                                            // backslashes and spaces removed, so D:\Ads\My
                                            // Show.imp maps to buffer\DAdsMyShow.imp. Load throws
                                            // when iPoster.xml is not in that folder, which fails
                                            // this disk.
                                            string bufferName = mediaItem.LocalPath.Replace(":", "").Replace("\\", "").Replace(" ", "");
                                            string bufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\" + bufferName;
                                            string xmlPath = bufferFolder + "\\iPoster.xml";
                                            XmlDocument xmlDocument = new XmlDocument();
                                            xmlDocument.Load(xmlPath);
                                            foreach (XmlNode rootNode in xmlDocument.ChildNodes)
                                            {
                                                if (rootNode.Name.Equals("programe"))
                                                {
                                                    // The XPath /programe/group is absolute, so every
                                                    // group under the document root is visited, and
                                                    // group names are compared in lower case. Each group
                                                    // needs a name attribute, and each pi needs both
                                                    // video and audio attributes. A missing one makes
                                                    // the indexer return null and the .Value access
                                                    // throw, which fails the disk.
                                                    foreach (XmlNode groupNode in rootNode.SelectNodes("/programe/group"))
                                                    {
                                                        if (groupNode.Attributes["name"].Value.ToLower() == "imp")
                                                        {
                                                            foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                            {
                                                                // An empty video attribute skips the image work for
                                                                // that pi, and the audio test below still runs for
                                                                // it.
                                                                if (itemNode.Attributes["video"].Value != null && itemNode.Attributes["video"].Value != "")
                                                                {
                                                                    string videoPath = bufferFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                    // Rotate90FlipNone turns the picture 90 degrees
                                                                    // clockwise. The rotated copy is saved under its
                                                                    // original name in the package image folder. The
                                                                    // package step below looks for it under that name
                                                                    // before deleting it.
                                                                    Image image = Image.FromFile(videoPath.Replace('\\', Path.DirectorySeparatorChar));
                                                                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                                                    string rotatedPath = impImageFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                    image.Save(rotatedPath.Replace('\\', Path.DirectorySeparatorChar));
                                                                    string signature = MediaEncrypt.encrypt(rotatedPath);
                                                                    // The target name is the signature of the rotated
                                                                    // file's content; it is written unless a file of that
                                                                    // name exists. The rotated copy stays under its
                                                                    // original name, where the package pass signs it.
                                                                    string targetPath = impImageFolder + signature + "." + Utilities.GetFileExtension(videoPath);
                                                                    if (!File.Exists(targetPath))
                                                                    {
                                                                        File.Copy(rotatedPath, targetPath);
                                                                    }
                                                                    // Only the full mark goes to singleWorker here, with
                                                                    // no preceding 0, while myWorker advances one step
                                                                    // for each rotated image.
                                                                    singleWorker.ReportProgress(100000);
                                                                    progressValueGrown += progressValuePer;
                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                }
                                                                if (itemNode.Attributes["audio"].Value != null && itemNode.Attributes["audio"].Value != "")
                                                                {
                                                                    string audioPath = bufferFolder + "\\" + itemNode.Attributes["audio"].Value;
                                                                    // The audio is signed from its buffer copy. It is
                                                                    // handed to a CopyFileWorker with cfw_OnCopyFile
                                                                    // subscribed to its OnCopyFile event, targeting the
                                                                    // package audio folder under the signature name.
                                                                    // Audio is never rotated.
                                                                    string signature = MediaEncrypt.encrypt(audioPath);
                                                                    CopyFileWorker copyFileWorker = new CopyFileWorker();
                                                                    copyFileWorker.SourceFile = audioPath;
                                                                    copyFileWorker.AimFile = impAudioFolder + "\\" + signature + "." + Utilities.GetFileExtension(audioPath);
                                                                    copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                    copyFileWorker.CopyFile();
                                                                    FileStream fileStream = new FileStream(audioPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                    BinaryReader binaryReader = new BinaryReader(fileStream);
                                                                    binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                                                    if (fileStream.Position > 0L)
                                                                    {
                                                                        fileStream.Position = 0L;
                                                                    }
                                                                    binaryReader.Close();
                                                                    fileStream.Close();
                                                                    progressValueGrown += progressValuePer;
                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "ISS")
                                        {
                                            // ISS packages use the same buffer layout and poster
                                            // file as IMP. Here, however, groups are found by
                                            // walking the root's children named group rather than
                                            // by XPath.
                                            string bufferName = mediaItem.LocalPath.Replace(":", "").Replace("\\", "").Replace(" ", "");
                                            string bufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\" + bufferName;
                                            string xmlPath = bufferFolder + "\\iPoster.xml";
                                            XmlDocument xmlDocument = new XmlDocument();
                                            xmlDocument.Load(xmlPath);
                                            foreach (XmlNode rootNode in xmlDocument.ChildNodes)
                                            {
                                                if (rootNode.Name.Equals("programe"))
                                                {
                                                    foreach (XmlNode groupNode in rootNode.ChildNodes)
                                                    {
                                                        if (groupNode.Name.Equals("group"))
                                                        {
                                                            // An iss group gets the same rotated-image treatment
                                                            // as IMP video items. The continue then skips the
                                                            // audio test for that group, since a group has only
                                                            // one name.
                                                            if (groupNode.Attributes["name"].Value.ToLower() == "iss")
                                                            {
                                                                foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                                {
                                                                    if (itemNode.Attributes["video"].Value != null && itemNode.Attributes["video"].Value != "")
                                                                    {
                                                                        string videoPath = bufferFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                        Image image = Image.FromFile(videoPath.Replace('\\', Path.DirectorySeparatorChar));
                                                                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                                                        string rotatedPath = impImageFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                        image.Save(rotatedPath.Replace('\\', Path.DirectorySeparatorChar));
                                                                        string signature = MediaEncrypt.encrypt(rotatedPath);
                                                                        string targetPath = impImageFolder + "\\" + signature + "." + Utilities.GetFileExtension(videoPath);
                                                                        if (!File.Exists(targetPath))
                                                                        {
                                                                            File.Copy(rotatedPath, targetPath);
                                                                        }
                                                                        singleWorker.ReportProgress(100000);
                                                                        progressValueGrown += progressValuePer;
                                                                        myWorker.ReportProgress(progressValueGrown);
                                                                    }
                                                                }
                                                                continue;
                                                            }
                                                            // In an audio group only the audio items are copied,
                                                            // each under the signature of its buffer file.
                                                            if (groupNode.Attributes["name"].Value.ToLower() == "audio")
                                                            {
                                                                foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                                {
                                                                    if (itemNode.Attributes["audio"].Value != null && itemNode.Attributes["audio"].Value != "")
                                                                    {
                                                                        string audioPath = bufferFolder + "\\" + itemNode.Attributes["audio"].Value;
                                                                        string signature = MediaEncrypt.encrypt(audioPath);
                                                                        CopyFileWorker copyFileWorker = new CopyFileWorker();
                                                                        copyFileWorker.SourceFile = audioPath;
                                                                        copyFileWorker.AimFile = impAudioFolder + "\\" + signature + "." + Utilities.GetFileExtension(audioPath);
                                                                        copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                        copyFileWorker.CopyFile();
                                                                        FileStream fileStream = new FileStream(audioPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                        BinaryReader binaryReader = new BinaryReader(fileStream);
                                                                        binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                                                        if (fileStream.Position > 0L)
                                                                        {
                                                                            fileStream.Position = 0L;
                                                                        }
                                                                        binaryReader.Close();
                                                                        fileStream.Close();
                                                                        progressValueGrown += progressValuePer;
                                                                        myWorker.ReportProgress(progressValueGrown);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other extension is treated as video.
                                            // mediaBitrate is set to 0 and GetMediaInfo is called
                                            // on the source before the command is built. The
                                            // output goes to VIDEO, named by Signature plus the
                                            // extension of FileName.
                                            mediaBitrate = 0;
                                            GetMediaInfo(mediaItem.LocalPath);
                                            string outFile = videoFolder + mediaItem.Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                            string sourceFile = mediaItem.LocalPath;
                                            zoomMediaCommandText = GetCmdText(sourceFile, outFile);
                                            // A new Timer raises timer_Elapsed every 100 ms while
                                            // ExeCommand runs the conversion. vCopyError is read
                                            // afterwards, and if it is set, the exception thrown
                                            // fails the whole disk.
                                            timer = new System.Timers.Timer();
                                            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                                            timer.Interval = 100.0;
                                            timer.Enabled = true;
                                            timer.Start();
                                            ExeCommand(zoomMediaCommandText);

                                            if (vCopyError)
                                            {
                                                throw new Exception();
                                            }
                                            timer.Dispose();
                                            progressValueGrown += progressValuePer;
                                            myWorker.ReportProgress(progressValueGrown);
                                            // After a 200 ms pause the output is signed by
                                            // content. The file still carries the Signature name,
                                            // while OutPath already names the content signature.
                                            // The playlist pass below renames VIDEO files found
                                            // under their old signature to such content names.
                                            Thread.Sleep(200);
                                            mediaItem.Sw110Signature = MediaEncrypt.encrypt(outFile);
                                            mediaItem.OutPath = videoFolder + mediaItem.Sw110Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                        }
                                    }
                                    else
                                    {
                                        // Images are loaded through GDI+, turned 90 degrees
                                        // clockwise and always saved with the JPEG encoder. For
                                        // example, photo.png with Signature S becomes IMAGE\S.png
                                        // holding JPEG data. Swapping backslashes for
                                        // Path.DirectorySeparatorChar lets the same paths work
                                        // where '/' is the separator.
                                        string imagePath = mediaItem.LocalPath;
                                        Image image = Image.FromFile(imagePath.Replace('\\', Path.DirectorySeparatorChar));
                                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        mediaItem.FileName = mediaItem.Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                        image.Save((imageFolder + mediaItem.FileName).Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
                                        singleWorker.ReportProgress(100000);
                                        progressValueGrown += progressValuePer;
                                        myWorker.ReportProgress(progressValueGrown);
                                        string savedPath = imageFolder + mediaItem.FileName;
                                        mediaItem.Sw110Signature = MediaEncrypt.encrypt(savedPath);
                                        mediaItem.OutPath = imageFolder + mediaItem.Sw110Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                    }
                                    // In publish mode each rotated item is recorded through
                                    // FileToDataBase with its Signature as the last argument. The
                                    // unrotated branch below passes Sw110Signature there instead.
                                    if (bePublish)
                                    {
                                        FileToDataBase(mediaItem.Sw110Signature, mediaItem.OutPath, mediaItem.OutPath5159, mediaItem.Signature);
                                    }
                                }
                            }
                            else
                            {
                                foreach (MediaItem mediaItem in scheduleItem.MediaCollection)
                                {
                                    // In the unrotated branch FileName is switched to the
                                    // Signature name first, keeping its extension. The FileName
                                    // tests below therefore still see the original extension.
                                    mediaItem.FileName = mediaItem.Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                    if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "SWF")
                                    {
                                        // SWF is converted into the shared buffer\tmp.flv, which
                                        // is copied to VIDEO under the item's FileName. The FLV
                                        // data thus keeps the .swf extension, and no signature or
                                        // progress is recorded for it.
                                        string commandText = "\"" + toolpath_s + "\" \"" + mediaItem.LocalPath + "\" -out \"" + System.Windows.Forms.Application.StartupPath + "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                                        ExeCommand(commandText);
                                        string flvPath = System.Windows.Forms.Application.StartupPath + "\\buffer\\tmp.flv";
                                        File.Copy(flvPath, videoFolder + mediaItem.FileName, true);
                                    }
                                    else if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "IMP")
                                    {
                                        string bufferName = mediaItem.LocalPath.Replace(":", "").Replace("\\", "").Replace(" ", "");
                                        string bufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\" + bufferName;
                                        string xmlPath = bufferFolder + "\\iPoster.xml";
                                        XmlDocument xmlDocument = new XmlDocument();
                                        xmlDocument.Load(xmlPath);
                                        foreach (XmlNode rootNode in xmlDocument.ChildNodes)
                                        {
                                            if (rootNode.Name.Equals("programe"))
                                            {
                                                foreach (XmlNode groupNode in rootNode.SelectNodes("/programe/group"))
                                                {
                                                    if (groupNode.Attributes["name"].Value.ToLower() == "imp")
                                                    {
                                                        foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                        {
                                                            if (itemNode.Attributes["video"].Value != null && itemNode.Attributes["video"].Value != "")
                                                            {
                                                                // Unrotated IMP video items are copied straight from
                                                                // the buffer into the package image folder under
                                                                // their content signature, overwriting any file of
                                                                // that name.
                                                                string videoPath = bufferFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                string signature = MediaEncrypt.encrypt(videoPath);
                                                                string targetPath = impImageFolder + "\\" + signature + "." + Utilities.GetFileExtension(videoPath);
                                                                File.Copy(videoPath, targetPath, true);
                                                                singleWorker.ReportProgress(100000);
                                                                progressValueGrown += progressValuePer;
                                                                myWorker.ReportProgress(progressValueGrown);
                                                            }
                                                            if (itemNode.Attributes["audio"].Value != null && itemNode.Attributes["audio"].Value != "")
                                                            {
                                                                string audioPath = bufferFolder + "\\" + itemNode.Attributes["audio"].Value;
                                                                string signature = MediaEncrypt.encrypt(audioPath);
                                                                CopyFileWorker copyFileWorker = new CopyFileWorker();
                                                                copyFileWorker.SourceFile = audioPath;
                                                                copyFileWorker.AimFile = impAudioFolder + "\\" + signature + "." + Utilities.GetFileExtension(audioPath);
                                                                copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                copyFileWorker.CopyFile();
                                                                FileStream fileStream = new FileStream(audioPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                BinaryReader binaryReader = new BinaryReader(fileStream);
                                                                binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                                                if (fileStream.Position > 0L)
                                                                {
                                                                    fileStream.Position = 0L;
                                                                }
                                                                binaryReader.Close();
                                                                fileStream.Close();
                                                                progressValueGrown += progressValuePer;
                                                                myWorker.ReportProgress(progressValueGrown);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (Utilities.GetFileExtension(mediaItem.LocalPath).ToUpper() == "ISS")
                                    {
                                        string bufferName = mediaItem.LocalPath.Replace(":", "").Replace("\\", "").Replace(" ", "");
                                        string bufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\" + bufferName;
                                        string xmlPath = bufferFolder + "\\iPoster.xml";
                                        XmlDocument xmlDocument = new XmlDocument();
                                        xmlDocument.Load(xmlPath);
                                        foreach (XmlNode rootNode in xmlDocument.ChildNodes)
                                        {
                                            if (rootNode.Name.Equals("programe"))
                                            {
                                                foreach (XmlNode groupNode in rootNode.ChildNodes)
                                                {
                                                    if (groupNode.Name.Equals("group"))
                                                    {
                                                        if (groupNode.Attributes["name"].Value.ToLower() == "iss")
                                                        {
                                                            foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                            {
                                                                // As with IMP, unrotated iss items are copied from
                                                                // the buffer under their content signature. The
                                                                // continue leaves audio groups to the test that
                                                                // follows.
                                                                if (itemNode.Attributes["video"].Value != null && itemNode.Attributes["video"].Value != "")
                                                                {
                                                                    string videoPath = bufferFolder + "\\" + itemNode.Attributes["video"].Value;
                                                                    string signature = MediaEncrypt.encrypt(videoPath);
                                                                    string targetPath = impImageFolder + "\\" + signature + "." + Utilities.GetFileExtension(videoPath);
                                                                    File.Copy(videoPath, targetPath, true);
                                                                    singleWorker.ReportProgress(100000);
                                                                    progressValueGrown += progressValuePer;
                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                }
                                                            }
                                                            continue;
                                                        }
                                                        if (groupNode.Attributes["name"].Value.ToLower() == "audio")
                                                        {
                                                            foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                                            {
                                                                if (itemNode.Attributes["audio"].Value != null && itemNode.Attributes["audio"].Value != "")
                                                                {
                                                                    string audioPath = bufferFolder + "\\" + itemNode.Attributes["audio"].Value;
                                                                    string signature = MediaEncrypt.encrypt(audioPath);
                                                                    CopyFileWorker copyFileWorker = new CopyFileWorker();
                                                                    copyFileWorker.SourceFile = audioPath;
                                                                    copyFileWorker.AimFile = impAudioFolder + "\\" + signature + "." + Utilities.GetFileExtension(audioPath);
                                                                    copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                    copyFileWorker.CopyFile();
                                                                    FileStream fileStream = new FileStream(audioPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                    BinaryReader binaryReader = new BinaryReader(fileStream);
                                                                    binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                                                    if (fileStream.Position > 0L)
                                                                    {
                                                                        fileStream.Position = 0L;
                                                                    }
                                                                    binaryReader.Close();
                                                                    fileStream.Close();
                                                                    progressValueGrown += progressValuePer;
                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (Utilities.GetFileExtension(mediaItem.FileName).ToUpper() == "JPG"
                                        || Utilities.GetFileExtension(mediaItem.FileName).ToUpper() == "JPEG"
                                        || Utilities.GetFileExtension(mediaItem.FileName).ToUpper() == "PNG"
                                        || Utilities.GetFileExtension(mediaItem.FileName).ToUpper() == "GIF"
                                        || Utilities.GetFileExtension(mediaItem.FileName).ToUpper() == "BMP")
                                    {
                                        // Unrotated images are re-encoded as JPEG under the
                                        // FileName set above, without resizing or rotation. The
                                        // extension test here reads FileName, where the branches
                                        // above read LocalPath.
                                        string imagePath = mediaItem.LocalPath;
                                        Image image = Image.FromFile(imagePath.Replace('\\', Path.DirectorySeparatorChar));
                                        image.Save((imageFolder + mediaItem.FileName).Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
                                        singleWorker.ReportProgress(100000);
                                        progressValueGrown += progressValuePer;
                                        myWorker.ReportProgress(progressValueGrown);
                                        string savedPath = imageFolder + mediaItem.FileName;
                                        mediaItem.Sw110Signature = MediaEncrypt.encrypt(savedPath);
                                        mediaItem.OutPath = imageFolder + mediaItem.Sw110Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                    }
                                    else
                                    {
                                        // The extension is everything after the last dot of
                                        // FileName; a name with no dot yields the whole name,
                                        // which matches no type. The six video types are converted
                                        // with GetCmdVideoText. Any other extension is copied byte
                                        // for byte.
                                        string extension = mediaItem.FileName.Substring(mediaItem.FileName.LastIndexOf(".") + 1);
                                        if (extension.ToLower().Equals("wmv") || extension.ToLower().Equals("mpg") || extension.ToLower().Equals("mp4") || extension.ToLower().Equals("mpeg") || extension.ToLower().Equals("rmvb") || extension.ToLower().Equals("rm"))
                                        {
                                            string outFile;
                                            string sourceFile;
                                            mediaBitrate = 0;
                                            GetMediaInfo(mediaItem.LocalPath);
                                            outFile = videoFolder + mediaItem.Signature + "." + extension;
                                            sourceFile = mediaItem.LocalPath;
                                            // Conversion runs as in the rotated branch, with a 100
                                            // ms timer, the vCopyError check and a 200 ms pause.
                                            // Here GetCmdVideoText builds the command, and the
                                            // output is named from Signature and the extension
                                            // taken above.
                                            zoomMediaCommandText = GetCmdVideoText(sourceFile, outFile);
                                            timer = new System.Timers.Timer();
                                            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                                            timer.Interval = 100.0;
                                            timer.Enabled = true;
                                            timer.Start();
                                            ExeCommand(zoomMediaCommandText);
                                            if (vCopyError)
                                            {
                                                throw new Exception();
                                            }
                                            timer.Dispose();
                                            progressValueGrown += progressValuePer;
                                            myWorker.ReportProgress(progressValueGrown);
                                            Thread.Sleep(200);
                                            mediaItem.Sw110Signature = MediaEncrypt.encrypt(outFile);
                                            mediaItem.OutPath = videoFolder + mediaItem.Sw110Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                        }
                                        else
                                        {
                                            // Any other extension is copied unchanged through a
                                            // CopyFileWorker to VIDEO under FileName and then
                                            // signed by content. This is the only path in this
                                            // branch that runs no external tool.
                                            CopyFileWorker copyFileWorker = new CopyFileWorker();
                                            copyFileWorker.SourceFile = mediaItem.LocalPath;
                                            copyFileWorker.AimFile = videoFolder + mediaItem.FileName;
                                            copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                            copyFileWorker.CopyFile();
                                            FileStream fileStream = new FileStream(mediaItem.LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                            BinaryReader binaryReader = new BinaryReader(fileStream);
                                            binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                            if (fileStream.Position > 0L)
                                            {
                                                fileStream.Position = 0L;
                                            }
                                            binaryReader.Close();
                                            fileStream.Close();
                                            progressValueGrown += progressValuePer;
                                            myWorker.ReportProgress(progressValueGrown);
                                            string savedPath = videoFolder + mediaItem.FileName;
                                            mediaItem.Sw110Signature = MediaEncrypt.encrypt(savedPath);
                                            mediaItem.OutPath = videoFolder + mediaItem.Sw110Signature + "." + Utilities.GetFileExtension(mediaItem.FileName);
                                        }
                                    }
                                    // Only items carrying a Sw110Signature reach FileToDataBase.
                                    // The SWF, IMP and ISS branches above set none. Here the
                                    // content signature is passed as both the first and the last
                                    // argument.
                                    if (bePublish && !string.IsNullOrEmpty(mediaItem.Sw110Signature))
                                    {
                                        FileToDataBase(mediaItem.Sw110Signature, mediaItem.OutPath, mediaItem.OutPath5159, mediaItem.Sw110Signature);
                                    }
                                }
                            }
                            // Logos are handled for every schedule item, rotated or not, and are
                            // never turned. A null logoCollection is skipped.
                            if (scheduleItem.logoCollection != null)
                            {
                                foreach (MediaItem logoItem in scheduleItem.logoCollection)
                                {
                                    string logoSource = logoItem.LocalPath;
                                    // The logo is always stored as BMP under Signature.bmp,
                                    // whatever the source format or extension.
                                    logoItem.FileName = logoItem.Signature + ".bmp";
                                    string logoPath = logoFolder + logoItem.FileName;
                                    int width = 0;
                                    int height = 0;
                                    int resourceX = 0;
                                    int resourceY = 0;
                                    string compatxt = "Logo";
                                    // GetResourceSize gives the size of the logo area. Integer
                                    // division then rounds both sides down to a multiple of 4, so
                                    // 203 by 97 becomes 200 by 96. A side under 4 becomes 0, and
                                    // new Bitmap then throws ArgumentException, which fails the
                                    // disk.
                                    int[] resourceSize = GetResourceSize(scheduleItem, compatxt, resourceX, resourceY);
                                    width = resourceSize[0] / 4 * 4;
                                    height = resourceSize[1] / 4 * 4;
                                    // Like every GDI+ load and save in this method, the path swaps
                                    // backslashes for Path.DirectorySeparatorChar before it is
                                    // opened.
                                    Bitmap oldBitmap = new Bitmap(logoSource.Replace('\\', Path.DirectorySeparatorChar));
                                    // The source is stretched to fill a 24-bit canvas cleared to
                                    // white, using high-quality bicubic sampling. Transparent
                                    // parts of the source therefore end up white, and the
                                    // proportions follow the area rather than the source.
                                    Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                                    Graphics graphics = Graphics.FromImage(bitmap);
                                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                                    graphics.Clear(Color.White);
                                    graphics.DrawImage(oldBitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, oldBitmap.Width, oldBitmap.Height), GraphicsUnit.Pixel);
                                    bitmap.Save(logoPath.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Bmp);
                                    graphics.Dispose();
                                    singleWorker.ReportProgress(100000);
                                    progressValueGrown += progressValuePer;
                                    myWorker.ReportProgress(progressValueGrown);
                                    string savedPath = logoFolder + logoItem.FileName;
                                    // The saved BMP is signed and OutPath names that signature. In
                                    // publish mode the logo is recorded with its Signature as the
                                    // last argument, as the rotated media are.
                                    logoItem.Sw110Signature = MediaEncrypt.encrypt(savedPath);
                                    logoItem.OutPath = logoFolder + logoItem.Sw110Signature + ".bmp";
                                    if (bePublish)
                                    {
                                        FileToDataBase(logoItem.Sw110Signature, logoItem.OutPath, logoItem.OutPath5159, logoItem.Signature);
                                    }
                                }
                            }
                        }
                        // Working lists for the package and playlist passes. signatureMap holds
                        // old and new signatures in pairs, old at an even index and new at the
                        // next. syncModes and packageFiles grow together, one entry per imp or iss
                        // group, and share an index. rotatedImages lists rotated images kept under
                        // their original names. schFiles gathers the schedule, then each signed
                        // playlist, for GetNewGpl.
                        List<string> gplPlayLists = new List<string>();
                        List<string> schFiles = new List<string>();
                        List<string> signatureMap = new List<string>();
                        List<string> syncModes = new List<string>();
                        List<string> packageFiles = new List<string>();
                        List<string> rotatedImages = new List<string>();
                        foreach (string mediaFile in createCardParameter.MediaFiles)
                        {
                            // Builds one package for each existing IMP or ISS media file not
                            // already in MEDIA, from the iPoster.xml in that file's buffer folder.
                            if (File.Exists(mediaFile) && !mediaFile.StartsWith(mediaFolder) && (Utilities.GetFileExtension(mediaFile).ToUpper() == "IMP" || Utilities.GetFileExtension(mediaFile).ToUpper() == "ISS"))
                            {
                                List<string> compressFiles = new List<string>();
                                // The Replace calls run in a different order from the media pass
                                // above but give the same name. The trailing backslash lets file
                                // names be appended directly.
                                string bufferName = mediaFile.Replace("\\", "");
                                bufferName = bufferName.Replace(":", "");
                                bufferName = bufferName.Replace(" ", "");
                                string bufferFolder = System.Windows.Forms.Application.StartupPath + "\\buffer\\" + bufferName + "\\";
                                // File.Copy below does not overwrite, so a poster left by the
                                // previous package on this disk is deleted first.
                                if (File.Exists(impFolder + "iPoster.xml"))
                                {
                                    File.Delete(impFolder + "iPoster.xml");
                                }
                                File.Copy(bufferFolder + "iPoster.xml", impFolder + "iPoster.xml");
                                compressFiles.Add(impFolder + "iPoster.xml");
                                string posterXmlPath = impFolder + "iPoster.xml";
                                XmlDocument posterDocument = new XmlDocument();
                                posterDocument.Load(posterXmlPath);
                                // Each imp or iss group records its syncmode and the package path,
                                // IMP plus the media file's name, which must both be present. A
                                // poster with two such groups gives two entries that share one
                                // path.
                                foreach (XmlNode groupNode in posterDocument.SelectNodes("/programe/group"))
                                {
                                    if (groupNode.Attributes["name"].Value.ToLower() == "imp")
                                    {
                                        syncModes.Add(groupNode.Attributes["syncmode"].Value);
                                        packageFiles.Add(impFolder + Utilities.GetFileName(mediaFile));
                                        foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                        {
                                            // rotateScreen says whether rotated images exist.
                                            // Their copies under the original name are signed into
                                            // vsig, copied once to the signed name and queued for
                                            // deletion. Otherwise vsig is signed from the buffer
                                            // copy. A missing file leaves vsig as it was, and vsig
                                            // and asig must exist on each pi.
                                            if (rotateScreen)
                                            {
                                                string videoPath = impImageFolder + itemNode.Attributes["video"].Value;
                                                if (File.Exists(videoPath))
                                                {
                                                    string signature = MediaEncrypt.encrypt(videoPath);
                                                    itemNode.Attributes["vsig"].Value = signature;
                                                    string targetPath = impImageFolder + signature + "." + Utilities.GetFileExtension(videoPath);
                                                    if (!File.Exists(targetPath))
                                                    {
                                                        File.Copy(videoPath, targetPath, true);
                                                    }
                                                    rotatedImages.Add(videoPath);
                                                }
                                            }
                                            else
                                            {
                                                string videoPath = bufferFolder + itemNode.Attributes["video"].Value;
                                                if (File.Exists(videoPath))
                                                {
                                                    string signature = MediaEncrypt.encrypt(videoPath);
                                                    itemNode.Attributes["vsig"].Value = signature;
                                                }
                                            }
                                            // Audio is signed from the buffer copy in both cases,
                                            // since it is never rotated. An item with no audio
                                            // file keeps its asig.
                                            string audioPath = bufferFolder + itemNode.Attributes["audio"].Value;
                                            if (File.Exists(audioPath))
                                            {
                                                string signature = MediaEncrypt.encrypt(audioPath);
                                                itemNode.Attributes["asig"].Value = signature;
                                            }
                                        }
                                    }
                                    else if (groupNode.Attributes["name"].Value.ToLower() == "iss")
                                    {
                                        syncModes.Add(groupNode.Attributes["syncmode"].Value);
                                        packageFiles.Add(impFolder + Utilities.GetFileName(mediaFile));
                                        foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                        {
                                            if (rotateScreen)
                                            {
                                                string videoPath = impImageFolder + itemNode.Attributes["video"].Value;
                                                if (File.Exists(videoPath))
                                                {
                                                    string signature = MediaEncrypt.encrypt(videoPath);
                                                    itemNode.Attributes["vsig"].Value = signature;
                                                    string targetPath = impImageFolder + signature + "." + Utilities.GetFileExtension(videoPath);
                                                    if (!File.Exists(targetPath))
                                                    {
                                                        File.Copy(videoPath, targetPath, true);
                                                    }
                                                    rotatedImages.Add(videoPath);
                                                }
                                            }
                                            else
                                            {
                                                string videoPath = bufferFolder + itemNode.Attributes["video"].Value;
                                                if (File.Exists(videoPath))
                                                {
                                                    string signature = MediaEncrypt.encrypt(videoPath);
                                                    itemNode.Attributes["vsig"].Value = signature;
                                                }
                                            }
                                        }
                                    }
                                    else if (groupNode.Attributes["name"].Value.ToLower() == "audio")
                                    {
                                        foreach (XmlNode itemNode in groupNode.SelectNodes("pi"))
                                        {
                                            string audioPath = bufferFolder + itemNode.Attributes["audio"].Value;
                                            if (File.Exists(audioPath))
                                            {
                                                string signature = MediaEncrypt.encrypt(audioPath);
                                                itemNode.Attributes["asig"].Value = signature;
                                            }
                                        }
                                    }
                                }
                                // The poster is saved with its new vsig and asig values before
                                // compression. compressFiles holds only the poster path, and the
                                // package target is the same path recorded in packageFiles, which
                                // the playlist pass later matches by file name.
                                posterDocument.Save(posterXmlPath);
                                if (Utilities.GetFileExtension(mediaFile).ToUpper() == "IMP")
                                {
                                    impDoCompress(impFolder + Utilities.GetFileName(mediaFile), compressFiles, mediaFile);
                                }
                                else if (Utilities.GetFileExtension(mediaFile).ToUpper() == "ISS")
                                {
                                    issDoCompress(impFolder + Utilities.GetFileName(mediaFile), compressFiles, mediaFile);
                                }
                            }
                        }
                        // The rotated images under their original names are removed once every
                        // package is built, leaving only their signed copies. The last poster is
                        // removed from the package folder as well.
                        foreach (string rotatedImage in rotatedImages)
                        {
                            if (File.Exists(rotatedImage))
                            {
                                File.Delete(rotatedImage);
                            }
                        }
                        if (File.Exists(impFolder + "iPoster.xml"))
                        {
                            File.Delete(impFolder + "iPoster.xml");
                        }
                        // First schedule pass. For each GPL not in MEDIA, the PlayList.SCH beside
                        // it and the playlists it names are re-signed in place. Media resources
                        // are renamed to content signatures. Only an exact-case PlayList.SCH name
                        // is taken.
                        foreach (string gplPath in createCardParameter.MediaFiles)
                        {
                            if (Utilities.GetFileExtension(gplPath).ToUpper() == "GPL")
                            {
                                if (File.Exists(gplPath) && !gplPath.StartsWith(mediaFolder))
                                {
                                    string gplFolder = Utilities.GetFilePath(gplPath);
                                    // Forward slashes become backslashes, so the listed paths can
                                    // be cut at the last backslash like the Windows-style paths
                                    // built everywhere else in this method.
                                    string[] files = Array.ConvertAll(Directory.GetFiles(gplFolder), f => f.Replace('/', '\\'));
                                    for (int i = 0; i < files.Length; i++)
                                    {
                                        string schPath = files[i];
                                        string schName = "PlayList.SCH";
                                        // nameStart comes from the GPL's path, not the listed
                                        // file's. Both sit in the same folder, so the offset fits:
                                        // D:\prog\a.gpl gives 7, and D:\prog\PlayList.SCH is cut
                                        // to PlayList.SCH.
                                        int nameStart = gplPath.LastIndexOf("\\");
                                        string fileName = schPath.Substring(nameStart + 1);
                                        string targetSchPath = "";
                                        if (fileName == schName)
                                        {
                                            // In publish mode the schedule counts as one more
                                            // step, raising the Download Total written at the end.
                                            // Its target is SCHEDULE in publish mode and MEDIA
                                            // otherwise.
                                            if (bePublish)
                                            {
                                                mediaFileCount++;
                                            }
                                            if (!bePublish)
                                            {
                                                targetSchPath = mediaFolder + "PlayList.SCH";
                                            }
                                            else
                                            {
                                                targetSchPath = scheduleFolder + "PlayList.SCH";
                                            }
                                            string schExtension = Utilities.GetFileExtension(targetSchPath);
                                            List<string> schList = new List<string>();
                                            schList.Add(schPath);
                                            gplPlayLists.Add(gplFolder + "\\" + schName);
                                            if (File.Exists(schPath))
                                            {
                                                XmlDocument schDocument = new XmlDocument();
                                                schDocument.Load(schPath);
                                                // Each Programme's name is set to its Signature text
                                                // plus .pls, the file this pass then opens beside
                                                // the schedule. A Programme needs id, name and fid
                                                // attributes. The inner loop over Signature children
                                                // runs once for a programme with one Signature.
                                                foreach (XmlNode scheduleNode in schDocument.ChildNodes)
                                                {
                                                    if (scheduleNode.Name.Equals("Schedule"))
                                                    {
                                                        foreach (XmlNode programmeNode in scheduleNode.ChildNodes)
                                                        {
                                                            if (programmeNode.Name.Equals("Programme"))
                                                            {
                                                                foreach (XmlNode childNode in programmeNode.ChildNodes)
                                                                {
                                                                    if (childNode.Name.Equals("Signature"))
                                                                    {
                                                                        SCH sch = new SCH();
                                                                        sch.ProgramID = programmeNode.Attributes["id"].Value;
                                                                        programmeNode.Attributes["name"].Value = childNode.InnerText.ToString() + ".pls";
                                                                        sch.ProgramName = programmeNode.Attributes["name"].Value;
                                                                        sch.ProgramFid = programmeNode.Attributes["fid"].Value;
                                                                        foreach (XmlNode signatureNode in programmeNode.ChildNodes)
                                                                        {
                                                                            if (signatureNode.Name.Equals("Signature"))
                                                                            {
                                                                                sch.ProgramSig = signatureNode.InnerText;
                                                                                string plsTarget = mediaFolder + sch.ProgramSig + ".pls";
                                                                                string plsExtension = Utilities.GetFileExtension(plsTarget);
                                                                                // The playlist is read from the schedule's folder
                                                                                // under that name. plsTarget keeps the old signature
                                                                                // and is where the playlist goes outside publish
                                                                                // mode.
                                                                                string plsPath = Utilities.GetFilePath(schPath) + "\\" + sch.ProgramName;
                                                                                List<string> plsList = new List<string>();
                                                                                plsList.Add(plsPath);
                                                                                bool portrait = false;
                                                                                XmlDocument plsDocument = new XmlDocument();
                                                                                plsDocument.Load(plsPath);
                                                                                // In a playlist, the ScreenType child sets portrait
                                                                                // when height exceeds width, so 1080 by 1920 gives
                                                                                // true. It affects only AreaLists that come after
                                                                                // it. Both attributes must parse as integers, or
                                                                                // int.Parse throws and fails the disk.
                                                                                foreach (XmlNode posterNode in plsDocument.ChildNodes)
                                                                                {
                                                                                    if (posterNode.Name.Equals("TorranoPoster"))
                                                                                    {
                                                                                        foreach (XmlNode plsProgrammeNode in posterNode.ChildNodes)
                                                                                        {
                                                                                            if (plsProgrammeNode.Name.Equals("Programme"))
                                                                                            {
                                                                                                foreach (XmlNode areaNode in plsProgrammeNode.ChildNodes)
                                                                                                {
                                                                                                    if (areaNode.Name.Equals("ScreenType"))
                                                                                                    {
                                                                                                        string screenHeight = areaNode.Attributes["height"].Value;
                                                                                                        string screenWidth = areaNode.Attributes["width"].Value;
                                                                                                        portrait = (int.Parse(screenHeight) > int.Parse(screenWidth));
                                                                                                    }
                                                                                                    // Video area resources are renamed from the
                                                                                                    // signature in their sw110Signature attribute to the
                                                                                                    // signature of the file's current content. The
                                                                                                    // attribute is then rewritten to match.
                                                                                                    if (areaNode.Name.Equals("AreaList") && areaNode.Attributes["name"].Value.Equals("Video"))
                                                                                                    {
                                                                                                        foreach (XmlNode resourceNode in areaNode.ChildNodes)
                                                                                                        {
                                                                                                            if (resourceNode.Name.Equals("Resource"))
                                                                                                            {
                                                                                                                string resourceName = resourceNode.Attributes["name"].Value;
                                                                                                                string resourceExtension = resourceName.Substring(resourceName.LastIndexOf(".") + 1);
                                                                                                                string oldSignature = resourceNode.Attributes["sw110Signature"].Value;
                                                                                                                string newSignature = "";
                                                                                                                string resourcePath = "";
                                                                                                                // For images, if IMAGE holds a file under the old
                                                                                                                // signature, it is signed and moved to the new name
                                                                                                                // unless that name is taken, in which case the old
                                                                                                                // file stays. The old and new pair is then added to
                                                                                                                // signatureMap.
                                                                                                                if (Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "JPG" || Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "JPEG" || Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "PNG" || Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "GIF" || Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "BMP")
                                                                                                                {
                                                                                                                    resourcePath = imageFolder + oldSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value);
                                                                                                                    if (File.Exists(resourcePath))
                                                                                                                    {
                                                                                                                        newSignature = MediaEncrypt.encrypt(resourcePath);
                                                                                                                        FileInfo resourceFile = new FileInfo(resourcePath);
                                                                                                                        string renamedPath = imageFolder + newSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value);
                                                                                                                        if (!File.Exists(renamedPath))
                                                                                                                        {
                                                                                                                            resourceFile.MoveTo(renamedPath);
                                                                                                                        }
                                                                                                                        resourceNode.Attributes["sw110Signature"].Value = newSignature;
                                                                                                                        signatureMap.Add(oldSignature);
                                                                                                                        signatureMap.Add(newSignature);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // A missing file means an earlier resource already
                                                                                                                        // moved it, so the new signature is taken from the
                                                                                                                        // entry after the old one in signatureMap. If the
                                                                                                                        // old signature is not in the map, IndexOf gives -1
                                                                                                                        // and entry 0 is read. On an empty map the exception
                                                                                                                        // is swallowed and the attribute is left alone.
                                                                                                                        try
                                                                                                                        {
                                                                                                                            resourceNode.Attributes["sw110Signature"].Value = signatureMap[signatureMap.IndexOf(oldSignature) + 1];
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                else if (Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "IMP" || Utilities.GetFileExtension(resourceNode.Attributes["name"].Value).ToUpper() == "ISS")
                                                                                                                {
                                                                                                                    // packageIndex advances for every package, matched
                                                                                                                    // or not, keeping it aligned with syncModes. An
                                                                                                                    // existing package whose file name equals the
                                                                                                                    // resource name is signed and moved into the package
                                                                                                                    // folder under that signature, keeping its
                                                                                                                    // extension, or deleted if the target exists. A
                                                                                                                    // later resource naming a moved package finds no
                                                                                                                    // file.
                                                                                                                    int packageIndex = 0;
                                                                                                                    foreach (string packageFile in packageFiles)
                                                                                                                    {
                                                                                                                        if (Utilities.GetFileName(packageFile).Equals(resourceNode.Attributes["name"].Value) && File.Exists(packageFile))
                                                                                                                        {
                                                                                                                            string packageSignature = MediaEncrypt.encrypt(packageFile);
                                                                                                                            string packageTarget = impFolder + packageSignature + packageFile.Substring(packageFile.LastIndexOf("."));
                                                                                                                            if (!File.Exists(packageTarget))
                                                                                                                            {
                                                                                                                                File.Move(packageFile, packageTarget);
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                File.Delete(packageFile);
                                                                                                                            }
                                                                                                                            resourceNode.Attributes["sw110Signature"].Value = packageSignature;
                                                                                                                            // Sync mode 0, 1 and 2 map to mode 21, 22 and 23.
                                                                                                                            // Any other value leaves mode unchanged.
                                                                                                                            string syncMode = syncModes[packageIndex];
                                                                                                                            if (syncMode == "0")
                                                                                                                            {
                                                                                                                                resourceNode.Attributes["mode"].Value = "21";
                                                                                                                            }
                                                                                                                            else if (syncMode == "1")
                                                                                                                            {
                                                                                                                                resourceNode.Attributes["mode"].Value = "22";
                                                                                                                            }
                                                                                                                            else if (syncMode == "2")
                                                                                                                            {
                                                                                                                                resourceNode.Attributes["mode"].Value = "23";
                                                                                                                            }
                                                                                                                            if (bePublish)
                                                                                                                            {
                                                                                                                                // Each database access opens its own connection to
                                                                                                                                // Utilities.dataBasePath inside a using block, which
                                                                                                                                // closes it when the block ends.
                                                                                                                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                                                                {
                                                                                                                                    connection.Open();
                                                                                                                                    SQLiteCommand command = connection.CreateCommand();
                                                                                                                                    command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                                    command.Parameters.AddWithValue("@Sig", resourceNode.Attributes["sw110Signature"].Value);
                                                                                                                                    SQLiteDataReader reader = command.ExecuteReader();
                                                                                                                                    bool found = false;
                                                                                                                                    while (reader.Read())
                                                                                                                                    {
                                                                                                                                        // If several Media rows share the signature, the
                                                                                                                                        // last one read sets fid.
                                                                                                                                        resourceNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                                                                                        found = true;
                                                                                                                                    }
                                                                                                                                    reader.Close();
                                                                                                                                    reader.Dispose();
                                                                                                                                    // Without a row, one is inserted with RefCount 1.
                                                                                                                                    // Its paths point to the signature names under
                                                                                                                                    // FTPServer\MEDIA in the startup folder, and its Fid
                                                                                                                                    // is then read back into the resource.
                                                                                                                                    if (!found)
                                                                                                                                    {
                                                                                                                                        string sig5159 = resourceNode.Attributes["sw5159Signature"].Value;
                                                                                                                                        string sig = resourceNode.Attributes["sw110Signature"].Value;
                                                                                                                                        string suffix = resourceNode.Attributes["name"].Value;
                                                                                                                                        // suffix keeps the dot, giving .imp for show.imp. A
                                                                                                                                        // name with no dot makes LastIndexOf return -1, and
                                                                                                                                        // Substring then throws.
                                                                                                                                        suffix = suffix.Substring(suffix.LastIndexOf("."));
                                                                                                                                        string mediaPath = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig + suffix;
                                                                                                                                        string mediaPath5159 = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig5159 + suffix;
                                                                                                                                        DateTime now = DateTime.Now;
                                                                                                                                        // LastModify is stored as DateTime.ToString(), so
                                                                                                                                        // its text follows the current culture's date
                                                                                                                                        // format.
                                                                                                                                        string lastModify = now.ToString();
                                                                                                                                        command.Parameters.Clear();
                                                                                                                                        command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                                                                                                                                        command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                                        command.Parameters.AddWithValue("@Sig5159", sig5159);
                                                                                                                                        command.Parameters.AddWithValue("@Path", mediaPath);
                                                                                                                                        command.Parameters.AddWithValue("@Path5159", mediaPath5159);
                                                                                                                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                                                        command.Parameters.AddWithValue("@RefCount", 1);
                                                                                                                                        command.ExecuteNonQuery();
                                                                                                                                        command.Parameters.Clear();
                                                                                                                                        command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                                        command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                                        SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                                                                        while (fidReader.Read())
                                                                                                                                        {
                                                                                                                                            resourceNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                                                                        }
                                                                                                                                        fidReader.Close();
                                                                                                                                        fidReader.Dispose();
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        packageIndex++;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // Everything else is taken as a video in VIDEO.
                                                                                                                    // landscapeVideo marks a non-portrait playlist
                                                                                                                    // holding one of the six convertible video types.
                                                                                                                    // For those, sw5159Signature is set equal to the new
                                                                                                                    // sw110Signature, so both attributes name the one
                                                                                                                    // file.
                                                                                                                    resourcePath = videoFolder + oldSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value);
                                                                                                                    bool landscapeVideo = !portrait && (resourceExtension.ToLower() == "mpeg" || resourceExtension.ToLower() == "mp4" || resourceExtension.ToLower() == "mpg" || resourceExtension.ToLower() == "wmv" || resourceExtension.ToLower().Equals("rmvb") || resourceExtension.ToLower().Equals("rm"));
                                                                                                                    if (File.Exists(resourcePath))
                                                                                                                    {
                                                                                                                        // Signing is tried up to three times, 1 second
                                                                                                                        // apart. A third failure is logged rather than
                                                                                                                        // thrown, and the rename below goes ahead.
                                                                                                                        try
                                                                                                                        {
                                                                                                                            newSignature = MediaEncrypt.encrypt(resourcePath);
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                                Thread.Sleep(1000);
                                                                                                                                newSignature = MediaEncrypt.encrypt(resourcePath);
                                                                                                                            }
                                                                                                                            catch
                                                                                                                            {
                                                                                                                                try
                                                                                                                                {
                                                                                                                                    Thread.Sleep(1000);
                                                                                                                                    newSignature = MediaEncrypt.encrypt(resourcePath);
                                                                                                                                }
                                                                                                                                catch (Exception ex)
                                                                                                                                {
                                                                                                                                    WriteErrLog("error", ex);
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        // The file is moved only when the new name is free.
                                                                                                                        // sw5159Size is always read from the new name after
                                                                                                                        // a 10 ms pause.
                                                                                                                        FileInfo resourceFile = new FileInfo(resourcePath);
                                                                                                                        if (!File.Exists(videoFolder + newSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value)))
                                                                                                                        {
                                                                                                                            resourceFile.MoveTo(videoFolder + newSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value));
                                                                                                                        }
                                                                                                                        resourceNode.Attributes["sw110Signature"].Value = newSignature;
                                                                                                                        Thread.Sleep(10);
                                                                                                                        if (landscapeVideo)
                                                                                                                        {
                                                                                                                            resourceNode.Attributes["sw5159Signature"].Value = newSignature;
                                                                                                                        }
                                                                                                                        resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(videoFolder + newSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value)).ToString();
                                                                                                                        signatureMap.Add(oldSignature);
                                                                                                                        signatureMap.Add(newSignature);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // A later resource naming the same clip finds it already
                                                                                                                        // renamed and takes what the first one got.
                                                                                                                        try
                                                                                                                        {
                                                                                                                            newSignature = signatureMap[signatureMap.IndexOf(oldSignature) + 1];
                                                                                                                            resourceNode.Attributes["sw110Signature"].Value = newSignature;
                                                                                                                            if (landscapeVideo)
                                                                                                                            {
                                                                                                                                resourceNode.Attributes["sw5159Signature"].Value = newSignature;
                                                                                                                            }
                                                                                                                            resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(videoFolder + newSignature + "." + Utilities.GetFileExtension(resourceNode.Attributes["name"].Value)).ToString();
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                // In publish mode every Video area resource, whether
                                                                                                                // image, package or video, gets its fid from the
                                                                                                                // Media row with its sw110Signature, and a row with
                                                                                                                // RefCount 1 is inserted when none exists. For
                                                                                                                // packages the loop above already made the row, so
                                                                                                                // this lookup finds it.
                                                                                                                if (bePublish)
                                                                                                                {
                                                                                                                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                                                    {
                                                                                                                        connection.Open();
                                                                                                                        SQLiteCommand command = connection.CreateCommand();
                                                                                                                        command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                        command.Parameters.AddWithValue("@Sig", resourceNode.Attributes["sw110Signature"].Value);
                                                                                                                        SQLiteDataReader reader = command.ExecuteReader();
                                                                                                                        bool found = false;
                                                                                                                        while (reader.Read())
                                                                                                                        {
                                                                                                                            resourceNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                                                                            found = true;
                                                                                                                        }
                                                                                                                        reader.Close();
                                                                                                                        reader.Dispose();
                                                                                                                        if (!found)
                                                                                                                        {
                                                                                                                            string sig5159 = resourceNode.Attributes["sw5159Signature"].Value;
                                                                                                                            string sig = resourceNode.Attributes["sw110Signature"].Value;
                                                                                                                            string suffix = resourceNode.Attributes["name"].Value;
                                                                                                                            suffix = suffix.Substring(suffix.LastIndexOf("."));
                                                                                                                            string mediaPath = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig + suffix;
                                                                                                                            string mediaPath5159 = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig5159 + suffix;
                                                                                                                            DateTime now = DateTime.Now;
                                                                                                                            string lastModify = now.ToString();
                                                                                                                            command.Parameters.Clear();
                                                                                                                            command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                                                                                                                            command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                            command.Parameters.AddWithValue("@Sig5159", sig5159);
                                                                                                                            command.Parameters.AddWithValue("@Path", mediaPath);
                                                                                                                            command.Parameters.AddWithValue("@Path5159", mediaPath5159);
                                                                                                                            command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                                            command.Parameters.AddWithValue("@RefCount", 1);
                                                                                                                            command.ExecuteNonQuery();
                                                                                                                            command.Parameters.Clear();
                                                                                                                            command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                            command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                            SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                                                            while (fidReader.Read())
                                                                                                                            {
                                                                                                                                resourceNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                                                            }
                                                                                                                            fidReader.Close();
                                                                                                                            fidReader.Dispose();
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        continue;
                                                                                                    }
                                                                                                    // Logo resources are renamed from LOGO to the
                                                                                                    // content signature of their BMP, as videos are.
                                                                                                    // Unlike the video area, there is no signatureMap
                                                                                                    // fallback for a file that is not found.
                                                                                                    if (areaNode.Name.Equals("AreaList") && areaNode.Attributes["name"].Value.Equals("Logo"))
                                                                                                    {
                                                                                                        foreach (XmlNode logoNode in areaNode.ChildNodes)
                                                                                                        {
                                                                                                            if (logoNode.Name.Equals("Resource"))
                                                                                                            {
                                                                                                                string oldLogoSignature = logoNode.Attributes["sw110Signature"].Value;
                                                                                                                string logoResourcePath = logoFolder + oldLogoSignature + ".bmp";
                                                                                                                string newLogoSignature = MediaEncrypt.encrypt(logoResourcePath);
                                                                                                                FileInfo logoFile = new FileInfo(logoResourcePath);
                                                                                                                if (!File.Exists(logoFolder + newLogoSignature + ".bmp"))
                                                                                                                {
                                                                                                                    logoFile.MoveTo(logoFolder + newLogoSignature + ".bmp");
                                                                                                                }
                                                                                                                logoNode.Attributes["sw110Signature"].Value = newLogoSignature;
                                                                                                                if (bePublish)
                                                                                                                {
                                                                                                                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                                                    {
                                                                                                                        connection.Open();
                                                                                                                        SQLiteCommand command = connection.CreateCommand();
                                                                                                                        command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                        command.Parameters.AddWithValue("@Sig", logoNode.Attributes["sw110Signature"].Value);
                                                                                                                        // A row that has this signature already is updated with these values instead of
                                                                                                                        // getting a second row.
                                                                                                                        bool found = false;
                                                                                                                        SQLiteDataReader reader = command.ExecuteReader();
                                                                                                                        while (reader.Read())
                                                                                                                        {
                                                                                                                            logoNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                                                                            found = true;
                                                                                                                        }
                                                                                                                        reader.Close();
                                                                                                                        reader.Dispose();
                                                                                                                        // Path is built with .bmp, while Path5159 takes the
                                                                                                                        // extension from the resource name. The same
                                                                                                                        // parameter set serves both the insert and the
                                                                                                                        // update that replaces it when a row was found.
                                                                                                                        string sig5159 = logoNode.Attributes["sw5159Signature"].Value;
                                                                                                                        string sig = logoNode.Attributes["sw110Signature"].Value;
                                                                                                                        string suffix = logoNode.Attributes["name"].Value;
                                                                                                                        suffix = suffix.Substring(suffix.LastIndexOf("."));
                                                                                                                        string mediaPath = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig + ".bmp";
                                                                                                                        string mediaPath5159 = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig5159 + suffix;
                                                                                                                        DateTime now = DateTime.Now;
                                                                                                                        string lastModify = now.ToString();
                                                                                                                        command.Parameters.Clear();
                                                                                                                        command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                                                                                                                        command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                        command.Parameters.AddWithValue("@Sig5159", sig5159);
                                                                                                                        command.Parameters.AddWithValue("@Path", mediaPath);
                                                                                                                        command.Parameters.AddWithValue("@Path5159", mediaPath5159);
                                                                                                                        command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                                        command.Parameters.AddWithValue("@RefCount", 1);
                                                                                                                        if (found)
                                                                                                                        {
                                                                                                                            command.CommandText = "update Media set Sig5159=@Sig5159,Path=@Path,Path5159=@Path5159,LastModify=@LastModify where Sig=@Sig";
                                                                                                                        }
                                                                                                                        command.ExecuteNonQuery();
                                                                                                                        command.Parameters.Clear();
                                                                                                                        command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                        command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                        SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                                                        while (fidReader.Read())
                                                                                                                        {
                                                                                                                            logoNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                                                        }
                                                                                                                        fidReader.Close();
                                                                                                                        fidReader.Dispose();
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
                                                                                // The playlist is saved in place with its new
                                                                                // resource signatures and then signed as a whole.
                                                                                // plsCopyPath is its signature name in MEDIA, used
                                                                                // in publish mode.
                                                                                plsDocument.Save(plsPath);
                                                                                string plsSignature = MediaEncrypt.encrypt(plsPath);
                                                                                string plsCopyPath = mediaFolder + plsSignature + ".pls";
                                                                                // Outside publish mode the schedule keeps pointing
                                                                                // at the playlist's old name. Encrpty gets the
                                                                                // target under the old signature, the pls extension,
                                                                                // and the saved playlist as its one source.
                                                                                if (!bePublish)
                                                                                {
                                                                                    gplPlayLists.Add(plsPath);
                                                                                    Encrpty(plsTarget, plsExtension, plsList);
                                                                                }
                                                                                else
                                                                                {
                                                                                    signatureNode.InnerText = plsSignature;
                                                                                    programmeNode.Attributes["name"].Value = plsSignature + ".pls";
                                                                                    // In publish mode the Signature text and Programme
                                                                                    // name take the new signature. The playlist is
                                                                                    // copied into MEDIA under that name, and its Media
                                                                                    // row is inserted or has its Path and LastModify
                                                                                    // updated.
                                                                                    File.Copy(plsPath, plsCopyPath, true);
                                                                                    string existingFid = "";
                                                                                    if (bePublish)
                                                                                    {
                                                                                        using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                        {
                                                                                            connection.Open();
                                                                                            SQLiteCommand command = connection.CreateCommand();
                                                                                            command.CommandText = "select fid from Media where Sig=@Sig";
                                                                                            command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                            SQLiteDataReader reader = command.ExecuteReader();
                                                                                            while (reader.Read())
                                                                                            {
                                                                                                existingFid = reader.GetValue(0).ToString();
                                                                                            }
                                                                                            reader.Close();
                                                                                            reader.Dispose();
                                                                                            DateTime now = DateTime.Now;
                                                                                            string lastModify = now.ToString();
                                                                                            command.Parameters.Clear();
                                                                                            if (existingFid == "")
                                                                                            {
                                                                                                command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                                                                                command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                                command.Parameters.AddWithValue("@Path", plsCopyPath);
                                                                                                command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                command.Parameters.AddWithValue("@RefCount", 1);
                                                                                                command.ExecuteNonQuery();
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                                                                                command.Parameters.AddWithValue("@Path", plsCopyPath);
                                                                                                command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                                command.ExecuteNonQuery();
                                                                                            }
                                                                                            command.Parameters.Clear();
                                                                                            command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                            command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                            SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                            while (fidReader.Read())
                                                                                            {
                                                                                                // id and fid both take the Media row's Fid. In
                                                                                                // publish mode the schedule thus refers to each
                                                                                                // playlist by its database key.
                                                                                                programmeNode.Attributes["id"].Value = fidReader.GetValue(0).ToString();
                                                                                                programmeNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                            }
                                                                                            fidReader.Close();
                                                                                            fidReader.Dispose();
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
                                                }
                                                schDocument.Save(schPath);
                                            }
                                            // The saved schedule is signed first, and the
                                            // signature is then appended as an XML comment, so the
                                            // signature covers the content before the comment. A
                                            // comment after the root element is still valid XML,
                                            // so the second pass can load this file again.
                                            string schSignature = MediaEncrypt.encrypt(schList[0]);
                                            scheduleSignature = schSignature;
                                            string signatureComment = "<!--" + schSignature + "-->";
                                            using (StreamWriter streamWriter = new StreamWriter(schList[0], true, Encoding.UTF8))
                                            {
                                                streamWriter.Write(signatureComment);
                                                streamWriter.Write("\n");
                                                streamWriter.Close();
                                            }
                                            // The publish folder is SCHEDULE plus the schedule's
                                            // signature. NewSW110SchPath and cfg_publish_folder
                                            // are set in both modes, but the folder is created
                                            // only in publish mode. The second pass reads
                                            // NewSW110SchPath to find this copy.
                                            string publishFolder = scheduleFolder + schSignature;
                                            if (!Directory.Exists(publishFolder) && bePublish)
                                            {
                                                Directory.CreateDirectory(publishFolder);
                                            }
                                            NewSW110SchPath = publishFolder + "\\PlayList.SCH";
                                            cfg_publish_folder = publishFolder;
                                            // Outside publish mode Encrpty writes the schedule to
                                            // MEDIA\PlayList.SCH. In publish mode the signed
                                            // schedule, comment included, is copied into its
                                            // signature folder.
                                            if (!bePublish)
                                            {
                                                Encrpty(targetSchPath, schExtension, schList);
                                            }
                                            else
                                            {
                                                File.Copy(schList[0], NewSW110SchPath, true);
                                            }
                                        }
                                    }
                                }
                                // Second schedule pass. The media named by each playlist is copied
                                // from its URL folder into this disk's folders, then the playlists
                                // and the schedule are signed again. Publish mode works on the
                                // first pass's copies, the SCHEDULE schedule and the MEDIA
                                // playlists. Otherwise it works on the source files.
                                if (File.Exists(gplPath) && !gplPath.StartsWith(mediaFolder) && Utilities.GetFileExtension(gplPath).ToUpper() == "GPL")
                                {
                                    string sourceFolder = Utilities.GetFilePath(gplPath);
                                    string[] sourceFiles = Array.ConvertAll(Directory.GetFiles(sourceFolder), f => f.Replace('/', '\\'));
                                    for (int i = 0; i < sourceFiles.Length; i++)
                                    {
                                        string sourcePath = sourceFiles[i];
                                        int nameStart = sourcePath.LastIndexOf("\\");
                                        string fileName = sourcePath.Substring(nameStart + 1);
                                        string schFolder = "";
                                        if (fileName == "PlayList.SCH")
                                        {
                                            if (bePublish)
                                            {
                                                // GetFilePath of NewSW110SchPath gives the first
                                                // pass's signature folder. In publish mode the
                                                // schedule is therefore read from that folder's
                                                // PlayList.SCH.
                                                schFolder = Utilities.GetFilePath(NewSW110SchPath) + "\\";
                                            }
                                            else
                                            {
                                                schFolder = mediaFolder;
                                            }
                                            string targetSchPath = schFolder + "PlayList.SCH";
                                            string schExtension = Utilities.GetFileExtension(targetSchPath);
                                            List<string> schList = new List<string>();
                                            // schList and the first entry of schFiles name the
                                            // schedule this pass signs. That is the source file
                                            // outside publish mode and the SCHEDULE copy in
                                            // publish mode.
                                            if (!bePublish)
                                            {
                                                schFiles.Add(sourcePath);
                                                schList.Add(sourcePath);
                                            }
                                            else
                                            {
                                                schFiles.Add(targetSchPath);
                                                schList.Add(targetSchPath);
                                            }
                                            XmlDocument schDocument = new XmlDocument();
                                            if (bePublish)
                                            {
                                                schDocument.Load(targetSchPath);
                                            }
                                            else
                                            {
                                                schDocument.Load(sourcePath);
                                            }
                                            foreach (XmlNode scheduleNode in schDocument.ChildNodes)
                                            {
                                                if (scheduleNode.Name.Equals("Schedule"))
                                                {
                                                    foreach (XmlNode programmeNode in scheduleNode.ChildNodes)
                                                    {
                                                        if (programmeNode.Name.Equals("Programme"))
                                                        {
                                                            SCH sch = new SCH();
                                                            sch.ProgramID = programmeNode.Attributes["id"].Value;
                                                            foreach (XmlNode signatureNode in programmeNode.ChildNodes)
                                                            {
                                                                if (signatureNode.Name.Equals("Signature"))
                                                                {
                                                                    // The playlist file is the Signature text plus .pls.
                                                                    // In publish mode the first pass set that text to
                                                                    // the signed copy in MEDIA, so that copy is read.
                                                                    // Otherwise the first pass left the text alone, and
                                                                    // the source playlist it saved in place is read.
                                                                    string plsName = signatureNode.InnerText.ToString() + ".pls";
                                                                    string sourcePlsFolder = Utilities.GetFilePath(sourcePath);
                                                                    sch.ProgramName = programmeNode.Attributes["name"].Value;
                                                                    sch.ProgramFid = programmeNode.Attributes["fid"].Value;
                                                                    string plsFolder = mediaFolder;
                                                                    // CreateDirectory returns without error when MEDIA
                                                                    // already exists.
                                                                    Directory.CreateDirectory(plsFolder);
                                                                    string plsPath;
                                                                    if (bePublish)
                                                                    {
                                                                        plsPath = plsFolder + "\\" + plsName;
                                                                    }
                                                                    else
                                                                    {
                                                                        plsPath = sourcePlsFolder + "\\" + plsName;
                                                                    }
                                                                    XmlDocument plsDocument = new XmlDocument();
                                                                    plsDocument.Load(plsPath);
                                                                    bool portrait = false;
                                                                    foreach (XmlNode posterNode in plsDocument.ChildNodes)
                                                                    {
                                                                        if (posterNode.Name.Equals("TorranoPoster"))
                                                                        {
                                                                            foreach (XmlNode plsProgrammeNode in posterNode.ChildNodes)
                                                                            {
                                                                                if (plsProgrammeNode.Name.Equals("Programme"))
                                                                                {
                                                                                    foreach (XmlNode areaNode in plsProgrammeNode.ChildNodes)
                                                                                    {
                                                                                        if (areaNode.Name.Equals("ScreenType"))
                                                                                        {
                                                                                            string screenHeight = areaNode.Attributes["height"].Value;
                                                                                            string screenWidth = areaNode.Attributes["width"].Value;
                                                                                            portrait = (int.Parse(screenHeight) > int.Parse(screenWidth));
                                                                                        }
                                                                                        // Every AreaList except Web has its resources
                                                                                        // copied. The ScreenType seen before it sets
                                                                                        // portrait, which decides whether non-image
                                                                                        // resources are copied at all.
                                                                                        if (areaNode.Name.Equals("AreaList") && !(areaNode.Attributes["name"].Value == "Web"))
                                                                                        {
                                                                                            foreach (XmlNode resourceNode in areaNode.ChildNodes)
                                                                                            {
                                                                                                if (resourceNode.Name.Equals("Resource"))
                                                                                                {
                                                                                                    string sourceFile = "";
                                                                                                    string sourceExtension = "";
                                                                                                    string targetFolder = "";
                                                                                                    string targetFile = "";
                                                                                                    string sourceUrl = "";
                                                                                                    // The source file is the URL text plus the resource
                                                                                                    // name. With several URL children the last one wins.
                                                                                                    // With none, the extension stays empty and the
                                                                                                    // resource falls to the non-image branch.
                                                                                                    foreach (XmlNode urlNode in resourceNode.ChildNodes)
                                                                                                    {
                                                                                                        if (urlNode.Name.Equals("URL"))
                                                                                                        {
                                                                                                            sourceUrl = urlNode.InnerText;
                                                                                                            sourceFile = urlNode.InnerText + "\\" + resourceNode.Attributes["name"].Value;
                                                                                                            sourceExtension = Utilities.GetFileExtension(sourceFile);
                                                                                                        }
                                                                                                    }
                                                                                                    // SWF resources are skipped in this pass. Images and
                                                                                                    // ZIP files go to LOGO, BG or IMAGE according to the
                                                                                                    // area name.
                                                                                                    if (!(sourceExtension.ToUpper() == "SWF"))
                                                                                                    {
                                                                                                        if (sourceExtension.ToUpper() == "JPG" || sourceExtension.ToUpper() == "JPEG" || sourceExtension.ToUpper() == "PNG" || sourceExtension.ToUpper() == "GIF" || sourceExtension.ToUpper() == "BMP" || sourceExtension.ToUpper() == "ZIP")
                                                                                                        {
                                                                                                            if (areaNode.Attributes["name"].Value == "Logo")
                                                                                                            {
                                                                                                                targetFolder = logoFolder + "\\";
                                                                                                            }
                                                                                                            else if (areaNode.Attributes["name"].Value == "Bg")
                                                                                                            {
                                                                                                                // A Bg resource is signed from its source. That
                                                                                                                // signature becomes sw5159Signature and names the
                                                                                                                // copy in BG. sw5159Size is then reset from the
                                                                                                                // source of any bgdCollection item with the same
                                                                                                                // FileName.
                                                                                                                targetFolder = bgFolder + "\\";
                                                                                                                if (!Directory.Exists(targetFolder))
                                                                                                                {
                                                                                                                    Directory.CreateDirectory(targetFolder);
                                                                                                                }
                                                                                                                string bgSignature = MediaEncrypt.encrypt(sourceFile);
                                                                                                                targetFile = targetFolder + bgSignature + "." + sourceExtension;
                                                                                                                resourceNode.Attributes["sw5159Signature"].Value = bgSignature;
                                                                                                                File.Copy(sourceFile, targetFile, true);
                                                                                                                resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(targetFile).ToString();
                                                                                                                singleWorker.ReportProgress(100000);
                                                                                                                progressValueGrown += progressValuePer;
                                                                                                                myWorker.ReportProgress(progressValueGrown);
                                                                                                                foreach (ScheduleItem bgScheduleItem in createCardParameter.ScheduleItems)
                                                                                                                {
                                                                                                                    foreach (MediaItem bgItem in bgScheduleItem.bgdCollection)
                                                                                                                    {
                                                                                                                        string bgName = resourceNode.Attributes["name"].Value.ToString();
                                                                                                                        if (bgItem.FileName == bgName)
                                                                                                                        {
                                                                                                                            long bgSize = Utilities.GetFileSize(sourceUrl + "\\" + bgName);
                                                                                                                            resourceNode.Attributes["sw5159Size"].Value = bgSize.ToString();
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            else if (!(areaNode.Attributes["name"].Value == "Touch"))
                                                                                                            {
                                                                                                                targetFolder = imageFolder + "\\";
                                                                                                            }
                                                                                                            if (!Directory.Exists(targetFolder))
                                                                                                            {
                                                                                                                Directory.CreateDirectory(targetFolder);
                                                                                                            }
                                                                                                            // Every image area then copies to the chosen folder
                                                                                                            // under the sw5159Signature the playlist holds, with
                                                                                                            // overwrite, and records the size of the copy.
                                                                                                            targetFile = targetFolder + resourceNode.Attributes["sw5159Signature"].Value + "." + sourceExtension;
                                                                                                            File.Copy(sourceFile, targetFile, true);
                                                                                                            resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(targetFile).ToString();
                                                                                                            singleWorker.ReportProgress(100000);
                                                                                                            progressValueGrown += progressValuePer;
                                                                                                            myWorker.ReportProgress(progressValueGrown);
                                                                                                            // This publish step only updates an existing Media
                                                                                                            // row found by sw110Signature. No row is inserted
                                                                                                            // here, so an image without a row keeps the fid it
                                                                                                            // had.
                                                                                                            if (bePublish)
                                                                                                            {
                                                                                                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                                                {
                                                                                                                    connection.Open();
                                                                                                                    SQLiteCommand command = connection.CreateCommand();
                                                                                                                    command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                    command.Parameters.AddWithValue("@Sig", resourceNode.Attributes["sw110Signature"].Value);
                                                                                                                    SQLiteDataReader reader = command.ExecuteReader();
                                                                                                                    while (reader.Read())
                                                                                                                    {
                                                                                                                        resourceNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                                                                    }
                                                                                                                    reader.Close();
                                                                                                                    reader.Dispose();
                                                                                                                    string sig5159 = resourceNode.Attributes["sw5159Signature"].Value;
                                                                                                                    string sig = resourceNode.Attributes["sw110Signature"].Value;
                                                                                                                    string suffix = resourceNode.Attributes["name"].Value;
                                                                                                                    suffix = suffix.Substring(suffix.LastIndexOf("."));
                                                                                                                    string mediaPath5159 = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig5159 + suffix;
                                                                                                                    DateTime now = DateTime.Now;
                                                                                                                    string lastModify = now.ToString();
                                                                                                                    command.Parameters.Clear();
                                                                                                                    command.CommandText = "update Media set Path5159=@Path5159,LastModify=@LastModify, Sig5159=@Sig5159  where Sig=@Sig";
                                                                                                                    command.Parameters.AddWithValue("@Path5159", mediaPath5159);
                                                                                                                    command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                                    command.Parameters.AddWithValue("@Sig5159", sig5159);
                                                                                                                    command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                    command.ExecuteNonQuery();
                                                                                                                    command.Parameters.Clear();
                                                                                                                    command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                    command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                    SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                                                    while (fidReader.Read())
                                                                                                                    {
                                                                                                                        resourceNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                                                    }
                                                                                                                    fidReader.Close();
                                                                                                                    fidReader.Dispose();
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Non-image resources are copied only for portrait
                                                                                                            // playlists. For landscape playlists, the first pass
                                                                                                            // already pointed sw5159Signature at the
                                                                                                            // sw110Signature file for the six convertible types.
                                                                                                            if (portrait)
                                                                                                            {
                                                                                                                targetFolder = videoFolder + "\\";
                                                                                                                if (!Directory.Exists(targetFolder))
                                                                                                                {
                                                                                                                    Directory.CreateDirectory(targetFolder);
                                                                                                                }
                                                                                                                // In portrait, WMV, RMVB and RM sources are
                                                                                                                // converted with GetCmdVideoText into VIDEO under
                                                                                                                // their source file name, then signed. The file is
                                                                                                                // renamed to that signature unless the name is
                                                                                                                // taken, and sw5159Signature and sw5159Size follow
                                                                                                                // the renamed file.
                                                                                                                if (sourceExtension.ToLower() == "wmv" || sourceExtension.ToLower().Equals("rmvb") || sourceExtension.ToLower().Equals("rm"))
                                                                                                                {
                                                                                                                    mediaBitrate = 0;
                                                                                                                    GetMediaInfo(sourceFile);
                                                                                                                    string convertedFile = videoFolder + Utilities.GetFileName(sourceFile);
                                                                                                                    string inputFile = sourceFile;
                                                                                                                    zoomMediaCommandText = GetCmdVideoText(inputFile, convertedFile);
                                                                                                                    timer = new System.Timers.Timer();
                                                                                                                    timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                                                                                                                    timer.Interval = 100.0;
                                                                                                                    timer.Enabled = true;
                                                                                                                    timer.Start();
                                                                                                                    ExeCommand(zoomMediaCommandText);
                                                                                                                    if (vCopyError)
                                                                                                                    {
                                                                                                                        throw new Exception();
                                                                                                                    }
                                                                                                                    timer.Dispose();
                                                                                                                    progressValueGrown += progressValuePer;
                                                                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                                                                    Thread.Sleep(200);
                                                                                                                    resourceNode.Attributes["sw5159Signature"].Value = MediaEncrypt.encrypt(convertedFile);
                                                                                                                    string renamedFile = videoFolder + resourceNode.Attributes["sw5159Signature"].Value + "." + sourceExtension;
                                                                                                                    if (!File.Exists(renamedFile))
                                                                                                                    {
                                                                                                                        File.Move(convertedFile, renamedFile);
                                                                                                                    }
                                                                                                                    resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(renamedFile).ToString();
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // Other portrait sources are copied through
                                                                                                                    // CopyFileWorker, after a 2 second pause, into VIDEO
                                                                                                                    // under the sw5159Signature the playlist already
                                                                                                                    // holds.
                                                                                                                    targetFile = targetFolder + resourceNode.Attributes["sw5159Signature"].Value + "." + sourceExtension;
                                                                                                                    CopyFileWorker copyFileWorker = new CopyFileWorker();
                                                                                                                    copyFileWorker.SourceFile = sourceFile;
                                                                                                                    copyFileWorker.AimFile = targetFile;
                                                                                                                    copyFileWorker.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                                                                    Thread.Sleep(2000);
                                                                                                                    copyFileWorker.CopyFile();
                                                                                                                    FileStream fileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                                                                    BinaryReader binaryReader = new BinaryReader(fileStream);
                                                                                                                    binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                                                                                                                    if (fileStream.Position > 0L)
                                                                                                                    {
                                                                                                                        fileStream.Position = 0L;
                                                                                                                    }
                                                                                                                    binaryReader.Close();
                                                                                                                    fileStream.Close();
                                                                                                                    progressValueGrown += progressValuePer;
                                                                                                                    myWorker.ReportProgress(progressValueGrown);
                                                                                                                    resourceNode.Attributes["sw5159Size"].Value = Utilities.GetFileSize(targetFile).ToString();
                                                                                                                }
                                                                                                            }
                                                                                                            // For every non-image, non-SWF resource, portrait or
                                                                                                            // not, publish mode inserts a Media row by
                                                                                                            // sw110Signature, or updates it when found. The
                                                                                                            // paths sit under FTPServer\MEDIA and are built from
                                                                                                            // both signatures and the extension of the name.
                                                                                                            if (bePublish)
                                                                                                            {
                                                                                                                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                                                                {
                                                                                                                    connection.Open();
                                                                                                                    SQLiteCommand command = connection.CreateCommand();
                                                                                                                    command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                    command.Parameters.AddWithValue("@Sig", resourceNode.Attributes["sw110Signature"].Value);
                                                                                                                    // A row that has this signature already is updated with these values instead of
                                                                                                                    // getting a second row.
                                                                                                                    bool found = false;
                                                                                                                    SQLiteDataReader reader = command.ExecuteReader();
                                                                                                                    while (reader.Read())
                                                                                                                    {
                                                                                                                        resourceNode.Attributes["fid"].Value = reader.GetValue(0).ToString();
                                                                                                                        found = true;
                                                                                                                    }
                                                                                                                    reader.Close();
                                                                                                                    reader.Dispose();
                                                                                                                    string sig5159 = resourceNode.Attributes["sw5159Signature"].Value;
                                                                                                                    string sig = resourceNode.Attributes["sw110Signature"].Value;
                                                                                                                    string suffix = resourceNode.Attributes["name"].Value;
                                                                                                                    suffix = suffix.Substring(suffix.LastIndexOf("."));
                                                                                                                    string mediaPath = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig + suffix;
                                                                                                                    string mediaPath5159 = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\MEDIA\\" + sig5159 + suffix;
                                                                                                                    DateTime now = DateTime.Now;
                                                                                                                    string lastModify = now.ToString();
                                                                                                                    command.Parameters.Clear();
                                                                                                                    command.CommandText = "insert into Media(Sig,Sig5159,Path,Path5159,LastModify,RefCount) values(@Sig,@Sig5159,@Path,@Path5159,@LastModify,@RefCount)";
                                                                                                                    command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                    command.Parameters.AddWithValue("@Sig5159", sig5159);
                                                                                                                    command.Parameters.AddWithValue("@Path", mediaPath);
                                                                                                                    command.Parameters.AddWithValue("@Path5159", mediaPath5159);
                                                                                                                    command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                                                    command.Parameters.AddWithValue("@RefCount", 1);
                                                                                                                    if (found)
                                                                                                                    {
                                                                                                                        command.CommandText = "update Media set Sig5159=@Sig5159,Path=@Path,Path5159=@Path5159,LastModify=@LastModify where Sig=@Sig";
                                                                                                                    }
                                                                                                                    command.ExecuteNonQuery();
                                                                                                                    command.Parameters.Clear();
                                                                                                                    command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                                                    command.Parameters.AddWithValue("@Sig", sig);
                                                                                                                    SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                                                    while (fidReader.Read())
                                                                                                                    {
                                                                                                                        resourceNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                                                    }
                                                                                                                    fidReader.Close();
                                                                                                                    fidReader.Dispose();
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
                                                                        }
                                                                    }
                                                                    // The saved playlist is rewritten with a line break
                                                                    // before each CDATA section and then signed. The
                                                                    // copy under that signature, in the playlist's own
                                                                    // folder, is added to schFiles for GetNewGpl.
                                                                    plsDocument.Save(plsPath);
                                                                    string plsText = File.ReadAllText(plsPath);
                                                                    plsText = plsText.Replace("<![CDATA", "\n<![CDATA");
                                                                    File.WriteAllText(plsPath, plsText);
                                                                    string plsSignature = MediaEncrypt.encrypt(plsPath);
                                                                    string signedPlsPath = Utilities.GetFilePath(plsPath) + "\\" + plsSignature + ".pls";
                                                                    File.Copy(plsPath, signedPlsPath, true);
                                                                    schFiles.Add(signedPlsPath);
                                                                    // Outside publish mode, any MEDIA file carrying the
                                                                    // playlist's current name is deleted. In publish
                                                                    // mode that name is plsPath itself, which lives in
                                                                    // MEDIA and is kept.
                                                                    string oldPlsCopy = mediaFolder + Utilities.GetFileName(plsPath);
                                                                    if (!bePublish && File.Exists(oldPlsCopy))
                                                                    {
                                                                        File.Delete(oldPlsCopy);
                                                                    }
                                                                    string plsTarget = mediaFolder + plsSignature + ".pls";
                                                                    string plsExtension = Utilities.GetFileExtension(plsPath);
                                                                    List<string> plsList = new List<string>();
                                                                    plsList.Add(plsPath);
                                                                    signatureNode.InnerText = plsSignature;
                                                                    programmeNode.Attributes["name"].Value = plsSignature + ".pls";
                                                                    // The Signature text and Programme name now point at
                                                                    // the new playlist signature. Outside publish mode
                                                                    // Encrpty writes the playlist to MEDIA under that
                                                                    // signature. In publish mode it is copied there and
                                                                    // recorded in Media, and the row's Fid becomes the
                                                                    // Programme's id and fid.
                                                                    if (!bePublish)
                                                                    {
                                                                        Encrpty(plsTarget, plsExtension, plsList);
                                                                    }
                                                                    else
                                                                    {
                                                                        signatureNode.InnerText = plsSignature;
                                                                        programmeNode.Attributes["name"].Value = plsSignature + ".pls";
                                                                        File.Copy(plsPath, plsTarget, true);
                                                                        // plsSize keeps the size of the last playlist
                                                                        // written.
                                                                        plsSize = Utilities.GetFileSize(plsTarget).ToString();
                                                                        string existingFid = "";
                                                                        if (bePublish)
                                                                        {
                                                                            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                                                                            {
                                                                                connection.Open();
                                                                                SQLiteCommand command = connection.CreateCommand();
                                                                                command.CommandText = "select fid from Media where Sig=@Sig";
                                                                                command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                SQLiteDataReader reader = command.ExecuteReader();
                                                                                while (reader.Read())
                                                                                {
                                                                                    existingFid = reader.GetValue(0).ToString();
                                                                                }
                                                                                reader.Close();
                                                                                reader.Dispose();
                                                                                DateTime now = DateTime.Now;
                                                                                string lastModify = now.ToString();
                                                                                command.Parameters.Clear();
                                                                                if (existingFid == "")
                                                                                {
                                                                                    command.CommandText = "insert into Media(Sig,Path,LastModify,RefCount) values(@Sig,@Path,@LastModify,@RefCount)";
                                                                                    command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                    command.Parameters.AddWithValue("@Path", plsTarget);
                                                                                    command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                    command.Parameters.AddWithValue("@RefCount", 1);
                                                                                    command.ExecuteNonQuery();
                                                                                }
                                                                                else
                                                                                {
                                                                                    command.CommandText = "update Media set Path=@Path,LastModify=@LastModify where Sig=@Sig";
                                                                                    command.Parameters.AddWithValue("@Path", plsTarget);
                                                                                    command.Parameters.AddWithValue("@LastModify", lastModify);
                                                                                    command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                    command.ExecuteNonQuery();
                                                                                }
                                                                                command.Parameters.Clear();
                                                                                command.CommandText = "select Fid from Media where Sig=@Sig";
                                                                                command.Parameters.AddWithValue("@Sig", plsSignature);
                                                                                SQLiteDataReader fidReader = command.ExecuteReader();
                                                                                while (fidReader.Read())
                                                                                {
                                                                                    programmeNode.Attributes["id"].Value = fidReader.GetValue(0).ToString();
                                                                                    programmeNode.Attributes["fid"].Value = fidReader.GetValue(0).ToString();
                                                                                }
                                                                                fidReader.Close();
                                                                                fidReader.Dispose();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The schedule is saved back to where it was read
                                                // from: the SCHEDULE copy in publish mode, or the
                                                // source file otherwise.
                                                if (bePublish)
                                                {
                                                    schDocument.Save(targetSchPath);
                                                }
                                                else
                                                {
                                                    schDocument.Save(sourcePath);
                                                }
                                            }
                                            // In publish mode every programme's Size is set to the
                                            // size of its playlist in MEDIA, the file its name names.
                                            if (bePublish)
                                            {
                                                XmlDocument sizeDocument = new XmlDocument();
                                                sizeDocument.Load(targetSchPath);
                                                foreach (XmlNode scheduleNode in sizeDocument.ChildNodes)
                                                {
                                                    if (scheduleNode.Name.Equals("Schedule"))
                                                    {
                                                        foreach (XmlNode programmeNode in scheduleNode.ChildNodes)
                                                        {
                                                            if (programmeNode.Name.Equals("Programme"))
                                                            {
                                                                foreach (XmlNode sizeNode in programmeNode.ChildNodes)
                                                                {
                                                                    if (sizeNode.Name.Equals("Size"))
                                                                    {
                                                                        // A Programme without a Size child is left
                                                                        // unchanged. The size is read from the playlist name
                                                                        // written in this pass.
                                                                        sizeNode.InnerText = Utilities.GetFileSize(mediaFolder + programmeNode.Attributes["name"].Value).ToString();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                sizeDocument.Save(targetSchPath);
                                            }
                                            // Signing and appending the comment follow the same
                                            // steps as the first pass, now on schFiles[0]. In
                                            // publish mode this new signature names a new SCHEDULE
                                            // subfolder, and that folder is what the terminals are
                                            // pointed at.
                                            string schSignature = MediaEncrypt.encrypt(schFiles[0]);
                                            scheduleSignature = schSignature;
                                            string signatureComment = "<!--" + schSignature + "-->";
                                            using (StreamWriter streamWriter = new StreamWriter(schFiles[0], true, Encoding.UTF8))
                                            {
                                                streamWriter.Write(signatureComment);
                                                streamWriter.Write("\n");
                                                streamWriter.Close();
                                            }
                                            string publishFolder = scheduleFolder + schSignature;
                                            if (!Directory.Exists(publishFolder) && bePublish)
                                            {
                                                Directory.CreateDirectory(publishFolder);
                                            }
                                            string publishSchPath = publishFolder + "\\PlayList.SCH";
                                            cfg_publish_folder = publishFolder;
                                            if (!bePublish)
                                            {
                                                Encrpty(targetSchPath, schExtension, schList);
                                            }
                                            else
                                            {
                                                // The first pass's copy is deleted, then its folder.
                                                // Directory.Delete without recursion throws if the
                                                // folder still holds other files, which would fail
                                                // the disk.
                                                File.Copy(schFiles[0], publishSchPath, true);
                                                string schFolderPath = Utilities.GetFilePath(schFiles[0]);
                                                File.Delete(schFiles[0]);
                                                Directory.Delete(schFolderPath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // gplFile is the last existing GPL in MediaFiles that is not in MEDIA, and
                        // stays empty when there is none. GetNewGpl receives it together with the
                        // schedule and every signed playlist in schFiles.
                        string gplFile = string.Empty;
                        foreach (string mediaFile in createCardParameter.MediaFiles)
                        {
                            if (File.Exists(mediaFile) && !mediaFile.StartsWith(mediaFolder) && Utilities.GetFileExtension(mediaFile).ToUpper() == "GPL")
                            {
                                gplFile = mediaFile;
                            }
                        }
                        GetNewGpl(gplFile, schFiles);
                        // Final copies, made after GetNewGpl: GPL and TXT files with progress
                        // reports, CFG files without. A BIN file first triggers a new ADPKey.BIN
                        // in m_BufferFolder, built from gplFile by AdpKey.CreateKey, before the
                        // BIN itself is copied into MEDIA.
                        foreach (string mediaFile in createCardParameter.MediaFiles)
                        {
                            if (File.Exists(mediaFile) && !mediaFile.StartsWith(mediaFolder))
                            {
                                if (Utilities.GetFileExtension(mediaFile).ToUpper() == "GPL" || Utilities.GetFileExtension(mediaFile).ToUpper() == "TXT")
                                {
                                    singleWorker.ReportProgress(0);
                                    File.Copy(mediaFile, mediaFolder + Utilities.GetFileName(mediaFile), true);
                                    singleWorker.ReportProgress(100000);
                                    progressValueGrown += progressValuePer;
                                    myWorker.ReportProgress(progressValueGrown);
                                }
                                else if (Utilities.GetFileExtension(mediaFile).ToUpper() == "CFG")
                                {
                                    File.Copy(mediaFile, mediaFolder + Utilities.GetFileName(mediaFile), true);
                                }
                                else if (Utilities.GetFileExtension(mediaFile) == "BIN")
                                {
                                    // BIN again matches only the exact upper-case text. Any
                                    // earlier key file is removed before CreateKey writes the new
                                    // one.
                                    string keyFile = m_BufferFolder + "ADPKey.BIN";
                                    if (File.Exists(keyFile))
                                    {
                                        File.Delete(keyFile);
                                    }
                                    AdpKey.CreateKey(gplFile, keyFile, AdKey);
                                    File.Copy(mediaFile, mediaFolder + Utilities.GetFileName(mediaFile), true);
                                }
                            }
                        }
                        // Only a disk that got through every step is listed as done. Publish mode
                        // lists no disk as done.
                        if (!bePublish)
                        {
                            doneDisks += disk;
                            doneDisks += ", ";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed disk is logged to the console and through WriteErrLog. Outside
                        // publish mode it is added to failedDisks. In publish mode it appears in
                        // no list.
                        Console.WriteLine(ex.ToString());
                        if (!bePublish)
                        {
                            failedDisks += disk;
                            failedDisks += ", ";
                        }
                        WriteErrLog("error", ex);
                    }
                }
                // Drops the final ", " from each list, so "E:\, F:\, " becomes "E:\, F:\". An
                // empty list stays empty.
                if (doneDisks.EndsWith(", "))
                {
                    doneDisks = doneDisks.Substring(0, doneDisks.Length - 2);
                }
                if (lowSpaceDisks.EndsWith(", "))
                {
                    lowSpaceDisks = lowSpaceDisks.Substring(0, lowSpaceDisks.Length - 2);
                }
                if (failedDisks.EndsWith(", "))
                {
                    failedDisks = failedDisks.Substring(0, failedDisks.Length - 2);
                }
                if (notReadyDisks.EndsWith(", "))
                {
                    notReadyDisks = notReadyDisks.Substring(0, notReadyDisks.Length - 2);
                }
            }
            // Callers read the four entries by position: done, not ready, low space, failed.
            result.Add(doneDisks);
            result.Add(notReadyDisks);
            result.Add(lowSpaceDisks);
            result.Add(failedDisks);
            Thread.Sleep(100);
            // TerminalType is cleared once all disks are done, whether or not any succeeded.
            TerminalType = "";
            // In publish mode every terminal in Utilities.terminalSNList is pointed at
            // StartupPath\FTPServer\SCHEDULE plus scheduleSignature, with one timestamp for both
            // modify columns. Its Download row gets mediaFileCount as Total and mediaCount as
            // MediaTotal. A null or empty list skips the updates, and an unknown serial updates no
            // row.
            if (bePublish)
            {
                Console.WriteLine("---------------------修改SCH的lastmodify-------------------------------------");
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Utilities.dataBasePath))
                {
                    connection.Open();
                    SQLiteCommand sqliteCmd = connection.CreateCommand();
                    if (Utilities.terminalSNList != null && 0 < Utilities.terminalSNList.Count)
                    {
                        string schedulePath = System.Windows.Forms.Application.StartupPath + "\\FTPServer\\SCHEDULE\\" + scheduleSignature;
                        DateTime now = DateTime.Now;
                        string lastModify = now.ToString();
                        foreach (string terminalSN in Utilities.terminalSNList)
                        {
                            sqliteCmd.Parameters.Clear();
                            // Terminal rows are matched on SN_MACHINE and Download rows on
                            // TerminalID, both by the same serial string. The parameters are
                            // cleared before each command reuses the one SQLiteCommand.
                            sqliteCmd.CommandText = "update Terminal set SchPath=@SchPath,SchLastModify=@SchLastModify,TimeConfigLastModify=@TimeConfigLastModify where SN_MACHINE=@SnMachine";
                            sqliteCmd.Parameters.AddWithValue("@SchPath", schedulePath);
                            sqliteCmd.Parameters.AddWithValue("@SchLastModify", lastModify);
                            sqliteCmd.Parameters.AddWithValue("@TimeConfigLastModify", lastModify);
                            sqliteCmd.Parameters.AddWithValue("@SnMachine", terminalSN);
                            sqliteCmd.ExecuteNonQuery();
                            sqliteCmd.Parameters.Clear();
                            sqliteCmd.CommandText = "update Download set Total=@Total,MediaTotal=@MediaTotal where TerminalID=@TerminalID";
                            sqliteCmd.Parameters.AddWithValue("@Total", mediaFileCount);
                            sqliteCmd.Parameters.AddWithValue("@MediaTotal", mediaCount);
                            sqliteCmd.Parameters.AddWithValue("@TerminalID", terminalSN);
                            sqliteCmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            Console.WriteLine(result.ToArray().ToString());
            return result;
        }
    }
}
