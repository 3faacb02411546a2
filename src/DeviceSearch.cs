using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using uhfreader.BelroroInterface;
using uhfreader.MyHelper;

namespace uhfreader
{
    public class DeviceSearch
    {
        public ISearchDevice iMsg;

        private bool IsStartOrStop = false;

        private UdpClient udpClient;

        private string _GroupIP = "230.1.1.116";

        private int _GroupPort = 9091;

        /// <summary>
        /// 默认构造函数 
        /// </summary>
        public DeviceSearch()
        { 
        
        }

        /// <summary>
        /// 构造(传参)
        /// </summary>
        /// <param name="iSearchDevice">监听-接口服务绑定对象</param>
        public DeviceSearch(ISearchDevice iSearchDevice)
        {
            iMsg = iSearchDevice;
        }

        /// <summary>
        /// 构造(传参)
        /// </summary>
        /// <param name="iSearchDevice">监听-接口服务绑定对象</param>
        /// <param name="groupIP">绑定-IP地址</param>
        /// <param name="groupPort">绑定-端口</param>
        public DeviceSearch(ISearchDevice iSearchDevice, string groupIP, int groupPort) : this(iSearchDevice)
        {
            _GroupIP = groupIP;
            _GroupPort = groupPort;
        }

        /// <summary>
        /// 启动侦听服务
        /// </summary>
        public void Start()
        {
            if (!IsStartOrStop)
            {
                IsStartOrStop = true;

                //获取本机ip
                IPAddress[] ipList = GetAllIP();
                // The index advances on every failure, so each rebuild after it joins the group on
                // the next local IPv4 address, cycling round with modulo.
                int ip_Index = 0;

                //启动接收
                ThreadPool.QueueUserWorkItem(o =>
                {
                    bool isCreate = true;

                    IPEndPoint ipep = null;

                    while (IsStartOrStop)
                    {
                        try
                        {
                            if (isCreate)
                            {
                                // A new UdpClient is bound only after a failure; the first pass
                                // and every exception set isCreate, so a socket closed elsewhere
                                // leads to rebind on the next adapter. The old socket is closed
                                // first, or it would keep the port.
                                if (udpClient != null)
                                    udpClient.Close();
                                udpClient = new UdpClient(_GroupPort);
                                // An empty ipList (no IPv4 address) makes the modulo throw every
                                // pass, so the loop keeps logging "Next Network adapter...".
                                udpClient.JoinMulticastGroup(IPAddress.Parse(_GroupIP), ipList[ip_Index % ipList.Length]);
                                ipep = new IPEndPoint(IPAddress.Parse(_GroupIP), _GroupPort);
                            }
                            WriteDebug("Recvice.");
                            Byte[] rece_Data = udpClient.Receive(ref ipep);
                            if (rece_Data != null)
                            {
                                string _RecData = Encoding.Default.GetString(rece_Data);
                                WriteDebug(_RecData);
                                WriteDeviceInfo(_RecData);

                            }
                            else
                            {
                                WriteDebug("Read Len: -1.");
                            }
                            isCreate = false;
                        }
                        catch (Exception e)
                        {
                            WriteDebug("Next Network adapter...");
                            isCreate = true;
                            ip_Index++;
                        }
                    }

                });


                //多网卡问题
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    // With more than one local IPv4 address, the socket is closed every 3 s. This
                    // forces Receive to throw and the receive loop to rejoin on the next adapter,
                    // so every interface gets listened on in turn.
                    while (IsStartOrStop && ipList.Length > 1)
                    {
                        Thread.Sleep(3000);
                        UdpClient client = udpClient;
                        if (client != null)
                        {
                            client.Close();
                        }
                    }
                });
            }
            else
                WriteDebug("UDP Over.");
        }

        /// <summary>
        /// 停止侦听服务
        /// </summary>
        public void Stop()
        {
            // The flag is cleared first, so the receive loop woken by Close ends instead of binding
            // a new socket. Before Start there is no socket to close.
            IsStartOrStop = false;
            if (udpClient != null)
                udpClient.Close();
            udpClient = null;
        }

        private void WriteDebug(string msg)
        {
            lock (this)
            {
                if (iMsg != null)
                    iMsg.DebugMsg(msg);
            }
        }

        private void WriteDeviceInfo(string msg) 
        {
            lock (this)
            {
                if (iMsg != null)
                {
                    // A datagram that is not a reader's announcement gives no device; letting the
                    // parse error reach the receive loop would make it rebind the busy port.
                    uhfreader.Models.Device_Model model;
                    try
                    {
                        model = new uhfreader.Models.Device_Model(msg);
                    }
                    catch (Exception)
                    {
                        iMsg.DebugMsg("Not a reader announcement.");
                        return;
                    }
                    iMsg.DeviceInfo(model);
                }
            }
        }

        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <returns></returns>
        public IPAddress[] GetAllIP() 
        {
            List<IPAddress> list = new List<IPAddress>();
            IPAddress[] AddressList = GetLocalIP();
            foreach (IPAddress ip in AddressList) 
            {
                // Only IPv6 is filtered out, so anything that is not IPv6 (in practice IPv4) is
                // kept for the multicast join.
                if(!(ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                    list.Add(ip);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <returns></returns>
        public IPAddress[] GetLocalIP()
        {
            //获取本机主机名
            string hostName = Dns.GetHostName();
            //获取本机名称解析到的ip地址信息
            IPHostEntry Addresses = Dns.GetHostEntry(hostName);
            return Addresses.AddressList;
        }
    }
}
