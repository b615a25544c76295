using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace SyriTor
{
    public class ClsCreateKEY
    {
        private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public string CreateKey(string sn)
        {
            string serial = "";
            string key = MD532Str(sn);
            if (key.Length == 32)
            {
                string md5HalfPre = key.Substring(0, 16);
                string md5HalfPost = key.Substring(24, 8);
                string temp = EncryptDES(md5HalfPre, md5HalfPost);
                serial = MD532Str(temp).Substring(0, 8).Replace("O", "0").Replace("I", "1").Replace("l", "1");
            }
            return serial;
        }

        public static string MD516Str(string sn)
        {
            string a = "torrano";
            try
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                string s = System.BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(sn)), 4, 8);
                s = s.Replace("-", "");
                a = s;
                md5.Clear();
            }
            catch 
            {
                a = sn;
            }
            return a;
        }

        public static string MD532Str(string sn)
        {
            string a = "";
            try
            {
                byte[] HashKey = Encoding.Default.GetBytes(sn);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] Result = md5.ComputeHash(HashKey);

                string s = System.BitConverter.ToString(Result).Replace("-", "");
                a = s;
                md5.Clear();
            }
            catch 
            {
                a = sn;
            }
            return a;
        }

        public static string EncryptDES(string encryptString, string encryptKey)
        {
            try
            {
                byte[] bkey = System.Text.Encoding.UTF8.GetBytes(encryptKey);
                byte[] bsec = Keys;
                byte[] bst = System.Text.Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(bkey, bsec), CryptoStreamMode.Write);
                cs.Write(bst, 0, bst.Length);
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }
    }
}
