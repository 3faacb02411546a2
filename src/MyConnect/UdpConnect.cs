/*
 * Reports a reader's name and network settings as one text line sent by UDP multicast, and applies
 * network settings parsed from text back to the reader. Every value is read from or written to the
 * reader through CLReader.PARAM_SET using a connection ID. RdrInfoUpload stores that ID and a
 * first payload in static fields, then starts a background thread. The thread sends the payload
 * and rebuilds it every three seconds. Because these fields are static, they are shared by all
 * instances and threads, so the latest RdrInfoUpload call decides which reader every running
 * sender reports.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;  
using System.Threading;
using System.Runtime.InteropServices;
using System.Management;

namespace uhfreader.MyConnect
{
    public class UdpConnect
    {
        /// <summary>
        /// Local port for the next single-text RdrInfoSetting send. It starts at 62345 and is
        /// raised by one after each send that succeeds.
        /// </summary>
        static int Port = 62345;
        /// <summary>
        /// Payload that SendThread sends. RdrInfoUpload writes it, and SendThread rewrites it after
        /// every send.
        /// </summary>
        static byte[] RdrData;
        static string CurrentConnID;

        public UdpConnect()
        {

        }
        /// <summary>
        /// Builds the first payload on the calling thread, so the first send already has data, then
        /// starts a sender thread. Each call starts one more sender thread that loops until the
        /// process exits.
        /// </summary>
        public void RdrInfoUpload(string ConnID)
        {
             CurrentConnID = ConnID;

             // Building one line queries the reader eight times: reader information twice, the
             // network setting once, the MAC once and the server/client setting four times. IP and
             // NET_STATE are preceded by an ASCII comma and the other fields by a full-width
             // comma. Most helpers put "Error" in place of a field whose reply does not have the
             // expected number of '|' parts.
             string InfoData = "^RFID_READER_INFORMATION:" + 
                                    GetRdrName(ConnID) + ",IP:" + 
                                    GetRdrIP(ConnID) + "，MAC:" + 
                                    GetRdrMAC(ConnID) + "，PORT:" + 
                                    GetPort(ConnID) + "，HOST_SERVER_IP:" +
                                    GetHostServerIP(ConnID) + "，HOST_SERVER_PORT:" +
                                    GetHostServerPort(ConnID) + "，MODE:" +
                                    GetMode(ConnID) + ",NET_STATE:" + 
                                    GetNetState(ConnID) + "$"; 
             // The bytes produced for the full-width commas depend on the machine's default
             // encoding.
             RdrData =  Encoding.Default.GetBytes(InfoData);

            new Thread(new ThreadStart(SendThread)) { IsBackground = true }.Start(); 
        }

        /// <summary>
        /// Each pass sends the payload first and only then queries the reader again. After the
        /// first pass, every send therefore carries values fetched about three seconds earlier.
        /// Nothing here catches exceptions, so an exception from Send or from a query ends this
        /// thread.
        /// </summary>
        static  void SendThread()
        {
            int GroupPort = 9091;
            string Ip = "230.1.1.116";
            // Binds a free local port that the system picks, so a second sender thread (a second
            // RdrInfoUpload) binds one of its own.
            UdpClient client = new UdpClient(0);
            client.JoinMulticastGroup(IPAddress.Parse(Ip));
            IPEndPoint point = new IPEndPoint(IPAddress.Parse(Ip), GroupPort);
            while (true)
            {
                client.Send(RdrData, RdrData.Length, point);   
                string InfoData = "^RFID_READER_INFORMATION:" + 
                                   GetRdrName(CurrentConnID) + ",IP:" + 
                                   GetRdrIP(CurrentConnID) + "，MAC:" + 
                                   GetRdrMAC(CurrentConnID) + "，PORT:" + 
                                   GetPort(CurrentConnID) + "，HOST_SERVER_IP:" +
                                   GetHostServerIP(CurrentConnID) + "，HOST_SERVER_PORT:" +
                                   GetHostServerPort(CurrentConnID) + "，MODE:" +
                                   GetMode(CurrentConnID) + ",NET_STATE:" + 
                                   GetNetState(CurrentConnID) + "$";
                RdrData = Encoding.Default.GetBytes(InfoData);
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Expects the information reply to split on '|' into exactly three parts and takes the
        /// middle part up to its first '_'. For example, "a|R1_x|b" gives "R1".
        /// </summary>
        static string GetRdrName(string ConnID)
        {
            string RdrName = string.Empty;
            string HardInfo = CLReader.PARAM_SET.GetReaderInformation(ConnID);
            string[] parts = HardInfo.Split('|');
            if (parts.Length == 3)
            {
                RdrName = parts[1].Split('_')[0];
            }
            else
            {
                RdrName = "Error";
            }
            return RdrName;
        }

        /// <summary>
        /// Takes the first of the three '|' parts of the network-port reply.
        /// </summary>
        static string GetRdrIP(string ConnID)
        {
            string RdrIP = string.Empty;
            string NetworkInfo = CLReader.PARAM_SET.GetReaderNetworkPortParam(ConnID);
            string[] parts = NetworkInfo.Split('|');
            if (parts.Length == 3)
            {
                RdrIP = parts[0];
            }
            else
            {
                RdrIP = "Error";
            }
            return RdrIP;
        }

        /// <summary>
        /// Returns the reply unchanged, with no check of its format.
        /// </summary>
        static string GetRdrMAC(string ConnID)
        {
            return CLReader.PARAM_SET.GetReaderMacParam(ConnID);
        }

        /// <summary>
        /// The server/client reply is read as four '|' parts: mode, reader port, host server IP and
        /// host server port. This helper takes part 1.
        /// </summary>
        static string GetPort(string ConnID)
        {
            string ServerClientInfo = string.Empty;
            string ReaderPort = string.Empty;
            ServerClientInfo = CLReader.PARAM_SET.GetReaderServerOrClient(ConnID);
            string[] parts = ServerClientInfo.Split('|');
            if (parts.Length == 4)
            {
                ReaderPort = parts[1];
            }
            else
            {
                ReaderPort = "Error";
            }
            return ReaderPort;
        }

        static string GetHostServerIP(string ConnID)
        {
            string ServerClientInfo = string.Empty;
            string ServerIp = string.Empty;
            ServerClientInfo = CLReader.PARAM_SET.GetReaderServerOrClient(ConnID);
            string[] parts = ServerClientInfo.Split('|');
            if (parts.Length == 4)
            {
                ServerIp = parts[2];
            }
            else
            {
                ServerIp = "Error";
            }
            return ServerIp;
        }

        static string GetHostServerPort(string ConnID)
        {
            string ServerClientInfo = string.Empty;
            string ServerPort = string.Empty;
            ServerClientInfo = CLReader.PARAM_SET.GetReaderServerOrClient(ConnID);
            string[] parts = ServerClientInfo.Split('|');
            if (parts.Length == 4)
            {
                ServerPort = parts[3];
            }
            else
            {
                ServerPort = "Error";
            }
            return ServerPort;
        }

        /// <summary>
        /// A first part of "0" means Server. Any other first part, including an empty one, means
        /// Client.
        /// </summary>
        static string GetMode(string ConnID)
        {
            string ServerClientInfo = string.Empty;
            string mode = string.Empty;
            ServerClientInfo = CLReader.PARAM_SET.GetReaderServerOrClient(ConnID);
            string[] parts = ServerClientInfo.Split('|');
            if (parts.Length == 4)
            {
                if (parts[0].Equals("0"))
                {
                    mode = "Server";
                }
                else
                {
                    mode = "Client";
                }
            }
            else
            {
                mode = "Error";
            }
            return mode;
        }

        /// <summary>
        /// "ACTIVE" only means the information reply split into three parts. The network itself is
        /// not checked.
        /// </summary>
        static string GetNetState(string ConnID)
        {
            string HardInfo = string.Empty;
            string NetState = string.Empty;
            HardInfo = CLReader.PARAM_SET.GetReaderInformation(ConnID);
            string[] parts = HardInfo.Split('|');
            if (parts.Length == 3)
            {
                NetState = "ACTIVE";
            }
            else
            {
                NetState = "INACTIVE";
            }
            return NetState;
        }


        /// <summary>
        /// Sends ReaderInfo once to the multicast group, then closes the client. If binding Port
        /// throws, Port is not raised, so the next call tries the same port again.
        /// </summary>
        public static void RdrInfoSetting(string ReaderInfo)
        {
            int GroupPort = 9092;
            string Ip = "230.1.1.117";
            // Binds the current value of the static Port, then increments it, so each call uses a
            // new local port starting at 62345. The client is closed once the text is sent.
            UdpClient client = new UdpClient(Port);
            client.JoinMulticastGroup(IPAddress.Parse(Ip));
            IPEndPoint point = new IPEndPoint(IPAddress.Parse(Ip), GroupPort);
            byte[] InfoData = Encoding.Default.GetBytes(ReaderInfo);
            client.Send(InfoData, InfoData.Length, point);
            client.Close();
            Port++;
        }

        /// <summary>
        /// Returns the MAC of the last IP-enabled adapter in the query's enumeration order, or null
        /// when there is none.
        /// </summary>
        static string getLocalMac()
        {
            string mac = null;
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection queryCollection = query.Get();
            foreach (ManagementObject mo in queryCollection)
            {
                // A boolean property's ToString gives "True" or "False", so this string comparison
                // selects adapters with IP enabled.
                if (mo["IPEnabled"].ToString() == "True")
                {
                    mac = mo["MacAddress"].ToString();
                }
            }
            return (mac);
        }

        /// <summary>
        /// "0" means OFF. Any other reply means ON.
        /// </summary>
        static string GetDHCPState(string ConnID)
        {
            string DHCPState = string.Empty;
            string DHCPInfo = string.Empty;
            DHCPInfo = CLReader.PARAM_SET.GetDHCP(ConnID);
            if (DHCPInfo.Equals("0"))
            {
                DHCPState = "OFF";
            }
            else
            {
                DHCPState = "ON";
            }
            return DHCPState;
        }

        /// <summary>
        /// Parses text of the form "^KEY:value,KEY:value$" and applies the settings in a fixed
        /// order: DHCP, MAC, mode, then IP. A key that is absent skips its step. Key matching is
        /// case-sensitive, and the port key is "Port". For example,
        /// "^DHCP_SW:ON,MODE:SERVER,Port:5000$" leads to SetDHCP(ConnID, "1") and then
        /// SetReaderServerOrClient(ConnID, "0|1,5000").
        /// </summary>
        public static void RdrInfoSetting(string ConnID,string param)
        {
            int failCount = 0;
            string dhcp = string.Empty;
            string NetworkInfo = string.Empty;
            string NewIP = string.Empty;
            string NewMAC = string.Empty;
            string ReaderPort = string.Empty;
            string HostIP = string.Empty;
            string HostPort = string.Empty;
            string ModeSetting = string.Empty;
            string ServerClientInfo = string.Empty;

            // Removes every leading '^' and every trailing '$', not just one of each.
            string Backdata = param.TrimStart('^').TrimEnd('$');

            string[] RetArr = Backdata.Split(',');
            foreach (string RetArrEach in RetArr)
            {
                // Splits only at the first ':', so a value that itself contains ':' (such as a MAC
                // written "AA:BB:CC:DD:EE:FF") stays whole in kv[1].
                string[] kv = RetArrEach.Split(new char[] { ':' }, 2);
                // An item with no ':' gives a one-element array, so reading kv[1] throws on any key
                // that matches.
                if (kv[0] == "DHCP_SW")
                {
                    // Any value other than exactly "ON" turns DHCP off.
                    if (kv[1] == "ON")
                    {
                        dhcp = "1";
                    }
                    else
                    {
                        dhcp = "0";
                    }
                }
                // If a key appears more than once, the last value wins.
                if (kv[0] == "IP")
                {
                    NewIP = kv[1];
                }
                if (kv[0] == "MAC")
                {
                    NewMAC = kv[1];
                }
                if (kv[0] == "Port")
                {
                    ReaderPort = kv[1];
                }
                if (kv[0] == "HOST_SERVER_IP")
                {
                    HostIP = kv[1];
                }
                if (kv[0] == "HOST_SERVER_PORT")
                {
                    HostPort = kv[1];
                }
                if (kv[0] == "MODE")
                {
                    // Any MODE value other than exactly "SERVER" selects client mode.
                    if (kv[1] == "SERVER")
                    {
                        ModeSetting = "0|";
                    }
                    else
                    {
                        ModeSetting = "1|";
                    }
                }
            }

            // The && stops SetDHCP from being called when no DHCP_SW key was given. Any reply
            // other than "0|OK" counts as one failure.
            if (dhcp != string.Empty && CLReader.PARAM_SET.SetDHCP(ConnID, dhcp) != "0|OK")
            {
                failCount++;
            }


            if(NewMAC != string.Empty)
            {
                if (CLReader.PARAM_SET.SetReaderMacParam(ConnID, NewMAC) != "0|OK")
                    failCount++;
            }

            if (ModeSetting != string.Empty)
            {
                if (ModeSetting == "0|")
                {
                    // Server mode sends "0|1," followed by the port. With no Port key, this
                    // becomes "0|1,".
                    if (CLReader.PARAM_SET.SetReaderServerOrClient(ConnID, "0|1," + ReaderPort) != "0|OK")
                    {
                        failCount++;
                    }
                }
                else
                {
                    // Client mode sends, for host IP h and host port p, "1|2,h&3,p". The TrimEnd
                    // only removes '|' characters that end the host port value.
                    ServerClientInfo = ("1|2," + HostIP + "&3," + HostPort).TrimEnd('|');
                    if (CLReader.PARAM_SET.SetReaderServerOrClient(ConnID, ServerClientInfo) != "0|OK")
                    {
                        failCount++;
                    }
                }
            }

            if (NewIP != string.Empty)
            {
                // The IP is applied last and keeps the reader's other two network fields. If the
                // reply does not have three parts, the IP change is skipped and counted as a
                // failure.
                string strNetPort = "";
                // Reads the current network setting so its second and third parts are kept. For
                // example, a reply "old|m|g" with NewIP "n" becomes "n|m|g".
                string getData = CLReader.PARAM_SET.GetReaderNetworkPortParam(ConnID);
                string[] strData = getData.Split('|');
                if (strData.Length == 3)
                {
                    strNetPort = NewIP + "|" + strData[1] + "|" + strData[2];
                    if (CLReader.PARAM_SET.SetReaderNetworkPortParam(ConnID, strNetPort) != "0|OK")
                    {
                        failCount++;
                    }
                }
                else
                {
                    failCount++;
                }
            }

            // A message shows "0|OK" when everything succeeds, else the count of failed steps.
            if (failCount == 0)
                MessageBox.Show("0|OK");
            else
                MessageBox.Show(failCount + "|Fail");

        }
    }
}
