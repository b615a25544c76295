// Stand-in for the maker's ChannelWe.AdPlayListEditor.Blowfish (not to be had): the cipher is
// BouncyCastle's Blowfish engine; a string is encrypted as its UTF-8 bytes in ECB mode with PKCS#7
// padding and handed back as Base64 (one line, so it fits Config\Server.txt and the registry).
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace ChannelWe.AdPlayListEditor
{
    public class Blowfish
    {
        private readonly byte[] key;

        public Blowfish(string key)
        {
            this.key = Encoding.UTF8.GetBytes(key);
        }

        public string EncryptString(string plainText)
        {
            return Convert.ToBase64String(Run(true, Encoding.UTF8.GetBytes(plainText)));
        }

        /// <summary>Returns null when the text is not something EncryptString made with this key.</summary>
        public string DecryptString(string cipherText)
        {
            try
            {
                return Encoding.UTF8.GetString(Run(false, Convert.FromBase64String(cipherText)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private byte[] Run(bool encrypt, byte[] input)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
            cipher.Init(encrypt, new KeyParameter(key));
            return cipher.DoFinal(input);
        }
    }
}
