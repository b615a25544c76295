using System;
using System.Text;
using System.Security.Cryptography;

namespace SyriTor {
    class MakeFileHeader {
        string m_sourceFile;        // 源文件名称
        byte[] m_fileHeader;        // 文件头简要信息
        byte[] m_signature;         // 文件签名

        class FileHeader {
            private const int CONST_FILE_HEADER_SIZE = 53;

            private string m_Id;
            private uint m_Version;
            private string m_Copyright;
            byte[] m_Signature;
            private uint m_FileSize;

            #region Properties...
            internal string Id {
                get {
                    return this.m_Id;
                }
            }
            internal uint Version {
                get {
                    return this.m_Version;
                }
            }
            internal uint FileSize {
                get {
                    return this.m_FileSize;
                }
                set {
                    this.m_FileSize = value;
                }
            }
            internal string Copyright {
                get {
                    return this.m_Copyright;
                }
            }
            internal byte[] Signature {
                get {
                    return this.m_Signature;
                }
            }
            #endregion

            public FileHeader(byte[] sig, uint dataSize) {
                this.m_Id = "%SyriTor";
                this.m_Copyright = "SyriTor by TORRANO";

                this.m_FileSize = dataSize;
                this.m_Signature = sig;
            }


            public byte[] GetByteArray() {
                byte[] retByte = new byte[CONST_FILE_HEADER_SIZE]; // 此版本的文件头大小
                int i = 0;

                byte[] convBuff = Encoding.UTF8.GetBytes(this.m_Id);
                foreach (byte c in convBuff) {
                    retByte[i++] = c;
                }

                // The version is the constant 65536; reading BitConverter's bytes from index 3
                // down stores it big-endian, as 00 01 00 00, on a little-endian machine.
                convBuff = BitConverter.GetBytes(65536);
                for (int j = 3; j >= 0; j--) {
                    retByte[i++] = convBuff[j];
                }

                // The size is written big-endian the same way; for example, 300 becomes 00 00 01
                // 2C.
                convBuff = BitConverter.GetBytes(this.m_FileSize);
                for (int j = 3; j >= 0; j--) {
                    retByte[i++] = convBuff[j];
                }

                convBuff = Encoding.UTF8.GetBytes(this.m_Copyright);
                foreach (byte c in convBuff) {
                    retByte[i++] = c;
                }
                retByte[i++] = (byte)0;

                convBuff = this.m_Signature;
                foreach (byte c in convBuff) {
                    retByte[i++] = c;
                }

                return retByte;
            }
        }

        #region Properties...

        public byte[] OutFileHeader {
            get {
                return m_fileHeader;
            }
        }

        public byte[] SIG {
            get {
                return m_signature;
            }
        }
        #endregion


        public MakeFileHeader(string sourceFile) {
            m_sourceFile = sourceFile;

            // The size field receives the character count of the sourceFile string, e.g. 12 for a
            // 12-character path.
            FileHeader fileHead = new FileHeader(this.GetFileSignature(),
                (uint)m_sourceFile.Length);

            m_fileHeader = fileHead.GetByteArray();
        }

        /// <summary> 
        /// 得到文件签名 
        /// </summary> 
        /// <returns></returns> 
        public byte[] GetFileSignature() {
            byte[] tmpSig = new byte[16];

            string md5;
            try {
                MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                // Hashes the string's bytes in the system default code page. ToString with offset
                // 4 and length 8 keeps hash bytes 4 to 11 as dash-separated hex, and dropping the
                // dashes leaves 16 hex characters, which become the 16 signature bytes.
                string strRe = BitConverter.ToString(md5Provider.ComputeHash(System.Text.Encoding.Default.GetBytes(m_sourceFile)), 4, 8);
                strRe = strRe.Replace("-", "");
                md5 = strRe;
                md5Provider.Clear();
            } catch {
                // On any hashing exception the raw string becomes the signature, so its length
                // then follows the string instead of being 16.
                md5 = m_sourceFile;
            }

            tmpSig = System.Text.Encoding.UTF8.GetBytes(md5);

            m_signature = tmpSig;
            return tmpSig; // 返回16字节签名数据 
        }
    }
}
