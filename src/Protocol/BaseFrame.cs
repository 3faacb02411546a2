/*
 * Builds outgoing reader frames and parses received ones. A request gets its data in one of two
 * ways: as ready bytes, or from a parameter string that BuildData and ToBytes convert under a
 * layout. GetFreamData then adds the header, the two-byte length and the CRC. A received frame
 * goes through the byte[] constructor, which checks the head, the length and the CRC before it
 * splits out the category, the upload flag, the MID, the 485 address and the data. Subclasses turn
 * the reply data into text with GetResult, ReadData, Read and HasMore, all of which share the
 * _Index cursor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using uhfreader.MyHelper;

namespace uhfreader.Protocol
{
    /// <summary>
    /// 协议帧：0xAA，控制字(2字节)，[485地址]，数据长度(2字节，高位在前)，数据，CRC16(不含0xAA)。
    /// 控制字第1字节低4位为消息类别(0x01读写器配置,0x02 RFID配置与标签操作,0x04升级,0x05直连设备)，
    /// 0x10位表示读写器主动上传，0x20位表示485帧(控制字后带1字节485地址)；第2字节为消息ID。
    /// 应答数据的第1字节为结果码(0成功)，其后为应答内容。
    ///
    /// Parameter strings are "a|b|PID,value&amp;PID,value": '|' parts without ',' are the mandatory
    /// fields in order, parts with ',' hold optional "PID,value" items (PID in decimal, one byte on
    /// the wire, followed by its value). A layout names the wire type of each field:
    ///   mandatory types joined by '|', then ';' and the optional items as "PID:type" joined by '&amp;'.
    /// Types: b/w/d unsigned decimal in 1/2/4 bytes; x hex bytes as given (xN in a reply: N bytes);
    /// X hex with a 2-byte length; s text with a 2-byte length; i IPv4 (4 bytes);
    /// m MAC (6 bytes, "00:1A:2B:3C:4D:5E"); t time "seconds.milliseconds" (4-byte seconds and
    /// 4-byte microseconds). In a reply layout every other character is copied to the text.
    /// </summary>
    public class BaseFrame
    {
        #region Attributes

        /// <summary>
        /// 失败文字的语言：0中文，1英文
        /// </summary>
        public static int LanguageType = (int)eAPILanguage.English;

        /// <summary>
        /// ORed into the first control byte when IsUpload is set, and tested there when a frame is
        /// parsed.
        /// </summary>
        public const byte FLAG_UPLOAD = 0x10;

        /// <summary>
        /// When set in the first control byte, one 485 address byte follows the MID, so the header
        /// grows from 3 to 4 bytes.
        /// </summary>
        public const byte FLAG_485 = 0x20;

        /// <summary>
        /// 消息类别(控制字第1字节低4位)
        /// </summary>
        public byte _Category;

        /// <summary>
        /// 消息ID(控制字第2字节)
        /// </summary>
        public byte _MID;

        /// <summary>
        /// 读写器主动上传的帧
        /// </summary>
        public bool IsUpload = false;

        /// <summary>
        /// 485地址，GetFreamData(true)时写入帧中
        /// </summary>
        public byte _485Mac = 0;

        /// <summary>
        /// 数据
        /// </summary>
        public byte[] _Data = new byte[0];

        /// <summary>
        /// 接收到的完整帧
        /// </summary>
        public byte[] _Frame = null;

        /// <summary>
        /// 解析应答时的读位置
        /// </summary>
        protected int _Index = 1;

        /// <summary>
        /// Maps a nonzero result code to its failure texts, with index 0 Chinese and index 1
        /// English. GetResult falls back to an unknown-error text for codes not listed here.
        /// </summary>
        private static Dictionary<int, string[]> DIC_ERROR = new Dictionary<int, string[]>
        {
            { 1, new string[] { "通讯失败", "Communication failure" } },
            { 2, new string[] { "阅读器存储空间有误", "Reader storage error" } },
            { 3, new string[] { "电源不足", "Insufficient power" } },
            { 4, new string[] { "天线异常", "Antenna error" } },
            { 5, new string[] { "访问密码错误", "Access password error" } },
            { 9, new string[] { "指定内存溢出", "Memory overrun" } },
            { 10, new string[] { "内存被锁定", "Memory locked" } },
            { 16, new string[] { "没有电源，无法完成操作", "No power" } },
            { 17, new string[] { "天线未找到", "Antenna not found" } },
            { 23, new string[] { "标签返回的数据有错误", "Tag returned bad data" } },
            { 25, new string[] { "操作失败，有可能是标签不支持该命令", "Operation failed, the tag may not support the command" } },
            { 28, new string[] { "标签不支持锁定或销毁命令", "Tag does not support lock or destroy" } },
            { 29, new string[] { "销毁密码错误", "Destroy password error" } },
            { 31, new string[] { "参数错误", "Parameter error" } },
            { 48, new string[] { "没有标签操作", "No tag operation" } },
            { 50, new string[] { "灭活标签不支持的操作", "Operation not supported by a destroyed tag" } },
            { 251, new string[] { "发送命令超时", "Send timeout" } },
            { 252, new string[] { "连接超时", "Connection timeout" } },
            { 253, new string[] { "失败", "Failure" } },
            { 255, new string[] { "没有操作，检测不到标签", "No tag found" } },
        };

        #endregion

        #region 构造

        public BaseFrame() { }

        /// <summary>
        /// 由完整帧(0xAA开头，CRC结尾)构造；帧头、长度或CRC不符时抛出异常
        /// </summary>
        public BaseFrame(byte[] frame)
        {
            // The header is 0xAA plus two control bytes, plus the address byte for 485 frames. The
            // length field follows it. A frame too short to hold these bytes throws
            // IndexOutOfRangeException before the length check.
            int headLen = (frame[1] & FLAG_485) != 0 ? 4 : 3;
            int dataLen = Helper_Protocol.ReverseBytesToU16(frame, headLen);
            // The total is the header, 2 length bytes, the data and 2 CRC bytes. Example: a
            // non-485 frame with 5 data bytes must be 3 + 4 + 5 = 12 bytes long.
            if (frame[0] != 0xAA || frame.Length != headLen + 4 + dataLen)
                throw new Exception("Frame length error");
            // The CRC covers everything between 0xAA and the CRC itself, which is the same range
            // GetFreamData uses. The result is compared high byte first.
            byte[] payload = new byte[frame.Length - 3];
            Array.Copy(frame, 1, payload, 0, payload.Length);
            byte[] crc = Helper_Protocol.CRC16_8005(payload, payload.Length);
            if (crc[0] != frame[frame.Length - 2] || crc[1] != frame[frame.Length - 1])
                throw new Exception("Frame CRC error");

            // Only the low nibble is the category, so the upload and 485 bits are not part of
            // _Category.
            _Category = (byte)(frame[1] & 0x0F);
            IsUpload = (frame[1] & FLAG_UPLOAD) != 0;
            _MID = frame[2];
            if (headLen == 4)
                _485Mac = frame[3];
            _Data = new byte[dataLen];
            // The data starts after the header and the two length bytes.
            Array.Copy(frame, headLen + 2, _Data, 0, dataLen);
            // Keeps the caller's array itself rather than a copy.
            _Frame = frame;
        }

        /// <summary>
        /// 无数据的请求帧
        /// </summary>
        protected BaseFrame(byte category, byte mid)
        {
            // _Data stays the empty array, so GetFreamData writes a length of 0.
            _Category = category;
            _MID = mid;
        }

        /// <summary>
        /// 数据已备好的请求帧
        /// </summary>
        protected BaseFrame(byte category, byte mid, byte[] data) : this(category, mid)
        {
            _Data = data;
        }

        /// <summary>
        /// 按布局把调用方的参数字符串转为数据
        /// </summary>
        protected BaseFrame(byte category, byte mid, string param, string layout) : this(category, mid)
        {
            // BuildData throws on bad parameters, and construction then fails with it.
            _Data = BuildData(param, layout);
        }

        #endregion

        #region 帧

        /// <summary>
        /// 指令ID，如 "0001_05"
        /// </summary>
        public string CommandID
        {
            // Example: category 1 with MID 0x05 gives "0001_05".
            get { return Convert.ToString(_Category, 2).PadLeft(4, '0') + "_" + _MID.ToString("X2"); }
        }

        /// <summary>
        /// 获取完整帧
        /// </summary>
        /// <param name="is485">true: 485帧，控制字后带485地址</param>
        public byte[] GetFreamData(bool is485)
        {
            List<byte> payload = new List<byte>();
            // The category is combined with the upload and 485 flags into one control byte.
            payload.Add((byte)(_Category | (IsUpload ? FLAG_UPLOAD : 0) | (is485 ? FLAG_485 : 0)));
            payload.Add(_MID);
            if (is485)
                payload.Add(_485Mac);
            // The length is written high byte first, so 300 data bytes give 0x01 0x2C.
            payload.Add((byte)(_Data.Length >> 8));
            payload.Add((byte)_Data.Length);
            payload.AddRange(_Data);

            List<byte> frame = new List<byte>();
            frame.Add(0xAA);
            frame.AddRange(payload);
            // The CRC is computed over the payload without 0xAA, which matches the check in the
            // parsing constructor.
            frame.AddRange(Helper_Protocol.CRC16_8005(payload.ToArray(), payload.Count));
            return frame.ToArray();
        }

        /// <summary>
        /// 返回数据(十六进制)；各指令帧重写为其调用方解析的格式
        /// </summary>
        public virtual string GetReturnData()
        {
            // The default shows the whole data as hex, including the result code.
            return MyString.ByteToString(_Data);
        }

        #endregion

        #region 应答解析

        /// <summary>
        /// 结果码：成功为 "0|OK"，失败为 "结果码|失败文字"
        /// </summary>
        protected string GetResult()
        {
            // A reply with no data, not even a result code, gives code -1.
            if (_Data.Length == 0)
                return "-1|" + (LanguageType == (int)eAPILanguage.Chinese ? "应答为空" : "Empty reply");
            int code = _Data[0];
            if (code == 0)
                return "0|OK";
            string[] text;
            if (!DIC_ERROR.TryGetValue(code, out text))
                text = new string[] { "未知错误", "Unknown error" };
            // Any LanguageType other than Chinese selects the English text. Example: code 5 in
            // English gives "5|Access password error".
            return code + "|" + text[LanguageType == (int)eAPILanguage.Chinese ? 0 : 1];
        }

        /// <summary>
        /// 按布局把应答数据(结果码之后)转为文字；结果码不为0时返回GetResult()
        /// </summary>
        protected string ReadData(string layout)
        {
            // A failure reply is returned as "code|text" and the layout is not read.
            if (_Data.Length == 0 || _Data[0] != 0)
                return GetResult();
            // Starting at 1 skips the result code. Read and HasMore called after ReadData continue
            // from where the layout stopped.
            _Index = 1;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < layout.Length; i++)
            {
                char c = layout[i];
                // Characters that are not type letters, such as '|', '.', 'V', ',' or a literal
                // '0', are copied to the text unchanged.
                if ("bwdxXsimt".IndexOf(c) < 0)
                {
                    sb.Append(c);
                    continue;
                }
                int count = 0;
                // Digits right after a type letter form its count, so "x4" reads 4 bytes. Example:
                // the layout "Vb.b.b" over the data 00 02 01 00 gives "V2.1.0".
                while (i + 1 < layout.Length && char.IsDigit(layout[i + 1]))
                    count = count * 10 + (layout[++i] - '0');
                sb.Append(Read(c, count));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 从_Index读一个字段并前移；count只用于x
        /// </summary>
        protected string Read(char type, int count = 0)
        {
            switch (type)
            {
                case 'b':
                    // Reads the byte directly without Take, so reading past the end throws
                    // IndexOutOfRangeException instead of "Reply too short".
                    return _Data[_Index++].ToString();
                case 'w':
                    return ((uint)ReadBytes(2)).ToString();
                case 'd':
                    return ((uint)ReadBytes(4)).ToString();
                case 'x':
                    // A count of 0 reads nothing and gives an empty string.
                    return MyString.ByteToString(Take(count));
                case 'X':
                    // A two-byte length comes first, then that many bytes are shown as hex.
                    // Example: 00 02 0D 0A gives "0D0A".
                    return MyString.ByteToString(Take((int)ReadBytes(2)));
                case 's':
                    return Encoding.UTF8.GetString(Take((int)ReadBytes(2)));
                case 'i':
                    return new IPAddress(Take(4)).ToString();
                case 'm':
                    // BitConverter gives uppercase pairs joined by '-', and these become ':'.
                    return BitConverter.ToString(Take(6)).Replace('-', ':');
                case 't':
                    // The seconds are read first, then the microseconds, which are divided down to
                    // milliseconds. Example: 3600 and 250000 give "3600.250".
                    long sec = ReadBytes(4);
                    return sec + "." + (ReadBytes(4) / 1000);
            }
            throw new Exception("Unknown type " + type);
        }

        /// <summary>
        /// 是否还有未读的应答数据
        /// </summary>
        protected bool HasMore()
        {
            return _Index < _Data.Length;
        }

        private long ReadBytes(int count)
        {
            long v = 0;
            // The bytes are accumulated high byte first. At most 4 bytes are read, so the value
            // fits in a long. Example: 00 00 0E 10 gives 3600.
            foreach (byte b in Take(count))
                v = (v << 8) | b;
            return v;
        }

        private byte[] Take(int count)
        {
            // The check comes before the copy, so a short reply throws and leaves _Index
            // unchanged.
            if (_Index + count > _Data.Length)
                throw new Exception("Reply too short");
            byte[] result = new byte[count];
            Array.Copy(_Data, _Index, result, 0, count);
            _Index += count;
            return result;
        }

        #endregion

        #region 参数组包

        /// <summary>
        /// 按布局把参数字符串转为数据；缺少的必选字段不写，不认识的可选PID或无法转换的值抛出异常
        /// </summary>
        public static byte[] BuildData(string param, string layout)
        {
            // Everything before ';' is the list of mandatory types. Everything after it maps each
            // optional PID to its type. A layout such as ";1:b&2:b" has no mandatory types.
            string[] parts = layout.Split(';');
            string[] mandatory = parts[0].Length == 0 ? new string[0] : parts[0].Split('|');
            Dictionary<int, string> optional = new Dictionary<int, string>();
            if (parts.Length > 1)
            {
                foreach (string item in parts[1].Split('&'))
                {
                    string[] kv = item.Split(':');
                    // A PID repeated in the layout makes Dictionary.Add throw.
                    optional.Add(int.Parse(kv[0]), kv[1]);
                }
            }

            List<byte> data = new List<byte>();
            List<byte> optData = new List<byte>();
            int index = 0;
            // A null parameter is treated as empty. That still gives one empty field, which is
            // converted if a mandatory type remains and fails to parse for numeric types.
            foreach (string field in (param ?? "").Split('|'))
            {
                // Any field that contains ',' is read as optional items, wherever it appears in
                // the string.
                if (field.Contains(","))
                {
                    foreach (string item in field.Split('&'))
                    {
                        if (item.Trim().Length == 0)
                            continue;
                        int comma = item.IndexOf(',');
                        int pid = int.Parse(item.Substring(0, comma).Trim());
                        // The PID is written as a single byte before its value. The value is
                        // everything after the first comma.
                        optData.Add((byte)pid);
                        // A PID that is missing from the layout makes the indexer throw
                        // KeyNotFoundException.
                        optData.AddRange(ToBytes(optional[pid], item.Substring(comma + 1).Trim()));
                    }
                }
                else if (index < mandatory.Length)
                {
                    // Mandatory fields are consumed in layout order. If the string has fewer
                    // fields than the layout, the remaining types are simply not written.
                    data.AddRange(ToBytes(mandatory[index++], field.Trim()));
                }
                else if (field.Trim().Length > 0)
                {
                    // Extra empty fields beyond the layout, such as after a trailing '|', are
                    // skipped without error.
                    throw new Exception("Too many fields");
                }
            }
            data.AddRange(optData);
            return data.ToArray();
        }

        /// <summary>
        /// 按类型把一个字段转为字节
        /// </summary>
        public static byte[] ToBytes(string type, string value)
        {
            switch (type)
            {
                case "b":
                    // byte.Parse accepts 0–255 and throws on anything else.
                    return new byte[] { byte.Parse(value) };
                case "w":
                    return ToBigEndian(ushort.Parse(value), 2);
                case "d":
                    return ToBigEndian(uint.Parse(value), 4);
                case "x":
                    // The bytes are written exactly as given, with no length prefix.
                    return MyString.StringToByte(value);
                case "X":
                    // Example: "0D0A" becomes 00 02 0D 0A.
                    return WithLength(MyString.StringToByte(value));
                case "s":
                    // The length prefix counts UTF-8 bytes, not characters.
                    return WithLength(Encoding.UTF8.GetBytes(value));
                case "i":
                    return IPAddress.Parse(value).GetAddressBytes();
                case "m":
                    // Both ':' and '-' separators are accepted. Exactly 6 bytes must remain.
                    byte[] mac = MyString.StringToByte(value.Replace(":", "").Replace("-", ""));
                    if (mac.Length != 6)
                        throw new Exception("MAC error");
                    return mac;
                case "t":
                    string[] parts = value.Split('.');
                    // The part after '.' is taken as milliseconds and multiplied to microseconds.
                    // Example: "3600.250" gives 00 00 0E 10 00 03 D0 90.
                    List<byte> time = new List<byte>(ToBigEndian(uint.Parse(parts[0]), 4));
                    time.AddRange(ToBigEndian(parts.Length > 1 ? uint.Parse(parts[1]) * 1000 : 0, 4));
                    return time.ToArray();
            }
            throw new Exception("Unknown type " + type);
        }

        private static byte[] ToBigEndian(uint value, int count)
        {
            byte[] result = new byte[count];
            // Fills the array from the last byte back while shifting right, so the result is
            // big-endian. Bits above count*8 are dropped. Example: 300 with a count of 2 gives 01
            // 2C.
            for (int i = count - 1; i >= 0; i--)
            {
                result[i] = (byte)value;
                value >>= 8;
            }
            return result;
        }

        private static byte[] WithLength(byte[] value)
        {
            // The prefix is the byte count as two bytes, high byte first.
            List<byte> result = new List<byte>(ToBigEndian((uint)value.Length, 2));
            result.AddRange(value);
            return result.ToArray();
        }

        #endregion
    }
}
