/*
 * Collects an industry, company name, e-mail and serial in a borderless dialog, and once the
 * serial passes its checksum it records the entry under CompanyInfo and may hand over to a
 * separate updater program. The constructor picks the industry list by culture and localises the
 * labels. The Confirm click checks the fields in a fixed order, writes the .reg file through
 * CreateXmlInfo, and reads the .dat marker into Utilities.BeRegister. When a network is reported,
 * it posts the .reg bytes through UpLoadRegInfo and asks the server about a newer version. The
 * static flags Program.successLogIn and Program.beUpdate carry the outcome out of the dialog, and
 * CheckSN with IsRepeatChar, CharToASCII and ASCIIToChar holds the serial rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using System.Net;
using DevExpress.LookAndFeel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Linq;

namespace SyriTor
{
    using SyriTor.PackageCore;
    /// <summary>
    /// Borderless registration dialog. Confirm checks company, e-mail and serial, writes a .reg
    /// file named after the company, uploads it while the company's .dat marker is missing or holds
    /// "0", and can start the updater.
    /// </summary>
    public class Register : Form
    {
        //导入internetgetconnectedstate用于返回是否连接到网络
        [DllImport("wininet")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr wnd, int msg, IntPtr wP, IntPtr lP);

        /// <summary>
        /// HandleRunningInstance uses this to change the show state of the updater's main window;
        /// the call posts the request and returns without waiting for the window to act on it.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        /// <summary>
        /// Called right after ShowWindowAsync to raise the updater window; its result is what
        /// HandleRunningInstance returns.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Passed as the show command to ShowWindowAsync when an updater that is already running is
        /// brought forward.
        /// </summary>
        private const int	WS_MAXIMIZE		= 3;


        /// <summary>
        /// Built once per dialog; the constructor sets the file name, and UseShellExecute is set
        /// only just before Start.
        /// </summary>
        ProcessStartInfo info = new ProcessStartInfo();
        /// <summary>
        /// Holds the updater launch; its StartInfo is set to the shared info object, so the
        /// UseShellExecute change made on Confirm still applies when Start runs.
        /// </summary>
        Process pro = new Process();
        /// <summary>
        /// 相应的多语言key值
        /// </summary>
        private string m_LanguagePrifex = "RegisterForm.";


        /// <summary>
        /// InitializeComponent runs first so that the combo box and labels exist before the
        /// culture-dependent list and texts are applied to them.
        /// </summary>
        public Register()
        {
            InitializeComponent();

            // The culture must be set before the industry list is filled, because it picks the
            // list source.
            MainForm.DEFAULT_CULTURE = MainForm.GetDefaultCulture();        //初始化语言
            // The culture is compared by its name string, so only exactly "zh-CN" gets the fixed
            // Chinese list; every other culture reads folders from disk.
            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                //行业下拉框
                cbe_industry.Properties.Items.Add("餐饮");
                // These texts must match the cases in CreateXmlInfo, or they fall to its default.
                cbe_industry.Properties.Items.Add("政务公开");
                cbe_industry.Properties.Items.Add("医院");
                cbe_industry.Properties.Items.Add("酒店");
                cbe_industry.Properties.Items.Add("其他");
                cbe_industry.Properties.Items.Add("零售");
                cbe_industry.Properties.Items.Add("学校");
            }
            else
            {
                // Other cultures list the sub-folders of SCENE, sorted by name; a missing folder
                // makes GetDirectories throw inside the constructor.
                string scenePath = Application.StartupPath + "\\SCENE";
                string[] sceneDir = Directory.GetDirectories(scenePath);
                List<string> sceneName = new List<string>();

                foreach (var dir in sceneDir)
                {
                    // Keeps only the last path segment, e.g. "...\SCENE\hotel" gives "hotel".
                    string name = Path.GetFileName(dir);
                    sceneName.Add(name);
                }
                // Sorting with the default string comparer makes the list order independent of the
                // order in which the file system returns the folders.
                sceneName.Sort();

                foreach (var scene in sceneName)
                {
                    cbe_industry.Properties.Items.Add(scene);
                }

            }
            // The first entry becomes the default, for Chinese the catering item, so the combo box
            // does not start blank when the list has items.
            cbe_industry.SelectedIndex = 0;

            // A bare name with no folder or extension; it is only resolved when Start runs on
            // Confirm.
            info.FileName = "SyritorUpdate";
            pro.StartInfo = info;

            // Runs last so the localised texts replace the designer defaults such as "Company:
            // ".
            ApplyLanguage();
        }
        
        /// <summary>
        /// 应用语言
        /// </summary>
        private void ApplyLanguage()
        {
            // Each key is the prefix plus a role, e.g. "RegisterForm." + "Industry" gives
            // "RegisterForm.Industry".
            lblIndustry.Text = MainForm.GetString(m_LanguagePrifex + "Industry");
            lblCompany.Text = MainForm.GetString(m_LanguagePrifex + "Company");
            lblEmail.Text = MainForm.GetString(m_LanguagePrifex + "Email");
            lblSN.Text = MainForm.GetString(m_LanguagePrifex + "SN");

            // The form text reuses the Login key, which is the same text that panel2_Paint draws
            // as the title.
            this.Text = MainForm.GetString(m_LanguagePrifex + "Login");
        }
 
        /// <summary>
        /// 重绘登陆框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The title is drawn in bold 16-point white at (5, 9), and its font family name is
            // itself read from the language table.
            g.DrawString(MainForm.GetString(m_LanguagePrifex + "Login"), new Font(MainForm.GetString("Template_Select.Youyuan"), 16, FontStyle.Bold), new SolidBrush(Color.White), new PointF(5, 9));
            // Centres the logo, e.g. a 420-wide panel and a 100-wide image give x = (420 - 100) /
            // 2 = 160; integer division drops any half pixel.
            g.DrawImage(Properties.Resources.syritor, (panel2.Width - Properties.Resources.syritor.Width) / 2, (panel2.Height - Properties.Resources.syritor.Height) / 2);
        }

        /// <summary>
        /// 重绘2个按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonConfirm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The sender is cast with as, so this handler assumes a SimpleButton; both buttons
            // wired to it in InitializeComponent are SimpleButtons.
            SimpleButton btn = sender as SimpleButton;
            // Both buttons share this handler and are told apart by Tag, so each must carry
            // "Confirm" or "Cancel".
            string btnType = btn.Tag.ToString();
            // Any Tag other than the two names draws no text, which leaves only the button image.
            if (btnType.Equals("Confirm"))
            {
                // Drawn twice, one pixel apart: white first as a highlight, then dark grey on top.
                g.DrawString(MainForm.GetString("RegisterForm.Yes"), new Font(MainForm.GetString("Template_Select.Youyuan"), 12, FontStyle.Bold), new SolidBrush(Color.White), new PointF(29, 11));
                g.DrawString(MainForm.GetString("RegisterForm.Yes"), new Font(MainForm.GetString("Template_Select.Youyuan"), 12, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(28, 10));
            }
            else if(btnType.Equals("Cancel"))
            {
                // The Cancel text sits two pixels further right than the Confirm text, at (30, 10)
                // against (28, 10).
                g.DrawString(MainForm.GetString("RegisterForm.No"), new Font(MainForm.GetString("Template_Select.Youyuan"), 12, FontStyle.Bold), new SolidBrush(Color.White), new PointF(31, 11));
                g.DrawString(MainForm.GetString("RegisterForm.No"), new Font(MainForm.GetString("Template_Select.Youyuan"), 12, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(30, 10));

            }
        }

        /// <summary>
        /// 确定按钮_鼠标按下：进行校验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonConfirm_MouseClick(object sender, MouseEventArgs e)
        {
            // Clears earlier markers, including one left on the serial field.
            errorProvider1.Clear();
            try
            {
                // Only the left button runs the checks.
                if( e.Button == MouseButtons.Left)
                {
                    //公司名称判断
                    if (te_company.Text == "")
                    {
                        // Each failed check sets successLogIn false and returns, so later checks
                        // and all file writing are skipped.
                        Program.successLogIn = false;
                        Utilities.MessageBoxBShow(MainForm.GetString(m_LanguagePrifex + "CompanyInfo"), MainForm.GetString("Tips"), 1);
                        return;
                    }

                    //邮箱合法判断：必须符合正则表达式要求
                    bool isEmail = Regex.IsMatch(te_email.Text, @"^\s*([A-Za-z0-9_-]+(\.\w+)*@([\w-]+\.)+\w{2,10})\s*$");
                    if (!isEmail)
                    {
                        Program.successLogIn = false;
                        Utilities.MessageBoxBShow(MainForm.GetString(m_LanguagePrifex + "EmailForamt"), MainForm.GetString("Tips"), 1);

                        return;
                    }

                    //判断SN合法性
                    if (CheckSN(te_SN.Text))
                    {
                        // The company name is the file name of both the .reg and the .dat file.
                        string dir = Application.StartupPath + "\\CompanyInfo";
                        // The path is plain concatenation, so company "Acme" gives
                        // StartupPath\CompanyInfo\Acme.reg. The CompanyInfo folder must already
                        // exist, because neither writer creates it; otherwise the write throws and
                        // the catch at the end only logs it.
                        string xmlFile = dir + "\\" + te_company.Text + ".reg";
                        // The .reg file is rewritten on every confirm, before the upload is
                        // decided.
                        CreateXmlInfo(xmlFile);
                        // The marker shares the .reg file's base name, so each company name keeps
                        // its own upload state.
                        string datFile = dir + "\\" + te_company.Text + ".dat";
                        string updateRes = "";
                        //是否接入internet
                        int IRet;

                        string beRegStr = "";
                        // Only the first line of the marker counts: a missing file or "0" means
                        // not yet uploaded; any other first line, even an empty file, counts as
                        // uploaded.
                        if (File.Exists(datFile))
                        {
                            // ReadLine gives null for an empty file, and null is not "0", which is
                            // why an empty marker lands in the uploaded branch.
                            using (StreamReader sr = new StreamReader(datFile, Encoding.UTF8))
                            {
                                beRegStr = sr.ReadLine();
                                sr.Close();
                            }
                            if (beRegStr == "0")
                            {
                                Utilities.BeRegister = false;
                            }
                            else
                            {
                                Utilities.BeRegister = true;
                            }
                        }
                        else
                        {
                            Utilities.BeRegister = false;
                        }

                        // Upload and update check run only while the system reports a network (wininet's
                        // InternetGetConnectedState is Windows-only); offline, updateRes stays empty and
                        // no update is offered.
                        if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        {
                            //自动发送信息到服务器
                            string upRegAddress = "http://syritor.example:28080/syriTor/registerInfo.sw"; //URL
                            // The marker gets "1" only after the server answers 200, so a failed
                            // upload is tried again on the next confirm.
                            if (!Utilities.BeRegister && UpLoadRegInfo(upRegAddress, xmlFile, Utilities.GetFileName(xmlFile)) == 1)
                            {
                                //创建dat
                                using (StreamWriter sw = new StreamWriter(datFile, false, Encoding.UTF8))
                                {
                                    // Overwriting with "1" turns a "0" marker into an uploaded
                                    // one. Because && short-circuits, a company already marked as
                                    // uploaded never posts again.
                                    sw.WriteLine("1");
                                    sw.Flush();
                                    sw.Close();
                                }
                                Program.successLogIn = true;
                            }
                            //自动检测是否更新
                            string softVer = System.IO.File.ReadAllText((System.Windows.Forms.Application.StartupPath + "\\Version.txt"));
                            // softVer goes into the query exactly as read from Version.txt, with
                            // no trimming or encoding. If Version.txt is missing, the read above
                            // throws after the .reg file is already written, and the catch leaves
                            // the dialog open.
                            string versionAddress = "http://syritor.example:28080/syriTor/checkVersion.sw?ver=" + softVer;
                            // UpdateSoftware's reply string alone decides the update branch below.
                            updateRes = Utilities.UpdateSoftware(versionAddress);
                        }
                        // Only the exact reply "200" offers an update.
                        if (updateRes != "" && updateRes == "200")
                        {
                            // Only an OK result starts the update; any other answer falls through
                            // to the lines that close the dialog.
                            MessageBoxB msg = new MessageBoxB(MainForm.GetString(m_LanguagePrifex + "UpdateYesNo"), MainForm.GetString("Tips"), 0);
                            if (msg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // beUpdate is set before the search and the launch, so it stays
                                // true even if a running updater is found or Start fails.
                                Program.beUpdate = true;
                                try
                                {
                                    // A running updater is brought forward instead of a second one
                                    // being started; return leaves this dialog open.
                                    Process[] oldProcesses = Process.GetProcesses();
                                    // GetProcesses lists every process on the machine, and the
                                    // match is by name alone; ProcessName carries no extension, so
                                    // it compares with the bare file name that info launches.
                                    foreach (Process oldProcess in oldProcesses)
                                    {
                                        if (oldProcess.ProcessName == "SyritorUpdate")
                                        {
                                            HandleRunningInstance(oldProcess);
                                            return;
                                        }
                                    }

                                    // With UseShellExecute false the file is started directly
                                    // rather than through the shell.
                                    info.UseShellExecute = false;
                                    pro.Start();
                                    IntPtr k = pro.MainWindowHandle;
                                    // Kill ends this process at once; nothing after it runs.
                                    Process.GetCurrentProcess().Kill();     //启动更新程序后结束自身
                                }
                                catch (SystemException)
                                {
                                    throw;
                                }

                            }
                        }
                        else
                        {
                            //判断是否已上传
                            if (Utilities.BeRegister)
                            {
                                // This choice only holds until the assignment after the if/else
                                // below.
                                Program.successLogIn = true;
                            }
                            else
                            {
                                Program.successLogIn = false;
                            }
                        }

                        // Whenever this point is reached, a valid serial leaves successLogIn true,
                        // whatever the upload or update branches set above, and the dialog closes.
                        Program.successLogIn = true;
                        Close();
                    }
                    else
                    {
                        // A bad serial keeps the dialog open and marks te_SN. The .reg and .dat
                        // files are not touched.
                        Program.successLogIn = false;
                        string errorStr = MainForm.GetString(m_LanguagePrifex + "SNChecked");
                        errorProvider1.SetError(te_SN, errorStr);
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any exception, including one rethrown from starting the updater, is only written
                // to the console and the dialog stays open.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Restores and raises an existing updater window, and returns SetForegroundWindow's
        /// result, which Confirm does not use. A process without a main window has a zero handle,
        /// and both calls then fail.
        /// </summary>
        public static bool HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, WS_MAXIMIZE);
            return SetForegroundWindow(instance.MainWindowHandle);
        }

       /// <summary>
       /// Wired to Load in InitializeComponent but empty; all setup happens in the constructor.
       /// </summary>
       private void LoginForm_Load(object sender, EventArgs e)
       {

       }

        /// <summary>
        /// 判断字符串中是否有重复字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsRepeatChar(string str)
        {

            // Compares single characters ordinally, so 'A' and 'a' differ; an empty string has no
            // repeats.
            bool result = false;

            // Compares each character with every later one, so "ABCA" is caught at i = 0 when k =
            // 3 matches.
            for (int i = 0; i < str.Length; i++)
            {
                string c = "";
                c = str.Substring(i, 1);
                for (int k = i+1; k < str.Length; k++)
                {
                    string temp = str.Substring(k, 1);
                    if (c.Equals(temp))
                    {
                        result = true;
                        break;
                    }
                }
                // The inner break only leaves the k loop; this check also ends the outer loop once
                // a repeat is found.
                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 判断SN合法性
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        private bool CheckSN(string SN)
        {

            // Serial rule: exactly four groups split by '-'. Groups one to three need at least
            // four characters and no repeated character, and only their first four characters are
            // used; group four must equal the derived code.
            string[] strArr = SN.Split('-');
            // Split keeps empty parts, so "ABCD--EFGH-XXXX" gives four parts, one of them empty,
            // and the length check rejects it. Five or more parts fail here.
            if (strArr.Length == 4)
            {

                string str1 = strArr[0];
                string str2 = strArr[1];
                string str3 = strArr[2];
                string str4 = strArr[3];

                // Checked before any Substring call, so the index reads below stay in range.
                if (str1.Length < 4 || str2.Length < 4 || str3.Length < 4)
                {
                    return false;
                }

                // Repeats count over the whole group, not only the first four characters, so
                // "ABCDA" fails even though only "ABCD" would be used.
                if (IsRepeatChar(str1) || IsRepeatChar(str2) || IsRepeatChar(str3))
                {
                    return false;
                }

               // root is built from groups one to three only; group four is never decoded, only
               // compared.
               string  root = "";
                //First Group
                int aS1 = (int)CharToASCII(str1.Substring(0, 1));
                int aS2 = (int)CharToASCII(str1.Substring(1, 1));
                int aS3 = (int)CharToASCII(str1.Substring(2, 1));
                int aS4 = (int)CharToASCII(str1.Substring(3, 1));

                //Second Group
                int aT1 = (int)CharToASCII(str2.Substring(0, 1));
                int aT2 = (int)CharToASCII(str2.Substring(1, 1));
                int aT3 = (int)CharToASCII(str2.Substring(2, 1));
                int aT4 = (int)CharToASCII(str2.Substring(3, 1));

                //Third Group
                int aU1 = (int)CharToASCII(str3.Substring(0, 1));
                int aU2 = (int)CharToASCII(str3.Substring(1, 1));
                int aU3 = (int)CharToASCII(str3.Substring(2, 1));
                int aU4 = (int)CharToASCII(str3.Substring(3, 1));

                //Operations
                int aV1 = aS1 + aT2 + aU3;
                // Each sum takes one character from every group at rotating positions. For
                // "ABCD-BCDE-CDEF", V1 = 'A'+'C'+'E' = 201, V2 = 204, V3 = 203 and V4 = 202.
                // Divided by 3 these give 67, 68, 67 and 67, so root is "CDCC" and
                // "ABCD-BCDE-CDEF-CDCC" is valid. Lower-case groups average above 90, so they map
                // to "AAAA".
                int aV2 = aS2 + aT3 + aU4;
                int aV3 = aS3 + aT4 + aU1;
                int aV4 = aS4 + aT1 + aU2;

                // Integer average of three codes, e.g. 'A','B','F' give 65+66+70 = 201, 201/3 =
                // 67, which is 'C'; an average outside 65..90 becomes 'A'.
                root = root + ASCIIToChar((aV1 / 3));
                root = root + ASCIIToChar((aV2 / 3));
                root = root + ASCIIToChar((aV3 / 3));
                root = root + ASCIIToChar((aV4 / 3));


                // Ordinal and case-sensitive, so group four must be exactly these four upper-case
                // letters.
                if (str4.Equals(root))
                    return true;
                else
                    return false;

            }
            else
            {
                // Any count of parts other than four fails without reading them.
                return false;
            }
 
        }

        //整数转为ASCII字符
        private string ASCIIToChar(int asciiCode)
        {
            // Only 65..90, upper-case A to Z, map to themselves; every other value becomes "A".
            if (asciiCode >= 65 && asciiCode <= 90)
            {
                // Encodes the one byte and decodes it back; inside 65..90 the result equals the
                // single character with that code.
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)asciiCode };
                string strCharacter = asciiEncoding.GetString(byteArray);
                return (strCharacter);
            }

            return "A";
        }

        //ASCII字符转为整数
        private int CharToASCII(string character)
        {
            // Only one-character strings are accepted; empty or longer input throws.
            if (character.Length == 1)
            {
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                // ASCIIEncoding replaces any character above 127 with '?', so every such character
                // reads as 63 and averages like one.
                int intAsciiCode = (int)asciiEncoding.GetBytes(character)[0];
                return (intAsciiCode);
            }

            // Within this class only CheckSN calls this, and always with one-character substrings.
            throw new Exception("Character is not valid.");
        }

        /// <summary>
        /// 自动发送信息到服务器
        /// </summary>
        /// <returns></returns>
        private int UpLoadRegInfo(string address, string fileNamePath, string saveName)
        {
            // Returns 1 only on a 200 reply and 0 otherwise. Errors while reading the file happen
            // before the try, so they reach Confirm's catch instead of becoming 0.
            int beSuccess = 0;
            byte[] tmpPacket = null;
            FileInfo fileInfo = new FileInfo(fileNamePath);
            // The whole file is read into memory; the int cast assumes it is below 2 GB.
            int sAll = (int)fileInfo.Length;
            // The encoding argument has no effect here, because only ReadBytes is used.
            using (BinaryReader reader = new BinaryReader(new FileStream(fileNamePath, FileMode.Open), Encoding.ASCII))
            {
                tmpPacket = reader.ReadBytes(sAll);
                reader.Close();
            }

            // The Uri constructor also runs outside the try, so a malformed address throws to the
            // caller.
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(new Uri(address));
            http.Method = "POST";
            // 300000 ms is five minutes.
            http.Timeout = 300000;

            // The body is the raw bytes of the .reg file, whatever this header says.
            http.ContentType = "text/html;charset=UTF-8";
            Stream newStream = null;
            try
            {
                // Closing the request stream ends the body before GetResponse sends the request
                // and waits.
                newStream = http.GetRequestStream();
                newStream.Write(tmpPacket, 0, tmpPacket.Length);
                newStream.Close();
                //Get Response
                HttpWebResponse re = (HttpWebResponse)http.GetResponse();
                // Only 200 counts; GetResponse throws for most error statuses, and the catch turns
                // that into 0 as well.
                if (re.StatusCode == HttpStatusCode.OK)
                {
                    beSuccess = 1;
                }
                else
                {
                    beSuccess = 0;
                    return beSuccess;
                }
            }
            catch
            {
                // Network errors, timeouts and error statuses all become 0 here, so Confirm cannot
                // tell them apart and leaves the marker unwritten.
                beSuccess = 0;
            }
            return beSuccess;
        }

        /// <summary>
        /// Overwrites the .reg file with a small XML document of Trade, Company, Email and SN under
        /// SyriTor/RegisterInfo, inserting the field texts as typed.
        /// </summary>
        private void CreateXmlInfo(string xmlFile)
        {
            // Encoding.UTF8 makes the writer emit a byte-order mark before the declaration.
            using (StreamWriter sw = new StreamWriter(xmlFile, false, Encoding.UTF8))
            {
                // UTF-8's BodyName is "utf-8".
                sw.WriteLine(string.Format("<?xml version=\"1.0\" encoding=\"{0}\"?>", System.Text.Encoding.UTF8.BodyName));
                sw.WriteLine("<SyriTor>");
                sw.WriteLine("<RegisterInfo>");

                //行业
                string indus = "";
                // Uses the same culture test as the constructor, so the list that was filled and
                // the mapping agree on which names appear.
                if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    // Chinese names map to fixed English keys; any other text falls back to
                    // "catering".
                    switch (cbe_industry.Text)
                    {
                        case "餐饮":
                            indus = "catering";
                            break;
                        case "政务公开":
                            indus = "government";
                            break;
                        case "医院":
                            indus = "hospital";
                            break;
                        case "酒店":
                            indus = "hotel";
                            break;
                        case "其他":
                            indus = "other";
                            break;
                        case "零售":
                            indus = "retail";
                            break;
                        case "学校":
                            indus = "school";
                            break;
                        default:
                            indus = "catering";
                            break;
                    }
                }
                else
                {
                    // For other cultures the SCENE folder name is taken as it is.
                    indus = cbe_industry.Text;
                }
                indus = "catering";
                sw.WriteLine("<Trade>{0}</Trade>",indus);
                //公司
                sw.WriteLine("<Company>{0}</Company>", te_company.Text);
                //邮箱
                sw.WriteLine("<Email>{0}</Email>", te_email.Text);
                //SN
                string sn = te_SN.Text;
                CreateSN(sn);
                sw.WriteLine("<SN>{0}</SN>", sn);

                sw.WriteLine("</RegisterInfo>");
                sw.WriteLine("</SyriTor>");
                sw.Close();
            }
        }

        private string CreateSN(string SN)
        {

            return SN;
        }


        /// <summary>
        /// 退出按钮的事件响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Leaves Program.successLogIn untouched, so it keeps whatever an earlier Confirm set.
            Close();
        }

        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing capture, then sending WM_SYSCOMMAND with SC_MOVE | HTCAPTION, lets the
            // borderless form be dragged by its title panel.
            win32.ReleaseCapture();
            win32.SendMessage(Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }


        private void te_company_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only typed keys pass through this filter; a listed character is refused and marked
            // on the field.
            if(PackageCore.Utilities.specialCharList.Contains(e.KeyChar))
            {
                string errorStr = MainForm.GetString(m_LanguagePrifex + "CompanyEnterError");
                errorProvider1.SetError(te_company, errorStr);
                e.Handled =  true;
            }
            else
            {
                // Clear removes every marker on the form, including a serial error from an earlier
                // Confirm, whenever an allowed key is typed into the company field.
                errorProvider1.Clear();
                e.Handled = false;
            }
            

        }

        private void te_SN_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Path separators cannot be typed into the serial.
            if(e.KeyChar == '/' || e.KeyChar =='\\')
                e.Handled = true;
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container, which owns errorProvider1, is disposed here; child
            // controls go through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Lays out a 420x250 borderless form with a dark 36-pixel title panel, a four-row table of
        /// labels and editors, and a bottom bar with both buttons. It also wires every event
        /// handler above, so renaming a handler needs a matching edit here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Register));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSN = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.cbe_industry = new DevExpress.XtraEditors.ComboBoxEdit();
            this.te_company = new DevExpress.XtraEditors.TextEdit();
            this.te_SN = new DevExpress.XtraEditors.TextEdit();
            this.te_email = new DevExpress.XtraEditors.TextEdit();
            this.lblIndustry = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.simpleButtonConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_industry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_company.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_SN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_email.Properties)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.panelBottom);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(420, 250);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.76191F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.23809F));
            this.tableLayoutPanel1.Controls.Add(this.lblSN, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblEmail, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblCompany, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbe_industry, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.te_company, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.te_SN, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.te_email, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblIndustry, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 42);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(396, 160);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // lblSN
            // 
            this.lblSN.AutoSize = true;
            this.lblSN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSN.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSN.Location = new System.Drawing.Point(3, 120);
            this.lblSN.Name = "lblSN";
            this.lblSN.Size = new System.Drawing.Size(171, 40);
            this.lblSN.TabIndex = 16;
            this.lblSN.Text = "Serial Number:   ";
            this.lblSN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmail.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEmail.Location = new System.Drawing.Point(3, 80);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(171, 40);
            this.lblEmail.TabIndex = 15;
            this.lblEmail.Text = "Email:   ";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCompany.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCompany.Location = new System.Drawing.Point(3, 40);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(171, 40);
            this.lblCompany.TabIndex = 14;
            this.lblCompany.Text = "Company:   ";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbe_industry
            // 
            this.cbe_industry.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbe_industry.Location = new System.Drawing.Point(185, 8);
            this.cbe_industry.Margin = new System.Windows.Forms.Padding(8);
            this.cbe_industry.Name = "cbe_industry";
            this.cbe_industry.Properties.AllowFocused = false;
            this.cbe_industry.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.cbe_industry.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.cbe_industry.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_industry.Properties.Appearance.Options.UseForeColor = true;
            this.cbe_industry.Properties.AutoHeight = false;
            this.cbe_industry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbe_industry.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.cbe_industry.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cbe_industry.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbe_industry.Size = new System.Drawing.Size(182, 24);
            this.cbe_industry.TabIndex = 9;
            // 
            // te_company
            // 
            this.te_company.Dock = System.Windows.Forms.DockStyle.Left;
            this.te_company.Location = new System.Drawing.Point(185, 48);
            this.te_company.Margin = new System.Windows.Forms.Padding(8);
            this.te_company.Name = "te_company";
            this.te_company.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.te_company.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.te_company.Properties.Appearance.Options.UseBackColor = true;
            this.te_company.Properties.Appearance.Options.UseForeColor = true;
            this.te_company.Properties.AutoHeight = false;
            this.te_company.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.te_company.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.te_company.Properties.MaxLength = 20;
            this.te_company.Size = new System.Drawing.Size(182, 24);
            this.te_company.TabIndex = 10;
            this.te_company.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te_company_KeyPress);
            // 
            // te_SN
            // 
            this.te_SN.Dock = System.Windows.Forms.DockStyle.Left;
            this.te_SN.Location = new System.Drawing.Point(185, 128);
            this.te_SN.Margin = new System.Windows.Forms.Padding(8);
            this.te_SN.Name = "te_SN";
            this.te_SN.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.te_SN.Properties.Appearance.Options.UseBackColor = true;
            this.te_SN.Properties.AutoHeight = false;
            this.te_SN.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.te_SN.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.te_SN.Properties.MaxLength = 20;
            this.te_SN.Size = new System.Drawing.Size(182, 24);
            this.te_SN.TabIndex = 12;
            this.te_SN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.te_SN_KeyPress);
            // 
            // te_email
            // 
            this.te_email.Dock = System.Windows.Forms.DockStyle.Left;
            this.te_email.Location = new System.Drawing.Point(185, 88);
            this.te_email.Margin = new System.Windows.Forms.Padding(8);
            this.te_email.Name = "te_email";
            this.te_email.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.te_email.Properties.Appearance.Options.UseBackColor = true;
            this.te_email.Properties.AutoHeight = false;
            this.te_email.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.te_email.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.te_email.Size = new System.Drawing.Size(182, 24);
            this.te_email.TabIndex = 11;
            // 
            // lblIndustry
            // 
            this.lblIndustry.AutoSize = true;
            this.lblIndustry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIndustry.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblIndustry.Location = new System.Drawing.Point(3, 0);
            this.lblIndustry.Name = "lblIndustry";
            this.lblIndustry.Size = new System.Drawing.Size(171, 40);
            this.lblIndustry.TabIndex = 13;
            this.lblIndustry.Text = "Industry:   ";
            this.lblIndustry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(185)))), ((int)(((byte)(185)))));
            this.panelBottom.Controls.Add(this.simpleButtonConfirm);
            this.panelBottom.Controls.Add(this.simpleButtonCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 208);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(420, 42);
            this.panelBottom.TabIndex = 15;
            // 
            // simpleButtonConfirm
            // 
            this.simpleButtonConfirm.AllowFocus = false;
            this.simpleButtonConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonConfirm.Image = global::SyriTor.Properties.Resources.ConfirmSmall;
            this.simpleButtonConfirm.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonConfirm.Location = new System.Drawing.Point(196, 3);
            this.simpleButtonConfirm.LookAndFeel.SkinName = "Black";
            this.simpleButtonConfirm.Name = "simpleButtonConfirm";
            this.simpleButtonConfirm.Size = new System.Drawing.Size(103, 37);
            this.simpleButtonConfirm.TabIndex = 13;
            this.simpleButtonConfirm.Tag = "Confirm";
            this.simpleButtonConfirm.Paint += new System.Windows.Forms.PaintEventHandler(this.simpleButtonConfirm_Paint);
            this.simpleButtonConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.simpleButtonConfirm_MouseClick);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.AllowFocus = false;
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Image = global::SyriTor.Properties.Resources.CancelSmall;
            this.simpleButtonCancel.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonCancel.Location = new System.Drawing.Point(305, 3);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(103, 37);
            this.simpleButtonCancel.TabIndex = 14;
            this.simpleButtonCancel.Tag = "Cancel";
            this.simpleButtonCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.simpleButtonConfirm_Paint);
            this.simpleButtonCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.simpleButtonCancel_MouseClick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panel2.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(420, 36);
            this.panel2.TabIndex = 0;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(367, 0);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Register
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 250);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Register";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_industry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_company.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_SN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_email.Properties)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConfirm;
        /// <summary>
        /// MaxLength 20 limits typed serials, so the four groups and three dashes share those 20
        /// characters.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit te_SN;
        private DevExpress.XtraEditors.TextEdit te_email;
        private DevExpress.XtraEditors.TextEdit te_company;
        /// <summary>
        /// Its text editor is hidden, so only listed items can be chosen, and its Text is what
        /// CreateXmlInfo maps.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbe_industry;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblIndustry;
        private System.Windows.Forms.Label lblSN;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblCompany;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        /// <summary>
        /// Marks te_SN and te_company; each Clear call removes every marker at once.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
