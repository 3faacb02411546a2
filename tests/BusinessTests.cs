/*
 * Checks that Business_EventUpLoad and Business_OrderOutPutTID fill their string fields from a
 * payload written as hex and turned into bytes by MyString.StringToByte, and that a payload cut
 * short or claiming more bytes than it holds makes the constructor throw.
 */
using System;
using System.Globalization;
using System.Threading;
using uhfreader.Models;
using uhfreader.MyHelper;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>The mould-station event and the TID-output upload.</summary>
    public class BusinessTests
    {
        [Fact]
        public void EventUploadReadsEverySection()
        {
            // Event 3, 1700000000 s + 250000 us, event 7 of 9, then sections 0 to 5.
            byte[] data = MyString.StringToByte("03" + "6553F100" + "0003D090" + "00000007" + "00000009"
                + "0005" + "010002AABB" + "020001CC" + "030003DDEEFF" + "04000111" + "05000422334455");
            // After the counts, 0005 is section 0, whose byte 05 becomes the mould count; each
            // later section is an id byte, a two-byte length and that many bytes, so 010002AABB is
            // section 1 holding AABB.
            Business_EventUpLoad e = new Business_EventUpLoad(data);
            Assert.Equal(3, e.EventType);
            // The seconds are counted from the epoch in local time; the 250000 microseconds do not
            // show at yyyyMMddHHmmss precision.
            Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(1700000000).ToString("yyyyMMddHHmmss"), e.UTC);
            // The time reads the same where the culture groups digits with a dot.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(e.UTC, new Business_EventUpLoad(data).UTC);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("7|9|5", e.CurrentEventCount + "|" + e.EventTotalCount + "|" + e.MouldCount);
            Assert.Equal("AABB|CC|DDEEFF|11|22334455", e.MouldTID1 + "|" + e.PlasticNo1 + "|" + e.MouldTID2 + "|" + e.PlasticNo2 + "|" + e.TakeTagEventTID);

            // Absent sections leave their fields empty and the later ones are still found.
            e = new Business_EventUpLoad(MyString.StringToByte("01" + "6553F100" + "00000000" + "00000001" + "00000001" + "05000199"));
            Assert.Equal("||99", e.MouldCount + "|" + e.MouldTID1 + "|" + e.TakeTagEventTID);

            Assert.Throws<Exception>(() => new Business_EventUpLoad(MyString.StringToByte("036553F100")));
            // Section 1 claims 9 bytes where only 2 follow.
            Assert.Throws<Exception>(() => new Business_EventUpLoad(MyString.StringToByte("03" + "6553F100" + "0003D090" + "00000007" + "00000009" + "010009AABB")));
        }

        [Fact]
        public void OrderOutPutTidReadsTheTidOnlyOnSuccess()
        {
            // Result 00, length 0004, then four TID bytes.
            Assert.Equal("E2801170", new Business_OrderOutPutTID(MyString.StringToByte("000004E2801170")).TID);
            // A non-zero result with nothing after it still parses.
            Business_OrderOutPutTID failed = new Business_OrderOutPutTID(MyString.StringToByte("01"));
            Assert.Equal("1|", failed.Result + "|" + failed.TID);
            Assert.Throws<Exception>(() => new Business_OrderOutPutTID(MyString.StringToByte("000004E2")));
        }
    }
}
