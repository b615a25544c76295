using System;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
    static class Program
    {
        /// <summary>
        /// Set by Register: true once a serial has passed its check.
        /// </summary>
        public static bool successLogIn = false;

        /// <summary>
        /// Set by Register when the user agrees to run the updater.
        /// </summary>
        public static bool beUpdate = false;

        /// <summary>
        /// The start: net log, culture, licence check, then the splash and the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // CheckTrial logs through m_Logger, so the net log is opened before anything else.
            MainForm.CreateNetLog();
            MainForm.DEFAULT_CULTURE = MainForm.GetDefaultCulture();

            if (!CheckLicence())
            {
                return;
            }

            Splasher.Show();
            Application.Run(new MainForm());
        }

        /// <summary>
        /// The first start opens the 30-day trial (IsExistReg writes the registry value and
        /// SyriTor.dat); later starts read it back. Register is shown when CompanyInfo holds no
        /// .reg, or when the trial of an unregistered install has run out; the program goes on
        /// only if Register reports success.
        /// </summary>
        static bool CheckLicence()
        {
            CheckTrial checkTrial = new CheckTrial(Application.StartupPath);
            checkTrial.IsExistReg();

            // Missing or unreadable trial data counts as run out.
            bool expired = true;
            if (checkTrial.CheckData() == 2)
            {
                checkTrial.GetRegInfo();
                // A clock set back before the first start counts as run out too.
                expired = !checkTrial.IsRegisterApp()
                    && (DateTime.Now > checkTrial.ExpiredTime || DateTime.Now < checkTrial.RegeditTime || checkTrial.RegeditExpired == "0");
            }

            string companyInfo = Application.StartupPath + "\\CompanyInfo";
            bool hasRegFile = Directory.Exists(companyInfo) && Directory.GetFiles(companyInfo, "*.reg").Length > 0;
            if (hasRegFile && !expired)
            {
                return true;
            }

            if (expired)
            {
                checkTrial.UpdateRegInfoExpired();
            }

            // Register closes itself on success and on Cancel; a refused entry leaves it open.
            Application.Run(new Register());
            if (!successLogIn || beUpdate)
            {
                return false;
            }

            checkTrial.IsRegister = "1";
            checkTrial.UpdateRegTime = DateTime.Now;
            checkTrial.UpdateRegInfoToRegedit();
            return true;
        }
    }
}
