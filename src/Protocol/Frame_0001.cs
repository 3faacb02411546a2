/*
 * Defines one class per reader-configuration command (category 0x01). Each class pairs a request
 * constructor with a byte[] constructor for the received reply. Requests get their data in one of
 * three forms: none, a parameter string converted under a layout, or bytes prepared in place.
 * After the byte[] constructor parses a reply, GetReturnData turns it into the caller's text. Set
 * commands return GetResult, and queries read a ReadData layout. Some queries then go on with Read
 * and HasMore for a tail whose length varies.
 */
using System.Linq;

namespace uhfreader.Protocol
{
    #region 读写器配置 (0x01)

    /// <summary>
    /// 获取读写器信息，应答 "应用软件版本|读写器名称|上电时间(秒)"，如 "V2.1.0|READER_0001|3600"
    /// </summary>
    public class Frame_0001_00 : BaseFrame
    {
        /// <summary>
        /// Sends no data.
        /// </summary>
        public Frame_0001_00() : base(0x01, 0x00) { }
        public Frame_0001_00(byte[] frame) : base(frame) { }
        /// <summary>
        /// The 'V' and the dots are copied as literals. Example: 00 02 01 00 00 0B, then
        /// "READER_0001", then 00 00 0E 10 gives "V2.1.0|READER_0001|3600".
        /// </summary>
        public override string GetReturnData() { return ReadData("Vb.b.b|s|d"); }
    }

    /// <summary>
    /// 获取基带软件版本，应答 "V主.次.修订"
    /// </summary>
    public class Frame_0001_01 : BaseFrame
    {
        public Frame_0001_01() : base(0x01, 0x01) { }
        public Frame_0001_01(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("Vb.b.b"); }
    }

    /// <summary>
    /// 设置串口波特率 "波特率序号"(0:9600 1:19200 2:115200 3:230400 4:460800)
    /// </summary>
    public class Frame_0001_02 : BaseFrame
    {
        /// <summary>
        /// One decimal byte. Example: "2" sends 02, and a value above 255 throws.
        /// </summary>
        public Frame_0001_02(string param) : base(0x01, 0x02, param, "b") { }
        public Frame_0001_02(byte[] frame) : base(frame) { }
        /// <summary>
        /// The reply of a set command carries only its result code.
        /// </summary>
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取串口波特率，应答 "波特率序号"
    /// </summary>
    public class Frame_0001_03 : BaseFrame
    {
        public Frame_0001_03() : base(0x01, 0x03) { }
        public Frame_0001_03(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 设置阅读器网络参数 "IP|掩码|网关"
    /// </summary>
    public class Frame_0001_04 : BaseFrame
    {
        /// <summary>
        /// Each address is parsed to 4 bytes, so the request is 12 bytes long.
        /// </summary>
        public Frame_0001_04(string param) : base(0x01, 0x04, param, "i|i|i") { }
        public Frame_0001_04(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取阅读器网络参数，应答 "IP|掩码|网关"
    /// </summary>
    public class Frame_0001_05 : BaseFrame
    {
        public Frame_0001_05() : base(0x01, 0x05) { }
        public Frame_0001_05(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("i|i|i"); }
    }

    /// <summary>
    /// 获取阅读器MAC，应答 "00:1A:2B:3C:4D:5E"
    /// </summary>
    public class Frame_0001_06 : BaseFrame
    {
        public Frame_0001_06() : base(0x01, 0x06) { }
        public Frame_0001_06(byte[] frame) : base(frame) { }
        /// <summary>
        /// The six bytes are shown as uppercase hex pairs joined by ':'.
        /// </summary>
        public override string GetReturnData() { return ReadData("m"); }
    }

    /// <summary>
    /// 设置服务器/客户端模式 "模式|1,端口&amp;2,服务器IP&amp;3,服务器端口"(0服务器，1客户端)
    /// </summary>
    public class Frame_0001_07 : BaseFrame
    {
        public Frame_0001_07(string param) : base(0x01, 0x07, param, "b;1:w&2:i&3:w") { }
        public Frame_0001_07(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取服务器/客户端模式，应答 "模式|端口|服务器IP|服务器端口"
    /// </summary>
    public class Frame_0001_08 : BaseFrame
    {
        public Frame_0001_08() : base(0x01, 0x08) { }
        public Frame_0001_08(byte[] frame) : base(frame) { }
        /// <summary>
        /// All four fields are required, and a shorter reply makes Take throw.
        /// </summary>
        public override string GetReturnData() { return ReadData("b|w|i|w"); }
    }

    /// <summary>
    /// 设置GPO电平 "GPO号,电平&amp;GPO号,电平"(GPO 1~4，电平 0低 1高)
    /// </summary>
    public class Frame_0001_09 : BaseFrame
    {
        /// <summary>
        /// The layout has only optional items. Example: "1,1&amp;3,0" gives 01 01 03 00, and GPO 5
        /// throws KeyNotFoundException.
        /// </summary>
        public Frame_0001_09(string param) : base(0x01, 0x09, param, ";1:b&2:b&3:b&4:b") { }
        public Frame_0001_09(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取GPI电平，应答 "GPI号,电平&amp;GPI号,电平"
    /// </summary>
    public class Frame_0001_0A : BaseFrame
    {
        public Frame_0001_0A() : base(0x01, 0x0A) { }
        public Frame_0001_0A(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // The first pair is required. The loop appends every remaining pair. Example: 00 01 00
            // 02 01 gives "1,0&2,1".
            string result = ReadData("b,b");
            while (HasMore())
                result += "&" + Read('b') + "," + Read('b');
            return result;
        }
    }

    /// <summary>
    /// 设置GPI触发 "GPI号|触发开始|触发指令(十六进制)|触发停止|1,延时(10ms)&amp;2,上传(0开1关)"
    /// </summary>
    public class Frame_0001_0B : BaseFrame
    {
        /// <summary>
        /// Example: "1|1|AA01|0|1,100" gives 01 01 00 02 AA 01 00 01 00 64, where the command bytes
        /// carry a length prefix.
        /// </summary>
        public Frame_0001_0B(string param) : base(0x01, 0x0B, param, "b|b|X|b;1:w&2:b") { }
        public Frame_0001_0B(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取GPI触发 "GPI号"，应答 "触发开始|触发指令|触发停止|延时|上传"；未设上传时无最后一项
    /// </summary>
    public class Frame_0001_0C : BaseFrame
    {
        public Frame_0001_0C(string param) : base(0x01, 0x0C, param, "b") { }
        public Frame_0001_0C(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // The first four fields are always read. The upload byte is added only when bytes
            // remain after them.
            string result = ReadData("b|X|b|w");
            if (HasMore())
                result += "|" + Read('b');
            return result;
        }
    }

    /// <summary>
    /// 设置韦根 "开关|格式|输出内容|1,输出地址"
    /// </summary>
    public class Frame_0001_0D : BaseFrame
    {
        /// <summary>
        /// The output address is optional item 1 and is left out when not given.
        /// </summary>
        public Frame_0001_0D(string param) : base(0x01, 0x0D, param, "b|b|b;1:b") { }
        public Frame_0001_0D(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取韦根，应答 "开关|格式|输出内容"
    /// </summary>
    public class Frame_0001_0E : BaseFrame
    {
        public Frame_0001_0E() : base(0x01, 0x0E) { }
        public Frame_0001_0E(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b|b|b"); }
    }

    /// <summary>
    /// 重启读写器，无应答 (no reply: the reader restarts and drops the connection)
    /// </summary>
    public class Frame_0001_0F : BaseFrame
    {
        public Frame_0001_0F() : base(0x01, 0x0F) { }
        /// <summary>
        /// GetReturnData is not overridden here, so any reply is shown as hex.
        /// </summary>
        public Frame_0001_0F(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// 设置读写器时间 "秒.毫秒"
    /// </summary>
    public class Frame_0001_10 : BaseFrame
    {
        /// <summary>
        /// Example: "3600.250" gives 8 bytes, the seconds followed by the microseconds.
        /// </summary>
        public Frame_0001_10(string param) : base(0x01, 0x10, param, "t") { }
        public Frame_0001_10(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取读写器时间，应答 "秒.毫秒"
    /// </summary>
    public class Frame_0001_11 : BaseFrame
    {
        public Frame_0001_11() : base(0x01, 0x11) { }
        public Frame_0001_11(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("t"); }
    }

    /// <summary>
    /// 设置阅读器MAC "00:1A:2B:3C:4D:5E"
    /// </summary>
    public class Frame_0001_13 : BaseFrame
    {
        public Frame_0001_13(string param) : base(0x01, 0x13, param, "m") { }
        public Frame_0001_13(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 恢复出厂设置 "5AA5A55A"(十六进制确认值)
    /// </summary>
    public class Frame_0001_14 : BaseFrame
    {
        /// <summary>
        /// The hex is sent as its bytes with no length prefix.
        /// </summary>
        public Frame_0001_14(string param) : base(0x01, 0x14, param, "x") { }
        public Frame_0001_14(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 设置485地址 "地址"(0~65535)
    /// Address as one 2-byte decimal value.
    /// </summary>
    public class Frame_0001_15 : BaseFrame
    {
        /// <summary>
        /// Two bytes, high first, so values must be 0–65535.
        /// </summary>
        public Frame_0001_15(string param) : base(0x01, 0x15, param, "w") { }
        public Frame_0001_15(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取485地址，应答 "地址"
    /// </summary>
    public class Frame_0001_16 : BaseFrame
    {
        public Frame_0001_16() : base(0x01, 0x16) { }
        public Frame_0001_16(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("w"); }
    }

    /// <summary>
    /// 设置断点上传开关 "开关"(0关 1开)
    /// </summary>
    public class Frame_0001_17 : BaseFrame
    {
        public Frame_0001_17(string param) : base(0x01, 0x17, param, "b") { }
        public Frame_0001_17(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取断点上传开关，应答 "开关"
    /// </summary>
    public class Frame_0001_18 : BaseFrame
    {
        public Frame_0001_18() : base(0x01, 0x18) { }
        public Frame_0001_18(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 上传断点缓存标签，应答 "状态"(0已上传 1无缓存 2上传完毕)
    /// </summary>
    public class Frame_0001_1B : BaseFrame
    {
        public Frame_0001_1B() : base(0x01, 0x1B) { }
        public Frame_0001_1B(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 清除断点缓存
    /// </summary>
    public class Frame_0001_1C : BaseFrame
    {
        public Frame_0001_1C() : base(0x01, 0x1C) { }
        public Frame_0001_1C(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 加载白名单：偏移(4字节)，数据；应答 "0|偏移"
    /// </summary>
    public class Frame_0001_21 : BaseFrame
    {
        /// <summary>
        /// The offset goes in as 4 bytes, high first, followed by the chunk. Example: offset 1024
        /// gives 00 00 04 00.
        /// </summary>
        public Frame_0001_21(uint dataIndex, byte[] data) : base(0x01, 0x21, ToBytes("d", dataIndex.ToString()).Concat(data).ToArray()) { }
        public Frame_0001_21(byte[] frame) : base(frame) { }
        /// <summary>
        /// The leading '0' is a literal, so the reply reads "0|1024".
        /// </summary>
        public override string GetReturnData() { return ReadData("0|d"); }
    }

    /// <summary>
    /// 设置白名单策略 "策略"
    /// The action as one decimal byte, kept by the reader as given.
    /// </summary>
    public class Frame_0001_23 : BaseFrame
    {
        public Frame_0001_23(string param) : base(0x01, 0x23, param, "b") { }
        public Frame_0001_23(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取白名单策略，应答 "策略"
    /// </summary>
    public class Frame_0001_24 : BaseFrame
    {
        public Frame_0001_24() : base(0x01, 0x24) { }
        public Frame_0001_24(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 设置自检 "开关|自检工具IP"，关闭时只有 "0"
    /// </summary>
    public class Frame_0001_2D : BaseFrame
    {
        /// <summary>
        /// "0" alone writes one byte, because BuildData leaves out mandatory fields that are not
        /// given.
        /// </summary>
        public Frame_0001_2D(string param) : base(0x01, 0x2D, param, "b|i") { }
        public Frame_0001_2D(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取自检，应答 "开关|自检工具IP"
    /// </summary>
    public class Frame_0001_2E : BaseFrame
    {
        public Frame_0001_2E() : base(0x01, 0x2E) { }
        public Frame_0001_2E(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b|i"); }
    }

    /// <summary>
    /// 设置DHCP "开关"(0关 1开)
    /// </summary>
    public class Frame_0001_2F : BaseFrame
    {
        public Frame_0001_2F(string param) : base(0x01, 0x2F, param, "b") { }
        public Frame_0001_2F(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取DHCP，应答 "开关"
    /// </summary>
    public class Frame_0001_30 : BaseFrame
    {
        public Frame_0001_30() : base(0x01, 0x30) { }
        public Frame_0001_30(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 开始搜索WiFi
    /// </summary>
    public class Frame_0001_31 : BaseFrame
    {
        public Frame_0001_31() : base(0x01, 0x31) { }
        public Frame_0001_31(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取WiFi列表第index页，应答 "页号(8位十六进制，第0页总是00000000，其后的末页FFFFFFFF)"+文字；没有该页时为 "结果码|失败文字"
    /// </summary>
    public class Frame_0001_32 : BaseFrame
    {
        /// <summary>
        /// The page index goes out as 4 bytes. A negative index makes uint.Parse throw
        /// OverflowException.
        /// </summary>
        public Frame_0001_32(int index) : base(0x01, 0x32, ToBytes("d", index.ToString())) { }
        public Frame_0001_32(byte[] frame) : base(frame) { }
        /// <summary>
        /// The 4 page bytes become 8 hex digits, and the text follows them directly with no
        /// separator between.
        /// </summary>
        public override string GetReturnData() { return ReadData("x4s"); }
    }

    /// <summary>
    /// 连接WiFi "名称|1,密码&amp;2,认证方式&amp;3,加密算法"
    /// Name and password as text, authentication and encryption as decimal bytes.
    /// </summary>
    public class Frame_0001_33 : BaseFrame
    {
        /// <summary>
        /// Text fields carry a 2-byte length. Example: "Office|1,pass" gives 00 06 "Office" 01 00
        /// 04 "pass".
        /// </summary>
        public Frame_0001_33(string param) : base(0x01, 0x33, param, "s;1:s&2:b&3:b") { }
        public Frame_0001_33(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取WiFi连接信息，应答 "连接状态|名称"(0未连接 1已连接)
    /// State as a decimal byte, then the name of the network joined (empty when none).
    /// </summary>
    public class Frame_0001_34 : BaseFrame
    {
        public Frame_0001_34() : base(0x01, 0x34) { }
        public Frame_0001_34(byte[] frame) : base(frame) { }
        /// <summary>
        /// The name is read with its 2-byte length, and a length of 0 gives an empty name.
        /// </summary>
        public override string GetReturnData() { return ReadData("b|s"); }
    }

    /// <summary>
    /// 设置WiFi IP "IP|掩码|网关"
    /// </summary>
    public class Frame_0001_35 : BaseFrame
    {
        public Frame_0001_35(string param) : base(0x01, 0x35, param, "i|i|i") { }
        public Frame_0001_35(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取WiFi IP，应答 "IP|掩码|网关"
    /// </summary>
    public class Frame_0001_36 : BaseFrame
    {
        public Frame_0001_36() : base(0x01, 0x36) { }
        public Frame_0001_36(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("i|i|i"); }
    }

    /// <summary>
    /// 打开/关闭WiFi(0关 1开)
    /// </summary>
    public class Frame_0001_37 : BaseFrame
    {
        /// <summary>
        /// The value becomes one byte and must be 0–255.
        /// </summary>
        public Frame_0001_37(int swit) : base(0x01, 0x37, ToBytes("b", swit.ToString())) { }
        public Frame_0001_37(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取WiFi开关，应答 "开关"
    /// </summary>
    public class Frame_0001_38 : BaseFrame
    {
        public Frame_0001_38() : base(0x01, 0x38) { }
        public Frame_0001_38(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("b"); }
    }

    /// <summary>
    /// 设置心跳延时 "秒"(0关闭)
    /// The heartbeat interval in seconds as one 2-byte decimal value; 0 turns it off.
    /// </summary>
    public class Frame_0001_48 : BaseFrame
    {
        /// <summary>
        /// Two bytes, high first.
        /// </summary>
        public Frame_0001_48(string param) : base(0x01, 0x48, param, "w") { }
        public Frame_0001_48(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取心跳延时，应答 "秒"
    /// </summary>
    public class Frame_0001_49 : BaseFrame
    {
        public Frame_0001_49() : base(0x01, 0x49) { }
        public Frame_0001_49(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("w"); }
    }

    /// <summary>
    /// 设置数据输出格式 "开关|输出格式|数据类型|开始数据|00|00|结束数据"，开始、结束数据为十六进制，前带2字节长度
    /// </summary>
    public class Frame_0001_52 : BaseFrame
    {
        /// <summary>
        /// The 'x' fields are copied as given, so the start and end data must include their own
        /// 2-byte length, for example "00020D0A".
        /// </summary>
        public Frame_0001_52(string param) : base(0x01, 0x52, param, "b|b|b|x|x|x|x") { }
        public Frame_0001_52(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 获取数据输出格式，应答与设置同式 "开关|输出格式|数据类型|开始数据|00|00|结束数据"
    /// </summary>
    public class Frame_0001_53 : BaseFrame
    {
        public Frame_0001_53() : base(0x01, 0x53) { }
        public Frame_0001_53(byte[] frame) : base(frame) { }
        public override string GetReturnData()
        {
            // The trailing '|' is copied, so the start marker follows it directly.
            string result = ReadData("b|b|b|");
            // When nothing follows the three bytes, only those fields are returned. Otherwise it
            // reads the start marker, two single bytes and the end marker.
            return HasMore() ? result + Marker() + "|" + Read('x', 1) + "|" + Read('x', 1) + "|" + Marker() : result;
        }

        private string Marker()
        {
            // The length is read as 4 hex digits and converted base 16 to give the byte count.
            // Example: 00 02 0D 0A gives "00020D0A".
            string length = Read('x', 2);
            return length + Read('x', System.Convert.ToInt32(length, 16));
        }
    }

    #endregion
}
