namespace uhfreader.Protocol
{
    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_00 : BaseFrame
    {
        public Frame_0101_00(string param) : base(0x05, 0x00, param, "") { }
        public Frame_0101_00(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_01 : BaseFrame
    {
        public Frame_0101_01(sbyte ant, byte mode) : base(0x05, 0x01) { }
        public Frame_0101_01(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_02 : BaseFrame
    {
        public Frame_0101_02() : base(0x05, 0x02) { }
        public Frame_0101_02(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_03 : BaseFrame
    {
        public Frame_0101_03(byte p1, byte p2, byte p3, byte p4) : base(0x05, 0x03) { }
        public Frame_0101_03(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_04 : BaseFrame
    {
        public Frame_0101_04(byte p1, byte p2) : base(0x05, 0x04) { }
        public Frame_0101_04(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_05 : BaseFrame
    {
        public Frame_0101_05() : base(0x05, 0x05) { }
        public Frame_0101_05(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_06 : BaseFrame
    {
        public Frame_0101_06(byte p1, byte p2) : base(0x05, 0x06) { }
        public Frame_0101_06(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_07 : BaseFrame
    {
        public Frame_0101_07() : base(0x05, 0x07) { }
        public Frame_0101_07(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_30 : BaseFrame
    {
        public Frame_0101_30() : base(0x05, 0x30) { }
        public Frame_0101_30(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_31 : BaseFrame
    {
        public Frame_0101_31() : base(0x05, 0x31) { }
        public Frame_0101_31(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_32 : BaseFrame
    {
        public Frame_0101_32(string license) : base(0x05, 0x32) { }
        public Frame_0101_32(string license, int validTime) : base(0x05, 0x32) { }
        public Frame_0101_32(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_33 : BaseFrame
    {
        public Frame_0101_33() : base(0x05, 0x33) { }
        public Frame_0101_33(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_34 : BaseFrame
    {
        public Frame_0101_34(string param) : base(0x05, 0x34, param, "") { }
        public Frame_0101_34(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_35 : BaseFrame
    {
        public Frame_0101_35(string param) : base(0x05, 0x35, param, "") { }
        public Frame_0101_35(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_36 : BaseFrame
    {
        public Frame_0101_36() : base(0x05, 0x36) { }
        public Frame_0101_36(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_37 : BaseFrame
    {
        public Frame_0101_37(string param) : base(0x05, 0x37, param, "") { }
        public Frame_0101_37(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_38 : BaseFrame
    {
        public Frame_0101_38() : base(0x05, 0x38) { }
        public Frame_0101_38(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_39 : BaseFrame
    {
        public Frame_0101_39(string param) : base(0x05, 0x39, param, "") { }
        public Frame_0101_39(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3A : BaseFrame
    {
        public Frame_0101_3A() : base(0x05, 0x3A) { }
        public Frame_0101_3A(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3B : BaseFrame
    {
        public Frame_0101_3B(string param) : base(0x05, 0x3B, param, "") { }
        public Frame_0101_3B(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3C : BaseFrame
    {
        public Frame_0101_3C() : base(0x05, 0x3C) { }
        public Frame_0101_3C(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3D : BaseFrame
    {
        public Frame_0101_3D(string param) : base(0x05, 0x3D, param, "") { }
        public Frame_0101_3D(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3E : BaseFrame
    {
        public Frame_0101_3E() : base(0x05, 0x3E) { }
        public Frame_0101_3E(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_3F : BaseFrame
    {
        public Frame_0101_3F(string param) : base(0x05, 0x3F, param, "") { }
        public Frame_0101_3F(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0101_40 : BaseFrame
    {
        public Frame_0101_40() : base(0x05, 0x40) { }
        public Frame_0101_40(byte[] frame) : base(frame) { }
    }
}
