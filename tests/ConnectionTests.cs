/*
 * Drives CLReader over loopback TCP, against the StandIn reader or bare listeners, each on a port
 * from TestLog.NextPort. Connections are kept in the static CLReader.DIC_CONNECT under their id
 * text (host:port, or station:host:port for 485), so every test closes what it opens and later
 * tests can assert the dictionary empty. The API language is static as well, which is why the
 * language test restores English in a finally block.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ReaderStandIn;
using uhfreader.MyConnect;
using uhfreader.MyHelper;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>Connections, raw commands, the API language.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void TcpConnectAnswersAndCloses()
        {
            int port = TestLog.NextPort();
            using (StandIn reader = new StandIn())
            {
                reader.Listen(port);
                string id = "127.0.0.1:" + port;
                Assert.True(CLReader.CreateTcpConn(id, new TestLog()));
                Assert.Equal("V1.4.2", CLReader._Config.GetReaderBaseBandSoftVersion(id));
                Assert.Equal("0", CLReader.ChangeHub(id, "0102AB"));
                // A raw command goes out as given and its reply comes back as hex: result 0, 1.4.2.
                Assert.Equal("00010402", CLReader.SendCustomCommand(id, "01010000"));
                Assert.Equal("0102AB", StandIn.Hex(reader.LastHubPacket));
                CLReader.CloseConn(id);
                // Closing removes the entry, so the same id can be opened again just below.
                Assert.False(CLReader.DIC_CONNECT.ContainsKey(id));

                Assert.True(CLReader.CreateTcpConn(id, new TestLog()));
                CLReader.CloseAllConnect();
                Assert.Empty(CLReader.DIC_CONNECT);
            }
        }

        [Fact]
        public void SilentListenerIsNotKept()
        {
            // The listener is started but never accepts or answers, so the socket connects yet no
            // reply comes; CreateTcpConn must then report false and keep no entry.
            TcpListener silent = new TcpListener(IPAddress.Loopback, TestLog.NextPort());
            silent.Start();
            try
            {
                string id = "127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
                Assert.False(CLReader.CreateTcpConn(id, new TestLog()));
                Assert.False(CLReader.DIC_CONNECT.ContainsKey(id));
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void BadCrcIsDroppedAndNextFrameAnswers()
        {
            TcpListener fake = new TcpListener(IPAddress.Loopback, TestLog.NextPort());
            fake.Start();
            string id = "127.0.0.1:" + ((IPEndPoint)fake.LocalEndpoint).Port;
            // Answers every request with a frame whose CRC is wrong (version 9.9.9), then a good one.
            new Thread(() =>
            {
                try
                {
                    // One connection is served; after Stop the blocking calls throw
                    // SocketException, which ends the thread.
                    Socket s = fake.AcceptSocket();
                    byte[] buffer = new byte[256];
                    List<byte> reply = new List<byte>();
                    // The payload is control word 0101, a two-byte length of 4, result 0 and
                    // version 9.9.9.
                    byte[] bad = Frame(new byte[] { 0x01, 0x01, 0x00, 0x04, 0x00, 9, 9, 9 });
                    // Flipping the last byte spoils the CRC's low byte only.
                    bad[bad.Length - 1] ^= 0xFF;
                    reply.AddRange(bad);
                    reply.AddRange(Frame(new byte[] { 0x01, 0x01, 0x00, 0x04, 0x00, 1, 4, 2 }));
                    // Every request gets the bad frame and then the good one, so reading 1.4.2
                    // shows the bad frame was dropped and the next one answered.
                    while (s.Receive(buffer) > 0)
                        s.Send(reply.ToArray());
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            try
            {
                Assert.True(CLReader.CreateTcpConn(id, new TestLog()));
                Assert.Equal("V1.4.2", CLReader.PARAM_SET.GetReaderBaseBandSoftVersion(id));
            }
            finally
            {
                CLReader.CloseConn(id);
                fake.Stop();
            }
        }

        /// <summary>
        /// A frame is the 0xAA head, the payload, then the CRC over the payload alone, not the
        /// head.
        /// </summary>
        private static byte[] Frame(byte[] payload)
        {
            List<byte> frame = new List<byte> { 0xAA };
            frame.AddRange(payload);
            frame.AddRange(Helper_Protocol.CRC16_8005(payload, payload.Length));
            return frame.ToArray();
        }

        [Fact]
        public void Rs485FramesCarryTheStation()
        {
            // The station byte follows the control word, whose 0x20 bit marks the 485 form.
            Protocol.BaseFrame frame = new Protocol.Frame_0001_01();
            frame._485Mac = 3;
            // AA, control word 2101 (0101 with the 0x20 bit), station 03, length 0000, then CRC
            // 9B47.
            Assert.Equal("AA21010300009B47", MyString.ByteToString(frame.GetFreamData(true)));
            // FEE8 over ASCII 123456789 pins the CRC's polynomial, start value and the order of
            // its two bytes.
            Assert.Equal("FEE8", MyString.ByteToString(Helper_Protocol.CRC16_8005(System.Text.Encoding.ASCII.GetBytes("123456789"), 9)));

            // No serial port can be opened here: the 485 path is run over TCP, both ways.
            int port = TestLog.NextPort();
            using (StandIn reader = new StandIn())
            {
                // One tag, so the read below has something to upload.
                reader.AddTag("6C EPC=E2000001");
                reader.Listen(port);
                string id = "3:127.0.0.1:" + port;
                TestLog log = new TestLog();
                // Named by its id, as Create485Conn names a 485 connection.
                TcpConnect conn = new TcpConnect("127.0.0.1:" + port) { Is485 = true, _485Mac = 3, ConnectName = id, log = log };
                Assert.True(conn.OpenConnect());
                // A connection built directly is added by hand so CLReader calls can find it by
                // id.
                CLReader.DIC_CONNECT.Add(id, conn);
                Assert.Equal("V1.4.2", CLReader.PARAM_SET.GetReaderBaseBandSoftVersion(id));
                // The reader uploads with its station, so the tag reaches the caller.
                Assert.Equal(0, CLReader._Tag6C.GetEPC(id, eAntennaNo.Antenna1, eReadType.Single));
                Assert.True(log.WaitReadOvers(1));
                Assert.Equal("E2000001|" + id, log.Tags[0].EPC + "|" + log.Tags[0].ReaderName);
                CLReader.CloseConn(id);
            }
        }

        [Fact]
        public void SerialPortTextAndMissingPorts()
        {
            // The text is port name and baud rate separated by a colon.
            SerialConnect serial = new SerialConnect("/dev/ttyUSB0:115200");
            Assert.Equal("/dev/ttyUSB0", serial.Port.PortName);
            Assert.Equal(115200, serial.Port.BaudRate);

            TestLog log = new TestLog();
            Assert.False(CLReader.CreateSerialConn("/dev/uhfreader-none:115200", log));
            Assert.False(CLReader.Create485Conn("3:/dev/uhfreader-none:115200", log));
            // Stations 3 and 300 both fail here, and no failed attempt leaves an entry behind.
            Assert.False(CLReader.Create485Conn("300:/dev/uhfreader-none:115200", log));
            Assert.Empty(CLReader.DIC_CONNECT);
        }

        [Fact]
        public void TcpServerTakesReadersThatDialIn()
        {
            int port = TestLog.NextPort();
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                Assert.True(CLReader.OpenTcpServer("127.0.0.1", port.ToString(), log));
                Assert.True(CLReader.GetServerStartUp());
                Session session = reader.Connect("127.0.0.1", port);
                Assert.True(log.WaitConnected());
                string id = log.Connected[0];
                Assert.Equal((int)ConnType.TCPSERVER, CLReader.DIC_CONNECT[id].ConnectType);
                Assert.Equal("V1.4.2", CLReader._Config.GetReaderBaseBandSoftVersion(id));

                CLReader.CloseTcpServer();
                Assert.False(CLReader.GetServerStartUp());
                Assert.False(CLReader.DIC_CONNECT.ContainsKey(id));
                Thread.Sleep(200);
                Assert.True(session.Closed);
            }
        }

        [Fact]
        public void LanguageChangesErrorTexts()
        {
            try
            {
                // The language is process-wide, so the finally block below puts English back for
                // the other tests.
                CLReader.SetAPILanguageType(eAPILanguage.Chinese);
                Assert.Equal("Chinese", CLReader.GetAPILanguageType());
                // An unknown reader id gives -3 and the text in the chosen language.
                Assert.Equal("-3|参数错误！", CLReader.PARAM_SET.GetReaderInformation("no-such-reader"));
                Assert.Equal("-3|参数错误！", CLReader.RFID_OPTION.GetReaderRF("no-such-reader"));
                // The reader's own failure codes are told in the chosen language too.
                TestLog.WithReader((reader, id) => Assert.Equal("31|参数错误", CLReader.PARAM_SET.SetReaderSerialPortParam(id, "7")));
            }
            finally
            {
                CLReader.SetAPILanguageType(eAPILanguage.English);
            }
            Assert.Equal("English", CLReader.GetAPILanguageType());
            Assert.Equal("-3|Parameters error！", CLReader.PARAM_SET.GetReaderInformation("no-such-reader"));
        }
    }
}
