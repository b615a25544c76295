/*
 * Runs a hand-built HTTP/1.1 endpoint over a raw TCP socket. Terminals use it to log in, send
 * status heartbeats and download schedules, media files, configuration and software packages, and
 * their state is kept in a SQLite database. StartListening binds the listener and starts
 * ThreadProc, which waits five seconds and then either accepts connections and queues each socket
 * to taskList on the thread pool, or, when MyUdpServer.IsStartTCPServer is false, shows a blocking
 * status dialog and ends its thread. taskList gathers received text until a blank line ends the
 * headers, picks an action by substring tests on the text from "/cdms/receive!" onward, cuts query
 * values out by position, and writes a hand-assembled response to the socket. Each request opens
 * its own SQLite connection on PackageCore.Utilities.dataBasePath, while the static fields,
 * TerminalType among them, are shared by every connection thread. EndListening clears the alive
 * flag and closes the listener so the accept loop ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using SyriTor.PackageCore;
using ChannelWe.Utilities.Logger.Loggers;
using System.Security.Cryptography;

namespace SyriTor
{
    /// <summary>
    /// Every member is static, so a process has one listener, one accept thread and one set of
    /// these fields. Per-connection state lives in the locals of taskList, apart from TerminalType.
    /// </summary>
    class MyServer
    {
        /// <summary>
        /// Condition of the accept loop in ThreadProc. It is volatile so that the false written by
        /// EndListening on another thread is seen at the loop's next test rather than as a cached
        /// value. StartListening sets it back to true so that a restart runs the loop again.
        /// </summary>
        private static volatile bool b_isServerAlive = true;
        /// <summary>
        /// Listening socket. Each StartListening creates and binds a new one, the accept loop reads
        /// it, and EndListening closes it; that Close makes a blocked Accept throw, so the loop
        /// reaches its flag test.
        /// </summary>
        private static Socket m_serverSocket;//负责传输
        /// <summary>
        /// Scratch targets for the ThreadPool out-parameters below. Each Get or Set call overwrites
        /// both, so a value only means something right after the call that filled it, and all
        /// callers share the same two fields.
        /// </summary>
        private static int m_threadsCount;
        private static int m_ioCount;
        private static Thread thd;
        /// <summary>
        /// Status dialog that ThreadProc builds when the TCP server is not to be started;
        /// ShowMainStatus displays it.
        /// </summary>
        private static MessageBoxB msg;
        private static FileLogger m_Logger;
        /// <summary>
        /// Parameterless delegate through which ShowMainStatus calls itself on the thread that owns
        /// msg.
        /// </summary>
        private delegate void ShowMethod();
        /// <summary>
        /// Path segment every request must contain, as "/cdms/receive!". A complete request without
        /// that text gets no reply at all. StartListening assigns it again before each start.
        /// </summary>
        private static string cdmsStr = "cdms";//for cdms 
        /// <summary>
        /// Model name derived from the login request and written to the Terminal row during that
        /// same login. Because it is static, there is one value for all connection threads, and it
        /// holds whatever the latest assignment on any thread put there.
        /// </summary>
        private static string TerminalType = "";

        #region Listening
        /// <summary>
        /// 建立监听线程
        /// </summary>
        /// <param name="port">监听端口</param>
        /// <returns></returns>
        public static void StartListening(int port)
        {
            // Any failure while creating, binding, listening or starting the thread is written to
            // ErrorLog_TCP.txt and swallowed. The caller gets no exception and no result. When
            // Bind or Listen fails, the accept thread is never started, because it is created
            // after them.
            try
            {
                cdmsStr = "cdms";
                // Re-arms the loop flag that EndListening cleared, before the new thread can test
                // it.
                b_isServerAlive = true;
                // IPAddress.Any binds the port on every local IPv4 interface; the socket takes its
                // address family from this endpoint.
                IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, port);
                m_serverSocket = new Socket(ipLocal.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                m_serverSocket.Bind(ipLocal);
                // Backlog of 10: up to ten completed connections can wait for Accept while the
                // accept thread is between calls. The operating system may refuse attempts beyond
                // that.
                m_serverSocket.Listen(10);
                thd = new Thread(ThreadProc);
                // A foreground thread, so the process stays alive while the accept loop runs or
                // while the dialog shown by ThreadProc is open.
                thd.IsBackground = false;
                thd.Start();
            }
            catch (Exception ex)
            {
                WriteErrLog("创建监听线程异常", ex);
            }
        }
        /// <summary>
        /// Stops accepting. The flag is cleared before Close so that, when Close makes the pending
        /// Accept throw, the loop's catch logs it and the while test then fails. Connections
        /// already handed to taskList keep running and are not closed here. It relies on an earlier
        /// StartListening having created the socket; before that, m_serverSocket is null and Close
        /// throws.
        /// </summary>
        public static void EndListening()
        {
            b_isServerAlive = false;
            m_serverSocket.Close();
        }
        #endregion

        #region Thread members
        /// <summary>
        /// Changes only the pool's worker-thread limit and passes the current I/O-completion limit
        /// back unchanged. Every connection occupies a pool worker for its whole life while blocked
        /// in Receive, so this limit bounds how many terminals are served at once; further
        /// connections wait in the pool queue. The bool returned by ThreadPool.SetMaxThreads, false
        /// when the value is refused, is ignored.
        /// </summary>
        public static void SetMaxThreads(int maxThreads)
        {
            ThreadPool.GetMaxThreads(out m_threadsCount, out m_ioCount);
            ThreadPool.SetMaxThreads(maxThreads, m_ioCount);
        }

        /// <summary>
        /// Sets how many workers the pool creates on demand before it starts adding threads slowly,
        /// again leaving the I/O value as it was. Connection handlers block for long periods, so
        /// this number governs how quickly each terminal in a burst of new ones gets a thread.
        /// </summary>
        public static void SetMinThreads(int minThreads)
        {
            ThreadPool.GetMinThreads(out m_threadsCount, out m_ioCount);
            ThreadPool.SetMinThreads(minThreads, m_ioCount);
        }

        /// <summary>
        /// Returns the worker-thread limit. The I/O limit read alongside it is left in m_ioCount
        /// and not returned.
        /// </summary>
        public static int GetMaxThreads()
        {
            ThreadPool.GetMaxThreads(out m_threadsCount, out m_ioCount);
            return m_threadsCount;
        }

        /// <summary>
        /// Returns the worker-thread minimum, in the same way as GetMaxThreads.
        /// </summary>
        public static int GetMinThreads()
        {
            ThreadPool.GetMinThreads(out m_threadsCount, out m_ioCount);
            return m_threadsCount;
        }
        #endregion

        #region server thread
        /// <summary>
        /// Body of the accept thread. With the flag set, it accepts until EndListening is called.
        /// Otherwise it shows a modal status dialog and then aborts its own thread, leaving the
        /// bound listener without an accept loop.
        /// </summary>
        private static void ThreadProc()
        {
            // MyUdpServer.IsStartTCPServer is read only once, after this five-second pause, so
            // later changes to it have no effect on this thread. The listener is already bound
            // during the pause, and connections made meanwhile wait in its backlog.
            Thread.Sleep(5000);
            string strMsg;
            if (MyUdpServer.IsStartTCPServer)
            {
                strMsg = string.Format("{0} Start Listening......", "ADPE");
                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                Console.WriteLine(strMsg);


                // Each pass blocks in Accept. Any failure, including the one Close causes during
                // EndListening, is logged and the flag is tested again; while the flag is still
                // true, the loop simply calls Accept once more.
                while (b_isServerAlive)
                {
                    try
                    {
                        Socket skt = m_serverSocket.Accept();
                        // The accepted socket travels as the work item's state, and from here
                        // taskList is responsible for closing it. Queueing returns at once, so a
                        // slow terminal never holds up Accept. If every pool worker is busy, the
                        // item waits in the queue with its connection already open.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(taskList), skt);
                    }
                    catch (Exception e)
                    {
                        WriteErrLog("连接异常", e);
                    }
                }
                return;
            }

            // Both texts are looked up by key through MainForm.GetString. The status text is also
            // stored in PackageCore.Utilities.MainStatus before the dialog is built.
            string title = MainForm.GetString("Tips");
            string msgp = MainForm.GetString("Myerver.MainStatus");
            PackageCore.Utilities.MainStatus = msgp;

            msg = new SyriTor.MessageBoxB(msgp, title, 1);
            ShowMainStatus();
            // Reached only after ShowMainStatus returns, that is, after the modal dialog has
            // closed. Abort then ends this thread by raising ThreadAbortException, which nothing
            // in the method catches.
            Thread.CurrentThread.Abort();//关闭当前线程
        }

        /// <summary>
        /// Shows msg modally on the thread that owns it. When msg reports InvokeRequired, the
        /// method re-enters itself through Invoke, where the test is false and ShowDialog runs.
        /// ShowDialog blocks the calling thread until the dialog is closed. msg is created on the
        /// accept thread just before ThreadProc calls this method.
        /// </summary>
        private static void ShowMainStatus()
        {//显示主播放器忙碌界面
            {
                if (msg.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
                {
                    ShowMethod d = new ShowMethod(ShowMainStatus);
                    msg.Invoke(d);
                }
                else
                {
                    msg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Per-connection handler run on a pool thread. It loops on Receive and appends decoded
        /// text to sb until the text contains a blank line (CRLF CRLF). It then treats everything
        /// from "/cdms/receive!" onward as the request and answers it, and the end of the dispatch
        /// block empties sb. It returns when the peer closes, so that Receive returns 0, or when an
        /// exception escapes the per-action catches, for example a failed Send inside one of them.
        /// The socket is closed on both paths.
        /// </summary>
        private static void taskList(object state)
        {//TCP连接新任务线程


            // Loop flag, cleared only when Receive returns 0. A request with no matching action
            // leaves it set, so the connection stays open for further requests.
            bool bFlag = true;
            // Request text gathered across receives. The end of the dispatch block empties it, and
            // the finally block drops the reference.
            StringBuilder sb = new StringBuilder();
            Socket workSocket = (Socket)state;
            string strMsg = "";
            string strMainMessage = "--------Start Connection{0}:{1}--------";
            // Peer address and port are read once, before any data arrives, for the connection log
            // line and for the outer catch's message.
            string strRIP = ((workSocket.RemoteEndPoint as IPEndPoint)).Address.ToString();
            string strRPort = ((workSocket.RemoteEndPoint as IPEndPoint)).Port.ToString();
            string StrMsg = string.Format(strMainMessage, strRIP, strRPort);
            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
            Console.WriteLine(StrMsg);
            // The outer try takes whatever escapes the per-action catches. The shutdown code after
            // the loop runs only when the loop ends normally; otherwise the finally block closes
            // the socket.
            try
            {
                //接收数据
                while (bFlag)
                {

                    // A new zero-filled buffer on each pass. The decoding below converts all 1024
                    // bytes, not just the received count. The zero bytes past that count become
                    // NUL characters that the Replace removes, so bytes from an earlier pass can
                    // never reappear.
                    byte[] revData = new byte[1024];
                    int len = workSocket.Available;
                    // Blocks until data arrives or the peer closes. A request longer than 1024
                    // bytes arrives over several passes and is joined in sb. Receive returns 0
                    // once the peer has shut down its sending side, and throws if the connection
                    // is reset.
                    int socketRev = workSocket.Receive(revData, 0, 1024, SocketFlags.None);
                    // Taken as soon as Receive returns and sent as the Received time in the
                    // syncPlayerTime1 reply. The gap to the Transmit time therefore covers this
                    // server's parsing and work on that request.
                    DateTime revDT = DateTime.UtcNow;

                    // Zero bytes means the peer closed. The flag ends the loop after this pass and
                    // control goes to the shutdown code that follows it; any partial text still in
                    // sb is not answered.
                    if (socketRev <= 0)
                    {
                        bFlag = false;
                        StrMsg = "Receive Empty String";
                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                        Console.WriteLine("\r\nReceive Empty String\r\n");
                    }
                    else
                    {
                        // ASCII decoding turns each byte above 127 into '?', so non-ASCII
                        // characters in query values or headers reach the parser as question
                        // marks.
                        string revStr = System.Text.Encoding.ASCII.GetString(revData);
                        // Removes the NULs produced by the unused tail of revData, and with them
                        // any NUL bytes the peer really sent.
                        revStr = revStr.Replace("\0", "");
                        sb.Append(revStr);
                        // The blank-line test below runs on the whole accumulated text, so a CRLF
                        // CRLF split across two receives is still found. Dispatch happens on the
                        // first complete header block. Any body bytes or second request already in
                        // the text become part of what the branches search.
                        string sbStr = sb.ToString();
                        Console.WriteLine("RevStr:" + sbStr);
                        // If received request, send response
                        if (sbStr.Contains("\r\n\r\n"))
                        {
                            Console.WriteLine(sbStr);
                            // All three start empty for every complete request. realContentStr
                            // stays empty when the path marker is missing; no action then matches
                            // and nothing is sent. DNSStr receives the raw If-Modified-Since text
                            // in the schedule and TIME.cfg actions.
                            string realContentStr = "";
                            string reAddStr = "";
                            string DNSStr = "";

                            // Everything before the first "/cdms/receive!", such as the method and
                            // a space, is dropped. The rest of the request line and every header
                            // stay in realContentStr, and every branch searches that text. For
                            // "GET /cdms/receive!login.action?sn=A1&model=2... HTTP/1.1" followed
                            // by headers, the text starts at the slash.
                            if (sbStr.Contains("/" + cdmsStr + "/receive!"))
                            {
                                realContentStr = sbStr.Substring(sbStr.IndexOf("/" + cdmsStr + "/receive!"));
                            }
                            // The actions below are tried in order, and the first one whose word
                            // is found anywhere in the text wins, headers included. "login" is
                            // checked before all others. The status test excludes "status2" so
                            // that the two status actions do not collide.
                            if (realContentStr != "")
                            {
                                if (realContentStr.Contains("login"))
                                {
                                    // All six keys must appear, and the parse below also needs
                                    // them in this order: sn, model, mac, ver, sense, display.
                                    // Each step cuts the text at its key and searches only what
                                    // follows. If a key is out of order, IndexOf returns -1,
                                    // Substring throws, and the catch answers 400.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("model=") && realContentStr.Contains("mac=") && realContentStr.Contains("ver=") && realContentStr.Contains("sense=") && realContentStr.Contains("display="))
                                    {

                                        try
                                        {
                                            //login
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            // Value extraction used throughout this method: after
                                            // the cut, the value runs from just past the key to
                                            // the first '&'. For "sn=AB12&model=2&...",
                                            // IndexOf('&') is 7 and Substring(3, 7 - 3) gives
                                            // "AB12". "sn=&model=..." gives an empty string, and a
                                            // text with no '&' at all gives a negative length that
                                            // throws.
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("model="));
                                            string termModel = realContentStr.Substring(6, realContentStr.IndexOf('&') - 6);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("mac="));
                                            string termMac = realContentStr.Substring(4, realContentStr.IndexOf('&') - 4);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("ver="));
                                            string termVer = realContentStr.Substring(4, realContentStr.IndexOf('&') - 4);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sense="));
                                            string termSense = realContentStr.Substring(6, realContentStr.IndexOf('&') - 6);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("display="));
                                            // display is treated as the last parameter and ends at
                                            // the space before the protocol version instead of at
                                            // '&'. If other parameters followed it, they would end
                                            // up inside termDis: "display=1&x=2 HTTP/1.1" gives
                                            // "1&x=2".
                                            string termDis = realContentStr.Substring(8, realContentStr.IndexOf(" ") - 8);

                                            reAddStr = ((IPEndPoint)workSocket.RemoteEndPoint).Address.ToString();

                                            // The model code chooses the terminal type written to
                                            // the Terminal row: "1" gives "SW110", "2" gives
                                            // "X86", "3" gives "Android", and any other value,
                                            // empty included, gives "SW110". downloadMMF later
                                            // reads this stored type to decide which media path
                                            // and name to send.
                                            switch (termModel)
                                            {
                                                case "1":
                                                    TerminalType = "SW110";
                                                    break;
                                                case "2":
                                                    TerminalType = "X86";
                                                    break;
                                                case "3":
                                                    TerminalType = "Android";
                                                    break;
                                                default:
                                                    TerminalType = "SW110";
                                                    break;
                                            }
                                            string screenStr = "";
                                            // The screen code becomes a width*height string stored
                                            // in Terminal.Screen. Codes outside 1 to 14, or
                                            // anything non-numeric, store "1920*1080". Matching is
                                            // on the exact text, so "01" is not "1" and falls to
                                            // the default.
                                            switch (termSense)
                                            {
                                                case "1":
                                                    screenStr = "1920*1080";
                                                    break;
                                                case "2":
                                                    screenStr = "1080*1920";
                                                    break;
                                                case "3":
                                                    screenStr = "1366*768";
                                                    break;
                                                case "4":
                                                    screenStr = "768*1366";
                                                    break;
                                                case "5":
                                                    screenStr = "720*1280";
                                                    break;
                                                case "6":
                                                    screenStr = "800*600";
                                                    break;
                                                case "7":
                                                    screenStr = "1024*768";
                                                    break;
                                                case "8":
                                                    screenStr = "1280*768";
                                                    break;
                                                case "9":
                                                    screenStr = "1280*800";
                                                    break;
                                                case "10":
                                                    screenStr = "1280*1024";
                                                    break;
                                                case "11":
                                                    screenStr = "1360*768";
                                                    break;
                                                case "12":
                                                    screenStr = "768*1360";
                                                    break;
                                                case "13":
                                                    screenStr = "1280*720";
                                                    break;
                                                case "14":
                                                    screenStr = "1024*1280";
                                                    break;
                                                default:
                                                    screenStr = "1920*1080";
                                                    break;
                                            }
                                            // Each request opens and disposes its own connection
                                            // on the database file, so no connection object is
                                            // shared between the pool threads handling different
                                            // terminals.
                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                dbConn.Open();
                                                SQLiteCommand cmd = dbConn.CreateCommand();
                                                // Loads every stored serial and tests membership in
                                                // memory. Null and empty serials are skipped, so a
                                                // request with an empty sn never matches and is
                                                // treated as unknown while the table holds any
                                                // serial.
                                                cmd.CommandText = "select SN_MACHINE from Terminal";
                                                SQLiteDataReader reader = cmd.ExecuteReader();
                                                List<string> listResult = new List<string>();
                                                while (reader.Read())
                                                {
                                                    string temp = reader.GetValue(0).ToString();
                                                    if (!string.IsNullOrEmpty(temp))
                                                    {
                                                        listResult.Add(temp);
                                                    }
                                                }
                                                reader.Close();
                                                reader.Dispose();
                                                // When the table holds no serial at all, neither the
                                                // update nor the 400 reply runs. The request then
                                                // falls through to the 200 login reply with nothing
                                                // written.
                                                if (listResult != null)
                                                {
                                                    if (listResult.Count > 0)
                                                    {
                                                        if (listResult.Contains(termSN))
                                                        {
                                                            // Marks the terminal online and stores the address
                                                            // seen on this socket, not one reported by the
                                                            // terminal, along with the reported mac, the screen
                                                            // string and the model type. The values go in as
                                                            // parameters, so their text never becomes part of
                                                            // the SQL.
                                                            cmd.CommandText = "update Terminal set Online=@online,IP=@ip,Mac=@mac,Screen=@screen ,TerminalType=@terminalType where SN_MACHINE=@sn";
                                                            cmd.Parameters.AddWithValue("@online", 1);
                                                            cmd.Parameters.AddWithValue("@ip", ((IPEndPoint)workSocket.RemoteEndPoint).Address.ToString());
                                                            cmd.Parameters.AddWithValue("@mac", termMac);
                                                            cmd.Parameters.AddWithValue("@screen", screenStr);
                                                            cmd.Parameters.AddWithValue("@terminalType", TerminalType);
                                                            cmd.Parameters.AddWithValue("@sn", termSN);
                                                            cmd.ExecuteNonQuery();
                                                            dbConn.Close();
                                                        }
                                                        else//数据库无此终端的登录记录
                                                        {
                                                            //send Http response
                                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                            httpResponse += "Content-Type: text/plain\r\n";
                                                            httpResponse += "Content-Length: 0\r\n";
                                                            // The Date header uses DateTime.Now with the "r"
                                                            // pattern, which formats the value as given and
                                                            // appends GMT without converting it, so the local
                                                            // clock time carries a GMT label. The same holds for
                                                            // every Date header in this method.
                                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                            httpResponse += "Connection: close\r\n";
                                                            httpResponse += "\r\n";
                                                            // An unknown serial gets a header-only 400. This
                                                            // request's database work stops here, and the log
                                                            // line says the terminal does not exist.
                                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                            workSocket.Send(sData);
                                                            StrMsg = "Terminal Not Exists";
                                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                                            Console.WriteLine("Terminal Not Exists");
                                                            dbConn.Close();
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }
                                            //1、send Http response
                                            string httpResponse2 = "HTTP/1.1 200 OK\r\n";
                                            httpResponse2 += "Apache-Coyote/1.1\r\n";
                                            httpResponse2 += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse2 += "0\r\n";
                                            httpResponse2 += "\r\n";
                                            // Sent only when every step above completed, or was
                                            // skipped, without throwing. An exception from parsing
                                            // or from SQLite goes to the catch, which answers 400
                                            // instead, so the terminal sees 200 only for a login
                                            // that raised nothing.
                                            byte[] sData2 = Encoding.ASCII.GetBytes(httpResponse2);
                                            workSocket.Send(sData2);
                                            StrMsg = "login success";
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                            Console.WriteLine("login success");
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            // Header-only 400 built line by line, with
                                            // Content-Length 0 and Connection: close, ended by the
                                            // blank line. The fixed name PlayList.SCH in
                                            // Content-Disposition appears in the error replies of
                                            // most actions, whatever was asked for.
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            // Despite the Connection: close header, the server
                                            // does not close after replying. The loop goes back to
                                            // Receive, and the connection ends only when the
                                            // terminal closes it or an exception escapes.
                                            workSocket.Send(sData);
                                            // The error file gets the exception message and stack
                                            // trace under a title meaning login error; the main
                                            // log only gets "login failed".
                                            WriteErrLog("登录出错", ex);
                                            StrMsg = "login failed";
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                            Console.WriteLine("login failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        // A login missing any of the six keys is refused without
                                        // touching the database and without an error-file entry,
                                        // only a console line.
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("login type Error");
                                    }
                                }
                                else if (realContentStr.Contains("status") && (!realContentStr.Contains("status2")))
                                {
                                    // Nine keys must appear, and the parse below needs them in
                                    // this order. downloadnum comes last and ends at the space
                                    // before the protocol version instead of at '&'.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("status=") && realContentStr.Contains("voltage=") && realContentStr.Contains("elec=") && realContentStr.Contains("fan=") && realContentStr.Contains("diskspace=") && realContentStr.Contains("wetless=") && realContentStr.Contains("temp=") && realContentStr.Contains("downloadnum="))
                                    {
                                        try
                                        {
                                            Console.WriteLine(realContentStr);
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("status="));
                                            string termStatus = realContentStr.Substring(7, realContentStr.IndexOf('&') - 7);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("voltage="));
                                            string termVoltage = realContentStr.Substring(8, realContentStr.IndexOf('&') - 8);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("elec="));
                                            string termElec = realContentStr.Substring(5, realContentStr.IndexOf('&') - 5);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("fan="));
                                            string termFan = realContentStr.Substring(4, realContentStr.IndexOf('&') - 4);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("diskspace="));
                                            string termDiskSpace = realContentStr.Substring(10, realContentStr.IndexOf('&') - 10);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("wetless="));
                                            string termWetless = realContentStr.Substring(8, realContentStr.IndexOf('&') - 8);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("temp="));
                                            string termTemp = realContentStr.Substring(5, realContentStr.IndexOf('&') - 5);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("downloadnum="));
                                            string termDownloadNum = realContentStr.Substring(12, realContentStr.IndexOf(" ") - 12);

                                            // downloadnum is converted before the database is
                                            // opened, so a non-numeric or out-of-range value sends
                                            // the 400 reply with nothing written. "downloadnum=-1"
                                            // converts to -1, which skips the DownLoad update
                                            // below.
                                            int dNum = Convert.ToInt32(termDownloadNum);

                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                dbConn.Open();
                                                SQLiteCommand cmd = dbConn.CreateCommand();
                                                // A status code of "13" skips the Terminal update,
                                                // so that heartbeat neither marks the terminal
                                                // online nor refreshes HeartbeatTime. Any other code
                                                // must parse as an int; otherwise int.Parse throws
                                                // and the reply is 400 before the DownLoad update
                                                // runs.
                                                if (termStatus != "13")
                                                {
                                                    // Sets Online to 1 on each such heartbeat, together
                                                    // with state, address, disk value and time. A serial
                                                    // with no Terminal row changes nothing and still
                                                    // gets the 200 reply.
                                                    cmd.CommandText = "update Terminal set Online=1,State=@state,IP=@ip,Disks=@disks,HeartbeatTime=@heartbeatTime where SN_MACHINE=@sn";
                                                    cmd.Parameters.AddWithValue("@state", int.Parse(termStatus));
                                                    cmd.Parameters.AddWithValue("@ip", ((IPEndPoint)workSocket.RemoteEndPoint).Address.ToString());
                                                    cmd.Parameters.AddWithValue("@disks", termDiskSpace);
                                                    // HeartbeatTime is stored as text from
                                                    // DateTime.Now.ToString(): local time, in the format
                                                    // of the machine's current culture.
                                                    cmd.Parameters.AddWithValue("@heartbeatTime", DateTime.Now.ToString());
                                                    cmd.Parameters.AddWithValue("@sn", termSN);
                                                    cmd.ExecuteNonQuery();
                                                }
                                                if (dNum >= 0)
                                                {
                                                    // The command may still hold the parameters of the
                                                    // Terminal update, so they are cleared before reuse
                                                    // and @sn is added again. Only a count of zero or
                                                    // more is written.
                                                    cmd.Parameters.Clear();
                                                    // Writes the count to the DownLoad row for this
                                                    // serial. Without such a row, the update changes
                                                    // nothing and raises no error.
                                                    cmd.CommandText = "update DownLoad set DownLoadNum=@downloadNum where TerminalID=@sn";
                                                    cmd.Parameters.AddWithValue("@downloadNum", dNum);
                                                    cmd.Parameters.AddWithValue("@sn", termSN);
                                                    cmd.ExecuteNonQuery();
                                                }
                                                dbConn.Close();
                                            }

                                            string httpResponse2 = "HTTP/1.1 200 OK\r\n";
                                            httpResponse2 += "Server: Apache-Coyote/1.1 ";
                                            httpResponse2 += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse2 += "0\r\n";
                                            httpResponse2 += "\r\n";
                                            //1、send Http response
                                            byte[] sData2 = Encoding.ASCII.GetBytes(httpResponse2);
                                            // Reached only when both updates ran, or were skipped,
                                            // without an exception. Any failure from the parse
                                            // onward leads to the catch, its 400 reply and an
                                            // error-file entry.
                                            workSocket.Send(sData2);
                                            StrMsg = "status success";
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                            Console.WriteLine("status success");
                                        }
                                        catch (Exception ex)
                                        {
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            // No transaction wraps the two updates, so a Terminal
                                            // update that already ran stays written when the
                                            // DownLoad update after it throws into this catch.
                                            WriteErrLog("Update Status  Error", ex);
                                            StrMsg = "status failed";
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                            Console.WriteLine("status failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        // Missing keys get the 400 directly, with no parsing, no
                                        // database work and no error-file entry.
                                        workSocket.Send(sData);
                                        Console.WriteLine("status Type Error");
                                    }
                                }
                                else if (realContentStr.Contains("status2"))
                                {
                                    // Every status2 request gets the same fixed XML body; neither
                                    // its parameters nor the database are read.
                                    string content = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><LastModifyTimes><Schedule>4070883660000</Schedule></LastModifyTimes><!--7df361d91b6e1cf7000b89695d4abba1-->";
                                    string httpResponse = "HTTP/1.1 200 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    // Content-Length is content.Length, the character count, which
                                    // equals the byte count because the body is plain ASCII.
                                    httpResponse += "Content-Length:" + content.Length.ToString() + "\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    // Headers and body go out in two Send calls; the terminal
                                    // receives them as one byte stream.
                                    workSocket.Send(Encoding.ASCII.GetBytes(content));
                                    StrMsg = "status2 success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("status2 success");
                                }
                                else if (realContentStr.Contains("downloadVolumecfg.action?"))
                                {
                                    // This action and the next four (volume, port, system
                                    // parameter, V59 software and channel configuration) each get
                                    // a fixed header-only reply with status code 404 and
                                    // Content-Length 0, logged as success. Nothing is read from
                                    // the request or the database. Their tests include ".action?",
                                    // so a request without a query string does not match them.
                                    string httpResponse = "HTTP/1.1 404 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    httpResponse += "Content-Length:0\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    StrMsg = "downloadVolumecfg success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("downloadVolumecfg success");
                                }
                                else if (realContentStr.Contains("downloadPortConfig.action?"))
                                {
                                    string httpResponse = "HTTP/1.1 404 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    httpResponse += "Content-Length:0\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    StrMsg = "downloadPortConfig success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("downloadPortConfig success");
                                }
                                else if (realContentStr.Contains("downloadSysParaConfig.action?"))
                                {
                                    string httpResponse = "HTTP/1.1 404 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    httpResponse += "Content-Length:0\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    StrMsg = "downloadSysParaConfig success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("downloadSysParaConfig success");
                                }
                                else if (realContentStr.Contains("downloadV59Soft.action?"))
                                {
                                    string httpResponse = "HTTP/1.1 404 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    httpResponse += "Content-Length:0\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    StrMsg = "downloadV59Soft success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("downloadV59Soft success");
                                }
                                else if (realContentStr.Contains("downloadChannelcfg.action?"))
                                {
                                    string httpResponse = "HTTP/1.1 404 OK\r\n";
                                    httpResponse += "Apache-Coyote/1.1\r\n";
                                    httpResponse += "Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                    httpResponse += "Content-Type:text/plain\r\n";
                                    httpResponse += "Content-Length:0\r\n";
                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                    httpResponse += "Connection: close\r\n";
                                    httpResponse += "\r\n";
                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                    workSocket.Send(sData);
                                    StrMsg = "downloadChannelcfg success";
                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                                    Console.WriteLine("downloadChannelcfg success");
                                }
                                else if (realContentStr.Contains("downloadSCH"))
                                {
                                    // Needs sn= and type=. type is read as the last parameter and
                                    // ends at the space before the protocol version. Only type 0
                                    // is served: another number gets 400, and a non-number makes
                                    // Convert.ToInt32 throw into the catch, which also sends 400.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("type="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("type="));
                                            string termType = realContentStr.Substring(5, realContentStr.IndexOf(" ") - 5);
                                            DateTime schLastModify = DateTime.MinValue;
                                            string schDir = null;
                                            if (Convert.ToInt32(termType) == 0)
                                            {
                                                DateTime ifModify = DateTime.MinValue;
                                                if (sbStr.Contains("If-Modified-Since"))
                                                {
                                                    // Header extraction: "If-Modified-Since" is 17
                                                    // characters and ": " adds 2, hence the 19, and the
                                                    // length stops at the first " GMT" after it. For a
                                                    // header written as <weekday>, <day> <month> <year>
                                                    // <time> GMT, the substring is that text without "
                                                    // GMT", and DateTime.Parse reads it as a time of
                                                    // unspecified kind. The presence test is
                                                    // case-sensitive, so a lowercase header name counts
                                                    // as absent.
                                                    int ifTimeLenth = realContentStr.IndexOf(" GMT") - realContentStr.IndexOf("If-Modified-Since") - 19;
                                                    DNSStr = realContentStr.Substring(realContentStr.IndexOf("If-Modified-Since") + 19, ifTimeLenth);
                                                    // A value DateTime.Parse cannot read, or a header
                                                    // with no later " GMT", throws, and the request gets
                                                    // the 400 from the catch.
                                                    ifModify = DateTime.Parse(DNSStr);
                                                }
                                                using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                                {
                                                    dbConn.Open();
                                                    SQLiteCommand cmd = dbConn.CreateCommand();
                                                    // Looks up SchLastModify by serial. An empty or NULL
                                                    // value leaves DateTime.MinValue in place, and when
                                                    // several rows share the serial, the last row read
                                                    // wins.
                                                    cmd.CommandText = "select SchLastModify from Terminal where SN_MACHINE=@sn";
                                                    cmd.Parameters.AddWithValue("@sn", termSN);
                                                    SQLiteDataReader reader = cmd.ExecuteReader();
                                                    while (reader.Read())
                                                    {
                                                        string temp = reader.GetValue(0).ToString();
                                                        if (!string.IsNullOrEmpty(temp))
                                                        {
                                                            // The stored text is parsed with the current
                                                            // culture, so it must be in a form that culture
                                                            // reads; otherwise the throw ends in the 400 reply.
                                                            schLastModify = DateTime.Parse(temp);
                                                        }
                                                    }
                                                    reader.Close();
                                                    // The second lookup reuses the command and its
                                                    // attached @sn parameter, changing only the column.
                                                    cmd.CommandText = "select SchPath from Terminal where SN_MACHINE=@sn";
                                                    SQLiteDataReader reader2 = cmd.ExecuteReader();
                                                    while (reader2.Read())
                                                    {
                                                        string temp = reader2.GetValue(0).ToString();
                                                        if (!string.IsNullOrEmpty(temp))
                                                        {
                                                            schDir = temp;
                                                        }
                                                    }
                                                    reader2.Close();
                                                    dbConn.Close();
                                                }

                                                // The file is sent only when the stored time is
                                                // strictly later than the client's. Without the
                                                // header, ifModify stays MinValue, so any stored
                                                // time sends the file. With nothing stored, both
                                                // sides are MinValue and the reply is 304. DateTime
                                                // comparison uses ticks alone, so no time-zone
                                                // adjustment happens on either side.
                                                if (ifModify < schLastModify)
                                                {
                                                    // The schedule is always the file PlayList.SCH
                                                    // inside the folder held in SchPath.
                                                    schDir = schDir + "\\PlayList.SCH";

                                                    if ((schDir != null) && (File.Exists(schDir)))
                                                    {
                                                        strMsg = string.Format("{0} {1}", schDir, "Start");
                                                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                        Console.WriteLine(string.Format("{0} {1}", schDir, "Start"));

                                                        FileInfo fInfo = new FileInfo(schDir);
                                                        //1、send Http response
                                                        string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                        httpResponse += "Server: Apache-Coyote/1.1 ";

                                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                        // Last-modified carries the stored SchLastModify,
                                                        // the same value the comparison above uses, rather
                                                        // than the file's write time.
                                                        httpResponse += "Last-modified: " + schLastModify.ToString("r") + "\r\n";
                                                        httpResponse += "Content-Type: text/plain\r\n";
                                                        if (reAddStr != "")
                                                        {
                                                            int readLen = Convert.ToInt32(reAddStr);
                                                            FileStream fileStream = new FileStream(schDir, FileMode.Open, FileAccess.Read);
                                                            BinaryReader br = new BinaryReader(fileStream);
                                                            br.BaseStream.Position = readLen;
                                                            httpResponse += "Content-Length:" + (fInfo.Length - readLen).ToString() + "\r\n";//file//auto len
                                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                            httpResponse += "Connection: close\r\n";
                                                            httpResponse += "\r\n";

                                                            //send File
                                                            byte[] odata = new byte[1024];
                                                            int ilen = 0;
                                                            if ((ilen = br.Read(odata, 0, odata.Length)) != 0)
                                                            {
                                                                workSocket.Send(odata, ilen, SocketFlags.None);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Content-Length is the file size that FileInfo read
                                                            // above. SendFile then streams the whole file after
                                                            // the headers without loading it into memory in this
                                                            // method.
                                                            httpResponse += "Content-Length: " + (fInfo.Length).ToString() + "\r\n";//file//auto len
                                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                            httpResponse += "Connection: close\r\n";
                                                            httpResponse += "\r\n";
                                                            //2、send Http response
                                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                            workSocket.Send(sData);
                                                            workSocket.SendFile(schDir);
                                                            strMsg = string.Format("{0} {1}", schDir, "End");
                                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                            Console.WriteLine(string.Format("{0} {1}", schDir, "End"));
                                                        }

                                                        // After a full send, Download.CurrentCount for this
                                                        // terminal goes up by one through a read followed by
                                                        // a write. A stored 3 becomes 4. With no Download
                                                        // row, the read finds nothing, 1 is computed, and
                                                        // the update matches no row.
                                                        using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                                        {
                                                            int CurrentCount = 0;
                                                            dbConn.Open();
                                                            SQLiteCommand cmd = dbConn.CreateCommand();
                                                            cmd.CommandText = "select CurrentCount from Download where TerminalID=@sn";
                                                            cmd.Parameters.AddWithValue("@sn", termSN);
                                                            SQLiteDataReader reader2 = cmd.ExecuteReader();

                                                            while (reader2.Read())
                                                            {
                                                                CurrentCount = reader2.GetInt32(0);
                                                            }
                                                            Console.WriteLine("Before DownSCH->CurrentCount:" + CurrentCount.ToString());
                                                            reader2.Close();
                                                            // A new command, so the select's parameter does not
                                                            // carry over; both parameters are attached afresh.
                                                            cmd = dbConn.CreateCommand();
                                                            cmd.CommandText = "update Download set CurrentCount=@currentCount where TerminalID=@sn";
                                                            cmd.Parameters.AddWithValue("@currentCount", ++CurrentCount);
                                                            cmd.Parameters.AddWithValue("@sn", termSN);
                                                            Console.WriteLine("After DownSCH->CurrentCount:" + CurrentCount.ToString());
                                                            cmd.ExecuteNonQuery();
                                                            dbConn.Close();
                                                        }
                                                    }
                                                    else//文件不存在
                                                    {

                                                        // No schedule file on disk: a 404 whose body is the
                                                        // fixed text, with Content-Length equal to its
                                                        // character count. The whole reply, body included,
                                                        // is written to the log.
                                                        string strResult = "Http Status 404 SCH Not Found";
                                                        string httpResponse = "HTTP/1.1 404 \r\n";
                                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                        httpResponse += "Content-Type: text/plain\r\n";
                                                        httpResponse += "Content-Length: " + strResult.Length + "\r\n";//auto len
                                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                        httpResponse += "Connection: close\r\n";
                                                        httpResponse += "\r\n";
                                                        httpResponse += strResult;
                                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                        workSocket.Send(sData);
                                                        strMsg = string.Format("{0} {1} {2}", "PlayList.SCH file not Found", "\r\nSendData:", httpResponse);
                                                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                        Console.WriteLine("PlayList.SCH file not Found");
                                                        Console.WriteLine("\r\nSendData:" + httpResponse);

                                                    }
                                                }
                                                else//playData 未 changed
                                                {
                                                    //send 304 Http response
                                                    string httpResponse = "HTTP/1.1 304 \r\n";
                                                    httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                    httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                    httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                    httpResponse += "Content-Type: text/plain\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    // Not modified: a 304 with no Content-Length and no
                                                    // body, just the headers and the blank line. The log
                                                    // line shows both times that were compared.
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    strMsg = "file not modify->IfModified:" + ifModify + "SchLastModify:" + schLastModify;
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(strMsg);
                                                }
                                            }
                                            else//非SCH文件
                                            {
                                                //send Http response
                                                string httpResponse = "HTTP/1.1 400 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Content-Length: 0\r\n";
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                // A type other than 0 is refused with 400 before any
                                                // database access.
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                Console.WriteLine("DonwloadSch Type Error");
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // Reached by any throw in the schedule steps, such as
                                            // a bad type or date, a database error or a failed
                                            // send. The error-file entry is titled as a
                                            // schedule-send error.
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            Console.WriteLine("check table  Error");
                                            WriteErrLog("发送sch文件出错", ex);
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        // Without both sn= and type=, the request gets 400
                                        // directly, with no error-file entry.
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("DonwloadSch Type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadPLS"))//下载视频列表
                                {
                                    // Needs sn= and fid=. fid is read as the last parameter,
                                    // ending at the space before the protocol version, and names
                                    // the Media row whose Path is sent.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("fid="))
                                    {

                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("fid="));
                                            string fidStr = realContentStr.Substring(4, realContentStr.IndexOf(" ") - 4);
                                            string filePath = null;
                                            string fileFilm = null;
                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                dbConn.Open();
                                                SQLiteCommand cmd = dbConn.CreateCommand();
                                                // Both queries here select the same Path column for
                                                // the fid, so fileFilm ends up holding the same
                                                // string as filePath, and that stored path is the
                                                // attachment name sent below. When several rows
                                                // share the fid, the last row read wins.
                                                cmd.CommandText = "select Path from Media where fid=@fid";
                                                cmd.Parameters.AddWithValue("@fid", fidStr);
                                                SQLiteDataReader reader = cmd.ExecuteReader();
                                                while (reader.Read())
                                                {
                                                    string temp = reader.GetValue(0).ToString();
                                                    filePath = temp;
                                                }
                                                reader.Close();
                                                cmd = dbConn.CreateCommand();
                                                cmd.CommandText = "select Path from Media where fid=@fid";
                                                cmd.Parameters.AddWithValue("@fid", fidStr);
                                                SQLiteDataReader reader2 = cmd.ExecuteReader();
                                                while (reader2.Read())
                                                {
                                                    string temp = reader2.GetValue(0).ToString();
                                                    fileFilm = temp;
                                                }
                                                reader2.Close();
                                                dbConn.Close();
                                            }

                                            // Both values must have been found and the file must
                                            // exist. A missing Media row leaves them null, and a
                                            // NULL Path becomes an empty string, which File.Exists
                                            // rejects; either way the 404 below is sent.
                                            if ((filePath != null) && (fileFilm != null) && File.Exists(filePath))
                                            {
                                                strMsg = string.Format("{0} {1}", filePath, "Start");
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(string.Format("{0} {1}", filePath, "Start"));

                                                FileInfo fInfo = new FileInfo(filePath);
                                                string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1\r\n";
                                                httpResponse += "X-Powered-By:Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=" + fileFilm + "\r\n";
                                                // Here Last-modified is the file's own write time in
                                                // local time, formatted with the "r" pattern like
                                                // the Date header.
                                                httpResponse += "Last-modified: " + fInfo.LastWriteTime.ToString("r") + "\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                if (reAddStr != "")
                                                {
                                                    int readLen = Convert.ToInt32(reAddStr);
                                                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                                    BinaryReader br = new BinaryReader(fileStream);
                                                    br.BaseStream.Position = readLen;
                                                    httpResponse += "Content-Length:" + (fInfo.Length - readLen).ToString() + "\r\n";//file
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";

                                                    //send File
                                                    byte[] odata = new byte[1024];
                                                    int ilen = 0;
                                                    if ((ilen = br.Read(odata, 0, odata.Length)) != 0)
                                                    {
                                                        workSocket.Send(odata, ilen, SocketFlags.None);
                                                    }
                                                }
                                                else
                                                {
                                                    httpResponse += "Content-Length:" + fInfo.Length.ToString() + "\r\n";//file
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    //2、send Http response
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    workSocket.SendFile(filePath);
                                                    strMsg = string.Format("{0} {1}", filePath, "End");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", filePath, "End"));
                                                }

                                                // After the send, RefCount for the fid is read and
                                                // an update of Media.RefCount is issued with that
                                                // value minus one. Then Download.CurrentCount for
                                                // the terminal is read and written back plus one.
                                                // One local holds both numbers in turn: RefCount 5
                                                // writes 4, and a CurrentCount of 2 then becomes 3.
                                                // Without a Download row, the local still holds 4
                                                // when it is incremented, but that update matches no
                                                // row.
                                                using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                                {
                                                    int CurrentCount = 0;
                                                    dbConn.Open();
                                                    SQLiteCommand cmd = dbConn.CreateCommand();
                                                    cmd.CommandText = "select RefCount from Media where fid=@fid";//ref
                                                    cmd.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader0 = cmd.ExecuteReader();
                                                    while (reader0.Read())
                                                    {
                                                        CurrentCount = reader0.GetInt32(0);
                                                    }
                                                    reader0.Close();
                                                    cmd = dbConn.CreateCommand();
                                                    cmd.CommandText = "update Media set RefCount=@refCount where fid=@fid";
                                                    cmd.Parameters.AddWithValue("@refCount", --CurrentCount);
                                                    cmd.Parameters.AddWithValue("@fid", termSN);
                                                    cmd.ExecuteNonQuery();

                                                    SQLiteCommand cmd2 = dbConn.CreateCommand();
                                                    cmd2.CommandText = "select CurrentCount from Download where TerminalID=@sn";
                                                    cmd2.Parameters.AddWithValue("@sn", termSN);
                                                    SQLiteDataReader reader2 = cmd2.ExecuteReader();

                                                    while (reader2.Read())
                                                    {
                                                        CurrentCount = reader2.GetInt32(0);
                                                    }
                                                    reader2.Close();
                                                    Console.WriteLine("Before DownPLS->CurrentCount:" + CurrentCount.ToString());
                                                    SQLiteCommand cmd3 = dbConn.CreateCommand();
                                                    cmd3.CommandText = "update Download set CurrentCount=@currentCount where TerminalID=@sn";
                                                    cmd3.Parameters.AddWithValue("@currentCount", ++CurrentCount);
                                                    cmd3.Parameters.AddWithValue("@sn", termSN);
                                                    cmd3.ExecuteNonQuery();
                                                    dbConn.Close();
                                                    Console.WriteLine("After DownPLS->CurrentCount:" + CurrentCount.ToString());
                                                }
                                            }
                                            else//文件不存在
                                            {
                                                //send Http response
                                                string strResult = "Http Status 404 PLS Not Found";
                                                string httpResponse = "HTTP/1.1 404 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Content-Length: " + strResult.Length + "\r\n";//file
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                httpResponse += strResult;
                                                // The log line names the path looked up. It is empty
                                                // when the Media row was missing, since null
                                                // concatenates as nothing.
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                strMsg = "File Not Found" + filePath;
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(filePath);
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // A database error, a bad parameter or a failure
                                            // during SendFile ends here. When the failure comes
                                            // after the headers went out, this 400 follows a
                                            // partial reply on the same connection.
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("发送pls文件出错", ex);
                                            Console.WriteLine("Table Error");
                                        }
                                    }
                                    else
                                    {
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("Type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadMMF"))//下載媒体文件
                                {
                                    // Same shape as downloadPLS, but which column supplies the
                                    // file depends on the terminal type that the last login stored
                                    // for this serial.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("fid="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("fid="));
                                            string fidStr = realContentStr.Substring(4, realContentStr.IndexOf(" ") - 4);
                                            string strTerminalType = "";

                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                dbConn.Open();
                                                SQLiteCommand cmd1 = dbConn.CreateCommand();
                                                // Reads the stored TerminalType for the serial; an
                                                // unknown serial leaves strTerminalType empty. This
                                                // connection is closed before the second one below
                                                // is opened.
                                                cmd1.CommandText = "select TerminalType from Terminal where SN_MACHINE=@sn";
                                                cmd1.Parameters.AddWithValue("@sn", termSN);
                                                SQLiteDataReader reader1 = cmd1.ExecuteReader();
                                                while (reader1.Read())
                                                {
                                                    strTerminalType = reader1.GetValue(0).ToString();
                                                }
                                                reader1.Close();
                                                dbConn.Close();
                                            }

                                            string filePath = null;
                                            string fileFilm = null;

                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                string strTemp = "";
                                                dbConn.Open();
                                                SQLiteCommand cmd = dbConn.CreateCommand();

                                                // "SW110" terminals get Media.Path1, falling back to
                                                // Media.Path when Path1 is empty or NULL or the row
                                                // is missing, and take the download name from Sig.
                                                // "Android" terminals get Path5159 and Sig5159 with
                                                // no fallback. Any other type, "X86" and an empty
                                                // type included, leaves both values null, so the
                                                // request ends in the 404 below.
                                                if (strTerminalType == "SW110")
                                                {
                                                    cmd.CommandText = "select Path1 from Media where fid=@fid";
                                                    cmd.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader = cmd.ExecuteReader();
                                                    while (reader.Read())
                                                    {
                                                        strTemp = reader.GetValue(0).ToString();
                                                        filePath = strTemp;
                                                    }
                                                    reader.Close();
                                                    // The fallback reuses the command with its @fid
                                                    // parameter still attached, changing only the
                                                    // column.
                                                    if (string.IsNullOrEmpty(strTemp))
                                                    {
                                                        cmd.CommandText = "select Path from Media where fid=@fid";
                                                        SQLiteDataReader reader1 = cmd.ExecuteReader();
                                                        while (reader1.Read())
                                                        {
                                                            strTemp = reader1.GetValue(0).ToString();
                                                            filePath = strTemp;
                                                        }
                                                        reader1.Close();
                                                    }

                                                    SQLiteCommand cmd2 = dbConn.CreateCommand();
                                                    cmd2.CommandText = "select Sig from Media where fid=@fid";
                                                    cmd2.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader2 = cmd2.ExecuteReader();
                                                    while (reader2.Read())
                                                    {
                                                        string temp = reader2.GetValue(0).ToString();
                                                        fileFilm = temp;
                                                    }
                                                    reader2.Close();
                                                    dbConn.Close();
                                                }
                                                else if (strTerminalType == "Android")
                                                {
                                                    cmd.CommandText = "select Path5159 from Media where fid=@fid";
                                                    cmd.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader = cmd.ExecuteReader();
                                                    while (reader.Read())
                                                    {
                                                        strTemp = reader.GetValue(0).ToString();
                                                        filePath = strTemp;
                                                    }
                                                    reader.Close();

                                                    SQLiteCommand cmd2 = dbConn.CreateCommand();
                                                    cmd2.CommandText = "select Sig5159 from Media where fid=@fid";
                                                    cmd2.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader2 = cmd2.ExecuteReader();
                                                    while (reader2.Read())
                                                    {
                                                        string temp = reader2.GetValue(0).ToString();
                                                        fileFilm = temp;
                                                    }
                                                    reader2.Close();
                                                    dbConn.Close();
                                                }
                                            }
                                            // Writes the chosen path and name to ErrorLog_TCP.txt
                                            // on every media request, whether or not the file is
                                            // found. With a null exception, WriteErrLog writes
                                            // only the date and title lines.
                                            WriteErrLog("send media file                         " + filePath + "          ||" + fileFilm, null);
                                            // The existence test is on filePath. fileFilm only has
                                            // to be non-null, so a NULL Sig, read as an empty
                                            // string, still passes and is sent as an empty
                                            // attachment name.
                                            if ((filePath != null) && (fileFilm != null) && File.Exists(filePath))
                                            {
                                                strMsg = string.Format("{0} {1}", filePath, "Start");
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(string.Format("{0} {1}", filePath, "Start"));

                                                FileInfo fInfo = new FileInfo(filePath);
                                                //1、send Http response
                                                string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1\r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                // The attachment name comes from Sig or Sig5159
                                                // rather than from filePath.
                                                httpResponse += "Content-Disposition:attachment;filename=" + fileFilm + "\r\n";
                                                httpResponse += "Last-modified: " + fInfo.LastWriteTime.ToString("r") + "\r\n";
                                                httpResponse += "Content-Type:text/plain\r\n";
                                                if (reAddStr != "")
                                                {
                                                    int readLen = Convert.ToInt32(reAddStr);
                                                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                                    BinaryReader br = new BinaryReader(fileStream);
                                                    br.BaseStream.Position = readLen;
                                                    httpResponse += "Content-Length:" + (fInfo.Length - readLen).ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";

                                                    //send File
                                                    byte[] odata = new byte[1024];
                                                    int ilen = 0;
                                                    if ((ilen = br.Read(odata, 0, odata.Length)) != 0)
                                                    {
                                                        workSocket.Send(odata, ilen, SocketFlags.None);
                                                    }
                                                }
                                                else
                                                {
                                                    httpResponse += "Content-Length:" + fInfo.Length.ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    //2、send Http response
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    workSocket.SendFile(filePath);
                                                    strMsg = string.Format("{0} {1}", filePath, "End");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", filePath, "End"));
                                                }

                                                // Same bookkeeping as in downloadPLS: Media.RefCount
                                                // is written one lower and the terminal's
                                                // Download.CurrentCount one higher.
                                                using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                                {
                                                    int CurrentCount = 0;
                                                    dbConn.Open();
                                                    SQLiteCommand cmd = dbConn.CreateCommand();
                                                    cmd.CommandText = "select RefCount from Media where fid=@fid";//ref
                                                    cmd.Parameters.AddWithValue("@fid", fidStr);
                                                    SQLiteDataReader reader0 = cmd.ExecuteReader();
                                                    while (reader0.Read())
                                                    {
                                                        CurrentCount = reader0.GetInt32(0);
                                                    }
                                                    reader0.Close();
                                                    cmd = dbConn.CreateCommand();
                                                    cmd.CommandText = "update Media set RefCount=@refCount where fid=@fid";
                                                    cmd.Parameters.AddWithValue("@refCount", --CurrentCount);
                                                    cmd.Parameters.AddWithValue("@fid", termSN);
                                                    cmd.ExecuteNonQuery();

                                                    SQLiteCommand cmd2 = dbConn.CreateCommand();
                                                    cmd2.CommandText = "select CurrentCount from Download where TerminalID=@sn";
                                                    cmd2.Parameters.AddWithValue("@sn", termSN);
                                                    SQLiteDataReader reader2 = cmd2.ExecuteReader();
                                                    while (reader2.Read())
                                                    {
                                                        CurrentCount = reader2.GetInt32(0);
                                                    }
                                                    reader2.Close();
                                                    Console.WriteLine("Before DownMedia->CurrentCount:" + CurrentCount.ToString());
                                                    SQLiteCommand cmd3 = dbConn.CreateCommand();
                                                    cmd3.CommandText = "update Download set CurrentCount=@currentCount where TerminalID=@sn";
                                                    cmd3.Parameters.AddWithValue("@currentCount", ++CurrentCount);
                                                    cmd3.Parameters.AddWithValue("@sn", termSN);
                                                    cmd3.ExecuteNonQuery();
                                                    dbConn.Close();
                                                    Console.WriteLine("After DownMedia->CurrentCount:" + CurrentCount.ToString());
                                                }
                                            }
                                            else//文件不存在
                                            {
                                                //send Http response
                                                string strResult = "Http Status 404 Media File Not Found";
                                                string httpResponse = "HTTP/1.1 404 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Content-Length: " + strResult.Length + "\r\n";//file
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                httpResponse += strResult;
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                // The log line gives both the path looked up and the
                                                // fid, so a missing row (empty path) can be told
                                                // apart from a missing file.
                                                strMsg = string.Format("File Not Found->{0}***Fid->{1}", filePath, fidStr);
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(strMsg);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("发送媒体文件出错", ex);
                                            Console.WriteLine("Table Error");
                                        }
                                    }
                                    else
                                    {
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("Type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadSYS"))
                                {
                                    // Needs sn=, ver= and type=. No file is sent: the reply is 200
                                    // with headers only and no Content-Length. If cutting out the
                                    // three values throws, the catch answers 400 and writes an
                                    // error-file entry instead.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("ver=") && realContentStr.Contains("type="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("ver="));
                                            string pkgVer = realContentStr.Substring(4, realContentStr.IndexOf('&') - 4);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("type="));
                                            string term_type = realContentStr.Substring(6, realContentStr.IndexOf('&') - 5);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            // This title, meaning a system file download error, is
                                            // shared by the catches of every action from here to
                                            // downloadRTDSoft, except syncPlayerTime1, whose catch
                                            // writes no entry. The console line is what tells them
                                            // apart.
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadSYS failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadSYS type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadSysSoft"))
                                {
                                    // Sends the package StartupPath\pkg\SOFTWARE<ver>.pkg, where
                                    // ver is the last parameter and ends at a space. For ver=abc
                                    // the file is SOFTWAREabc.pkg; an absent file gets the 404
                                    // below.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("ver="))
                                    {

                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("ver="));
                                            string pkgVer = realContentStr.Substring(4, realContentStr.IndexOf(' ') - 4);
                                            string pkgDir = System.Windows.Forms.Application.StartupPath + "\\pkg";
                                            string filePath = System.Windows.Forms.Application.StartupPath + "\\pkg\\SOFTWARE" + pkgVer + ".pkg";
                                            // The ver text goes straight into the path, so the
                                            // resolved full path must lie under the pkg folder
                                            // before the file is looked up. A ver whose dot-dot
                                            // segments lead out of that folder gets the 404 reply,
                                            // just like a missing file. Characters that
                                            // GetFullPath rejects make it throw, which ends in
                                            // 400.
                                            if (IsInsideFolder(filePath, pkgDir) && File.Exists(filePath))
                                            {
                                                strMsg = string.Format("{0} {1}", filePath, "Start");
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(string.Format("{0} {1}", filePath, "Start"));

                                                FileInfo fInfo = new FileInfo(filePath);
                                                string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1\r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                // The attachment name sent is the full server-side
                                                // path of the package, not just its file name.
                                                httpResponse += "Content-Disposition:attachment;filename=" + filePath + "\r\n";
                                                httpResponse += "Last-modified: " + fInfo.LastWriteTime.ToString("r") + "\r\n";
                                                httpResponse += "Content-Type:text/plain\r\n";
                                                if (reAddStr != "")
                                                {
                                                    int readLen = Convert.ToInt32(reAddStr);
                                                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                                    BinaryReader br = new BinaryReader(fileStream);
                                                    br.BaseStream.Position = readLen;
                                                    httpResponse += "Content-Length:" + (fInfo.Length - readLen).ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";

                                                    //send File
                                                    byte[] odata = new byte[1024];
                                                    int ilen = 0;
                                                    if ((ilen = br.Read(odata, 0, odata.Length)) != 0)
                                                    {
                                                        workSocket.Send(odata, ilen, SocketFlags.None);
                                                    }
                                                }
                                                else
                                                {
                                                    httpResponse += "Content-Length:" + fInfo.Length.ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    //2、send Http response
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    workSocket.SendFile(filePath);
                                                    strMsg = string.Format("{0} {1}", filePath, "End");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", filePath, "End"));
                                                }
                                            }
                                            else//文件不存在
                                            {
                                                //send Http response
                                                string strResult = "Http Status 404 soft File Not Found";
                                                string httpResponse = "HTTP/1.1 404 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Content-Length: " + strResult.Length + "\r\n";
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                httpResponse += strResult;
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                strMsg = string.Format("File Not Found->{0}", filePath);
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(strMsg);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadSysSoft failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadSysSoft type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadDynamicData"))
                                {
                                    // Needs sn=, dynamicType= and rotation=. No data is sent; the
                                    // reply is 200 with headers only and no Content-Length. A
                                    // throw while cutting out the values gives the 400 reply and
                                    // an error-file entry instead.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("dynamicType=") && realContentStr.Contains("rotation="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("dynamicType="));
                                            string dynamicType = realContentStr.Substring(4, realContentStr.IndexOf('&') - 12);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("rotation="));
                                            string rotation = realContentStr.Substring(6, realContentStr.IndexOf('&') - 9);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadDynamicData failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadDynamicData type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadTableImage"))
                                {
                                    // Needs sn=, fid=, name= and type=. As with
                                    // downloadDynamicData, no image is sent: the reply is 200 with
                                    // headers only, or 400 if cutting out the values throws.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("fid=") && realContentStr.Contains("name=") && realContentStr.Contains("type="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("fid="));
                                            string fidStr = realContentStr.Substring(4, realContentStr.IndexOf('&') - 4);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("name="));
                                            string nameStr = realContentStr.Substring(6, realContentStr.IndexOf('&') - 5);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("type="));
                                            string typeStr = realContentStr.Substring(6, realContentStr.IndexOf('&') - 5);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadTableImage failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadTableImage type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadTimecfg"))
                                {
                                    // Works like the type-0 schedule action, but on TIME.cfg in
                                    // the same SchPath folder, compared against
                                    // TimeConfigLastModify.
                                    if (realContentStr.Contains("sn="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            // sn is the only value read, and it ends at a space,
                                            // so it must be the last parameter: "sn=T1 HTTP/1.1"
                                            // gives "T1".
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf(' ') - 3);

                                            DateTime timeConfigLastModify = DateTime.MinValue;
                                            string schDir = null;
                                            DateTime ifModify = DateTime.MinValue;
                                            if (sbStr.Contains("If-Modified-Since"))
                                            {
                                                // The If-Modified-Since value is cut out exactly as
                                                // in the schedule action. Here realContentStr starts
                                                // at sn= and still holds the headers that follow it.
                                                int ifTimeLenth = realContentStr.IndexOf(" GMT") - realContentStr.IndexOf("If-Modified-Since") - 19;
                                                DNSStr = realContentStr.Substring(realContentStr.IndexOf("If-Modified-Since") + 19, ifTimeLenth);
                                                ifModify = DateTime.Parse(DNSStr);
                                            }
                                            using (SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                                            {
                                                dbConn.Open();
                                                SQLiteCommand cmd = dbConn.CreateCommand();
                                                cmd.CommandText = "select TimeConfigLastModify from Terminal where SN_MACHINE=@sn";
                                                cmd.Parameters.AddWithValue("@sn", termSN);
                                                SQLiteDataReader reader = cmd.ExecuteReader();
                                                while (reader.Read())
                                                {
                                                    string temp = reader.GetValue(0).ToString();
                                                    if (!string.IsNullOrEmpty(temp))
                                                    {
                                                        timeConfigLastModify = DateTime.Parse(temp);
                                                    }
                                                }
                                                reader.Close();

                                                // SchPath is taken as read, without an empty check.
                                                // A NULL value gives an empty folder part, and with
                                                // several rows the last one wins.
                                                cmd.CommandText = "select SchPath from Terminal where SN_MACHINE=@sn";
                                                SQLiteDataReader reader2 = cmd.ExecuteReader();
                                                while (reader2.Read())
                                                {
                                                    string temp = reader2.GetValue(0).ToString();
                                                    schDir = temp;
                                                }
                                                reader2.Close();
                                                dbConn.Close();
                                            }

                                            // Same strict comparison as for the schedule: with no
                                            // stored TimeConfigLastModify the reply is 304, and
                                            // with no header any stored time sends the file.
                                            if (ifModify < timeConfigLastModify)
                                            {
                                                schDir = schDir + "\\TIME.cfg";
                                                if ((schDir != null) && (File.Exists(schDir)))
                                                {
                                                    strMsg = string.Format("{0} {1}", schDir, "Start");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", schDir, "Start"));

                                                    FileInfo fInfo = new FileInfo(schDir);
                                                    //1、send Http response
                                                    string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                    httpResponse += "Server: Apache-Coyote/1.1 ";
                                                    httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                    httpResponse += "Content-Disposition: attachment;filename=TIME.cfg\r\n";
                                                    // Last-modified is the stored TimeConfigLastModify,
                                                    // the value the comparison above uses.
                                                    httpResponse += "Last-modified: " + timeConfigLastModify.ToString("r") + "\r\n";
                                                    httpResponse += "Content-Type: text/plain\r\n";
                                                    httpResponse += "Content-Length: " + fInfo.Length.ToString() + "\r\n";//file
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    //2、send Http response
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    // This action sends the whole file every time:
                                                    // Content-Length is the full size, and SendFile
                                                    // streams the file after the headers.
                                                    workSocket.SendFile(schDir);
                                                    strMsg = string.Format("{0} {1}", schDir, "End");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", schDir, "End"));
                                                }
                                                else//文件不存在
                                                {
                                                    string strResult = "Http Status 404 downloadTimecfg Not Found";
                                                    string httpResponse = "HTTP/1.1 404 \r\n";
                                                    httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                    httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                    httpResponse += "Content-Disposition: attachment;filename=TIME.cfg\r\n";
                                                    httpResponse += "Content-Type: text/plain\r\n";
                                                    httpResponse += "Content-Length: " + strResult.Length + "\r\n";//auto len
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    httpResponse += strResult;
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    strMsg = string.Format("{0} {1} {2}", "downloadTimecfg.cfg file not Found", "\r\nSendData:", httpResponse);
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine("PlayList.SCH file not Found");
                                                    Console.WriteLine("\r\nSendData:" + httpResponse);
                                                }
                                            }
                                            else//未改变
                                            {
                                                //send 304 Http response
                                                string httpResponse = "HTTP/1.1 304 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=TIME.cfg\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                strMsg = "downloadTimecfg.cfg file not modify";
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine("file not modify");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=TIME.cfg\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadTimecfg failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=TIME.cfg\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadTimecfg type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadDownloadStrategy"))
                                {
                                    // Only sn= is required, but the extraction looks for a '&'
                                    // after it. If no '&' follows anywhere in the remaining text,
                                    // Substring gets a negative length and the reply is 400;
                                    // otherwise the reply is 200 with headers only.
                                    if (realContentStr.Contains("sn="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadDownloadStrategy failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadDownloadStrategy type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadViewConfig"))
                                {
                                    // Same checks and reply as downloadDownloadStrategy: sn=
                                    // followed somewhere by '&', then 200 with headers only, or
                                    // 400 if the cut throws.
                                    if (realContentStr.Contains("sn="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadViewConfig failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadViewConfig type Error");
                                    }
                                }
                                else if (realContentStr.Contains("downloadRss"))
                                {
                                    // Needs sn= and id=; a key ending in id=, such as fid=, also
                                    // satisfies the second test. The reply is 200 with headers
                                    // only, or 400 if cutting out the values throws.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("id="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("id="));
                                            string strID = realContentStr.Substring(4, realContentStr.IndexOf('&') - 3);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadRss failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadRss type Error");
                                    }
                                }
                                else if (realContentStr.Contains("getMediaRecord"))
                                {
                                    // Needs sn= and date=. No records are returned: the reply is
                                    // 200 with headers only, or 400 if cutting out the values
                                    // throws.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("date="))
                                    {
                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("date="));
                                            string recordDate = realContentStr.Substring(4, realContentStr.IndexOf('&') - 5);

                                            //send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("getMediaRecord failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("getMediaRecord type Error");
                                    }
                                }
                                else if (realContentStr.Contains("syncPlayerTime1"))
                                {
                                    // Time synchronisation reply. Its body lists the receive time
                                    // taken right after Receive and a transmit time taken while
                                    // the reply is built, both UtcNow with millisecond precision.
                                    // These are followed by a four-digit verification number
                                    // derived from the request and an MD5 signature over all of
                                    // it.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("verification="))
                                    {
                                        try
                                        {
                                            Console.WriteLine("SYN Start ");
                                            strMsg = string.Format("{0} {1}", "SYN", "Start");
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("verification="));
                                            // verification ends at " HTTP" rather than at a space
                                            // or '&', so it must be the last parameter, followed
                                            // directly by the protocol version.
                                            string verification = realContentStr.Substring(13, realContentStr.IndexOf(" HTTP") - 13);
                                            //1、send Http response
                                            string httpResponse = "HTTP/1.1 200 OK\r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 ";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=syncPlayerTime1\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            string sb_whole_content = "";
                                            // Body shape: "Received:<yyyy-MM-dd HH:mm:ss.fff>
                                            // GMT;Transmit:<same format> GMT;", followed below by
                                            // "Verification:<4 digits>;" and "Signature:<32 hex
                                            // digits>;".
                                            sb_whole_content = "Received:" + revDT.ToString("yyyy-MM-dd HH:mm:ss.fff") + " GMT;Transmit:" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + " GMT;";

                                            int verifyNum = int.Parse(verification);
                                            // All arithmetic happens in int before the float
                                            // conversion, so each division truncates. For
                                            // verification=100: 100*9 = 900, /5 = 180, +1078 =
                                            // 1258, *11 = 13838, /10 = 1383, so verifyValue is
                                            // 1383. A non-numeric value makes int.Parse throw into
                                            // the catch, which sends 404.
                                            float verifyValue = (verifyNum * 9 / 5 + 1078) * 11 / 10;
                                            string verifyStr = verifyValue.ToString();
                                            verifyStr = Utilities.ConvertStringToDouble(verifyStr).ToString();
                                            // Anything from the first decimal point on is dropped,
                                            // leaving the integer digits.
                                            if (verifyStr.Contains("."))
                                            {
                                                verifyStr = verifyStr.Substring(0, verifyStr.IndexOf("."));
                                            }
                                            // A result that is not four characters long keeps only
                                            // its last four: "11085" becomes "1085". Text shorter
                                            // than four characters gives Substring a negative
                                            // start, which throws into the catch and its 404
                                            // reply.
                                            if (verifyStr.Length != 4)
                                            {
                                                verifyStr = verifyStr.Substring(verifyStr.Length - 4);
                                            }
                                            sb_whole_content += "Verification:" + verifyStr + ";";
                                            string strVerKey = sb_whole_content;
                                            // A fixed suffix is appended to the body text before
                                            // hashing, so only a party that knows the same suffix
                                            // can recompute the signature. The suffix itself is
                                            // never sent.
                                            strVerKey = strVerKey + "HEART_VERIFY_KEY_PLACEHOLDER";
                                            MD5 md5pass = new MD5CryptoServiceProvider();
                                            // Encoding.Default turns the key into bytes. The key
                                            // is plain ASCII text, so these bytes match its ASCII
                                            // encoding under the common code pages and under
                                            // UTF-8.
                                            byte[] combinationhash = md5pass.ComputeHash(System.Text.Encoding.Default.GetBytes(strVerKey));
                                            // BitConverter.ToString gives uppercase hex pairs
                                            // joined by dashes; removing the dashes leaves 32 hex
                                            // digits for the 16-byte MD5 hash.
                                            string combinationmd5 = BitConverter.ToString(combinationhash).Replace("-", "");
                                            string sb_Signure = "Signature:" + combinationmd5 + ";";
                                            md5pass.Clear();
                                            sb_whole_content += sb_Signure;

                                            // Content-Length counts the body's characters, which
                                            // equals the bytes sent because the reply is
                                            // ASCII-encoded.
                                            httpResponse += "Content-Length: " + sb_whole_content.Length + "\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            httpResponse += sb_whole_content;
                                            Console.WriteLine("Send SYNStr->\r\n" + httpResponse);
                                            strMsg = string.Format("{0} {1}", "Send SYNStr->\r\n", httpResponse);
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            // The whole reply, headers and body, goes out in one
                                            // Send after being written in full to the log and the
                                            // console.
                                            workSocket.Send(sData);
                                            Console.WriteLine("SYN End ");
                                            strMsg = string.Format("{0} {1}", "SYN", "End");
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                        }
                                        catch (Exception)
                                        {
                                            // Any failure while parsing or building the reply
                                            // gives a 404 with the body "SYN Error". The exception
                                            // is not written to the error file, and the log line
                                            // says the serial does not exist.
                                            string strResult = "SYN Error";
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 404 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: " + strResult.Length + "\r\n";//not file
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            httpResponse += strResult;
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            strMsg = "SN not Exists";
                                            MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                            Console.WriteLine("SN not Exists");
                                        }
                                    }
                                    else
                                    {
                                        // A request lacking sn= or verification= gets the same 404
                                        // shape, with the body "SN not Exists".
                                        string strResult = "SN not Exists";
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 404 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: " + strResult.Length + "\r\n";//not file
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        httpResponse += strResult;
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        strMsg = "SN not Exists";
                                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                        Console.WriteLine("SN not Exists");
                                    }
                                }
                                else if (realContentStr.Contains("downloadRTDSoft"))
                                {
                                    // Serves one fixed package file from the pkg folder. The path
                                    // depends on neither sn nor ver; they only have to be present
                                    // and to be cut out without throwing.
                                    if (realContentStr.Contains("sn=") && realContentStr.Contains("ver="))
                                    {

                                        try
                                        {
                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("sn="));
                                            string termSN = realContentStr.Substring(3, realContentStr.IndexOf('&') - 3);

                                            realContentStr = realContentStr.Substring(realContentStr.IndexOf("ver="));
                                            string pkgVer = realContentStr.Substring(4, realContentStr.IndexOf(' ') - 4);
                                            string filePath = System.Windows.Forms.Application.StartupPath + "\\pkg\\2662" + ".pkg";
                                            if (File.Exists(filePath))
                                            {
                                                strMsg = string.Format("{0} {1}", filePath, "Start");
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(string.Format("{0} {1}", filePath, "Start"));

                                                FileInfo fInfo = new FileInfo(filePath);
                                                string httpResponse = "HTTP/1.1 200 OK\r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1\r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                // As in downloadSysSoft, the attachment name is the
                                                // full server-side path.
                                                httpResponse += "Content-Disposition:attachment;filename=" + filePath + "\r\n";
                                                httpResponse += "Last-modified: " + fInfo.LastWriteTime.ToString("r") + "\r\n";
                                                httpResponse += "Content-Type:text/plain\r\n";
                                                if (reAddStr != "")
                                                {
                                                    int readLen = Convert.ToInt32(reAddStr);
                                                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                                    BinaryReader br = new BinaryReader(fileStream);
                                                    br.BaseStream.Position = readLen;
                                                    httpResponse += "Content-Length:" + (fInfo.Length - readLen).ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";

                                                    //send File
                                                    byte[] odata = new byte[1024];
                                                    int ilen = 0;
                                                    if ((ilen = br.Read(odata, 0, odata.Length)) != 0)
                                                    {
                                                        workSocket.Send(odata, ilen, SocketFlags.None);
                                                    }
                                                }
                                                else
                                                {
                                                    httpResponse += "Content-Length:" + fInfo.Length.ToString() + "\r\n";
                                                    httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                    httpResponse += "Connection: close\r\n";
                                                    httpResponse += "\r\n";
                                                    //2、send Http response
                                                    byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                    workSocket.Send(sData);
                                                    workSocket.SendFile(filePath);
                                                    strMsg = string.Format("{0} {1}", filePath, "End");
                                                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                    Console.WriteLine(string.Format("{0} {1}", filePath, "End"));
                                                }
                                            }
                                            else//文件不存在
                                            {
                                                //send Http response
                                                string strResult = "Http Status 404 2662 File Not Found";
                                                string httpResponse = "HTTP/1.1 404 \r\n";
                                                httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                                httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                                httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                                httpResponse += "Content-Type: text/plain\r\n";
                                                httpResponse += "Content-Length: " + strResult.Length + "\r\n";
                                                httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                                httpResponse += "Connection: close\r\n";
                                                httpResponse += "\r\n";
                                                httpResponse += strResult;
                                                byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                                workSocket.Send(sData);
                                                strMsg = string.Format("File Not Found->{0}", filePath);
                                                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, strMsg);
                                                Console.WriteLine(strMsg);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            //send Http response
                                            string httpResponse = "HTTP/1.1 400 \r\n";
                                            httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                            httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                            httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                            httpResponse += "Content-Type: text/plain\r\n";
                                            httpResponse += "Content-Length: 0\r\n";
                                            httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                            httpResponse += "Connection: close\r\n";
                                            httpResponse += "\r\n";
                                            byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                            workSocket.Send(sData);
                                            WriteErrLog("系统文件下载出错", ex);
                                            Console.WriteLine("downloadRTDSoft failed");
                                        }
                                    }
                                    else
                                    {
                                        //send Http response
                                        string httpResponse = "HTTP/1.1 400 \r\n";
                                        httpResponse += "Server: Apache-Coyote/1.1 \r\n";
                                        httpResponse += "X-Powered-By: Servlet 2.4; JBoss-4.0.5.GA (build: CVSTag=Branch_4_0 date=200610162339)/Tomcat-5.5\r\n";
                                        httpResponse += "Content-Disposition: attachment;filename=PlayList.SCH\r\n";
                                        httpResponse += "Content-Type: text/plain\r\n";
                                        httpResponse += "Content-Length: 0\r\n";
                                        httpResponse += "Date: " + DateTime.Now.ToString("r") + "\r\n";
                                        httpResponse += "Connection: close\r\n";
                                        httpResponse += "\r\n";
                                        byte[] sData = Encoding.ASCII.GetBytes(httpResponse);
                                        workSocket.Send(sData);
                                        Console.WriteLine("downloadRTDSoft Type Error");
                                    }
                                }
                                //数据已处理
                                sb.Remove(0, sb.Length);
                            }
                        }
                    }
                }
                // Reached when the loop ends after Receive returned 0. The endpoint is logged,
                // Shutdown then ends both directions before Close releases the socket, and nulling
                // the local tells the finally block there is nothing left to close.
                if (workSocket != null)
                {

                    Console.WriteLine("--------处理{0}:{1}客户端的线程产生了异常!--------",
                        ((workSocket.RemoteEndPoint as IPEndPoint)).Address.ToString(),
                        ((workSocket.RemoteEndPoint as IPEndPoint)).Port.ToString());
                    StrMsg = string.Format("--------Process {0}:{1} received null string and closed connection.--------",
                       ((workSocket.RemoteEndPoint as IPEndPoint)).Address.ToString(),
                       ((workSocket.RemoteEndPoint as IPEndPoint)).Port.ToString());
                    MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                    workSocket.Shutdown(SocketShutdown.Both);
                    workSocket.Close();
                    workSocket = null;
                }

            }
            catch (Exception ex)
            {
                // Any exception that escapes the per-action catches ends the connection here, for
                // example Receive on a reset connection or a Send inside one of those catches. The
                // exception message goes to the console only; neither the log nor the error file
                // records it.
                bFlag = false;
                // The address read at the start: Mono no longer gives the one of a socket the terminal has dropped.
                Console.WriteLine("--------处理{0}:{1}客户端的线程产生了异常!--------", strRIP, strRPort);
                StrMsg = string.Format("--------处理{0}:{1}客户端的线程产生了异常!--------", strRIP, strRPort);
                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, StrMsg);
                Console.WriteLine("/t" + ex.Message);
                Console.WriteLine("----------------------------------------------------");
            }
            finally
            {
                if (sb != null)
                    sb = null;
                // Only a connection that failed is left here; a reset one can't be shut down, only closed.
                if (workSocket != null)
                {
                    workSocket.Close();
                }
            }
        }
        #endregion
        /// <summary>
        /// Resolves both paths with Path.GetFullPath, which collapses . and .. segments, then tests
        /// the path against the folder as a prefix, ignoring case. The folder gets exactly one
        /// trailing separator, so a sibling whose name begins with the folder's name does not pass.
        /// For folder D:\a\pkg the prefix is D:\a\pkg\, which D:\a\pkg\SOFTWAREx.pkg matches and
        /// D:\a\pkg2\x.pkg does not. The folder path itself, with no trailing separator, is
        /// rejected.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            // TrimEnd first removes any trailing separators, so "pkg\" and "pkg" give the same
            // prefix.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Appends an entry to ErrorLog_TCP.txt beside the executable. The entry holds a date line
        /// from DateTime.Now.ToString() in the current culture, the title, and, when ex is not
        /// null, its message and stack trace. Any failure is swallowed, for example the file being
        /// held open by another connection thread's call at the same moment, so logging never
        /// throws into the caller's own error handling.
        /// </summary>
        private static void WriteErrLog(string errTitle, Exception ex)
        {
            try
            {
                string LogFile = "";

                LogFile = Application.StartupPath + "\\ErrorLog_TCP.txt";

                // File.Create returns an open stream; it is closed at once so that AppendText can
                // open the file again below.
                if (!File.Exists(LogFile))
                    File.Create(LogFile).Close();

                System.Text.StringBuilder strErrInfo = new System.Text.StringBuilder();
                strErrInfo.Append("日期:" + DateTime.Now.ToString() + "\r\n");
                strErrInfo.Append("错误标题:" + errTitle + "\r\n");
                if (ex != null)
                {
                    strErrInfo.Append("错误信息:" + ex.Message + "\r\n");
                    strErrInfo.Append("错误内容:" + ex.StackTrace + "\r\n");
                }

                // Flush and Close write the entry out and release the file, so the next call, from
                // any thread, can open it.
                StreamWriter mysw = File.AppendText(LogFile);
                mysw.Write(strErrInfo);
                mysw.Flush();
                mysw.Close();
            }
            catch { }
        }

    }
}
