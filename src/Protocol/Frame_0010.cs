namespace uhfreader.Protocol
{
    #region RFID配置 (0x02)

    /// <summary>
    /// 扩展Hub包(十六进制：地址，命令，数据)，只发送不等待应答
    /// </summary>
    public class Frame_0010_54 : BaseFrame
    {
        public Frame_0010_54(string param) : base(0x02, 0x54, param, "x") { }
        public Frame_0010_54(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return GetResult(); }
    }

    #endregion
    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_00 : BaseFrame
    {
        public Frame_0010_00() : base(0x02, 0x00) { }
        public Frame_0010_00(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_01 : BaseFrame
    {
        public Frame_0010_01(string param) : base(0x02, 0x01, param, "") { }
        public Frame_0010_01(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_02 : BaseFrame
    {
        public Frame_0010_02() : base(0x02, 0x02) { }
        public Frame_0010_02(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_03 : BaseFrame
    {
        public Frame_0010_03(string param) : base(0x02, 0x03, param, "") { }
        public Frame_0010_03(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_04 : BaseFrame
    {
        public Frame_0010_04() : base(0x02, 0x04) { }
        public Frame_0010_04(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_05 : BaseFrame
    {
        public Frame_0010_05(string param) : base(0x02, 0x05, param, "") { }
        public Frame_0010_05(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_06 : BaseFrame
    {
        public Frame_0010_06() : base(0x02, 0x06) { }
        public Frame_0010_06(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_07 : BaseFrame
    {
        public Frame_0010_07(string param) : base(0x02, 0x07, param, "") { }
        public Frame_0010_07(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_08 : BaseFrame
    {
        public Frame_0010_08() : base(0x02, 0x08) { }
        public Frame_0010_08(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_09 : BaseFrame
    {
        public Frame_0010_09(string param) : base(0x02, 0x09, param, "") { }
        public Frame_0010_09(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_0A : BaseFrame
    {
        public Frame_0010_0A() : base(0x02, 0x0A) { }
        public Frame_0010_0A(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_0B : BaseFrame
    {
        public Frame_0010_0B(string param) : base(0x02, 0x0B, param, "") { }
        public Frame_0010_0B(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_0C : BaseFrame
    {
        public Frame_0010_0C() : base(0x02, 0x0C) { }
        public Frame_0010_0C(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_0D : BaseFrame
    {
        public Frame_0010_0D(string param) : base(0x02, 0x0D, param, "") { }
        public Frame_0010_0D(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_0E : BaseFrame
    {
        public Frame_0010_0E() : base(0x02, 0x0E) { }
        public Frame_0010_0E(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_55 : BaseFrame
    {
        public Frame_0010_55(string param) : base(0x02, 0x55, param, "") { }
        public Frame_0010_55(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_56 : BaseFrame
    {
        public Frame_0010_56() : base(0x02, 0x56) { }
        public Frame_0010_56(byte[] frame) : base(frame) { }
    }
}
