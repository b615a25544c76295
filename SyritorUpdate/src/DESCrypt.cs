/*
 * Encrypts or decrypts one string, held since construction, with DES in ECB mode and PKCS7
 * padding. EnCrypt turns UTF-8 text into Base64 ciphertext, and DeCrypt turns Base64 back into
 * UTF-8 text. The key array is held by reference, so calling InitKey first also changes the
 * caller's array. Both directions return the input unchanged when any step throws, so a result
 * equal to the input may mean failure.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SyritorUpdate
{
    class DESCrypt
    {
        /// <summary>
        /// Passed as the IV to both CreateEncryptor and CreateDecryptor; ECB mode chains no blocks,
        /// so its contents do not change the output.
        /// </summary>
        byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private string m_sourceFile;
        private byte[] m_key;

        public DESCrypt(string sourceFile, byte[] key)
        {
            m_sourceFile = sourceFile;
            m_key = key;
        }

        public void InitKey()
        {
            // Only a 16-byte key is changed: each of the first 8 bytes is XORed with the byte 8
            // places later, e.g. 0x0F and 0xF0 give 0xFF, and the array keeps its 16-byte length.
            if (m_key.Length == 16)
            {
                for (int i = 0; i < 8; i++)
                {
                    m_key[i] = (Byte)(m_key[i] ^ m_key[8 + i]);
                }
            }
        }

        public string EnCrypt()
        {
            return EncryptDES(m_sourceFile, m_key);
        }

        public string DeCrypt()
        {
            return DecryptDES(m_sourceFile, m_key);
        }

        #region DES加密方式

        private string EncryptDES(string encryptString, byte[] encryptKey)
        {
            try
            {
                byte[] rgbKey = encryptKey;
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                dCSP.Mode = CipherMode.ECB;
                dCSP.Padding = PaddingMode.PKCS7;
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the last padded block, which mStream would otherwise
                // lack; a 5-byte input pads to 8 bytes, which Base64 encodes as 12 characters.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }

        private string DecryptDES(string decryptString, byte[] decryptKey)
        {
            try
            {
                byte[] rgbKey = decryptKey;
                byte[] rgbIV = Keys;
                // Input that is not Base64 throws FormatException here and comes back unchanged
                // through the catch.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                DCSP.Mode = CipherMode.ECB;
                DCSP.Padding = PaddingMode.PKCS7;
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }
        #endregion
    }
}
