/*
 * Parses two kinds of station upload payloads into string properties. Business_EventUpLoad reads a
 * fixed 17-byte header: one event-type byte, an 8-byte timestamp, and two 4-byte counters. Then
 * come optional fields, each opened by a type byte 0 to 5 and read only in that order.
 * Business_OrderOutPutTID reads a result byte and, on success, a length-prefixed TID. Four-byte
 * integers are read big-endian through GetS32ByBytes, and two-byte lengths through
 * Helper_Protocol.ReverseBytesToU16. Any parse failure is rethrown as a plain Exception whose
 * message carries the payload hex, and fields that are absent keep their defaults.
 */
using System;
using System.Linq;
using uhfreader.MyHelper;



namespace uhfreader.Models
{
    /// <summary>
    /// 模腔工位事件
    /// </summary>
    public class Business_EventUpLoad
    {
        /// <summary>
        /// 当前事件
        /// </summary>
        byte _EventType;
        public byte EventType
        {
            get { return _EventType; }
            set { _EventType = value; }
        }

        /// <summary>
        /// 时间-UTC秒级+当前事件在UTC一秒内的毫秒级
        /// </summary>
        string _Utc = "";
        public string UTC
        {
            get { return _Utc; }
            set { _Utc = value; }
        }

        /// <summary>
        /// 当前事件编号
        /// </summary>
        string _CurrentEventCount = "";
        public string CurrentEventCount
        {
            get { return _CurrentEventCount; }
            set { _CurrentEventCount = value; }
        }

        /// <summary>
        /// 事件总编号
        /// </summary>
        string _EventTotalCount = "";
        public string EventTotalCount
        {
            get { return _EventTotalCount; }
            set { _EventTotalCount = value; }
        }

        
        /// <summary>
        /// 模腔计数值
        /// </summary>
        string _MouldCount = "";
        public string MouldCount
        {
            get { return _MouldCount; }
            set { _MouldCount = value; }
        }

        /// <summary>
        /// 模具标签
        /// </summary>
        string _MouldTID1 = "";
        public string MouldTID1
        {
            get { return _MouldTID1; }
            set { _MouldTID1 = value; }
        }

        /// <summary>
        /// 成品编码
        /// </summary>
        string _PlasticNo1 = "";
        public string PlasticNo1
        {
            get { return _PlasticNo1; }
            set { _PlasticNo1 = value; }
        }

        /// <summary>
        /// 模具材料
        /// </summary>
        string _MouldTID2 = "";
        public string MouldTID2
        {
            get { return _MouldTID2; }
            set { _MouldTID2 = value; }
        }

        /// <summary>
        /// 成品编码
        /// </summary>
        string _PlasticNo2 = "";
        public string PlasticNo2
        {
            get { return _PlasticNo2; }
            set { _PlasticNo2 = value; }
        }

        /// <summary>
        /// 领取标签标答
        /// </summary>
        string _TakeTagEventTID = "";
        public string TakeTagEventTID
        {
            get { return _TakeTagEventTID; }
            set { _TakeTagEventTID = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public Business_EventUpLoad()
        {

        }

        /// <summary>
        /// 初始化-RevData
        /// </summary>
        /// <param name="param"></param>
        public Business_EventUpLoad(byte[] param)
        {
            InitData(param);
        }

        /// <summary>
        /// 初始化-Data
        /// </summary>
        /// <param name="param"></param>
        private void InitData(byte[] param)
        {
            try
            {
                string paramHex = MyString.ByteToString(param);

                // Offsets in the header: byte 0 is the event type, bytes 1–8 the timestamp, 9–12
                // the current event number and 13–16 the total count. A payload shorter than 17
                // bytes makes Array.Copy throw, which is then wrapped below.
                int index = 0;
                //命令类型
                byte[] _EventType = new byte[1];
                Array.Copy(param, index, _EventType, 0, _EventType.Length);
                EventType = _EventType[0];
                index += 1;

                //时间戳
                byte[] _utcTime = new byte[8];
                Array.Copy(param, index, _utcTime, 0, _utcTime.Length);
                // The 8 bytes are read as two big-endian signed Int32 values. The second is
                // integer-divided by 1000 and appended after a dot. For example, 100 and 250000
                // give "100.250".
                string _Time = GetS32ByBytes(_utcTime, 0) + "." + GetS32ByBytes(_utcTime, 4) / 1000;

                // If parsing fails, UTC keeps its empty default.
                double _UtcSeconds = -1;

                // The text always has a dot before the milliseconds, so it is read in the
                // invariant culture, whatever the thread's culture uses as separators.
                if (Double.TryParse(_Time, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _UtcSeconds))
                {
                    // The 1970 epoch is first converted to local time and the seconds are then
                    // added, so UTC holds local wall-clock time. The "yyyyMMddHHmmss" format drops
                    // any fraction of a second.
                    System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                    startTime = startTime.AddSeconds(_UtcSeconds);
                    UTC = startTime.ToString("yyyyMMddHHmmss");
                }
                index += 8;

                //当前事件
                byte[] _curEventCount = new byte[4];
                Array.Copy(param, index, _curEventCount, 0, _curEventCount.Length);
                // Both counters are big-endian signed Int32 values stored as decimal strings.
                CurrentEventCount = GetS32ByBytes(_curEventCount, 0).ToString();
                index += 4;

                //事件总数
                byte[] _ToatlEventCount = new byte[4];
                Array.Copy(param, index, _ToatlEventCount, 0, _ToatlEventCount.Length);
                EventTotalCount = GetS32ByBytes(_ToatlEventCount, 0).ToString();
                index += 4;

                //模腔计数值;PS:[类型0]+[1字节(Data)]
                if (param.Length > index && param[index].Equals((byte)0x00))
                {
                    index += 1;

                    byte[] _MoouldCount = new byte[1];
                    Array.Copy(param, index, _MoouldCount, 0, _MoouldCount.Length);
                    MouldCount = _MoouldCount[0].ToString();
                    index += 1;
                }

                //模具TID;PS:[类型1]+[2字节(Data Len)]+[N字节(Data)]
                ushort dataLen_Tid1 = 0;
                // Each field is looked for only at the current index. A field that arrives out of
                // order is therefore not found, and the checks after it read from the wrong place.
                if (param.Length > index && param[index].Equals((byte)0x01))
                {
                    index += 1;

                    dataLen_Tid1 = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _MouldTID1 = new byte[dataLen_Tid1];
                    Array.Copy(param, index, _MouldTID1, 0, _MouldTID1.Length);
                    MouldTID1 = MyString.ByteToString(_MouldTID1);
                }
                // Added outside the if block. When the field is absent the length stays 0 and the
                // index does not move. When present, the index moves past the data, so a field
                // with 4 data bytes consumes 1 + 2 + 4 = 7 bytes.
                index += dataLen_Tid1;

                //塑料件标签内容;PS:[类型2]+[2字节(Data Len)]+[N字节(Data)]
                ushort dataLen_PlasticNo1 = 0;
                if (param.Length > index && param[index].Equals((byte)0x02))
                {
                    index += 1;

                    dataLen_PlasticNo1 = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _PlasticNo1 = new byte[dataLen_PlasticNo1];
                    Array.Copy(param, index, _PlasticNo1, 0, _PlasticNo1.Length);
                    PlasticNo1 = MyString.ByteToString(_PlasticNo1);
                }
                index += dataLen_PlasticNo1;


                //模具TID;PS:[类型3]+[2字节(Data Len)]+[N字节(Data)]
                ushort dataLen_Tid2 = 0;
                if (param.Length > index && param[index].Equals((byte)0x03))
                {
                    index += 1;

                    dataLen_Tid2 = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _MouldTID2 = new byte[dataLen_Tid2];
                    Array.Copy(param, index, _MouldTID2, 0, _MouldTID2.Length);
                    MouldTID2 = MyString.ByteToString(_MouldTID2);
                }
                index += dataLen_Tid2;


                //塑料件标签内容;PS:[类型4]+[2字节(Data Len)]+[N字节(Data)]
                ushort dataLen_PlasticNo2 = 0;
                if (param.Length > index && param[index].Equals((byte)0x04))
                {
                    index += 1;

                    dataLen_PlasticNo2 = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _PlasticNo2 = new byte[dataLen_PlasticNo2];
                    Array.Copy(param, index, _PlasticNo2, 0, _PlasticNo2.Length);
                    PlasticNo2 = MyString.ByteToString(_PlasticNo2);
                }
                index += dataLen_PlasticNo2;



                //标签TID;PS:[类型5]+[2字节(Data Len)]+[N字节(Data)]
                ushort dataLen_Tid3 = 0;
                if (param.Length > index && param[index].Equals((byte)0x05))
                {
                    index += 1;

                    dataLen_Tid3 = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _TakeTagEventTID = new byte[dataLen_Tid3];
                    Array.Copy(param, index, _TakeTagEventTID, 0, _TakeTagEventTID.Length);
                    // Type 5 is the last field, so the index is not advanced and any trailing
                    // bytes are ignored.
                    TakeTagEventTID = MyString.ByteToString(_TakeTagEventTID);
                }


            }
            catch (Exception e)
            {
                // The original exception is not attached; only the hex of the whole payload
                // reaches the caller.
                throw new Exception("解析蓝岳注塑工位事件上传数据异常！" + MyString.ByteToString(param));
            }

        }

        /// <summary>
        /// 字节数组转Int32，高位字节在左，低位字节在右
        /// </summary>
        /// <param name="data"></param>
        /// <param name="startIndex">转化开始位置</param>
        /// <returns></returns>
        protected int GetS32ByBytes(byte[] data, int startIndex)
        {
            // The bytes are reversed before BitConverter, which reads in host byte order. On a
            // little-endian host the 4 bytes are therefore read big-endian. For example, 00 00 01
            // 02 gives 258, and FF FF FF FF gives -1.
            int result = int.MaxValue;
            try
            {
                byte[] _arr = new byte[4];
                Array.Copy(data, startIndex, _arr, 0, 4);
                Array.Reverse(_arr);
                result = BitConverter.ToInt32(_arr, 0);
            }
            catch
            {
                // The same wrapping applies when fewer than 4 bytes remain after startIndex.
                throw new Exception("网络字节序转换成Int32异常！");
            }
            return result;
        }

    }

    /// <summary>
    /// 模腔工位吐标指令主动上传
    /// </summary>
    public class Business_OrderOutPutTID 
    {
        /// <summary>
        /// The first payload byte. Only 0x00 is followed by a TID.
        /// </summary>
        byte _Result;
        public byte Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        string _TID = "";
        public string TID
        {
            get { return _TID; }
            set { _TID = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public Business_OrderOutPutTID()
        {

        }

        /// <summary>
        /// 初始化-RevData
        /// </summary>
        /// <param name="param"></param>
        public Business_OrderOutPutTID(byte[] param)
        {
            InitData(param);
        }

        /// <summary>
        /// 初始化-Data
        /// </summary>
        /// <param name="param"></param>
        private void InitData(byte[] param)
        {
            try
            {
                string paramHex = MyString.ByteToString(param);

                int index = 0;
                //结果
                Result = param[index];
                // On result 0x00 the layout is one result byte, a two-byte length, then that many
                // TID bytes, turned into text by MyString.ByteToString. Any other result leaves
                // TID as "". An empty payload throws at param[0] and is wrapped below.
                if (Result == 0x00)
                {
                    index += 1;
                    //TID长度
                    ushort tidLen = Helper_Protocol.ReverseBytesToU16(param, index);

                    index += 2;

                    byte[] _TID = new byte[tidLen];
                    Array.Copy(param, index, _TID, 0, _TID.Length);
                    TID = MyString.ByteToString(_TID);

                }
            }
            catch (Exception e)
            {
                throw new Exception("蓝岳注塑工位吐标指令的主动上传内容异常！" + MyString.ByteToString(param));
            }
        }

    }

}
