/*
 * TCP connection to a reader, either dialled from an "IP:port" string or wrapping a socket already
 * accepted by Listener. OpenConnect dials only when no socket exists, then starts the receive,
 * framing and callback threads. The connection counts as live until CloseConnect or the end of the
 * receive loop sets _Closed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// 网口连接："IP:端口"；也用于读写器以客户端模式连入TCP服务时的连接(TCPSERVER)
    /// </summary>
    public class TcpConnect : BaseConnect
    {
        private Socket _Socket = null;

        private string _IP;

        private int _Port;

        /// <summary>
        /// Set by CloseConnect or when receiving ends, so IsConnected turns false and the worker
        /// loops exit.
        /// </summary>
        private bool _Closed = false;

        /// <summary>
        /// 连接读写器
        /// </summary>
        /// <param name="tcpParam">IP:PORT</param>
        public TcpConnect(string tcpParam)
        {
            ConnectName = tcpParam;
            ConnectType = (int)ConnType.TCP;
            // parts[0] is the IP and parts[1] the port; a string without ':' makes parts[1] throw.
            string[] parts = tcpParam.Split(':');
            _IP = parts[0];
            _Port = int.Parse(parts[1]);
        }

        /// <summary>
        /// 读写器连入TCP服务后的连接
        /// </summary>
        /// <param name="socket">已连入的Socket</param>
        public TcpConnect(Socket socket)
        {
            _Socket = socket;
            // The remote endpoint text is the name the Listener uses as the dictionary key.
            ConnectName = socket.RemoteEndPoint.ToString();
            ConnectType = (int)ConnType.TCPSERVER;
        }

        public override bool OpenConnect()
        {
            try
            {
                if (_Socket == null)
                {
                    _Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IAsyncResult ar = _Socket.BeginConnect(IPAddress.Parse(_IP), _Port, null, null);
                    // BeginConnect with a timed wait bounds the connect attempt to TimeOut ms
                    // (3000 by default); a late or refused attempt closes the socket.
                    if (!ar.AsyncWaitHandle.WaitOne(TimeOut) || !_Socket.Connected)
                    {
                        _Socket.Close();
                        WriteDebugMsg("Connect " + ConnectName + " failed.");
                        return false;
                    }
                    _Socket.EndConnect(ar);
                }
                StartReceive();
                StartProcess();
                ProcessCallBack();
                WriteDebugMsg("Connect " + ConnectName + " succeed.");
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugMsg("TcpConnect-OpenConnect() " + ex.Message);
            }
            return false;
        }

        public override void CloseConnect()
        {
            _Closed = true;
            try
            {
                // Shutdown can throw when the socket is no longer connected; that is ignored so
                // Close still runs.
                _Socket.Shutdown(SocketShutdown.Both);
            }
            catch { }
            _Socket.Close();
        }

        public override bool IsConnected()
        {
            return !_Closed && _Socket != null && _Socket.Connected;
        }

        public override void StartReceive()
        {
            new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                try
                {
                    int count;
                    // Receive returns 0 when the peer closes and throws when the socket is closed
                    // locally; both end the loop and mark the connection closed.
                    while ((count = _Socket.Receive(buffer)) > 0)
                    {
                        ReceiveData(buffer, count);
                    }
                }
                catch { }
                _Closed = true;
                WriteDebugMsg("Connection " + ConnectName + " closed.");
            }) { IsBackground = true }.Start();
        }

        protected override bool Send(byte[] data)
        {
            // Success means the socket accepted every byte.
            return _Socket.Send(data) == data.Length;
        }
    }
}
