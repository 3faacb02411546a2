/*
 * Tests tag operations end to end: each test loads a StandIn reader with tag descriptions,
 * connects over TCP through Open, and drives Tag_6C, Tag_6B, Tag_GB, RFID_Option or ListRead. Tags
 * reach the test through TestLog, which collects them and counts read-over events under its own
 * lock. Read snapshots both counts, runs one single read, waits for the next read-over and returns
 * only the tags added since. Continuous reads are checked with Wait.For, which waits on the log's
 * monitor until a condition holds, and with Wait.Quiet, which confirms tags stop after a stop
 * call. Opened connections are closed or released in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ReaderStandIn;
using uhfreader.Custom;
using uhfreader.Models;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>Tag reads handed to the caller, writes, locks, destroy, 6B, GB, combined and multi-reader reads.</summary>
    public class TagTests
    {
        /// <summary>
        /// Tag descriptions are a protocol name followed by NAME=hex fields. TagA carries a kill
        /// password and eight user words; TagB carries the access password the lock, write and QT
        /// tests pass.
        /// </summary>
        private const string EpcA = "E20000000000000000000001", TidA = "E28011700000000000000A01";
        private const string EpcB = "E20000000000000000000002", TidB = "E28011700000000000000B02";
        private static readonly string TagA = "6C EPC=" + EpcA + " TID=" + TidA + " KILL=ABCDEF01 USER=00010002000300040005000600070008";
        private static readonly string TagB = "6C EPC=" + EpcB + " TID=" + TidB + " ACCESS=11112222";
        private const string Tid6B = "E0040000000000AA";

        [Fact]
        public void Read6CHandsEveryTagThenTheEnd()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                // Both tags sit on the reader, so every single read below can return two results
                // in order.
                string id = Open(reader, log, TagA, TagB);
                try
                {
                    Tag_6C tag6C = CLReader._Tag6C;
                    List<Tag_Model> tags = Read(log, () => tag6C.GetEPC_TID(id, eAntennaNo.Antenna1, eReadType.Single));
                    // Concatenating EPC, TID, protocol and antenna checks the order and all four
                    // fields in one comparison; both tags report antenna 1.
                    Assert.Equal(new[] { EpcA + TidA + "6C1", EpcB + TidB + "6C1" }, tags.Select(t => t.EPC + t.TID + t.Protocol + t.ANT_NUM));

                    tags = Read(log, () => tag6C.GetEPC_MatchTID(id, eAntennaNo.Antenna1, eReadType.Single, TidB));
                    // Matching TidB filters out tag A, so exactly one tag comes back.
                    Assert.Equal(EpcB, tags.Single().EPC);

                    // A window that starts past word 0 and is shorter than 16 words.
                    tags = Read(log, () => tag6C.GetEPC_TID_UserData(id, eAntennaNo.Antenna1, eReadType.Single, 2, 3));
                    // Start 2, length 3 picks words 2 to 4 of TagA's user bank, counting from 0:
                    // 0003, 0004 and 0005.
                    Assert.Equal("000300040005", tags.Single(t => t.EPC == EpcA).UserData);

                    // Antennas past the eighth travel in the extension option.
                    tags = Read(log, () => tag6C.GetEPC(id, eAntennaNo.Antenna9, eReadType.Single));
                    // Both tags are then reported on antenna 9, the antenna the read was sent to.
                    Assert.Equal(new[] { 9, 9 }, tags.Select(t => t.ANT_NUM));
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void ReadGivesTemperatureAndAuthenticateAndRunsUntilStop()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                // The TID of 80 hex digits is 20 words, longer than the 12-word read below, which
                // must cut it to 48 digits.
                string id = Open(reader, log, "6C EPC=E2000001 TEMP=-5.25 KEY=000102030405060708090A0B0C0D0E0F TID=" + new string('7', 80));
                try
                {
                    Tag_6C tag6C = CLReader._Tag6C;
                    // A TID length of 12 words travels as 0x0C.
                    Assert.Equal(48, Read(log, () => tag6C.GetEPC_TID(id, eAntennaNo.Antenna1, eReadType.Single, 12)).Single().TID.Length);
                    // The temperature comes back as the same text given in TEMP.
                    Assert.Equal("-5.25", Read(log, () => tag6C.GetEPC_EM4325_Temperature(id, eAntennaNo.Antenna1, eReadType.Single)).Single().Temperature);
                    // AES-128 of the FIPS-197 example block under the tag's key.
                    G2V2AuthenticateModel g2v2 = new G2V2AuthenticateModel { CSI = 0, Message = "00112233445566778899AABBCCDDEEFF" };
                    Assert.Equal("69C4E0D86A7B0430D8CDB78070B4C55A", Read(log, () => tag6C.GetEPC_With_G2V2Authenticate(id, eAntennaNo.Antenna1, eReadType.Single, g2v2)).Single().G2V2Response);

                    // An inventory read keeps handing over tags without raising a read-over; the
                    // count must still equal its value from before the call once five or more tags
                    // have arrived.
                    int overs = log.ReadOvers;
                    Assert.Equal(0, tag6C.GetEPC(id, eAntennaNo.Antenna1, eReadType.Inventory));
                    Assert.True(Wait.For(log, () => log.Tags.Count >= 5));
                    Assert.Equal(overs, log.ReadOvers);
                    // Stop ends the inventory with a read-over, after which no further tags may
                    // arrive.
                    Assert.Equal(0, tag6C.Stop(id));
                    Assert.True(log.WaitReadOvers(overs + 1));
                    Assert.True(Wait.Quiet(log));
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void Write6CLockAndDestroyChangeTheTags()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                // Both tags are on antenna 1, so every write below must pick its tag by TID.
                string id = Open(reader, log, TagA, TagB);
                try
                {
                    Tag_6C tag6C = CLReader._Tag6C;
                    Assert.Equal(0, tag6C.WriteEPC_MatchTID(id, eAntennaNo.Antenna1, "1234", TidA, 0));
                    // The wrong access password gives 5 and leaves tag B's EPC unchanged, as the
                    // following read shows.
                    Assert.Equal(5, tag6C.WriteEPC_MatchTID(id, eAntennaNo.Antenna1, "5678", TidB, 0, "", "99999999"));
                    List<Tag_Model> tags = Read(log, () => tag6C.GetEPC_TID(id, eAntennaNo.Antenna1, eReadType.Single));
                    Assert.Equal(new[] { "1234", EpcB }, tags.Select(t => t.EPC));

                    // Once tag B's user bank is locked, a write without the password gives 10 and
                    // a write with it gives 0; a TID no tag has gives 255.
                    Assert.Equal(0, tag6C.Lock_MatchTID(id, eAntennaNo.Antenna1, eLockArea.UserData, eLockType.Lock, TidB, 0, "11112222"));
                    Assert.Equal(10, tag6C.WriteUserData_MatchTID(id, eAntennaNo.Antenna1, "ABCD", 0, TidB, 0));
                    Assert.Equal(0, tag6C.WriteUserData_MatchTID(id, eAntennaNo.Antenna1, "ABCD", 0, TidB, 0, "11112222"));
                    Assert.Equal(255, tag6C.WriteUserData_MatchTID(id, eAntennaNo.Antenna1, "ABCD", 0, "E2801170FFFF", 0));

                    // A wrong kill password gives 29; the right one removes tag A, so the next
                    // read finds only tag B, with the ABCD just written at word 0.
                    Assert.Equal(29, tag6C.Destroy_MatchTID(id, eAntennaNo.Antenna1, "12345678", TidA, 0));
                    Assert.Equal(0, tag6C.Destroy_MatchTID(id, eAntennaNo.Antenna1, "ABCDEF01", TidA, 0));
                    tags = Read(log, () => tag6C.GetEPC_TID_UserData(id, eAntennaNo.Antenna1, eReadType.Single, 0, 1));
                    Assert.Equal(EpcB + "ABCD", tags.Single().EPC + tags.Single().UserData);
                    // An offset is a start word: 10 writes word 10.
                    Assert.Equal(0, tag6C.WriteUserData(id, eAntennaNo.Antenna1, "1234", 10, "11112222"));
                    // Only tag B remains, so this read gives a single tag, whose word 10 holds the
                    // 1234 written there.
                    Assert.Equal("1234", Read(log, () => tag6C.GetEPC_TID_UserData(id, eAntennaNo.Antenna1, eReadType.Single, 10, 1)).Single().UserData);
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void QtAndUntraceableChangeTheTag()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                string id = Open(reader, log, TagB);
                try
                {
                    Tag_6C tag6C = CLReader._Tag6C;
                    Assert.Equal("0|OK", tag6C.SetQtTagOption(id, eAntennaNo.Antenna1, true, false, "11112222"));
                    Assert.Equal("0|1", tag6C.GetQtTagOption(id, eAntennaNo.Antenna1, "11112222"));
                    // With QT set, the query needs the access password; without it the reader
                    // answers 5 with its text.
                    Assert.Equal("5|Access password error", tag6C.GetQtTagOption(id, eAntennaNo.Antenna1));

                    G2V2UntraceableModel hide = new G2V2UntraceableModel { EPCLength = 2, TID = 2 };
                    Assert.Equal("0|OK", tag6C.SetG2V2UntraceableOption(id, eAntennaNo.Antenna1, hide, "11112222"));
                    Tag_Model tag = Read(log, () => tag6C.GetEPC_TID(id, eAntennaNo.Antenna1, eReadType.Single)).Single();
                    // EPCLength 2 keeps the first 2 words of the EPC, 8 hex digits, and TID 2
                    // hides the TID, which reads back as empty.
                    Assert.Equal(EpcB.Substring(0, 8) + "|", tag.EPC + "|" + tag.TID);
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void Tag6BReadsWritesAndLocks()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                string id = Open(reader, log, "6B TID=" + Tid6B, "6B TID=E0040000000000BB");
                try
                {
                    Tag_6B tag6B = CLReader._Tag6B;
                    List<Tag_Model> tags = Read(log, () => tag6B.Get6B(id, eAntennaNo.Antenna1, eReadType.Single, e6BReaderContent.Tid));
                    // 6B tags carry only a TID, and Protocol reads 6B.
                    Assert.Equal(new[] { Tid6B + "6B", "E0040000000000BB6B" }, tags.Select(t => t.TID + t.Protocol));

                    // Start 10 travels as the unpadded "a".
                    Assert.Equal(0, tag6B.Write6B(id, eAntennaNo.Antenna1, Tid6B, 10, "A1B2"));
                    tags = Read(log, () => tag6B.Get6B_UserData_MatchTID(id, eAntennaNo.Antenna1, eReadType.Single, e6BReaderContent.TID_UserData, 10, 2, Tid6B));
                    // Length 2 at start 10 returns the four hex digits written there.
                    Assert.Equal(Tid6B + "A1B2", tags.Single().TID + tags.Single().UserData);

                    // Locking address 11 reports Lock there and Unlock at 12; a write of two bytes
                    // from 10 then gives 10 because it reaches the locked 11.
                    Assert.Equal(0, tag6B.Lock6B(id, eAntennaNo.Antenna1, Tid6B, 11));
                    Assert.Equal("Success|Lock", tag6B.GetLock6B_State(id, eAntennaNo.Antenna1, Tid6B, 11));
                    Assert.Equal("Success|Unlock", tag6B.GetLock6B_State(id, eAntennaNo.Antenna1, Tid6B, 12));
                    Assert.Equal(10, tag6B.Write6B(id, eAntennaNo.Antenna1, Tid6B, 10, "0000"));
                    // A TID no tag has gives 255, the same code as for 6C.
                    Assert.Equal(255, tag6B.Write6B(id, eAntennaNo.Antenna1, "E0040000000000CC", 10, "0000"));
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void TagGBReadsWritesLocksAndDestroys()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                // Tag A's 16 user words run 0001 to 0010 so that any window can be traced; tag B
                // carries the access and kill passwords.
                string id = Open(reader, log, "GB EPC=" + EpcA + " TID=" + TidA + " USER=000100020003000400050006000700080009000A000B000C000D000E000F0010", "GB EPC=" + EpcB + " TID=" + TidB + " ACCESS=11112222 KILL=ABCDEF01");
                try
                {
                    Tag_GB tagGB = CLReader._TagGB;
                    List<Tag_Model> tags = Read(log, () => tagGB.GetEPC_TID(id, eAntennaNo.Antenna1, eReadType.Single));
                    Assert.Equal(new[] { EpcA + TidA + "GB", EpcB + TidB + "GB" }, tags.Select(t => t.EPC + t.TID + t.Protocol));
                    Assert.Equal(EpcB, Read(log, () => tagGB.GetEPC_MatchTID(id, eAntennaNo.Antenna1, eReadType.Single, TidB)).Single().EPC);
                    // EPC matches start after the coding area's header word; user data at start 12.
                    Assert.Equal(EpcB, Read(log, () => tagGB.GetEPC_MatchEPC(id, eAntennaNo.Antenna1, eReadType.Single, EpcB)).Single().EPC);
                    Assert.Equal(TidA, Read(log, () => tagGB.GetEPC_TID_MatchEPC(id, eAntennaNo.Antenna1, eReadType.Single, EpcA)).Single().TID);
                    Tag_Model user = Read(log, () => tagGB.GetEPC_TID_UserData_MatchEPC(id, eAntennaNo.Antenna1, eReadType.Single, 12, 2, EpcA, "0")).Single();
                    // Start 12, length 2 gives words 12 and 13, counting from 0: 000D and 000E.
                    Assert.Equal(EpcA + "000D000E", user.EPC + user.UserData);

                    Assert.Equal(0, tagGB.WriteEPC_MatchTID(id, eAntennaNo.Antenna1, "1234", TidA, 0));
                    Assert.Equal(5, tagGB.WriteEPC_MatchTID(id, eAntennaNo.Antenna1, "5678", TidB, 0, "99999999"));
                    // With the coding area readable but unwritable, the next EPC write to tag B
                    // fails with 10 even with its access password, and the read shows its EPC
                    // unchanged.
                    Assert.Equal(0, tagGB.Lock_MatchTID(id, eAntennaNo.Antenna1, eLockAreaGB.Coding, eLockTypeGB.Readable_Unwritable, TidB, 0, "11112222"));
                    Assert.Equal(10, tagGB.WriteEPC_MatchTID(id, eAntennaNo.Antenna1, "5678", TidB, 0, "11112222"));
                    tags = Read(log, () => tagGB.GetEPC(id, eAntennaNo.Antenna1, eReadType.Single));
                    Assert.Equal(new[] { "1234", EpcB }, tags.Select(t => t.EPC));

                    Assert.Equal(0, tagGB.Destroy_MatchTID(id, eAntennaNo.Antenna1, "ABCDEF01", TidB, 0));
                    // Destroying tag B leaves only tag A, whose EPC was rewritten to 1234.
                    Assert.Equal("1234", Read(log, () => tagGB.GetEPC(id, eAntennaNo.Antenna1, eReadType.Single)).Single().EPC);
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void Get6C6BHandsBothKindsUntilStopped()
        {
            TestLog log = new TestLog();
            using (StandIn reader = new StandIn())
            {
                string id = Open(reader, log, TagA, "6B TID=" + Tid6B);
                try
                {
                    // The combined read answers at once with text starting 0| and keeps reading
                    // both protocols; at least two reads of each show that it repeats.
                    Assert.StartsWith("0|", CLReader.RFID_OPTION.Get6C_6B(id, "1|0", "1|0|0"));
                    Assert.True(Wait.For(log, () => log.Tags.Count(t => t.Protocol == "6C") >= 2 && log.Tags.Count(t => t.Protocol == "6B") >= 2));
                    Assert.Equal("0|OK", CLReader.RFID_OPTION.STOP_6C_6B(id));
                    Assert.True(Wait.Quiet(log));
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        [Fact]
        public void ListReadReadsFromTwoReaders()
        {
            TestLog log = new TestLog();
            using (StandIn one = new StandIn())
            using (StandIn two = new StandIn())
            {
                // Each reader holds one tag, so a ReaderName plus EPC pair shows which reader a
                // tag came from.
                one.AddTag(TagA);
                two.AddTag(TagB);
                ListRead list = new ListRead();
                foreach (StandIn reader in new[] { one, two })
                {
                    // Each reader gets a fresh port, and its id, the host:port text, keys both the
                    // connection and its antenna text.
                    int port = TestLog.NextPort();
                    reader.Listen(port);
                    Assert.True(list.AddSingleReader((int)ConnType.TCP, "127.0.0.1:" + port, log));
                    list.dic_ReadANTParam["127.0.0.1:" + port] = "1|";
                }
                try
                {
                    // Mode 0 starts each reader in turn (5 s apart) and leaves it reading, mode 1 reads each for a
                    // while then stops it; StopRead ends both.
                    foreach (int mode in new[] { 0, 1 })
                    {
                        // Cleared under the log's lock so the wait below sees only this mode's
                        // tags.
                        lock (log)
                            log.Tags.Clear();
                        Assert.True(list.StartRead(mode, "1"));
                        // 8000 ms leaves room for mode 0's 5 s gap between starting the two
                        // readers.
                        Assert.True(Wait.For(log, () => log.Tags.Select(t => t.ReaderName + t.EPC).Distinct().Count() == 2, 8000));
                        list.StopRead();
                        Assert.True(Wait.Quiet(log));
                    }
                    // Over both modes each reader reported only its own tag, and nothing else
                    // appeared.
                    Assert.Equal(new[] { list.readerIDList[0] + EpcA, list.readerIDList[1] + EpcB }, log.Tags.Select(t => t.ReaderName + t.EPC).Distinct().OrderBy(s => s));

                    // The ids are copied first because Release empties readerIDList; afterwards
                    // none of them may remain in DIC_CONNECT.
                    List<string> ids = new List<string>(list.readerIDList);
                    list.Release();
                    Assert.Empty(list.readerIDList);
                    Assert.DoesNotContain(ids, CLReader.DIC_CONNECT.ContainsKey);
                }
                finally
                {
                    // On success this is a second Release over an empty list, which must not throw
                    // for the test to pass.
                    list.Release();
                }
            }
        }

        [Fact]
        public void ReadCommandsAreBuiltWithoutSending()
        {
            // These calls only return the command as hex text, so the connection id can be any
            // string and no reader is needed.
            Assert.Equal("021000020101", CLReader.RFID_OPTION.GetEPC_Command("any", "1|1"));
            Assert.Equal("021000050101020006", CLReader.RFID_OPTION.GetEPC_Command("any", "1|1|2,0006"));
            Assert.Equal("02100008FF010200060A000F", CLReader.RFID_OPTION.GetEPC_Command("any", "255|1|2,0006&10,000F"));
            Assert.Equal("02400006010001010510", CLReader.RFID_OPTION.Get6B_Command("any", "1|0|1|1,0510"));
        }

        /// <summary>Starts the stand-in with the given tags and connects to it.</summary>
        private static string Open(StandIn reader, TestLog log, params string[] tags)
        {
            // Adds the tags, then listens on a fresh port from TestLog.NextPort so tests do not
            // collide; the id returned is the key every later call passes.
            foreach (string tag in tags)
                reader.AddTag(tag);
            int port = TestLog.NextPort();
            reader.Listen(port);
            string id = "127.0.0.1:" + port;
            Assert.True(CLReader.CreateTcpConn(id, log));
            return id;
        }

        /// <summary>Runs a single read, which must return 0, and gives the tags handed over before its end.</summary>
        private static List<Tag_Model> Read(TestLog log, Func<int> read)
        {
            // Both counts are taken under the log's lock before the read starts, so tags from
            // earlier reads are skipped and the wait is for this read's own read-over.
            int start, overs;
            lock (log)
            {
                start = log.Tags.Count;
                overs = log.ReadOvers;
            }
            Assert.Equal(0, read());
            // A single read ends with a read-over; waiting for it means every tag of this read was
            // already handed over.
            Assert.True(log.WaitReadOvers(overs + 1));
            lock (log)
                return log.Tags.Skip(start).ToList();
        }

        /// <summary>Waits on what TestLog collects.</summary>
        private static class Wait
        {
            /// <summary>Waits until the condition holds, or the time runs out.</summary>
            public static bool For(TestLog log, Func<bool> condition, int milliseconds = 3000)
            {
                // The deadline is fixed once, so repeated wakeups cannot stretch the total wait
                // past the given milliseconds.
                DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
                lock (log)
                {
                    while (!condition())
                    {
                        // The remaining time is recomputed after each wakeup; Monitor.Wait
                        // releases the lock while waiting and returns when the log is pulsed or
                        // that time passes.
                        int remain = (int)(end - DateTime.Now).TotalMilliseconds;
                        if (remain <= 0)
                            return false;
                        Monitor.Wait(log, remain);
                    }
                    return true;
                }
            }

            /// <summary>True when, after a settling pause, no tag arrives for 400 ms.</summary>
            public static bool Quiet(TestLog log)
            {
                // The first 300 ms lets tags already in flight land; the count must then hold over
                // the next 400 ms.
                Thread.Sleep(300);
                int count;
                lock (log)
                    count = log.Tags.Count;
                Thread.Sleep(400);
                lock (log)
                    return log.Tags.Count == count;
            }
        }
    }
}
