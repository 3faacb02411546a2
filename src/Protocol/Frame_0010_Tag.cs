/*
 * Builds request frames for tag commands in category 0x02: 6C tags (0x10-0x14, 0x20), 6B tags
 * (0x40-0x43), GB tags (0x50-0x53), and 0xFF to stop the current command. Each request passes the
 * caller's '|'-separated text with a layout string. The part before ';' gives the fixed fields in
 * order, and the part after lists the optional numbered entries, all packed with the "x" layout.
 * All but two commands only acknowledge, so GetReturnData returns GetResult; only 0x14 and 0x43
 * decode a value from the answer.
 */
namespace uhfreader.Protocol
{
    #region 6C标签 (0x02 0x10-0x20)

    /// <summary>
    /// 读6C标签 "天线|读卡类型(0单次,1连续)|PID,值&amp;..."，可选项(十六进制)：1 匹配(区(1) 位地址(2) 位长度(1) 数据)，
    /// 2 TID(方式(1) 字数(1))，3 用户区、4 保留区、9 EPC区(起始字(2) 字数(1))，5 访问密码(4)，
    /// 7 RFMicron温度，8 EM4325温度，10 扩展天线(2)，11 G2V2认证(CSI(1) 位数(2) 消息)。
    /// 应答 "0|OK"，标签与读卡结束随后主动上传。
    /// </summary>
    public class Frame_0010_10 : BaseFrame
    {
        /// <summary>
        /// Antenna and read type are single bytes; optional entries 1-5 and 7-11 follow, with no
        /// entry 6. "1|0|2,0006" reads once on antenna 1 with the TID entry set to bytes 00 06.
        /// </summary>
        public Frame_0010_10(string param) : base(0x02, 0x10, param, "b|b;1:x&2:x&3:x&4:x&5:x&7:x&8:x&9:x&10:x&11:x") { }
        public Frame_0010_10(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 写6C标签 "天线|区(0保留,1 EPC,2 TID,3用户)|起始字(十六进制2字节)|数据(十六进制，按字)|1,匹配&amp;2,访问密码&amp;4,扩展天线"，
    /// 应答 "0|OK"
    /// </summary>
    public class Frame_0010_11 : BaseFrame
    {
        /// <summary>
        /// Antenna and area are bytes, the start word uses the "x" layout and the data the "X"
        /// layout, then optional entries 1, 2 and 4.
        /// </summary>
        public Frame_0010_11(string param) : base(0x02, 0x11, param, "b|b|x|X;1:x&2:x&4:x") { }
        public Frame_0010_11(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 锁6C标签 "天线|区(eLockArea)|方式(eLockType)|1,匹配&amp;2,访问密码&amp;3,扩展天线"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_12 : BaseFrame
    {
        /// <summary>
        /// Area and lock type are single bytes after the antenna; entries 1-3 are optional.
        /// </summary>
        public Frame_0010_12(string param) : base(0x02, 0x12, param, "b|b|b;1:x&2:x&3:x") { }
        public Frame_0010_12(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 销毁6C标签 "天线|销毁密码|1,匹配&amp;3,扩展天线"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_13 : BaseFrame
    {
        /// <summary>
        /// Only the antenna and the kill password are fixed; the password uses the "x" layout.
        /// </summary>
        public Frame_0010_13(string param) : base(0x02, 0x13, param, "b|x;1:x&3:x") { }
        public Frame_0010_13(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// QT指令 "天线|0读/1写|1,匹配&amp;2,访问密码&amp;3,QT控制字(2字节)"；读的应答为QT控制字(十六进制，如 "C000")，写的应答 "0|OK"
    /// </summary>
    public class Frame_0010_14 : BaseFrame
    {
        public Frame_0010_14(string param) : base(0x02, 0x14, param, "b|b;1:x&2:x&3:x") { }
        public Frame_0010_14(byte[] frame) : base(frame) { }
        /// <summary>
        /// An answer carrying exactly three data bytes is taken as a QT read and decoded as two hex
        /// bytes. Any other length, including the write acknowledgement and failures, goes through
        /// GetResult.
        /// </summary>
        public override string GetReturnData() { return _Data.Length == 3 ? ReadData("x2") : GetResult(); }
    }

    /// <summary>
    /// G2V2 Untraceable "天线|3,参数(2字节)|1,匹配&amp;2,访问密码"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_20 : BaseFrame
    {
        /// <summary>
        /// Only the antenna is a fixed field; the two-byte parameter travels as entry 3, alongside
        /// optional entries 1 and 2.
        /// </summary>
        public Frame_0010_20(string param) : base(0x02, 0x20, param, "b;1:x&2:x&3:x") { }
        public Frame_0010_20(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    #endregion

    #region 6B标签 (0x02 0x40-0x43)

    /// <summary>
    /// 读6B标签 "天线|读卡类型|内容(0 TID,1 TID和用户区,2 用户区)|1,起始字节(1)长度(1)&amp;2,匹配TID(8字节)"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_40 : BaseFrame
    {
        /// <summary>
        /// Antenna, read type and content are single bytes; entry 1 holds start byte and length,
        /// and entry 2 holds the TID to match.
        /// </summary>
        public Frame_0010_40(string param) : base(0x02, 0x40, param, "b|b|b;1:x&2:x") { }
        public Frame_0010_40(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 写6B标签 "天线|TID(8字节)|起始字节(十六进制1字节)|数据"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_41 : BaseFrame
    {
        /// <summary>
        /// The TID and the start byte use the "x" layout, and the data uses the "X" layout.
        /// </summary>
        public Frame_0010_41(string param) : base(0x02, 0x41, param, "b|x|x|X") { }
        public Frame_0010_41(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 锁6B标签的一个字节 "天线|TID|字节地址"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_42 : BaseFrame
    {
        /// <summary>
        /// Unlike the start byte in Frame_0010_41, the byte address here is packed with the "b"
        /// layout.
        /// </summary>
        public Frame_0010_42(string param) : base(0x02, 0x42, param, "b|x|b") { }
        public Frame_0010_42(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 查询6B标签一个字节的锁定状态 "天线|TID|字节地址"，应答 "0|状态"(0未锁,1已锁)
    /// </summary>
    public class Frame_0010_43 : BaseFrame
    {
        public Frame_0010_43(string param) : base(0x02, 0x43, param, "b|x|b") { }
        public Frame_0010_43(byte[] frame) : base(frame) { }
        /// <summary>
        /// The literal "0" in the layout precedes the state byte, giving "0|0" or "0|1".
        /// </summary>
        public override string GetReturnData() { return ReadData("0|b"); }
    }

    #endregion

    #region GB标签 (0x02 0x50-0x53)

    /// <summary>
    /// 读GB标签 "天线|读卡类型|1,匹配&amp;2,TID&amp;3,用户区&amp;5,访问密码"，可选项同Frame_0010_10，应答 "0|OK"
    /// </summary>
    public class Frame_0010_50 : BaseFrame
    {
        /// <summary>
        /// Of the 6C read entries, only 1, 2, 3 and 5 are accepted here.
        /// </summary>
        public Frame_0010_50(string param) : base(0x02, 0x50, param, "b|b;1:x&2:x&3:x&5:x") { }
        public Frame_0010_50(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 写GB标签 "天线|区(0标签信息,16编码,32安全,48+子区 用户)|起始字(十六进制2字节)|数据|1,匹配&amp;2,访问密码"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_51 : BaseFrame
    {
        /// <summary>
        /// Same field layout as Frame_0010_11, but with optional entries 1 and 2 only.
        /// </summary>
        public Frame_0010_51(string param) : base(0x02, 0x51, param, "b|b|x|X;1:x&2:x") { }
        public Frame_0010_51(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 锁GB标签 "天线|区(eLockAreaGB)|方式(eLockTypeGB)|1,匹配&amp;2,访问密码"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_52 : BaseFrame
    {
        /// <summary>
        /// Same layout as Frame_0010_12 without the extension-antenna entry.
        /// </summary>
        public Frame_0010_52(string param) : base(0x02, 0x52, param, "b|b|b;1:x&2:x") { }
        public Frame_0010_52(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    /// <summary>
    /// 销毁GB标签 "天线|销毁密码|1,匹配"，应答 "0|OK"
    /// </summary>
    public class Frame_0010_53 : BaseFrame
    {
        /// <summary>
        /// Like Frame_0010_13, but only entry 1 may follow the password.
        /// </summary>
        public Frame_0010_53(string param) : base(0x02, 0x53, param, "b|x;1:x") { }
        public Frame_0010_53(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    #endregion

    /// <summary>
    /// 停止当前指令(结束连续读卡)，应答 "0|OK"
    /// </summary>
    public class Frame_0010_FF : BaseFrame
    {
        /// <summary>
        /// The stop request carries no data.
        /// </summary>
        public Frame_0010_FF() : base(0x02, 0xFF) { }
        public Frame_0010_FF(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }
}
