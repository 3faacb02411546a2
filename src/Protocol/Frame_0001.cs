namespace uhfreader.Protocol
{
    #region 读写器配置 (0x01)

    /// <summary>
    /// 获取读写器信息，应答 "应用软件版本|读写器名称|上电时间(秒)"，如 "V2.1.0|READER_0001|3600"
    /// </summary>
    public class Frame_0001_00 : BaseFrame
    {
        public Frame_0001_00() : base(0x01, 0x00) { }
        public Frame_0001_00(byte[] frame) : base(frame) { }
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

    #endregion
    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_02 : BaseFrame
    {
        public Frame_0001_02(string param) : base(0x01, 0x02, param, "") { }
        public Frame_0001_02(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_03 : BaseFrame
    {
        public Frame_0001_03() : base(0x01, 0x03) { }
        public Frame_0001_03(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_04 : BaseFrame
    {
        public Frame_0001_04(string param) : base(0x01, 0x04, param, "") { }
        public Frame_0001_04(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_05 : BaseFrame
    {
        public Frame_0001_05() : base(0x01, 0x05) { }
        public Frame_0001_05(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_06 : BaseFrame
    {
        public Frame_0001_06() : base(0x01, 0x06) { }
        public Frame_0001_06(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_07 : BaseFrame
    {
        public Frame_0001_07(string param) : base(0x01, 0x07, param, "") { }
        public Frame_0001_07(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_08 : BaseFrame
    {
        public Frame_0001_08() : base(0x01, 0x08) { }
        public Frame_0001_08(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_09 : BaseFrame
    {
        public Frame_0001_09(string param) : base(0x01, 0x09, param, "") { }
        public Frame_0001_09(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0A : BaseFrame
    {
        public Frame_0001_0A() : base(0x01, 0x0A) { }
        public Frame_0001_0A(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0B : BaseFrame
    {
        public Frame_0001_0B(string param) : base(0x01, 0x0B, param, "") { }
        public Frame_0001_0B(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0C : BaseFrame
    {
        public Frame_0001_0C(string param) : base(0x01, 0x0C, param, "") { }
        public Frame_0001_0C(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0D : BaseFrame
    {
        public Frame_0001_0D(string param) : base(0x01, 0x0D, param, "") { }
        public Frame_0001_0D(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0E : BaseFrame
    {
        public Frame_0001_0E() : base(0x01, 0x0E) { }
        public Frame_0001_0E(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_0F : BaseFrame
    {
        public Frame_0001_0F() : base(0x01, 0x0F) { }
        public Frame_0001_0F(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_10 : BaseFrame
    {
        public Frame_0001_10(string param) : base(0x01, 0x10, param, "") { }
        public Frame_0001_10(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_11 : BaseFrame
    {
        public Frame_0001_11() : base(0x01, 0x11) { }
        public Frame_0001_11(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_13 : BaseFrame
    {
        public Frame_0001_13(string param) : base(0x01, 0x13, param, "") { }
        public Frame_0001_13(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_14 : BaseFrame
    {
        public Frame_0001_14(string param) : base(0x01, 0x14, param, "") { }
        public Frame_0001_14(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_15 : BaseFrame
    {
        public Frame_0001_15(string param) : base(0x01, 0x15, param, "") { }
        public Frame_0001_15(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_16 : BaseFrame
    {
        public Frame_0001_16() : base(0x01, 0x16) { }
        public Frame_0001_16(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_17 : BaseFrame
    {
        public Frame_0001_17(string param) : base(0x01, 0x17, param, "") { }
        public Frame_0001_17(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_18 : BaseFrame
    {
        public Frame_0001_18() : base(0x01, 0x18) { }
        public Frame_0001_18(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_1B : BaseFrame
    {
        public Frame_0001_1B() : base(0x01, 0x1B) { }
        public Frame_0001_1B(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_1C : BaseFrame
    {
        public Frame_0001_1C() : base(0x01, 0x1C) { }
        public Frame_0001_1C(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_21 : BaseFrame
    {
        public Frame_0001_21(uint dataIndex, byte[] data) : base(0x01, 0x21) { }
        public Frame_0001_21(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_23 : BaseFrame
    {
        public Frame_0001_23(string param) : base(0x01, 0x23, param, "") { }
        public Frame_0001_23(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_24 : BaseFrame
    {
        public Frame_0001_24() : base(0x01, 0x24) { }
        public Frame_0001_24(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_2D : BaseFrame
    {
        public Frame_0001_2D(string param) : base(0x01, 0x2D, param, "") { }
        public Frame_0001_2D(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_2E : BaseFrame
    {
        public Frame_0001_2E() : base(0x01, 0x2E) { }
        public Frame_0001_2E(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_2F : BaseFrame
    {
        public Frame_0001_2F(string param) : base(0x01, 0x2F, param, "") { }
        public Frame_0001_2F(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_30 : BaseFrame
    {
        public Frame_0001_30() : base(0x01, 0x30) { }
        public Frame_0001_30(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_31 : BaseFrame
    {
        public Frame_0001_31() : base(0x01, 0x31) { }
        public Frame_0001_31(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_32 : BaseFrame
    {
        public Frame_0001_32(int index) : base(0x01, 0x32) { }
        public Frame_0001_32(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_33 : BaseFrame
    {
        public Frame_0001_33(string param) : base(0x01, 0x33, param, "") { }
        public Frame_0001_33(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_34 : BaseFrame
    {
        public Frame_0001_34() : base(0x01, 0x34) { }
        public Frame_0001_34(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_35 : BaseFrame
    {
        public Frame_0001_35(string param) : base(0x01, 0x35, param, "") { }
        public Frame_0001_35(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_36 : BaseFrame
    {
        public Frame_0001_36() : base(0x01, 0x36) { }
        public Frame_0001_36(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_37 : BaseFrame
    {
        public Frame_0001_37(int swit) : base(0x01, 0x37) { }
        public Frame_0001_37(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_38 : BaseFrame
    {
        public Frame_0001_38() : base(0x01, 0x38) { }
        public Frame_0001_38(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_48 : BaseFrame
    {
        public Frame_0001_48(string param) : base(0x01, 0x48, param, "") { }
        public Frame_0001_48(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_49 : BaseFrame
    {
        public Frame_0001_49() : base(0x01, 0x49) { }
        public Frame_0001_49(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_52 : BaseFrame
    {
        public Frame_0001_52(string param) : base(0x01, 0x52, param, "") { }
        public Frame_0001_52(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0001_53 : BaseFrame
    {
        public Frame_0001_53() : base(0x01, 0x53) { }
        public Frame_0001_53(byte[] frame) : base(frame) { }
    }
}
