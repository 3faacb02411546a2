/*
 * Exercises RFID configuration on a connected reader through typed ReaderConfig calls returning
 * ints or enums, through RFID_Option calls that take and return pipe-separated text, and through
 * authorization-code commands that this reader refuses. Malformed text is expected back as the
 * library's ParamError without anything reaching the reader. Well-formed values the reader cannot
 * accept return its code 31. A setting made by one call is checked by the matching read later in
 * the same test.
 */
using System;
using System.Collections.Generic;
using ReaderStandIn;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>RFID settings, direct-device commands, the device authorization code.</summary>
    public class RfidSettingsTests
    {
        /// <summary>
        /// Exact text the library returns for input that fails its own checks; the full-width
        /// exclamation mark is part of the match.
        /// </summary>
        private const string ParamError = "-3|Parameters error！";

        [Fact]
        public void RfidSettingsRoundTrip()
        {
            TestLog.WithReader((reader, id) =>
            {
                ReaderConfig config = CLReader._Config;
                // Status 0, then 33 and 16; the 16 matches the number of antennas the power read
                // below returns.
                Assert.Equal("0|33|16", config.GetReaderProperty(id));

                Assert.Equal(0, config.SetANTPowerParam(id, new Dictionary<int, int> { { 2, 25 }, { 10, 18 } }));
                Dictionary<int, int> powers = config.GetANTPowerParam(id);
                Assert.Equal(16, powers.Count);
                // Only antennas 2 and 10 were set; the read still returns all 16, the rest keeping
                // the power 30 that antenna 1 shows.
                Assert.Equal(new[] { 30, 25, 18 }, new[] { powers[1], powers[2], powers[10] });

                Assert.Equal(0, config.SetReaderRF(id, eRF_Range.FCC_902_to_928MHz));
                Assert.Equal(eRF_Range.FCC_902_to_928MHz, config.GetReaderRF(id));
                Assert.Equal("FCC_902_to_928MHz", config.GetReaderRF2(id));
                Assert.Equal(0, config.SetReaderWorkFrequency(id, eWF_Mode.Specified, new List<eFCC_902_to_928MHz>
                    { eFCC_902_to_928MHz._902_75f, eFCC_902_to_928MHz._903_75f, eFCC_902_to_928MHz._927_25f }));
                // The read lists mode, region and the chosen channels in MHz to three decimals, in
                // the order given.
                Assert.Equal("Specified|FCC_902_to_928MHz|902.750,903.750,927.250", config.GetReaderWorkFrequency(id));

                // Antennas 9-12 go out as the field-25 extension 000f.
                eAntennaNo ants = eAntennaNo.Antenna2 | eAntennaNo.Antenna9 | eAntennaNo.Antenna10 | eAntennaNo.Antenna11 | eAntennaNo.Antenna12;
                Assert.Equal(0, config.SetReaderANT(id, ants));
                Assert.Equal(ants, config.GetReaderANT(id));
                // GetReaderANT2 gives the same flags as a comma list of antenna numbers in
                // ascending order.
                Assert.Equal("2,9,10,11,12", config.GetReaderANT2(id));

                Assert.Equal(0, config.SetTagUpdateParam(id, 300, 40));
                // Each value is numbered by position, 1 for the first and 2 for the second, and
                // the pairs are joined by &.
                Assert.Equal("1,300&2,40", config.GetTagUpdateParam(id));
                Assert.Equal(0, config.SetEPCBaseBandParam(id, 1, 5, 2, 1));
                Assert.Equal("1,1&2,5&3,2&4,1", config.GetEPCBaseBandParam(id));

                Assert.Equal(0, config.SetReaderAutoSleepParam(id, true, "600"));
                Assert.Equal("Open|600", config.GetReaderAutoSleepParam(id));
                Assert.Equal(0, config.SetReaderAutoSleepParam(id, false, ""));
                // Closing ignores the time and reads back as Close alone, with no time field.
                Assert.Equal("Close", config.GetReaderAutoSleepParam(id));

                Assert.Equal("0|OK", CLReader.RFID_OPTION.SetGBGardner(id, "001A2B3C4D5E"));
                Assert.Equal("001A2B3C4D5E", CLReader.RFID_OPTION.GetGBGardner(id));
            });
        }

        [Fact]
        public void BadSettingsAreRefused()
        {
            TestLog.WithReader((reader, id) =>
            {
                RFID_Option rfid = CLReader.RFID_OPTION;
                // Malformed: the library answers the parameter-error code and sends nothing.
                Assert.Equal(ParamError, rfid.SetReaderPower(id, "1,300"));
                Assert.Equal(ParamError, rfid.SetReaderWorkFrequency(id, "0|3,x"));
                Assert.Equal(ParamError, rfid.Set_0101_03(id, "30|30"));
                Assert.Equal(ParamError, rfid.Set_0101_32(id, "not hex"));
                // 256 is refused here while 0xFF reaches the reader in the authorization test, so
                // the last argument must fit a byte.
                Assert.Equal(ParamError, rfid.Set_0101_32(id, "0123", 256));
                // Antenna 1 still reads 30 after the refused power texts, showing none of them
                // changed the reader.
                Assert.Equal("1,30", rfid.GetANTPowerParam(id).Split('&')[0]);
                // On no connection the work frequency is that failure, not auto mode.
                Assert.Equal(ParamError, CLReader._Config.GetReaderWorkFrequency("127.0.0.1:1"));

                // Well formed, but the reader cannot accept it.
                Assert.Equal(31, CLReader._Config.SetANTPowerParam(id, new Dictionary<int, int> { { 17, 20 } }));
                Assert.Equal("31|Parameter error", rfid.SetReaderPower(id, "1,40"));
                Assert.Equal("31|Parameter error", rfid.SetReaderWorkFrequency(id, "0|20"));
                Assert.Equal("1|", rfid.GetReaderWorkFrequency(id));
                // 3|50 is refused by the reader, while 3|49 is accepted in the next test.
                Assert.Equal("31|Parameter error", rfid.Set_0101_06(id, "3|50"));
            });
        }

        [Fact]
        public void DirectDeviceSettingsRoundTrip()
        {
            TestLog.WithReader((reader, id) =>
            {
                RFID_Option rfid = CLReader.RFID_OPTION;
                Assert.Equal("0|OK", rfid.Set_0101_01(id, "-1|1"));
                Assert.Equal("-1|1", rfid.Get_0101_02(id));
                Assert.Equal("0|OK", rfid.Set_0101_03(id, "30|29|28|27"));
                // 2|3 selects three entries starting at the second of the four values just set:
                // 29, 28 and 27.
                Assert.Equal("29|28|27", rfid.Get_0101_04(id, "2|3"));

                Assert.Equal("0|OK", rfid.Set_0101_06(id, "3|49"));
                // The third field is 0.0 here; it reads 1.7 once the reader has ratio bytes below.
                Assert.Equal("3|49|0.0", rfid.Get_0101_05(id));
                Assert.Equal("0|OK", rfid.SetReaderWorkFrequency(id, "0|3,5"));
                Assert.Equal("0|0|3,5", rfid.Get_0101_07(id));

                // The carrier goes to antenna 10 through the extension; the ratio is read while it is on.
                reader.StandingWaveRatio = new byte[] { 1, 7 };
                // Ratio bytes 1 and 7 come back as 1.7; 512 is bit 9 of the antenna mask, the bit
                // for antenna 10.
                Assert.Equal("3|49|1.7", CLReader._Config.GetAntennaStandingWaveRatio(id, 512));

                Assert.Equal("1", rfid.Get_0101_30(id));
                Assert.Equal("0|OK", rfid.Get_0101_31(id));
                // Calling Get_0101_31 changes what 0101_30 reports, from 1 to 0.
                Assert.Equal("0", rfid.Get_0101_30(id));
                Assert.Equal("0|OK", rfid.Set_0101_35(id, "1"));
                Assert.Equal("1", rfid.Get_0101_36(id));
                Assert.Equal("0|OK", rfid.Set_0101_37(id, "0"));
                Assert.Equal("0", rfid.Get_0101_38(id));

                Assert.Equal("0|OK", rfid.Set_0101_39(id, "0A"));
                Assert.Equal("0|OK", rfid.Set_0101_3B(id, "0B0B"));
                Assert.Equal("0|OK", rfid.Set_0101_3D(id, "0D"));
                Assert.Equal("0|OK", rfid.Set_0101_3F(id, "3F40"));
                // Four separate settings, each read back by the command id one above its setter.
                Assert.Equal("0A|0B0B|0D|3F40", rfid.Get_0101_3A(id) + "|" + rfid.Get_0101_3C(id) + "|" + rfid.Get_0101_3E(id) + "|" + rfid.Get_0101_40(id));
            });
        }

        [Fact]
        public void AuthorizationCodeIsRefused()
        {
            TestLog.WithReader((reader, id) =>
            {
                RFID_Option rfid = CLReader.RFID_OPTION;
                // The reader answers 253|Failure for every authorization command, with or without
                // the 0xFF argument.
                Assert.Equal("253|Failure", rfid.Set_0101_32(id, "0123456789ABCDEF"));
                Assert.Equal("253|Failure", rfid.Set_0101_32(id, "0123456789ABCDEF", 0xFF));
                Assert.Equal("253|Failure", rfid.Get_0101_33(id));
                Assert.Equal("253|Failure", rfid.Set_0101_34(id, "0001"));
            });
        }
    }
}
