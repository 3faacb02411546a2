/*
 * Builds pipe-delimited command strings for 6B tag operations (inventory, user-data read with or
 * without a match value, write, lock and lock-state query) and hands each string to the matching
 * CLReader.RFID_OPTION call. The class keeps no state, so its methods can be called in any order
 * on any connection ID. Reply strings of the form "code|detail" are turned into an int by
 * GetReturn, except for the lock-state query, which rewrites its reply into words. The protected
 * helpers turn numbers into hex text in reversed byte order.
 */
using System;
using System.Text;
using System.Threading;
using uhfreader.MyHelper;
namespace uhfreader
{
    /// <summary>
    /// 标签对象类型：6B
    /// </summary>
    public class Tag_6B
    {
        public Tag_6B()
        { }

        /// <summary>
        /// 实时盘存6B标签
        /// </summary>
        /// <param name="ConnID">读写器连接对象</param>
        /// <param name="antNum">读写器天线号(0～15)</param>
        /// <returns>返回结果:0成功 1失败 -1通讯异常 -2程序异常</returns>
        public int Get6B(string ConnID, eAntennaNo antNum, eReadType readType, e6BReaderContent readerContent)
        {
            #region 方法1
            // Starts at -1 so that a swallowed exception from building or sending the command
            // returns -1.
            int iReturn = -1;
            try
            {
                string strSend = "";
                // Enum values are sent as decimal integers, e.g. antenna 1, read type 0, content 2
                // gives "1|0|2".
                strSend = ((int)antNum).ToString() + "|" + ((int)readType).ToString() + "|" + ((int)readerContent).ToString();
                string strMsg = CLReader.RFID_OPTION.Get6B(ConnID, strSend);

                iReturn = this.GetReturn(strMsg);
            }
            catch { }
            return iReturn;
            #endregion
        }

        public int Get6B_UserData(string ConnID, eAntennaNo antNum, eReadType readType, e6BReaderContent readerContent, int readStart, int readLen)
        {
            #region 方法1
            int iReturn = -1;
            try
            {
                string strSend = "";
                strSend = ((int)antNum).ToString() + "|" + ((int)readType).ToString() + "|" + ((int)readerContent).ToString() + "|";
                string strStart;
                string strLen;
                // The cast to byte keeps only the low eight bits, so 300 becomes 44 ("2c"). The
                // hex is lowercase.
                strStart = ((byte)(readStart)).ToString("x");
                strLen = ((byte)(readLen)).ToString("x");
                // Pads to two hex digits so start and length stay fixed-width when joined, e.g. 5
                // gives "05".
                strStart = strStart.Length == 2 ? strStart : "0" + strStart;
                strLen = strLen.Length == 2 ? strLen : "0" + strLen;
                // With start 8 and length 16 the command ends "|1,0810", giving for example
                // "1|0|2|1,0810".
                strSend += "1," + strStart + strLen;

                string strMsg = CLReader.RFID_OPTION.Get6B(ConnID, strSend);
                iReturn = this.GetReturn(strMsg);
            }
            catch { }
            return iReturn;
            #endregion
        }
        /// <summary>
        /// 实时盘存6B标签
        /// </summary>
        /// <param name="ConnID">读写器连接对象</param>
        /// <param name="antNum">读写器天线号(0～15)</param>
        /// <returns>返回结果:0成功 1失败 -1通讯异常 -2程序异常</returns>
        public int Get6B_UserData_MatchTID(string ConnID, eAntennaNo antNum,eReadType readType, e6BReaderContent readerContent, int readStart, int readLen, string sMatchData)
        {
            #region 方法1
            int iReturn = -1;
            try
            {
                string strSend = "";
                strSend = ((int)antNum).ToString() + "|" + ((int)readType).ToString() + "|" + ((int)readerContent).ToString() + "|";
                string strStart;
                string strLen;
                strStart = ((byte)(readStart)).ToString("x");
                strLen = ((byte)(readLen)).ToString("x");
                strStart = strStart.Length == 2 ? strStart : "0" + strStart;
                strLen = strLen.Length == 2 ? strLen : "0" + strLen;
                strSend += "1," + strStart + strLen;
                // The match value is appended unchanged after "&2,", following the "1,startlen"
                // read field.
                strSend += "&2," + sMatchData;

                string strMsg = CLReader.RFID_OPTION.Get6B(ConnID, strSend);
                iReturn = this.GetReturn(strMsg);
            }
            catch { }
            return iReturn;
            #endregion
        }

        /// <summary>
        /// 写6B标签数据
        /// </summary>
        /// <param name="ConnID">读写器连接对象</param>
        /// <param name="antNum">读写器天线号(0～15)</param>
        /// <returns>返回结果:0成功 1失败 -1通讯异常 -2程序异常</returns>
        public int Write6B(string ConnID, eAntennaNo antNum,string sTID, int startIndex, string sWriteData)
        {
            #region 方法1
            int iReturn = -1;
            try
            {
                string strSend = "";
                // Fields are antenna, TID, start index and data. Unlike the read methods, the
                // start index is not zero-padded, so 5 is sent as "5" and 26 as "1a".
                strSend = ((int)antNum).ToString() + "|" + sTID + "|" + ((byte)(startIndex)).ToString("x") + "|";
                strSend += sWriteData;
                string strMsg = CLReader.RFID_OPTION.Write6B(ConnID, strSend);
                iReturn = this.GetReturn(strMsg);
            }
            catch { }
            return iReturn;
            #endregion
        }

        public int Lock6B(string ConnID, eAntennaNo antNum,string  sTID, int lockIndex)
        {
            #region 方法1
            int iReturn = -1;
            try
            {
                string strSend = "";
                // The lock index is sent as a decimal number.
                strSend = ((int)antNum).ToString() + "|" + sTID + "|" + lockIndex;
                string strMsg = CLReader.RFID_OPTION.Lock6B(ConnID, strSend);
                iReturn = this.GetReturn(strMsg);
            }
            catch { }
            return iReturn;
            #endregion
        }

        public string GetLock6B_State(string ConnID, eAntennaNo antNum, string sTID, int lockIndex)
        {
            // Stays "-1" when the call throws, and that value is returned unchanged because it has
            // no '|'.
            string sReturn = "-1";
            try
            {
                string strSend = "";
                strSend = ((int)antNum).ToString() + "|" + sTID + "|" + lockIndex;
                string strMsg = CLReader.RFID_OPTION.GetLock6B(ConnID, strSend);
                sReturn = strMsg;
            }
            catch { }
            string retu = string.Empty;
            // Only a reply with exactly two fields is rewritten. Any other reply is returned raw.
            if (sReturn.Split('|').Length == 2)
            {
                if (sReturn.Split('|')[0] == "0")
                {
                    retu += "Success|";
                }
                else if (sReturn.Split('|')[0] == "1")
                {
                    retu += "Failure|";
                }
                else
                {
                    // A result code other than 0 or 1 returns the raw reply instead of a partial
                    // text.
                    return sReturn;
                }

                // The second field is the lock state. For example, "0|1" becomes "Success|Lock"
                // and "1|0" becomes "Failure|Unlock".
                if (sReturn.Split('|')[1] == "0")
                {
                    retu += "Unlock";
                }
                else if (sReturn.Split('|')[1] == "1")
                {
                    retu += "Lock";
                }
                else
                {
                    return sReturn;
                }
                return retu;
            }
            return sReturn;
        }

        #region 内部方法
        /// <summary>
        /// 获取基础方法返回值
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        private int GetReturn(string sMsg)
        {
            // Null or empty replies give -1. Replies with exactly two fields give their parsed
            // first field. Any other field count gives -2.
            int iReturn = -1;
            if (!string.IsNullOrEmpty(sMsg))
            {
                if (sMsg.Split('|').Length == 2)
                {
                    // The detail after '|' is ignored here. Callers only get the numeric code.
                    int.TryParse(sMsg.Split('|')[0], out iReturn);
                }
                else
                {
                    iReturn = -2;
                }
            }
            return iReturn;
        }

        protected string GetHexStringByByte(byte iParam)
        {
            string strRe = "";
            strRe = uhfreader.MyHelper.MyString.ByteToString(iParam);
            return strRe;
        }
        protected string GetHexStringByUInt16(UInt16 iParam)
        {
            string strRe = "";
            // Reversing the BitConverter bytes gives big-endian order on a little-endian host. For
            // example, 0x1234 is passed to ByteToString as 12 34.
            strRe = uhfreader.MyHelper.MyString.ByteToString(GetReverseU16(iParam));

            return strRe;
        }
        protected string GetHexStringByUInt32(UInt32 iParam)
        {
            string strRe = "";
            strRe = uhfreader.MyHelper.MyString.ByteToString(GetReverseU32(iParam));

            return strRe;
        }

        protected byte[] GetReverseU16(UInt16 data)
        {
            byte[] re = new byte[2];
            // BitConverter.GetBytes returns a new array in the machine's byte order, so the
            // reverse works on that array.
            re = BitConverter.GetBytes(data);
            Array.Reverse(re);
            return re;
        }

        protected byte[] GetReverseU32(UInt32 data)
        {
            byte[] re = new byte[4];
            // Same as GetReverseU16 but with four bytes. For example, 0x01020304 becomes 01 02 03
            // 04 on a little-endian host.
            re = BitConverter.GetBytes(data);
            Array.Reverse(re);
            return re;
        }
        #endregion
    }
}
