using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace SyriTor.PackageCore
{
    public sealed partial class AdPlayListCard3
    {
        /// <summary>
        /// true: publish into the FTPServer folder and the database; false: save to USB/SD cards
        /// </summary>
        public static bool bePublish = false;
        /// <summary>
        /// player model of the run, such as "SW110"; cleared when CreateCard ends
        /// </summary>
        public static string TerminalType = "";
        /// <summary>
        /// workers of the running CreateCard: overall and per-file progress, both 0..100000
        /// </summary>
        private BackgroundWorker myWorker;
        private BackgroundWorker singleWorker;
        /// <summary>
        /// key text mixed into ADPKey.BIN; its value is not part of this source
        /// </summary>
        private static string AdKey = string.Empty;

        private static long MAX_FILE_SIGNATURE_SIZE = CompressAdPlayListPackage.MAX_FILE_SIGNATURE_SIZE;

        private byte[] GetFileSignature(byte[] buffer, bool isFull)
        {
            return CompressAdPlayListPackage.GetFileSignature(buffer, isFull);
        }

        private byte[] GetPasswordArray(uint random)
        {
            return CompressAdPlayListPackage.GetPasswordArray(random);
        }

        /// <summary>
        /// Creates the card's folders SYSTEM\, SCHEDULE\ and MEDIA\ with VIDEO, IMAGE, YUV, LOGO,
        /// BG and IMP\IMAGE, IMP\AUDIO under disk, the card's root as listed in the parameter
        /// (such as "E:\").
        /// </summary>
        /// <returns>whether the drive is ready</returns>
        private bool PrepareRemovableDisk(DriveInfo driver, CreateCardParameter para, string disk)
        {
            bool result = driver.IsReady;
            if (result)
            {
                string[] folders = { "SYSTEM", "SCHEDULE", "MEDIA\\VIDEO", "MEDIA\\IMAGE", "MEDIA\\YUV", "MEDIA\\LOGO", "MEDIA\\BG", "MEDIA\\IMP\\IMAGE", "MEDIA\\IMP\\AUDIO" };
                foreach (string folder in folders)
                {
                    Directory.CreateDirectory(disk + folder);
                }
            }
            return result;
        }

        /// <summary>
        /// writes files into the package target, its type taken from target's extension
        /// </summary>
        private void GetNewGpl(string target, List<string> files)
        {
            if (!string.IsNullOrEmpty(target))
            {
                Encrpty(target, Utilities.GetFileExtension(target), files);
            }
        }

        /// <summary>
        /// writes files into the encrypted package target of type ext (sch, pls, gpl, cfg)
        /// </summary>
        private void Encrpty(string target, string ext, List<string> files)
        {
            new MediaCard(null, false).SaveFiles(files, target, ext);
        }

        /// <summary>
        /// re-packs an unpacked IMP package the same way issDoCompress re-packs an ISS package
        /// </summary>
        private bool impDoCompress(string m_PackageFile, List<string> fileList, string impFile)
        {
            return issDoCompress(m_PackageFile, fileList, impFile);
        }
    }
}
