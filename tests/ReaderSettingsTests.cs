/*
 * Drives reader configuration through TestLog.WithReader, which hands each test the reader object
 * and its connection id. Each setting is written, then read back through ReaderConfig or the
 * PARAM_SET and ConfigIOC front ends, comparing int status codes and pipe-separated text. Some
 * checks look at the reader's own recorded state instead: Settings, GpiLevels, LastPacketIndex and
 * ReceivedBytes. Order matters inside a test, because later reads depend on earlier writes; the
 * restore-factory check, for instance, relies on the 485 value set just before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaderStandIn;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>Reader settings, Wi-Fi, upgrade, parameters by command id.</summary>
    public class ReaderSettingsTests
    {

        [Fact]
        public void ReaderSettingsReadBackAsSet()
        {
            TestLog.WithReader((reader, id) =>
            {
                ReaderConfig c = CLReader._Config;
                // The answer has three pipe-separated fields; only the first two are checked, and
                // the second only up to its first underscore.
                string[] info = c.GetReaderInformation(id).Split('|');
                Assert.Equal(3, info.Length);
                Assert.Equal("V2.1.0", info[0]);
                Assert.Equal("STANDIN", info[1].Split('_')[0]);

                Assert.Equal(0, c.SetReaderNetworkPortParam(id, "192.168.5.20", "255.255.0.0", "192.168.5.1"));
                Assert.Equal("192.168.5.20|255.255.0.0|192.168.5.1", c.GetReaderNetworkPortParam(id));
                Assert.Equal(0, c.SetReaderMacParam(id, "00:1A:2B:3C:4D:5E"));
                Assert.Equal("00:1A:2B:3C:4D:5E", c.GetReaderMacParam(id));
                Assert.Equal(0, c.SetReaderServerOrClient(id, eWorkMode.Client, "192.168.5.9", "8160"));
                Assert.Equal("Client|192.168.5.9|8160", c.GetReaderServerOrClient(id));
                // Switching to Server keeps the stored client address and port: PARAM_SET's raw
                // form still shows them after the mode code 0 and the new port 9000.
                Assert.Equal(0, c.SetReaderServerOrClient(id, eWorkMode.Server, "", "9000"));
                Assert.Equal("0|9000|192.168.5.9|8160", CLReader.PARAM_SET.GetReaderServerOrClient(id));
                Assert.Equal(0, c.SetDHCP(id, true));
                Assert.True(c.GetDHCP(id));
                Assert.Equal(0, c.SetReaderUTC(id, "2024-03-05 06:07:08.009"));
                // The read-back uses dots as date separators where the set text used dashes; the
                // time part is unchanged.
                Assert.Equal("2024.03.05 06:07:08.009", c.GetReaderUTC(id));
                Assert.Equal(0, c.SetReaderSerialPortParam(id, eBaudrate._230400bps));
                Assert.Equal(eBaudrate._230400bps, c.GetReaderSerialPortParam(id));
                Assert.Equal(0, c.SetReader485(id, "300"));
                Assert.Equal("300", c.GetReader485(id));
                // Only switch, format and details come back; the last argument does not appear in
                // the read-back.
                Assert.Equal(0, c.SetReaderWG(id, eWiegandSwitch.Open, eWiegandFormat.Wiegand34, eWiegandDetails.end_of_the_TID_data, 1));
                Assert.Equal("Open|Wiegand34|end_of_the_TID_data", c.GetReaderWG(id));

                // Stop OFF carries the upload flag (five fields back); a delayed stop does not (four).
                Assert.Equal(0, c.SetReaderGPIParam(id, eGPI.GPI2, eTriggerStart.Rising_edge, eTriggerCode.Four_Antenna_read_EPC, eTriggerStop.OFF, "", true));
                // With upload on, the five fields are start, trigger, stop, a 0 in the delay
                // position, and ON.
                Assert.Equal("Rising edge|Four Antenna read EPC|OFF|0|ON", c.GetReaderGPIParam(id, eGPI.GPI2));
                Assert.Equal(0, c.SetReaderGPIParam(id, eGPI.GPI3, eTriggerStart.High_level, eTriggerCode.Single_Antenna_read_EPC, eTriggerStop.Delay, "150", false));
                Assert.Equal("High level|Single Antenna read EPC|Delay|150", c.GetReaderGPIParam(id, eGPI.GPI3));

                Dictionary<eGPO, eGPOState> gpo = new Dictionary<eGPO, eGPOState> { { eGPO.GPO1, eGPOState.High }, { eGPO.GPO3, eGPOState.High } };
                Assert.Equal(0, c.SetReaderGPOState(id, gpo));
                // Outputs 1 and 3 were set High and the reader stores one level per output, so the
                // unnamed outputs 2 and 4 stay at 0.
                Assert.Equal(new byte[] { 1, 0, 1, 0 }, reader.Settings["gpo"]);
                reader.GpiLevels = new byte[] { 1, 0, 0, 1 };
                // Levels set on the reader side are reported as number,level pairs joined by &, 1
                // giving High and 0 Low.
                Assert.Equal("1,High&2,Low&3,Low&4,High", c.GetReaderGPIState(id));
            });
        }

        [Fact]
        public void RefusedValuesRestoreFactoryAndRestart()
        {
            TestLog.WithReader((reader, id) =>
            {
                // A value the frame cannot hold is not sent; one the reader refuses gets its code.
                Assert.Equal(-3, CLReader._Config.SetReader485(id, "70000"));
                // -3 is the library's own code and 31 the reader's: "7" fits the frame and is
                // sent, then refused with code and text, while a three-octet MAC is caught before
                // sending, like the 70000 above.
                Assert.Equal("31|Parameter error", CLReader.PARAM_SET.SetReaderSerialPortParam(id, "7"));
                Assert.Equal(-3, CLReader._Config.SetReaderMacParam(id, "00:1A:2B"));

                Assert.Equal(0, CLReader._Config.SetReader485(id, "300"));
                // A restore given an extra argument is refused with 31 and the 485 value 300
                // survives; the plain restore then brings it back to 1.
                Assert.StartsWith("31|", CLReader.PARAM_SET.SetReaderRestoreFactory(id, "12345678"));
                Assert.Equal("300", CLReader._Config.GetReader485(id));
                Assert.Equal(0, CLReader._Config.SetReaderRestoreFactory(id));
                Assert.Equal("1", CLReader._Config.GetReader485(id));

                // Restart answers nothing and drops the host.
                CLReader._Config.ReSetReader(id);
                // With the host dropped, the next query fails in the library with -2 instead of
                // reaching the reader.
                Assert.StartsWith("-2|", CLReader._Config.GetReaderInformation(id));
            });
        }

        [Fact]
        public void UploadSelfCheckHeartbeatOutputAndWhitelist()
        {
            TestLog.WithReader((reader, id) =>
            {
                ReaderConfig c = CLReader._Config;
                Assert.Equal(0, c.SetBreakPointUpload(id, true));
                Assert.True(c.GetBreakPointUpload(id));
                // With breakpoint upload on and no cached tags, the cache query returns the text
                // Null.
                Assert.Equal("Null", c.GetBreakPointCacheTag(id));
                Assert.Equal(0, c.SetReaderSelfCheck(id, true, "192.168.5.7"));
                Assert.Equal("Open|192.168.5.7", c.GetReaderSelfCheck(id));
                Assert.Equal("0|OK", c.SetHeartbeatSetting(id, "30"));
                Assert.Equal("30", c.GetHeartbeatSetting(id));
                Assert.Equal("0|OK", c.SetDataOutPutFormat(id, "1", "2", "3", "0D0A", "0A"));
                // Seven fields come back for five set: each hex marker is prefixed with its byte
                // count, 0002 for the two-byte 0D0A and 0001 for 0A, with two 00 fields between
                // them.
                Assert.Equal("1|2|3|00020D0A|00|00|00010A", c.GetDataOutPutFormat(id));
                Assert.Equal("0|OK", c.SetWhitelistLabelAction(id, "2"));
                Assert.Equal("2", c.GetWhitelistLabelAction(id));
                // The answer echoes the count 16 after status 0.
                Assert.Equal("0|16", c.LoadWhiteList(id, 16, new byte[] { 0xE2, 0x00, 0x11 }));
            });
        }

        [Fact]
        public void WiFiListGoesToFileAndConnects()
        {
            TestLog.WithReader((reader, id) =>
            {
                ReaderConfig c = CLReader._Config;
                // The temp file is created first and deleted in finally, whatever the asserts do.
                string path = Path.GetTempFileName();
                try
                {
                    Assert.Equal(0, c.SearchWIFI(id));
                    Assert.True(c.RequestWiFiDataToTxt(id, path));
                    // Each network is one CRLF-ended line of name, signal and two more numbers;
                    // the three networks here come from more than one page of the reader's answer.
                    Assert.Equal("STANDIN_NET_1,-40,3,1\r\nSTANDIN_NET_2,-62,3,1\r\nSTANDIN_OPEN,-75,0,0\r\n", File.ReadAllText(path));
                    // A list that fits in one page is written too.
                    reader.WifiNetworks = new[] { reader.WifiNetworks[1] };
                    Assert.Equal(0, c.SearchWIFI(id));
                    Assert.True(c.RequestWiFiDataToTxt(id, path));
                    Assert.Equal("STANDIN_NET_2,-62,3,1\r\n", File.ReadAllText(path));
                }
                finally
                {
                    File.Delete(path);
                }
                Assert.StartsWith("31|", c.RequestWiFiInfo(id, 9));

                // A wrong password gives 253 and leaves no connection, read back as state 0 with
                // an empty name.
                Assert.Equal(253, c.ConnectWIFI(id, "STANDIN_NET_2", "wrong", 3, 1));
                Assert.Equal("0|", c.GetWifiConnectInfo(id));
                Assert.Equal(0, c.ConnectWIFI(id, "STANDIN_NET_2", "abcdefgh", 3, 1));
                Assert.Equal("1|STANDIN_NET_2", c.GetWifiConnectInfo(id));
                Assert.Equal(0, c.SetReaderWifiIP(id, "10.1.1.5", "255.255.255.0", "10.1.1.1"));
                Assert.Equal("10.1.1.5|255.255.255.0|10.1.1.1", c.GetReaderWifiIP(id));
                Assert.Equal(0, c.SetWiFiSwitch(id, true));
                // The switch state comes back as an int, 1 for on.
                Assert.Equal(1, c.GetWiFiSwitchState(id));
            });
        }

        [Fact]
        public void UpgradePacketsAreAcknowledgedByIndex()
        {
            TestLog.WithReader((reader, id) =>
            {
                // Every packet is acknowledged as 0| plus its own index; the reader keeps the last
                // index, 7, and counts bytes across both kinds, 100 + 60 + 40 = 200.
                Assert.Equal("0|0", CLReader.PARAM_SET.UpdateApplication(id, 0, new byte[100]));
                Assert.Equal("0|1", CLReader.PARAM_SET.UpdateApplication(id, 1, new byte[60]));
                Assert.Equal("0|7", CLReader.PARAM_SET.UpdateBaseBand(id, 7, new byte[40]));
                Assert.Equal(7, reader.LastPacketIndex);
                Assert.Equal(200, reader.ReceivedBytes);
            });
        }

        [Fact]
        public void ConfigIocReachesFramesById()
        {
            TestLog.WithReader((reader, id) =>
            {
                ConfigIOC ioc = new ConfigIOC();
                // ConfigIOC takes a command id as text and the value as pipe-separated fields;
                // reading the same values back through 0001_05 and through ReaderConfig shows both
                // routes reach one setting.
                Assert.Equal("0|OK", ioc.SetParam(id, "0001_04", "10.0.0.5|255.0.0.0|10.0.0.1"));
                Assert.Equal("10.0.0.5|255.0.0.0|10.0.0.1", ioc.GetParam(id, "0001_05"));
                Assert.Equal("10.0.0.5|255.0.0.0|10.0.0.1", CLReader._Config.GetReaderNetworkPortParam(id));
            });
        }
    }
}
