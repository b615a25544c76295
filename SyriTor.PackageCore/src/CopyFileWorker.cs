using System.IO;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// Copies SourceFile to AimFile on the calling thread, overwriting it, and raises OnCopyFile
    /// with the bytes copied so far and the total after every block.
    /// </summary>
    public class CopyFileWorker
    {
        public delegate void CopyFileEventHandler(long had, long count);

        public event CopyFileEventHandler OnCopyFile;

        private const int BLOCK_SIZE = 1024 * 1024;
        private string m_SourceFile;
        private string m_AimFile;

        public string SourceFile
        {
            get { return m_SourceFile; }
            set { m_SourceFile = value; }
        }

        public string AimFile
        {
            get { return m_AimFile; }
            set { m_AimFile = value; }
        }

        public void CopyFile()
        {
            using (FileStream source = new FileStream(m_SourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (FileStream aim = new FileStream(m_AimFile, FileMode.Create, FileAccess.Write))
            {
                long count = source.Length;
                long had = 0;
                byte[] buffer = new byte[BLOCK_SIZE];
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    aim.Write(buffer, 0, read);
                    had += read;
                    if (OnCopyFile != null)
                    {
                        OnCopyFile(had, count);
                    }
                }
            }
        }
    }
}
