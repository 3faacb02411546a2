/*
 * Turns tag operations into text commands for a reader connection and reduces each reply to an
 * integer status. Each public method builds one parameter string. Main fields are joined by '|',
 * and the optional segments are numbered "n," pieces joined by '&' after the first one. The method
 * sends the string with the connection ID through one CLReader.RFID_OPTION call (StopReader,
 * GetGB, WriteGB, LockGB or DestroyGB) and passes the reply to GetReturn. The class holds no
 * fields, so calls share no state and need no order among themselves. Start addresses go through
 * the byte-reversing helpers at the end. Any exception inside a method is swallowed and reported
 * as -1.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace uhfreader
{
    public class Tag_GB
    {
        public Tag_GB()
        {
        }

        public int Stop(string ConnID)
        {
            // Stays -1 if StopReader throws. Otherwise the value comes from GetReturn, so it can
            // also be -2 for a reply without '|'.
            int nRet = -1;
            try
            {
                string sResult = CLReader.RFID_OPTION.StopReader(ConnID);
                nRet = GetReturn(sResult);
            }
            catch { }
            return nRet;
        }

        public int GetEPC(string ConnID, eAntennaNo antNum, eReadType readType, string accessPassword = "")
        {
            // Antenna values are single-bit flags, so Antenna3 with Inventory gives "4|1". With
            // password "1234" the string becomes "4|1|5,1234". The password segment is opened by
            // '|' here because it is the only optional segment.
            int nRet = -1;
            try
            {
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "|5," + accessPassword.Trim();
                }
                // A null antenna or read type cannot occur because they are enums. A null
                // accessPassword is treated like an empty one by IsNullOrEmpty.
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);                
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配标签EPC
        public int GetEPC_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, string sEPC,  int matchWordStartIndex = -1, string accessPassword = "")
        {
            // gsResult ends with '|', so the match segment "1,..." is the first optional segment
            // and a password follows it after '&'. The match field is type, then a two-byte start
            // bit address, then a one-byte bit length, then the match characters.
            int nRet = -1;
            try
            {
                string gsResult = ((int)antNum).ToString() + "|" + ((int)readType).ToString() + "|";
                string matchStr = "";
                //匹配EPC
                matchStr += "01";//matchType
                // The coding area holds a header word, then the EPC: -1 means start at bit 0x0010,
                // just after the header. An explicit index is shifted by that word, so index 0
                // gives the same "0010".
                if (matchWordStartIndex == -1)
                {
                    matchStr += "0010";
                }
                else
                {
                    // Index 1 gives (1+1)*16 = 32, sent as "0020". The UInt16 cast wraps silently
                    // once the product exceeds 65535.
                    matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));
                }
                // Each character counts as 4 bits after trimming, so "E2001234" gives 32. The byte
                // cast wraps past 63 characters: 64 characters give 256, which becomes 0. A null
                // sEPC throws here, is caught, and returns -1 without sending anything.
                matchStr += MyHelper.MyString.ByteToString((Byte)(sEPC.Trim().Length * 4));
                matchStr += sEPC.Trim();
                // Example: Antenna1, Single, sEPC "ABCD", index -1 and no password give "1|0|1," +
                // "01" + "0010" + the length byte for 16 + "ABCD".
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&5," + accessPassword.Trim();
                }               
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配TID
        public int GetEPC_MatchTID(string ConnID, eAntennaNo antNum, eReadType readType, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // TID matching has no header shift. Index -1 and index 0 both give start 0, and an
            // explicit index is multiplied by 32, so index 1 sends 32 (0x0020) and index 2 sends
            // 64 (0x0040). The match type written is "02".
            int nRet = -1;
            try
            {
                string gsResult = ((int)antNum).ToString() + "|" + ((int)readType).ToString()+ "|";
                string matchStr = "";
                //匹配TID
                matchStr += "02";
                if (matchWordStartIndex == -1)
                {
                    matchStr += "0000";
                }
                else
                {
                    // 2048 * 32 = 65536 wraps to 0 in the UInt16 cast, so indexes from 2048 upward
                    // repeat low addresses.
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 32));
                }
                matchStr += MyHelper.MyString.ByteToString((Byte)(sTID.Trim().Length * 4));
                matchStr += sTID.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }               
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID
        public int GetEPC_TID(string ConnID, eAntennaNo antNum, eReadType readType, int lenght = -1, string accessPassword = "")
        {
            // A "2," segment is always added. With lenght -1 it carries the fixed "0006".
            // Otherwise it carries "01" followed by the count.
            int nRet = -1;
            try
            {
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                if (lenght != -1)
                {
                    // The word count is written as two hex digits, so 5 becomes "05" and 12 "0C".
                    gsResult += "|2,01" + lenght.ToString("X2");
                }
                else
                {
                    gsResult += "|2,0006";
                }
                // A password here follows the "2," segment, so it is joined with '&' and not '|'.
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID 匹配EPC
        public int GetEPC_TID_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            int nRet = -1;
            try
            {
                // The fixed "2,0006" segment, the EPC match and the optional password are joined
                // with '&' in that order. The start address follows the same rule as
                // GetEPC_MatchEPC: -1 and 0 both send 0x0010.
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                gsResult += "|2,0006&";
                string matchStr = "";
                //匹配EPC
                matchStr += "01";//matchType
                if (matchWordStartIndex != -1)
                {
                    // Index 3 gives (3+1)*16 = 64, sent as 0x0040.
                    matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));
                }
                else
                {
                    matchStr += "0010";
                }
                matchStr += MyHelper.MyString.ByteToString((Byte)(sEPC.Trim().Length * 4));
                matchStr += sEPC.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID 匹配TID
        public int GetEPC_TID_MatchTID(string ConnID, eAntennaNo antNum, eReadType readType, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            int nRet = -1;
            try
            {
                // Same layout as GetEPC_TID_MatchEPC, but the match type written is "00". The
                // start address uses the TID rule of index*32: index 1 gives 0x0020, and -1 gives
                // 0x0000.
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                gsResult += "|2,0006&";
                string matchStr = "";
                //匹配TID
                matchStr += "00";//matchType
                if (matchWordStartIndex != -1)
                {
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 32));
                }
                else
                {
                    matchStr += "0000";
                }
                matchStr += MyHelper.MyString.ByteToString((Byte)(sTID.Trim().Length * 4));
                matchStr += sTID.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID和用户数据
        public int GetEPC_TID_UserData(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string subUserData, string accessPassword = "")
        {
            int nRet = -1;
            try
            {
                // Adds a user-data segment after the fixed TID segment. The segment is "3," +
                // sub-area byte + two-byte start + one-byte length, in that order.
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                gsResult += "|2,0006&";
                //用户数据域
                gsResult += "3," + Convert.ToInt32(subUserData).ToString("X2") + GetHexStringByUInt16((UInt16)readStart) + readLen.ToString("X2");
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID和用户数据 带匹配EPC
        public int GetEPC_TID_UserData_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC, string subUserData ,int matchWordStartIndex = -1, string accessPassword = "")
        {
            int nRet = -1;
            try
            {
                // Segment order is TID "2,", user data "3,", EPC match "1,", then an optional
                // password "5,", all joined by '&'. The user-data segment ends with '&' here
                // because the match segment must follow it.
                string gsResult = Convert.ToInt32(antNum).ToString()+ "|" + Convert.ToInt32(readType).ToString();
                gsResult += "|2,0006&";
                //用户数据域
                gsResult += "3," + Convert.ToInt32(subUserData).ToString("X2") + GetHexStringByUInt16((UInt16)readStart) + readLen.ToString("X2") + "&";
                string matchStr = "";
                //匹配EPC
                matchStr += "01";//matchType
                if (matchWordStartIndex != -1)
                {
                    // Index 0 gives 16 (0x0010), the same as the -1 default. Index 2 gives 48
                    // (0x0030).
                    matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));//起始位置
                }
                else
                {
                    matchStr += "0010";
                }
                matchStr += MyHelper.MyString.ByteToString((Byte)(sEPC.Trim().Length * 4));
                matchStr += sEPC.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带TID和用户数据 带匹配TID
        public int GetEPC_TID_UserData_MatchTID(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID, string subUserData ,int matchWordStartIndex = -1, string accessPassword = "")
        {
            int nRet = -1;
            try
            {
                // Same segment order as GetEPC_TID_UserData_MatchEPC, but with a TID match of type
                // "02" whose start is index*32.
                string gsResult = Convert.ToInt32(antNum).ToString() + "|" + Convert.ToInt32(readType).ToString();
                gsResult += "|2,0006&";
                //用户数据域
                gsResult += "3," + Convert.ToInt32(subUserData).ToString("X2") + GetHexStringByUInt16((UInt16)readStart) + readLen.ToString("X2") + "&";
                string matchStr = "";
                //匹配TID
                matchStr += "02";//matchType
                if (matchWordStartIndex != -1)
                {
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 32));
                }
                else
                {
                    matchStr += "0000";
                }
                matchStr += MyHelper.MyString.ByteToString((Byte)(sTID.Trim().Length * 4));
                matchStr += sTID.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))//需要密码
                {
                    gsResult += "&5," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.GetGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //写EPC
        public int WriteEPC(string ConnID, eAntennaNo antNum, string sWriteData)
        {
            // Sends "antenna|16|0000|" followed by a length word and the data. The 16 equals
            // eLockAreaGB.Coding. epcLen counts 4-character words rounded up, so 10 characters
            // give 3 and 12 give 3.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += "16|";
                gsResult += "0000|";
                int epcLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;
                // The word count goes into the high byte: 3 << 8 = 0x300, which Convert.ToString
                // in base 16 renders as "300" and PadLeft turns into "0300".
                short s16 = (short)(epcLen << 8);
                String s16epcLen = Convert.ToString(s16, 16).PadLeft(4, '0');
                // The length word plus the data are right-padded with '0' to a whole number of
                // words. For 10 data characters and epcLen 3, "0300" + 10 characters = 14
                // characters, padded to (3+1)*4 = 16.
                String wEPC = (s16epcLen + sWriteData.Trim()).PadRight((epcLen + 1) * 4, '0');
                gsResult += wEPC;
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配标签EPC
        public int WriteEPC_MatchEPC(string ConnID, eAntennaNo antNum,string sWriteData, string sMatchData,  int matchWordStartIndex ,string accessPassword = "")
        {
            // Builds the same coding-area write as WriteEPC, then adds '|', an EPC match of type
            // "10", and "&2," with the password. The password segment number is 2 for writes,
            // while the read methods use 5. There is no default index here. Passing -1 gives
            // (0)*16 = 0, not the 0x0010 that the read methods send for -1.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += "16|";
                gsResult += "0000|";
                int epcLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;
                short s16 = (short)(epcLen << 8);
                String s16epcLen = Convert.ToString(s16, 16).PadLeft(4, '0');
                String wEPC = (s16epcLen + sWriteData.Trim()).PadRight((epcLen + 1) * 4, '0');
                gsResult += wEPC + "|";
                string matchStr = "";
                //匹配EPC
                matchStr += "10";//matchType
                // The EPC match start here is (index+1)*16 bits: index 1 gives 32, sent as "0020".
                matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4)); 
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }               
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配TID
        public int WriteEPC_MatchTID(string ConnID, eAntennaNo antNum,string sWriteData, string sMatchData, int matchWordStartIndex,string accessPassword = "")
        {
            // Same write payload as WriteEPC_MatchEPC, with a TID match of type "00". The start
            // here is index*16, so index 2 sends 32 (0x0020).
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += "16|";
                gsResult += "0000|";
                int epcLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;
                short s16 = (short)(epcLen << 8);
                String s16epcLen = Convert.ToString(s16, 16).PadLeft(4, '0');
                String wEPC = (s16epcLen + sWriteData.Trim()).PadRight((epcLen + 1) * 4, '0');

                gsResult += wEPC + "|";

                string matchStr = "";
                //匹配TID
                matchStr += "00";//matchType
                matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }               
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //获取指定长度的0字符(长度不包括符号0x)
        private string GetZeroStr(int len)
        {
            // len 3 gives "000". Zero or a negative value gives an empty string.
            if (len <= 0) return "";
            string zeros = string.Empty;
            for (int i = 0; i < len; i++)
            {
                zeros += "0";
            }
            return zeros;
        }

        //写标签用户数据
        public int WriteUserData(string ConnID, eAntennaNo antNum, int childAreaNum, string sWriteData, int offset)
        {
            // The area number is childAreaNum + 48 (eLockAreaGB.UserData), so sub-area 1 sends
            // "49" and sub-area 0 sends "48". It is followed by "0004|", then the zeros from
            // offset, then the data.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += (childAreaNum + (int)eLockAreaGB.UserData).ToString() + "|";
                gsResult += "0004|";
                // The data is right-padded to whole 4-character words, so "ABCDEF" gives dataLen 2
                // and is sent as "ABCDEF00".
                int dataLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;//数据域长度唯一
                string wData = sWriteData.Trim().PadRight(dataLen * 4, '0');
                // The zeros go directly in front of the data with no separator. Offset 2 with data
                // "1234" sends "001234".
                gsResult += GetZeroStr(offset);//起始地址是十六进制
                gsResult += wData;
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配标签EPC 写标签用户数据
        public int WriteUserData_MatchEPC(string ConnID, eAntennaNo antNum, int childAreaNum, string sWriteData, int offset, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Same payload as WriteUserData, then '|', an EPC match of type "10" starting at
            // (index+1)*16, and an optional "&2," password.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += (childAreaNum + (int)eLockAreaGB.UserData).ToString() + "|";
                gsResult += "0004|";
                int dataLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;//数据域长度唯一
                string wData = sWriteData.Trim().PadRight(dataLen * 4, '0');
                gsResult += GetZeroStr(offset);//起始地址是十六进制
                gsResult += wData + "|";
                string matchStr = "";
                //匹配EPC
                matchStr += "10";//matchType
                matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }               
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //带匹配TID 写标签用户数据
        public int WriteUserData_MatchTID(string ConnID, eAntennaNo antNum, int childAreaNum, string sWriteData, int offset,string sMatchData, int matchWordStartIndex,string accessPassword = "")
        {
            // Same payload as WriteUserData, then '|', a TID match of type "00" starting at
            // index*16 (index 1 gives 0x0010), and an optional "&2," password.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += (childAreaNum + (int)eLockAreaGB.UserData).ToString() + "|";
                gsResult += "0004|";
                int dataLen = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;//数据域长度唯一
                string wData = sWriteData.Trim().PadRight(dataLen * 4, '0');
                gsResult += GetZeroStr(offset);//起始地址是十六进制
                gsResult += wData +"|";
                string matchStr = "";
                //匹配TID
                matchStr += "00";//matchType
                matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;
        }

        //写标签访问密码
        public int WriteAccessPassWord(string ConnID, eAntennaNo antNum, string sWriteData, string accessPassword = "")
        {
            // Only an 8-character value is sent. Any other length skips the reader call and
            // returns -1. The command is "antenna|32|0002|value", where 32 equals
            // eLockAreaGB.Security. Neither the value nor the password is trimmed, so a leading
            // space still counts toward the 8 characters.
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0002|";
                    gsResult += sWriteData;
                    if (!string.IsNullOrEmpty(accessPassword))
                    {
                        gsResult += "|2," + accessPassword;
                    }
                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //带匹配TID，写标签访问密码
        public int WriteAccessPassWord_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData,string sMatchData,int matchWordStartIndex, string accessPassword)
        {
            // The password segment is required here and comes before the match segment. It is
            // opened by '|' and the match by '&'. An empty accessPassword still sends "|2,". The
            // TID match start is index*16 with type "00".
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0002|";
                    gsResult += sWriteData;
                    gsResult += "|2," + accessPassword;

                    string matchStr = "";
                    //匹配TID
                    matchStr += "00";//matchType
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                    matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                    matchStr += sMatchData.Trim();
                    gsResult += "&1," + matchStr;

                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //带匹配EPC，写标签访问密码
        public int WriteAccessPassWord_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same layout as WriteAccessPassWord_MatchTID, with match type "10". The start is
            // index*16 without the +1 shift used in WriteEPC_MatchEPC, so index 1 sends 0x0010.
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0002|";
                    gsResult += sWriteData;
                    gsResult += "|2," + accessPassword;

                    string matchStr = "";
                    //匹配EPC
                    matchStr += "10";//matchType
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                    matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                    matchStr += sMatchData.Trim();
                    gsResult += "&1," + matchStr;

                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //写标签保护密码
        public int WriteDestroyPassWord(string ConnID, eAntennaNo antNum, string sWriteData, string accessPassword = "")
        {
            // Same checks and layout as WriteAccessPassWord, but it writes at "0000" in area 32
            // instead of "0002". Values that are not 8 characters long return -1 without a reader
            // call.
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0000|";
                    gsResult += sWriteData;
                    if (!string.IsNullOrEmpty(accessPassword))
                    {
                        gsResult += "|2," + accessPassword;
                    }
                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //带匹配TID，写标签保护密码
        public int WriteDestroyPassWord_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same as WriteAccessPassWord_MatchTID except for the "0000" address. The password is
            // required and precedes the TID match, and the start is index*16.
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0000|";
                    gsResult += sWriteData;
                    gsResult += "|2," + accessPassword;

                    string matchStr = "";
                    //匹配TID
                    matchStr += "00";//matchType
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                    matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                    matchStr += sMatchData.Trim();
                    gsResult += "&1," + matchStr;

                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //带匹配EPC，写标签保护密码
        public int WriteDestroyPassWord_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same as WriteAccessPassWord_MatchEPC except for the "0000" address. It uses match
            // type "10" and start index*16.
            int nRet = -1;
            try
            {
                if (sWriteData.Length == 8)
                {
                    string gsResult = "";
                    gsResult += ((int)antNum).ToString() + "|";
                    gsResult += "32|";
                    gsResult += "0000|";
                    gsResult += sWriteData;
                    gsResult += "|2," + accessPassword;

                    string matchStr = "";
                    //匹配EPC
                    matchStr += "10";//matchType
                    matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                    matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                    matchStr += sMatchData.Trim();
                    gsResult += "&1," + matchStr;

                    string sResult = CLReader.RFID_OPTION.WriteGB(ConnID, gsResult);
                    nRet = GetReturn(sResult);
                    return nRet;
                }
            }
            catch { }
            return nRet;

        }

        //锁定标签
        public int Lock(string ConnID, eAntennaNo antNum, eLockAreaGB lockArea, eLockTypeGB lockType, string accessPassword = "")
        {
            // Sends "antenna|area|type" through LockGB. For example, Antenna2 locking UserData as
            // Unreadable_Unwritable gives "2|48|3". A password is appended untrimmed as "|2,...".
            int nRet = -1;
            try
            {
                string gsResult = "";
                // For these int-backed enums GetHashCode yields the underlying number, so this
                // produces the same text as the (int) casts used in other methods.
                gsResult += antNum.GetHashCode().ToString()+ "|";
                gsResult += lockArea.GetHashCode().ToString() + "|";
                gsResult += lockType.GetHashCode().ToString();
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "|2," + accessPassword;
                }
                string sResult = CLReader.RFID_OPTION.LockGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        //带匹配EPC，锁定标签
        public int Lock_MatchEPC(string ConnID, eAntennaNo antNum,  eLockAreaGB lockArea, eLockTypeGB lockType, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // After area and type comes '|' and an EPC match of type "10" starting at
            // (index+1)*16. Then an optional trimmed password follows after '&'.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += lockArea.GetHashCode().ToString() + "|";
                gsResult += lockType.GetHashCode().ToString() + "|";
                string matchStr = "";
                //匹配EPC
                matchStr += "10";//matchType
                matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 1) * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.LockGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        //带匹配TID，锁定标签
        public int Lock_MatchTID(string ConnID, eAntennaNo antNum,  eLockAreaGB lockArea, eLockTypeGB lockType, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Same as Lock_MatchEPC but with a TID match of type "00" whose start is index*16.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += lockArea.GetHashCode().ToString() + "|";
                gsResult += lockType.GetHashCode().ToString() + "|";
                string matchStr = "";
                //匹配TID
                matchStr += "00";//matchType
                matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    gsResult += "&2," + accessPassword.Trim();
                }
                string sResult = CLReader.RFID_OPTION.LockGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        //销毁标签
        public int Destroy(string ConnID, eAntennaNo antNum, string destroyPassword)
        {
            // Sends "antenna|password" through DestroyGB. The password has no segment number and
            // is not trimmed or length-checked.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += destroyPassword;
                string sResult = CLReader.RFID_OPTION.DestroyGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        //带匹配EPC，销毁标签
        public int Destroy_MatchEPC(string ConnID, eAntennaNo antNum,string destroyPassword, string sMatchData, int matchWordStartIndex)
        {
            // The password is a main field here, followed by '|' and an EPC match of type "10".
            // This start is (index+2)*16: index 0 sends 32 (0x0020) and index 1 sends 48 (0x0030).
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += destroyPassword +"|";
                string matchStr = "";
                //匹配EPC
                matchStr += "10";//matchType
                matchStr += GetHexStringByUInt16((UInt16)((matchWordStartIndex + 2) * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;

                string sResult = CLReader.RFID_OPTION.DestroyGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        //带匹配TID，销毁标签
        public int Destroy_MatchTID(string ConnID, eAntennaNo antNum, string destroyPassword, string sMatchData, int matchWordStartIndex)
        {
            // Same layout as Destroy_MatchEPC, with a TID match of type "00" whose start is
            // index*16.
            int nRet = -1;
            try
            {
                string gsResult = "";
                gsResult += ((int)antNum).ToString() + "|";
                gsResult += destroyPassword + "|";
                string matchStr = "";
                //匹配TID
                matchStr += "00";//matchType
                matchStr += GetHexStringByUInt16((UInt16)(matchWordStartIndex * 16));
                matchStr += MyHelper.MyString.ByteToString((Byte)(sMatchData.Trim().Length * 4));
                matchStr += sMatchData.Trim();
                gsResult += "1," + matchStr;

                string sResult = CLReader.RFID_OPTION.DestroyGB(ConnID, gsResult);
                nRet = GetReturn(sResult);
                return nRet;
            }
            catch { }
            return nRet;

        }

        /// <summary>
        /// The reply is "status|...". A reply without '|' returns -2, and a null or empty reply
        /// returns -1. A first field that is not numeric also returns -1.
        /// </summary>
        private int GetReturn(string sMsg)
        {
            int nRet = -1;
            try
            {
                if (!string.IsNullOrEmpty(sMsg))
                {
                    // A reply such as "3|" splits into two elements, which is enough to read a
                    // status.
                    string[] arrResult = sMsg.Split('|');

                    if (arrResult.Length >= 2)
                    {
                        // TryParse writes 0 when it fails. Resetting to -1 keeps a reply like
                        // "E|x" from looking the same as a reply whose status is 0.
                        if (!int.TryParse(arrResult[0], out nRet))
                        {
                            nRet = -1;
                        }
                    }
                    else
                    {
                        nRet = -2;
                    }
                }
            }
            catch { }
            return nRet;
        }

        /// <summary>
        /// A single byte needs no reordering, so it goes straight to ByteToString.
        /// </summary>
        protected string GetHexStringByByte(byte iParam)
        {
            string sHexValue = "";
            sHexValue = MyHelper.MyString.ByteToString(iParam);
            return sHexValue;
        }

        /// <summary>
        /// The value is reordered before conversion. On a little-endian machine 0x0010 is passed as
        /// the bytes 0x00, 0x10, so the most significant byte comes first.
        /// </summary>
        protected string GetHexStringByUInt16(UInt16 iParam)
        {
            string sHexValue = "";
            sHexValue = MyHelper.MyString.ByteToString(GetReverseU16(iParam));
            return sHexValue;
        }

        protected string GetHexStringByUInt32(UInt32 iParam)
        {
            string sHexValue = "";
            sHexValue = MyHelper.MyString.ByteToString(GetReverseU32(iParam));
            return sHexValue;
        }

        ///<summary>
        /// 反转16位数
        ///</summary>
        protected byte[] GetReverseU16(UInt16 data)
        {
            // BitConverter.GetBytes returns bytes in the machine's order, which is least
            // significant first on little-endian hosts. Reversing puts 0x1234 in the order {0x12,
            // 0x34} there. On a big-endian host the reversal gives the opposite order.
            byte[] bytes = new byte[2];
            bytes = BitConverter.GetBytes(data);
            Array.Reverse(bytes);
            return bytes;
        }
        ///<summary>
        /// 反转32位数
        ///</summary>
        protected byte[] GetReverseU32(UInt32 data)
        {
            // On a little-endian machine 0x01020304 becomes {0x01, 0x02, 0x03, 0x04} after the
            // reversal.
            byte[] bytes = new byte[4];
            bytes = BitConverter.GetBytes(data);
            Array.Reverse(bytes);
            return bytes;
        }
    }
}
