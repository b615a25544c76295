using System;
using System.IO;
using System.Security.Cryptography;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// Content signatures of media files, used as their file names and as Media.Sig.
    /// </summary>
    public static class MediaEncrypt
    {
        /// <summary>
        /// chunked signature of the file, the same value a package writes for it
        /// </summary>
        public static string encrypt(string path)
        {
            long readSize = 8192;
            return CompressAdPlayListPackage.GetFileSignature(path, ref readSize);
        }

        /// <summary>
        /// MD5 of the whole file as 32 hex digits
        /// </summary>
        public static string encryptFull(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            }
        }
    }
}
