namespace uhfreader.Protocol
{
    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0100_00 : BaseFrame
    {
        public Frame_0100_00(uint dataIndex, byte[] data) : base(0x04, 0x00) { }
        public Frame_0100_00(byte[] frame) : base(frame) { }
    }

    /// <summary>
    /// TODO
    /// </summary>
    public class Frame_0100_01 : BaseFrame
    {
        public Frame_0100_01(uint dataIndex, byte[] data) : base(0x04, 0x01) { }
        public Frame_0100_01(byte[] frame) : base(frame) { }
    }
}
