// Part of the reader stand-in (stubs/ReaderStandIn), a plain stand-in for a reader device; see StandIn.cs.
using System;
using System.Collections.Generic;
using System.Text;

namespace ReaderStandIn
{
    /// <summary>Reader settings (category 0x01) and firmware upgrade (0x04).</summary>
    public partial class StandIn
    {
        /// <summary>Name the reader reports; the part before '_' is its model.</summary>
        public string ReaderName = "STANDIN_0001";

        public byte[] AppVersion = { 2, 1, 0 };

        public byte[] BaseBandVersion = { 1, 4, 2 };

        private readonly System.DateTime _PowerOn = System.DateTime.Now;

        /// <summary>Levels on GPI 1 to 4 (0 low, 1 high).</summary>
        public byte[] GpiLevels = { 0, 0, 0, 0 };

        /// <summary>Networks a Wi-Fi search finds: name, password, signal, authentication, encryption.</summary>
        public string[][] WifiNetworks =
        {
            new[] { "STANDIN_NET_1", "12345678", "-40", "3", "1" },
            new[] { "STANDIN_NET_2", "abcdefgh", "-62", "3", "1" },
            new[] { "STANDIN_OPEN", "", "-75", "0", "0" },
        };

        /// <summary>Bytes of one Wi-Fi list page.</summary>
        public const int WifiPageSize = 32;

        /// <summary>The last indexed packet (whitelist or upgrade) and the data bytes received in all.</summary>
        public long LastPacketIndex = -1;
        public long ReceivedBytes;

        private byte[] _WifiList;

        partial void RegisterReader()
        {
            On(0x01, 0x00, (s, d) => Ok(AppVersion, WithLength(Encoding.UTF8.GetBytes(ReaderName)),
                BE((long)(System.DateTime.Now - _PowerOn).TotalSeconds, 4)));
            On(0x01, 0x01, (s, d) => Ok(BaseBandVersion));

            Setting(0x01, 0x02, 0x03, "serial", r => Max(r.U8(), 4));
            Setting(0x01, 0x04, 0x05, "ip", r => r.Bytes(12));
            Setting(0x01, 0x13, 0x06, "mac", r => r.Bytes(6));
            On(0x01, 0x07, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] mode = Max(r.U8(), 1);
                byte[] old = Settings["mode"];
                byte[] port = Slice(old, 1, 2), host = Slice(old, 3, 4), hostPort = Slice(old, 7, 2);
                while (r.More)
                {
                    byte pid = r.U8();
                    if (pid == 1) port = r.Bytes(2);
                    else if (pid == 2) host = r.Bytes(4);
                    else if (pid == 3) hostPort = r.Bytes(2);
                    else return Fail(Code.ParamError);
                }
                Settings["mode"] = Concat(mode, port, host, hostPort);
                return Ok();
            });
            On(0x01, 0x08, (s, d) => Ok(Settings["mode"]));
            On(0x01, 0x09, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] gpo = (byte[])Settings["gpo"].Clone();
                do
                {
                    int num = r.U8(), level = r.U8();
                    if (num < 1 || num > 4 || level > 1)
                        return Fail(Code.ParamError);
                    gpo[num - 1] = (byte)level;
                } while (r.More);
                Settings["gpo"] = gpo;
                return Ok();
            });
            On(0x01, 0x0A, (s, d) =>
            {
                List<byte> reply = new List<byte>();
                for (int i = 0; i < GpiLevels.Length; i++)
                    reply.AddRange(new[] { (byte)(i + 1), GpiLevels[i] });
                return Ok(reply.ToArray());
            });
            On(0x01, 0x0B, (s, d) =>
            {
                DataReader r = new DataReader(d);
                int gpi = r.U8(), start = r.U8();
                byte[] command = r.LenBytes();
                int stop = r.U8();
                byte[] delay = BE(0, 2), upload = new byte[0];
                while (r.More)
                {
                    byte pid = r.U8();
                    if (pid == 1) delay = r.Bytes(2);
                    else if (pid == 2) upload = Max(r.U8(), 1);
                    else return Fail(Code.ParamError);
                }
                if (gpi < 1 || gpi > 4 || start > 5 || stop > 6)
                    return Fail(Code.ParamError);
                Settings["gpi" + gpi] = Concat(new[] { (byte)start }, WithLength(command), new[] { (byte)stop }, delay, upload);
                return Ok();
            });
            On(0x01, 0x0C, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte gpi = r.U8();
                r.End();
                return Settings.ContainsKey("gpi" + gpi) ? Ok(Settings["gpi" + gpi]) : Fail(Code.ParamError);
            });
            On(0x01, 0x0D, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] wg = { r.U8(), r.U8(), r.U8() };
                // The output address, when given, must be 1.
                if (r.More && (r.U8() != 1 || r.U8() != 1))
                    return Fail(Code.ParamError);
                r.End();
                if (wg[0] > 1 || wg[1] > 2 || wg[2] > 1)
                    return Fail(Code.ParamError);
                Settings["wiegand"] = wg;
                return Ok();
            });
            On(0x01, 0x0E, (s, d) => Ok(Settings["wiegand"]));
            // A restarting reader drops the host and answers nothing.
            On(0x01, 0x0F, (s, d) => { s.Close(); return null; });
            Setting(0x01, 0x10, 0x11, "utc", r => r.Bytes(8));
            On(0x01, 0x14, (s, d) =>
            {
                if (Hex(d) != "5AA5A55A")
                    return Fail(Code.ParamError);
                RestoreDefaults();
                return Ok();
            });
            Setting(0x01, 0x15, 0x16, "485", r => r.Bytes(2));
            Setting(0x01, 0x17, 0x18, "breakpoint", r => Max(r.U8(), 1));
            // No tags are cached: 1 means nothing to upload.
            On(0x01, 0x1B, (s, d) => Ok(new byte[] { 1 }));
            On(0x01, 0x1C, (s, d) => Ok());
            On(0x01, 0x21, Packet);
            Setting(0x01, 0x23, 0x24, "whitelist", r => r.Bytes(1));
            On(0x01, 0x2D, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] check = Max(r.U8(), 1);
                byte[] ip = r.More ? r.Bytes(4) : Slice(Settings["selfCheck"], 1, 4);
                r.End();
                Settings["selfCheck"] = Concat(check, ip);
                return Ok();
            });
            On(0x01, 0x2E, (s, d) => Ok(Settings["selfCheck"]));
            Setting(0x01, 0x2F, 0x30, "dhcp", r => Max(r.U8(), 1));
            // The search returns the fixed WifiNetworks list rather than scanning for networks as
            // a real reader does. Each line leaves out the password.
            On(0x01, 0x31, (s, d) =>
            {
                StringBuilder list = new StringBuilder();
                foreach (string[] net in WifiNetworks)
                    list.Append(net[0] + "," + net[2] + "," + net[3] + "," + net[4] + "\r\n");
                _WifiList = Encoding.UTF8.GetBytes(list.ToString());
                return Ok();
            });
            // Page n of the list found by the last search; page 0 always carries index 00000000, a last
            // page after the first carries FFFFFFFF.
            On(0x01, 0x32, (s, d) =>
            {
                DataReader r = new DataReader(d);
                long page = r.U32();
                r.End();
                int pages = _WifiList == null ? 0 : (_WifiList.Length + WifiPageSize - 1) / WifiPageSize;
                if (page >= pages)
                    return Fail(Code.ParamError);
                byte[] text = Slice(_WifiList, (int)page * WifiPageSize, Math.Min(WifiPageSize, _WifiList.Length - (int)page * WifiPageSize));
                return Ok(BE(page > 0 && page == pages - 1 ? 0xFFFFFFFF : page, 4), WithLength(text));
            });
            // Joining only matches the name and password against WifiNetworks and records the
            // name. No network is joined, and the authentication and encryption bytes are read and
            // ignored.
            On(0x01, 0x33, (s, d) =>
            {
                DataReader r = new DataReader(d);
                string name = Encoding.UTF8.GetString(r.LenBytes()), pwd = "";
                while (r.More)
                {
                    byte pid = r.U8();
                    if (pid == 1) pwd = Encoding.UTF8.GetString(r.LenBytes());
                    else if (pid == 2 || pid == 3) r.U8();
                    else return Fail(Code.ParamError);
                }
                foreach (string[] net in WifiNetworks)
                {
                    if (net[0] == name && net[1] == pwd)
                    {
                        Settings["wifiJoined"] = Encoding.UTF8.GetBytes(name);
                        return Ok();
                    }
                }
                return Fail(Code.Failure);
            });
            On(0x01, 0x34, (s, d) => Ok(new[] { (byte)(Settings["wifiJoined"].Length > 0 ? 1 : 0) }, WithLength(Settings["wifiJoined"])));
            Setting(0x01, 0x35, 0x36, "wifiIp", r => r.Bytes(12));
            Setting(0x01, 0x37, 0x38, "wifi", r => Max(r.U8(), 1));
            Setting(0x01, 0x48, 0x49, "heartbeat", r => r.Bytes(2));
            Setting(0x01, 0x52, 0x53, "output", r =>
            {
                int start = r.Index;
                Max(r.U8(), 1);
                r.U8(); r.U8(); r.LenBytes(); r.U8(); r.U8(); r.LenBytes();
                r.Index = start;
                return r.Rest();
            });

            On(0x04, 0x00, Packet);
            On(0x04, 0x01, Packet);
        }

        partial void DefaultsReader()
        {
            Settings["serial"] = new byte[] { 2 };
            Settings["ip"] = Concat(new byte[] { 192, 168, 1, 116 }, new byte[] { 255, 255, 255, 0 }, new byte[] { 192, 168, 1, 1 });
            Settings["mac"] = new byte[] { 0x02, 0x00, 0x00, 0x00, 0x00, 0x01 };
            Settings["mode"] = Concat(new byte[] { 0 }, BE(9090, 2), new byte[] { 192, 168, 1, 100 }, BE(9090, 2));
            Settings["gpo"] = new byte[4];
            for (int i = 1; i <= 4; i++)
                Settings["gpi" + i] = Concat(new byte[] { 0 }, WithLength(Hex("021000020101")), new byte[] { 0 }, BE(0, 2), new byte[] { 0 });
            Settings["wiegand"] = new byte[] { 0, 0, 0 };
            Settings["utc"] = new byte[8];
            Settings["485"] = BE(1, 2);
            Settings["breakpoint"] = new byte[] { 0 };
            Settings["whitelist"] = new byte[] { 0 };
            Settings["selfCheck"] = new byte[5];
            Settings["dhcp"] = new byte[] { 0 };
            Settings["wifiJoined"] = new byte[0];
            Settings["wifiIp"] = new byte[12];
            Settings["wifi"] = new byte[] { 0 };
            Settings["heartbeat"] = BE(0, 2);
            Settings["output"] = Concat(new byte[] { 0, 0, 0 }, BE(0, 2), new byte[] { 0, 0 }, BE(0, 2));
        }

        /// <summary>
        /// A plain setting: the set command stores what read takes from its data (the whole data, or
        /// a failure when read throws or leaves bytes over); the get command answers it.
        /// </summary>
        private void Setting(byte category, byte setMid, byte getMid, string key, Func<DataReader, byte[]> read)
        {
            On(category, setMid, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] value = read(r);
                r.End();
                Settings[key] = value;
                return Ok();
            });
            On(category, getMid, (s, d) => Ok(Settings[key]));
        }

        /// <summary>The value as one byte; past max it throws, which answers the parameter error.</summary>
        private static byte[] Max(byte value, int max)
        {
            if (value > max)
                throw new ArgumentException("Out of range");
            return new[] { value };
        }

        /// <summary>An indexed packet (whitelist, upgrade): index then data; acknowledged by its index.</summary>
        private byte[] Packet(Session session, byte[] data)
        {
            DataReader r = new DataReader(data);
            long index = r.U32();
            byte[] bytes = r.Rest();
            if (bytes.Length == 0)
                return Fail(Code.ParamError);
            LastPacketIndex = index;
            ReceivedBytes += bytes.Length;
            return Ok(BE(index, 4));
        }
    }
}
