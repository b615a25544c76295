using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SyriTor
{
    /// <summary>
    /// The UDP half of the terminal network; MyServer is the HTTP half. Every message is the ASCII
    /// text "ADPE:&lt;network ID&gt;:&lt;command&gt;:&lt;editor instance&gt;":
    ///   1  to the terminals' port (UdpBroadCastClient, every 10 s while this editor serves): an
    ///      editor with this network ID serves here; the terminals log in to its TCP port.
    ///   3  to the given terminal IPs (SendControlData): download the published schedule now.
    ///   5  to the editors' port (UdpBroadCasetADPE): this editor takes the network ID. An editor
    ///      that already serves the ID answers with its own 5, and then this one does not serve.
    /// Broadcasts go to the address in BroadcastAddress.txt beside the exe (127.0.0.1 when absent;
    /// a LAN's broadcast address, e.g. 192.168.1.255, on a real network).
    /// </summary>
    public static class MyUdpServer
    {
        /// <summary>
        /// Set once UdpBroadCasetADPE has waited for answers: false while no other editor has been
        /// heard from, or when the UDP port could not be opened. MyServer reads it after 5 s.
        /// </summary>
        public static volatile bool IsStartTCPServer;

        private static readonly string instance = Guid.NewGuid().ToString("N");
        private static UdpClient udpServer;
        private static IPAddress broadcastAddress;
        private static volatile bool isHeldElsewhere;
        private static string clientNetId;
        private static int clientPort;
        private static int clientCmd;
        private static DateTime nextClientBroadcast;
        private static Thread clientThread;

        /// <summary>
        /// Listens on the editors' port for other editors' claims of the network ID.
        /// </summary>
        public static void UdpServer(int port, string netId)
        {
            IsStartTCPServer = false;
            isHeldElsewhere = false;
            nextClientBroadcast = DateTime.MinValue;
            try
            {
                if (udpServer != null)
                {
                    udpServer.Close();
                }
                string setting = System.Windows.Forms.Application.StartupPath + "\\BroadcastAddress.txt";
                broadcastAddress = IPAddress.Parse(File.Exists(setting) ? File.ReadAllText(setting).Trim() : "127.0.0.1");
                udpServer = new UdpClient(new IPEndPoint(IPAddress.IsLoopback(broadcastAddress) ? IPAddress.Loopback : IPAddress.Any, port));
                udpServer.EnableBroadcast = true;
                Thread thread = new Thread(Receive);
                thread.IsBackground = true;
                thread.Start(new object[] { udpServer, netId });
            }
            catch (Exception ex)
            {
                udpServer = null;
                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, "UDP server not started: " + ex.Message);
            }
        }

        private static void Receive(object state)
        {
            UdpClient server = (UdpClient)((object[])state)[0];
            string netId = (string)((object[])state)[1];
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                string[] message;
                try
                {
                    message = Encoding.ASCII.GetString(server.Receive(ref remote)).Split(':');
                }
                catch (Exception)
                {
                    return;// the socket was closed
                }
                if (message.Length == 4 && message[0] == "ADPE" && message[1] == netId && message[2] == "5" && message[3] != instance)
                {
                    if (IsStartTCPServer)
                    {
                        Send(server, netId, 5, remote);
                    }
                    else
                    {
                        isHeldElsewhere = true;
                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, "Network ID " + netId + " is held by the editor at " + remote.Address);
                    }
                }
            }
        }

        private static void Send(UdpClient client, string netId, int cmd, IPEndPoint target)
        {
            byte[] data = Encoding.ASCII.GetBytes("ADPE:" + netId + ":" + cmd + ":" + instance);
            client.Send(data, data.Length, target);
        }

        /// <summary>
        /// Tells the terminals on the network, every 10 s while this editor serves, that it serves
        /// the network ID.
        /// </summary>
        public static void UdpBroadCastClient(string netId, int port, int cmd)
        {
            clientNetId = netId;
            clientPort = port;
            clientCmd = cmd;
            if (clientThread == null)
            {
                clientThread = new Thread(BroadCastClient);
                clientThread.IsBackground = true;
                clientThread.Start();
            }
        }

        private static void BroadCastClient()
        {
            while (true)
            {
                try
                {
                    if (IsStartTCPServer && DateTime.Now >= nextClientBroadcast)
                    {
                        nextClientBroadcast = DateTime.Now.AddSeconds(10);
                        Send(udpServer, clientNetId, clientCmd, new IPEndPoint(broadcastAddress, clientPort));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Claims the network ID among the editors, then decides IsStartTCPServer after 2 s.
        /// </summary>
        public static void UdpBroadCasetADPE(string netId, int port, int cmd)
        {
            UdpClient server = udpServer;
            if (server == null)
            {
                return;
            }
            try
            {
                Send(server, netId, cmd, new IPEndPoint(broadcastAddress, port));
            }
            catch (Exception ex)
            {
                MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, "ADPE broadcast failed: " + ex.Message);
                return;
            }
            Thread decide = new Thread(delegate ()
            {
                Thread.Sleep(2000);
                IsStartTCPServer = (server == udpServer) && !isHeldElsewhere;
            });
            decide.IsBackground = true;
            decide.Start();
        }

        /// <summary>
        /// Sends a command to each terminal IP on the terminals' port (3: download now).
        /// </summary>
        public static void SendControlData(List<string> ips, string netId, int cmd)
        {
            using (UdpClient client = new UdpClient())
            {
                foreach (string ip in ips)
                {
                    try
                    {
                        Send(client, netId, cmd, new IPEndPoint(IPAddress.Parse(ip), MainForm.UDPSendPort));
                    }
                    catch (Exception ex)
                    {
                        MainForm.m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, "Control data to " + ip + " failed: " + ex.Message);
                    }
                }
            }
        }
    }
}
