using System;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// CH9329(vid_1a86&amp;pid_e429)的HID连接：报告为报告ID(0)，长度字节，帧字节，补0；其余同UsbHidConnect
    /// CH9329 HID connection: a report is the report id (0), a length byte, the frame bytes, zeros;
    /// the rest as UsbHidConnect
    /// </summary>
    public class CH9329HidConnect : UsbHidConnect
    {
        /// <summary>
        /// CH9329的厂商与产品ID
        /// CH9329's vendor and product id
        /// </summary>
        public const string VID_PID = "vid_1a86&pid_e429";

        public CH9329HidConnect() { }

        public CH9329HidConnect(string usbParam, IntPtr Handle) : base(usbParam, Handle) { }

        protected override bool IsOwnDevice(string id)
        {
            return id.StartsWith(VID_PID);
        }

        protected override int PutFrameBytes(byte[] report, byte[] frame, int index)
        {
            int count = Math.Min(report.Length - 2, frame.Length - index);
            report[1] = (byte)count;
            Array.Copy(frame, index, report, 2, count);
            return count;
        }

        protected override byte[] GetFrameBytes(byte[] data)
        {
            byte[] bytes = new byte[data[0]];
            Array.Copy(data, 1, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
