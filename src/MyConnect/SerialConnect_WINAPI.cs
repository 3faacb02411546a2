using System;
using System.Collections.Generic;
using uhfreader.Protocol;
using System.Runtime.InteropServices;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// Serial connection built directly on kernel32 handles. Open must succeed before Read, Write
    /// or ClearPortData do any work; until then hComm stays -1 and they return empty, 0 or false.
    /// </summary>
    public class SerialConnect_WINAPI:BaseConnect
    {
       const uint GENERIC_READ = 0x80000000;
       const uint GENERIC_WRITE = 0x40000000;
       const int OPEN_EXISTING = 3;
       const int INVALID_HANDLE_VALUE = -1;
 
       /// <summary>
       /// Holds the Win32 handle as an int, so it matches INVALID_HANDLE_VALUE (-1) and the int
       /// parameters of the imports below.
       /// </summary>
       private int hComm = -1;

       public string PortNum;
       public int BaudRate;
       public byte ByteSize;
       public byte Parity;
       public byte StopBits;
       public int ReadTimeout;

       public bool Opened;

     #region WIN32

       /// <summary>
       /// Field order and sizes are passed straight to GetCommState and SetCommState, so fields
       /// must not be reordered, removed or retyped. The native bit fields (fBinary bit 0, fParity
       /// bit 1, ...) all live in flags.
       /// </summary>
       [StructLayout(LayoutKind.Sequential)]
       public struct DCB
        {
            public  int DCBlength;
            public  int BaudRate;
            public  uint flags;
            public  UInt16 wReserved;
            public  UInt16 XonLim;
            public  UInt16 XoffLim;
            public  byte ByteSize;
            public  byte Parity;
            public  byte StopBits;
            public  char XonChar;
            public  char XoffChar;
            public  char ErrorChar;
            public  char EofChar;
            public  char EvtChar;
            public  UInt16 wReserved1;
        };

        /// <summary>
        /// Layout is passed to the timeout calls as is; the five int fields must keep this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COMMTIMEOUTS
        {
            public  int ReadIntervalTimeout;
            public  int ReadTotalTimeoutMultiplier;
            public  int ReadTotalTimeoutConstant;
            public  int WriteTotalTimeoutMultiplier;
            public  int WriteTotalTimeoutConstant;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct OVERLAPPED
        {
            public  IntPtr Internal;
            public  IntPtr InternalHigh;
            public  int Offset;
            public  int OffsetHigh;
            public  IntPtr hEvent;
        }
        [DllImport("kernel32.dll")]
        static extern int CreateFile(string lpFileName,
                   uint dwDesiredAccess,
                   int dwShareMode,
                   int lpSecurityAttributes,
                   int dwCreationDisposition,
                   int dwFlagsAndAttributes,
                   int hTemplateFile
                   );

        [DllImport("kernel32.dll")]
        static extern bool GetCommState(
                   int hFile,
                   ref DCB lpDCB
                   );

        [DllImport("kernel32.dll")]
        static extern bool BuildCommDCB(
                   string lpDef,
                   ref  DCB lpDCB
                   );

        [DllImport("kernel32.dll")]
        static extern bool SetCommState(
                   int hFile,
                   ref DCB lpDCB
                   );

        [DllImport("kernel32.dll")]
        static extern bool GetCommTimeouts(
                   int hFile,
                   ref COMMTIMEOUTS lpCommTimeouts
                   );

        [DllImport("kernel32.dll")]
        static extern bool SetCommTimeouts(
                   int hFile,
                  ref  COMMTIMEOUTS lpCommTimeouts
                   );

        [DllImport("kernel32.dll")]
        static extern  bool ReadFile(
                   int hFile,
                   byte[] lpBuffer,
                   int nNumberOfBytesToRead,
                   ref int lpNumberOfBytesRead,
                   ref OVERLAPPED lpOverlapped
                   );

        [DllImport("kernel32.dll")]
        static extern  bool WriteFile(
                   int hFile,
                   byte[] lpBuffer,
                   int nNumberOfBytesToWrite,
                   ref int lpNumberOfBytesWritten,
                   ref OVERLAPPED lpOverlapped
                   );

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FlushFileBuffers(int hFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool PurgeComm(int hFile, uint dwFlags);
       
        [DllImport("kernel32.dll")]
        static extern  bool CloseHandle(int hObject);

        [DllImport("kernel32.dll")]
        static extern uint GetLastError();
        #endregion

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            DCB dcb = new DCB();
            COMMTIMEOUTS ctoTimeOut = new COMMTIMEOUTS();

            // A second Open first closes the handle of the first. Share mode 0 opens the port
            // exclusively, so this fails while any other process holds it.
            Close();
            hComm = CreateFile(PortNum, GENERIC_READ | GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);
            if (hComm == INVALID_HANDLE_VALUE)
            {
                return false;
            }

            // Reads the current timeouts first so ReadIntervalTimeout keeps its existing value
            // when ReadTimeout is set; the other four fields are replaced.
            GetCommTimeouts(hComm, ref ctoTimeOut);

            // Each ReadFile returns after at most ReadTimeout milliseconds in total, whatever the
            // length asked for. ReadTimeout is never set by the constructors, so it stays 0 unless
            // a caller assigns it.
            ctoTimeOut.ReadTotalTimeoutConstant = ReadTimeout;
            ctoTimeOut.ReadTotalTimeoutMultiplier = 0;
            // Both totals 0 set no total timeout at all; ReadIntervalTimeout MAXDWORD with them
            // makes ReadFile return at once with the bytes already received.
            if (ReadTimeout == 0)
            {
                ctoTimeOut.ReadIntervalTimeout = -1;
            }
            // Both write values are 0, so writes get no total timeout.
            ctoTimeOut.WriteTotalTimeoutMultiplier = 0;
            ctoTimeOut.WriteTotalTimeoutConstant = 0;

            SetCommTimeouts(hComm, ref ctoTimeOut);

            GetCommState(hComm, ref dcb);
            dcb.BaudRate = BaudRate;
            // Clears every flag taken from GetCommState, then sets only binary mode and, below,
            // parity checking.
            dcb.flags = 0;
            dcb.flags |= 1; //fBinary

            // Parity checking is switched on only when Parity is nonzero. 0 means none; Init maps
            // o, e, m and s to 1, 2, 3 and 4.
            if (Parity > 0)
            {
                dcb.flags |= 0x2;
            }
            dcb.Parity = Parity;
            dcb.ByteSize = ByteSize;
            dcb.StopBits =  StopBits;

            // A failed SetCommState closes the handle and returns false with Opened left false.
            if (!SetCommState(hComm, ref dcb))
            {
                Close();
                return false;
            }
            Opened = true;
            return true;
        }
        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                CloseHandle(hComm);
                hComm = INVALID_HANDLE_VALUE;
                Opened = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 读串口
        /// </summary>
        /// <param name="NumBytes"></param>
        /// <returns></returns>
        public byte[] Read(int NumBytes)
        {
            // The buffer is sized to NumBytes, but only the bytes actually read are returned. On a
            // timeout the result can be shorter than asked, or empty.
            byte[] data = new byte[NumBytes];
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED o = new OVERLAPPED();
                int bytesRead = 0;
                ReadFile(hComm, data, NumBytes, ref bytesRead, ref o);

                byte[] byteRead = new byte[bytesRead];
                Array.Copy(data, byteRead, bytesRead);
                return byteRead;
            }

            return new byte[0];
        }
        public bool ClearPortData()
        {
            // PURGE_TXCLEAR | PURGE_RXCLEAR: discards what waits in the output and input buffers.
            return hComm != INVALID_HANDLE_VALUE && PurgeComm(hComm, 0x0004 | 0x0008);
        }
        /// <summary>
        /// 写串口
        /// </summary>
        /// <param name="WriteBytes"></param>
        /// <returns></returns>
        public int Write(byte[] WriteBytes)
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED o = new OVERLAPPED();
                int btsWritten = 0;
                // Returns the count the driver reports as written, which can be less than
                // WriteBytes.Length.
                WriteFile(hComm, WriteBytes, WriteBytes.Length, ref btsWritten, ref o);
                return btsWritten;
            }
            return 0;
        }

        public SerialConnect_WINAPI()
        {

        }

        /// <summary>
        /// 使用默认配置initPortParam="COM1:115200:n:8:1"
        /// </summary>
        /// <param name="portParam"></param>
        public SerialConnect_WINAPI(string portParam = "COM1:115200"):base()
        {
            ConnectName = portParam;
            ConnectType = (int)ConnType.SERIAL;
            if (!portParam.EndsWith(":n:8:1"))
            {
                portParam += ":n:8:1";
            }
            // Any parse failure is rethrown from Init, so a malformed portParam makes construction
            // fail.
            Init(portParam);
        }

        /// <summary>
        /// 使用默认配置
        /// </summary>
        /// <param name="portParam"></param>
        void Init(string portParam = "COM1:115200:n:8:1")
        {
            try
            {
                string[] parts = portParam.Split(':');
                // Parity letters are lower case and map to the Win32 codes 0-4. Any other letter
                // throws a KeyNotFoundException, which is wrapped below.
                Dictionary<string, byte> parityDic = new Dictionary<string, byte> { { "n", 0 }, { "o", 1 }, { "e", 2 }, { "m", 3 }, { "s", 4 } };

                PortNum = parts[0];
                BaudRate = int.Parse(parts[1]);
                Parity = parityDic[parts[2]];
                ByteSize = byte.Parse(parts[3]);
                // Fields past index 4 are ignored. Fewer than five fields throw an
                // IndexOutOfRangeException. One stop bit is the Win32 code 0 (ONESTOPBIT), two is 2.
                StopBits = parts[4] == "1" ? (byte)0 : byte.Parse(parts[4]);
            }
            catch (Exception ex)
            {
                throw new Exception("SerialConnect_WINAPI-Init()发现异常:" + ex.Message);
            }

        }

        #region override

        public override bool IsConnected()
        {
            return Opened;
        }

        /// <summary>
        /// 打开串口连接
        /// </summary>
        /// <returns></returns>
        public override bool OpenConnect()
        {
            try
            {
         
                // A port that did not open (missing, or held by another process) gives false.
                if (!this.Open())
                {
                    return false;
                }
                StartReceive();
                StartProcess();
                ProcessCallBack();
                WriteDebugMsg("打开串口成功！");
                return true;
            }
            catch (Exception ex)
            {
         
                WriteDebugMsg("SerialConnect_WINAPI-OpenPort()发现异常:" + ex.Message);
            }
            return false;
        }
 
        public override void CloseConnect()
        {
            Close();
        }
        protected override bool Send(byte[] data)
        {
            return Write(data) == data.Length;
        }

        /// <summary>
        /// 接收线程：串口打开期间循环读串口，读到的数据交给拆帧；每次读1字节，
        /// 设了读超时的ReadFile收到1字节就返回，不必等满超时（读超时为0时立即返回）
        /// </summary>
        public override void StartReceive()
        {
            new System.Threading.Thread(() =>
            {
                while (Opened)
                {
                    byte[] data = Read(1);
                    if (data.Length > 0)
                    {
                        ReceiveData(data, data.Length);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        #endregion
    }
}
