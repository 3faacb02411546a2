/*
 * Wraps each reader command as a blocking request/response call that returns a status string. Most
 * public methods look up a connection by ID in CLReader.DIC_CONNECT, build one protocol frame
 * object, send it with SendSingleFrame, then block in WaitResponse typed to that same frame class
 * and return the reply's GetReturnData text. A null reply leaves the timeout string, and any
 * thrown exception becomes the parameter-error string; both are static and shared by every
 * instance. Two methods only format a frame as text without sending, and Get6C_6B with STOP_6C_6B
 * start and stop a background loop that alternates EPC and 6B reads under a per-connection lock.
 */
using System;
using uhfreader.MyConnect;
using uhfreader.Protocol;
using uhfreader.MyHelper;
using System.Threading;
namespace uhfreader
{
    //命令参数封装的类，
    //一组函数（1个指令参数生成，1个读到的数返回取数据，和1个发送同步数据函数）
    //硬件断线时全部返回超时“-2|Timeout！”
    public class RFID_Option
    {
        /// <summary>
        /// Holds no per-instance state. Every command is routed through the static connection table
        /// by connID and reports failures through the static message strings, so separate instances
        /// share connections and messages.
        /// </summary>
        public RFID_Option()
        {
        }
        #region 语言选择
        /// <summary>
        /// Any typeCode other than the Chinese value selects the English strings, including unknown
        /// codes. Both strings are static, so the switch affects every instance, including calls
        /// still in progress that have not yet read S_EXCPTION in their catch.
        /// </summary>
        public void ChangeLanguage(int typeCode) 
        {
            try
            {
                // Compares against the enum's integer value, so callers may pass either the cast
                // enum or a raw number.
                if (typeCode == (int)eAPILanguage.Chinese)
                {
                    S_TIMEOUT = "-2|通信超时！";
                    S_EXCPTION = "-3|参数错误！";
                }
                else
                {
                    S_TIMEOUT = "-2|Timeout！";
                    S_EXCPTION = "-3|Parameters error！";
                }
            }
            catch
            {
            }
        }
        #endregion
        #region 参数设置函数
        #region 读写器设置
        /// <summary>
        /// 获取读写器版本信息 0x21
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns>类型Uhf.RFID_Option.READER_PROPERTY读写器状态信息</returns>
        public string GetReaderProperty(string connID)
        {
            // The timeout string is the default result and survives unless a reply frame arrives.
            // A silent or disconnected reader therefore yields "-2|..." once WaitResponse returns
            // null, not an exception.
            string returnVal = S_TIMEOUT;
            try
            {
                BaseFrame frame = new Frame_0010_00();
                // The connection is looked up on every call. An unknown connID throws here, and
                // the catch reports it as the parameter-error string, not as a timeout.
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Blocks the calling thread until WaitResponse returns. It is typed to the same
                // frame class that was just sent, which is the pattern every sending method in
                // this class follows.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_00>();
                if (returnFrame != null)
                {
                    // Only a non-null reply reaches this point, and its GetReturnData text is
                    // returned unchanged, so the reply frame alone decides the format of a
                    // successful result.
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                // Catches every exception type, so a send or wait failure inside the connection is
                // also reported as "-3|...", the same code as a bad argument.
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 中断设备当前指令执行 0xff
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string StopReader(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The interrupt travels the same send-then-wait path as any other command. If the
                // reader never acknowledges it, the caller gets the timeout string instead of an
                // exception.
                BaseFrame frame = new Frame_0010_FF();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_FF>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置读写器全局通信速率 0x71
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetReaderPower(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The raw param string goes straight to the frame constructor, and this method
                // does no parsing of its own. Any format check is done by the frame, and a throw
                // there comes back as the parameter-error string before anything is sent.
                BaseFrame frame = new Frame_0010_01(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // The wait is typed to Frame_0010_01, matching the frame built above. Changing one
                // class without the other would make the call wait for a reply type it never
                // requested.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_01>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取读写器电源配置 0x72
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetReaderPower(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The request carries no arguments, so the frame comes from the parameterless
                // constructor and only the reply carries data.
                BaseFrame frame = new Frame_0010_02();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_02>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置读写器RF开关  0x73
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetReaderRF(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is handed unparsed to Frame_0010_03. Construction happens before
                // SendSingleFrame, so a constructor failure means nothing reaches the reader.
                BaseFrame frame = new Frame_0010_03(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_03, the same class that was sent. The returned text comes
                // from that reply's GetReturnData.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_03>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取读写器RF开关   0x74
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetReaderRF(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // This is a pure query and the frame needs no input. A missing connection still
                // throws on the lookup and returns the parameter-error string.
                BaseFrame frame = new Frame_0010_04();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_04>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置epc盘点基带参数  0x7b
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetEPCBaseBandParam(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_0B receives param as given. Because sending follows construction, an
                // exception from the constructor means no bytes are written to the connection.
                BaseFrame frame = new Frame_0010_0B(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_0B>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取epc盘点基带参数  0x7c
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetEPCBaseBandParam(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The query sends Frame_0010_0C and waits for that type. With no reply, the method
                // returns the timeout default set at its start.
                BaseFrame frame = new Frame_0010_0C();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_0C>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置供电启动时间  0x7d
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetANTPowerParam(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is passed through without local validation. Errors from building, sending
                // or waiting all collapse into the single parameter-error result.
                BaseFrame frame = new Frame_0010_01(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_01>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取供电启动时间  0x7e
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetANTPowerParam(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The request frame is parameterless, and the result is whatever text the reply
                // frame produces, or the timeout string if none arrives.
                BaseFrame frame = new Frame_0010_02();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_02>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置读写器工作频率  0x79
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetReaderWorkFrequency(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param goes unparsed to Frame_0010_05. Any range or format rule for the frequency
                // setting lives in that frame class, not here.
                BaseFrame frame = new Frame_0010_05(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Typed to Frame_0010_05 to match the request. Both the set and the get use
                // distinct frame classes, 05 here and 06 in the getter.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_05>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取读写器工作频率  0x7a
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetReaderWorkFrequency(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // A plain query. The reply's GetReturnData text is returned as is, and the method
                // never parses it.
                BaseFrame frame = new Frame_0010_06();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_06>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置天线工作模式  0x92
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetReaderANT(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_07 is built from the unparsed param string. Constructor exceptions
                // end the call with "-3|..." and no send.
                BaseFrame frame = new Frame_0010_07(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_07>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取天线工作模式  0x93
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetReaderANT(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The query frame takes no input. A missing reply keeps the "-2|..." default,
                // while an unknown connID gives "-3|...".
                BaseFrame frame = new Frame_0010_08();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_08>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 设置epc盘点状态参数  0xe0
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetTagUpdateParam(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is forwarded to Frame_0010_09 untouched, so the frame constructor decides
                // what counts as valid input.
                BaseFrame frame = new Frame_0010_09(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_09>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取epc盘点状态参数  0xe1
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetTagUpdateParam(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Sends Frame_0010_0A and waits for the same class, the getter half of the pair
                // whose setter uses Frame_0010_09.
                BaseFrame frame = new Frame_0010_0A();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_0A>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 自动休眠功能参数设置  0xf0
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SetReaderAutoSleepParam(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_0D receives param unchanged. A throw while building it skips the send
                // and the wait entirely.
                BaseFrame frame = new Frame_0010_0D(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_0D>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取自动休眠功能参数设置  0xf1
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string GetReaderAutoSleepParam(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The parameterless query frame is sent. The blocking wait returns either the
                // typed reply or null, and null leaves the timeout string in place.
                BaseFrame frame = new Frame_0010_0E();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_0E>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 国标自留1参数设置(如工业以太网交换机的MAC地址)
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetGBGardner(string connID, string param)
        {
            // Starts from an empty string rather than the timeout string, so when WaitResponse
            // returns null this method returns "". Callers must treat empty text as no reply here.
            string returnVal = "";
            try
            {
                // param goes as is into Frame_0010_55. Exceptions still produce the
                // parameter-error string, so only the no-reply case differs from the other
                // setters.
                BaseFrame frame = new Frame_0010_55(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_55>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 国标自留1参数获取(如工业以太网交换机的MAC地址)
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetGBGardner(string connID)
        {
            // Like the setter above, this starts from "", so a missing reply gives empty text
            // instead of "-2|...".
            string returnVal = "";
            try
            {
                // Frame_0010_56 takes no input. The reply's GetReturnData text is the only
                // non-error result.
                BaseFrame frame = new Frame_0010_56();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_56>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        #endregion
        #region 标签操作
        /// <summary>
        /// 标签EPC型命令-读 0x10
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string GetEPC(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The background loop in StartRead6B_6C also calls this method and ignores its
                // result. Any change to this method's send or wait behaviour also changes the
                // loop's timing.
                BaseFrame frame = new Frame_0010_10(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits only for Frame_0010_10, the class just sent. The loop relies on this call
                // returning even when no reply comes, which it does by way of the null result.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_10>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();              
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// EPC/6B/6C循环盘存  选择读取卡片
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param6C">参数1（设置为6C）</param>
        /// <param name="param6B">参数2（设置为6B）</param>
        /// <returns></returns>
        public string Get6C_6B(string connID, string param6C, string param6B)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The flag is set before the worker is queued. The worker checks it at the top of
                // its loop, so setting it afterwards could let the worker see false and exit at
                // once. If connID is unknown, this line throws and no loop is started.
                CLReader.DIC_CONNECT[connID].Is6B_6C_Start = true;
                // Queues the worker and returns without waiting for any read. Calling it again
                // while a loop runs queues a second worker on the same connection, and the two
                // take turns on the shared lock.
                StartRead6B_6C(connID, param6C, param6B);
                // Success only means the loop was queued. Individual read results are not reported
                // through this return value.
                returnVal = "0|OK！";
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// EPC/6B/6C循环盘存  选择读取卡片
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string STOP_6C_6B(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Only clears the flag. No stop frame is sent, and any read in progress runs until
                // its reply or timeout.
                CLReader.DIC_CONNECT[connID].Is6B_6C_Start = false;
                // Returns "0|OK" without the full-width mark that Get6C_6B's success string
                // carries, so callers that compare success text exactly must accept both forms. An
                // unknown connID still gives the parameter-error string.
                returnVal = "0|OK";
            }
            catch (Exception )
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签EPC型命令-读
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string GetEPC_Command(string connID, string param)
        {
            // Failures here return empty text, not the "-3|..." code that the sending methods use.
            string returnVal = "";
            try
            {
                // Nothing is sent and no connection lookup happens, so this works even when connID
                // names no open connection.
                BaseFrame frame = new Frame_0010_10(param);
                // The frame is serialized to bytes and then to text. Only this text form is
                // returned, so the caller gets the request as it would be written and no reply.
                returnVal = MyString.ByteToString(frame.GetFreamData(false));
                // Strings of three characters or fewer are returned untrimmed.
                if (returnVal.Length > 3)
                {
                    // Substring(2, Length - 6) drops two characters at the front and four at the
                    // end: a 10-character string keeps characters 2 to 5. A length of 4 or 5
                    // passes the guard but gives a negative count, which throws and is turned into
                    // "" by the catch.
                    returnVal = returnVal.Substring(2, returnVal.Length - 6);
                }

            }
            catch (Exception)
            {
                returnVal = "";
            }
            return returnVal;
        }
        /// <summary>
        /// 标签EPC型命令-写
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string WriteEPC(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Builds Frame_0010_11 from param with no local checks. A constructor failure ends
                // the call before anything is written to the reader.
                BaseFrame frame = new Frame_0010_11(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_11 only. If the reader does not answer, the default timeout
                // string is returned.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_11>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签EPC型命令-锁
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string LockEPC(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is forwarded unparsed to Frame_0010_12. Errors from any step come back as
                // the parameter-error string.
                BaseFrame frame = new Frame_0010_12(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_12>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签EPC型命令-恢复和禁用永久失能(仅uhf2.0有效)
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string QtTagOption(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_14 is built from param as given. The result text comes only from the
                // reply frame's GetReturnData.
                BaseFrame frame = new Frame_0010_14(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_14>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// G2V2标签防窃听功能命令
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string G2V2UntraceableOption(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_20 receives param unchanged. Sending follows construction, so a bad
                // argument never reaches the connection.
                BaseFrame frame = new Frame_0010_20(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Typed to Frame_0010_20 to pair with the request just sent. A null result leaves
                // "-2|...".
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_20>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }


        /// <summary>
        /// 标签6B型命令-读 0x40
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Get6B(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Also called by the background loop with param6B, and its result is discarded
                // there. Like GetEPC it catches its own errors, so the loop keeps running through
                // timeouts.
                BaseFrame frame = new Frame_0010_40(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_40, the 6B read request class. This is a different class
                // from Frame_0101_40 used by Get_0101_40.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_40>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签6B型命令-读
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Get6B_Command(string connID, string param)
        {
            // Failures return "", matching GetEPC_Command rather than the sending methods.
            string returnVal = "";
            try
            {
                // Only builds and formats the frame. No connection is touched, so this needs no
                // open reader.
                BaseFrame frame = new Frame_0010_40(param);
                returnVal = MyString.ByteToString((frame.GetFreamData(false)));
                if (returnVal.Length > 3)
                {
                    // Applies the same trim as GetEPC_Command: two characters off the front and
                    // four off the end. Lengths 4 and 5 throw inside Substring and end up as "".
                    returnVal = returnVal.Substring(2, returnVal.Length - 6);
                }
            }
            catch (Exception)
            {
                returnVal = "";
            }
            return returnVal;
        }
        /// <summary>
        /// 标签6B型命令-写 0x41
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Write6B(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_41 receives param unparsed. Exceptions at construction skip the send
                // and return "-3|...".
                BaseFrame frame = new Frame_0010_41(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_41, the class sent. With no reply, the timeout default
                // stands.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_41>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签6B型命令-锁 0x42
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Lock6B(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param goes to Frame_0010_42 untouched. Any validation is the frame's own.
                BaseFrame frame = new Frame_0010_42(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_42>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签6B型命令-状态查询 0x43
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string GetLock6B(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_43 is built from param as given, though the operation only queries
                // state. An unknown connID is reported as a parameter error.
                BaseFrame frame = new Frame_0010_43(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for the same class that was sent. The returned text is the reply's
                // GetReturnData, unparsed.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_43>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签EPC型命令-销毁
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string DestroyEPC(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Builds Frame_0010_13 from param. The method makes no check before sending, so
                // whatever the frame accepts is sent to the reader.
                BaseFrame frame = new Frame_0010_13(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_13 only. A missing reply returns the timeout string rather
                // than confirming the command.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_13>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签国标命令-读 0x50
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string GetGB(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0010_50 receives param unchanged, and errors from any step collapse into
                // "-3|...".
                BaseFrame frame = new Frame_0010_50(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_50>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签国标命令-写 0x51
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string WriteGB(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is forwarded to Frame_0010_51 without local parsing.
                BaseFrame frame = new Frame_0010_51(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Typed to Frame_0010_51. A null reply leaves "-2|...".
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_51>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签国标命令-锁 0x52
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string LockGB(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            { 
                // Frame_0010_52 is built from param as given. A constructor throw means nothing is
                // sent.
                BaseFrame frame = new Frame_0010_52(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_52>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 标签国标命令-销毁 0x53
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string DestroyGB(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Builds Frame_0010_53 from param with no local checks before sending.
                BaseFrame frame = new Frame_0010_53(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0010_53 only. Without a reply the caller gets the timeout
                // string.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0010_53>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        #endregion
        #region 直连设备专用
        /// <summary>
        /// 发送载波
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string SendCarrier(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_00 receives param unparsed. Frames in this region use the 0101
                // classes, unlike the 0010 classes above, so each wait below is typed to a 0101
                // class.
                BaseFrame frame = new Frame_0101_00(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_00>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_01 新版设置读写器的工作天线，含多天线和单天线
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_01(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The param must be two '|'-separated fields. The first is parsed as a signed byte
                // (-128 to 127) and the second as an unsigned byte. A missing field, a non-number
                // or an out-of-range value throws, and the method returns the parameter-error code
                // without sending anything.
                string[] parts = param.Split('|');
                // Fields after the second are ignored, so "1|2|3" builds the same frame as "1|2".
                BaseFrame frame = new Frame_0101_01(sbyte.Parse(parts[0]), byte.Parse(parts[1]));
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0101_01, the class sent. The parsed values affect only the
                // request.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_01>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_02 新版读取读写器的工作天线，含多天线和单天线
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_02(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // A parameterless query. The reply's GetReturnData text is returned, or the
                // timeout string if none arrives.
                BaseFrame frame = new Frame_0101_02();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_02>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_03 设置读写器的天线工作功率
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_03(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Needs at least four '|'-separated fields, and each must parse as 0 to 255. A
                // null param throws on Split and returns the parameter-error string.
                string[] parts = param.Split('|');
                // The four bytes go in field order: "1|30|0|0" gives 1, 30, 0, 0. With "1|30|0",
                // parts[3] throws IndexOutOfRangeException, and "1|256|0|0" throws
                // OverflowException, so either returns "-3|..." before anything is sent. Extra
                // fields are ignored.
                BaseFrame frame = new Frame_0101_03(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]), byte.Parse(parts[3]));
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_03>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取读写器的天线工作功率
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_04(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Although this is a read, it takes param and needs two '|'-separated byte fields.
                // For example, "2|0" yields bytes 2 and 0, while a single field throws on
                // parts[1].
                string[] parts = param.Split('|');
                BaseFrame frame = new Frame_0101_04(byte.Parse(parts[0]), byte.Parse(parts[1]));
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0101_04. The request arguments appear only in the outgoing
                // frame.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_04>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_05 读取射频通信频率
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_05(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The query frame takes no input. A null reply keeps "-2|...".
                BaseFrame frame = new Frame_0101_05();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_05>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_06 设置射频通信频率 
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_06(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Two byte fields are required. byte.Parse accepts whitespace around a number, so
                // "3| 7" works, but "3|" leaves an empty second field that throws FormatException
                // and returns "-3|...".
                string[] parts = param.Split('|');
                BaseFrame frame = new Frame_0101_06(byte.Parse(parts[0]), byte.Parse(parts[1]));
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Typed to Frame_0101_06, matching the request.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_06>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_07 新版读取全局设置通信频率
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_07(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // A parameterless query whose reply text is returned unchanged.
                BaseFrame frame = new Frame_0101_07();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_07>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_30 读取蜂鸣器开关状态
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_30(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Sends Frame_0101_30 with no input and waits for that class.
                BaseFrame frame = new Frame_0101_30();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_30>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_31 设置蜂鸣器开关
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_31(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_31 is built with no arguments and takes no param. The wait is typed
                // to the same class.
                BaseFrame frame = new Frame_0101_31();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_31>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_32 设置设备授权码
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="license">授权码</param>
        /// <returns></returns>
        public string Set_0101_32(string connID, string license)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The license string is handed to the frame constructor as is. Any length or
                // format rule is enforced there, and a throw returns "-3|..." with nothing sent.
                BaseFrame frame = new Frame_0101_32(license);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Both Set_0101_32 overloads wait for Frame_0101_32, so their reply handling is
                // shared.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_32>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_33 读取设备当前授权码
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_33(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // A query frame with no input. The returned text is the reply's GetReturnData.
                BaseFrame frame = new Frame_0101_33();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_33>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_34写授权码序列号：读取设备授权码的硬件序列号 
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="sn">授权码序列号</param>
        /// <returns></returns>
        public string Set_0101_34(string connID, string sn)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // sn is forwarded to Frame_0101_34 unchanged, and this method does no validation
                // of its own.
                BaseFrame frame = new Frame_0101_34(sn);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_34>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_32 设置设备授权码3(授权码，有效期)
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="license">授权码</param>
        /// <param name="validTime">有效期1-30天，0xFF为一直有效</param>
        /// <returns></returns>
        public string Set_0101_32(string connID, string license, int validTime)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // validTime is passed through as an int. Any range check is the frame
                // constructor's, and an exception there returns the parameter-error string.
                BaseFrame frame = new Frame_0101_32(license, validTime);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_32>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }

        /// <summary>
        ///  0101_35 设置高频蓝牙开关，开机自启动  00：自动启动  01：关闭自启动
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_35(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param goes to Frame_0101_35 unparsed. The frame decides how the value is
                // encoded.
                BaseFrame frame = new Frame_0101_35(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0101_35, the class sent. Without a reply the timeout string is
                // returned.
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_35>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_36  读取高频蓝牙开关，开机自启动
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_36(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Sends the parameterless Frame_0101_36 and returns the reply text or the timeout
                // default.
                BaseFrame frame = new Frame_0101_36();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_36>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_37 关闭或开启高频蓝牙 
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_37(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_37 receives param as given. Construction precedes the send, so a bad
                // value never reaches the device.
                BaseFrame frame = new Frame_0101_37(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_37>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_38  查询高频蓝牙开关状态
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_38(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // A query frame with no arguments, typed wait on the same class.
                BaseFrame frame = new Frame_0101_38();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_38>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 0101_39 配置RC500 TYPE A信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_39(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param is handed unparsed to Frame_0101_39, which does any validation there is.
                BaseFrame frame = new Frame_0101_39(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // Waits for Frame_0101_39 only. A null reply leaves "-2|...".
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_39>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取rc500 type a信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_3A(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Sends Frame_0101_3A with no input. Each signal-parameter getter here pairs with
                // the preceding setter's frame number plus one.
                BaseFrame frame = new Frame_0101_3A();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3A>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 配置RC500 TYPE B信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_3B(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_3B is built from param unchanged. Any exception returns the
                // parameter-error string.
                BaseFrame frame = new Frame_0101_3B(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3B>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取rc500 type B信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_3C(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // The parameterless query for the 3B setting uses Frame_0101_3C for both the send
                // and the wait.
                BaseFrame frame = new Frame_0101_3C();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3C>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 配置RC500 FELICA信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_3D(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // param goes into Frame_0101_3D as is, with no local checks.
                BaseFrame frame = new Frame_0101_3D(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3D>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        ///  获取rc500 FELICIA信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_3E(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Sends Frame_0101_3E and waits for that class. The result text is unparsed.
                BaseFrame frame = new Frame_0101_3E();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3E>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 配置RC500 NFC信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public string Set_0101_3F(string connID, string param)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_3F receives param unchanged. Construction failure skips sending.
                BaseFrame frame = new Frame_0101_3F(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_3F>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        /// <summary>
        /// 获取rc500 NFC信号参数
        /// </summary>
        /// <param name="connID">连接ID号</param>
        /// <returns></returns>
        public string Get_0101_40(string connID)
        {
            string returnVal = S_TIMEOUT;
            try
            {
                // Frame_0101_40 is a different class from the Frame_0010_40 used by Get6B, and the
                // wait is typed to it, so the two replies are waited for separately.
                BaseFrame frame = new Frame_0101_40();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                BaseFrame returnFrame = CLReader.DIC_CONNECT[connID].WaitResponse<Frame_0101_40>();
                if (returnFrame != null)
                {
                    returnVal = returnFrame.GetReturnData();
                }
            }
            catch (Exception)
            {
                returnVal = S_EXCPTION;
            }
            return returnVal;
        }
        #endregion
        #endregion
        #region 线程读6b/6c
        /// <summary>
        /// 循环读卡
        /// </summary>
        /// <param name="connID">连接ID</param>
        private void StartRead6B_6C(string connID,string param6C,string param6B)
        {
            // Runs the combined poll on a pool thread so the caller returns at once. The
            // connection object is captured once here for the flag and the lock, but each read
            // in the loop looks this ID up in the dictionary again.
            BaseConnect nowConnect = CLReader.DIC_CONNECT[connID];
            // The lock object belongs to the connection, so every loop started for the same
            // connection shares it. Monitor.Wait below must be called while holding this exact
            // object.
            object waitObject = nowConnect._6B_6CLock;
            // The pool thread stays occupied for the whole life of the loop, since the worker
            // blocks in sends, waits and Monitor.Wait and never yields the thread between passes.
            ThreadPool.QueueUserWorkItem(new WaitCallback((o) =>
            {
                // The flag is read only at the top of each pass. Clearing it through STOP_6C_6B
                // lets the current pass finish both reads and both waits before the loop ends,
                // which can take both reads plus up to twenty seconds of the two timed waits.
                while (nowConnect.Is6B_6C_Start)
                {
                    #region 164功能函数(-2超时，-3参数错误，之后是数据)
                    // Holding the lock is required because Monitor.Wait throws
                    // SynchronizationLockException otherwise. Wait releases the lock during each
                    // pause, so another thread can take it and Pulse to end the pause early.
                    lock (waitObject)
                    {
                        // The result string is discarded. GetEPC catches its own errors, so a
                        // timeout or a missing connection entry does not stop the loop, and the
                        // pass moves on to the wait.
                        GetEPC(connID, param6C);
                        // Returns after 10000 ms, or sooner if another thread pulses this object.
                        // The code does not check which happened.
                        Monitor.Wait(waitObject, 10000);
                        // Every pass issues both reads in this fixed order, EPC first and then 6B
                        // with param6B, each followed by its own pause.
                        Get6B(connID, param6B);
                        Monitor.Wait(waitObject, 10000);
                    }
                    #endregion
                }
            }));
        }
        #endregion
        //超时返回值
        static string S_TIMEOUT = "-2|Timeout！";
        /// <summary>
        /// This and S_TIMEOUT are static and writable, and ChangeLanguage overwrites both for all
        /// instances. The numeric prefix before '|' (-2 for no reply, -3 for an exception) stays
        /// the same in both languages, so callers can test it instead of the message text.
        /// </summary>
        static string S_EXCPTION = "-3|Parameters error！";
    }
}
