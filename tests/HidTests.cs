using System.Collections.Generic;
using System.Runtime.InteropServices;
using uhfreader.MyConnect;
using uhfreader.Protocol;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>
    /// USB HID readers (no HID device exists here). SerialConnect_WINAPI opens ports on
    /// Windows only; the settings it takes from the port text and the structs it passes are tested.
    /// </summary>
    public class HidTests
    {
        [Fact]
        public void NoHidDeviceIsListedOrConnected()
        {
            Assert.Empty(CLReader.GetUsbHidDeviceList());

            foreach (string id in new[] { "vid_1a86&pid_e429#/dev/none", "vid_0001&pid_0002#/dev/none" })
            {
                Assert.False(CLReader.CreateUsbConn(id, System.IntPtr.Zero, new TestLog()));
                Assert.False(CLReader.DIC_CONNECT.ContainsKey(id));
            }
        }

        /// <summary>
        /// Win32 codes: parity none, odd, even, mark, space 0..4, one stop bit 0, two 2; a DCB of 28
        /// bytes; an OVERLAPPED of 20 bytes in a 32-bit process, 32 in a 64-bit one.
        /// </summary>
        [Fact]
        public void WinapiSerialSettingsTakeWin32Codes()
        {
            Assert.Equal(28, Marshal.SizeOf(typeof(SerialConnect_WINAPI.DCB)));
            Assert.Equal(8, (int)Marshal.OffsetOf(typeof(SerialConnect_WINAPI.DCB), "flags"));
            Assert.Equal(18, (int)Marshal.OffsetOf(typeof(SerialConnect_WINAPI.DCB), "ByteSize"));
            System.Type overlapped = typeof(SerialConnect_WINAPI).GetNestedType("OVERLAPPED", System.Reflection.BindingFlags.NonPublic);
            Assert.Equal(System.IntPtr.Size == 8 ? 32 : 20, Marshal.SizeOf(overlapped));

            SerialConnect_WINAPI port = new SerialConnect_WINAPI("COM1:115200");
            Assert.Equal(new byte[] { 0, 8, 0 }, new[] { port.Parity, port.ByteSize, port.StopBits });
            string[] parities = { "n", "o", "e", "m", "s" };
            for (int i = 0; i < parities.Length; i++)
                Assert.Equal(i, new SerialConnect_WINAPI("COM1:115200:" + parities[i] + ":8:2").Parity);
            Assert.Equal(2, new SerialConnect_WINAPI("COM1:115200:n:8:2").StopBits);
        }

        /// <summary>Two frames, each longer than a report, go out as reports and come back as the same frames.</summary>
        [Fact]
        public void FramesTravelInReports()
        {
            byte[][] frames = { new TestFrame(0x10, 20).GetFreamData(false), new TestFrame(0x11, 3).GetFreamData(false) };

            // report length 9: report id + 8 frame bytes (plain), report id + length + 7 frame bytes (CH9329)
            HidLoop plain = new HidLoop();
            List<byte[]> reports = plain.RoundTrip(frames, 9);
            Assert.Equal(4 + 2, reports.Count);
            Assert.Equal(frames[0][8], reports[1][1]);
            Assert.Equal(0, reports[3][8]);

            CH9329Loop ch9329 = new CH9329Loop();
            reports = ch9329.RoundTrip(frames, 9);
            Assert.Equal(4 + 2, reports.Count);
            Assert.Equal(7, reports[0][1]);
            Assert.Equal(frames[0][7], reports[1][2]);
            Assert.Equal(frames[0].Length - 21, reports[3][1]);
        }

        private class TestFrame : BaseFrame
        {
            public TestFrame(byte mid, int length) : base(0x02, mid, new byte[length]) { }
        }

        /// <summary>Feeds a class's own reports back into its own receiving path; returns the reports.</summary>
        private static List<byte[]> Loop(BaseConnect conn, byte[][] frames, int reportLength,
            System.Func<byte[], int, List<byte[]>> toReports, System.Action<byte[]> onReport)
        {
            List<byte[]> reports = new List<byte[]>();
            foreach (byte[] frame in frames)
                reports.AddRange(toReports(frame, reportLength));
            reports.ForEach(report => Assert.Equal(reportLength, report.Length));
            reports.ForEach(onReport);
            conn.StartProcess();
            foreach (byte[] frame in frames)
                Assert.Equal(frame, conn.WaitResponse<BaseFrame>()._Frame);
            return reports;
        }

        private class HidLoop : UsbHidConnect
        {
            private bool _Open = true;

            public override bool IsConnected() { return _Open; }

            public List<byte[]> RoundTrip(byte[][] frames, int reportLength)
            {
                try { return Loop(this, frames, reportLength, ToReports, OnReport); }
                finally { _Open = false; }
            }
        }

        private class CH9329Loop : CH9329HidConnect
        {
            private bool _Open = true;

            public override bool IsConnected() { return _Open; }

            public List<byte[]> RoundTrip(byte[][] frames, int reportLength)
            {
                try { return Loop(this, frames, reportLength, ToReports, OnReport); }
                finally { _Open = false; }
            }
        }
    }
}
