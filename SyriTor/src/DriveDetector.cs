using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// Tells when a drive (a USB stick, an SD card) comes or goes. Windows announces it with
    /// WM_DEVICECHANGE, which never arrives on Linux, so the detector compares the drive list
    /// every second instead. Its timer ticks on the thread that created it, the page's UI thread,
    /// so the events are raised there.
    /// </summary>
    public class DriveDetector
    {
        public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);

        public class DriveDetectorEventArgs : EventArgs
        {
            /// <summary>the drive's root, such as "E:\" or "/media/card"</summary>
            public string Drive;
        }

        public event DriveDetectorEventHandler DeviceArrived;
        public event DriveDetectorEventHandler DeviceRemoved;

        private List<string> m_Drives = GetDrives();
        private Timer m_Timer = new Timer();

        public DriveDetector()
        {
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Start();
        }

        private static List<string> GetDrives()
        {
            List<string> drives = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                drives.Add(drive.Name);
            }
            return drives;
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            List<string> before = m_Drives;
            m_Drives = GetDrives();
            foreach (string drive in m_Drives)
            {
                if (!before.Contains(drive) && DeviceArrived != null)
                {
                    DeviceArrived(this, new DriveDetectorEventArgs { Drive = drive });
                }
            }
            foreach (string drive in before)
            {
                if (!m_Drives.Contains(drive) && DeviceRemoved != null)
                {
                    DeviceRemoved(this, new DriveDetectorEventArgs { Drive = drive });
                }
            }
        }
    }
}
