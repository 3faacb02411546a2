/*
 * Computes the frame checksum and reads two-byte big-endian values. BaseFrame uses these to check
 * received frames and to build outgoing ones.
 */
namespace uhfreader.MyHelper
{
    /// <summary>
    /// 协议帧辅助计算
    /// </summary>
    public class Helper_Protocol
    {
        /// <summary>
        /// CRC16，多项式0x8005，初值0，不反转，高字节在前
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="length">参与计算的长度(从0开始)</param>
        public static byte[] CRC16_8005(byte[] data, int length)
        {
            ushort crc = 0;
            for (int i = 0; i < length; i++)
            {
                // Each byte is XORed into the high half of the register and then shifted out
                // MSB-first over eight steps. Only the first length bytes are used.
                crc ^= (ushort)(data[i] << 8);
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x8005) : (ushort)(crc << 1);
                }
            }
            return new byte[] { (byte)(crc >> 8), (byte)crc };
        }

        /// <summary>
        /// 从index起读两字节网络字节序(高位在前)的无符号整数
        /// </summary>
        public static ushort ReverseBytesToU16(byte[] data, int index)
        {
            // Example: the bytes 0x01 0x2C at index give 300.
            return (ushort)((data[index] << 8) | data[index + 1]);
        }
    }
}
