/*
 * Sends configuration and status commands to a reader over a connection kept in
 * CLReader.DIC_CONNECT under connID, and returns the reader's answer as text. Most methods build
 * one request frame, send it, wait for a reply of the same frame class, and return that reply's
 * GetReturnData string. Failures come back in the string itself rather than as exceptions:
 * S_TIMEOUT when no reply arrives, S_EXCPTION when anything throws. These two static texts are
 * shared by every instance and are switched by ChangeLanguage. ConnectWIFI and the three
 * chunk-upload methods resend the same frame up to three times, and the upload methods report
 * failure as an empty string instead of the coded texts.
 */
using System;
using System.Threading;


namespace uhfreader
{
    /// <summary>
    /// 读写器参数设置类
    /// </summary>
    public class Param_Set
    {
        /// <summary>
        /// 语言
        /// </summary>
        static string S_TIMEOUT = "-2|Timeout！";
        /// <summary>
        /// Both message fields are static, and ChangeLanguage reassigns them, so switching language
        /// through any instance changes what every instance returns. Each value begins with a
        /// numeric code before '|' (-2 for no reply, -3 for a thrown exception), so callers can
        /// tell the two failure kinds apart whatever the language.
        /// </summary>
        static string S_EXCPTION = "-3|Parameters error！";

        /// <summary>
        /// The constructor sets up nothing. Every method works only from the shared connection
        /// table and the static message strings, so any instance behaves the same as any other.
        /// </summary>
        public Param_Set()
        {
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        /// <param name="typeCode"></param>
        public void ChangeLanguage(int typeCode)
        {
            // Only eAPILanguage.Chinese selects the Chinese texts. Any other typeCode, including
            // an unknown one, falls through to the English assignments, so a bad code resets the
            // messages to English rather than leaving them as they were.
            try
            {
                if (typeCode == (int)eAPILanguage.Chinese)
                {
                    S_TIMEOUT = "-2|通信超时！";
                    S_EXCPTION = "-3|参数错误！";
                    // This early return keeps the English assignments below from immediately
                    // overwriting the Chinese texts that were just set.
                    return;
                }

                S_TIMEOUT = "-2|Timeout！";
                S_EXCPTION = "-3|Parameters error！";
            }
            catch
            {
            }
        }

        /// <summary>
        /// 重启阅读器系统
        /// </summary>
        /// <returns></returns>
        public void ReSetReader(string connID)
        {
            // Only sends the restart frame and never calls WaitResponse, so the caller gets no
            // confirmation. Because the method returns void and the catch is empty, any exception
            // from the connection lookup or the send is swallowed without a trace.
            try
            {
                // Frame_0001_0F is built with no arguments, so the restart request carries nothing
                // supplied by the caller.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0F();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取阅读器基本信息
        /// </summary>
        /// <returns></returns>
        public string GetReaderInformation(string connID)
        {
            // Starting from S_TIMEOUT means the timeout text is what comes back whenever
            // WaitResponse yields null. Only a non-null reply replaces it, and the catch overrides
            // it with the -3 text. Every coded method below follows this same three-way outcome.
            string result = S_TIMEOUT;

            try
            {
                Protocol.BaseFrame frame = new Protocol.Frame_0001_00();
                // The request is sent first, and then WaitResponse is given the same frame class
                // as its type argument. CLReader.DIC_CONNECT[connID] is indexed separately for
                // each call, so both calls use whatever connection connID maps to at that moment.
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_00>();
                // A null reply is treated as a timeout: the result keeps S_TIMEOUT and
                // GetReturnData is never called.
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                // One catch covers a failed connID lookup, a frame-construction error, a send
                // failure or a wait failure. All of these map to the -3 text, so the caller cannot
                // tell which step failed.
                result = S_EXCPTION;
            }
            // Worked outcomes: a reply yields its GetReturnData text, no reply yields
            // "-2|Timeout！" (or the Chinese text after ChangeLanguage), and an exception yields
            // "-3|Parameters error！".
            return result;
        }

        /// <summary>
        /// 获取阅读器基带软件版本
        /// </summary>
        /// <returns></returns>
        public string GetReaderBaseBandSoftVersion(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Uses the same send-then-wait sequence as GetReaderInformation, with
                // Frame_0001_01 on both sides. The returned text is whatever GetReturnData
                // produces and is not parsed here.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_01();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_01>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器串口网络参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderSerialPortParam(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // param is passed as an unparsed string straight into the frame constructor. Any
                // format checking happens there, so a constructor exception for malformed input
                // comes back as the -3 text, not as a timeout.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_02(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                // The wait's type argument must stay Frame_0001_02 to match the request. If the
                // request frame class is changed, this type argument must change with it.
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_02>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器串口参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderSerialPortParam(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // The serial-port query frame takes no argument. Only the connection chosen by
                // connID decides which reader answers.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_03();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_03>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器网络参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderNetworkPortParam(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // This is the network counterpart of SetReaderSerialPortParam. The string param
                // goes into Frame_0001_04, and the reply is awaited as Frame_0001_04.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_04(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_04>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器网络参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderNetworkPortParam(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the network parameters with Frame_0001_05, an argument-less query paired
                // with the Frame_0001_04 setter above.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_05();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_05>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器MAC参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderMacParam(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The MAC setter uses Frame_0001_13, while its getter below uses Frame_0001_06.
                // Setter and getter frame classes are therefore not always neighbouring names, and
                // each method must keep its own request class and WaitResponse type in step.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_13(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_13>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器MAC参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderMacParam(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // This argument-less query returns the reply text from Frame_0001_06, or one of
                // the coded failure strings.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_06();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_06>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器服务器/客户端模式参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderServerOrClient(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // param is handed to Frame_0001_07 as given. The method returns the reader's reply
                // text, so whether the mode change took effect is decided by reading that text,
                // not by this method.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_07(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_07>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器服务器/客户端模式参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderServerOrClient(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the mode setting with Frame_0001_08. Like every coded getter here, it
                // blocks until WaitResponse returns.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_08();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_08>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器GPO状态
        /// </summary>
        /// <returns></returns>
        public string SetReaderGPOState(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The output-state string goes straight into Frame_0001_09. No range or format is
                // checked in this method.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_09(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_09>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器GPI状态
        /// </summary>
        /// <returns></returns>
        public string GetReaderGPIState(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // The input-state query takes no argument, because Frame_0001_0A is built empty.
                // The current state is read only from the reply text.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0A();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_0A>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器GPI参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderGPIParam(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // Writes input parameters through Frame_0001_0B. This is a different frame from
                // the input-state read above and from the parameter read below.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0B(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_0B>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器GPI参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderGPIParam(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // Unlike most getters, this query is built from param. Frame_0001_0C therefore
                // carries an argument in the request, and the caller must supply it even though
                // the method only reads.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0C(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_0C>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器韦根传感器参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderWG(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The sensor setting string is passed unchanged into Frame_0001_0D. The reply
                // awaited is of the same class.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0D(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_0D>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器韦根传感器参数
        /// </summary>
        /// <returns></returns>
        public string GetReaderWG(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // An argument-less read through Frame_0001_0E. A missing reply leaves the -2 text.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_0E();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_0E>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器时间
        /// </summary>
        /// <returns></returns>
        public string SetReaderUTC(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The time value arrives as a string, and any conversion to the reader's format
                // happens inside Frame_0001_10, not here.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_10(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_10>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器时间
        /// </summary>
        /// <returns></returns>
        public string GetReaderUTC(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the reader's clock with Frame_0001_11. The returned text is passed through
                // exactly as GetReturnData gives it.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_11();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_11>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器恢复出厂设置参数
        /// </summary>
        /// <returns></returns>
        public string SetReaderRestoreFactory(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // Unlike ReSetReader, this request waits for and returns the reader's reply. The
                // caller therefore gets the reader's answer, or a coded failure, for the restore
                // request.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_14(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_14>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置485参数
        /// </summary>
        /// <returns></returns>
        public string SetReader485(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // Writes the 485 settings by passing param into Frame_0001_15. The same timeout
                // and exception mapping applies as for every coded method.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_15(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_15>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取485参数
        /// </summary>
        /// <returns></returns>
        public string GetReader485(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the 485 settings with the argument-less Frame_0001_16.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_16();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_16>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }


        /// <summary>
        /// 设置阅读器断点上传开关
        /// </summary>
        /// <returns></returns>
        public string SetBreakPointUpload(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The switch value is a string handed to Frame_0001_17. Any interpretation of that
                // value happens in the frame, not in this method.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_17(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_17>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器断点上传开关
        /// </summary>
        /// <returns></returns>
        public string GetBreakPointUpload(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the switch back with Frame_0001_18, the query paired with the
                // Frame_0001_17 setter above.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_18();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_18>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }


        /// <summary>
        /// 获取阅读器断点缓存标签
        /// </summary>
        /// <returns></returns>
        public string GetBreakPointCacheTag(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // A single request gets a single reply. Whatever cached tag data the reply holds
                // comes back as one string from GetReturnData, and this method does not loop or
                // page.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_1B();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_1B>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 清除阅读器断点存储
        /// </summary>
        /// <returns></returns>
        public string ClearBreakPointCache(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // The clear request carries no arguments. Its reply text, or the -2 or -3 text, is
                // the only sign of whether the clear happened.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_1C();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_1C>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置阅读器自检开关
        /// </summary>
        /// <returns></returns>
        public string SetReaderSelfCheck(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The self-check switch is sent as a string in Frame_0001_2D, and the reply is
                // awaited as the same class.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_2D(param);
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_2D>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取阅读器自检开关
        /// </summary>
        /// <returns></returns>
        public string GetReaderSelfCheck(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the self-check switch with Frame_0001_2E.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_2E();
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe
               = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_2E>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// Sends the string param in Frame_0001_2F and waits for a Frame_0001_2F reply, using the
        /// same timeout and exception mapping as the methods above.
        /// </summary>
        public string SetDHCP(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                Protocol.BaseFrame frame = new Protocol.Frame_0001_2F(param);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_2F>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// Reads the DHCP setting with the argument-less Frame_0001_30. The reply text, S_TIMEOUT
        /// or S_EXCPTION is returned.
        /// </summary>
        public string GetDHCP(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                Protocol.BaseFrame frame = new Protocol.Frame_0001_30();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_30>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// Sends one search request and returns only that reply's text. This method does not call
        /// RequestWiFiInfo, so data for individual entries must be requested separately by index.
        /// </summary>
        public string SearchWIFI(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                Protocol.BaseFrame frame = new Protocol.Frame_0001_31();


                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_31>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 请求搜索结果中单个WiFi信息
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="index">第几</param>
        /// <returns></returns>
        public string RequestWiFiInfo(string connID, int index)
        {
            string result = S_TIMEOUT;

            try
            {
                // index is an int passed into Frame_0001_32 without any range check here. A
                // negative or too-large index reaches the frame as given, and the answer depends
                // on the frame and the reader.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_32(index);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_32>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 连接WiFi
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ConnectWIFI(string connID, string param)
        {
            string result = S_TIMEOUT;


            try
            {
                // The frame is built once, before the loop, so each attempt resends the same
                // Frame_0001_33 object carrying the same param.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_33(param);

                // WiFi在远距离状态下连接， 配置指令是可能存在丢包情况；
                // 这里多次发送指令，收到反馈即退出
                for (var i = 0; i < 3; i++)
                {
                    // Each of the up to three attempts sends, then waits once. In the worst case
                    // the method blocks for three full waits before returning.
                    CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                    Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_33>();
                    if (revframe != null)
                    {
                        result = revframe.GetReturnData();
                    }

                    // The loop exits only on a non-null reply with non-empty text. A reply whose
                    // GetReturnData is empty counts as a failure and triggers another send. Trace:
                    // attempt 1 gets null (result stays S_TIMEOUT), attempt 2 gets "ok", and the
                    // loop breaks, returning "ok".
                    if (revframe != null && string.IsNullOrEmpty(result) == false)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            // After three misses the result is S_TIMEOUT only if every reply was null. If any
            // reply came back with empty text and no later reply had text, the empty string is
            // returned instead.
            return result;
        }

        /// <summary>
        /// 获取WIFI连接信息
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetWifiConnectInfo(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // A single send and wait, with no retry. Unlike ConnectWIFI, one lost reply here
                // already yields the -2 text.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_34();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_34>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置读写器WIFI所获取的IP
        /// </summary>
        /// <returns></returns>
        public string SetReaderWifiIP(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The IP setting string goes into Frame_0001_35 and is sent once. Any format rule
                // for the address lives in the frame constructor.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_35(param);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_35>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }


        /// <summary>
        /// 获取读写器WIFI所获取的IP
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetReaderWifiIP(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the stored Wi-Fi IP with the argument-less Frame_0001_36.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_36();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_36>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }




        /// <summary>
        /// 打开/关闭读写器WiFi
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="swit"></param>
        /// <returns></returns>
        public string SetWiFiSwitch(string connID, int swit)
        {
            string result = S_TIMEOUT;

            try
            {
                // swit is an int passed into Frame_0001_37 without any check here. Which values
                // mean on and which mean off is decided by the frame, not by this method.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_37(swit);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_37>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 请求读取WiFi状态
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetWiFiSwitchState(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the switch state back with Frame_0001_38, paired with the setter above.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_38();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_38>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 升级应用程序
        /// </summary>
        /// <returns></returns>
    public string UpdateApplication(string connID, uint dataIndex, byte[] param)
    {
    // Unlike the coded methods, the default is an empty string. A timeout and an exception both
    // return "", so callers cannot tell them apart and receive no -2 or -3 code.
    string result = "";

    try
    {
    // The frame is built once from dataIndex and the byte chunk, so every resend carries the same
    // index. If the reader received a frame but its reply was lost, the next attempt delivers that
    // same indexed chunk again.
    Protocol.BaseFrame frame = new Protocol.Frame_0100_00(dataIndex, param);
            
                    // 远距离通信时指令可能丢包；
                    // 这里多次发送指令，收到反馈即退出
                    for (var i = 0; i < 3; i++)
                    {
                        CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                        
                        // The wait is typed Frame_0100_00, matching the request.
                        Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0100_00>();
                        if (revframe != null)
                        {
                            result = revframe.GetReturnData();
                        }

                        // This checks only the text, not whether revframe is null. That works
                        // because result starts as "", so a null reply leaves it empty and the
                        // loop continues. Trace: null, null, then "x" returns "x" after the third
                        // send.
                        if (string.IsNullOrEmpty(result) == false)
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception discards a result from an earlier attempt and returns "", the
                    // same value as "no reply".
                    result = "";
                }
                return result;
        }

        /// <summary>
        /// 基带软件升级
        /// </summary>
        /// <returns></returns>
    public string UpdateBaseBand(string connID, uint dataIndex, byte[] param)
    {
    string result = "";

    try
    {
    // Uses the same three-attempt chunk scheme as UpdateApplication, but with Frame_0100_01 for
    // both the request and the awaited reply. dataIndex and param are fixed for every attempt.
    Protocol.BaseFrame frame = new Protocol.Frame_0100_01(dataIndex, param);

                    // 远距离通信时指令可能丢包；
                    // 这里多次发送指令，收到反馈即退出
                    for (var i = 0; i < 3; i++)
                    {
                        CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                        
                        Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0100_01>();
                        if (revframe != null)
                        {
                            result = revframe.GetReturnData();
                        }

                        // The loop breaks on the first non-empty reply text. Empty replies and
                        // null replies both lead to another send, up to three in total.
                        if (string.IsNullOrEmpty(result) == false)
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception makes the method return "", the same as having had no reply at
                    // all.
                    result = "";
                }
                return result;
        }

        /// <summary>
        /// 获取WiFi心跳设置
        /// </summary>
        /// <returns></returns>
        public string GetHeartbeat(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the heartbeat setting with Frame_0001_49. Its setter below uses
                // Frame_0001_48, so the setter's class is the lower-numbered one of this pair.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_49();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_49>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置WiFi心跳延时
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetHeartbeat(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // The delay string is passed unchanged into Frame_0001_48, and the reply is
                // awaited as the same class.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_48(param);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_48>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 获取数据输出格式参数数据
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetDataOutputFormat(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the output format with Frame_0001_53, paired with the Frame_0001_52 setter
                // below.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_53();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_53>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置数据输出格式参数数据
        /// </summary>
        /// <param name="connID"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDataOutputFormat(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // param goes straight into Frame_0001_52. A constructor exception for malformed
                // input surfaces as the -3 text.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_52(param);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_52>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 查询白名单策略
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string GetWhitelistLabelAction(string connID)
        {
            string result = S_TIMEOUT;

            try
            {
                // Reads the whitelist action with the argument-less Frame_0001_24.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_24();

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_24>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 设置白名单策略
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public string SetWhitelistLabelAction(string connID, string param)
        {
            string result = S_TIMEOUT;

            try
            {
                // Writes the whitelist action by passing param into Frame_0001_23. The reply text,
                // or a coded failure string, is returned.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_23(param);

                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_23>();
                if (revframe != null)
                {
                    result = revframe.GetReturnData();
                }
            }
            catch (Exception)
            {
                result = S_EXCPTION;
            }
            return result;
        }

        /// <summary>
        /// 加载白名单
        /// </summary>
        /// <returns></returns>
        public string LoadWhiteList(string connID, uint dataIndex, byte[] param)
        {
            // Like the update methods, this starts from "". An empty return therefore means either
            // that all three attempts got no usable reply or that an exception occurred.
            string result = "";

            try
            {
                // Whitelist data is sent in indexed chunks, and each chunk is sent up to three
                // times.
                Protocol.BaseFrame frame = new Protocol.Frame_0001_21(dataIndex, param);
          
                    // 远距离通信时指令可能丢包；
                    // 这里多次发送指令，收到反馈即退出
                    for (var i = 0; i < 3; i++)
                    {
                        CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);
                        
                        // The awaited class, Frame_0001_21, matches the request, and each attempt
                        // waits once after sending.
                        Protocol.BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse<Protocol.Frame_0001_21>();
                        if (revframe != null)
                        {
                            result = revframe.GetReturnData();
                        }

                        // Breaks on the first non-empty reply text. Trace: attempts returning null
                        // and then "1" stop after the second send and return "1".
                        if (string.IsNullOrEmpty(result) == false)
                        {
                            break;
                        }
                    }
            }
            catch (Exception)
            {
                // Any exception, including one from a failed connID lookup before the first send,
                // returns "".
                result = "";
            }
            return result;
        }
    }
}
