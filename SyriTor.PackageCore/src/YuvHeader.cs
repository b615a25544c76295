using System;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// Header of a YUV 4:1:1 picture file: width then height, 16 bits each, big-endian like the
    /// other package headers. The Y, U and V planes follow it.
    /// </summary>
    internal class YuvHeader
    {
        private ushort m_Width;
        private ushort m_Height;

        internal ushort Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        internal ushort Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        internal byte[] GetByteArray()
        {
            return new byte[] { (byte)(m_Width >> 8), (byte)m_Width, (byte)(m_Height >> 8), (byte)m_Height };
        }
    }
}
