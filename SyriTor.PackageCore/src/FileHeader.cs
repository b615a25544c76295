using System;
using System.Text;


namespace SyriTor.PackageCore
{
    /// <summary>
    /// Each id is four ASCII bytes, which is exactly the width the header reserves for the id at
    /// offset 0.
    /// </summary>
    internal static class NormalFileHeaderId
    {
        internal const string IMP = "%IMP";
        internal const string ISS = "%ISS";
        internal const string IIS = "%IIS";
        internal const string SCH = "%SCH";
        internal const string CFG = "%CFG";
        internal const string GPL = "%GPL";
        internal const string PLS = "%PLS";
    }


    internal class FileHeader
    {
        // Field
        private string m_Id;
        private uint m_Version;
        private uint m_FileSize;
        /// <summary>
        /// Occupies 32 bytes at offset 12 and is read back untrimmed. GetByteArray writes its UTF-8
        /// bytes with no padding, so the text must encode to exactly 32 bytes or every later field
        /// moves off its offset.
        /// </summary>
        private string m_Copyright;
        /// <summary>
        /// Stored in 8 bytes at offset 44. It is padded with spaces when written and trimmed when
        /// read, so "UTF-8" round-trips unchanged.
        /// </summary>
        private string m_Charset;
        private UInt16 m_FileCount;
        private UInt16 m_Reserve1;
        private UInt32 m_DataOffset;
        private UInt32 m_RandomNumber;
        private byte[] m_Signature;
        private UInt32 m_Reserve2;
        private UInt32 m_Reserve3;
        private byte[] m_FileTableChecksum;
        private byte[] m_FileHeaderChecksum;

        // Field
        internal static UInt32 SIZE = 96;

        internal string Id
        {
            get { return m_Id; }
        }

        // Property Version
        internal uint Version
        {
            get { return m_Version; }
        }



        // Property FileSize
        internal uint FileSize
        {
            get { return m_FileSize; }
            set { m_FileSize = value; }
        }

        // Property Copyright
        internal string Copyright
        {
            get { return m_Copyright; }
        }


        // Property Charset
        internal string Charset
        {
            get { return m_Charset; }
        }


        internal ushort FileCount
        {
            get { return m_FileCount; }
        }



        internal ushort Reserve1
        {
            get { return m_Reserve1; }
        }


        internal uint DataOffset
        {
            get { return m_DataOffset; }
            set { m_DataOffset = value; }
        }


        internal uint RandomNumber
        {
            get { return m_RandomNumber; }
        }


        internal byte[] Signature
        {
            get { return m_Signature; }
        }



        internal uint Reserve2
        {
            get { return m_Reserve2; }
        }



        internal uint Reserve3
        {
            get { return m_Reserve3; }
        }


        internal byte[] FileTableChecksum
        {
            get { return m_FileTableChecksum; }
        }

        internal byte[] FileHeaderChecksum
        {
            get { return m_FileHeaderChecksum; }
        }

        // Constructor
        internal FileHeader(string extension, UInt16 fileCount, bool isCard)
        {
            // Random.Next returns a non-negative int, so the cast to uint always gives a value
            // below 2^31.
            Random random = new Random();
            // Written big-endian as the bytes 00 01 00 00.
            m_Version = 0x00010000;
            m_FileSize = 0;
            m_Charset = "UTF-8";
            m_FileCount = fileCount;
            // The card flag affects only Reserve1. A value of 1 is written as bytes 01 00, and
            // 0xFFFF as FF FF.
            if (isCard)
                m_Reserve1 = 1;
            else
                m_Reserve1 = 0xFFFF;
            m_DataOffset = 0;
            m_RandomNumber = (uint)random.Next();
            m_Signature = new byte[16];
            m_Reserve2 = 0xFFFFFFFF;
            m_Reserve3 = 0xFFFFFFFF;
            m_FileTableChecksum = new byte[4];
            m_FileHeaderChecksum = new byte[4];
            switch (extension.ToLower())
            {
                case "imp":
                    m_Id = NormalFileHeaderId.IMP;
                    m_Copyright = "iPosterIMP,  Torrano 2012       ";
                    break;

                case "iss":
                    m_Id = NormalFileHeaderId.ISS;
                    m_Copyright = "iPosterISS,  Torrano 2012       ";
                    break;

                case "iis":
                    m_Id = NormalFileHeaderId.IIS;
                    m_Copyright = "iPosterIIS,Powered by Vexlo 2009";
                    break;

                case "sch":
                    m_Id = NormalFileHeaderId.SCH;
                    m_Copyright = "iPosterSCH,Powered by Vexlo 2009";
                    break;

                case "cfg":
                    m_Id = NormalFileHeaderId.CFG;
                    m_Copyright = "iPosterCFG,Powered by Vexlo 2009";
                    break;

                case "gpl":
                    m_Id = NormalFileHeaderId.GPL;
                    m_Copyright = "GVADPLSGPL,Powered by Vexlo 2009";
                    break;
                    
                case "xml":
                    m_Id = NormalFileHeaderId.GPL;
                    m_Copyright = "GVADPLSGPL,Powered by Vexlo 2009";
                    break;
                    

                case "pls":
                    m_Id = NormalFileHeaderId.PLS;
                    m_Copyright = "GVADPLSGPL,Powered by Vexlo 2009";
                    break;

                default:
                    break;

            }
            
        }

        internal FileHeader(string extension, UInt16 fileCount, uint version, string copyright)
            : this(extension, fileCount, false)
        {
            m_Version = version;
            m_Copyright = copyright;
        }

        // Constructor
        private FileHeader(byte[] source)
        {
            // Only reached through FromByteArray, which has already checked for exactly 96 bytes.
            // Each reversed copy into temp_I puts the big-endian bytes into the order BitConverter
            // expects on a little-endian machine. For example, bytes 00 01 00 00 at offset 4 give
            // a version of 0x00010000.
            m_Id = System.Text.Encoding.UTF8.GetString(source, 0, 4);
            byte[] temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[7 - i];
            m_Version = BitConverter.ToUInt32(temp_I, 0);
            temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[11 - i];
            m_FileSize = BitConverter.ToUInt32(temp_I, 0);
            m_Copyright = System.Text.Encoding.UTF8.GetString(source, 12, 32);
            m_Charset = System.Text.Encoding.UTF8.GetString(source, 44, 8).Trim(); //取出编码表信息
            // The file count sits at offsets 52 and 53, high byte first, so bytes 00 05 read as 5.
            temp_I = new byte[2];
            for (int i = 0; i < 2; i++)
                temp_I[i] = source[53 - i];
            m_FileCount = BitConverter.ToUInt16(temp_I, 0);
            temp_I = new byte[2];
            // Reserve1 is copied forward, not reversed, which matches GetByteArray writing it in
            // BitConverter's own byte order.
            for (int i = 0; i < 2; i++)
                temp_I[i] = source[54 + i];
            m_Reserve1 = BitConverter.ToUInt16(temp_I, 0);
            temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[59 - i];
            m_DataOffset = BitConverter.ToUInt32(temp_I, 0);
            temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[63 - i];
            m_RandomNumber = BitConverter.ToUInt32(temp_I, 0);
            m_Signature = new byte[16];
            for (int i = 0; i < 16; i++)
                m_Signature[i] = source[64 + i];
            temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[83 - i];
            m_Reserve2 = BitConverter.ToUInt32(temp_I, 0);
            temp_I = new byte[4];
            for (int i = 0; i < 4; i++)
                temp_I[i] = source[87 - i];
            m_Reserve3 = BitConverter.ToUInt32(temp_I, 0);
            m_FileTableChecksum = new byte[4];
            for (int i = 0; i < 4; i++)
                m_FileTableChecksum[i] = source[88 + i];
            m_FileHeaderChecksum = new byte[4];
            for (int i = 0; i < 4; i++)
                m_FileHeaderChecksum[i] = source[92 + i];
        }

        // Convert
        internal byte[] GetByteArray()
        {
            // Fills the array in field order using a running index. A field longer than its slot
            // shifts everything after it, and writing past byte 96 throws
            // IndexOutOfRangeException.
            byte[] result = new byte[SIZE];
            int indexOfByteArray = 0;
            byte[] byteArray = Encoding.UTF8.GetBytes(m_Id);
            foreach (byte byteItem in byteArray)
                result[indexOfByteArray++] = byteItem;
            byteArray = BitConverter.GetBytes(m_Version);
            // Reverses BitConverter's little-endian output to make it big-endian. For example, a
            // FileSize of 1000 (0x3E8) becomes 00 00 03 E8.
            for (int i = 3; i >= 0; i--)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = BitConverter.GetBytes(m_FileSize);
            for (int i = 3; i >= 0; i--)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = Encoding.UTF8.GetBytes(m_Copyright);
            foreach (byte byteItem in byteArray)
                result[indexOfByteArray++] = byteItem;

            //存储编码信息
            byteArray = Encoding.UTF8.GetBytes(m_Charset);
            foreach (byte byteItem in byteArray)
                result[indexOfByteArray++] = byteItem;
            // Pads the charset to 8 bytes with 0x20, so "UTF-8" takes 5 bytes plus 3 spaces. A
            // charset longer than 8 bytes is not cut, so it shifts every later field.
            for (int temp = byteArray.Length; temp < 8; temp++)
                result[indexOfByteArray++] = 0x20;
            
            byteArray = BitConverter.GetBytes(m_FileCount);
            for (int i = 1; i >= 0; i--)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = BitConverter.GetBytes(m_Reserve1);
            for (int i = 0; i < 2; i++)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = BitConverter.GetBytes(m_DataOffset);
            for (int i = 3; i >= 0; i--)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = BitConverter.GetBytes(m_RandomNumber);
            for (int i = 3; i >= 0; i--)
                result[indexOfByteArray++] = byteArray[i];
            // The signature slot is written as 16 zero bytes; the m_Signature array is not copied
            // into it.
            for (int i = 0; i < 16; i++)
                result[indexOfByteArray++] = 0;
            byteArray = BitConverter.GetBytes(m_Reserve2);
            for (int i = 0; i < 4; i++)
                result[indexOfByteArray++] = byteArray[i];
            byteArray = BitConverter.GetBytes(m_Reserve3);
            for (int i = 0; i < 4; i++)
                result[indexOfByteArray++] = byteArray[i];
            // Both checksum slots are written as four zero bytes each.
            for (int i = 0; i < 4; i++)
                result[indexOfByteArray++] = 0;
            for (int i = 0; i < 4; i++)
                result[indexOfByteArray++] = 0;
            return result;
        }

        // Convert
        internal static FileHeader FromByteArray(byte[] source)
        {
            // A null array, or one of any length other than 96, returns null rather than throwing,
            // so callers must check the result.
            if (source != null && source.Length == SIZE)
                return new FileHeader(source);
            else
                return null;
        }

    }
}
