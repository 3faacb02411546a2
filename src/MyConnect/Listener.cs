/*
 * Accepts TCP connections from readers in client mode on a background thread. It wraps each socket
 * in a TcpConnect, starts it, and registers it in CLReader.DIC_CONNECT under the remote endpoint
 * name before notifying the callback.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using uhfreader.BelroroInterface;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// TCP服务：客户端模式的读写器连入后成为CLReader.DIC_CONNECT中类型为TCPSERVER的连接，
    /// 其连接ID(读写器的"IP:端口")经log.PortConnecting交给调用方
    /// </summary>
    public class Listener
    {
        /// <summary>
        /// 监听是否开启
        /// </summary>
        public bool isLisStartOrStop = false;

        private TcpListener _Listener;

        private IAsynchronousMessage _Log;

        public Listener(string serverIP, string serverPort, IAsynchronousMessage log)
        {
            // int.Parse and IPAddress.Parse throw on malformed text, so a bad address fails here
            // rather than in Start.
            _Listener = new TcpListener(IPAddress.Parse(serverIP), int.Parse(serverPort));
            _Log = log;
        }

        /// <summary>
        /// 开始监听
        /// </summary>
        public void Start()
        {
            _Listener.Start();
            isLisStartOrStop = true;
            new Thread(() =>
            {
                while (isLisStartOrStop)
                {
                    try
                    {
                        // AcceptSocket blocks until a reader connects. After Close stops the
                        // listener it throws, the catch swallows that, and the loop ends on the
                        // cleared flag.
                        TcpConnect conn = new TcpConnect(_Listener.AcceptSocket());
                        conn.log = _Log;
                        if (conn.OpenConnect())
                        {
                            lock (CLReader.DIC_CONNECT)
                            {
                                // The indexer replaces an earlier connection registered under the
                                // same endpoint name.
                                CLReader.DIC_CONNECT[conn.ConnectName] = conn;
                            }
                            if (_Log != null)
                                _Log.PortConnecting(conn.ConnectName);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 停止监听
        /// </summary>
        public void Close()
        {
            isLisStartOrStop = false;
            _Listener.Stop();
        }
    }
}
