/*
 * Keeps a 30-day trial record in two places. The first is an encrypted value named SyriTor under a
 * hashed key below the machine's Uninstall registry path. The second is SyriTor.dat in the
 * application folder: a 53-byte header followed by six pipe-separated fields. Each stored string
 * is Blowfish-encrypted with the first 8 characters of a hashed seed, then passed through DESCrypt
 * keyed by that full hash (registry) or the header signature (file). IsExistReg creates both
 * records on first run, or reads the stored time and flag; CheckData validates and decrypts the
 * file so GetRegInfo can split it into the fields the properties expose, and the Update methods
 * write them back.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Data;
using Microsoft.Win32;
using ChannelWe.Utilities.Logger;
using SyritorUpdate;

namespace SyriTor
{
    class CheckTrial
    {

        /// <summary>
        /// Shared cipher for every value this class stores or reads; it is created in the
        /// constructor and exposed through BLOWFish.
        /// </summary>
        private ChannelWe.AdPlayListEditor.Blowfish blowfish;
        public ChannelWe.AdPlayListEditor.Blowfish BLOWFish //The blow fish license
        {
            get { return blowfish; }
            set { blowfish = value; }
        }
        /// <summary>
        /// Bytes of the whole hashed seed in the system default encoding, used as the DESCrypt key
        /// for every registry value; only the Blowfish password is cut to 8 characters, so the two
        /// keys differ.
        /// </summary>
        byte[] decryptByte;//The decrypt byte stream

        /*
        we control the expired time with local register file
        key is:%SyriTor
        */
        String[] regDataInfo;//Store the register license
        /// <summary>
        /// GetRegInfo parses this only when it is non-empty, so before CheckData runs, or when its
        /// decryption gives null, GetRegInfo changes nothing.
        /// </summary>
        string m_DecryptStr = "";//the decrypted file

        string m_AppPath;

        string blowfishPassword = "";

        /// <summary>
        /// Set once in the constructor; IsExistReg and both Update methods open this same path
        /// under HKEY_LOCAL_MACHINE.
        /// </summary>
        string appRegPath = "";

        /// <summary>
        /// Handle shared by IsExistReg and the two Update methods; each reopens it and closes it
        /// before returning, so it is not usable between calls.
        /// </summary>
        Microsoft.Win32.RegistryKey reg;


        public CheckTrial(string appPath)
            : base()
        {
            m_AppPath = appPath;

            // The constructor must run before any other member, since it sets both keys, the
            // registry path and MainForm.m_RegFile used by every method.
            blowfishPassword = ClsCreateKEY.MD516Str("KEY_SEED_PLACEHOLDER");
            decryptByte = System.Text.Encoding.Default.GetBytes(blowfishPassword);

            // Substring(0, 8) throws unless the hash string has at least 8 characters.
            blowfishPassword = blowfishPassword.Substring(0, 8);
            blowfish = new ChannelWe.AdPlayListEditor.Blowfish(blowfishPassword);

            //GET THE REGEDIT INFO
            string strKey = ClsCreateKEY.MD532Str("REG_KEY_SEED_PLACEHOLDER");
            // Writing below HKEY_LOCAL_MACHINE needs rights to that hive; in IsExistReg a failure
            // here ends in its catch and reads as false.
            appRegPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + strKey;
            //2013-5-29 save file to local file
            MainForm.m_RegFile = m_AppPath + "\\SyriTor.dat";
        }

        /// <summary>
        /// This step is a special function to control this trial
        /// For the new member,when install this one,we need create regedit to save some information!!!
        /// </summary>
        /// <returns></returns>
        public bool IsExistReg()
        {
            // True only when the key already existed and held a SyriTor value; on first run it
            // creates the key, and the file if missing, and still returns false, so a fresh
            // install and a returning one can be told apart.
            bool ret = false;
            try
            {
                // Opened writable, so a key the process cannot write to throws and is reported as
                // false, like a first run.
                reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(appRegPath, true);
                if (reg == null)
                {
                    reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(appRegPath);

                    string isReg = "0";
                    string updateRegFile = "0";//0 cannot overwrite new info;1 can update
                    string curTime = DateTime.Now.ToString();
                    // Each time field is written with DateTime.ToString() in the current culture
                    // and read back with DateTime.Parse, so the reading culture must accept the
                    // same format.
                    string expiredTime = DateTime.Now.AddDays(30).ToString();
                    string regTime = DateTime.Now.ToString();
                    // Field order is register flag, update flag, current time, expiry, register
                    // time, remaining days; GetRegInfo reads them by position, so the order must
                    // stay.
                    string RemainDays = "30";

                    // The registry value is a time plus a flag, 1 here; reading it back needs
                    // exactly two pipe-separated parts.
                    string doEncrypt = blowfish.EncryptString(curTime + "|1");//regedit the time's first time
                    DESCrypt doDesCreateReg = new DESCrypt(doEncrypt, decryptByte);
                    doDesCreateReg.InitKey();
                    doEncrypt = doDesCreateReg.EnCrypt();
                    reg.SetValue("SyriTor", doEncrypt);


                    /*
                     * Create local file save the info
                     */  
                    string doSaveData = isReg + "|" + updateRegFile + "|" + curTime + "|" + expiredTime + "|" + regTime + "|" + RemainDays;
                    string appFile = MainForm.m_RegFile;
                    // The file is written only when missing, so an existing SyriTor.dat is kept
                    // even though a new registry key was just made.
                    if (!File.Exists(appFile))
                    {
                        // The header is built from the plaintext, so its signature depends on the
                        // data; CheckData rebuilds a header from the decrypted text and compares
                        // signatures.
                        MakeFileHeader theFileHeader = new MakeFileHeader(doSaveData.ToString());
                        // FileMode.Create truncates any old content; the encrypted body is then
                        // appended after the header with a separate text writer.
                        BinaryWriter bw = new BinaryWriter(File.Open(appFile, FileMode.Create));
                        bw.Write(theFileHeader.OutFileHeader);
                        bw.Close();

                        string EnData = blowfish.EncryptString(doSaveData.ToString());
                        // CheckData decrypts the body with the 16 bytes it reads at offset 35 of
                        // the header, so this key has to be those bytes.
                        DESCrypt doDes = new DESCrypt(EnData, theFileHeader.SIG);
                        doDes.InitKey();
                        EnData = doDes.EnCrypt();


                        StreamWriter sw = new StreamWriter(File.Open(appFile, FileMode.Append));
                        sw.Write(EnData);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                    }
                    ret = false;
                }
                else
                {
                    //Get name then check
                    string[] strName = reg.GetValueNames();
                    // Value names are scanned for SyriTor; if none matches, ret stays false, the
                    // same answer as a first run.
                    if (strName != null)
                    {
                        if (0 < strName.Length)
                        {
                            foreach (string str in strName)
                            {
                                if (str.Equals("SyriTor"))
                                {
                                    // The stored value is logged while still encrypted.
                                    string readence = reg.GetValue(str).ToString();
                                    string strInfo = string.Format("Connection Info:{0}", readence);
                                    ((ChannelWe.Utilities.Logger.Logger)MainForm.m_Logger).Log(ChannelWe.Utilities.Logger.Level.Info, strInfo);

                                    // Decryption reverses the write order: DES with decryptByte
                                    // first, then Blowfish.
                                    DESCrypt doDesCreateReg = new DESCrypt(readence, decryptByte);
                                    doDesCreateReg.InitKey();
                                    readence = doDesCreateReg.DeCrypt();

                                    readence = blowfish.DecryptString(readence);
                                    String[] regTime = readence.Split('|');
                                    if (regTime != null)
                                    {
                                        // A value that does not split into exactly two parts
                                        // leaves RegeditTime and RegeditExpired unchanged, yet the
                                        // method still returns true.
                                        if (2 == regTime.Length)
                                        {

                                            // Parse throws on an unreadable time, which the catch
                                            // turns into false.
                                            m_RegeditTime = DateTime.Parse(regTime[0]);
                                            // The flag is kept as text: 1 when IsExistReg created
                                            // the value, 0 after UpdateRegInfoExpired, 1 again
                                            // after UpdateRegInfoToRegedit.
                                            m_RegeditExpired = regTime[1];

                                        }
                                    }
                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception, such as denied access or a failed decryption, is reported as
                // false.
                ret = false;
            }
            finally
            {
                // Closed on every path, so reg holds a closed handle once the method returns.
                if (reg != null)
                {
                    reg.Close();
                    reg.Dispose();
                }
            }
            return ret;
        }

        /// <summary>
        /// RegeditTime and RegeditExpired are filled by IsExistReg, the rest by GetRegInfo; until
        /// then they hold defaults, and setting them changes what the Update methods write.
        /// </summary>
        public DateTime RegeditTime { get { return m_RegeditTime; } set { m_RegeditTime = value; } }

        public string RegeditExpired { get { return m_RegeditExpired; } set { m_RegeditExpired = value; } }

        public string IsRegister { get { return m_IsRegister; } set { m_IsRegister = value; } }

        public string IsUpdateRegFile { get { return m_IsUpdateRegFile; } set { m_IsUpdateRegFile = value; } }

        public DateTime UpdateRegTime { get { return m_UpdateRegTime; } set { m_UpdateRegTime = value; } }

        public DateTime ExpiredTime { get { return m_ExpiredTime; } set { m_ExpiredTime = value; } }

        public DateTime CurrentTime { get { return m_CurrentTime; } set { m_CurrentTime = value; } }

        public string RemainDays { get { return m_RemainDays; } set { m_RemainDays = value; } }

        /// <summary>
        /// Default methods to set up terminal date
        /// </summary>
        void SetTrialDate()
        {
            //Add function to add another terminal date
            Microsoft.Win32.RegistryKey terminalKey = null;
            // Writes a second expiry, 30 days ahead, under a Terminal key only if that key is
            // absent, so later calls keep the first date; any error is ignored.
            try
            {
                terminalKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Terminal", true);
                if (terminalKey == null)
                {
                    terminalKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Terminal");
                    DateTime dtNow = DateTime.Now;
                    DateTime terminalDate = dtNow.AddDays(30);

                    string key = "TerminalDate";
                    string value = terminalDate.ToString();

                    string doEncrypt = blowfish.EncryptString(value.ToString());//Terminal date canot exposure!
                    DESCrypt doDesd = new DESCrypt(doEncrypt, decryptByte);

                    doDesd.InitKey();
                    doEncrypt = doDesd.EnCrypt();

                    terminalKey.SetValue(key, doEncrypt);
                }
            }
            catch (Exception)
            {
                return;

            }
            finally
            {
                if (terminalKey != null)
                {
                    // Runs on every path, including the early return from the catch.
                    terminalKey.Close();
                }
            }
        }

        string GetTrialDate()
        {
            //Add function to read another terminal date
            Microsoft.Win32.RegistryKey terminalKey = null;
            // Returns the decrypted TerminalDate, an empty string when the key is created now or
            // lacks that value, and null on any error; on creation it stores the date but returns
            // empty.
            try
            {
                string strDate = "";
                terminalKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Terminal", true);
                if (terminalKey == null)
                {
                    terminalKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Terminal");
                    DateTime dtNow = DateTime.Now;
                    DateTime terminalDate = dtNow.AddDays(30);

                    string key = "TerminalDate";
                    string value = terminalDate.ToString();
                    string doEncrypt = blowfish.EncryptString(value.ToString());//Terminal date canot exposure!
                    DESCrypt doDesd = new DESCrypt(doEncrypt, decryptByte);

                    doDesd.InitKey();
                    doEncrypt = doDesd.EnCrypt();

                    terminalKey.SetValue(key, doEncrypt);
                }
                else
                {
                    string[] strName = terminalKey.GetValueNames();
                    if (strName != null)
                    {
                        if (0 < strName.Length)
                        {
                            foreach (string str in strName)
                            {
                                if (str.Equals("TerminalDate"))
                                {
                                    strDate = terminalKey.GetValue(str).ToString();

                                    // Reverses the write order used above: DES with decryptByte,
                                    // then Blowfish.
                                    DESCrypt doDesd = new DESCrypt(strDate, decryptByte);
                                    doDesd.InitKey();
                                    strDate = doDesd.DeCrypt();
                                    strDate = blowfish.DecryptString(strDate);

                                    break;
                                }
                            }
                        }
                    }
                }
                return strDate;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (terminalKey != null)
                {
                    terminalKey.Close();
                }
            }
        }

        /// <summary>
        /// Read data from new file style;
        /// if ok return 2;no file return 1;error return 0;
        /// </summary>
        /// <returns></returns>
        public Int32 CheckData()
        {
            // Checks SyriTor.dat in three stages: header fields, decryption of the body, then a
            // signature rebuilt from the plaintext against the stored one; only when all pass does
            // it return 2 with m_DecryptStr ready for GetRegInfo.
            try
            {
                string strFile = MainForm.m_RegFile;
                if (File.Exists(strFile))
                {
                    string strLoadFile = strFile;
                    BinaryReader br = new BinaryReader(File.Open(strLoadFile, FileMode.Open));

                    // A file shorter than 53 bytes gives a shorter array, the indexing below
                    // throws, and the catch returns 0.
                    Byte[] readBytes = br.ReadBytes(53);//the bytes' length is 53 bytes;

                    // MakeFileHeader's layout: the 8-byte id, the version 65536 stored big-endian
                    // (read here as 256), the size, the 18-byte copyright and a 0, the signature.
                    string headerKey = Encoding.UTF8.GetString(readBytes, 0, 8);
                    Byte[] temp = new Byte[4];
                    for (int i = 0; i < 4; i++)
                    {
                        temp[i] = readBytes[8 + i];
                    }
                    uint dataLength = BitConverter.ToUInt32(temp, 0);
                    // Offsets used: id 0 to 7, version 8 to 11, text 16 to 33, the zero at 34,
                    // signature 35 to 50.
                    string signString = Encoding.UTF8.GetString(readBytes, 16, 18);
                    Byte[] keyArray = new Byte[16];
                    for (int i = 0; i < keyArray.Length; i++)
                        keyArray[i] = readBytes[i + 35];

                    br.Close();

                    //verification!! file 
                    if (headerKey != "%SyriTor" || dataLength != 256 || signString != "SyriTor by TORRANO")
                    {
                        return 0;
                    }

                    // The text reader skips the first 53 characters and takes the rest as the
                    // encrypted body written after the header.
                    StreamReader sReader = new StreamReader(File.Open(strLoadFile, FileMode.Open));

                    //read head
                    char[] headchar = new char[53];
                    sReader.ReadBlock(headchar, 0, headchar.Length);


                    //read data
                    m_DecryptStr = sReader.ReadToEnd();
                    sReader.Close();


                    /*
                     * to set before verification of decrypt file
                     */
                    // InitKey changes the key in place; the signature check below needs keyArray as read.
                    DESCrypt doDes = new DESCrypt(m_DecryptStr, (byte[])keyArray.Clone());
                    doDes.InitKey();
                    m_DecryptStr = doDes.DeCrypt();
                    // A null result leaves m_DecryptStr null, which GetRegInfo skips.
                    if (null == m_DecryptStr)
                    {
                        return 0;
                    }

                    m_DecryptStr = blowfish.DecryptString(m_DecryptStr);
                    if (null == m_DecryptStr)
                    {
                        return 0;
                    }

                    // Rebuilding the header from the plaintext recreates the signature the writer
                    // stored, so changed data fails the comparison below even when it decrypts.
                    MakeFileHeader fileHeader = new MakeFileHeader(m_DecryptStr);

                    //signature
                    byte[] btSigFile = fileHeader.GetFileSignature();

                    // All 16 bytes must match; a signature shorter than 16 bytes makes the
                    // indexing throw, which also yields 0.
                    for (int i = 0; i < keyArray.Length; i++)
                    {
                        if (!btSigFile[i].Equals(keyArray[i]))
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    // 1 means the file is absent, kept apart from 0 for a file that fails a check.
                    return 1;
                }
            }
            catch (Exception)
            {
                return 0;//return false when read datas from files
            }

            return 2;
        }

        /// <summary>
        /// State filled by GetRegInfo and IsExistReg and written back by the two Update methods.
        /// </summary>
        string m_RemainDays;

        string m_RegeditExpired;

        string m_IsRegister;

        string m_IsUpdateRegFile;

        DateTime m_UpdateRegTime;

        DateTime m_ExpiredTime;

        DateTime m_CurrentTime;

        DateTime m_RegeditTime;

        /// <summary>
        /// Get the register data;
        /// </summary>
        public void GetRegInfo()
        {
            // Splits the decrypted body into the six positional fields; any other count leaves
            // every field as it was, and a time Parse rejects throws to the caller since nothing
            // here catches.
            if (!string.IsNullOrEmpty(m_DecryptStr))
            {
                regDataInfo = m_DecryptStr.Split('|');
                if (regDataInfo != null)
                {
                    if (6 == regDataInfo.Length)
                    {
                        m_IsRegister = regDataInfo[0];//check is register or not
                        m_IsUpdateRegFile = regDataInfo[1];//check whether overwrite or not
                        // By position, field 2 is the time IsExistReg wrote first and field 4 its
                        // register time; on creation both are the same moment.
                        m_UpdateRegTime = DateTime.Parse(regDataInfo[2]);
                        m_ExpiredTime = DateTime.Parse(regDataInfo[3]);
                        m_CurrentTime = DateTime.Parse(regDataInfo[4]);
                        m_RemainDays = regDataInfo[5];

                    }
                }
            }
        }

        /// <summary>
        /// Is register ?
        /// </summary>
        /// <returns></returns>
        public bool IsRegisterApp()
        {
            bool ret = false;
            // Only the exact text 0 means unregistered; any other non-empty value counts as
            // registered, and a missing value returns false.
            if (!string.IsNullOrEmpty(m_IsRegister))
            {
                if (m_IsRegister == "0")//没有注册
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Is overwrite or not
        /// </summary>
        /// <returns></returns>
        public bool IsUpateRegFile()
        {
            bool ret = false;
            // Same rule as IsRegisterApp for the update flag: 0 or missing gives false, any other
            // value true.
            if (!string.IsNullOrEmpty(m_IsUpdateRegFile))
            {
                if (m_IsUpdateRegFile == "0")
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Overwrite regdit on True;
        /// True:Update
        /// False:No Update
        /// </summary>
        public void UpdateRegInfoExpired()//False:No Update
        {
            // Needs the key to exist: a null from OpenSubKey makes GetValueNames throw, and
            // nothing here catches.
            reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(appRegPath, true);
            string[] strName = reg.GetValueNames();
            if (strName != null)
            {
                if (0 < strName.Length)
                {
                    foreach (string str in strName)
                    {
                        if (str.Equals("SyriTor"))
                        {
                            // Keeps the time IsExistReg read but stores flag 0, which IsExistReg
                            // later returns through RegeditExpired.
                            string doEncrypt = blowfish.EncryptString(m_RegeditTime.ToString() + "|0");//Overwrite
                            DESCrypt doDesCreateReg = new DESCrypt(doEncrypt, decryptByte);
                            doDesCreateReg.InitKey();
                            doEncrypt = doDesCreateReg.EnCrypt();
                            reg.SetValue("SyriTor", doEncrypt);
                            break;
                        }
                    }
                }
            }
            reg.Close();
            reg.Dispose();
        }

        public void UpdateRegInfoToRegedit()
        {
            // Writes UpdateRegTime with flag 1 to the registry and rewrites SyriTor.dat from the
            // current fields with the update flag set to 0; nothing is written unless the SyriTor
            // value exists, and a missing key throws.
            reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(appRegPath, true);
            string[] strName = reg.GetValueNames();
            if (strName != null)
            {
                if (0 < strName.Length)
                {
                    foreach (string str in strName)
                    {
                        if (str.Equals("SyriTor"))
                        {
                            string doEncrypt = blowfish.EncryptString(m_UpdateRegTime.ToString() + "|1");//Overwrite
                            DESCrypt doDesCreateReg = new DESCrypt(doEncrypt, decryptByte);
                            doDesCreateReg.InitKey();
                            doEncrypt = doDesCreateReg.EnCrypt();
                            reg.SetValue("SyriTor", doEncrypt);


                            //重写文件
                            // m_RemainDays is null when SyriTor.dat could not be read before.
                            string doSaveData = m_IsRegister + "|0|" + m_UpdateRegTime.ToString() + "|" + m_ExpiredTime.ToString() + "|" + m_CurrentTime.ToString() + "|" + m_RemainDays;
                            string appFile = MainForm.m_RegFile;
                            // The header is rebuilt from the new plaintext so its signature
                            // matches what CheckData recomputes.
                            MakeFileHeader theFileHeader = new MakeFileHeader(doSaveData.ToString());
                            // Create truncates the old file before the new header and body are
                            // written.
                            BinaryWriter bw = new BinaryWriter(File.Open(appFile, FileMode.Create));
                            bw.Write(theFileHeader.OutFileHeader);
                            bw.Close();

                            string EnData = blowfish.EncryptString(doSaveData.ToString());
                            DESCrypt doDes = new DESCrypt(EnData, theFileHeader.SIG);
                            EnData = doDes.EnCrypt();

                            StreamWriter sw = new StreamWriter(File.Open(appFile, FileMode.Append));
                            sw.Write(EnData);
                            sw.Flush();
                            sw.Close();
                            sw.Dispose();
                            break;
                        }
                    }
                }
            }
            reg.Close();
            reg.Dispose();
        }
    }


}
