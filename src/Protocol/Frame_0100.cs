/*
 * Builds firmware upgrade packets for category 0x04. The data is the packet index, packed by
 * ToBytes with layout "d", followed directly by the caller's packet bytes through LINQ Concat. The
 * answer is read back as "0|index", so the caller can match each acknowledgement to the packet it
 * sent.
 */
using System.Linq;

namespace uhfreader.Protocol
{
    #region 升级 (0x04)

    /// <summary>
    /// 应用程序升级包：包序号(4字节)，数据；应答 "0|包序号"
    /// </summary>
    public class Frame_0100_00 : BaseFrame
    {
        public Frame_0100_00(uint dataIndex, byte[] data) : base(0x04, 0x00, ToBytes("d", dataIndex.ToString()).Concat(data).ToArray()) { }
        public Frame_0100_00(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("0|d"); }
    }

    /// <summary>
    /// 基带软件升级包：包序号(4字节)，数据；应答 "0|包序号"
    /// </summary>
    public class Frame_0100_01 : BaseFrame
    {
        public Frame_0100_01(uint dataIndex, byte[] data) : base(0x04, 0x01, ToBytes("d", dataIndex.ToString()).Concat(data).ToArray()) { }
        public Frame_0100_01(byte[] frame) : base(frame) { }
        public override string GetReturnData() { return ReadData("0|d"); }
    }

    #endregion
}
