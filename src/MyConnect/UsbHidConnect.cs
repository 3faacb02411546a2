using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using HidSharp;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// USB HID连接(HidSharp)：连接ID为"vid_xxxx&amp;pid_xxxx#设备路径"。帧装在HID报告中收发；
    /// 本类的报告为：报告ID(0)，帧字节，不足报告长度补0。CH9329的报告格式见CH9329HidConnect。
    /// USB HID connection (HidSharp): the id is "vid_xxxx&amp;pid_xxxx#device path". Frames travel in
    /// HID reports; here a report is the report id (0), the frame bytes, zeros up to the report length.
    /// </summary>
    public class UsbHidConnect : BaseConnect
    {
        private HidStream _Stream = null;

        private bool _Closed = false;

        public UsbHidConnect() { }

        /// <summary>
        /// 连接GetDeviceList给出的设备；Handle为窗口句柄，HidSharp不需要
        /// Connects to a device listed by GetDeviceList; Handle (a window handle) is not needed by HidSharp
        /// </summary>
        public UsbHidConnect(string usbParam, IntPtr Handle)
        {
            ConnectName = usbParam;
        }

        /// <summary>
        /// 本类的HID设备列表(CH9329以外的全部HID设备)
        /// The HID devices of this class (all but CH9329)
        /// </summary>
        public List<string> GetDeviceList()
        {
            return DeviceList.Local.GetHidDevices().Select(DeviceId).Where(IsOwnDevice).ToList();
        }

        /// <summary>
        /// 是否由本类连接的设备
        /// Whether this class connects the device of this id
        /// </summary>
        protected virtual bool IsOwnDevice(string id)
        {
            return !id.StartsWith(CH9329HidConnect.VID_PID);
        }

        private static string DeviceId(HidDevice device)
        {
            return string.Format("vid_{0:x4}&pid_{1:x4}#{2}", device.VendorID, device.ProductID, device.DevicePath);
        }

        #region 报告 Reports

        /// <summary>
        /// 把一帧拆成输出报告(含报告ID)
        /// Splits a frame into output reports (report id included)
        /// </summary>
        protected List<byte[]> ToReports(byte[] frame, int reportLength)
        {
            List<byte[]> reports = new List<byte[]>();
            for (int index = 0; index < frame.Length; )
            {
                byte[] report = new byte[reportLength];
                index += PutFrameBytes(report, frame, index);
                reports.Add(report);
            }
            return reports;
        }

        /// <summary>
        /// 把帧从index起的字节装入报告，返回装入的字节数
        /// Puts the frame bytes from index into the report, returns how many it took
        /// </summary>
        protected virtual int PutFrameBytes(byte[] report, byte[] frame, int index)
        {
            int count = Math.Min(report.Length - 1, frame.Length - index);
            Array.Copy(frame, index, report, 1, count);
            return count;
        }

        /// <summary>
        /// 收到的输入报告(含报告ID)：取出帧字节交给拆帧；补的0在拆帧找0xAA时丢弃
        /// A received input report (report id included): its frame bytes go to ReceiveData
        /// </summary>
        protected void OnReport(byte[] report)
        {
            byte[] bytes = GetFrameBytes(new DataRecievedEventArgs(report).data);
            ReceiveData(bytes, bytes.Length);
        }

        /// <summary>
        /// 去掉报告ID后的报告中的帧字节
        /// The frame bytes of a report without its report id
        /// </summary>
        protected virtual byte[] GetFrameBytes(byte[] data)
        {
            return data;
        }

        #endregion

        public override bool OpenConnect()
        {
            try
            {
                HidDevice device = DeviceList.Local.GetHidDevices().FirstOrDefault(d => DeviceId(d) == ConnectName);
                if (device == null || !device.TryOpen(out _Stream))
                {
                    WriteDebugMsg("Connect " + ConnectName + " failed.");
                    return false;
                }
                _Stream.ReadTimeout = Timeout.Infinite;
                StartReceive();
                StartProcess();
                ProcessCallBack();
                WriteDebugMsg("Connect " + ConnectName + " succeed.");
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugMsg("UsbHidConnect-OpenConnect() " + ex.Message);
            }
            return false;
        }

        public override void CloseConnect()
        {
            _Closed = true;
            _Stream.Close();
        }

        public override bool IsConnected()
        {
            return !_Closed && _Stream != null;
        }

        public override void StartReceive()
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        OnReport(_Stream.Read());
                    }
                }
                catch { }
                _Closed = true;
                WriteDebugMsg("Connection " + ConnectName + " closed.");
            }) { IsBackground = true }.Start();
        }

        protected override bool Send(byte[] data)
        {
            lock (_Stream)
            {
                foreach (byte[] report in ToReports(data, _Stream.Device.GetMaxOutputReportLength()))
                    _Stream.Write(report);
            }
            return true;
        }
    }
}
