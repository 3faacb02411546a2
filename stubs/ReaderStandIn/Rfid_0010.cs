// Part of the reader stand-in (stubs/ReaderStandIn), a plain stand-in for a reader device; see StandIn.cs.
using System.Collections.Generic;

namespace ReaderStandIn
{
    /// <summary>
    /// RFID settings (category 0x02, ids 0x00-0x0E, 0x54-0x56). Settings entries: "RfBand" (band
    /// index 0-8, one byte), "AntPower" (one power byte per antenna), "WorkFreq" (mode 0 specified /
    /// 1 auto, then channel indexes), "AntMask" (antenna mask, 4 bytes), "TagFilter", "EpcBaseBand",
    /// "AutoSleep" (on, 2-byte time), "GbGardner".
    /// </summary>
    public partial class StandIn
    {
        public const int AntennaCount = 16;

        public const byte MinPower = 0;

        public const byte MaxPower = 33;

        /// <summary>Channels of each band 0-8 (GB 920, GB 840, both, FCC, ETSI, JP, TW, ID, RUS).</summary>
        public static readonly int[] BandChannels = { 20, 16, 36, 50, 5, 4, 23, 9, 5 };

        /// <summary>The last hub packet (address, command, data).</summary>
        public byte[] LastHubPacket;

        partial void RegisterRfid()
        {
            // These are fixed constants here, whereas a real reader reports the power range and
            // antenna count of its own hardware.
            On(0x02, 0x00, (s, d) => Ok(new byte[] { MinPower, MaxPower, AntennaCount }));
            On(0x02, 0x01, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] powers = (byte[])Settings["AntPower"].Clone();
                if (!r.More)
                    return Fail(Code.ParamError);
                while (r.More)
                {
                    int ant = r.U8();
                    byte power = r.U8();
                    if (ant < 1 || ant > AntennaCount || power > MaxPower)
                        return Fail(Code.ParamError);
                    powers[ant - 1] = power;
                }
                Settings["AntPower"] = powers;
                return Ok();
            });
            On(0x02, 0x02, (s, d) =>
            {
                List<byte> pairs = new List<byte>();
                for (int i = 0; i < AntennaCount; i++)
                {
                    pairs.Add((byte)(i + 1));
                    pairs.Add(Settings["AntPower"][i]);
                }
                return Ok(pairs.ToArray());
            });
            On(0x02, 0x03, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte band = r.U8();
                r.End();
                if (band >= BandChannels.Length)
                    return Fail(Code.ParamError);
                // The channel indexes belong to the old band, so a new band goes back to auto.
                if (band != Settings["RfBand"][0])
                    Settings["WorkFreq"] = new byte[] { 1 };
                Settings["RfBand"] = new byte[] { band };
                return Ok();
            });
            On(0x02, 0x04, (s, d) => Ok(Settings["RfBand"]));
            On(0x02, 0x05, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte mode = r.U8();
                byte[] channels = r.Rest();
                if (mode > 1 || (mode == 1) != (channels.Length == 0))
                    return Fail(Code.ParamError);
                foreach (byte channel in channels)
                    if (channel >= BandChannels[Settings["RfBand"][0]])
                        return Fail(Code.ParamError);
                Settings["WorkFreq"] = d;
                return Ok();
            });
            On(0x02, 0x06, (s, d) => Ok(Settings["WorkFreq"]));
            On(0x02, 0x07, (s, d) =>
            {
                DataReader r = new DataReader(d);
                long mask = r.U8();
                while (r.More)
                {
                    if (r.U8() != 25)
                        return Fail(Code.ParamError);
                    mask |= (long)r.U16() << 8;
                }
                if (mask == 0 || mask >> AntennaCount != 0)
                    return Fail(Code.ParamError);
                Settings["AntMask"] = BE(mask, 4);
                return Ok();
            });
            On(0x02, 0x08, (s, d) =>
            {
                byte[] mask = Settings["AntMask"];
                if (mask[1] == 0 && mask[2] == 0)
                    return Ok(new byte[] { mask[3] });
                return Ok(new byte[] { mask[3], 25, mask[1], mask[2] });
            });
            On(0x02, 0x09, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] filter = (byte[])Settings["TagFilter"].Clone();
                while (r.More)
                {
                    byte pid = r.U8();
                    if (pid == 1)
                        r.Bytes(2).CopyTo(filter, 0);
                    else if (pid == 2)
                        filter[2] = r.U8();
                    else
                        return Fail(Code.ParamError);
                }
                Settings["TagFilter"] = filter;
                return Ok();
            });
            On(0x02, 0x0A, (s, d) => Ok(Settings["TagFilter"]));
            On(0x02, 0x0B, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] baseband = (byte[])Settings["EpcBaseBand"].Clone();
                while (r.More)
                {
                    byte pid = r.U8();
                    byte value = r.U8();
                    // 1 baseband mode, 2 Q (0-15), 3 session (0-3), 4 search type.
                    if (pid < 1 || pid > 4 || (pid == 2 && value > 15) || (pid == 3 && value > 3))
                        return Fail(Code.ParamError);
                    baseband[pid - 1] = value;
                }
                Settings["EpcBaseBand"] = baseband;
                return Ok();
            });
            On(0x02, 0x0C, (s, d) => Ok(Settings["EpcBaseBand"]));
            On(0x02, 0x0D, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte on = r.U8();
                byte[] sleep = (byte[])Settings["AutoSleep"].Clone();
                sleep[0] = on;
                while (r.More)
                {
                    if (r.U8() != 1)
                        return Fail(Code.ParamError);
                    r.Bytes(2).CopyTo(sleep, 1);
                }
                if (on > 1 || (on == 1 && sleep[1] == 0 && sleep[2] == 0))
                    return Fail(Code.ParamError);
                Settings["AutoSleep"] = sleep;
                return Ok();
            });
            On(0x02, 0x0E, (s, d) =>
            {
                byte[] sleep = Settings["AutoSleep"];
                return sleep[0] == 1 ? Ok(sleep) : Ok(new byte[] { 0 });
            });
            // A hub packet is passed on to the hub; the reader sends no reply.
            On(0x02, 0x54, (s, d) => { LastHubPacket = d; return null; });
            On(0x02, 0x55, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] value = r.LenBytes();
                r.End();
                Settings["GbGardner"] = value;
                return Ok();
            });
            On(0x02, 0x56, (s, d) => Ok(WithLength(Settings["GbGardner"])));
        }

        partial void DefaultsRfid()
        {
            Settings["RfBand"] = new byte[] { 0 };
            byte[] powers = new byte[AntennaCount];
            for (int i = 0; i < AntennaCount; i++)
                powers[i] = 30;
            Settings["AntPower"] = powers;
            Settings["WorkFreq"] = new byte[] { 1 };
            Settings["AntMask"] = BE(1, 4);
            Settings["TagFilter"] = new byte[] { 0, 0, 0 };
            Settings["EpcBaseBand"] = new byte[] { 0, 4, 0, 0 };
            Settings["AutoSleep"] = new byte[] { 0, 0, 0 };
            Settings["GbGardner"] = new byte[0];
        }
    }
}
