/*
 * Checks that device search reports a reader's multicast announcement, logs a malformed datagram
 * and stops on request, and that a settings text is either multicast to the readers' group or
 * applied through a connection that ends in a result box. The class is its own ISearchDevice
 * callback target. DeviceInfo and DebugMsg fill two lists under lock(this), and DeviceInfo pulses
 * the same monitor, so the first test can block in Monitor.Wait until a device arrives.
 * SettingBoxText runs the blocking setting call on a background thread, then reads the box's text
 * and closes it.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using uhfreader.BelroroInterface;
using uhfreader.Models;
using uhfreader.MyConnect;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>
    /// Device search and the reader-information multicast. Multicast stays inside the
    /// test run's own network namespace (run-tests.sh); the MessageBox needs its Xvfb display.
    /// </summary>
    public class DeviceSearchTests : ISearchDevice
    {
        /// <summary>
        /// Filled from the search's receive thread, so it is only read under lock(this), the
        /// monitor that DeviceInfo pulses.
        /// </summary>
        private readonly List<Device_Model> _Devices = new List<Device_Model>();
        private readonly List<string> _Debug = new List<string>();

        public void DebugMsg(string msg) { lock (this) _Debug.Add(msg); }
        /// <summary>
        /// PulseAll may only be called while holding the monitor, so it sits inside the lock; it
        /// wakes the test's wait loop after each added device.
        /// </summary>
        public void DeviceInfo(Device_Model model) { lock (this) { _Devices.Add(model); Monitor.PulseAll(this); } }

        [Fact]
        public void AnnouncedReaderIsFoundAndMulticastSettingsApply()
        {
            TestLog.WithReader((reader, id) =>
            {
                try
                {
                    Assert.True(CLReader.StartSearchDevice(this));
                    // Gives the search time to join its group before anything is sent; an
                    // announcement sent earlier would be missed and the wait below would time out.
                    Thread.Sleep(300);
                    using (UdpClient other = new UdpClient())
                    {
                        // Uses the ^...$ framing but is not a reader announcement; the assertion
                        // under the lock expects the matching debug message for it.
                        byte[] noise = Encoding.ASCII.GetBytes("^HELLO:1$");
                        other.Send(noise, noise.Length, new IPEndPoint(IPAddress.Parse("230.1.1.116"), 9091));
                    }
                    // Makes the connected reader multicast its own information, which the running
                    // search should turn into one Device_Model.
                    new UdpConnect().RdrInfoUpload(id);

                    Device_Model found;
                    lock (this)
                    {
                        // The loop guards against spurious wakeups; each Wait allows up to 5 s,
                        // and a timeout fails with all collected debug messages joined by ';' as
                        // the reason.
                        while (_Devices.Count == 0)
                            Assert.True(Monitor.Wait(this, 5000), string.Join(";", _Debug));
                        found = _Devices[0];
                        Assert.Contains("Not a reader announcement.", _Debug);
                    }
                    Assert.Equal("STANDIN", found.DeviceName);
                    Assert.Equal("192.168.1.116", found.IP);
                    Assert.Equal("02:00:00:00:00:01", found.MAC);
                    Assert.Equal("9090", found.Port);
                    Assert.Equal("Server", found.Mode);
                    Assert.Equal("ACTIVE", found.NetState);

                    // After stopping, a 500 ms settle lets any announcement already in flight
                    // land; the count must then hold over a further 3.5 s, showing nothing more is
                    // reported.
                    CLReader.StopSearchDevice();
                    Thread.Sleep(500);
                    int count;
                    lock (this) count = _Devices.Count;
                    Thread.Sleep(3500);
                    lock (this) Assert.Equal(count, _Devices.Count);

                    // Settings given as the multicast text are applied through the connection; a
                    // MessageBox says so when every step succeeded.
                    Assert.Equal("0|OK", SettingBoxText(id, "^IP:10.0.0.5,MAC:02-00-00-00-00-07,MODE:SERVER,Port:9191$"));
                    // Only the IP was in the text, so mask and gateway read back as the reader
                    // already had them, and the MAC's dashes come back as colons.
                    Assert.Equal("10.0.0.5|255.255.255.0|192.168.1.1", CLReader._Config.GetReaderNetworkPortParam(id));
                    Assert.Equal("02:00:00:00:00:07", CLReader._Config.GetReaderMacParam(id));
                    Assert.Equal("Server|9191", CLReader._Config.GetReaderServerOrClient(id));
                }
                finally
                {
                    CLReader.StopSearchDevice();
                }
            });
        }

        [Fact]
        public void SettingsTextIsSentToTheReadersGroup()
        {
            // Binding the port the settings text is sent to and joining the group lets the test
            // receive what a reader would; the 5 s timeout turns a lost datagram into an exception
            // instead of a hang.
            using (UdpClient readers = new UdpClient(9092))
            {
                readers.JoinMulticastGroup(IPAddress.Parse("230.1.1.117"));
                readers.Client.ReceiveTimeout = 5000;
                UdpConnect.RdrInfoSetting("^IP:10.0.0.5$");
                IPEndPoint from = null;
                Assert.Equal("^IP:10.0.0.5$", Encoding.ASCII.GetString(readers.Receive(ref from)));
            }
        }

        /// <summary>An IP that cannot be set, the reader's network settings not being read, is a failure the box shows.</summary>
        [Fact]
        public void SettingsThatFailAreShownAsFailed()
        {
            Assert.Equal("1|Fail", SettingBoxText("127.0.0.1:1", "^IP:10.0.0.5$"));
        }

        /// <summary>Applies the settings text through the connection and gives the text of the MessageBox that ends it.</summary>
        private static object SettingBoxText(string connID, string settings)
        {
            // RdrInfoSetting does not return while its MessageBox is open, so it runs on a
            // background thread that cannot keep the process alive if the box is never closed.
            Thread setting = new Thread(() => UdpConnect.RdrInfoSetting(connID, settings)) { IsBackground = true };
            setting.Start();
            // Polls up to 100 times at 100 ms, about 10 s in all, for the box to appear.
            for (int i = 0; i < 100 && Application.OpenForms.Count == 0; i++)
                Thread.Sleep(100);
            Assert.NotEqual(0, Application.OpenForms.Count);
            Form box = Application.OpenForms[0];
            // Mono's message box keeps its text in msgbox_text.
            object text = box.Invoke(new System.Func<object>(() => box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box)));
            // Closing the box lets RdrInfoSetting return, so the Join below can finish within its
            // 5 s.
            box.Invoke(new System.Action(box.Close));
            Assert.True(setting.Join(5000));
            return text;
        }
    }
}
