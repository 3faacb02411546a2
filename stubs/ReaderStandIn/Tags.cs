// Part of the reader stand-in (stubs/ReaderStandIn), a plain stand-in for a reader device; see StandIn.cs.
// The tags in the stand-in's field and the tag commands (category 0x02: 6C 0x10-0x14, 0x20;
// 6B 0x40-0x43; GB 0x50-0x53; stop 0xFF).
//
// SPEC, the text AddTag and `--tag` take (quoted): the kind, then KEY=value items separated by spaces
// (hex values without spaces):
//   6C EPC=hex [PC=4 hex] [TID=hex] [USER=hex] [KILL=8 hex] [ACCESS=8 hex] [LOCK=5 digits]
//      [TEMP=degrees] [KEY=32 hex]
//   6B TID=16 hex [USER=hex] [LOCKED=byte,byte,...]
//   GB EPC=hex [TID=hex] [USER=hex] [KILL=8 hex] [ACCESS=8 hex] [LOCK=4 digits]
// e.g. "6C EPC=E20000000000000000000001 TID=E28011700000000000000001 ACCESS=11112222 LOCK=00000".
// LOCK gives a lock state per area: 6C kill password, access password, EPC, TID, user
// (0 unlocked, 1 locked, 2 permanently unlocked, 3 permanently locked); GB tag information,
// coding, security, user (0-3 as eLockTypeGB: 1 and 3 cannot be written). USER defaults to 32
// zero bytes, passwords to zero; PC defaults to the EPC's word count in its top five bits (GB: in
// its high byte). TEMP is what a temperature read reports; KEY is the AES-128 key a G2V2
// Authenticate (CSI 0) is answered with: the message, zero-padded to 16-byte blocks, encrypted
// under it (ECB). 6B memory is addressed by byte, LOCKED lists the locked bytes.
//
// Every tag is seen on every antenna. A read replies, then uploads one frame per matching tag for
// each chosen antenna, then the read-over frame; a continuous read (read type 1) repeats every
// 100 ms until the stop command or a new read. Reads ignore the access password. Write, lock, QT
// and Untraceable act on the first matching tag: a wrong access password gives 5, lock, QT and
// Untraceable on a tag with a non-zero access password need it, a locked area refuses writes
// without it (10), destroy needs the non-zero kill password (29), no matching tag gives 255.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace ReaderStandIn
{
    /// <summary>A tag in the reader's field.</summary>
    public class Tag
    {
        /// <summary>"6C", "6B" or "GB".</summary>
        public string Kind;

        /// <summary>6C reserved memory, GB security area: kill password then access password.</summary>
        public byte[] Reserved = new byte[8];

        /// <summary>6C EPC memory (StoredCRC word, kept 0, PC word, EPC); GB coding area (header word, EPC).</summary>
        public byte[] EpcBank = new byte[66];

        public byte[] Tid = new byte[0];

        public byte[] User = new byte[32];

        /// <summary>Lock state per area, in the order of the LOCK digits.</summary>
        public int[] Locks = new int[5];

        /// <summary>6B: the locked byte addresses.</summary>
        public HashSet<int> LockedBytes = new HashSet<int>();

        /// <summary>The QT control word.</summary>
        public int QT;

        /// <summary>The G2V2 Untraceable parameter last set, -1 when none.</summary>
        public int Untraceable = -1;

        public double? Temperature;

        public byte[] Key;

        /// <summary>Where the EPC starts in EpcBank; the PC (GB: header) word is just before it.</summary>
        public int EpcStart { get { return Kind == "GB" ? 2 : 4; } }

        public int PC { get { return EpcBank[EpcStart - 2] << 8 | EpcBank[EpcStart - 1]; } }

        /// <summary>The EPC, as long as the PC (GB: header) word tells.</summary>
        public byte[] Epc
        {
            get
            {
                int words = Kind == "GB" ? PC >> 8 : PC >> 11;
                return StandIn.Slice(EpcBank, EpcStart, Math.Min(words * 2, EpcBank.Length - EpcStart));
            }
        }
    }

    public partial class StandIn
    {
        /// <summary>The tags in the field; change it under StateLock.</summary>
        public readonly List<Tag> Tags = new List<Tag>();

        /// <summary>Adds a tag from its SPEC (see the top of this file).</summary>
        public Tag AddTag(string spec)
        {
            string[] items = spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Tag tag = new Tag { Kind = items[0].ToUpperInvariant() };
            string pc = null;
            foreach (string item in items.Skip(1))
            {
                int eq = item.IndexOf('=');
                string value = item.Substring(eq + 1);
                switch (item.Substring(0, eq).ToUpperInvariant())
                {
                    case "EPC":
                        byte[] epc = Hex(value);
                        Array.Copy(epc, 0, tag.EpcBank, tag.EpcStart, epc.Length);
                        int words = (epc.Length + 1) / 2;
                        pc = (tag.Kind == "GB" ? words << 8 : words << 11).ToString("X4");
                        break;
                    case "PC": pc = value; break;
                    case "TID": tag.Tid = Hex(value); break;
                    case "USER": tag.User = Hex(value); break;
                    case "KILL": Array.Copy(Hex(value), 0, tag.Reserved, 0, 4); break;
                    case "ACCESS": Array.Copy(Hex(value), 0, tag.Reserved, 4, 4); break;
                    case "LOCK":
                        for (int i = 0; i < value.Length; i++)
                            tag.Locks[i] = value[i] - '0';
                        break;
                    case "LOCKED":
                        foreach (string b in value.Split(','))
                            tag.LockedBytes.Add(int.Parse(b));
                        break;
                    case "TEMP": tag.Temperature = double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "KEY": tag.Key = Hex(value); break;
                    default: throw new ArgumentException("Unknown tag item " + item);
                }
            }
            if (pc != null)
                Array.Copy(Hex(pc), 0, tag.EpcBank, tag.EpcStart - 2, 2);
            lock (StateLock)
                Tags.Add(tag);
            return tag;
        }

        partial void RegisterTags()
        {
            On(0x02, 0x10, (s, d) => ReadEpc(s, d, "6C", 0x00));
            On(0x02, 0x50, (s, d) => ReadEpc(s, d, "GB", 0x04));
            On(0x02, 0x11, (s, d) => Write(d, "6C"));
            On(0x02, 0x51, (s, d) => Write(d, "GB"));
            On(0x02, 0x12, (s, d) => Lock(d, "6C"));
            On(0x02, 0x52, (s, d) => Lock(d, "GB"));
            On(0x02, 0x13, (s, d) => Destroy(d, "6C"));
            On(0x02, 0x53, (s, d) => Destroy(d, "GB"));
            On(0x02, 0x14, (s, d) => Secured(d, 2, (t, r, value) =>
            {
                if (r[1] == 0)
                    return Ok(BE(t.QT, 2));
                if (value < 0)
                    return Fail(Code.ParamError);
                t.QT = value;
                return Ok();
            }));
            On(0x02, 0x20, (s, d) => Secured(d, 1, (t, r, value) =>
            {
                t.Untraceable = value < 0 ? t.Untraceable : value;
                return Ok();
            }));
            On(0x02, 0x40, Read6B);
            On(0x02, 0x41, (s, d) =>
            {
                DataReader r = new DataReader(d);
                r.U8();
                Tag t = Find6B(r.Bytes(8));
                int start = r.U8();
                byte[] value = r.LenBytes();
                r.End();
                if (t == null)
                    return Fail(Code.NoTag);
                if (start + value.Length > t.User.Length)
                    return Fail(Code.MemoryOverrun);
                if (t.LockedBytes.Any(b => b >= start && b < start + value.Length))
                    return Fail(Code.MemoryLocked);
                Array.Copy(value, 0, t.User, start, value.Length);
                return Ok();
            });
            On(0x02, 0x42, (s, d) => Lock6B(d, (t, i) => { t.LockedBytes.Add(i); return Ok(); }));
            On(0x02, 0x43, (s, d) => Lock6B(d, (t, i) => Ok(new[] { (byte)(t.LockedBytes.Contains(i) ? 1 : 0) })));
            On(0x02, 0xFF, (s, d) =>
            {
                s.ReadGeneration++;
                return Ok();
            });
        }

        #region Reads

        /// <summary>6C (0x10) and GB (0x50) reads; tags upload with mid, the read-over with mid + 1.</summary>
        private byte[] ReadEpc(Session session, byte[] data, string kind, byte mid)
        {
            DataReader r = new DataReader(data);
            int ants = r.U8();
            bool continuous = r.U8() == 1;
            byte[] match = null, message = null;
            int tidWords = -1;
            int[] user = null, reserved = null, epcData = null;
            bool temperature = false;
            while (r.More)
            {
                switch (r.U8())
                {
                    case 1: match = MatchBlock(r); break;
                    case 2: r.U8(); tidWords = r.U8(); break;
                    case 3:
                        // GB names the user child area first.
                        if (kind == "GB")
                            r.U8();
                        user = Window(r);
                        break;
                    case 4: reserved = Window(r); break;
                    case 9: epcData = Window(r); break;
                    case 5: r.Bytes(4); break;
                    case 7: case 8: r.U8(); temperature = true; break;
                    case 10: ants |= r.U16() << 8; break;
                    case 11:
                        if (r.U8() != 0)
                            return Fail(Code.NotSupported);
                        message = r.Bytes((r.U16() + 7) / 8);
                        break;
                    default: return Fail(Code.ParamError);
                }
            }
            return StartRead(session, mid, continuous, ants, () => Tags.Where(t => t.Kind == kind && Matches(t, match)).Select(t =>
            {
                byte[] epc = t.Epc, tid = t.Tid, userData = t.User;
                if (t.Untraceable >= 0)
                {
                    epc = Slice(epc, 0, Math.Min(epc.Length, (t.Untraceable >> 5 & 0x1F) * 2));
                    int hideTid = t.Untraceable >> 3 & 3;
                    tid = hideTid == 0 ? tid : Slice(tid, 0, hideTid == 1 ? Math.Min(4, tid.Length) : 0);
                    userData = (t.Untraceable & 4) != 0 ? new byte[0] : userData;
                }
                int pc = kind == "GB" ? t.PC & 0xFF | epc.Length / 2 << 8 : t.PC & 0x7FF | epc.Length / 2 << 11;
                List<byte> items = new List<byte>();
                if (tidWords >= 0)
                    Item(items, 2, Slice(tid, 0, Math.Min(tid.Length, tidWords * 2)));
                Item(items, 3, Window(userData, user));
                Item(items, 4, Window(t.Reserved, reserved));
                Item(items, 9, Window(t.EpcBank, epcData));
                if (temperature && t.Temperature.HasValue)
                    items.AddRange(Concat(new byte[] { 8 }, BE((long)Math.Round(t.Temperature.Value * 100), 2)));
                if (message != null && t.Key != null)
                    Item(items, 11, Aes128(t.Key, message));
                return new[] { Concat(WithLength(epc), BE(pc, 2)), items.ToArray() };
            }).ToList());
        }

        /// <summary>6B read (0x40): "antennas, read type, content (0 TID, 1 TID and user, 2 user), 1 window, 2 TID".</summary>
        private byte[] Read6B(Session session, byte[] data)
        {
            DataReader r = new DataReader(data);
            int ants = r.U8();
            bool continuous = r.U8() == 1;
            int content = r.U8();
            byte[] tid = null;
            int[] window = null;
            while (r.More)
            {
                switch (r.U8())
                {
                    case 1: window = new int[] { r.U8(), r.U8() }; break;
                    case 2: tid = r.Bytes(8); break;
                    default: return Fail(Code.ParamError);
                }
            }
            return StartRead(session, 0x02, continuous, ants, () => Tags.Where(t => t.Kind == "6B" && (tid == null || t.Tid.SequenceEqual(tid))).Select(t =>
            {
                List<byte> items = new List<byte>();
                if (content != 0)
                    Item(items, 3, window == null ? t.User : window[0] + window[1] <= t.User.Length ? Slice(t.User, window[0], window[1]) : null);
                return new[] { WithLength(t.Tid), items.ToArray() };
            }).ToList());
        }

        /// <summary>
        /// Replies, then uploads, on a thread of its own, each tag's frame (before the antenna,
        /// after it) for every chosen antenna, and repeats a continuous read until the session's
        /// read generation moves on; then the read-over frame.
        /// </summary>
        private byte[] StartRead(Session session, byte mid, bool continuous, int ants, Func<List<byte[][]>> round)
        {
            int generation = ++session.ReadGeneration;
            new Thread(() =>
            {
                try
                {
                    // The reader takes a moment to inventory; the reply goes out first.
                    Thread.Sleep(20);
                    while (true)
                    {
                        lock (StateLock)
                        {
                            if (session.ReadGeneration != generation || session.Closed)
                                break;
                            foreach (byte[][] tag in round())
                                for (int ant = 0; ant < 24; ant++)
                                    if ((ants >> ant & 1) != 0)
                                        session.Upload(0x02, mid, Concat(tag[0], new[] { (byte)(ant + 1) }, tag[1]));
                        }
                        if (!continuous)
                            break;
                        Thread.Sleep(100);
                    }
                    session.Upload(0x02, (byte)(mid + 1), new byte[0]);
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return Ok();
        }

        private static void Item(List<byte> items, byte pid, byte[] value)
        {
            if (value == null)
                return;
            items.Add(pid);
            items.AddRange(WithLength(value));
        }

        /// <summary>A read window: start word (2), word count (1).</summary>
        private static int[] Window(DataReader r)
        {
            return new[] { r.U16(), r.U8() };
        }

        /// <summary>The window's bytes, or null when none was asked for or it runs past the memory.</summary>
        private static byte[] Window(byte[] memory, int[] window)
        {
            if (window == null || (window[0] + window[1]) * 2 > memory.Length)
                return null;
            return Slice(memory, window[0] * 2, window[1] * 2);
        }

        private static byte[] Aes128(byte[] key, byte[] message)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.Zeros;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    return encryptor.TransformFinalBlock(message, 0, message.Length);
            }
        }

        #endregion

        #region Writes, locks, destroy

        /// <summary>6C (0x11) and GB (0x51) writes: "antennas, bank, start word (2), data (2-byte length), 1 match, 2 password, 4 more antennas".</summary>
        private byte[] Write(byte[] data, string kind)
        {
            DataReader r = new DataReader(data);
            r.U8();
            int bank = r.U8();
            int start = r.U16() * 2;
            byte[] value = r.LenBytes();
            byte[] match, password;
            int unused;
            Options(r, out match, out password, out unused);
            Tag t = Tags.FirstOrDefault(x => x.Kind == kind && Matches(x, match));
            bool secured = false;
            byte code = t == null ? Code.NoTag : Access(t, password, out secured);
            if (code != Code.OK)
                return Fail(code);
            int area;
            byte[] memory = Bank(t, bank, out area);
            if (start + value.Length > memory.Length)
                return Fail(Code.MemoryOverrun);
            if (kind == "6C" && bank == 0 && start >= 4)
                area = 1;
            int state = t.Locks[area];
            if (state == 3 || state == 1 && (kind == "GB" || !secured))
                return Fail(Code.MemoryLocked);
            Array.Copy(value, 0, memory, start, value.Length);
            return Ok();
        }

        /// <summary>6C (0x12) and GB (0x52) locks: "antennas, area, lock type, 1 match, 2 password, 3 more antennas".</summary>
        private byte[] Lock(byte[] data, string kind)
        {
            DataReader r = new DataReader(data);
            r.U8();
            int area = kind == "GB" ? r.U8() / 16 : r.U8();
            int type = r.U8();
            byte[] match, password;
            int unused;
            Options(r, out match, out password, out unused);
            if (type > 3)
                return Fail(Code.ParamError);
            Tag t = Tags.FirstOrDefault(x => x.Kind == kind && Matches(x, match));
            bool secured = false;
            byte code = t == null ? Code.NoTag : Access(t, password, out secured);
            if (code != Code.OK || !secured)
                return Fail(code != Code.OK ? code : Code.AccessPassword);
            int now = t.Locks[area];
            if (kind == "6C" && now >= 2 && type != now)
                return Fail(Code.MemoryLocked);
            t.Locks[area] = type;
            return Ok();
        }

        /// <summary>6C (0x13) and GB (0x53) destroy: "antennas, kill password, 1 match, 3 more antennas".</summary>
        private byte[] Destroy(byte[] data, string kind)
        {
            DataReader r = new DataReader(data);
            r.U8();
            byte[] kill = r.Bytes(4);
            byte[] match, password;
            int unused;
            Options(r, out match, out password, out unused);
            Tag t = Tags.FirstOrDefault(x => x.Kind == kind && Matches(x, match));
            if (t == null)
                return Fail(Code.NoTag);
            if (kill.All(b => b == 0) || !kill.SequenceEqual(Slice(t.Reserved, 0, 4)))
                return Fail(Code.DestroyPassword);
            Tags.Remove(t);
            return Ok();
        }

        /// <summary>QT (0x14) and Untraceable (0x20): the first matching 6C tag, secured, then act(tag, fixed fields, option 3 value or -1).</summary>
        private byte[] Secured(byte[] data, int fixedCount, Func<Tag, byte[], int, byte[]> act)
        {
            DataReader r = new DataReader(data);
            byte[] fixedFields = r.Bytes(fixedCount);
            byte[] match, password;
            int value;
            Options(r, out match, out password, out value);
            Tag t = Tags.FirstOrDefault(x => x.Kind == "6C" && Matches(x, match));
            bool secured = false;
            byte code = t == null ? Code.NoTag : Access(t, password, out secured);
            if (code != Code.OK || !secured)
                return Fail(code != Code.OK ? code : Code.AccessPassword);
            return act(t, fixedFields, value);
        }

        /// <summary>6B lock (0x42) and lock state (0x43): "antennas, TID, byte address".</summary>
        private byte[] Lock6B(byte[] data, Func<Tag, int, byte[]> act)
        {
            DataReader r = new DataReader(data);
            r.U8();
            Tag t = Find6B(r.Bytes(8));
            int index = r.U8();
            r.End();
            if (t == null)
                return Fail(Code.NoTag);
            if (index >= t.User.Length)
                return Fail(Code.MemoryOverrun);
            return act(t, index);
        }

        private Tag Find6B(byte[] tid)
        {
            return Tags.FirstOrDefault(t => t.Kind == "6B" && t.Tid.SequenceEqual(tid));
        }

        /// <summary>Optional items: 1 match block, 2 access password, 3 or 4 a two-byte value (QT word, Untraceable, more antennas).</summary>
        private static void Options(DataReader r, out byte[] match, out byte[] password, out int value)
        {
            match = password = null;
            value = -1;
            while (r.More)
            {
                int pid = r.U8();
                if (pid == 1)
                    match = MatchBlock(r);
                else if (pid == 2)
                    password = r.Bytes(4);
                else if (pid == 3 || pid == 4)
                    value = r.U16();
                else
                    throw new ArgumentException("Unknown item " + pid);
            }
        }

        /// <summary>
        /// 0, or 5 when a password is given and is not the tag's access password; secured when it
        /// is right, or when none is given and the tag's access password is zero.
        /// </summary>
        private static byte Access(Tag t, byte[] password, out bool secured)
        {
            byte[] access = Slice(t.Reserved, 4, 4);
            secured = password == null ? access.All(b => b == 0) : password.SequenceEqual(access);
            return password != null && !secured ? Code.AccessPassword : Code.OK;
        }

        #endregion

        #region Memory and matching

        /// <summary>
        /// A tag's memory by the bank number on the wire, and its lock area: 6C 0 reserved, 1 EPC,
        /// 2 TID, 3 user; GB 0x00 tag information, 0x10 coding, 0x20 security, 0x30 and up user,
        /// and also the 6C numbers 1 (coding), 2 (tag information), 3 (user) that Tag_GB sends.
        /// </summary>
        private static byte[] Bank(Tag t, int bank, out int area)
        {
            if (t.Kind == "GB")
            {
                area = bank == 1 ? 1 : bank == 2 ? 0 : bank == 3 ? 3 : Math.Min(bank / 16, 3);
                return new[] { t.Tid, t.EpcBank, t.Reserved, t.User }[area];
            }
            area = new[] { 0, 2, 3, 4 }[bank];
            return new[] { t.Reserved, t.EpcBank, t.Tid, t.User }[bank];
        }

        /// <summary>A match block: bank (1), bit address (2), bit count (1), data.</summary>
        private static byte[] MatchBlock(DataReader r)
        {
            byte[] head = r.Bytes(4);
            return Concat(head, r.Bytes((head[3] + 7) / 8));
        }

        /// <summary>Whether the tag's bank holds the match block's bits at its bit address (no block: every tag).</summary>
        private static bool Matches(Tag t, byte[] match)
        {
            if (match == null)
                return true;
            int area;
            byte[] memory = Bank(t, match[0], out area);
            int address = match[1] << 8 | match[2];
            if (address + match[3] > memory.Length * 8)
                return false;
            for (int i = 0; i < match[3]; i++)
                if ((memory[(address + i) / 8] >> 7 - (address + i) % 8 & 1) != (match[4 + i / 8] >> 7 - i % 8 & 1))
                    return false;
            return true;
        }

        public static byte[] Slice(byte[] data, int start, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(data, start, result, 0, count);
            return result;
        }

        #endregion
    }
}
