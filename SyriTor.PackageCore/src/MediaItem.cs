using System.IO;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// One media file of a schedule zone: its local path and content signature, and the
    /// signatures and paths of the converted copies a card or publish run writes.
    /// </summary>
    public sealed class MediaItem
    {
        /// <summary>
        /// Signature of a file that is not at hand; such an entry is written without one.
        /// </summary>
        internal const string DUMMY_SIGNATURE = "$DUMMY_SIGNATURE$";

        private string m_FileName;
        private string m_LocalPath;
        private string m_Signature;
        private long m_Size;
        private string m_Sw110Signature = string.Empty;
        private string m_Sw110Signature1 = string.Empty;
        private string m_OutPath = string.Empty;
        private string m_OutPath1 = string.Empty;
        private string m_OutPath5159 = string.Empty;

        public MediaItem(string localPath)
        {
            m_LocalPath = localPath;
            m_FileName = Utilities.GetFileName(localPath);
            if (File.Exists(localPath))
            {
                m_Size = new FileInfo(localPath).Length;
                m_Signature = MediaEncrypt.encrypt(localPath);
            }
            else
            {
                m_Signature = DUMMY_SIGNATURE;
            }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string LocalPath
        {
            get { return m_LocalPath; }
        }

        public bool LocalHas
        {
            get { return File.Exists(m_LocalPath); }
        }

        /// <summary>
        /// Media are only taken from local files, so no server copy is known.
        /// </summary>
        public bool ServerHas
        {
            get { return false; }
        }

        public string ServerPath
        {
            get { return string.Empty; }
        }

        public string Signature
        {
            get { return m_Signature; }
        }

        public long Size
        {
            get { return m_Size; }
        }

        public string Sw110Signature
        {
            get { return m_Sw110Signature; }
            set { m_Sw110Signature = value; }
        }

        public string Sw110Signature1
        {
            get { return m_Sw110Signature1; }
            set { m_Sw110Signature1 = value; }
        }

        public string OutPath
        {
            get { return m_OutPath; }
            set { m_OutPath = value; }
        }

        public string OutPath1
        {
            get { return m_OutPath1; }
            set { m_OutPath1 = value; }
        }

        public string OutPath5159
        {
            get { return m_OutPath5159; }
            set { m_OutPath5159 = value; }
        }
    }
}
