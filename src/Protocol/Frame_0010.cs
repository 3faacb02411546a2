/*
 * Builds and parses the category 0x02 RFID configuration frames. Each class pairs two constructors
 * with a GetReturnData override. The request constructor hands BaseFrame the category and command
 * byte, plus either nothing or the caller's text with a layout string describing how to pack it.
 * The byte[] constructor wraps a received frame, and GetReturnData turns that frame's data back
 * into delimited text. Every setting command answers through GetResult, while getters read fixed
 * fields with ReadData and then continue with HasMore and Read wherever the number of items
 * varies. Frame_0010_05 and Frame_0010_08 pack or unpack by hand the channel list and the split
 * antenna mask.
 */
using System;
using System.Collections.Generic;

namespace uhfreader.Protocol
{
    #region RFID配置 (0x02)

    /// <summary>
    /// 获取读写器RFID能力，应答 "最小功率|最大功率|天线数"(功率dBm)，如 "0|33|16"
    /// </summary>
    public class Frame_0010_00 : BaseFrame
    {
        /// <summary>
        /// The request carries no data, only category 0x02 and command 0x00; the byte[] constructor
        /// is the one used for the answer.
        /// </summary>
        public Frame_0010_00() : base(0x02, 0x00) { }
        public Frame_0010_00(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b|b|b"); }
    }

    /// <summary>
    /// 设置天线功率 "天线号,功率&amp;天线号,功率"(天线1-24，功率dBm)，可只写部分天线，如 "1,30&amp;10,25"
    /// </summary>
    public class Frame_0010_01 : BaseFrame
    {
        /// <summary>
        /// No fixed fields precede the ';', and the optional entries are numbered 1-24 with one
        /// byte each, so any subset of antennas may be listed, in any count from one up.
        /// </summary>
        public Frame_0010_01(string param) : base(0x02, 0x01, param, ";1:b&2:b&3:b&4:b&5:b&6:b&7:b&8:b&9:b&10:b&11:b&12:b&13:b&14:b&15:b&16:b&17:b&18:b&19:b&20:b&21:b&22:b&23:b&24:b") { }
        public Frame_0010_01(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取天线功率，应答每个天线一项 "天线号,功率&amp;天线号,功率"
    /// </summary>
    public class Frame_0010_02 : BaseFrame
    {
        public Frame_0010_02() : base(0x02, 0x02) { }
        public Frame_0010_02(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // 失败应答只有结果码，不进入循环
            string result = ReadData("b,b");
            // Each further antenna,power pair is appended after '&' until the data runs out; for
            // example pairs (1,30) and (2,28) give "1,30&2,28".
            while (HasMore())
                result += "&" + Read('b') + "," + Read('b');
            return result;
        }
    }

    /// <summary>
    /// 设置频段 "频段号"(0-8，同eRF_Range)
    /// </summary>
    public class Frame_0010_03 : BaseFrame
    {
        public Frame_0010_03(string param) : base(0x02, 0x03, param, "b") { }
        public Frame_0010_03(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取频段，应答 "频段号"(0-8，同eRF_Range)
    /// </summary>
    public class Frame_0010_04 : BaseFrame
    {
        public Frame_0010_04() : base(0x02, 0x04) { }
        public Frame_0010_04(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 设置工作频点 "1"自动，或 "0|信道,信道,..."指定(信道为当前频段内的序号)；数据为模式，然后每个信道1字节
    /// </summary>
    public class Frame_0010_05 : BaseFrame
    {
        /// <summary>
        /// The base constructor gets no parameter text here, so the data bytes are assembled below
        /// and stored in _Data.
        /// </summary>
        public Frame_0010_05(string param) : base(0x02, 0x05)
        {
            // 信道列表无法用布局表示，在此组包
            string[] parts = param.Split('|');
            // Only one '|' is allowed; "0|1|2" has three fields and throws before any byte is
            // built.
            if (parts.Length > 2)
                throw new Exception("Too many fields");
            // The mode always comes first as one byte, so "1" alone yields a single data byte.
            List<byte> data = new List<byte>(ToBytes("b", parts[0].Trim()));
            // Each comma-separated channel adds one byte after the mode; "0|3,5,7" packs as 0, 3,
            // 5, 7.
            if (parts.Length > 1)
                foreach (string channel in parts[1].Split(','))
                    data.AddRange(ToBytes("b", channel.Trim()));
            _Data = data.ToArray();
        }
        public Frame_0010_05(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取工作频点，应答 "模式|信道,信道,..."(0指定，1自动；自动时为 "1|")
    /// </summary>
    public class Frame_0010_06 : BaseFrame
    {
        public Frame_0010_06() : base(0x02, 0x06) { }
        public Frame_0010_06(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            List<string> channels = new List<string>();
            // The layout ends in a literal '|', so the separator is present even when no channel
            // bytes follow, which is how automatic mode reads "1|".
            string result = ReadData("b|");
            while (HasMore())
                channels.Add(Read('b'));
            return result + string.Join(",", channels);
        }
    }

    /// <summary>
    /// 设置天线 "天线1-8掩码|25,天线9-24掩码(十六进制4位)"，如 "1|25,000f" 为天线1、9-12
    /// </summary>
    public class Frame_0010_07 : BaseFrame
    {
        /// <summary>
        /// The antenna 1-8 mask is one byte, and entry 25 carries the antenna 9-24 mask as hex;
        /// "1|25,000f" selects antennas 1 and 9-12.
        /// </summary>
        public Frame_0010_07(string param) : base(0x02, 0x07, param, "b;25:x") { }
        public Frame_0010_07(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取天线，数据同设置(天线1-8掩码[，25，天线9-24掩码2字节])；应答整个天线掩码(十进制)，如 "3841" 为天线1、9-12
    /// </summary>
    public class Frame_0010_08 : BaseFrame
    {
        public Frame_0010_08() : base(0x02, 0x08) { }
        public Frame_0010_08(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // The first data byte is the mask for antennas 1-8, read as a decimal number.
            string result = ReadData("b");
            int mask;
            // When the text from ReadData is not a number, it is returned unchanged and nothing
            // further is read.
            if (!int.TryParse(result, out mask))
                return result;
            while (HasMore())
            {
                // Every extension item must begin with PID 25; any other byte stops parsing with
                // an exception.
                if (Read('b') != "25")
                    throw new Exception("Unknown PID");
                // The two-byte hex value covers antennas 9-24 and is shifted up eight bits; with
                // first byte 1 and value 000F this gives 1 + 15 × 256 = 3841, which is antennas 1
                // and 9-12.
                mask += Convert.ToInt32(Read('x', 2), 16) * 256;
            }
            return mask.ToString();
        }
    }

    /// <summary>
    /// 设置标签上传过滤 "1,重复上传过滤时间&amp;2,RSSI过滤值"(时间2字节，RSSI 1字节)
    /// </summary>
    public class Frame_0010_09 : BaseFrame
    {
        /// <summary>
        /// Both entries are optional after ';': PID 1 packs a two-byte time and PID 2 a one-byte
        /// RSSI value.
        /// </summary>
        public Frame_0010_09(string param) : base(0x02, 0x09, param, ";1:w&2:b") { }
        public Frame_0010_09(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取标签上传过滤，应答同设置 "1,重复上传过滤时间&amp;2,RSSI过滤值"
    /// </summary>
    public class Frame_0010_0A : BaseFrame
    {
        public Frame_0010_0A() : base(0x02, 0x0A) { }
        public Frame_0010_0A(byte[] frame) : base(frame) { }
        /// <summary>
        /// The literal "1," and "2," in the layout reproduce the PID labels in the answer text, so
        /// a get answer has the same form as a set request.
        /// </summary>
        public override string GetReturnData() { return ReadData("1,w&2,b"); }
    }

    /// <summary>
    /// 设置EPC基带参数 "1,基带速率&amp;2,Q值&amp;3,Session&amp;4,搜索类型"(各1字节)
    /// </summary>
    public class Frame_0010_0B : BaseFrame
    {
        /// <summary>
        /// Each of the four baseband entries is one byte and may be sent alone.
        /// </summary>
        public Frame_0010_0B(string param) : base(0x02, 0x0B, param, ";1:b&2:b&3:b&4:b") { }
        public Frame_0010_0B(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取EPC基带参数，应答同设置 "1,基带速率&amp;2,Q值&amp;3,Session&amp;4,搜索类型"
    /// </summary>
    public class Frame_0010_0C : BaseFrame
    {
        public Frame_0010_0C() : base(0x02, 0x0C) { }
        public Frame_0010_0C(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("1,b&2,b&3,b&4,b"); }
    }

    /// <summary>
    /// 设置自动休眠 "0"关闭，或 "1|1,休眠时长"开启(时长1-65535)
    /// </summary>
    public class Frame_0010_0D : BaseFrame
    {
        /// <summary>
        /// The switch byte is fixed, and the duration travels as optional PID 1 in two bytes, so
        /// "0" sends only the switch byte.
        /// </summary>
        public Frame_0010_0D(string param) : base(0x02, 0x0D, param, "b;1:w") { }
        public Frame_0010_0D(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取自动休眠，应答 "0"关闭，或 "1|休眠时长"开启(数据为开关，开启时再接2字节时长)
    /// </summary>
    public class Frame_0010_0E : BaseFrame
    {
        public Frame_0010_0E() : base(0x02, 0x0E) { }
        public Frame_0010_0E(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            string result = ReadData("b");
            // The duration bytes follow only when sleep is on, so their presence decides whether
            // "|duration" is appended.
            if (HasMore())
                result += "|" + Read('w');
            return result;
        }
    }

    /// <summary>
    /// 扩展Hub包(十六进制：地址，命令，数据)，只发送不等待应答
    /// </summary>
    public class Frame_0010_54 : BaseFrame
    {
        /// <summary>
        /// The whole parameter text is packed with the "x" layout as one field.
        /// </summary>
        public Frame_0010_54(string param) : base(0x02, 0x54, param, "x") { }
        public Frame_0010_54(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 设置国标自留参数1(十六进制，如工业以太网交换机的MAC地址 "001A2B3C4D5E")
    /// </summary>
    public class Frame_0010_55 : BaseFrame
    {
        /// <summary>
        /// The parameter is packed with the "X" layout, the same layout Frame_0010_56 uses to read
        /// the value back.
        /// </summary>
        public Frame_0010_55(string param) : base(0x02, 0x55, param, "X") { }
        public Frame_0010_55(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取国标自留参数1，应答十六进制
    /// </summary>
    public class Frame_0010_56 : BaseFrame
    {
        public Frame_0010_56() : base(0x02, 0x56) { }
        public Frame_0010_56(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("X"); }
    }

    #endregion
}
