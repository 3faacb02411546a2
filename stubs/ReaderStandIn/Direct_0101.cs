// Part of the reader stand-in (stubs/ReaderStandIn), a plain stand-in for a reader device; see StandIn.cs.
namespace ReaderStandIn
{
    /// <summary>
    /// Direct-device commands (category 0x05). Settings entries: "DirectAnt" (antenna, mode),
    /// "DirectFreq" (band, channel), "Buzzer", "BtAutoStart", "Bluetooth", "Rc500A", "Rc500B",
    /// "Rc500Felica", "Rc500Nfc"; the antenna powers are the "AntPower" of the RFID settings. The
    /// device authorization code (0x32-0x34) is a licence held by the device: the stand-in holds
    /// none and refuses every code.
    /// </summary>
    public partial class StandIn
    {
        /// <summary>Antenna mask the carrier is on (0: off).</summary>
        public long CarrierAntennas;

        /// <summary>The standing wave ratio answered while the carrier is on: whole part, tenths.</summary>
        public byte[] StandingWaveRatio = { 1, 5 };

        partial void RegisterDirect()
        {
            On(0x05, 0x00, (s, d) =>
            {
                DataReader r = new DataReader(d);
                long mask = r.U8();
                byte on = r.U8();
                while (r.More)
                {
                    if (r.U8() != 1)
                        return Fail(Code.ParamError);
                    mask |= (long)r.U16() << 8;
                }
                if (on > 1 || (on == 1 && (mask == 0 || mask >> AntennaCount != 0)))
                    return Fail(Code.ParamError);
                CarrierAntennas = on == 1 ? mask : 0;
                return Ok();
            });
            On(0x05, 0x01, (s, d) =>
            {
                DataReader r = new DataReader(d);
                sbyte ant = (sbyte)r.U8();
                byte mode = r.U8();
                r.End();
                // Mode 0: one antenna by number; mode 1: a mask of antennas 1-8.
                if (mode > 1 || (mode == 0 && (ant < 1 || ant > AntennaCount)) || (mode == 1 && ant == 0))
                    return Fail(Code.ParamError);
                Settings["DirectAnt"] = d;
                return Ok();
            });
            On(0x05, 0x02, (s, d) => Ok(Settings["DirectAnt"]));
            On(0x05, 0x03, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte[] powers = r.Bytes(4);
                r.End();
                foreach (byte power in powers)
                    if (power > MaxPower)
                        return Fail(Code.ParamError);
                powers.CopyTo(Settings["AntPower"], 0);
                return Ok();
            });
            On(0x05, 0x04, (s, d) =>
            {
                DataReader r = new DataReader(d);
                int first = r.U8();
                int count = r.U8();
                r.End();
                if (first < 1 || count < 1 || first + count - 1 > AntennaCount)
                    return Fail(Code.ParamError);
                byte[] powers = new byte[count];
                System.Array.Copy(Settings["AntPower"], first - 1, powers, 0, count);
                return Ok(powers);
            });
            On(0x05, 0x05, (s, d) => Ok(Settings["DirectFreq"], CarrierAntennas != 0 ? StandingWaveRatio : new byte[2]));
            On(0x05, 0x06, (s, d) =>
            {
                DataReader r = new DataReader(d);
                byte band = r.U8();
                byte channel = r.U8();
                r.End();
                if (band >= BandChannels.Length || channel >= BandChannels[band])
                    return Fail(Code.ParamError);
                Settings["DirectFreq"] = d;
                return Ok();
            });
            On(0x05, 0x07, (s, d) => Ok(Settings["RfBand"], Settings["WorkFreq"]));
            On(0x05, 0x30, (s, d) => Ok(Settings["Buzzer"]));
            On(0x05, 0x31, (s, d) =>
            {
                new DataReader(d).End();
                Settings["Buzzer"] = new byte[] { (byte)(1 - Settings["Buzzer"][0]) };
                return Ok();
            });
            On(0x05, 0x32, (s, d) => Fail(Code.Failure));
            On(0x05, 0x33, (s, d) => Fail(Code.Failure));
            On(0x05, 0x34, (s, d) => Fail(Code.Failure));
            Setting(0x05, 0x35, 0x36, "BtAutoStart", r => Max(r.U8(), 1));
            Setting(0x05, 0x37, 0x38, "Bluetooth", r => Max(r.U8(), 1));
            Setting(0x05, 0x39, 0x3A, "Rc500A", Signal);
            Setting(0x05, 0x3B, 0x3C, "Rc500B", Signal);
            Setting(0x05, 0x3D, 0x3E, "Rc500Felica", Signal);
            Setting(0x05, 0x3F, 0x40, "Rc500Nfc", Signal);
        }

        /// <summary>RC500 signal parameters: not empty, kept with their two-byte length as the get answers them.</summary>
        private static byte[] Signal(DataReader r)
        {
            byte[] value = r.LenBytes();
            if (value.Length == 0)
                throw new System.ArgumentException("Empty");
            return WithLength(value);
        }

        partial void DefaultsDirect()
        {
            Settings["DirectAnt"] = new byte[] { 1, 0 };
            Settings["DirectFreq"] = new byte[] { 0, 0 };
            Settings["Buzzer"] = new byte[] { 1 };
            Settings["BtAutoStart"] = new byte[] { 0 };
            Settings["Bluetooth"] = new byte[] { 1 };
            Settings["Rc500A"] = WithLength(new byte[] { 0 });
            Settings["Rc500B"] = WithLength(new byte[] { 0 });
            Settings["Rc500Felica"] = WithLength(new byte[] { 0 });
            Settings["Rc500Nfc"] = WithLength(new byte[] { 0 });
        }
    }
}
