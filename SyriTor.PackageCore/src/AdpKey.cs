using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// Key file that ties a card to its playlist.
    /// </summary>
    internal static class AdpKey
    {
        /// <summary>
        /// writes keyFile: the MD5 of the GPL's bytes followed by adKey's UTF-8 bytes
        /// </summary>
        internal static void CreateKey(string gpl, string keyFile, string adKey)
        {
            List<byte> data = new List<byte>(File.ReadAllBytes(gpl));
            data.AddRange(Encoding.UTF8.GetBytes(adKey));
            using (MD5 md5 = MD5.Create())
            {
                File.WriteAllBytes(keyFile, md5.ComputeHash(data.ToArray()));
            }
        }
    }
}
