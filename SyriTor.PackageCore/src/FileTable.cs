using System;
using System.Collections.Generic;
using System.Text;

namespace SyriTor.PackageCore
{
    internal class FileTable
    {
        private List<FileItem> m_FileList;
        private List<byte> m_FileNameByteArray;
        private uint m_BaseDataOffset;
        private uint m_TotalFileSize;
        private bool m_isCard;

        internal static int MAX_FILE_COUNT = 255;

        #region Properties

        internal List<FileItem> FileList
        {
            get { return m_FileList; }
        }

        internal List<byte> FileNameByteArray
        {
            get { return m_FileNameByteArray; }
        }

        internal uint TotalFileSize
        {
            get { return m_TotalFileSize; }
        }

        internal uint BaseDataOffset
        {
            get { return m_BaseDataOffset; }
        }

        #endregion

        #region Methods of Instantiation

        internal FileTable(List<string> fileList, bool isCard)
        {
            m_isCard = isCard;
            m_BaseDataOffset = 0;
            m_TotalFileSize = 0;
            m_FileList = new List<FileItem>();
            m_FileNameByteArray = new List<byte>();
            foreach (string file in fileList)
            {
                AddFileTableItem(file);
            }
            m_BaseDataOffset = (uint)(FileHeader.SIZE + fileList.Count * FileItem.SIZE + m_FileNameByteArray.Count);

            int width = 4 - (int)(m_BaseDataOffset % 4);
            if (width != 4)
            {
                for (int i = 1; i <= width; ++i)
                {
                    m_FileNameByteArray.Add(0x00);
                }

                m_BaseDataOffset = (uint)(m_BaseDataOffset + width);
            }
            m_TotalFileSize += m_BaseDataOffset;

        }

        private FileTable(byte[] source, ushort fileCount)
        {
            byte[] array;
            byte[] source2 = new byte[source.Length - fileCount * FileItem.SIZE];
            m_FileList = new List<FileItem>();
            FileItem item;
            int j = fileCount * (int)FileItem.SIZE;
            for (int i = 0; i < source2.Length; ++i)
            {
                source2[i] = source[j++];
            }

            //get file list
            for (int i = 0; i < fileCount; ++i)
            {
                array = new byte[FileItem.SIZE];
                for (int k = 0; k < FileItem.SIZE; ++k)
                {
                    array[k] = source[k + i * FileItem.SIZE];
                }
                item = FileItem.FromByteArray(array);
                if (item != null)
                {
                    ushort ucNameLength = item.NameLength;
                    uint ucNameOffset = item.NameOffset;
                    item.NameByteArray = new byte[ucNameLength];
                    for (int n = 0; n < ucNameLength; ++n)
                    {
                        item.NameByteArray[n] = source2[ucNameOffset + n];
                    }
                    m_FileList.Add(item);
                }
            }

            m_FileNameByteArray = new List<byte>();
            foreach (byte b in source2)
            {
                if (b == (byte)'\0')
                {
                    m_FileNameByteArray.Add(124);
                }
                else
                {
                    m_FileNameByteArray.Add(b);
                }
            }
        }

        #endregion

        #region Methods of Non-Statis Public

        internal byte[] GetByteArray()
        {
            List<byte> list = new List<byte>();
            uint uiOffset = 0;
            byte[] array;
            foreach (FileItem item in m_FileList)
            {
                item.FileOffset = uiOffset;
                uiOffset += (item.FileSize + 3) / 4 * 4;
                array = item.GetByteArray();
                foreach (byte b in array)
                {
                    list.Add(b);
                }
            }
            foreach (byte b in m_FileNameByteArray)
            {
                list.Add(b);
            }

            byte[] source = new byte[list.Count];
            for (int i = 0; i < list.Count; ++i)
            {
                source[i] = list[i];
            }
            return source;
        }

        private void AddFileTableItem(string file)
        {
            FileItem item = new FileItem((ushort)m_FileList.Count, file);
            item.NameOffset = (uint)m_FileNameByteArray.Count;
            if (!m_isCard || (file).EndsWith(".xml"))
            {
                m_TotalFileSize += (item.FileSize + 3) / 4 * 4;
            }
            m_FileList.Add(item);

            byte[] array = Encoding.UTF8.GetBytes(Utilities.GetFileName(file));
            foreach (byte b in array)
            {
                m_FileNameByteArray.Add(b);
            }
            m_FileNameByteArray.Add((byte)'\0');
        }
        #endregion

        #region Methods of Static

        internal static FileTable FromByteArray(byte[] source, ushort fileCount)
        {
            if ((source == null) || (fileCount == 0))
            {
                return null;
            }
            if (source.Length < fileCount * FileItem.SIZE)
            {
                return null;
            }
            return new FileTable(source, fileCount);
        }
        #endregion
    }
}
