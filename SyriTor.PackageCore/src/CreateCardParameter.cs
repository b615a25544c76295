using System.Collections.Generic;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// What a card or publish run writes: the target disks (drive roots such as "E:\", or the
    /// publish folder), the files to copy, the schedule items and the group options.
    /// </summary>
    public sealed class CreateCardParameter
    {
        private List<string> m_Disks;
        private List<string> m_SystemFiles = new List<string>();
        private List<string> m_MediaFiles = new List<string>();
        private List<string> m_PicFiles = new List<string>();
        private List<string> m_Groups = new List<string>();
        private List<ScheduleItem> m_ScheduleItems = new List<ScheduleItem>();
        private bool m_IsGroupImport;
        private bool m_IsConfigSystem;

        public CreateCardParameter(List<string> disks)
        {
            m_Disks = disks;
        }

        public List<string> Disks
        {
            get { return m_Disks; }
        }

        public List<string> SystemFiles
        {
            get { return m_SystemFiles; }
        }

        public List<string> MediaFiles
        {
            get { return m_MediaFiles; }
        }

        public List<string> PicFiles
        {
            get { return m_PicFiles; }
        }

        public List<string> Groups
        {
            get { return m_Groups; }
        }

        public List<ScheduleItem> ScheduleItems
        {
            get { return m_ScheduleItems; }
        }

        public bool IsGroupImport
        {
            get { return m_IsGroupImport; }
            set { m_IsGroupImport = value; }
        }

        public bool IsConfigSystem
        {
            get { return m_IsConfigSystem; }
            set { m_IsConfigSystem = value; }
        }

        /// <summary>
        /// true when there is at least one disk to write
        /// </summary>
        public bool IsValidParamenter
        {
            get { return m_Disks != null && m_Disks.Count > 0; }
        }

        /// <summary>
        /// files written once per group: the system files and the schedules (.SCH), the same
        /// files whose size counts once per group in the free space check
        /// </summary>
        public List<string> GetRepeatFiles()
        {
            List<string> files = new List<string>(m_SystemFiles);
            foreach (string media in m_MediaFiles)
            {
                if (Utilities.GetFileExtension(media).ToUpper() == "SCH")
                {
                    files.Add(media);
                }
            }
            return files;
        }
    }
}
