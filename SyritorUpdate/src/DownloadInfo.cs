/*
 * Holds one manifest entry as three strings. Callers match entries on FilePath and FileSignature;
 * FileSize is raw text from the local manifest but whole kilobytes from the server's.
 */
namespace SyritorUpdate
{
    public class DownloadInfo
    {
        private string m_FilePath;

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }
        private string m_FileSignature;

        public string FileSignature
        {
            get { return m_FileSignature; }
            set { m_FileSignature = value; }
        }
        private string m_FileSize;

        public string FileSize
        {
            get { return m_FileSize; }
            set { m_FileSize = value; }
        }
    }
}
