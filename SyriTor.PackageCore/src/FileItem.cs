using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// FileItem
    /// </summary>
    /// <remarks>
    /// 
    /// 00BB          文件序号
    /// BBBB          文件类型
    /// BBBB BB       文件名长度
    /// BBBB BBBB     文件名偏移
    /// BBBB BBBB     文件长度
    /// BBBB BBBB     文件偏移
    /// BBBB BBBB     文件签名
    /// BBBB BBBB     文件签名
    /// BBBB BBBB     文件签名
    /// BBBB BBBB     文件签名
    ///  
    /// </remarks>

    internal class FileItem
    {
        internal static uint SIZE = 32;
        private ushort m_Index;
        private byte m_Type;
        private byte m_NameLength;
        private uint m_NameOffset;
        private uint m_FileSize;
        private uint m_FileOffset;
        private byte[] m_Signature;
        private byte[] m_NameByteArray;


        #region Properties

        internal ushort Index
        {
            get { return m_Index; }
        }

        /// <summary>
        /// File Type
        /// 0x00000000:					    Reserved
        /// 0x00000001:						The Part of International Standard
        /// 0x00000002:						Standard
        /// 0x00000003:						Standard And Encrypted
        /// 0x00000004:						XML
        /// 0x00000005:						Image
        /// 0x00000006:						Music
        /// 0x00000007:						HTML
        /// 0x00000008:						Text
        /// 0x00000009:	                    Video
        /// </summary>
        /// <returns>File type</returns>
        internal byte Type
        {
            get { return m_Type; }
        }

        /// <summary>
        /// File name length by bytes
        /// </summary>
        /// <returns>Byte Count</returns>
        internal byte NameLength
        {
            get { return m_NameLength; }
        }

        /// <summary>
        /// The offset between the file name and the file table start.
        /// </summary>
        internal uint NameOffset
        {
            get { return m_NameOffset; }
            set { m_NameOffset = value; }
        }

        internal uint FileOffset
        {
            set { m_FileOffset = value; }
            get { return m_FileOffset; }
        }

        internal uint FileSize
        {
            get { return m_FileSize; }
        }

        /// <summary>
        /// The MD5 of the file
        /// </summary>
        internal byte[] Signature
        {
            get { return m_Signature; }
            set { m_Signature = value; }
        }

        internal byte[] NameByteArray
        {
            get { return m_NameByteArray; }
            set { m_NameByteArray = value; }
        }

        internal string Name
        {
            get
            {
                if ((m_NameByteArray == null) || (m_NameByteArray.Length == 0))
                {
                    return string.Empty;
                }
                int j = 0;
                foreach (byte b in m_NameByteArray)
                {
                    if (b == 0)
                    {
                        break;
                    }
                    j++;
                }
                return Encoding.UTF8.GetString(m_NameByteArray, 0, j);
            }
        }
        #endregion

        #region Methods of Instatiation And Disposing

        internal FileItem(ushort index, string file)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                string ext = Utilities.GetFileExtension(file).ToLower();
                string f = Utilities.GetFileName(file);
                m_NameByteArray = Encoding.UTF8.GetBytes(f);
                m_Index = index;
                m_NameLength = (byte)(m_NameByteArray.Length);
                m_NameOffset = 0;
                m_FileSize = (uint)fi.Length;
                m_FileOffset = 0;
                if (ext == "iss" || ext == "iis")
                {
                    m_Signature = GetFileSignature(file);
                }
                else
                {
                    m_Signature = new byte[16];
                }

                switch (ext.ToLower())
                {
                    case "imp":
                        m_Type = 0x01;
                        break;
                    case "iss":
                        m_Type = 0x02;
                        break;
                    case "iis":
                        m_Type = 0x03;
                        break;
                    case "xml":
                        m_Type = 0x04;
                        break;
                    case "jpg":
                    case "jpeg":
                        m_Type = 0x05;
                        break;
                    case "mp3":
                        m_Type = 0x06;
                        break;
                    case "html":
                    case "htm":
                        m_Type = 0x07;
                        break;
                    case "txt":
                        m_Type = 0x08;
                        break;
                    case "mpg":
                    case "mpeg":
                    case "avi":
                    case "divx":
                    case "vob":
                    case "mp4":
                        m_Type = 0x09;
                        break;
                    default:
                        m_Type = 0x00;
                        break;
                }
            }
        }

        private FileItem(byte[] source)
        {
            byte[] array = new byte[2];
            for (int i = 0; i < 2; ++i)
            {
                array[i] = source[1 - i];
            }
            m_Index = BitConverter.ToUInt16(array, 0);

            m_Type = source[2];
            m_NameLength = source[3];

            array = new byte[4];
            for (int i = 0; i < 4; ++i)
            {
                array[i] = source[7 - i];
            }
            m_NameOffset = BitConverter.ToUInt32(array, 0);

            array = new byte[4];
            for (int i = 0; i < 4; ++i)
            {
                array[i] = source[11 - i];
            }
            m_FileSize = BitConverter.ToUInt32(array, 0);

            array = new byte[4];
            for (int i = 0; i < 4; ++i)
            {
                array[i] = source[15 - i];
            }
            m_FileOffset = BitConverter.ToUInt32(array, 0);

            m_Signature = new byte[16];
            for (int i = 0; i < 16; ++i)
            {
                m_Signature[i] = source[i + 16];
            }
        }

        #endregion


        private byte[] GetFileSignature(string file)
        {
            byte[] array = new byte[16];
            return array;
        }

        #region Methods of Non-Statis Public

        internal byte[] GetByteArray()
        {
            byte[] array = new byte[SIZE];
            byte[] array2;

            int index = 0;
            array2 = BitConverter.GetBytes(m_Index);
            for (int i = 1; i >= 0; --i)
            {
                array[index++] = array2[i];
            }

            array[index++] = m_Type;
            array[index++] = m_NameLength;

            array2 = BitConverter.GetBytes(m_NameOffset);
            for (int i = 3; i >= 0; --i)
            {
                array[index++] = array2[i];
            }

            array2 = BitConverter.GetBytes(m_FileSize);
            for (int i = 3; i >= 0; --i)
            {
                array[index++] = array2[i];
            }

            array2 = BitConverter.GetBytes(m_FileOffset);
            for (int i = 3; i >= 0; --i)
            {
                array[index++] = array2[i];
            }

            for (int i = 0; i < 16; ++i)
            {
                array[index++] = 0;
            }

            return array;
        }

        internal static FileItem FromByteArray(byte[] source)
        {
            if ((source == null) || (source.Length != SIZE))
            {
                return null;
            }
            return new FileItem(source);
        }
        #endregion
    }
}
