/*
 * Builds and parses category 0x05 frames for direct device control: carrier, working antenna,
 * antenna power, RF frequency, standing wave ratio, buzzer, authorization code, high-frequency
 * Bluetooth and RC500 signal parameters. String-parameter requests use a layout string as in the
 * other command groups. The working-antenna, power and frequency requests instead build their data
 * bytes straight from typed arguments. Getters decode with ReadData, or walk the answer by hand
 * where a field is signed or the item count varies.
 */
using System.Collections.Generic;

namespace uhfreader.Protocol
{
    #region 直连设备 (0x05)

    /// <summary>
    /// 发送载波 "天线掩码(天线1-8)|开关(1开启，0关闭)|1,天线9-24掩码/256(十六进制4位)"，如 "1|1"，天线10为 "0|1|1,0002"
    /// </summary>
    public class Frame_0101_00 : BaseFrame
    {
        /// <summary>
        /// The mask and the switch are single bytes; optional entry 1 carries the antenna 9-24 mask
        /// divided by 256 as hex. Antenna 10 is bit 9 of the full mask, so 512 / 256 = 2 gives
        /// "0|1|1,0002".
        /// </summary>
        public Frame_0101_00(string param) : base(0x05, 0x00, param, "b|b;1:x") { }
        public Frame_0101_00(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 设置工作天线 "天线|模式"：模式0单天线，天线为天线号；模式1多天线，天线为天线1-8的掩码(有符号字节，天线8为最高位，-1为全部8个)
    /// </summary>
    public class Frame_0101_01 : BaseFrame
    {
        /// <summary>
        /// Casting the sbyte to byte keeps its bit pattern, so -1 is sent as 0xFF with all eight
        /// antennas set; antennas 1 and 3 in mode 1 are ant = 5.
        /// </summary>
        public Frame_0101_01(sbyte ant, byte mode) : base(0x05, 0x01, new byte[] { (byte)ant, mode }) { }
        public Frame_0101_01(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 读取工作天线，应答同设置 "天线|模式"(天线为有符号数)
    /// </summary>
    public class Frame_0101_02 : BaseFrame
    {
        public Frame_0101_02() : base(0x05, 0x02) { }
        public Frame_0101_02(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // A missing or nonzero first byte is a result code, which GetResult reports.
            if (_Data.Length == 0 || _Data[0] != 0)
                return GetResult();
            // The antenna byte is reinterpreted as signed, so 0xFF followed by mode 1 reads
            // "-1|1".
            return (sbyte)_Data[1] + "|" + _Data[2];
        }
    }

    /// <summary>
    /// 设置天线1-4的功率 "功率1|功率2|功率3|功率4"(dBm)
    /// </summary>
    public class Frame_0101_03 : BaseFrame
    {
        /// <summary>
        /// The four powers are sent as four bytes in antenna order, with no layout string.
        /// </summary>
        public Frame_0101_03(byte p1, byte p2, byte p3, byte p4) : base(0x05, 0x03, new byte[] { p1, p2, p3, p4 }) { }
        public Frame_0101_03(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 读取天线功率 "起始天线号|天线数"，应答这些天线的功率 "功率|功率|..."(dBm)
    /// </summary>
    public class Frame_0101_04 : BaseFrame
    {
        /// <summary>
        /// p1 is the first antenna number and p2 is how many antennas to read.
        /// </summary>
        public Frame_0101_04(byte p1, byte p2) : base(0x05, 0x04, new byte[] { p1, p2 }) { }
        public Frame_0101_04(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // 失败应答只有结果码，不进入循环
            string result = ReadData("b");
            // One power byte follows per antenna; starting at 1 with count 3 and powers 30, 30, 25
            // gives "30|30|25".
            while (HasMore())
                result += "|" + Read('b');
            return result;
        }
    }

    /// <summary>
    /// 读取射频通信频率，应答 "频段|信道|驻波比"：频段、信道为Set_0101_06所设；驻波比为载波(0101_00)开启时所发天线的驻波比，如 "1.5"，
    /// 载波关闭时为 "0.0"(数据为整数位、十分位各1字节)。ReaderConfig.GetAntennaStandingWaveRatio开启载波后返回此应答
    /// </summary>
    public class Frame_0101_05 : BaseFrame
    {
        public Frame_0101_05() : base(0x05, 0x05) { }
        public Frame_0101_05(byte[] frame) : base(frame) { }
        /// <summary>
        /// The '.' in the layout joins the whole-number byte and the tenths byte, so bytes 1 and 5
        /// read "1.5" and two zero bytes read "0.0".
        /// </summary>
        public override string GetReturnData() { return ReadData("b|b|b.b"); }
    }

    /// <summary>
    /// 设置射频通信频率 "频段|信道"(频段0-8同eRF_Range，信道为该频段内的序号)
    /// </summary>
    public class Frame_0101_06 : BaseFrame
    {
        /// <summary>
        /// p1 is the band and p2 the channel within that band, each sent as one byte.
        /// </summary>
        public Frame_0101_06(byte p1, byte p2) : base(0x05, 0x06, new byte[] { p1, p2 }) { }
        public Frame_0101_06(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 读取全局设置的通信频率，应答 "频段|模式|信道,信道,..."：频段同0010_04，模式与信道同0010_06(0指定，1自动)
    /// </summary>
    public class Frame_0101_07 : BaseFrame
    {
        public Frame_0101_07() : base(0x05, 0x07) { }
        public Frame_0101_07(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            List<string> channels = new List<string>();
            // Band and mode are followed by a literal '|', so band 2 in automatic mode with no
            // channels reads "2|1|".
            string result = ReadData("b|b|");
            while (HasMore())
                channels.Add(Read('b'));
            return result + string.Join(",", channels);
        }
    }

    /// <summary>
    /// 读取蜂鸣器开关，应答 "0"关闭，"1"开启
    /// </summary>
    public class Frame_0101_30 : BaseFrame
    {
        public Frame_0101_30() : base(0x05, 0x30) { }
        public Frame_0101_30(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 设置蜂鸣器开关：无参数，每次切换开关(开启变关闭，关闭变开启)
    /// </summary>
    public class Frame_0101_31 : BaseFrame
    {
        /// <summary>
        /// The toggle sends no data and its acknowledgement does not carry the new state;
        /// Frame_0101_30 reads the resulting state.
        /// </summary>
        public Frame_0101_31() : base(0x05, 0x31) { }
        public Frame_0101_31(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 设置设备授权码(十六进制)，或 "授权码|有效期"(1-30天，255一直有效)；授权码由设备持有并核对
    /// </summary>
    public class Frame_0101_32 : BaseFrame
    {
        /// <summary>
        /// A code alone is packed with the "X" layout and no validity byte.
        /// </summary>
        public Frame_0101_32(string license) : base(0x05, 0x32, license, "X") { }
        /// <summary>
        /// The validity is appended as a second field packed as one byte, so 30 days or 255 each
        /// fit.
        /// </summary>
        public Frame_0101_32(string license, int validTime) : base(0x05, 0x32, license + "|" + validTime, "X|b") { }
        public Frame_0101_32(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 读取设备当前授权码，应答十六进制
    /// </summary>
    public class Frame_0101_33 : BaseFrame
    {
        public Frame_0101_33() : base(0x05, 0x33) { }
        public Frame_0101_33(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("X"); }
    }

    /// <summary>
    /// 写授权码序列号(十六进制)
    /// </summary>
    public class Frame_0101_34 : BaseFrame
    {
        /// <summary>
        /// The serial number is packed with the "X" layout.
        /// </summary>
        public Frame_0101_34(string param) : base(0x05, 0x34, param, "X") { }
        public Frame_0101_34(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 设置高频蓝牙开机自启动 "0"自动启动，"1"关闭自启动
    /// </summary>
    public class Frame_0101_35 : BaseFrame
    {
        /// <summary>
        /// One byte: 0 means start automatically, 1 means do not.
        /// </summary>
        public Frame_0101_35(string param) : base(0x05, 0x35, param, "b") { }
        public Frame_0101_35(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 读取高频蓝牙开机自启动，应答 "0"自动启动，"1"关闭自启动
    /// </summary>
    public class Frame_0101_36 : BaseFrame
    {
        public Frame_0101_36() : base(0x05, 0x36) { }
        public Frame_0101_36(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 关闭或开启高频蓝牙 "0"关闭，"1"开启
    /// </summary>
    public class Frame_0101_37 : BaseFrame
    {
        /// <summary>
        /// The switch is one byte; Frame_0101_38 reads the current state back.
        /// </summary>
        public Frame_0101_37(string param) : base(0x05, 0x37, param, "b") { }
        public Frame_0101_37(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 查询高频蓝牙开关，应答 "0"关闭，"1"开启
    /// </summary>
    public class Frame_0101_38 : BaseFrame
    {
        public Frame_0101_38() : base(0x05, 0x38) { }
        public Frame_0101_38(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 配置RC500 TYPE A信号参数(十六进制)
    /// </summary>
    public class Frame_0101_39 : BaseFrame
    {
        /// <summary>
        /// Each RC500 set command (0x39, 0x3B, 0x3D, 0x3F) has a matching get command one number
        /// higher, and both use the "X" layout.
        /// </summary>
        public Frame_0101_39(string param) : base(0x05, 0x39, param, "X") { }
        public Frame_0101_39(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取RC500 TYPE A信号参数，应答十六进制
    /// </summary>
    public class Frame_0101_3A : BaseFrame
    {
        public Frame_0101_3A() : base(0x05, 0x3A) { }
        public Frame_0101_3A(byte[] frame) : base(frame) { }
        /// <summary>
        /// The answer is decoded with the same "X" layout the matching set uses for its parameter.
        /// </summary>
        public override string GetReturnData() { return ReadData("X"); }
    }

    /// <summary>
    /// 配置RC500 TYPE B信号参数(十六进制)
    /// </summary>
    public class Frame_0101_3B : BaseFrame
    {
        public Frame_0101_3B(string param) : base(0x05, 0x3B, param, "X") { }
        public Frame_0101_3B(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取RC500 TYPE B信号参数，应答十六进制
    /// </summary>
    public class Frame_0101_3C : BaseFrame
    {
        public Frame_0101_3C() : base(0x05, 0x3C) { }
        public Frame_0101_3C(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("X"); }
    }

    /// <summary>
    /// 配置RC500 FELICA信号参数(十六进制)
    /// </summary>
    public class Frame_0101_3D : BaseFrame
    {
        public Frame_0101_3D(string param) : base(0x05, 0x3D, param, "X") { }
        public Frame_0101_3D(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取RC500 FELICA信号参数，应答十六进制
    /// </summary>
    public class Frame_0101_3E : BaseFrame
    {
        public Frame_0101_3E() : base(0x05, 0x3E) { }
        public Frame_0101_3E(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("X"); }
    }

    /// <summary>
    /// 配置RC500 NFC信号参数(十六进制)
    /// </summary>
    public class Frame_0101_3F : BaseFrame
    {
        public Frame_0101_3F(string param) : base(0x05, 0x3F, param, "X") { }
        public Frame_0101_3F(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取RC500 NFC信号参数，应答十六进制
    /// </summary>
    public class Frame_0101_40 : BaseFrame
    {
        public Frame_0101_40() : base(0x05, 0x40) { }
        public Frame_0101_40(byte[] frame) : base(frame) { }
        /// <summary>
        /// The NFC getter is 0x40, which follows its setter 0x3F in the same pattern.
        /// </summary>
        public override string GetReturnData() { return ReadData("X"); }
    }

    #endregion
}
