/*
 * Serial-port connection. The constructor parses the port name and baud rate, and OpenConnect
 * opens the port at 8N1 and starts the read, framing and callback threads, which run while the
 * port stays open.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// 串口连接："COM4:115200"(Linux下如"/dev/ttyUSB0:115200")；485连接由调用方设置Is485与_485Mac
    /// </summary>
    public class SerialConnect : BaseConnect
    {
        /// <summary>
        /// 串口
        /// </summary>
        public SerialPort Port;

        /// <summary>
        /// 串口参数：COM:BaudRate
        /// </summary>
        public SerialConnect(string serialParam)
        {
            ConnectName = serialParam;
            ConnectType = (int)ConnType.SERIAL;
            // Splitting at the last colon keeps any earlier colons in the port name: "COM4:115200"
            // gives "COM4" and 115200.
            int index = serialParam.LastIndexOf(':');
            Port = new SerialPort(serialParam.Substring(0, index), int.Parse(serialParam.Substring(index + 1)), Parity.None, 8, StopBits.One);
        }

        public override bool OpenConnect()
        {
            try
            {
                Port.Open();
                // The port is opened first because every worker loop stops as soon as it sees the
                // port closed.
                StartReceive();
                StartProcess();
                ProcessCallBack();
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugMsg("SerialConnect-OpenConnect() " + ex.Message);
            }
            return false;
        }

        public override void CloseConnect()
        {
            Port.Close();
        }

        public override bool IsConnected()
        {
            return Port.IsOpen;
        }

        public override void StartReceive()
        {
            // A 500 ms read timeout lets the loop recheck IsOpen; timeouts are ignored, and any
            // other error ends the thread.
            Port.ReadTimeout = 500;
            new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                while (Port.IsOpen)
                {
                    try
                    {
                        ReceiveData(buffer, Port.Read(buffer, 0, buffer.Length));
                    }
                    catch (TimeoutException) { }
                    catch { break; }
                }
            }) { IsBackground = true }.Start();
        }

        protected override bool Send(byte[] data)
        {
            // Always reports success; a failed Write throws to the caller instead.
            Port.Write(data, 0, data.Length);
            return true;
        }
    }
}
