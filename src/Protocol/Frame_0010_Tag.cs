namespace uhfreader.Protocol
{
    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_10 : BaseFrame
    {
        public Frame_0010_10(string param) : base(0x02, 0x10, param, "") { }
        public Frame_0010_10(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_11 : BaseFrame
    {
        public Frame_0010_11(string param) : base(0x02, 0x11, param, "") { }
        public Frame_0010_11(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_12 : BaseFrame
    {
        public Frame_0010_12(string param) : base(0x02, 0x12, param, "") { }
        public Frame_0010_12(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_13 : BaseFrame
    {
        public Frame_0010_13(string param) : base(0x02, 0x13, param, "") { }
        public Frame_0010_13(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_14 : BaseFrame
    {
        public Frame_0010_14(string param) : base(0x02, 0x14, param, "") { }
        public Frame_0010_14(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_20 : BaseFrame
    {
        public Frame_0010_20(string param) : base(0x02, 0x20, param, "") { }
        public Frame_0010_20(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_40 : BaseFrame
    {
        public Frame_0010_40(string param) : base(0x02, 0x40, param, "") { }
        public Frame_0010_40(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_41 : BaseFrame
    {
        public Frame_0010_41(string param) : base(0x02, 0x41, param, "") { }
        public Frame_0010_41(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_42 : BaseFrame
    {
        public Frame_0010_42(string param) : base(0x02, 0x42, param, "") { }
        public Frame_0010_42(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_43 : BaseFrame
    {
        public Frame_0010_43(string param) : base(0x02, 0x43, param, "") { }
        public Frame_0010_43(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_50 : BaseFrame
    {
        public Frame_0010_50(string param) : base(0x02, 0x50, param, "") { }
        public Frame_0010_50(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_51 : BaseFrame
    {
        public Frame_0010_51(string param) : base(0x02, 0x51, param, "") { }
        public Frame_0010_51(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_52 : BaseFrame
    {
        public Frame_0010_52(string param) : base(0x02, 0x52, param, "") { }
        public Frame_0010_52(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_53 : BaseFrame
    {
        public Frame_0010_53(string param) : base(0x02, 0x53, param, "") { }
        public Frame_0010_53(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0010_FF : BaseFrame
    {
        public Frame_0010_FF() : base(0x02, 0xFF) { }
        public Frame_0010_FF(byte[] frame) : base(frame) { }
    }
}
