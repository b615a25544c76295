using System;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// The 54-byte header of a BMP file (file header and BITMAPINFOHEADER, little-endian).
    /// </summary>
    internal class BmpHeader
    {
        internal static UInt32 SIZE = 54;

        private ushort m_Identifier;
        private uint m_DataOffset;
        private int m_Width;
        private int m_Height;
        private ushort m_Planes;
        private ushort m_BitPerPixel;
        private uint m_Compression;

        /// <summary>
        /// "BM" read as a little-endian ushort: 0x4D42
        /// </summary>
        internal ushort Identifier
        {
            get { return m_Identifier; }
        }

        internal uint DataOffset
        {
            get { return m_DataOffset; }
        }

        internal int Width
        {
            get { return m_Width; }
        }

        /// <summary>
        /// positive for rows stored bottom-up
        /// </summary>
        internal int Height
        {
            get { return m_Height; }
        }

        internal ushort Planes
        {
            get { return m_Planes; }
        }

        internal ushort BitPerPixel
        {
            get { return m_BitPerPixel; }
        }

        /// <summary>
        /// 0 for uncompressed pixels
        /// </summary>
        internal uint Compression
        {
            get { return m_Compression; }
        }

        private BmpHeader(byte[] source)
        {
            m_Identifier = BitConverter.ToUInt16(source, 0);
            m_DataOffset = BitConverter.ToUInt32(source, 10);
            m_Width = BitConverter.ToInt32(source, 18);
            m_Height = BitConverter.ToInt32(source, 22);
            m_Planes = BitConverter.ToUInt16(source, 26);
            m_BitPerPixel = BitConverter.ToUInt16(source, 28);
            m_Compression = BitConverter.ToUInt32(source, 30);
        }

        /// <summary>
        /// null unless source holds exactly SIZE bytes
        /// </summary>
        internal static BmpHeader FromByteArray(byte[] source)
        {
            if (source != null && source.Length == SIZE)
                return new BmpHeader(source);
            else
                return null;
        }
    }
}
