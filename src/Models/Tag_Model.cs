/*
 * Turns the data of a tag-upload frame into a Tag_Model. The frame's MID picks the fixed leading
 * layout, then a loop reads optional items until the data ends. Each item consumes exactly its own
 * bytes, so the index lands on the next item id.
 */
using System;
using uhfreader.MyHelper;
using uhfreader.Protocol;

namespace uhfreader.Models
{
    /// <summary>
    /// 读写器上传的标签。
    /// 6C(0x00)与GB(0x04)标签数据：EPC(2字节长度+数据)，PC(2字节)，天线号(1字节)，再跟可选项；
    /// 6B(0x02)标签数据：TID(2字节长度+数据)，天线号(1字节)，再跟可选项。
    /// 可选项为1字节PID加值：1 RSSI(1字节)，2 TID，3 用户区，4 保留区，9 EPC区，11 G2V2认证应答
    /// (均为2字节长度+数据)，8 温度(2字节有符号数，单位0.01℃)。
    /// </summary>
    public class Tag_Model
    {
        /// <summary>
        /// 连接ID
        /// </summary>
        public string ReaderName { get; set; }

        /// <summary>
        /// 标签类型："6C"，"6B"，"GB"
        /// </summary>
        public string Protocol { get; set; }

        public string EPC { get; set; }

        public string PC { get; set; }

        public string TID { get; set; }

        public string UserData { get; set; }

        public string ReserveData { get; set; }

        /// <summary>
        /// 按读取窗口读到的EPC区数据
        /// </summary>
        public string EpcData { get; set; }

        /// <summary>
        /// G2V2 Authenticate的标签应答
        /// </summary>
        public string G2V2Response { get; set; }

        /// <summary>
        /// 温度(℃)，读温度标签时有值
        /// </summary>
        public string Temperature { get; set; }

        /// <summary>
        /// 天线号(1-24)
        /// </summary>
        public int ANT_NUM { get; set; }

        public int RSSI { get; set; }

        public Tag_Model()
        {
            // Every string starts empty, so fields the frame does not carry read as "" rather than
            // null.
            ReaderName = Protocol = EPC = PC = TID = UserData = ReserveData = EpcData = G2V2Response = Temperature = "";
        }

        /// <summary>
        /// 由上传帧解析
        /// </summary>
        public Tag_Model(string readerName, BaseFrame frame) : this()
        {
            ReaderName = readerName;
            byte[] data = frame._Data;
            int index = 0;
            if (frame._MID == 0x02)
            {
                Protocol = "6B";
                TID = ReadHex(data, ref index);
            }
            else
            {
                Protocol = frame._MID == 0x04 ? "GB" : "6C";
                EPC = ReadHex(data, ref index);
                // PC has no length prefix: it is always the two bytes right after the EPC.
                PC = MyString.ByteToString(new byte[] { data[index], data[index + 1] });
                index += 2;
            }
            // The antenna byte follows the 6B TID or the 6C/GB PC in both layouts.
            ANT_NUM = data[index++];

            while (index < data.Length)
            {
                byte pid = data[index++];
                switch (pid)
                {
                    case 1:
                        RSSI = data[index++];
                        break;
                    case 2:
                        TID = ReadHex(data, ref index);
                        break;
                    case 3:
                        UserData = ReadHex(data, ref index);
                        break;
                    case 4:
                        ReserveData = ReadHex(data, ref index);
                        break;
                    case 8:
                        // The cast to short makes values above 0x7FFF negative: 2500 gives
                        // "25.00", while 0xFF38 gives -200 and "-2.00".
                        Temperature = ((short)Helper_Protocol.ReverseBytesToU16(data, index) / 100.0).ToString("F2");
                        index += 2;
                        break;
                    case 9:
                        EpcData = ReadHex(data, ref index);
                        break;
                    case 11:
                        G2V2Response = ReadHex(data, ref index);
                        break;
                    default:
                        // An unknown id stops the parse with an exception, because its length
                        // cannot be known and the index could not be advanced.
                        throw new Exception("Unknown tag item " + pid);
                }
            }
        }

        /// <summary>
        /// Reads a two-byte length at index, copies that many following bytes out as hex text, and
        /// moves index past both; a length of 12 advances index by 14. Data shorter than the length
        /// makes Array.Copy throw.
        /// </summary>
        private static string ReadHex(byte[] data, ref int index)
        {
            int len = Helper_Protocol.ReverseBytesToU16(data, index);
            byte[] value = new byte[len];
            Array.Copy(data, index + 2, value, 0, len);
            index += 2 + len;
            return MyString.ByteToString(value);
        }
    }
}
