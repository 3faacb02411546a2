/*
 * Wraps reader configuration commands behind typed methods. Most setters turn their arguments into
 * one delimited parameter string and pass it, with the connection ID, to CLReader.PARAM_SET or
 * CLReader.RFID_OPTION. In that string '|' separates fields and ',' and '&' build key,value lists.
 * The reply text then goes through GetReturn, which gives an integer status, with -1 also standing
 * for a thrown call. Getters either return the reply text, map its numeric codes to enum values or
 * labels, or reshape it. The only state kept between calls is DIC_RF, a per-instance table of
 * channel frequency labels that GetReaderWorkFrequency fills on first use through InitDIC_RF.
 * Antenna selections travel as one integer mask: SetReaderANT sends it through ConvertToNewParam,
 * which moves antennas above the low byte into a '25,' hex field, and GetReaderANT2 adds that
 * field back before splitting the mask into antenna numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using uhfreader.MyHelper;

namespace uhfreader
{
    /// <summary>
    /// An instance holds no connection of its own. Every method names its reader by the connection
    /// ID string, so one instance can serve several readers, and only DIC_RF is kept from one call
    /// to the next.
    /// </summary>
    public class ReaderConfig
    {
        /// <summary>
        /// Maps a band code, as the reader's band query reports it (0 to 8), to the ordered
        /// frequency labels of that band's channels. A channel number read back from the reader is
        /// a position in one of these lists. Empty until InitDIC_RF fills it, after which it is
        /// only read.
        /// </summary>
        private Dictionary<Int32, List<String>> DIC_RF = new Dictionary<int, List<string>>();

        /// <summary>
        /// Nothing to set up: DIC_RF starts empty from its initializer and is filled lazily by
        /// InitDIC_RF.
        /// </summary>
        public ReaderConfig()
        { 
        
        }

        /// <summary>
        ///  stop work from Reader
        /// </summary>
        /// <param name="ConnID">ConnID</param>
        /// <returns>returns -1 if it failed</returns>
        public Int32 Stop(String ConnID)
        {
            // Every status method in this class starts from -1 and keeps it when the call throws,
            // because the empty catch leaves it untouched. Callers therefore cannot tell a thrown
            // call from a reply whose status is -1.
            Int32 iRet = -1;

            try
            {
                // GetAntennaStandingWaveRatio also calls Stop before and after it sends a carrier,
                // and ignores the status there.
                String sRs = CLReader.RFID_OPTION.StopReader(ConnID);
                iRet = GetReturn(sRs);
            }
            catch
            {
            }

            return iRet;

        }

        /// <summary>
        /// 将老协议的单天线参数转换成多天线参数
        /// 54版本以上，设置天线可以通过这个函数进行转换,以前的设置天线是通过SetReaderAnt方法
        /// （小端模式-->对应天线号是:8 16以太 4G）
        /// </summary>
        /// <param name="oldParam">用SetReaderANT(string connID, eAntennaNo antNum)函数中，使用它的eAntennaNo枚举值就可以完成转换</param>
        /// <returns></returns>
        static private String ConvertToNewParam(String oldParam)
        {
            // Collects the rewritten parameter: the low antenna part, the remaining fields
            // unchanged, and, when needed, a '25,' field for the high antennas.
            String Data = "";

            int num = 0;

            // The first field is the antenna mask; any later fields are copied through unchanged.
            // SetReaderANT passes only the mask, so there it is a single field. A non-numeric
            // first field makes Convert.ToInt32 throw, which SetReaderANT catches and reports as
            // -1.
            string[] fields = oldParam.Split('|');

            //54版本及以上的main版本就会大于255，兼容老版本
            if (System.Convert.ToInt32(fields[0]) > 255)
            {
                // Only masks above 255 get here; smaller ones keep the old single-field form and
                // leave through the else branch unchanged.
                num = System.Convert.ToInt32(fields[0]);

                // The chain runs from Antenna24 down to Antenna9. Each step removes one antenna's
                // value when the remainder is at least that value and below the next higher one,
                // so after the Antenna9 step num holds only the part below Antenna9.
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna24))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna24);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna23) && num < System.Convert.ToInt32(eAntennaNo.Antenna24))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna23);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna22) && num < System.Convert.ToInt32(eAntennaNo.Antenna23))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna22);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna21) && num < System.Convert.ToInt32(eAntennaNo.Antenna22))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna21);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna20) && num < System.Convert.ToInt32(eAntennaNo.Antenna21))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna20);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna19) && num < System.Convert.ToInt32(eAntennaNo.Antenna20))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna19);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna18) && num < System.Convert.ToInt32(eAntennaNo.Antenna19))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna18);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna17) && num < System.Convert.ToInt32(eAntennaNo.Antenna18))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna17);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna16) && num < System.Convert.ToInt32(eAntennaNo.Antenna17))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna16);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna15) && num < System.Convert.ToInt32(eAntennaNo.Antenna16))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna15);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna14) && num < System.Convert.ToInt32(eAntennaNo.Antenna15))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna14);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna13) && num < System.Convert.ToInt32(eAntennaNo.Antenna14))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna13);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna12) && num < System.Convert.ToInt32(eAntennaNo.Antenna13))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna12);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna11) && num < System.Convert.ToInt32(eAntennaNo.Antenna12))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna11);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna10) && num < System.Convert.ToInt32(eAntennaNo.Antenna11))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna10);
                }
                if (num >= System.Convert.ToInt32(eAntennaNo.Antenna9) && num < System.Convert.ToInt32(eAntennaNo.Antenna10))
                {
                    num -= System.Convert.ToInt32(eAntennaNo.Antenna9);
                }

                // The low part leads the new parameter, followed by a '|' separator that the trim
                // below removes again when no other fields follow.
                Data += num + "|";

                // The antenna bits above the low byte become a count of 256-sized steps. With
                // Antenna9 to Antenna24 at 256 to 8388608, as GetReaderANT reads them, an input of
                // 769 leaves num = 1 and gives highAntennaMask = (769 - 1) / 256 = 3.
                int highAntennaMask = (System.Convert.ToInt32(fields[0]) - num) / 256;

                // Fields after the first are joined back with '|' in their original order.
                for (int i = 1; i < fields.Length; i++)
                {
                    Data += fields[i] + "|";
                }

                // Drops the separator left after the last field. For a lone mask this leaves just
                // the low part, e.g. "1".
                Data = Data.TrimEnd('|');

                // When no high antenna is selected, no '25,' field is added.
                if (highAntennaMask > 0)
                {
                    // If the last field already holds comma pairs, the '25,' entry joins them with
                    // '&'; otherwise it starts a new '|' field. For a lone mask of 769 the result
                    // is "1|25,0003", which GetReaderANT2 turns back into 1 + 3 * 256 = 769.
                    if (fields[fields.Length - 1].Contains(","))
                    {
                        // highAntennaMask is written in hex and left-padded to four digits, so 15 becomes
                        // "25,000f".
                        Data += "&25," + Convert.ToString(highAntennaMask, 16).PadLeft(4, '0');
                    }
                    else
                    {
                        Data += "|25," + Convert.ToString(highAntennaMask, 16).PadLeft(4, '0');
                    }
                }

                return Data;
            }
            else
            {
                return oldParam;
            }
        }

        /// <summary>
        /// 设置Reader网口的IP地址
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <param name="iP">IP</param>
        /// <param name="mask">子网掩码</param>
        /// <param name="gateway">网关</param>
        /// <returns></returns>
        public Int32 SetReaderNetworkPortParam(String ConnID, String iP, String mask, String gateway)
        { 
             // Returns -1 both when any address part is empty, in which case no call is made, and
             // when the call throws.
             Int32 iRet = -1;

             try
             {
                 // All three parts must be non-empty. They are sent as "ip|mask|gateway", with no
                 // format check here.
                 if (!string.IsNullOrEmpty(iP) && !string.IsNullOrEmpty(mask) && !string.IsNullOrEmpty(gateway))
                 {
                     String sRs = CLReader.PARAM_SET.SetReaderNetworkPortParam(ConnID, iP + "|" + mask + "|" + gateway);

                     iRet = GetReturn(sRs);
                 }
                 
             }
             catch
             { 
             
             }

             return iRet;
        }

        /// <summary>
        /// 获取Reader的Ip地址
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <returns></returns>
        public string GetReaderNetworkPortParam(String ConnID)
        {
            // Returns the reply text as is. There is no try block, so exceptions from the call
            // reach the caller.
            return CLReader.PARAM_SET.GetReaderNetworkPortParam(ConnID);
        }

        /// <summary>
        /// set GPO level
        /// </summary>
        /// <param name="ConnID">ConnID</param>
        /// <param name="dicState">GPO number and GPO state</param>
        /// <returns>returns -1 if it failed</returns>
        public Int32 SetReaderGPOState(String ConnID, Dictionary<eGPO, eGPOState> dicState)
        {
            Int32 iRet = -1;

            try
            {
                String sRs = "";

                // Built as "gpo,state&gpo,state" from the enums' integer values, in the
                // dictionary's enumeration order.
                String param = "";

                // An empty dictionary still sends an empty parameter. A null one throws inside the
                // try and yields -1.
                foreach (KeyValuePair<eGPO, eGPOState> kvp in dicState)
                {
                    param+=(Int32)kvp.Key+",";
                    param += (Int32)kvp.Value + "&";
                }

                // Removes only the '&' left after the last pair.
                param = param.TrimEnd('&');

                sRs =  CLReader.PARAM_SET.SetReaderGPOState(ConnID, param);

                iRet = GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRet; 
        }

        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <returns></returns>
        public Int32 SetReaderRestoreFactory(String ConnID)
        {
            Int32 iRet = -1;

            try
            {
                // Sends a fixed argument string along with the connection ID; the caller supplies
                // nothing but the ID.
                String sRs = CLReader.PARAM_SET.SetReaderRestoreFactory(ConnID, "5AA5A55A");

                iRet = GetReturn(sRs);
            }
            catch
            {
            }

            return iRet; 
        }

        /// <summary>
        /// 设置射频标签EPC基带参数
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <param name="basebandMode">基带速率与密集read</param>
        /// <param name="Qvalue">EPC Q 值</param>
        /// <param name="sesstion">EPC session</param>
        /// <param name="searchType">EPC 标签搜索类型</param>
        /// <returns></returns>
        public Int32 SetEPCBaseBandParam(string ConnID, Int32 basebandMode, Int32 qValue, Int32 sesstion, Int32 searchType)
        {
            Int32 iRet = -1;

            try
            {
                // Fields are numbered 1 to 4 and sent in that order. For example, mode 2, Q 4,
                // session 1 and search type 2 give "1,2&2,4&3,1&4,2". Values are not range-checked
                // here.
                String param = String.Format("1,{0}&2,{1}&3,{2}&4,{3}", basebandMode, qValue, sesstion, searchType);

                String sRs = CLReader.RFID_OPTION.SetEPCBaseBandParam(ConnID, param);

                iRet = GetReturn(sRs);

            }
            catch
            { 
            }

            return iRet; 
        }

        /// <summary>
        /// 获取射频标签EPC基带参数
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <returns></returns>
        public string GetEPCBaseBandParam(string ConnID)
        {
            // Returns the reply text unparsed; exceptions reach the caller.
            return CLReader.RFID_OPTION.GetEPCBaseBandParam(ConnID);
        }

        /// <summary>
        /// 设置ANT功率
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="points">功率配置，其中key表示天线号，value表示功率</param>
        /// <returns></returns>
        public Int32 SetANTPowerParam(String ConnID, Dictionary<Int32, Int32> dicPower)
        {
            Int32 iRet = -1;

            try
            {
                String param = "";

                foreach (KeyValuePair<Int32, Int32> kvp in dicPower)
                {
                    // Each entry becomes "antenna,power", joined with '&' in the dictionary's
                    // enumeration order. For example, {1:30, 2:25} sends "1,30&2,25".
                    param += kvp.Key + "," + kvp.Value + "&";
                }

                param = param.TrimEnd('&');

                // GetANTPowerParam reads back the same "key,value&key,value" shape that is sent
                // here.
                String sRs = CLReader.RFID_OPTION.SetReaderPower(ConnID, param);



                iRet = GetReturn(sRs);
            }
            catch
            {
            }

            return iRet;

        }

        /// <summary>
        /// 获取天线功率
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns> Dictionary<采集点，功率 > 一个采集点下面可以有多个天线</returns>
        public Dictionary<Int32, Int32> GetANTPowerParam(String ConnID)
        {
            Dictionary<Int32, Int32> dicRet = new Dictionary<Int32, int>();

            // There is no try block here. A null reply, a non-numeric key or value, or a repeated
            // key makes this method throw to the caller.
            String sRs = CLReader.RFID_OPTION.GetANTPowerParam( ConnID);

            String[] sMsg = sRs.Split('&');

            if (sMsg.Length > 0)
            {
                foreach (String item in sMsg)
                {
                    // Entries that do not split into exactly two parts, such as an empty string,
                    // are skipped.
                    String[] pair = item.Split(',');

                    if (pair.Length == 2)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key, for example
                        // in the reply "1,30&1,25".
                        dicRet.Add(System.Convert.ToInt32(pair[0]), System.Convert.ToInt32(pair[1]));
                    }
                }
            }
           
            return dicRet;
        }

        /// <summary>
        /// 设置标签变化属性
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <param name="repeatTimeFilter">标签上传时间</param>
        /// <param name="RSSIFilter">RSSI滤波器</param>
        /// <returns></returns>
        public Int32 SetTagUpdateParam(string ConnID, Int32 repeatTimeFilter, Int32 RSSIFilter)
        {
            Int32 iRet = -1;

            try
            {
                String param = "";

                // For example, repeat filter 10 and RSSI filter 0 give "1,10&2,0".
                param = String.Format("1,{0}&2,{1}", repeatTimeFilter, RSSIFilter);

                String sRs = CLReader.RFID_OPTION.SetTagUpdateParam(ConnID, param);

                iRet = GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRet;
        }

        /// <summary>
        /// 获取标签变化的配置
        /// </summary>
        /// <param name="ConnID">链接的标识</param>
        /// <returns></returns>
        public string GetTagUpdateParam(string ConnID)
        {
            // Returns the reply text unparsed, with no error mapping.
            return CLReader.RFID_OPTION.GetTagUpdateParam(ConnID);
        }

        /// <summary>
        /// 设置Reader UTC
        /// </summary>
        /// <param name="param">time</param>
        /// <returns>returns -1 if it failed</returns>
        public Int32 SetReaderUTC(String ConnID, String param)
        {
            Int32 iRet = -1;

            try
            {
                // Parsing uses the current culture. A string it cannot parse throws, and the catch
                // returns -1.
                DateTime time = DateTime.Parse(param.Trim());

                // The 1970 epoch is treated as UTC and moved into local time, so both sides of the
                // subtraction are local. The result is the input's elapsed milliseconds since that
                // epoch.
                double UTC_Time = (time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalMilliseconds;

                String sRs = String.Empty;

                // The millisecond count is sent as seconds with a three-digit fraction by putting
                // a '.' before its last three digits. For example, 1700000000123 becomes
                // "1700000000.123".
                if (UTC_Time.ToString().Length > 3)
                {
                    sRs = CLReader.PARAM_SET.SetReaderUTC(ConnID, UTC_Time.ToString().Substring(0, UTC_Time.ToString().Length - 3) + "." + UTC_Time.ToString().Substring(UTC_Time.ToString().Length - 3));
                }
                else
                {
                    // A count of three digits or fewer is sent with "0." in front of it instead.
                    sRs = CLReader.PARAM_SET.SetReaderUTC(ConnID, "0." + UTC_Time);
                }

                iRet = GetReturn(sRs);
            }
            catch (Exception)
            {
                iRet = -1;
            }

            return iRet;
        }

        /// <summary>
        /// get Reader UTC
        /// </summary>
        /// <returns>formatted local time, or an empty string if it failed</returns>
        public String GetReaderUTC(String ConnID)
        {
            // The reply is expected as "seconds.milliseconds", the same shape SetReaderUTC sends.
            String sRs = CLReader.PARAM_SET.GetReaderUTC(ConnID);

            String[] sMsg = sRs.Split('.');
            double seconds=-1;
            if (double.TryParse(sMsg[0], out seconds) && sMsg.Length == 2)
            {
                // Rebuilds the local-time epoch exactly as SetReaderUTC does, so a value sent
                // there and read back here gives the same clock time.
                DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

                // For example, "1700000000.123" first adds 1,700,000,000,000 ms here.
                start = start.AddMilliseconds(seconds * 1000);
                // The fraction digits are read as a whole number of milliseconds, so ".123" then
                // adds 123 ms.
                start = start.AddMilliseconds(System.Convert.ToDouble(sMsg[1]));

                return start.ToString("yyyy.MM.dd HH:mm:ss.fff");
            }

            return "";
        }

     
        /// <summary>
        /// 设置读写器与上位机的通信波特率
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="baudRate">波特率</param>
        /// <returns></returns>
        public Int32 SetReaderSerialPortParam(String connID, eBaudrate baudRate)
        {
            Int32 iRet = -1;

            try
            { 
                // Only values from _9600bps to _460800bps, compared by their underlying integers,
                // are sent. Anything else returns -1 without calling the reader. The enum's
                // integer value is the parameter.
                if(baudRate>=eBaudrate._9600bps && baudRate<=eBaudrate._460800bps)
                {
                    String sRs = CLReader.PARAM_SET.SetReaderSerialPortParam(connID, ((Int32)baudRate).ToString());

                    iRet = GetReturn(sRs);
                }
            }
            catch
            { 
            
            }

            return iRet;
        }

        public eBaudrate GetReaderSerialPortParam(String connID)
        {
            // A reply starting with '-', which is a failure code, falls back to 9600 bps. A
            // non-numeric reply makes Convert.ToInt32 below throw to the caller.
            String sRs = CLReader.PARAM_SET.GetReaderSerialPortParam(connID);

            if (sRs.StartsWith("-"))
            {
                return eBaudrate._9600bps;
            }

            // The reply is a code from 0 to 4, mapped in order to 9600, 19200, 115200, 230400 and
            // 460800 bps. Any other number also falls back to 9600 bps.
            Int32 iRs = System.Convert.ToInt32(sRs);

            if (iRs == 0)
            {
                return eBaudrate._9600bps;
            }
            else if (iRs == 1)
            {
                return eBaudrate._19200bps;
            }
            else if (iRs == 2)
            {
                return eBaudrate._115200bps;
            }
            else if (iRs == 3)
            {
                return eBaudrate._230400bps;
            }
            else if (iRs == 4)
            {
                return eBaudrate._460800bps;
            }
            else
            {
                return eBaudrate._9600bps;
            }
        }

        public String GetReaderSerialPortParam2(String connID)
        {
            // Uses the same codes as GetReaderSerialPortParam but returns display text. There is
            // no '-' check here, so a numeric failure reply such as "-1" gives "Error" and a
            // non-numeric reply throws.
            Int32 iRs = System.Convert.ToInt32(CLReader.PARAM_SET.GetReaderSerialPortParam(connID));

            if (iRs == 0)
            {
                return "9600 bps";
            }
            else if (iRs == 1)
            {
                return "19200 bps";
            }
            else if (iRs == 2)
            {
                return "115200 bps";
            }
            else if (iRs == 3)
            {
                return "230400 bps";
            }
            else if (iRs == 4)
            {
                return "460800 bps";
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 设置读写器的物理地址
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="param">取值范围 00 - FF <256</param>
        /// <returns></returns>
        public Int32 SetReaderMacParam(String connID, String param)
        {
            Int32 iRet = -1;

            try
            {
                // The address string is passed through unchecked; its range is not tested here.
                String sRs = CLReader.PARAM_SET.SetReaderMacParam(connID, param);

                iRet = GetReturn(sRs);
            }
            catch
            { 
            }

            return iRet;
        }

         /// <summary>
        /// 获取读写器物理地址
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetReaderMacParam(String connID)
        {
            return CLReader.PARAM_SET.GetReaderMacParam(connID); 
        }

        /// <summary>
        /// 设置读写器485地址
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="param">地址 0~65535</param>
        /// <returns></returns>
        public Int32 SetReader485(String connID, String param)
        {
            Int32 iRet = -1;

            try
            {
                // The address string is passed through unchecked; values outside 0 to 65535 are
                // not rejected here.
                String sRs = CLReader.PARAM_SET.SetReader485(connID, param);

                iRet = GetReturn(sRs);
            }
            catch
            { 
            }

            return iRet;
        }

        /// <summary>
        /// 获取读写器485地址
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetReader485(String connID)
        {
            // Keeps only the first '|' field of the reply. A reply without '|' is returned whole.
            return CLReader.PARAM_SET.GetReader485(connID).Split('|')[0];
        }

        /// <summary>
        /// 打开、关闭DHCP
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="param">false 关闭，true 打开</param>
        /// <returns></returns>
        public Int32 SetDHCP(String connID, bool param)
        { 
            Int32 iRet = -1;

            try
            {
                String sRs = String.Empty;
                if (param == true)
                {
                    // true sends "1" and false sends "0".
                    sRs = CLReader.PARAM_SET.SetDHCP(connID, "1");
                }
                else
                {
                    sRs = CLReader.PARAM_SET.SetDHCP(connID, "0");
                }

                iRet = GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRet;
        }

        public bool GetDHCP(String connID)
        {
            String sRs = CLReader.PARAM_SET.GetDHCP(connID);

            // Any reply beginning with '1' counts as on. Everything else, failure replies
            // included, counts as off.
            if (sRs.StartsWith("1"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置Reader服务端客户端方式
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="workMode">工作方式</param>
        /// <param name="ip">Ip</param>
        /// <param name="port">Port</param>
        /// <returns></returns>
        public Int32 SetReaderServerOrClient(String connID, eWorkMode workMode, String ip, String port)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                String param = "";

                // Server mode sends "0|1,port" and ignores ip; for example, port 9090 gives
                // "0|1,9090". Client mode sends "1|2,ip&3,port". Both values are trimmed, and a
                // null port, or a null ip in client mode, throws and yields -1.
                if (workMode == eWorkMode.Server)
                {
                    param = "0|1," + port.Trim();
                }
                else
                {
                    param = "1|2," + ip.Trim() + "&3," + port.Trim();
                }
                sRs = CLReader.PARAM_SET.SetReaderServerOrClient(connID, param);

                iRs = GetReturn(sRs);
            }
            catch
            {
            }

            return iRs;
        }

        public String GetReaderServerOrClient(String connID)
        {
            // Expects exactly four '|' fields: the mode, the server port, then the client ip and
            // port.
            String[] sRs = CLReader.PARAM_SET.GetReaderServerOrClient(connID).Split('|');

            if (sRs.Length == 4)
            {
                if (sRs[0] == "0")
                {
                    // Server keeps field 1, and Client keeps fields 2 and 3 joined by '|', so the
                    // caller splits this result on '|' again.
                    return "Server|" + sRs[1];
                }
                else if (sRs[0] == "1")
                {
                    return "Client|" + sRs[2] + "|" + sRs[3];
                }
                else
                {
                    return "Error";
                }
            }
            else
            {
                return "Error";
            }
 
        }

        /// <summary>
        /// 获取读写器的信息配置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetReaderInformation(String connID)
        {
             // Returned as the reader's reply text, with no parsing or error mapping. Exceptions
             // reach the caller.
             return CLReader.PARAM_SET.GetReaderInformation(connID);
        }

        public String GetReaderBaseBandSoftVersion(String connID)
        {
            return CLReader.PARAM_SET.GetReaderBaseBandSoftVersion(connID);
        }

        /// <summary>
        /// 获取Reader属性
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetReaderProperty(String connID)
        {
            return CLReader.RFID_OPTION.GetReaderProperty(connID);
        }

        /// <summary>
        /// 设置Reader频段
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="RF_range">频段</param>
        /// <returns></returns>
        public Int32 SetReaderRF(String connID, eRF_Range RF_range)
        {
            Int32 iRs = -1;
            try
            {
                String sRs = String.Empty;
                // The enum's integer value is sent as the band code; GetReaderRF maps codes 0 to 8
                // back.
                sRs = CLReader.RFID_OPTION.SetReaderRF(connID, ((Int32)RF_range).ToString());

                iRs = GetReturn(sRs);
            }
            catch
            {
            }
            return iRs;
        }

        /// <summary>
        /// 获取频段配置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public eRF_Range GetReaderRF(String connID)
        {
            // A non-numeric reply throws to the caller. Codes outside 0 to 8, negative failure
            // codes included, fall back to GB_920_to_925MHz, so this result alone does not show
            // whether the read failed; GetReaderRF2 returns "Error" instead.
            Int32 iRs = System.Convert.ToInt32(CLReader.RFID_OPTION.GetReaderRF(connID));

            if (iRs == 0)
            {
                return eRF_Range.GB_920_to_925MHz;
            }
            else if (iRs == 1)
            {
                return eRF_Range.GB_840_to_845MHz;
            }
            else if (iRs == 2)
            {
                return eRF_Range.GB_920_to_925MHz_and_GB_840_to_845MHz;
            }
            else if (iRs == 3)
            {
                return eRF_Range.FCC_902_to_928MHz;
            }
            else if (iRs == 4)
            {
                return eRF_Range.ETSI_866_to_868MHz;
            }
            else if (iRs == 5)
            {
                return eRF_Range.JP_916_to_921MHz;
            }
            else if (iRs == 6)
            {
                return eRF_Range.TW_922_to_927MHz;
            }
            else if (iRs == 7)
            {
                return eRF_Range.ID_923_to_925MHz;
            }
            else if (iRs == 8)
            {
                return eRF_Range.RUS_866_to_867MHz;
            }
            else
            { 
                return eRF_Range.GB_920_to_925MHz;
            }
        }

        public String GetReaderRF2(String connID)
        {
            // Same mapping as GetReaderRF, but as the enum's name text. These labels match the
            // ones GetReaderWorkFrequency writes for the band.
            Int32 iRs = System.Convert.ToInt32(CLReader.RFID_OPTION.GetReaderRF(connID));

            if (iRs == 0)
            {
                return "GB_920_to_925MHz";
            }
            else if (iRs == 1)
            {
                return "GB_840_to_845MHz";
            }
            else if (iRs == 2)
            {
                return "GB_920_to_925MHz_and_GB_840_to_845MHz";
            }
            else if (iRs == 3)
            {
                return "FCC_902_to_928MHz";
            }
            else if (iRs == 4)
            {
                return "ETSI_866_to_868MHz";
            }
            else if (iRs == 5)
            {
                return "JP_916_to_921MHz";
            }
            else if (iRs == 6)
            {
                return "TW_922_to_927MHz";
            }
            else if (iRs == 7)
            {
                return "ID_923_to_925MHz";
            }
            else if (iRs == 8)
            {
                return "RUS_866_to_867MHz";
            }
            else
            {
                return "Error";
            }
        }


        /// <summary>
        /// 设置自动休眠参数
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="time">休眠时长  1-65535</param>
        /// <param name="Switch">true 打开 ，false关闭</param>
        /// <returns></returns>
        public Int32 SetReaderAutoSleepParam(String connID,bool Switch ,String time)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                String param = "";

                // On sends "1|1,time" with the time trimmed. Off sends "0" and ignores time, so
                // time may then be null.
                if (Switch)
                {
                    param = "1|1," + time.Trim();
                }
                else
                {
                    param = "0";
                }
                sRs = CLReader.RFID_OPTION.SetReaderAutoSleepParam(connID,param );

                iRs = GetReturn(sRs);
            }
            catch
            {
            }

            return iRs;
        }

        public String GetReaderAutoSleepParam(String connID)
        {
            // Only the first field decides. "0" gives "Close" and "1" gives "Open|" plus the
            // second field, which must be present or an IndexOutOfRangeException reaches the
            // caller.
            String[] sRs = CLReader.RFID_OPTION.GetReaderAutoSleepParam(connID).Split('|');

            if (sRs[0] == "0")
            {
                return "Close";
            }
            else if (sRs[0] == "1")
            {
                return "Open|" + sRs[1];
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 设置Reader 射频工作频点的自动或指定工作模式
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="wfMode">工作模式 Auto 自动，Specified 指定</param>
        /// <param name="ListGB_840_to_845MHz">指定的工作频点</param>
        /// <returns></returns>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eGB_840_to_845MHz> ListGB_840_to_845MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                // Auto sends just "1" and never reads the list, so the list may be null or empty.
                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    // Specified sends "0|" followed by the items' integer values joined with ',';
                    // for example, items worth 0, 3 and 5 give "0|0,3,5". An empty list sends
                    // "0|", and a null list throws and returns -1.
                    String param = "0|";

                    // Order and duplicates are kept as given. When the reader reports band 1,
                    // GetReaderWorkFrequency reads these numbers back as positions in DIC_RF band
                    // 1: 16 entries from 840.625 to 844.375 MHz in 0.25 MHz steps.
                    foreach (eGB_840_to_845MHz item in ListGB_840_to_845MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    // Removes only the comma after the last item; "0|" itself stays when the list
                    // was empty.
                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// Same encoding as the 840–845 MHz overload; the compiler picks the overload from the
        /// list's element type. On readback these numbers index DIC_RF band 0: 20 entries from
        /// 920.125 to 924.875 MHz in 0.25 MHz steps, so 0 reads as 920.125 and 19 as 924.875.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eGB_920_to_925MHz> ListGB_920_to_925MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eGB_920_to_925MHz item in ListGB_920_to_925MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 2. That list holds the 16 lower channels
        /// first, at positions 0 to 15 (840.625 to 844.375), then the 20 upper ones at positions 16
        /// to 35 (920.125 to 924.875), so 16 reads as 920.125.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eGB_920_to_925MHz_and_GB_840_to_845MHz> ListGB_920_to_925MHz_and_GB_840_to_845MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eGB_920_to_925MHz_and_GB_840_to_845MHz item in ListGB_920_to_925MHz_and_GB_840_to_845MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 3: 50 entries from 902.75 to 927.25 MHz in
        /// 0.5 MHz steps, so 0 reads as 902.750 and 1 as 903.250.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eFCC_902_to_928MHz> ListFCC_902_to_928MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eFCC_902_to_928MHz item in ListFCC_902_to_928MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 4, built from 865.7 MHz in 0.6 MHz float
        /// steps, so 0 reads as 865.700 and 1 as 866.300.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eETSI_866_to_868MHz> ListETSI_866_to_868MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eETSI_866_to_868MHz item in ListETSI_866_to_868MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 5, built from 916.8 MHz in 1.2 MHz float
        /// steps, so 0 reads as 916.800 and 1 as 918.000.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eJP_916_to_921MHz> ListJP_916_to_921MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eJP_916_to_921MHz item in ListJP_916_to_921MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 6: 23 entries from 922.25 to 927.75 MHz in
        /// 0.25 MHz steps.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eTW_922_to_927MHz> ListTW_922_to_927MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eTW_922_to_927MHz item in ListTW_922_to_927MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 7: 9 entries from 923.125 to 925.125 MHz in
        /// 0.25 MHz steps, so 8 reads as 925.125.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eID_923_to_925MHz> ListID_923_to_925MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eID_923_to_925MHz item in ListID_923_to_925MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// On readback these numbers index DIC_RF band 8, built from 866.6 MHz in 0.2 MHz float
        /// steps, so 0 reads as 866.600 and 1 as 866.800.
        /// </summary>
        public Int32 SetReaderWorkFrequency(String connID, eWF_Mode wfMode, List<eRUS_866_to_867MHz> ListRUS_866_to_867MHz)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                if (wfMode == eWF_Mode.Auto)
                {
                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, "1");
                }
                else
                {
                    String param = "0|";

                    foreach (eRUS_866_to_867MHz item in ListRUS_866_to_867MHz)
                    {
                        param += ((Int32)item) + ",";
                    }

                    param = param.TrimEnd(',');

                    sRs = CLReader.RFID_OPTION.SetReaderWorkFrequency(connID, param);
                }

                iRs = GetReturn(sRs);

            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// 获取射频工作频点
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetReaderWorkFrequency(String connID)
        {
            // The reply is "mode|ch,ch,...", where mode "0" means specified channels and "1"
            // means auto. The channel numbers are indexes into the band's list in DIC_RF.
            String sRs = CLReader.RFID_OPTION.GetReaderWorkFrequency(connID);

            // The band is queried separately because the channel reply carries only numbers. The
            // band code picks both the label and the DIC_RF list used to name those numbers.
            String sRsPool = CLReader.RFID_OPTION.GetReaderRF(connID);

            // The table is built once. Later calls are no-ops because InitDIC_RF returns when the
            // table is already filled.
            InitDIC_RF();

            String sRet = String.Empty;

            string[] sMsg = sRs.Split('|');

            string[] tMsg = null;

            // A reply that is not "mode|channels" with mode 0 or 1, such as a failure
            // "code|text", is handed back as it came.
            if (sMsg.Length == 2 && (sMsg[0].Equals("0") || sMsg[0].Equals("1")))
            {
                if (sMsg[0].Equals("0"))
                {
                    sRet += "Specified|";
                }
                else
                {
                    sRet += "Auto|";
                }

                // The channel list is split now but named only after the band is known.
                tMsg = sMsg[1].Split(',');
            }
            else
            {
                return sRs;
            }

            Int32 iPool = -1;
            // A band reply that is not a number, such as a failure, is handed back as it came.
            if (Int32.TryParse(sRsPool, out iPool))
            {
                #region GetPool

                // Band codes 0 to 8 map to the same labels as GetReaderRF2, each followed by '|'.
                // Any other number returns "Range Error" at once.
                if (iPool == 0)
                {
                    sRet += "GB_920_to_925MHz|";
                }
                else if (iPool == 1)
                {
                    sRet += "GB_840_to_845MHz|";
                }
                else if (iPool == 2)
                {
                    sRet += "GB_920_to_925MHz_and_GB_840_to_845MHz|";
                }
                else if (iPool == 3)
                {
                    sRet += "FCC_902_to_928MHz|";
                }
                else if (iPool == 4)
                {
                    sRet += "ETSI_866_to_868MHz|";
                }
                else if (iPool == 5)
                {
                    sRet += "JP_916_to_921MHz|";
                }
                else if (iPool == 6)
                {
                    sRet += "TW_922_to_927MHz|";
                }
                else if (iPool == 7)
                {
                    sRet += "ID_923_to_925MHz|";
                }
                else if (iPool == 8)
                {
                    sRet += "RUS_866_to_867MHz|";
                }
                else
                {
                    return "Range Error";
                }

                #endregion

            }
            else
            {
                return sRsPool;
            }

            Int32 iChannel = -1;
           
            // Each channel number is looked up by position in the band's list. For example, the
            // reply "0|0,1" with band 3 gives "Specified|FCC_902_to_928MHz|902.750,903.250". Items
            // that are not numbers, such as the empty item from the reply "0|", are skipped. A
            // number past the end of the list throws ArgumentOutOfRangeException to the caller.
            foreach (String item in tMsg)
            {
                iChannel = -1;
                if (Int32.TryParse(item, out iChannel))
                {
                    sRet += DIC_RF[iPool][iChannel]+",";
                }
            }

            // Removes only the last comma. If no channel was added, the result ends with the '|'
            // after the band label.
            sRet = sRet.TrimEnd(',');

            return sRet;
        }

        private void InitDIC_RF()
        {
            // A filled table is reused, so the lists are built at most once per instance.
            if (DIC_RF.Count > 0)
            {
                return;
            }

            // The band codes here follow GetReaderRF's mapping: 0 is 920–925 MHz, 1 is 840–845
            // MHz, and so on to 8.
            DIC_RFAddItem(0, 920.125f, 924.875f, 0.25f);

            DIC_RFAddItem(1, 840.625f, 844.375f, 0.25f);

            // Band 2 is filled in two calls, and the second appends to the first. Its list is
            // therefore the 840 MHz channels followed by the 920 MHz channels, and this order
            // fixes which position means which frequency.
            DIC_RFAddItem(2, 840.625f, 844.375f, 0.25f);

            DIC_RFAddItem(2, 920.125f, 924.875f, 0.25f);

            DIC_RFAddItem(3, 902.75f, 927.25f, 0.5f);


            // Steps of 0.6, 1.2 and 0.2 are not exact in float, so these bands' values carry small
            // rounding errors; formatting to three decimals keeps them out of the labels.
            DIC_RFAddItem(4, 865.7f, 868.1f, 0.6f);

            DIC_RFAddItem(5, 916.8f, 920.4f, 1.2f);

            DIC_RFAddItem(6, 922.25f, 927.75f, 0.25f);

            DIC_RFAddItem(7, 923.125f, 925.125f, 0.25f);


            DIC_RFAddItem(8, 866.6f, 867.4f, 0.2f);
        }

        /// <summary>
        /// This builds the channel list for one band, each channel formatted to three decimals. The
        /// end value is included when the float steps reach it. A band added twice is extended.
        /// </summary>
        private void DIC_RFAddItem(Int32 index,float fStart,float fEnd,float step)
        {
            List<String> labels = new List<string>();

            // The loop adds the step to a running float instead of multiplying an index, so
            // rounding builds up from step to step. From these starts the 0.25 and 0.5 steps add
            // up exactly; for example, band 0 gets 20 labels.
            for (float freq = fStart; freq <= fEnd; freq += step)
            {
                // For example, 920.125f gives "920.125". The format uses the current culture, so
                // the decimal separator follows it.
                labels.Add(freq.ToString("F3"));
            }

            // A new band gets this list; an existing band has these labels appended after its
            // current ones.
            if (!DIC_RF.ContainsKey(index))
            {
                DIC_RF.Add(index, labels);
            }
            else
            {
                foreach (String item in labels )
                {
                    DIC_RF[index].Add(item);
                }
            }
        }

        /// <summary>
        /// 设置读写器的天线配置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="antNum">读写机的天线号，今后将支持更多的天线</param>
        /// <returns></returns>
        public Int32 SetReaderANT(String connID, eAntennaNo antNum)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                // The flags enum is sent as its integer mask, rewritten by ConvertToNewParam when
                // it is above 255; for example, 769 becomes "1|25,0003".
                String newParam = ConvertToNewParam(((Int32)antNum).ToString());

                sRs = CLReader.RFID_OPTION.SetReaderANT(connID, newParam);

                iRs = GetReturn(sRs);
            }
            catch
            {
            }

            return iRs;
        }

        /// <summary>
        /// 获取天线配置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public eAntennaNo GetReaderANT(String connID)
        {
            // default(eAntennaNo) is the zero value, returned when the reply cannot be parsed.
            eAntennaNo iRs = default(eAntennaNo);

            try
            {
                // Only the first '|' field is read as the mask. A '25,' field with high antennas
                // in a later field adds nothing here, unlike in GetReaderANT2.
                Int32 num = System.Convert.ToInt32(CLReader.RFID_OPTION.GetReaderANT(connID).Split('|')[0]);

                // Each step ORs in one flag and subtracts its value, from Antenna24 down to
                // Antenna1. The upper bound on each check limits it to a remainder below the next
                // higher value.
                if (num >= (Int32)eAntennaNo.Antenna24)
                {
                    iRs |= eAntennaNo.Antenna24;
                    num -= (Int32)eAntennaNo.Antenna24;
                }
                if (num >= (Int32)eAntennaNo.Antenna23 && num < (Int32)eAntennaNo.Antenna24)
                {
                    iRs |= eAntennaNo.Antenna23;
                    num -= (Int32)eAntennaNo.Antenna23;
                }
                if (num >= (Int32)eAntennaNo.Antenna22 && num < (Int32)eAntennaNo.Antenna23)
                {
                    iRs |= eAntennaNo.Antenna22;
                    num -= (Int32)eAntennaNo.Antenna22;
                }
                if (num >= (Int32)eAntennaNo.Antenna21 && num < (Int32)eAntennaNo.Antenna22)
                {
                    iRs |= eAntennaNo.Antenna21;
                    num -= (Int32)eAntennaNo.Antenna21;
                }
                if (num >= (Int32)eAntennaNo.Antenna20 && num < (Int32)eAntennaNo.Antenna21)
                {
                    iRs |= eAntennaNo.Antenna20;
                    num -= (Int32)eAntennaNo.Antenna20;
                }
                if (num >= (Int32)eAntennaNo.Antenna19 && num < (Int32)eAntennaNo.Antenna20)
                {
                    iRs |= eAntennaNo.Antenna19;
                    num -= (Int32)eAntennaNo.Antenna19;
                }
                if (num >= (Int32)eAntennaNo.Antenna18 && num < (Int32)eAntennaNo.Antenna19)
                {
                    iRs |= eAntennaNo.Antenna18;
                    num -= (Int32)eAntennaNo.Antenna18;
                }
                if (num >= (Int32)eAntennaNo.Antenna17 && num < (Int32)eAntennaNo.Antenna18)
                {
                    iRs |= eAntennaNo.Antenna17;
                    num -= (Int32)eAntennaNo.Antenna17;
                }
                if (num >= (Int32)eAntennaNo.Antenna16 && num < (Int32)eAntennaNo.Antenna17)
                {
                    iRs |= eAntennaNo.Antenna16;
                    num -= (Int32)eAntennaNo.Antenna16;
                }
                if (num >= (Int32)eAntennaNo.Antenna15 && num < (Int32)eAntennaNo.Antenna16)
                {
                    iRs |= eAntennaNo.Antenna15;
                    num -= (Int32)eAntennaNo.Antenna15;
                }
                if (num >= (Int32)eAntennaNo.Antenna14 && num < (Int32)eAntennaNo.Antenna15)
                {
                    iRs |= eAntennaNo.Antenna14;
                    num -= (Int32)eAntennaNo.Antenna14;
                }
                if (num >= (Int32)eAntennaNo.Antenna13 && num < (Int32)eAntennaNo.Antenna14)
                {
                    iRs |= eAntennaNo.Antenna13;
                    num -= (Int32)eAntennaNo.Antenna13;
                }
                if (num >= (Int32)eAntennaNo.Antenna12 && num < (Int32)eAntennaNo.Antenna13)
                {
                    iRs |= eAntennaNo.Antenna12;
                    num -= (Int32)eAntennaNo.Antenna12;
                }
                if (num >= (Int32)eAntennaNo.Antenna11 && num < (Int32)eAntennaNo.Antenna12)
                {
                    iRs |= eAntennaNo.Antenna11;
                    num -= (Int32)eAntennaNo.Antenna11;
                }
                if (num >= (Int32)eAntennaNo.Antenna10 && num < (Int32)eAntennaNo.Antenna11)
                {
                    iRs |= eAntennaNo.Antenna10;
                    num -= (Int32)eAntennaNo.Antenna10;
                }
                if (num >= (Int32)eAntennaNo.Antenna9 && num < (Int32)eAntennaNo.Antenna10)
                {
                    iRs |= eAntennaNo.Antenna9;
                    num -= (Int32)eAntennaNo.Antenna9;
                }
                if (num >= (Int32)eAntennaNo.Antenna8 && num < (Int32)eAntennaNo.Antenna9)
                {
                    iRs |= eAntennaNo.Antenna8;
                    num -= (Int32)eAntennaNo.Antenna8;
                }
                if (num >= (Int32)eAntennaNo.Antenna7 && num < (Int32)eAntennaNo.Antenna8)
                {
                    iRs |= eAntennaNo.Antenna7;
                    num -= (Int32)eAntennaNo.Antenna7;
                }
                if (num >= (Int32)eAntennaNo.Antenna6 && num < (Int32)eAntennaNo.Antenna7)
                {
                    iRs |= eAntennaNo.Antenna6;
                    num -= (Int32)eAntennaNo.Antenna6;
                }
                if (num >= (Int32)eAntennaNo.Antenna5 && num < (Int32)eAntennaNo.Antenna6)
                {
                    iRs |= eAntennaNo.Antenna5;
                    num -= (Int32)eAntennaNo.Antenna5;
                }
                if (num >= (Int32)eAntennaNo.Antenna4 && num < (Int32)eAntennaNo.Antenna5)
                {
                    iRs |= eAntennaNo.Antenna4;
                    num -= (Int32)eAntennaNo.Antenna4;
                }
                if (num >= (Int32)eAntennaNo.Antenna3 && num < (Int32)eAntennaNo.Antenna4)
                {
                    iRs |= eAntennaNo.Antenna3;
                    num -= (Int32)eAntennaNo.Antenna3;
                }
                if (num >= (Int32)eAntennaNo.Antenna2 && num < (Int32)eAntennaNo.Antenna3)
                {
                    iRs |= eAntennaNo.Antenna2;
                    num -= (Int32)eAntennaNo.Antenna2;
                }
                if (num >= (Int32)eAntennaNo.Antenna1 && num < (Int32)eAntennaNo.Antenna2)
                {
                    // The last flag needs no subtraction because no check follows it.
                    iRs |= eAntennaNo.Antenna1;
                }

                return iRs;
            }
            catch
            {
                return iRs;
            }
        }

        public String GetReaderANT2(String connID)
        {
            try
            {
                String Data = String.Empty;

                int num = 0;

                String sRs = CLReader.RFID_OPTION.GetReaderANT(connID);

                String[] sMsg = sRs.Split('|');

                // In a reply with fields after the mask, the second field is split on '&' into
                // "key,value" pairs. The pair keyed "25" holds a hex count of 256-sized steps that
                // is added back; for example, "1|25,0003" gives 1 + 3 * 256 = 769.
                if(sMsg.Length>1)
                {
                    num += System.Convert.ToInt32(sMsg[0]);

                    String[] tMsg = sMsg[1].Split('&');

                    foreach (String item in tMsg)
                    {
                        String[] iMsg = item.Split(',');

                        if (iMsg[0].Equals("25"))
                        {
                            // The value is parsed as base 16, so "000f" is 15 and adds 3840.
                            num += System.Convert.ToInt32(iMsg[1], 16) * 256;
                        }
                    }
                }
                else
                {
                    // A reply with no '|' is the whole mask.
                    num = System.Convert.ToInt32(sMsg[0]);
                }

                // This is the same descending split as GetReaderANT, but each antenna number is
                // put in front of the text, so the list comes out ascending; antennas 9 and 1 give
                // "1,9".
                if (num >= (Int32)eAntennaNo.Antenna24)
                {
                    Data = "24," + Data;
                    num -= (Int32)eAntennaNo.Antenna24;
                }
                if (num >= (Int32)eAntennaNo.Antenna23 && num < (Int32)eAntennaNo.Antenna24)
                {
                    Data = "23," + Data;
                    num -= (Int32)eAntennaNo.Antenna23;
                }
                if (num >= (Int32)eAntennaNo.Antenna22 && num < (Int32)eAntennaNo.Antenna23)
                {
                    Data = "22," + Data;
                    num -= (Int32)eAntennaNo.Antenna22;
                }
                if (num >= (Int32)eAntennaNo.Antenna21 && num < (Int32)eAntennaNo.Antenna22)
                {
                    Data = "21," + Data;
                    num -= (Int32)eAntennaNo.Antenna21;
                }
                if (num >= (Int32)eAntennaNo.Antenna20 && num < (Int32)eAntennaNo.Antenna21)
                {
                    Data = "20," + Data;
                    num -= (Int32)eAntennaNo.Antenna20;
                }
                if (num >= (Int32)eAntennaNo.Antenna19 && num < (Int32)eAntennaNo.Antenna20)
                {
                    Data = "19," + Data;
                    num -= (Int32)eAntennaNo.Antenna19;
                }
                if (num >= (Int32)eAntennaNo.Antenna18 && num < (Int32)eAntennaNo.Antenna19)
                {
                    Data = "18," + Data;
                    num -= (Int32)eAntennaNo.Antenna18;
                }
                if (num >= (Int32)eAntennaNo.Antenna17 && num < (Int32)eAntennaNo.Antenna18)
                {
                    Data = "17," + Data;
                    num -= (Int32)eAntennaNo.Antenna17;
                }
                if (num >= (Int32)eAntennaNo.Antenna16 && num < (Int32)eAntennaNo.Antenna17)
                {
                    Data = "16," + Data;
                    num -= (Int32)eAntennaNo.Antenna16;
                }
                if (num >= (Int32)eAntennaNo.Antenna15 && num < (Int32)eAntennaNo.Antenna16)
                {
                    Data = "15," + Data;
                    num -= (Int32)eAntennaNo.Antenna15;
                }
                if (num >= (Int32)eAntennaNo.Antenna14 && num < (Int32)eAntennaNo.Antenna15)
                {
                    Data = "14," + Data;
                    num -= (Int32)eAntennaNo.Antenna14;
                }
                if (num >= (Int32)eAntennaNo.Antenna13 && num < (Int32)eAntennaNo.Antenna14)
                {
                    Data = "13," + Data;
                    num -= (Int32)eAntennaNo.Antenna13;
                }
                if (num >= (Int32)eAntennaNo.Antenna12 && num < (Int32)eAntennaNo.Antenna13)
                {
                    Data = "12," + Data;
                    num -= (Int32)eAntennaNo.Antenna12;
                }
                if (num >= (Int32)eAntennaNo.Antenna11 && num < (Int32)eAntennaNo.Antenna12)
                {
                    Data = "11," + Data;
                    num -= (Int32)eAntennaNo.Antenna11;
                }
                if (num >= (Int32)eAntennaNo.Antenna10 && num < (Int32)eAntennaNo.Antenna11)
                {
                    Data = "10," + Data;
                    num -= (Int32)eAntennaNo.Antenna10;
                }
                if (num >= (Int32)eAntennaNo.Antenna9 && num < (Int32)eAntennaNo.Antenna10)
                {
                    Data = "9," + Data;
                    num -= (Int32)eAntennaNo.Antenna9;
                }
                if (num >= (Int32)eAntennaNo.Antenna8 && num < (Int32)eAntennaNo.Antenna9)
                {
                    Data = "8," + Data;
                    num -= (Int32)eAntennaNo.Antenna8;
                }
                if (num >= (Int32)eAntennaNo.Antenna7 && num < (Int32)eAntennaNo.Antenna8)
                {
                    Data = "7," + Data;
                    num -= (Int32)eAntennaNo.Antenna7;
                }
                if (num >= (Int32)eAntennaNo.Antenna6 && num < (Int32)eAntennaNo.Antenna7)
                {
                    Data = "6," + Data;
                    num -= (Int32)eAntennaNo.Antenna6;
                }
                if (num >= (Int32)eAntennaNo.Antenna5 && num < (Int32)eAntennaNo.Antenna6)
                {
                    Data = "5," + Data;
                    num -= (Int32)eAntennaNo.Antenna5;
                }
                if (num >= (Int32)eAntennaNo.Antenna4 && num < (Int32)eAntennaNo.Antenna5)
                {
                    Data = "4," + Data;
                    num -= (Int32)eAntennaNo.Antenna4;
                }
                if (num >= (Int32)eAntennaNo.Antenna3 && num < (Int32)eAntennaNo.Antenna4)
                {
                    Data = "3," + Data;
                    num -= (Int32)eAntennaNo.Antenna3;
                }
                if (num >= (Int32)eAntennaNo.Antenna2 && num < (Int32)eAntennaNo.Antenna3)
                {
                    Data = "2," + Data;
                    num -= (Int32)eAntennaNo.Antenna2;
                }
                if (num >= (Int32)eAntennaNo.Antenna1 && num < (Int32)eAntennaNo.Antenna2)
                {
                    Data = "1," + Data;
                }

                // Removes the trailing comma. With no antenna found the result is empty.
                return Data.TrimEnd(',');
            }
            catch
            {
                 // Any parse or index failure gives "Error" instead of a partial list.
                 return "Error";
            }
        }

        /// <summary>
        /// 设置读写器韦根配置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="wiegandSwitch">韦根开关</param>
        /// <param name="wiegandFormat">韦根格式</param>
        /// <param name="wiegandDetails">数据输出内容</param>
        /// <param name="OutputAddress">必须等于1或者不填</param>
        /// <returns></returns>
        public Int32 SetReaderWG(string connID, eWiegandSwitch wiegandSwitch, eWiegandFormat wiegandFormat, eWiegandDetails wiegandDetails, Int32 OutputAddress = -1)
        {
            Int32 iRs = -1;

            try
            {
                String sRs = String.Empty;

                String param = "";

                // For example, enum values 1, 0 and 0 give "1|0|0".
                param = (Int32)wiegandSwitch + "|" + (Int32)wiegandFormat + "|" + (Int32)wiegandDetails;

                // -1 is the default meaning "not given". Any other value, 0 included, is appended
                // as "|1,value".
                if (OutputAddress != -1)
                {
                    param += "|1," + OutputAddress;
                }

                sRs = CLReader.PARAM_SET.SetReaderWG(connID, param);

                iRs = GetReturn(sRs);
            }
            catch 
            {

            }

            return iRs;
        }

        public String GetReaderWG(String connID)
        {
            // Expects exactly three fields: the switch, the format and the detail code.
            String[] sRs = CLReader.PARAM_SET.GetReaderWG(connID).Split('|');

            if (sRs.Length == 3)
            {
                String sRet = String.Empty;

                // Each field maps on its own, so an unknown code puts "Error" only in its own
                // slot. For example, "1|2|1" gives "Open|Wiegand66|end_of_the_TID_data" and
                // "1|9|0" gives "Open|Error|end_of_the_EPC_data".
                if (sRs[0] == "0")
                {
                    sRet += "Close|";
                }
                else if (sRs[0] == "1")
                {
                    sRet += "Open|";
                }
                else
                {
                    sRet += "Error|";
                }

                if (sRs[1] == "0")
                {
                    sRet += "Wiegand26|";
                }
                else if (sRs[1] == "1")
                {
                    sRet += "Wiegand34|";
                }
                else if (sRs[1] == "2")
                {
                    sRet += "Wiegand66|";
                }
                else
                {
                    sRet += "Error|";
                }

                if (sRs[2] == "0")
                {
                    sRet += "end_of_the_EPC_data";
                }
                else if (sRs[2] == "1")
                {
                    sRet += "end_of_the_TID_data";
                }
                else
                {
                    sRet += "Error";
                }

                return sRet;
            }
            else
            {
                return "Error";
            }
        }


        /// <summary>
        /// 获取GPI状态
        /// </summary>
        /// <returns></returns>
        public String GetReaderGPIState(String connID)
        {
            // The reply is "port,level" pairs joined by '&'.
            String[] sRs = CLReader.PARAM_SET.GetReaderGPIState(connID).Split('&');

            if (sRs.Length > 0)
            {

                String sRet = String.Empty;

                foreach (String item in sRs)
                {
                    // Pairs that do not split into two parts are skipped. A level other than "0"
                    // or "1" discards everything and returns "Error".
                    if (item.Split(',').Length == 2)
                    {
                        if (item.Split(',')[1] == "0")
                        {
                            // For example, "1,0&2,1" becomes "1,Low&2,High".
                            sRet = sRet + item.Split(',')[0] + ",Low&";
                        }
                        else if (item.Split(',')[1] == "1")
                        {
                            sRet = sRet + item.Split(',')[0] + ",High&";
                        }
                        else
                        {
                            return "Error";
                        }
                    }
                }

                return sRet.TrimEnd('&');
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 配置 GPI1
        /// </summary>
        /// <param name="connID">链接标识</param>
        /// <param name="GPINum">GPI端口值</param>
        /// <param name="triggerStart">触发开始条件</param>
        /// <param name="triggerCode">读取EPC或TID指令</param>
        /// <param name="triggeerStop">停止读取条件</param>
        /// <param name="DelayTime">停止方式选择 2 时，此字段生效，取值范围 100- 65535，单位是 10ms。=10 时 过 1s 华停</param>
        /// <param name="isUpload">上传模式</param>
        /// <returns></returns>
        public Int32 SetReaderGPIParam(String connID, eGPI GPINum, eTriggerStart triggerStart, eTriggerCode triggerCode, eTriggerStop triggeerStop, String DelayTime, Boolean isUpload)
        {
            Int32 iRs = -1;
            try
            {
                String sRs = String.Empty;
                String param = String.Empty;
                // Fields in order: GPI port, start condition, read command, stop condition, then
                // an optional stop setting. Port 1 with start 3 gives "1|3|" at this point.
                param = (Int32)GPINum + "|" + (Int32)triggerStart + "|";

                Int32 iCode = (Int32)triggerCode;

                // Each trigger enum value picks a fixed command string that is sent as is.
                // GetReaderGPIParam compares reply fields with these same strings, so the two
                // lists must change together.
                if (iCode == (Int32)eTriggerCode.Single_Antenna_read_EPC)
                {
                    param += "021000020101|";
                }
                else if (iCode == (Int32)eTriggerCode.Single_Antenna_read_EPC_and_TID)
                {
                    param += "021000050101020006|";
                }
                else if (iCode == (Int32)eTriggerCode.Double_Antenna_read_EPC)
                {
                    param += "021000020301|";
                }
                else if (iCode == (Int32)eTriggerCode.Double_Antenna_read_EPC_and_TID)
                {
                    param += "021000050301020006|";
                }
                else if (iCode == (Int32)eTriggerCode.Four_Antenna_read_EPC)
                {
                    param += "021000020F01|";
                }
                else if (iCode == (Int32)eTriggerCode.Four_Antenna_read_EPC_and_TID)
                {
                    param += "021000050F01020006|";
                }
                else if (iCode == (Int32)eTriggerCode.Eight_Antenna_read_EPC)
                {
                    param += "02100002FF01|";
                }
                else if (iCode == (Int32)eTriggerCode.Eight_Antenna_read_EPC_and_TID)
                {
                    param += "02100005FF01020006|";
                }
                else if (iCode == (Int32)eTriggerCode.Antenna12_read_EPC)
                {
                    param += "02100005FF010A000F|";
                }
                else if (iCode == (Int32)eTriggerCode.Antenna12_read_EPC_and_TID)
                {
                    param += "02100008FF010200060A000F|";
                }
                else if (iCode == (Int32)eTriggerCode.Antenna24_read_EPC)
                {
                    param += "02100005FF010AFFFF|";
                }
                else if (iCode == (Int32)eTriggerCode.Antenna24_read_EPC_and_TID)
                {
                    param += "02100008FF010200060AFFFF|";
                }
                else
                {
                    // An unmatched trigger code leaves the command field empty, giving
                    // "port|start||".
                    param += "|";
                }

                param += (Int32)triggeerStop + "|";

                if (triggeerStop == eTriggerStop.Delay)
                {
                    // DelayTime is appended as given, without a range check.
                    param += "1," + DelayTime;
                }

                // OFF adds "2,0" when isUpload is true and "2,1" when it is false.
                if (triggeerStop == eTriggerStop.OFF)
                {
                    if (isUpload)
                    {
                        param += "2,0";
                    }
                    else
                    {
                        param += "2,1";
                    }
                }

                // Other stop conditions add nothing. The trailing '|' is trimmed, so an unmatched
                // command with stop 4 sends "1|3||4".
                sRs = CLReader.PARAM_SET.SetReaderGPIParam(connID, param.TrimEnd('|'));

                iRs = GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRs;
        }


        /// <summary>
        /// 获取GPI触发信号配置
        /// </summary>
        /// <returns></returns>
        public String GetReaderGPIParam(string connID, eGPI GPINum)
        {
            // The port is sent as the enum's integer value. The reply has five fields on this path
            // or four on the next.
            String[] sRs = CLReader.PARAM_SET.GetReaderGPIParam(connID,((Int32)GPINum).ToString()).Split('|');

            if (sRs.Length == 5)
            {
                String sRet = String.Empty;

                // Field 0 is the start condition, with codes 0 to 5.
                if (sRs[0].Equals("0"))
                {
                    sRet += "OFF|";
                }
                else if (sRs[0].Equals("1"))
                {
                    sRet += "Low level|";
                }
                else if (sRs[0].Equals("2"))
                {
                    sRet +="High level|";
                }
                else if (sRs[0].Equals("3"))
                {
                    sRet += "Rising edge|";
                }
                else if (sRs[0].Equals("4"))
                {
                    sRet += "Falling edge|";
                }
                else if (sRs[0].Equals("5"))
                {
                    sRet += "Any edge|";
                }
                else
                {
                    sRet += "Error|";
                }

                // Field 1 is the command. The twelve strings SetReaderGPIParam can send get names;
                // anything else is reported as "Custom Read".
                if (sRs[1].Equals("021000020101"))
                {
                    sRet += "Single Antenna read EPC|";
                }
                else if (sRs[1].Equals("021000050101020006"))
                {
                    sRet += "Single Antenna read EPC and TID|";
                }
                else if (sRs[1].Equals("021000020301"))
                {
                    sRet += "Double Antenna read EPC|";
                }
                else if (sRs[1].Equals("021000050301020006"))
                {
                    sRet += "Double Antenna read EPC and TID|";
                }
                else if (sRs[1].Equals("021000020F01"))
                {
                    sRet += "Four Antenna read EPC|";
                }
                else if (sRs[1].Equals("021000050F01020006"))
                {
                    sRet += "Four Antenna read EPC and TID|";
                }
                else if (sRs[1].Equals("02100002FF01"))
                {
                    sRet += "Eight Antenna read EPC|";
                }
                else if (sRs[1].Equals("02100005FF01020006"))
                {
                    sRet += "Eight Antenna read EPC and TID|";
                }
                else if (sRs[1].Equals("02100005FF010A000F"))
                {
                    sRet += "12 Antenna read EPC|";
                }
                else if (sRs[1].Equals("02100008FF010200060A000F"))
                {
                    sRet += "12 Antenna read EPC and TID|";
                }
                else if (sRs[1].Equals("02100005FF010AFFFF"))
                {
                    sRet += "24 Antenna read EPC|";
                }
                else if (sRs[1].Equals("02100008FF010200060AFFFF"))
                {
                    sRet += "24 Antenna read EPC and TID|";
                }
                else
                {
                    sRet += "Custom Read|";
                }

                // Field 2 is the stop condition, which adds code 6, "Delay", to the start labels.
                if (sRs[2].Equals("0"))
                {
                    sRet += "OFF|";
                }
                else if (sRs[2].Equals("1"))
                {
                    sRet += "Low level|";
                }
                else if (sRs[2].Equals("2"))
                {
                    sRet += "High level|";
                }
                else if (sRs[2].Equals("3"))
                {
                    sRet += "Rising edge|";
                }
                else if (sRs[2].Equals("4"))
                {
                    sRet += "Falling edge|";
                }
                else if (sRs[2].Equals("5"))
                {
                    sRet += "Any edge|";
                }
                else if(sRs[2].Equals("6"))
                {
                    sRet += "Delay|";
                }
                else
                {
                    sRet += "Error|";
                }

                // Field 3 is passed through unchanged.
                sRet += sRs[3] + "|";

                // Field 4 appends "ON" for "0" and "OFF" for "1". Anything else appends nothing,
                // leaving the result ending in '|'.
                if (sRs[4].Equals("0"))
                {
                    sRet += "ON";
                }

                if (sRs[4].Equals("1"))
                {
                    sRet += "OFF";
                }

                return sRet;

            }//5
            else if (sRs.Length == 4)
            {
                // The four-field form names only the first six commands and reports others as
                // "Error|". For an unknown start or stop code it adds nothing instead of "Error".
                String sRet = String.Empty;

                if ((sRs[0]) == "0")
                {
                    sRet += "OFF|";
                }
                else if (sRs[0] == "1")
                {
                    sRet += "Low level|";
                }
                else if (sRs[0] == "2")
                {
                    sRet += "High level|";
                }
                else if (sRs[0] == "3")
                {
                    sRet += "Rising edge|";
                }
                else if (sRs[0] == "4")
                {
                    sRet += "Falling edge|";
                }
                else if (sRs[0] == "5")
                {
                    sRet += "Any edge|";
                }

                if (sRs[1] == "021000020101")
                {
                    sRet += "Single Antenna read EPC|";
                }
                else if (sRs[1] == "021000050101020006")
                {
                    sRet += "Single Antenna read EPC and TID|";
                }
                else if (sRs[1] == "021000020301")
                {
                    sRet += "Double Antenna read EPC|";
                }
                else if (sRs[1] == "021000050301020006")
                {
                    sRet += "Double Antenna read EPC and TID|";
                }
                else if (sRs[1] == "021000020F01")
                {
                    sRet += "Four Antenna read EPC|";
                }
                else if (sRs[1] == "021000050F01020006")
                {
                    sRet += "Four Antenna read EPC and TID|";
                }
                else
                {
                    sRet += "Error|";
                }

                if (sRs[2] == "0")
                {
                    sRet += "OFF|";
                }
                else if (sRs[2] == "1")
                {
                    sRet += "Low level|";
                }
                else if (sRs[2] == "2")
                {
                    sRet += "High level|";
                }
                else if (sRs[2] == "3")
                {
                    sRet += "Rising edge|";
                }
                else if (sRs[2] == "4")
                {
                    sRet += "Falling edge|";
                }
                else if (sRs[2] == "5")
                {
                    sRet += "Any edge|";
                }else if(sRs[2]=="6")
                {
                    sRet += "Delay|";
                }

                // Field 3 ends the text; the trim then removes a trailing '|' left when that field
                // was empty.
                sRet += sRs[3];

                sRet = sRet.TrimEnd('|');

                return sRet;
            }
            // Any other field count, such as a one-field failure reply, gives "Error".
            return "Error";
        }

        /// <summary>
        /// 设置断点续传
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="Switch">开（true）和关 （false）</param>
        /// <returns></returns>
        public Int32 SetBreakPointUpload(string connID, bool Switch)
        {
            Int32 iRet = -1;
            try
            {
                String sRs = String.Empty;

                String param = string.Empty;

                // true sends "1" and false sends "0".
                if (Switch == true)
                {
                    param = "1";
                }
                else
                {
                    param = "0";
                }

                sRs = CLReader.PARAM_SET.SetBreakPointUpload(connID, param);

                iRet = GetReturn(sRs);
            }
            catch
            {
            }

            return iRet;
        }

        /// <summary>
        /// 获取断点续传
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns>true 开 ， false 关闭</returns>
        public bool GetBreakPointUpload(string connID)
        {
            String sRet = CLReader.PARAM_SET.GetBreakPointUpload(connID);

            // Only an exact "1" is true; a failure reply also reads as false.
            if (sRet=="1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public String GetBreakPointUpload2(string connID)
        {
            String sRet = CLReader.PARAM_SET.GetBreakPointUpload(connID);

            // Unlike GetBreakPointUpload, a reply that is neither "1" nor "0" is reported as
            // "Error".
            if (sRet == "1")
            {
                return "Open";
            }
            else if(sRet=="0")
            {
                return "Close";
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 上传断点数据
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public string GetBreakPointCacheTag(string connID)
        {
            String sRs = CLReader.PARAM_SET.GetBreakPointCacheTag(connID);

            // Reply codes 0, 1 and 2 become the texts shown. Anything else, such as a negative
            // failure code, gives "Error".
            if (sRs == "0")
            {
                return "Success";
            }
            else if(sRs=="1")
            {
                return "Null";
            }
            else if(sRs=="2")
            {
                return "Receive Over";
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 清除断点续传数据
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public Int32 ClearBreakPointCache(string connID)
        {
            Int32 iRet = -1;

            try
            {
                String sRs = CLReader.PARAM_SET.ClearBreakPointCache(connID);

                iRet = this.GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRet;
        }

        /// <summary>
        /// Reader自检
        /// </summary>
        /// <param name="connID">链接标识</param>
        /// <param name="Switch">开（true）和关 （false）</param>
        /// <param name="ip">自检工具上位机ip</param>
        /// <returns></returns>
        public Int32 SetReaderSelfCheck(string connID, bool Switch, String ip)
        {
            Int32 iRet = -1;
            try
            {
                String sRs = String.Empty;

                String param = string.Empty;

                if (Switch == true)
                {
                    // On sends "1|ip" with the ip trimmed. Off sends "0" and ignores ip, which may
                    // then be null.
                    param = "1|" + ip.Trim();
                }
                else
                {
                    param = "0";
                }

                sRs = CLReader.PARAM_SET.SetReaderSelfCheck(connID, param);

                iRet = GetReturn(sRs);
            }
            catch
            {
            }

            return iRet;
        }

        public String GetReaderSelfCheck(string connID)
        {
            String[] sRs = CLReader.PARAM_SET.GetReaderSelfCheck(connID).Split('|');

            // Same shape as GetReaderAutoSleepParam: "1" needs a second field or the index throws
            // to the caller.
            if(sRs[0]=="0")
            {
                return "Close";
            }
            else if(sRs[0]=="1")
            {
                return "Open|"+sRs[1];
            }
            else
            {
                return "Error";
            }
        }

        /// <summary>
        /// 开始搜索WiFi
        /// </summary>
        /// <param name="ConnID"></param>
        /// <returns></returns>
        public Int32 SearchWIFI(String ConnID)
        {
            Int32 iRet = -1;

            try
            {
                String sRs = CLReader.PARAM_SET.SearchWIFI(ConnID);
                // Starts the scan only. The results are fetched page by page through
                // RequestWiFiInfo, as RequestWiFiDataToTxt does.
                iRet = GetReturn(sRs);
            }
            catch
            { 
            
            }

            return iRet;
        }
        /// <summary>
        /// 获取wifi节点, index索引
        /// </summary>
        /// <param name="ConnID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public String RequestWiFiInfo(String ConnID,int index)
        {
            string sRet = "";

            try
            {
                // Any exception leaves the empty string, which RequestWiFiDataToTxt treats as no
                // data.
                sRet = CLReader.PARAM_SET.RequestWiFiInfo(ConnID, index);
                
            }
            catch
            { 
            
            }

            return sRet;
        }

        /// <summary>
        /// 循环获取wifi列表
        /// </summary>
        /// <param name="ConnID"></param>
        /// <param name="filepath">保存完整路径</param>
        /// <returns></returns>
        public bool RequestWiFiDataToTxt(String ConnID,string filepath)
        {
            bool bRet = false;
            System.IO.FileStream fs = null;
            try
            {
                // An existing file is deleted before the first page is checked, so a failed first
                // page leaves no file at all.
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
                // Page 0 is fetched once as a probe. It must start with the eight hex digits
                // "00000000", or nothing is written and false is returned. A non-empty reply
                // shorter than eight characters throws and is caught below.
                string firstdata = CLReader._Config.RequestWiFiInfo(ConnID, 0);
                if (firstdata != "" && firstdata.Substring(0, 8) == "00000000")
                {
                    // OpenOrCreate on the just-deleted path creates a new empty file.
                    fs = new System.IO.FileStream(filepath, System.IO.FileMode.OpenOrCreate);

                    System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
                    // Fetches at most 1024 pages with a 50 ms pause before each request, so a full
                    // run spends about 51 seconds in sleeps alone. Page 0 is requested again here.
                    for (int j = 0; j < 1024; j++)
                    {
                        System.Threading.Thread.Sleep(50);
                        string data = CLReader._Config.RequestWiFiInfo(ConnID, j);
                        // A reply containing '|' ends the loop; the pages already written stay in
                        // the file.
                        if (data.Contains("|"))
                        {
                            break;
                        }                            
                        // The first eight characters are the page number in hex; for example,
                        // "0000000A" is page 10.
                        int pageIndex = Convert.ToInt32(data.Substring(0, 8), 16);
                        // A page number other than the expected one ends the loop, except
                        // "FFFFFFFF", which marks the last page and is still written.
                        if (data.Substring(0, 8) != "FFFFFFFF" && pageIndex != j)
                        {
                            break;
                        }
                        // Only the text after the eight-digit header goes to the file, which is
                        // flushed after each page.
                        sw.Write(data.Substring(8));
                        sw.Flush();
                        if (data.Substring(0, 8) == "FFFFFFFF")
                        {
                            break;
                        }
                    }
                    sw.Close();
                    fs.Close();
                    // The method returns true once the loop ends for any reason after a valid
                    // first page, even if it stopped at an unexpected page number.
                    bRet = true;
                }
            }
            catch
            {
                // A page that throws inside the loop leaves the file open; it is closed here.
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return bRet;
        }

        /// <summary>
        /// 连接Wifi
        /// </summary>
        /// <param name="ConnID"></param>
        /// <param name="name">WiFi名称</param>
        /// <param name="pwd">WiFi密码</param>
        /// <param name="authType">解密方式</param>
        /// <param name="encryption">解密算法</param>
        /// <returns></returns>
        public int ConnectWIFI(String ConnID, String name, String pwd, int authType, int encryption)
        {
            int iRet = -1;

            try
            {
                // For example, auth 4 and encryption 3 with a password give "name|1,pwd&2,4&3,3".
                string param = name + "|1," + pwd + "&2," + authType +"&3,"+ encryption;
                // With an empty password only the name is sent, and authType and encryption are
                // dropped. A null password is not equal to "" and goes into the long form.
                if (pwd == "")
                {
                    param = name;
                }
                string sRs = CLReader.PARAM_SET.ConnectWIFI(ConnID, param);
                iRet = GetReturn(sRs);
            }
            catch
            {

            }

            return iRet;
        }


        /// <summary>
        /// 获取Wifi连接参数
        /// </summary>
        /// <param name="ConnID"></param>
        /// <returns></returns>
        public String GetWifiConnectInfo(String ConnID)
        {
            string sRet = "";

            try
            {
                // Returns the reply text unparsed, or "" if the call throws.
                sRet = CLReader.PARAM_SET.GetWifiConnectInfo(ConnID);             
            }
            catch
            {

            }

            return sRet;
        }

        /// <summary>
        /// 设置读卡器WifiIP地址
        /// </summary>
        /// <param name="ConnID"></param>
        /// <param name="iP"></param>
        /// <param name="mask"></param>
        /// <param name="gateway"></param>
        /// <returns></returns>
        public Int32 SetReaderWifiIP(string ConnID, string iP, string mask, string gateway)
        {
            Int32 iRet = -1;

            try
            {
                // Same rule and format as SetReaderNetworkPortParam: all three parts must be
                // non-empty, or the method returns -1 without a call.
                if (!string.IsNullOrEmpty(iP) && !string.IsNullOrEmpty(mask) && !string.IsNullOrEmpty(gateway))
                {
                    String sRs = CLReader.PARAM_SET.SetReaderWifiIP(ConnID, iP + "|" + mask + "|" + gateway);

                    iRet = GetReturn(sRs);
                }

            }
            catch
            {

            }

            return iRet;
        }

        /// <summary>
        /// 获取读卡器WifiIP地址
        /// </summary>
        /// <param name="ConnID"></param>
        /// <returns></returns>
        public string GetReaderWifiIP(String ConnID)
        {
            return CLReader.PARAM_SET.GetReaderWifiIP(ConnID);
        }

        /// <summary>
        /// 设置WIFI开关
        /// </summary>
        /// <param name="ConnID"></param>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetWiFiSwitch(string ConnID, bool isOpen)
        {
            Int32 iRet = -1;

            try
            {
                // true sends 1 and false sends 0.
                int num = 0;
                if (isOpen)
                {
                    num = 1;
                }
                string sRet = CLReader.PARAM_SET.SetWiFiSwitch(ConnID, num);
                iRet = GetReturn(sRet);
            }
            catch
            {
            }

            return iRet;
        }

        /// <summary>
        /// 获取WIFI开关状态
        /// </summary>
        /// <param name="ConnID"></param>
        /// <returns></returns>
        public int GetWiFiSwitchState(String ConnID)
        {
            Int32 iRet = -1;

            try
            {
                string sRet = CLReader.PARAM_SET.GetWiFiSwitchState(ConnID);
                // The state is read through GetReturn, so the reply's first '|' field comes back
                // as the number. An unparseable reply gives -1, the same value a thrown call
                // produces.
                iRet = GetReturn(sRet);
            }
            catch
            { 
            
            }

            return iRet;
        }

        /// <summary>
        /// 获取心跳包设置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetHeartbeatSetting(String connID)
        {
            string sRs = "";
            try 
	        {
                sRs = CLReader.PARAM_SET.GetHeartbeat(connID);
                // Any reply starting with '-' is collapsed to "-1", so the specific failure code
                // is not kept.
                if (sRs.StartsWith("-"))
                {
                    sRs = "-1";
                }
	        }
	        catch (Exception )
	        {                
                sRs = "-1";
	        }
            return sRs;
        }


        /// <summary>
        /// 设置心跳包设置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public String SetHeartbeatSetting(String connID, String param)
        {
            string sRs = "";
            try
            {
                // The reply is returned raw, not passed through GetReturn. Only an exception is
                // turned into "-1".
                sRs = CLReader.PARAM_SET.SetHeartbeat(connID, param);
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }

        /// <summary>
        /// 获取数据输出格式设置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetDataOutPutFormat(string connID)
        {
            string sRs = "";
            try
            {
                sRs = CLReader.PARAM_SET.GetDataOutputFormat(connID);
                // As in GetHeartbeatSetting, any negative reply is reduced to "-1"; other replies
                // are returned unparsed.
                if (sRs.StartsWith("-") )
                {
                    sRs = "-1";
                }
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }


        /// <summary>
        /// 设置数据输出格式设置
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="swith">开关</param>
        /// <param name="outPutFormat">输出格式</param>
        /// <param name="outDataType">输出的数据类型</param>
        /// <param name="startData">开始数据</param>
        /// <param name="endData">结束数据</param>
        /// <returns></returns>
        public String SetDataOutPutFormat(string connID, String swith, String outPutFormat, String outDataType, String startData, String endData)
        {
            string sRs = "";
            try
            {
                string param = "";
                //开关 输出格式  数据部分内容  补充0c开始的数据长度 | 开始的数据 | 补充0c结束的数据长度 | 结束的数据
                param += swith + "|" + outPutFormat + "|" + outDataType + "|";
                // Each marker is sent as its length in bytes, in four hex digits, followed by its
                // hex digits. An odd digit count is rounded up. For example, "0D0A" is sent as "00020D0A" and "ABC"
                // as "0002ABC".
                param += ((startData.Length % 2 == 0) ? startData.Length / 2 : (startData.Length + 1) / 2).ToString("X4") + startData + "|" +
                    "00|" + "00" + "|" +
                    ((endData.Length % 2 == 0) ? endData.Length / 2 : (endData.Length + 1) / 2).ToString("X4") + endData;
                // For example, switch "1", format "0", type "1", start "02" and end "03" send
                // "1|0|1|000102|00|00|000103". A null start or end throws, and the method returns
                // "-1".
                sRs = CLReader.PARAM_SET.SetDataOutputFormat(connID, param);
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }



        /// <summary>
        /// 获取工作模式
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <returns></returns>
        public String GetWhitelistLabelAction(string connID)
        {
            string sRs = "";
            try
            {
                sRs = CLReader.PARAM_SET.GetWhitelistLabelAction(connID);
                // A negative reply is reduced to "-1"; any other reply is returned unparsed.
                if (sRs.StartsWith("-") )
                {
                    sRs = "-1";
                }
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }

        /// <summary>
        /// 设置工作模式
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public String SetWhitelistLabelAction(string connID, String param)
        {
            string sRs = "";
            try
            {
                // The parameter is passed through unchecked, and the reply is returned raw.
                sRs = CLReader.PARAM_SET.SetWhitelistLabelAction(connID, param);
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }

        /// <summary>
        /// 下载白名单
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="dataIndex">下载偏移起始地址</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public String LoadWhiteList(string connID, UInt32 dataIndex, byte[] param)
        {
            string sRs = "";
            try
            {
                // The offset and bytes are passed through unchanged. The reply text is returned
                // raw, with "-1" only for an exception.
                sRs = CLReader.PARAM_SET.LoadWhiteList(connID, dataIndex, param);
            }
            catch (Exception)
            {
                sRs = "-1";
            }
            return sRs;
        }
        /// <summary>
        /// 重启读写器 接收到此命令，读写器将出入启动状态，需要重新连接
        /// </summary>
        /// <param name="connID">链接的标识</param>
        public void ReSetReader(string connID)
        {
            // There is no try block, so any exception from the call reaches the caller, and
            // nothing is returned to show success.
            CLReader.PARAM_SET.ReSetReader(connID);
        }

        /// <summary>
        /// 自定义读取天线驻波比
        /// </summary>
        /// <param name="connID">链接的标识</param>
        /// <param name="antNo">天线号</param>
        /// <returns></returns>
        public String GetAntennaStandingWaveRatio(String connID, Int32 antNo)
        {
            String sRes = "";
            try
            {
                // Stop is called first and again afterwards, each time ignoring its status, so the
                // reader is left stopped after the measurement.
                Stop(connID);
                // Numbers above 128 are sent in the extended form, with antNo / 256 as four hex
                // digits; for example, 512 gives "0|1|1,0002". Smaller numbers go as "antNo|1", so
                // 4 gives "4|1".
                if(antNo>128)
                {
                    CLReader.RFID_OPTION.SendCarrier(connID, "0|1|1,"+ Convert.ToString(antNo / 256,16).PadLeft(4,'0'));
                }
                else
                {
                    CLReader.RFID_OPTION.SendCarrier(connID, antNo+ "|1");
                }

                // The measurement reply is returned raw. If sending the carrier throws, the catch
                // returns "" and the second Stop is skipped.
                sRes = CLReader.RFID_OPTION.Get_0101_05(connID);

                Stop(connID);
            }
            catch (Exception )
            {
            }
            return sRes;
        }


        /// <summary>
        /// 解析返回的状态值
        /// </summary>
        /// <param name="sMsg">需要解析的轮询数值</param>
        /// <returns></returns>
        private int GetReturn(string sMsg)
        {
            // A null or empty reply gives -1. Otherwise the first '|'-separated field is parsed. A
            // non-numeric field gives -1 too.
            int iRet = -1;

            if (!string.IsNullOrEmpty(sMsg)) //非空
            {
                string[] iMsg = sMsg.Split('|');

                // For example, "0" gives 0 and "-3|..." gives -3, so negative codes from the
                // reader and this class's own -1 share the same sign.
                if (!int.TryParse(iMsg[0], out iRet))
                {
                    iRet = -1;
                }

            }
            return iRet;
        }

        /// <summary>
        /// 将byte转换成16进制字符串
        /// </summary>
        /// <param name="iParam"></param>
        /// <returns></returns>
        protected String GetHexStringByByte(byte iParam)
        {
            String sRet = "";
            sRet = MyString.ByteToString(iParam);
            return sRet;
        }

        /// <summary>
        /// 将16进制的???整数转换成反序列的字符串
        /// </summary>
        /// <param name="iParam"></param>
        /// <returns></returns>
        protected String GetHexStringByUInt16(UInt16 iParam)
        {
            String sRet = "";
            // Formatting is left to MyString.ByteToString; this method only supplies the bytes in
            // reversed order.
            sRet = MyString.ByteToString(GetReverseU16(iParam));
            return sRet;
        }

        /// <summary>
        /// 将16进制的4字节整数转换成反序列的字符串
        /// </summary>
        /// <param name="iParam"></param>
        /// <returns></returns>
        protected String GetHexStringByUInt32(UInt32 iParam)
        {
            String sRet = "";
            sRet = MyString.ByteToString(GetReverseU32(iParam));
            return sRet;
        }

        /// <summary>
        /// 获取2字节UInt16转换为反序列的byte[]数组
        /// </summary>
        /// <param name="data">16位无符号整数类型</param>
        /// <returns></returns>
        protected byte[] GetReverseU16(UInt16 data)
        {
            byte[] bRet = new byte[2];
            // BitConverter gives the bytes in machine order. On a little-endian machine the
            // reversal puts the high byte first, so 0x1234 gives {0x12, 0x34}; on a big-endian
            // machine the result comes out low byte first.
            bRet = BitConverter.GetBytes(data);
            Array.Reverse(bRet);
            return bRet;
        }

        /// <summary>
        /// 获取4字节UInt32转换为反序列的byte[]数组
        /// </summary>
        /// <param name="data">32位无符号整数类型</param>
        /// <returns></returns>
        protected byte[] GetReverseU32(UInt32 data)
        {
            byte[] bRet = new byte[4];
            // For example, 0x01020304 gives {0x01, 0x02, 0x03, 0x04} on a little-endian machine.
            bRet = BitConverter.GetBytes(data);
            Array.Reverse(bRet);
            return bRet;
        }
    }
}
