/*
 * Turns tag operations into text parameter strings and passes each one to a CLReader.RFID_OPTION
 * call for the given connection ID. The operations are reads of EPC, TID, user and reserved data,
 * writes, lock, destroy, custom-mode queries and settings, and untraceable settings. Each string
 * starts with the antenna number and fixed fields separated by '|', then option blocks written as
 * key,value and joined by '&'. Read paths pass their finished string through ConvertToNewParam,
 * while the write, lock and destroy paths split antenna numbers above 255 themselves.
 * Int-returning methods parse the reply with GetReturn and give -1 when an exception is caught;
 * string-returning methods hand back the raw reply. The class has no fields, so every call builds
 * its string from scratch.
 */
using System;
using System.Linq;
using System.Text;
using uhfreader.Models;

namespace uhfreader
{
    /// <summary>
    /// Tag_6C的摘要说明
    /// </summary>
    public class Tag_6C
    {
        /// <summary>
        /// Tag_6C的构造函数
        /// </summary>
        public Tag_6C() { }

        /// <summary>
        /// Rewrites a read parameter string so that its antenna field holds the NewAntCheck-reduced
        /// number, and the removed part travels as an extra hex option. Strings with fewer than two
        /// '|' fields come back untouched. Example, supposing NewAntCheck returned 1 for 513:
        /// "513|1|2,0006" becomes "1|1|2,0006" with extraAnt = (513 - 1) / 256 = 2, so
        /// "&amp;10,0002" is added. "513|1" has no comma in its last field, so "|10,0002" is added
        /// instead. A non-numeric first field throws FormatException, which every caller's catch
        /// turns into -1.
        /// </summary>
        public static string ConvertToNewParam(string oldParam, string key = "")
        {
            string newParam = "";
            int antNo = 0;
            // Splitting on '|' means any value placed in a field must itself be free of '|', or it
            // will be treated as a new field.
            string[] fields = oldParam.Split('|');
            if (fields.Length >= 2)
            {
                // The antenna field is parsed once here and again for extraAnt below, so the
                // original number is still available after it is reduced.
                antNo = Convert.ToInt32(fields[0]);
                antNo = Tag_6C.NewAntCheck(antNo);
                // The reduced antenna number replaces the first field; the remaining fields are
                // copied unchanged after it.
                newParam += antNo + "|";

                // Integer division counts what NewAntCheck removed in whole units of 256. A
                // removal smaller than 256 yields 0, and then no extra option is written.
                int extraAnt = (Convert.ToInt32(fields[0]) - antNo) / 256;
                // Fields after the antenna are copied in their original order, each followed by
                // '|'.
                for (int i = 1; i < fields.Length; i++)
                {
                    newParam += fields[i] + "|";
                }
                // TrimEnd drops the last separator, and also any empty trailing fields. For
                // example, "5|1|" splits into "5", "1" and "", is rebuilt as "X|1||", and comes
                // back as "X|1".
                newParam = newParam.TrimEnd('|');

                // Only a nonzero extra value adds anything, so antenna numbers that NewAntCheck
                // leaves alone pass through with just the first field rewritten.
                if (extraAnt > 0)
                {
                    // A comma in the last field means it already holds option blocks, so the extra
                    // block joins them with '&'. Without a comma it opens the option list with
                    // '|'.
                    if (fields[fields.Length - 1].Contains(","))
                    {
                        if (string.IsNullOrEmpty(key))
                        {
                            // Without a key, the block is keyed "10". The value is lowercase hex
                            // padded to four digits: 2 gives "0002", and 300 gives "012c".
                            newParam += "&10," + Convert.ToString(extraAnt, 16).PadLeft(4, '0');
                        }
                        else
                        {
                            // A caller-supplied key replaces "10" verbatim. The value format is
                            // the same four-digit hex.
                            newParam += "&" + key + "," + Convert.ToString(extraAnt, 16).PadLeft(4, '0');
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(key))
                        {
                            newParam += "|10," + Convert.ToString(extraAnt, 16).PadLeft(4, '0');
                        }
                        else
                        {
                            newParam += "|" + key + "," + Convert.ToString(extraAnt, 16).PadLeft(4, '0');
                        }
                    }
                }
                return newParam;
            }
            else
            {
                // With no '|' there is no antenna field to rewrite, so the input is returned as
                // given.
                return oldParam;
            }
        }

        /// <summary>
        /// 对天线号进行新天线号校验
        /// </summary>
        /// <param name="antNum">天线号</param>
        public static int NewAntCheck(int antNum)
        {
            // Strips enum-sized offsets from the antenna number, testing Antenna24 first and then
            // down to Antenna9. Each step subtracts an enum's value only when antNum lies in [that
            // value, next higher value). The first step has no upper bound. Because the checks run
            // top down on the updated number, a value left over from one subtraction can land in a
            // lower range and be reduced again. Numbers below Antenna9's value come back
            // unchanged. The ranges only line up if the enum values ascend from Antenna9 to
            // Antenna24.
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna24))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna24);
            }
            // A number still at or above Antenna24 after the first step fails this test and every
            // later one, because each later test needs it below the next higher value.
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna23) && antNum < Convert.ToInt32(eAntennaNo.Antenna24))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna23);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna22) && antNum < Convert.ToInt32(eAntennaNo.Antenna23))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna22);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna21) && antNum < Convert.ToInt32(eAntennaNo.Antenna22))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna21);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna20) && antNum < Convert.ToInt32(eAntennaNo.Antenna21))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna20);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna19) && antNum < Convert.ToInt32(eAntennaNo.Antenna20))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna19);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna18) && antNum < Convert.ToInt32(eAntennaNo.Antenna19))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna18);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna17) && antNum < Convert.ToInt32(eAntennaNo.Antenna18))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna17);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna16) && antNum < Convert.ToInt32(eAntennaNo.Antenna17))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna16);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna15) && antNum < Convert.ToInt32(eAntennaNo.Antenna16))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna15);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna14) && antNum < Convert.ToInt32(eAntennaNo.Antenna15))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna14);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna13) && antNum < Convert.ToInt32(eAntennaNo.Antenna14))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna13);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna12) && antNum < Convert.ToInt32(eAntennaNo.Antenna13))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna12);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna11) && antNum < Convert.ToInt32(eAntennaNo.Antenna12))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna11);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna10) && antNum < Convert.ToInt32(eAntennaNo.Antenna11))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna10);
            }
            if (antNum >= Convert.ToInt32(eAntennaNo.Antenna9) && antNum < Convert.ToInt32(eAntennaNo.Antenna10))
            {
                antNum -= Convert.ToInt32(eAntennaNo.Antenna9);
            }
            // This reduced number is what ConvertToNewParam and ConvertNewAntByWrite put in the
            // antenna field.
            return antNum;
        }

        /// <summary>
        /// 停止操作
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Stop(String ConnID)
        {
            // Stays -1 if StopReader throws. Otherwise GetReturn decides: -1 for an empty reply,
            // -2 for a reply that is not exactly two '|' fields, or else the parsed first field.
            int iRet = -1;
            try
            {
                string sRet = CLReader.RFID_OPTION.StopReader(ConnID);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 读EPC标签
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC(String ConnID, eAntennaNo antNum, eReadType readType, string accessPassword = "")
        {
            // Builds "ant|readType" from the enum integer values and, when a password is given,
            // adds "|5,pwd" as the only option block. For example, antenna value 1, type 0 and
            // password "00000000" give "1|0|5,00000000". The result code comes from GetReturn.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                // An empty or null password leaves the option list out entirely, so the string
                // ends after the read type.
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The password is trimmed but not checked for length or hex digits.
                    readParam += "|5," + accessPassword.Trim();
                }
                // ConvertToNewParam runs on the finished string, so any extra antenna block lands
                // after the password block, joined with '&' because that block contains a comma.
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签（匹配EPC）（某些射频芯片发送命令的这两种命令不同）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Sends one match block under key 1, made of "01", a four-digit start field, a
            // one-byte bit length and the EPC hex itself. When a password is given it follows
            // after '&' under key 5.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                // The trailing '|' opens the option list, and the match block fills it. That is
                // why the password joins with '&' here rather than '|'.
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim() + "|";

                String sMatchData = "";
                sMatchData += "01";
                // -1 selects the literal "0020", that is 0x20 = 32. This is the number the formula
                // below gives for word 0: (0 + 2) * 16.
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0020";
                }
                else
                {
                    // The start is counted in bits and shifted two words past the given word:
                    // index 1 gives (1 + 2) * 16 = 48 = 0x30. The ushort cast wraps any other
                    // negative index and any product above 65535.
                    sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                }
                // The length byte is the bit count of the hex string, at four bits per digit: 24
                // digits give 96 = 0x60. The byte cast keeps only the low 8 bits, so the count is
                // exact only up to 63 digits.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                // The EPC is trimmed both for the bit count and for the data, so the two always
                // agree.
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Same layout as GetEPC_MatchEPC, but the first two digits are "02" and the start
            // field is matchWordStartIndex * 16, with no two-word shift.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim() + "|";

                String sMatchData = "";
                sMatchData += "02";
                if (matchWordStartIndex == -1)
                {
                    // "0000" is what the formula below gives for word 0.
                    sMatchData += "0000";
                }
                else
                {
                    // Word 3 gives 3 * 16 = 48 = 0x30. The EPC-match variants would send 80 for
                    // the same index.
                    sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                }
                // The bit length is again the hex digit count times four: a 24-digit TID gives 96.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID(String ConnID, eAntennaNo antNum, eReadType readType, int lenght = -1, string accessPassword = "")
        {
            // Adds a fixed "2," block after the read type. The password block, when present,
            // follows with '&' because the "2," block already opened the option list with '|'.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                // lenght == -1 keeps the fixed "0006" field; any other value replaces it with "01"
                // plus the hex count. X2 is only a minimum width, so 256 prints "100" and -2
                // prints "FFFFFFFE".
                if (lenght == -1)
                {
                    readParam += "|2,0006";
                }
                else
                {
                    // The word count is written as two hex digits. For example, 12 gives "010C".
                    readParam += "|2,01" + lenght.ToString("X2");

                }
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The password comes last, so ConvertToNewParam sees a comma in the final
                    // field and joins any extra antenna block with '&'.
                    readParam += "&5," + accessPassword.Trim();
                }
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Combines the fixed "2,0006" block with an EPC match block built as in
            // GetEPC_MatchEPC. The blocks go 2, 1 and then an optional 5.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                // The '&' at the end is what attaches the match block. Without it, "0006" and "1,"
                // would run together into one value.
                readParam += "|2,0006&";
                String sMatchData = "";
                sMatchData += "01";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0020";
                }
                else
                {
                    // Start word 4 gives (4 + 2) * 16 = 96 = 0x60.
                    sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                }
                // An 8-digit EPC gives a length byte of 32.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The password block ends the string, after the match block.
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // TID block plus a TID match block as in GetEPC_MatchTID. The blocks appear in the
            // order 2, 1 and then an optional 5.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                String sMatchData = "";
                sMatchData += "02";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0000";
                }
                else
                {
                    // Word 2 gives 32 here; the same index in an EPC match would give 64.
                    sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                }
                // A 16-digit TID gives a length byte of 64.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和用户数据
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string accessPassword = "")
        {
            // Requests three blocks in a fixed order: the "2,0006" block, a key-3 block holding
            // the start and length, and an optional password under key 5. Both casts limit the
            // ranges: readStart keeps only 0-65535 and readLen only 0-255.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                // The start is sent as 4 big-endian hex digits. The length is sent as a byte in
                // two hex digits, so 5 gives "05" and 16 gives "10".
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                // The key-3 block has no trailing '&', so the password adds its own separator.
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和用户数据（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Sends the blocks in the order 2, 3, 1 and an optional 5. Each block but the last
            // ends with '&', so the next one attaches without a separator of its own.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                // readStart is cast to ushort and readLen to byte, so only 0-65535 and 0-255 go
                // out unchanged. A readLen of 300 would go out as 44, written "2c".
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0020";
                }
                else
                {
                    // Word 1 gives (1 + 2) * 16 = 48.
                    sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                }
                // The length byte is four times the trimmed EPC's digit count.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和用户数据（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Same blocks as the EPC-match version, but with a TID match block. The branches below
            // are written in the opposite order yet pick the same values: -1 gives "0000", and any
            // other index gives index * 16.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";

                String sMatchData = "";
                sMatchData += "02";
                if (matchWordStartIndex != -1)
                {
                    // Word 5 gives 80 = 0x50.
                    sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                }
                else
                {
                    sMatchData += "0000";
                }
                // A 24-digit TID gives 96 bits.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和预留数据
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_ReservedData(String ConnID, eAntennaNo antNum, eReadType readType, int ReservedReadStart, int ReservedReadLen, string accessPassword = "")
        {
            // Like GetEPC_TID_UserData, but the start and length go under key 4 instead of key 3.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                // Same encoding as the key-3 block: a ushort start rendered by
                // GetHexStringByUInt16, then a two-digit lowercase length, so length 4 ends the
                // block with "04".
                readParam += "4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2");
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和预留数据（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_ReservedData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int ReservedReadStart, int ReservedReadLen, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Sends the blocks 2, 4, EPC match 1 and an optional 5, each but the last ending in
            // '&'.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0020";
                }
                else
                {
                    // Word 0 gives (0 + 2) * 16 = 32, the same number the -1 default sends.
                    sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                }
                // Trimmed EPC digits times four; the byte cast limits this to 63 digits.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和预留数据（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_ReservedData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int ReservedReadStart, int ReservedReadLen, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Sends the blocks 2, 4, TID match 1 and an optional 5.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2") + "&";

                String sMatchData = "";
                sMatchData += "02";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0000";
                }
                else
                {
                    // Word 1 gives 16; the EPC variant would send 48 for the same index.
                    sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                }
                // The bit count of the TID hex string.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和用户数据和预留数据
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_ReservedData(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, int ReservedReadStart, int ReservedReadLen, string accessPassword = "")
        {
            // Sends four blocks: 2, 3, 4 and an optional 5. The user block ends without '&', so
            // the reserved block opens with its own "&4,".
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                // Both the user and the reserved range use the same ushort and byte casts, so each
                // has its own 0-65535 start and 0-255 length.
                readParam += "&4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2");
                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和用户数据和预留数据（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_ReservedData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, int ReservedReadStart, int ReservedReadLen, string sEPC, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Sends at most five blocks, in the order 2, 3, 4, 1, 5. Every value is cast as in the
            // shorter variants, so the same ranges apply.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                readParam += "4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0020";
                }
                else
                {
                    // Word 2 gives (2 + 2) * 16 = 64.
                    sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                }
                // The trimmed EPC length times four, truncated to a byte.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签和用户数据和预留数据（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="ReservedReadStart">起始读取位置</param>
        /// <param name="ReservedReadLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_ReservedData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, int ReservedReadStart, int ReservedReadLen, string sTID, int matchWordStartIndex = -1, string accessPassword = "")
        {
            // Same five-block order as the EPC version, but the match block uses "02" and an
            // unshifted start.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                readParam += "4," + GetHexStringByUInt16((ushort)(ReservedReadStart)) + ((byte)(ReservedReadLen)).ToString("x2") + "&";

                String sMatchData = "";
                sMatchData += "02";
                if (matchWordStartIndex == -1)
                {
                    sMatchData += "0000";
                }
                else
                {
                    // Word 4 gives 64.
                    sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                }
                // The bit count of the trimmed TID.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&5," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签G2V2的Authenticate指令
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="g2v2">G2V2Authenticate指令参数</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_With_G2V2Authenticate(String ConnID, eAntennaNo antNum, eReadType readType, G2V2AuthenticateModel g2v2)
        {
            // Appends whatever g2v2.G2V2Authenticate() returns as the whole option list after '|'.
            // ConvertToNewParam then chooses '&' or '|' for any extra antenna block by looking for
            // a comma in that returned text.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                // A null g2v2 throws NullReferenceException here, which the catch turns into -1.
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim() + "|" + g2v2.G2V2Authenticate();
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和用户数据(匹配TID)G2V2的Authenticate指令
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <param name="g2v2">G2V2Authenticate指令参数</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_UserData_MatchTID_With_G2V2Authenticate(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID, int matchWordStartIndex, string accessPassword, G2V2AuthenticateModel g2v2)
        {
            // Unlike GetEPC_TID_UserData_MatchTID, this overload has no -1 default for the match
            // start and always sends the password block, even when it is empty ("&5,&"). The G2V2
            // text is the last block.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "3," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "02";
                // A -1 index here becomes (ushort)(-16) = 65520 = 0xFFF0, not "0000". Callers
                // therefore pass a real word index.
                sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();
                readParam += "1," + sMatchData;
                // A null accessPassword throws at Trim, and the method returns -1 without
                // contacting the reader.
                readParam += "&5," + accessPassword.Trim() + "&" + g2v2.G2V2Authenticate();
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch (Exception ex)
            {
            }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID G2V2的Authenticate指令
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="g2v2">G2V2Authenticate指令参数</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_With_G2V2Authenticate(String ConnID, eAntennaNo antNum, eReadType readType, G2V2AuthenticateModel g2v2)
        {
            // The "2,0006" block is joined to the G2V2 text by '&'. A null g2v2 makes the method
            // return -1.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim() + "|2,0006&" + g2v2.G2V2Authenticate();
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签,访问密码读取反射射频标签温度（不支持多天线和新天线号）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_RFMicron_Temperature(String ConnID, eAntennaNo antNum, eReadType readType)
        {
            // Sends one fixed option list, so only the antenna and the read type vary; the caller
            // cannot change the addresses or lengths inside it.
            int iRet = -1;

            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                // This is a fixed option set that combines option 7 with reserved, user and match
                // blocks. antNum still goes through ConvertToNewParam like the other read paths,
                // although the summary says extended antenna numbers are not supported.
                readParam += "|7,01&4,000C03&3,000804&1,0300E000";
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 读EPC和TID标签,访问密码读取NXP芯片EM4325的温度（不支持多天线和新天线号）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EM4325_Temperature(String ConnID, eAntennaNo antNum, eReadType readType)
        {
            // Reads with a single fixed "8,01" option and no password block. The antenna value
            // still passes through ConvertToNewParam.
            int iRet = -1;

            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim() + "|8,01";
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;

        }

        /// <summary>
        /// 读取EPC数据区（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">要读取的长度</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EpcData(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen)
        {
            // Reads the range given by start and length under key 9, with no match and no
            // password. readStart wraps into 0-65535 and readLen into 0-255 through their casts.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读取EPC数据区（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">要读取的长度</param>
        /// <param name="accessPassword">访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EpcData(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen,string accessPassword)
        {
            // Here the password block comes first and the key-9 block follows it after '&'. A null
            // password throws at Trim and yields -1; an empty one still sends "5," with no value.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|";
                readParam += "5," + accessPassword.Trim();
                readParam += "&9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读取EPC数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">要读取的长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EpcData_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC)
        {
            // The match start is always "0020", the number the formula gives for word 0. This
            // overload therefore sends the same start as the next one called with
            // matchWordStartIndex 0.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|";
                // The trailing '&' attaches the match block to the key-9 block.
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                sMatchData += "0020";

                // The match length in bits, four per trimmed hex digit.
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读取EPC数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">要读取的长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EpcData_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC,int matchWordStartIndex)
        {
            // Same as the previous overload, but the start is (matchWordStartIndex + 2) * 16 and
            // there is no -1 default: -1 sends 16 = 0x10.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                // Word 3 gives 80 = 0x50.
                sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读取EPC数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">要读取的长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_EpcData_MatchEPC(string ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC, int matchWordStartIndex, string accessPassword)
        {
            // Adds the password after the match block, so the blocks go 9, 1, 5.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                // This block is always sent, so an empty password gives a trailing "&5," with no
                // value, and a null one makes the method return -1.
                readParam += "&5," + accessPassword.Trim();
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen)
        {
            // Sends two blocks: the fixed "2,0006" and the key-9 start and length.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;

        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="accessPassword">访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string accessPassword)
        {
            // The blocks go 2, 5, 9. Here the password sits between the other two blocks, unlike
            // the match overloads, where it comes last.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "5," + accessPassword.Trim();
                readParam += "&9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2");
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC)
        {
            // Sends the blocks 2, 9, 1, with the EPC match start fixed at "0020".
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                sMatchData += "0020";
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC, int matchWordStartIndex)
        {
            // The index is required here. Index 3 gives (3 + 2) * 16 = 80.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配EPC）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sEPC">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchEPC(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sEPC, int matchWordStartIndex, string accessPassword)
        {
            // Same as the previous overload, with the password block added last. It is sent even
            // when empty.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "01";
                sMatchData += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sEPC.Trim().Length * 4));
                sMatchData += sEPC.Trim();

                readParam += "1," + sMatchData;
                readParam += "&5," + accessPassword.Trim();

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配TID）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID)
        {
            // Sends the blocks 2, 9, 1, with the TID match start fixed at "0000".
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "02";
                sMatchData += "0000";
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配TID）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID, int matchWordStartIndex)
        {
            // Index times 16 with no shift: index 2 gives 32.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "02";
                sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;
                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }


        /// <summary>
        /// 读EPC标签和TID和读取EPC标签的数据区（匹配TID）（指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="readType">读卡类型</param>
        /// <param name="readStart">起始读取位置</param>
        /// <param name="readLen">读取长度</param>
        /// <param name="sTID">需要匹配的TID，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="accessPassword">访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int GetEPC_TID_EpcData_MatchTID(String ConnID, eAntennaNo antNum, eReadType readType, int readStart, int readLen, string sTID, int matchWordStartIndex, string accessPassword)
        {
            // Same blocks plus a password that always goes last.
            int iRet = -1;
            try
            {
                string sAntNum = ((int)antNum).ToString();
                string readParam = sAntNum + "|" + ((int)readType).ToString().Trim();
                readParam += "|2,0006&";
                readParam += "9," + GetHexStringByUInt16((ushort)(readStart)) + ((byte)(readLen)).ToString("x2") + "&";
                String sMatchData = "";
                sMatchData += "02";
                sMatchData += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchData += MyHelper.MyString.ByteToString((byte)(sTID.Trim().Length * 4));
                sMatchData += sTID.Trim();

                readParam += "1," + sMatchData;
                readParam += "&5," + accessPassword.Trim();

                string sRet = CLReader.RFID_OPTION.GetEPC(ConnID, ConvertToNewParam(readParam));
                iRet = this.GetReturn(sRet);
            }
            catch { }
            return iRet;
        }

        #region 写标签相关

        /// <summary>
        /// 写EPC
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的EPC数据</param>
        /// <param name="dataStartIndex">需要写入的EPC区的起始字地址（默认写01区）</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteEPC(string ConnID, eAntennaNo antNum, string sWriteData, string dataStartIndex = "")
        {
            // Writes EPC data with the WriteEPC call and parses the reply with GetReturn. Unlike
            // the read paths, it does not call ConvertToNewParam: numbers above 255 go through
            // ConvertNewAntByWrite, and the extra word is sent under key 4. The fixed fields are
            // area "1", then the start word, then the data.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;

                // Convert.ToInt32 on the enum gives its numeric value. Values up to 255 are sent
                // as they are, with no NewAntCheck reduction.
                if (Convert.ToInt32(antNum) > 255)
                {
                    // The out parameters replace readParam with the reduced number plus '|'.
                    // MoreAnt is set too, and it stays null when antNum / 256 is 0.
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }

                readParam += "1|";
                // An empty dataStartIndex selects "0001" and, below, the form with a prefix word.
                // Any other text is copied verbatim, with no padding or check. A null
                // dataStartIndex throws at Equals, and the method returns -1.
                readParam += dataStartIndex.Equals("") ? "0001|" : dataStartIndex + "|";

                if (dataStartIndex.Equals(""))
                {
                    // Rounds up to whole words of four hex digits: 24 digits give 6 and 25 give 7.
                    int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                    // Puts the word count in the top five bits of a 16-bit value: 6 << 11 = 12288
                    // = 0x3000, giving "3000". Counts up to 31 fit. From 16 on, the short's sign
                    // bit is set, and Convert.ToString still renders four hex digits (16 gives
                    // "8000"). A count of 32 wraps to 0, giving "0000".
                    short prefixWord = (short)(wordCount << 11);
                    string sPrefixWord = Convert.ToString(prefixWord, 16).PadLeft(4, '0');
                    // The padding length counts the prefix word as well, (wordCount + 1) * 4
                    // characters. sWriteData is trimmed here, but wordCount was computed on the
                    // untrimmed length.
                    string sWriteWords = (sPrefixWord + sWriteData.Trim()).PadRight((wordCount + 1) * 4, '0');  // 需要写入的数据
                    readParam += sWriteWords;
                }
                else
                {
                    int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                    // With an explicit start, no prefix word is added and the untrimmed data is
                    // padded to whole words: "ABCDE" becomes "ABCDE000".
                    string sWriteWords = (sWriteData).PadRight(wordCount * 4, '0');
                    readParam += sWriteWords;
                }

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    // The extra antenna word opens the option list with "|4," because no other
                    // option is sent here.
                    readParam += "|4," + MoreAnt;
                }
                // Sent as built; the string is not passed through ConvertToNewParam.
                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);

            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的EPC数据</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="dataStartIndex">需要写入的EPC区的起始字地址（默认写01区）</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteEPC_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string dataStartIndex = "", string accessPassword = "")
        {
            // The fixed fields are antenna, area "1", start word and data. They are followed by a
            // match block under key 1, an optional password under key 2 (key 5 is used on reads)
            // and the extra antenna word under key 4. Unlike WriteEPC, this method adds the prefix
            // word even when dataStartIndex is given.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }

                readParam += "1|";
                readParam += dataStartIndex.Equals("") ? "0001|" : dataStartIndex + "|";

                // Whole words in the untrimmed data, rounded up.
                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                short prefixWord = (short)(wordCount << 11);
                string sPrefixWord = Convert.ToString(prefixWord, 16).PadLeft(4, '0');
                // Example: "11223344" gives wordCount 2 and prefix 2 << 11 = 0x1000, so the result
                // is "100011223344", (2 + 1) * 4 = 12 characters long.
                string sWriteWords = (sPrefixWord + sWriteData.Trim()).PadRight((wordCount + 1) * 4, '0');  // 需要写入的数据
                // The trailing '|' starts the option list, so the match block needs no separator
                // of its own.
                readParam += sWriteWords + "|";

                string sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "01";
                // There is no -1 default: -1 gives (-1 + 2) * 16 = 16, and index 0 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The write path keys the password as "2".
                    readParam += "&2," + accessPassword.Trim();
                }

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    // The extra antenna word comes last, after any password.
                    readParam += "&4," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);

            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的EPC数据</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="dataStartIndex">需要写入的EPC区的起始字地址（默认写01区）</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteEPC_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string dataStartIndex = "", string accessPassword = "")
        {
            // Same as WriteEPC_MatchEPC, with a TID match block: "02" and a start of index * 16.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += "1|";
                readParam += dataStartIndex.Equals("") ? "0001|" : dataStartIndex + "|";

                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                short prefixWord = (short)(wordCount << 11);
                string sPrefixWord = Convert.ToString(prefixWord, 16).PadLeft(4, '0');
                string sWriteWords = (sPrefixWord + sWriteData.Trim()).PadRight((wordCount + 1) * 4, '0');  // 需要写入的数据
                readParam += sWriteWords + "|";

                string sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "02";
                // Index 0 gives 0, and index 2 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The password is optional; when it is empty the match block ends the string
                    // unless an antenna word follows.
                    readParam += "&2," + accessPassword.Trim();
                }
                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&4," + MoreAnt;
                }
                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);

            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的EPC数据</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">需要匹配的起始字</param>
        /// <param name="dataStartIndex">需要写入的EPC区的起始字地址（默认写01区）</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public string WriteEPC_MatchTID2(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string dataStartIndex = "")
        {
            // Builds the same string as WriteEPC_MatchTID without a password, but returns the
            // reader's raw reply instead of a code. If anything throws, it returns the exception
            // message. Callers get text either way and have to tell the two apart themselves.
            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += "1|";
                readParam += dataStartIndex.Equals("") ? "0001|" : dataStartIndex + "|";

                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                short prefixWord = (short)(wordCount << 11);
                string sPrefixWord = Convert.ToString(prefixWord, 16).PadLeft(4, '0');
                string sWriteWords = (sPrefixWord + sWriteData.Trim()).PadRight((wordCount + 1) * 4, '0');  // 需要写入的数据
                readParam += sWriteWords + "|";

                string sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "02";
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;
                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&4," + MoreAnt;
                }
                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                // There is no GetReturn here, so a reply such as "0|..." is returned whole.
                return sRet;
            }
            catch (Exception ex)
            {
                // Any exception text, including one from a null argument or a failing CLReader
                // call, becomes the return value.
                return ex.Message;
            }
        }

        /// <summary>
        /// 获取指定数量的字符0
        /// </summary>
        /// <param name="len">需要加的字符0的个数</param>
        private string GetZeroStr(int len)
        {
            // Returns len '0' characters; zero or negative gives "". The user-data match writes
            // use it to put zeros in front of their data.
            if (len <= 0)
            {
                return "";
            }

            string str = string.Empty;
            for (int i = 0; i < len; i++)
            {
                str += "0";
            }

            return str;
        }

        /// <summary>
        /// 写UserData标签（自定义写入偏移位置用户区数据）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的UserData数据</param>
        /// <param name="offset">自定义写入偏移位置</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteUserData(string ConnID, eAntennaNo antNum, string sWriteData, int offset, string accessPassword = "")
        {
            // Writes to area "3" at a start word taken from offset. A password goes under key 2
            // and the extra antenna word under key 4. With both they are sent as "|2,pwd&4,word";
            // with just one, that one opens the list with '|'.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += "3|";

                // A negative offset formats as eight hex digits ("FFFFFFFF" for -1), so it also
                // fails the length check below and returns 1.
                string sOffset = offset.ToString("X");
                // Offsets of more than 4 hex digits return 1 without sending anything. Note
                // that 1 is also the code for a communication failure.
                if (sOffset.Length > 4)
                {
                    return 1;
                }
                // The offset is the start word, written as four hex digits: offset 12 gives "000C".
                readParam += sOffset.PadLeft(4, '0') + "|";

                // The word count comes from the untrimmed length.
                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                // Trim runs after the count, so surrounding spaces can add a padding word: "ABCD "
                // has length 5, gives 2 words, and is sent as "ABCD0000".
                string sWriteWords = sWriteData.Trim().PadRight(wordCount * 4, '0');
                readParam += sWriteWords;

                // The order is fixed: password before antenna word, and the first option present
                // takes the opening '|'.
                if (!string.IsNullOrEmpty(accessPassword) && !string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "|2," + accessPassword.Trim();
                    readParam += "&4," + MoreAnt;
                }
                else if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "|2," + accessPassword.Trim();
                }
                else if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "|4," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);

            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写数据到指定EPC标签（匹配EPC）的UserData区
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的UserData数据</param>
        /// <param name="offset">自定义写入偏移位置</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteUserData_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, int offset, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Writes area "3" on the tag whose EPC matches, but uses its parameters differently
            // from WriteUserData. matchWordStartIndex fills the start field, and offset only puts
            // zero characters in front of the data.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }

                readParam += "3|";

                // The start is written with decimal ToString, not hex, padded to four digits: 12
                // gives "0012".
                readParam += (matchWordStartIndex).ToString().PadLeft(4, '0') + "|";

                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                string sWriteWords = sWriteData.Trim().PadRight(wordCount * 4, '0');
                // offset zeros go in front of the data, so offset 4 with "ABCD" sends "0000ABCD".
                // The padding above counted only the data, so an offset of 2 makes that field six
                // characters long.
                readParam += GetZeroStr(offset);
                readParam += sWriteWords + "|";

                string sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "01";
                // The match start is the fixed "0020", the number for word 0 in the EPC formula.
                sMatchWords += "0020";
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    // The password goes under key 2 after the match block, and the extra antenna
                    // word under key 4 after that.
                    readParam += "&2," + accessPassword.Trim();
                }

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&4," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写数据到指定EPC标签（匹配TID）的UserData区
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的UserData数据</param>
        /// <param name="offset">自定义写入偏移位置</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteUserData_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData, int offset, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Mirrors WriteUserData_MatchEPC, but with a TID match block whose start is fixed at
            // "0000".
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += "3|";

                // Uses the same decimal rendering: 7 gives "0007", and 10 gives "0010".
                readParam += (matchWordStartIndex).ToString().PadLeft(4, '0') + "|";

                int wordCount = sWriteData.Length % 4 == 0 ? sWriteData.Length / 4 : sWriteData.Length / 4 + 1;   // 对应EPC的字数
                string sWriteWords = sWriteData.Trim().PadRight(wordCount * 4, '0');
                // The zero prefix is counted in characters, not words.
                readParam += GetZeroStr(offset);
                readParam += sWriteWords + "|";

                string sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "02";
                // A fixed TID start; the match covers the TID from its first bit.
                sMatchWords += "0000";
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&2," + accessPassword.Trim();
                }
                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&4," + MoreAnt;
                }
                string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 对天线数据进行写入新格式转换
        /// </summary>
        /// <param name="antNum">天线号</param>
        /// <param name="param">返回旧格式</param>
        /// <param name="MoreAnt">返回新格式</param>
        private static void ConvertNewAntByWrite(eAntennaNo antNum, out string param, out string MoreAnt)
        {
            // Splits an antenna number for the write paths. param gets the NewAntCheck result plus
            // '|'. MoreAnt gets the number divided by 256, as four lowercase hex digits, or stays
            // null when that quotient is 0.
            double resultData = 0;
            param = "";
            MoreAnt = null;

            resultData = Tag_6C.NewAntCheck((int)antNum);
            param += (int)resultData + "|";
            // Resetting resultData to 0 makes the division below use the whole antenna number, not
            // the part NewAntCheck removed. For example, 513 gives 513 / 256 = 2 and "0002",
            // whatever NewAntCheck returned.
            resultData = 0;
            // The int cast applies to the difference, and then integer division drops the
            // remainder.
            int num = (int)(Convert.ToInt32(antNum) - resultData) / 256;
            if (num > 0)
            {
                MoreAnt = Convert.ToString(num, 16).PadLeft(4, '0');
            }
        }

        /// <summary>
        /// 写EPC标签访问密码
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的访问密码</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteAccessPassWord(string ConnID, eAntennaNo antNum, string sWriteData, string accessPassword = "")
        {
            // Writes the password into area "0" at start "0002". Only 8-character values are sent;
            // any other length skips the call and returns -1, the same value a caught exception
            // gives. Neither the new value nor accessPassword is trimmed here, unlike most other
            // writers.
            int iRet = -1;

            try
            {
                // Length is the only check made on the new password; its characters are not
                // validated.
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }
                    readParam += "0|";

                    readParam += "0002|";

                    readParam += sWriteData;

                    // The password comes before the antenna word, and the first option present
                    // takes the opening '|'.
                    if (!string.IsNullOrEmpty(accessPassword) && !string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "|2," + accessPassword;
                        readParam += "&4," + MoreAnt;
                    }
                    else if (!string.IsNullOrEmpty(accessPassword))
                    {
                        readParam += "|2," + accessPassword;
                    }
                    else if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "|4," + MoreAnt;
                    }

                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签访问密码（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的访问密码</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteAccessPassWord_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Always sends "|2,pwd" before the match block, even when accessPassword is empty,
            // which gives "|2,&1,...". A null password becomes an empty string in the
            // concatenation.
            int iRet = -1;

            try
            {
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }
                    readParam += "0|";
                    readParam += "0002|";
                    readParam += sWriteData;
                    readParam += "|2," + accessPassword;

                    string sMatchWords = "";  // 需要匹配的数据
                    sMatchWords += "02";
                    // Word 1 gives 16 = 0x10.
                    sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                    sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                    sMatchWords += sMatchData.Trim();

                    // The match block starts with "&1," because the password block already opened
                    // the option list.
                    readParam += "&1," + sMatchWords;

                    if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "&4," + MoreAnt;
                    }

                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签访问密码（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的访问密码</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteAccessPassWord_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same as the TID version, but with an EPC match block whose start field is the fixed
            // "0020".
            int iRet = -1;

            try
            {
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }
                    readParam += "0|";
                    readParam += "0002|";
                    readParam += sWriteData;
                    readParam += "|2," + accessPassword;
                    String sMatchWords = "";  // 需要匹配的数据
                    sMatchWords += "01";
                    sMatchWords += "0020";
                    // The match length is four bits per trimmed hex digit.
                    sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                    sMatchWords += sMatchData.Trim();

                    readParam += "&1," + sMatchWords;
                    if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "&4," + MoreAnt;
                    }
                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签销毁密码
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的销毁密码</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteDestroyPassWord(string ConnID, eAntennaNo antNum, string sWriteData, string accessPassword = "")
        {
            // Writes an 8-character value into area "0" at start "0000". The length check and the
            // option ordering are the same as in WriteAccessPassWord.
            int iRet = -1;

            try
            {
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }
                    readParam += "0|";

                    readParam += "0000|";

                    readParam += sWriteData;

                    // Both options: the password opens the list with '|', and the antenna word
                    // follows with '&'.
                    if (!string.IsNullOrEmpty(accessPassword) && !string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "|2," + accessPassword;
                        readParam += "&4," + MoreAnt;
                    }
                    else if (!string.IsNullOrEmpty(accessPassword))
                    {
                        readParam += "|2," + accessPassword;
                    }
                    else if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "|4," + MoreAnt;
                    }

                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签销毁密码（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的销毁密码</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteDestroyPassWord_MatchTID(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same layout as WriteAccessPassWord_MatchTID, with start "0000" in place of "0002".
            int iRet = -1;

            try
            {
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }
                    readParam += "0|";
                    readParam += "0000|";
                    readParam += sWriteData;
                    readParam += "|2," + accessPassword;

                    string sMatchWords = "";  // 需要匹配的数据
                    sMatchWords += "02";
                    // Word 0 gives 0, and word 4 gives 64.
                    sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                    sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                    sMatchWords += sMatchData.Trim();

                    readParam += "&1," + sMatchWords;

                    if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "&4," + MoreAnt;
                    }

                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 写EPC标签销毁密码（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sWriteData">需要写入的销毁密码</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int WriteDestroyPassWord_MatchEPC(string ConnID, eAntennaNo antNum, string sWriteData, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Like the TID version, but with an EPC match block whose start is
            // (matchWordStartIndex + 2) * 16.
            int iRet = -1;

            try
            {
                if (sWriteData.Length == 8)
                {
                    string readParam = "";
                    string MoreAnt = null;
                    if (Convert.ToInt32(antNum) > 255)
                    {
                        ConvertNewAntByWrite(antNum, out readParam, out MoreAnt);
                    }
                    else
                    {
                        readParam = (int)antNum + "|";
                    }

                    readParam += "0|";
                    readParam += "0000|";
                    readParam += sWriteData;
                    readParam += "|2," + accessPassword;

                    string sMatchWords = "";  // 需要匹配的数据
                    sMatchWords += "01";
                    // Index 0 gives 32 and index 1 gives 48; -1 gives 16.
                    sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                    sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                    sMatchWords += sMatchData.Trim();

                    readParam += "&1," + sMatchWords;

                    if (!string.IsNullOrEmpty(MoreAnt))
                    {
                        readParam += "&4," + MoreAnt;
                    }
                    string sRet = CLReader.RFID_OPTION.WriteEPC(ConnID, readParam);
                    iRet = this.GetReturn(sRet);
                }

            }
            catch { }

            return iRet;
        }

        #endregion

        #region 锁定和销毁相关

        /// <summary>
        /// 锁定指定的标签
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="lockArea">锁定类型</param>
        /// <param name="lockType">锁定</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Lock(string ConnID, eAntennaNo antNum, eLockArea lockArea, eLockType lockType, string accessPassword = "")
        {
            // Builds "ant|area|type" from the enum integers and calls LockEPC. Antenna numbers
            // above 255 are split inline rather than through NewAntCheck: the low 8 bits go in the
            // antenna field, and the higher bits become a four-digit hex word under key 3 (key 4
            // on writes). The password uses key 2.
            int iRet = -1;
            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    // The loops read the array as one element per binary digit, highest first. A
                    // number above 255 has at least nine digits, so the first loop's start index
                    // is at least 1.
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    // Sums the last eight digits with weights 128 down to 1, which gives antNum &
                    // 0xFF: 513, binary 1000000001, gives 1.
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    // BinString2ByteArray keeps the string's order, highest bit first, so index i
                    // of the high part weighs 2^(high bit count - 1 - i).
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    // For 513 the high digits "10" give 2, so MoreAnt is "0002" and the antenna
                    // field is "1|". The hex is lowercase.
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                // The area and type go out as decimal integers of the enums.
                readParam += (int)lockArea + "|" + (int)lockType;
                // With both options the order is "|3,word&2,pwd"; with one, it opens the list with
                // '|'.
                if (!string.IsNullOrEmpty(MoreAnt) && !string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "|3," + MoreAnt;
                    readParam += "&2," + accessPassword.Trim();
                }
                else if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "|3," + MoreAnt;
                }
                else if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "|2," + accessPassword.Trim();
                }

                string sRet = CLReader.RFID_OPTION.LockEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 锁定指定的标签（匹配EPC，某些射频芯片发送命令的这两种命令不同）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="lockArea">锁定类型</param>
        /// <param name="lockType">锁定</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Lock_MatchEPC(string ConnID, eAntennaNo antNum, eLockArea lockArea, eLockType lockType, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Uses the same antenna splitting as Lock. The options go match (1), password (2),
            // extra word (3), each after '&' once the trailing '|' on the type field has opened
            // the list with the match block.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    // Example: 1000 is 1111101000; the low byte 11101000 gives 232, and the high
                    // digits "11" give 3, so "0003".
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += (int)lockArea + "|" + (int)lockType + "|";

                String sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "01";
                // Index 0 gives 32, and index 2 gives 64.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&2," + accessPassword.Trim();
                }

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&3," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.LockEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 锁定指定的标签（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="lockArea">锁定类型</param>
        /// <param name="lockType">锁定</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Lock_MatchTID(string ConnID, eAntennaNo antNum, eLockArea lockArea, eLockType lockType, string sMatchData, int matchWordStartIndex, string accessPassword = "")
        {
            // Same as Lock_MatchEPC, with a TID match block: "02" and an unshifted start.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    // Example: 300 is 0x12C, so the antenna field is 44 and MoreAnt is "0001".
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += (int)lockArea + "|" + (int)lockType + "|";

                String sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "02";
                // Index 3 gives 48.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(accessPassword))
                {
                    readParam += "&2," + accessPassword.Trim();
                }
                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&3," + MoreAnt;
                }
                string sRet = CLReader.RFID_OPTION.LockEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 销毁指定的标签
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="destroyPassword">销毁密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Destroy(string ConnID, eAntennaNo antNum, string destroyPassword)
        {
            // Sends "ant|destroyPassword" to DestroyEPC, with the same antenna splitting as Lock
            // and the extra word under key 3. The destroy password is sent as given, with no Trim
            // and no length check.
            int iRet = -1;
            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += destroyPassword;

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    // The extra word is the only option, so it opens the list with '|'.
                    readParam += "|3," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.DestroyEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 销毁指定的标签（匹配EPC）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="destroyPassword">销毁密码</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Destroy_MatchEPC(string ConnID, eAntennaNo antNum, string destroyPassword, string sMatchData, int matchWordStartIndex)
        {
            // Puts the match block after the destroy password, with the extra antenna word joined
            // by "&3,".
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += destroyPassword + "|";

                String sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "01";
                // Index 1 gives 48, and -1 gives 16.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;
                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&3," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.DestroyEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);

            }
            catch { }

            return iRet;
        }

        /// <summary>
        /// 销毁指定的标签（匹配TID）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="destroyPassword">销毁密码</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public int Destroy_MatchTID(string ConnID, eAntennaNo antNum, string destroyPassword, string sMatchData, int matchWordStartIndex)
        {
            // Same as Destroy_MatchEPC, with a TID match block.
            int iRet = -1;

            try
            {
                string readParam = "";
                string MoreAnt = null;
                if (Convert.ToInt32(antNum) > 255)
                {
                    byte[] bits = MyHelper.MyString.BinString2ByteArray(Convert.ToString(Convert.ToInt32(antNum), 2));
                    double v = 0;
                    int exponent = 7;
                    for (int i = bits.Length - 8; i < bits.Length; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, exponent);
                        }
                        exponent--;
                    }
                    readParam += (int)v + "|";
                    v = 0;
                    for (int i = 0; i < bits.Length - 8; i++)
                    {
                        if (bits[i] == 1)
                        {
                            v += Math.Pow(2, bits.Length - 9 - i);
                        }
                    }
                    MoreAnt = Convert.ToString((int)v, 16).PadLeft(4, '0');
                }
                else
                {
                    readParam = (int)antNum + "|";
                }
                readParam += destroyPassword + "|";

                String sMatchWords = "";  // 需要匹配的数据
                sMatchWords += "02";
                // Index 2 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords;

                if (!string.IsNullOrEmpty(MoreAnt))
                {
                    readParam += "&3," + MoreAnt;
                }

                string sRet = CLReader.RFID_OPTION.DestroyEPC(ConnID, readParam);
                iRet = this.GetReturn(sRet);
            }
            catch { }

            return iRet;
        }

        #endregion

        #region 自定义模式设置

        /// <summary>
        /// 获取自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <returns>自定义模式参数，返回0|0表示设置了“不降低回应距离和优先私密模式”，其他返回值表示不支持此功能",其他返回失败</returns>
        public string GetQtTagOption(String ConnID, eAntennaNo antNum)
        {
            // Query form: antenna, "0", and no options. The antenna goes out as its raw enum
            // value; this group does no antenna splitting.
            string sRet = "";
            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "0";
                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                // A reply containing '|' is passed back untouched; otherwise its first hex digit
                // is decoded into two flags.
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
                else
                {
                    // Only the first character is read. "C000" gives 12, so iBit0 = 12 / 8 = 1 and
                    // iBit1 = (12 - 8) / 4 = 1, returning "1|1"; a reply starting "4" gives "0|1".
                    // An empty reply throws at Substring, and a non-hex first character throws at
                    // ToInt32; both leave "".
                    int i = Convert.ToInt32(Result.Substring(0, 1), 16);
                    int iBit0 = i / 8;
                    int iBit1 = (i - iBit0 * 8) / 4;
                    sRet = iBit0 + "|" + iBit1;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 获取自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>自定义模式参数，返回0|0表示设置了“不降低回应距离和优先私密模式”，其他返回值表示不支持此功能",其他返回失败</returns>
        public string GetQtTagOption(String ConnID, eAntennaNo antNum, string accessPassword)
        {
            // Adds the password as "0|2,pwd"; the reply is decoded the same way.
            string sRet = "";
            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "0|";
                // A null password throws at Trim and the method returns "".
                readParam += "2," + accessPassword.Trim();


                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
                else
                {
                    int i = Convert.ToInt32(Result.Substring(0, 1), 16);
                    int iBit0 = i / 8;
                    int iBit1 = (i - iBit0 * 8) / 4;
                    sRet = iBit0 + "|" + iBit1;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 获取自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>自定义模式参数，返回0|0表示设置了“不降低回应距离和优先私密模式”，其他返回值表示不支持此功能",其他返回失败</returns>
        public string GetQtTagOption_MatchEPC(String ConnID, eAntennaNo antNum, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // The options go match block, then password, joined by '&'.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "0|";
                string sMatchWords = "";
                sMatchWords += "01";
                // Index 0 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";

                readParam += "2," + accessPassword.Trim();

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
                else
                {
                    int i = Convert.ToInt32(Result.Substring(0, 1), 16);
                    int iBit0 = i / 8;
                    int iBit1 = (i - iBit0 * 8) / 4;
                    sRet = iBit0 + "|" + iBit1;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 获取自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>自定义模式参数，返回0|0表示设置了“不降低回应距离和优先私密模式”，其他返回值表示不支持此功能",其他返回失败</returns>
        public string GetQtTagOption_MatchTID(String ConnID, eAntennaNo antNum, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same as the EPC version, with a TID match block.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "0|";
                string sMatchWords = "";
                sMatchWords += "02";
                // Index 2 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";

                readParam += "2," + accessPassword.Trim();

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
                else
                {
                    int i = Convert.ToInt32(Result.Substring(0, 1), 16);
                    int iBit0 = i / 8;
                    int iBit1 = (i - iBit0 * 8) / 4;
                    sRet = iBit0 + "|" + iBit1;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持本功能(但是高频的其他阅读器支持本功能)，本功能需要组合，不支持单个设置）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="IsNotReduceResponseDistance">指定是否“不降低回应距离”，true=开启此功能，false=不开启该功能</param>
        /// <param name="IsPrivateMode">指定是否“优先私密”，true=开启此功能，false=不开启该功能</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public string SetQtTagOption(String ConnID, eAntennaNo antNum, bool IsNotReduceResponseDistance, bool IsPrivateMode)
        {
            // Sets both flags at once in a "3," block made of one hex digit followed by "000". A
            // flag bit is 1 when its argument is false, which matches how GetQtTagOption reports
            // the bits.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "1|";
                int iBit0 = 0;
                int iBit1 = 0;
                if (IsNotReduceResponseDistance == false)
                {
                    iBit0 = 1;
                }
                if (IsPrivateMode == false)
                {
                    iBit1 = 1;
                }
                // Both false gives 8 + 4 = 12, "C" and "3,C000"; both true gives "0" and "3,0000";
                // only IsPrivateMode false gives "4".
                string sFlagDigit = string.Format("{0:X}", iBit0 * 8 + iBit1 * 4);
                readParam += "3," + sFlagDigit + "000";

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                // A reply without '|' leaves "" as the result, as does any exception. Nothing here
                // parses a numeric code.
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持本功能(但是高频的其他阅读器支持本功能)，本功能需要组合，不支持单个设置）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="IsNotReduceResponseDistance">指定是否“不降低回应距离”，true=开启此功能，false=不开启该功能</param>
        /// <param name="IsPrivateMode">指定是否“优先私密”，true=开启此功能，false=不开启该功能</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public string SetQtTagOption(String ConnID, eAntennaNo antNum, bool IsNotReduceResponseDistance, bool IsPrivateMode, string accessPassword)
        {
            // The password block comes first, as "2,pwd&", followed by the flag block.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "1|";
                readParam += "2," + accessPassword.Trim() + "&";
                int iBit0 = 0;
                int iBit1 = 0;
                if (IsNotReduceResponseDistance == false)
                {
                    iBit0 = 1;
                }
                if (IsPrivateMode == false)
                {
                    iBit1 = 1;
                }
                // Only IsNotReduceResponseDistance false gives 8 and "3,8000".
                string sFlagDigit = string.Format("{0:X}", iBit0 * 8 + iBit1 * 4);
                readParam += "3," + sFlagDigit + "000";

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持本功能(但是高频的其他阅读器支持本功能)，本功能需要组合，不支持单个设置）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="IsNotReduceResponseDistance">指定是否“不降低回应距离”，true=开启此功能，false=不开启该功能</param>
        /// <param name="IsPrivateMode">指定是否“优先私密”，true=开启此功能，false=不开启该功能</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public string SetQtTagOption_MatchEPC(String ConnID, eAntennaNo antNum, string sMatchData, int matchWordStartIndex, bool IsNotReduceResponseDistance, bool IsPrivateMode, string accessPassword)
        {
            // The blocks go match (1), password (2), flags (3), each but the last ending in '&'.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "1|";
                string sMatchWords = "";
                sMatchWords += "01";
                // Index 1 gives 48.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";
                readParam += "2," + accessPassword.Trim() + "&";
                int iBit0 = 0;
                int iBit1 = 0;
                if (IsNotReduceResponseDistance == false)
                {
                    iBit0 = 1;
                }
                if (IsPrivateMode == false)
                {
                    iBit1 = 1;
                }
                string sFlagDigit = string.Format("{0:X}", iBit0 * 8 + iBit1 * 4);
                readParam += "3," + sFlagDigit + "000";

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置自定义模式（仅支持MC-R100-PA900和MC-R202系列，其他均不支持本功能(但是高频的其他阅读器支持本功能)，本功能需要组合，不支持单个设置）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="IsNotReduceResponseDistance">指定是否“不降低回应距离”，true=开启此功能，false=不开启该功能</param>
        /// <param name="IsPrivateMode">指定是否“优先私密”，true=开启此功能，false=不开启该功能</param>
        /// <param name="accessPassword">标签访问密码</param>
        /// <returns>0：成功，1：通讯失败，2：阅读器存储空间有误，3：电源不足，4：天线异常，5：访问密码错误，9：指定内存溢出，10：内存被锁定，16：没有电源，无法完成操作，17：天线未找到，23：标签返回的数据有错误，25：操作失败，有可能是标签不支持该命令，28：标签不支持锁定或销毁命令，29：销毁密码错误，31：参数错误，48：没有标签操作，50：灭活标签不支持的操作，251：发送命令超时，252：连接超时，253：失败，255：没有操作，检测不到标签，其他：未知错误</returns>
        public string SetQtTagOption_MatchTID(String ConnID, eAntennaNo antNum, string sMatchData, int matchWordStartIndex, bool IsNotReduceResponseDistance, bool IsPrivateMode, string accessPassword)
        {
            // Same as SetQtTagOption_MatchEPC, with a TID match block.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += "1|";
                string sMatchWords = "";
                sMatchWords += "02";
                // Index 1 gives 16.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";
                readParam += "2," + accessPassword.Trim() + "&";
                int iBit0 = 0;
                int iBit1 = 0;
                if (IsNotReduceResponseDistance == false)
                {
                    iBit0 = 1;
                }
                if (IsPrivateMode == false)
                {
                    iBit1 = 1;
                }
                string sFlagDigit = string.Format("{0:X}", iBit0 * 8 + iBit1 * 4);
                readParam += "3," + sFlagDigit + "000";

                string Result = CLReader.RFID_OPTION.QtTagOption(ConnID, readParam);
                if (Result.Contains("|"))
                {
                    sRet = Result;
                }
            }
            catch { }

            return sRet;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Turns a reader reply into an int. Null or empty gives -1. A reply that does not split on
        /// '|' into exactly two fields gives -2. Otherwise the result is the first field parsed as
        /// an int, or -1 if it is not numeric. For example, "0|OK" gives 0, "5|x" gives 5, "ab|x"
        /// gives -1, and "0|a|b" gives -2.
        /// </summary>
        private int GetReturn(String sMsg)
        {
            int iRet = -1;
            if (!string.IsNullOrEmpty(sMsg))
            {
                String[] fields = sMsg.Split('|');
                if (fields.Length == 2)
                {
                    // TryParse sets iRet to 0 on failure, so -1 is put back here.
                    if (!int.TryParse(fields[0], out iRet))
                    {
                        iRet = -1;
                    }
                }
                else
                {
                    iRet = -2;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Passes one byte to MyHelper.MyString.ByteToString and returns its text.
        /// </summary>
        protected string GetHexStringByByte(byte iParam)
        {
            string str = "";

            str = MyHelper.MyString.ByteToString(iParam);

            return str;
        }

        /// <summary>
        /// Hands the ushort's two bytes to ByteToString, most significant first on a little-endian
        /// machine, by way of GetReverseU16. Every start field and match start in this class is
        /// rendered here.
        /// </summary>
        protected String GetHexStringByUInt16(UInt16 iParam)
        {
            string str = "";
            str = MyHelper.MyString.ByteToString(GetReverseU16(iParam));

            return str;

        }

        /// <summary>
        /// Same as the ushort version for four bytes, reversed by GetReverseU32.
        /// </summary>
        protected String GetHexStringByUInt32(UInt32 iParam)
        {
            string str = "";
            str = MyHelper.MyString.ByteToString(GetReverseU32(iParam));

            return str;
        }

        /// <summary>
        /// BitConverter.GetBytes follows the machine's byte order. Reversing gives big-endian order
        /// on little-endian hardware: 0x0030 becomes {0x30, 0x00} and then {0x00, 0x30}.
        /// </summary>
        protected byte[] GetReverseU16(UInt16 data)
        {
            byte[] ret = new byte[2];
            ret = BitConverter.GetBytes(data);
            Array.Reverse(ret);
            return ret;
        }

        /// <summary>
        /// The 32-bit analog: on little-endian hardware 0x12345678 ends up as {0x12, 0x34, 0x56,
        /// 0x78}.
        /// </summary>
        protected byte[] GetReverseU32(UInt32 data)
        {
            byte[] ret = new byte[4];
            ret = BitConverter.GetBytes(data);
            Array.Reverse(ret);
            return ret;
        }

        #endregion

        #region ISO/IEC-18000-6C G2V2新增

        /// <summary>
        /// 设置指令集二Untraceable指令（只适用于指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="g2v2">指令集二Untraceable指令的配置选项类</param>
        public string SetG2V2UntraceableOption(string ConnID, eAntennaNo antNum, G2V2UntraceableModel g2v2)
        {
            // Sends "ant|<UntraceableParam()>|" to G2V2UntraceableOption and returns its raw
            // reply, or "" if anything throws. The antenna is not split.
            string sRet = "";
            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                // The trailing '|' leaves the option list empty.
                readParam += g2v2.UntraceableParam() + "|";
                sRet = CLReader.RFID_OPTION.G2V2UntraceableOption(ConnID, readParam);
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置指令集二Untraceable指令（只适用于指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="g2v2">指令集二Untraceable指令的配置选项类</param>
        /// <param name="accessPassword">标签访问密码</param>
        public string SetG2V2UntraceableOption(string ConnID, eAntennaNo antNum, G2V2UntraceableModel g2v2, string accessPassword)
        {
            // Adds "2,pwd&" after that separator; the trailing '&' stays in the sent string.
            string sRet = "";
            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += g2v2.UntraceableParam() + "|";
                readParam += "2," + accessPassword.Trim() + "&";

                sRet = CLReader.RFID_OPTION.G2V2UntraceableOption(ConnID, readParam);
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置指令集二Untraceable指令（只适用于指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="g2v2">指令集二Untraceable指令的配置选项类</param>
        /// <param name="sMatchData">需要匹配的EPC，以十六进制字符串形式的EPC</param>
        /// <param name="matchWordStartIndex">匹配EPC的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        public string SetG2V2UntraceableOption_MatchEPC(String ConnID, eAntennaNo antNum, G2V2UntraceableModel g2v2, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Puts a match block after the untraceable fields, then the password, each ending in
            // '&'.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += g2v2.UntraceableParam() + "|"; string sMatchWords = "";
                sMatchWords += "01";
                // Index 0 gives 32.
                sMatchWords += GetHexStringByUInt16((ushort)((matchWordStartIndex + 2) * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";
                readParam += "2," + accessPassword.Trim() + "&";
                sRet = CLReader.RFID_OPTION.G2V2UntraceableOption(ConnID, readParam);
            }
            catch { }

            return sRet;
        }

        /// <summary>
        /// 设置指令集二Untraceable指令（只适用于指令集二）
        /// </summary>
        /// <param name="ConnID">通讯连接ID</param>
        /// <param name="antNum">天线号</param>
        /// <param name="g2v2">指令集二Untraceable指令的配置选项类</param>
        /// <param name="sMatchData">需要匹配的TID，以十六进制字符串形式的TID</param>
        /// <param name="matchWordStartIndex">匹配TID的起始字地址</param>
        /// <param name="accessPassword">标签访问密码</param>
        public string SetG2V2UntraceableOption_MatchTID(String ConnID, eAntennaNo antNum, G2V2UntraceableModel g2v2, string sMatchData, int matchWordStartIndex, string accessPassword)
        {
            // Same as the EPC version, with a TID match block.
            string sRet = "";

            try
            {
                string readParam = "";
                readParam = (int)antNum + "|";
                readParam += g2v2.UntraceableParam() + "|"; string sMatchWords = "";
                sMatchWords += "02";
                // Index 0 gives 0.
                sMatchWords += GetHexStringByUInt16((ushort)(matchWordStartIndex * 16));
                sMatchWords += MyHelper.MyString.ByteToString((byte)(sMatchData.Trim().Length * 4));
                sMatchWords += sMatchData.Trim();

                readParam += "1," + sMatchWords + "&";
                readParam += "2," + accessPassword.Trim() + "&";
                sRet = CLReader.RFID_OPTION.G2V2UntraceableOption(ConnID, readParam);
            }
            catch { }

            return sRet;
        }

        #endregion

        /// <summary>
        /// 将天线号字符串转为eAntennaNo类型
        /// </summary>
        /// <param name="antNoStr">天线号字符串</param>
        public eAntennaNo GeteAntennaNo(string antNoStr)
        {
            // Maps the decimal numbers 1 to 24 to the enum member of the same number in its name.
            // Every other number, including 0 and negatives, falls back to Antenna1. A null string
            // converts to 0 and so also gives Antenna1, while non-numeric text throws
            // FormatException out of this method, since there is no catch here.
            eAntennaNo ret;
            switch (Convert.ToInt32(antNoStr))
            {
                case 1:
                    ret = eAntennaNo.Antenna1;

                    break;

                case 2:
                    ret = eAntennaNo.Antenna2;

                    break;

                case 3:
                    ret = eAntennaNo.Antenna3;

                    break;

                case 4:
                    ret = eAntennaNo.Antenna4;

                    break;

                case 5:
                    ret = eAntennaNo.Antenna5;

                    break;

                case 6:
                    ret = eAntennaNo.Antenna6;

                    break;

                case 7:
                    ret = eAntennaNo.Antenna7;

                    break;

                case 8:
                    ret = eAntennaNo.Antenna8;

                    break;
                case 9:
                    ret = eAntennaNo.Antenna9;

                    break;
                case 10:
                    ret = eAntennaNo.Antenna10;

                    break;
                case 11:
                    ret = eAntennaNo.Antenna11;

                    break;
                case 12:
                    ret = eAntennaNo.Antenna12;

                    break;
                case 13:
                    ret = eAntennaNo.Antenna13;

                    break;
                case 14:
                    ret = eAntennaNo.Antenna14;

                    break;
                case 15:
                    ret = eAntennaNo.Antenna15;

                    break;
                case 16:
                    ret = eAntennaNo.Antenna16;

                    break;
                case 17:
                    ret = eAntennaNo.Antenna17;

                    break;
                case 18:
                    ret = eAntennaNo.Antenna18;

                    break;
                case 19:
                    ret = eAntennaNo.Antenna19;

                    break;
                case 20:
                    ret = eAntennaNo.Antenna20;

                    break;
                case 21:
                    ret = eAntennaNo.Antenna21;

                    break;
                case 22:
                    ret = eAntennaNo.Antenna22;

                    break;
                case 23:
                    ret = eAntennaNo.Antenna23;

                    break;
                case 24:
                    ret = eAntennaNo.Antenna24;

                    break;
                default:
                    // So 25 and 1 give the same member.
                    ret = eAntennaNo.Antenna1;

                    break;
            }

            return ret;
        }
    }
    
}
