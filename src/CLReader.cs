/*
 * Keeps one process-wide table of open reader connections, keyed by the connection string the
 * caller passes in. Each Create method builds a serial, TCP, RS-485 or USB HID connection, opens
 * it, adds it to DIC_CONNECT under that table's lock, and then probes the reader with CheckConnect
 * through PARAM_SET; a reader that does not answer is closed and removed again. Any other call
 * that takes a connection ID indexes DIC_CONNECT directly, so the connection must be created
 * first; an unknown ID throws KeyNotFoundException. The same static surface also runs the TCP
 * listener, starts and stops UDP device discovery, sends raw hex commands, and switches the
 * language code used by the parameter, option and frame layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using uhfreader.MyConnect;
using uhfreader.BelroroInterface;
using uhfreader.MyHelper;
using uhfreader.Protocol;
using System.Net.Sockets;

namespace uhfreader
{
    public class CLReader
    {
        #region Attributes

        /// <summary>
        /// 监听对象
        /// </summary>
        public static Listener LISTENER = null;

        /// <summary>
        /// When true, CloseTcpServer also closes every registered connection whose ConnectType
        /// equals ConnType.TCPSERVER. When false, those connections stay in DIC_CONNECT after the
        /// listener is closed.
        /// </summary>
        public static bool ISCLOSE_LISTENER_CHILD_CONNECT = true;

        /// <summary>
        /// 读写器重连时 给读写器掉电的间隔时间
        /// </summary>
        public static uint RECONNECT_SPACE = 3000;

        /// <summary>
        /// 连接列表
        /// </summary>
        public static Dictionary<string, BaseConnect> DIC_CONNECT = new Dictionary<string, BaseConnect>();

        /// <summary>
        /// 最大连接数(供业务层使用，数量可修改)
        /// </summary>
        public static int MAX_CONNCET_COUNT = 200;

        /// <summary>
        /// 参数配置 功能调用方法 (数据模型-类)
        /// </summary>
        public static Param_Set PARAM_SET = new Param_Set();

        /// <summary>
        /// 功能调用方法 (数据模型-类)
        /// </summary>
        public static RFID_Option RFID_OPTION = new RFID_Option();

        /// <summary>
        /// IOC容器(数据模型-指令)
        /// </summary>
        public static ReaderConfig _Config = new ReaderConfig();

        /// <summary>
        /// 6C调用方法 (数据模型-类)
        /// </summary>
        public static Tag_6C _Tag6C = new Tag_6C();

        /// <summary>
        /// 6B调用方法 (数据模型-类)
        /// </summary>
        public static Tag_6B _Tag6B = new Tag_6B();

        /// <summary>
        /// GB调用方法 (数据模型-类)
        /// </summary>
        public static Tag_GB _TagGB = new Tag_GB();

        /// <summary>
        /// 读写器搜索 变量
        /// </summary>
        public static DeviceSearch _DeviceSearch = null;
        #endregion

        #region Method

        #region 设备扫描

        /// <summary>
        /// 搜索广域网下的指定端口IP终端
        /// </summary>
        /// <param name="msg">操作日志回调对象</param>
        /// <returns></returns>
        public static bool StartSearchDevice(ISearchDevice msg)
        {
            bool result = false;

            try
            {
                // Only one DeviceSearch is kept for the whole process. A later call only swaps in
                // the new callback and calls Start again; if the search is already running, Start
                // just logs "UDP Over." and does not start a second receiver.
                if (_DeviceSearch == null)
                {
                    _DeviceSearch = new DeviceSearch(msg);
                    _DeviceSearch.Start();
                }
                else
                {
                    _DeviceSearch.iMsg = msg;
                    _DeviceSearch.Start();
                }
                // True means only that Start returned without throwing. The receive loop runs on a
                // pool thread, so later socket errors never reach this method.
                result = true;
            }
            catch (Exception) 
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 停止局域网下的端口IP扫描搜索
        /// </summary>
        public static void StopSearchDevice()
        {
            try
            {
                // Before any search has been started there is nothing to stop, and any exception
                // from Stop is swallowed.
                if (_DeviceSearch != null)
                    _DeviceSearch.Stop();
            }
            catch (Exception) { }
        }

        #endregion

        #region 创建连接

        /// <summary>
        /// 创建串口连接
        /// </summary>
        /// <param name="serialParam">串口参数：COM4:115200 Format：Com:BoundRate</param>
        /// <param name="log">操作日志回调对象</param>
        /// <returns></returns>
        public static bool CreateSerialConn(string serialParam, IAsynchronousMessage log)
        {
            // The duplicate check, the Add and the probe all run under one lock. A second creation
            // or a CloseConn on another thread therefore waits while this reader is queried, which
            // can be up to six queries in CheckConnect.
            lock (DIC_CONNECT)
            {
                // A key that is already registered, or a full table, returns false without opening
                // anything. For example, with MAX_CONNCET_COUNT at 200 and 200 entries present,
                // the next creation is refused.
                if (DIC_CONNECT.ContainsKey(serialParam) == false && DIC_CONNECT.Count < MAX_CONNCET_COUNT)
                {
                    BaseConnect obj = new SerialConnect(serialParam);

                    obj.log = log;

                    if (obj.OpenConnect())
                    {
                        try
                        {
                            // The entry is added before the probe because CheckConnect receives
                            // only the ID string and no connection object.
                            DIC_CONNECT.Add(serialParam, obj);
                            if (!CheckConnect(serialParam))
                            {
                                // CloseConn takes the DIC_CONNECT lock again on this same thread.
                                // C# monitors are re-entrant, so this does not deadlock; it closes
                                // the connection and removes the entry.
                                CloseConn(serialParam);
                                return false;
                            }
                            else
                                return true;
                        }
                        catch
                        {
                            // Reached when the probe throws after the entry was added: the entry
                            // is removed again and the connection closed.
                            DIC_CONNECT.Remove(serialParam);
                            obj.CloseConnect();
                            return false;
                        }
                    }
                    else
                        return false;
                }
                else
                {
                    // The same message is logged whether the key was a duplicate or the table was
                    // full.
                    log.WriteDebugMsg("Exceeds the upper limit！");
                }
            }

            return false;
        }

        /// <summary>
        /// 创建网口连接
        /// </summary>
        /// <param name="tcpParam">IP地址:端口号  Format:IP:PORT</param>
        /// <param name="log">操作日志回调对象</param>
        /// <returns></returns>
        public static bool CreateTcpConn(string tcpParam, IAsynchronousMessage log)
        {
            lock (DIC_CONNECT)
            {
                // Follows the same duplicate and limit rules as the serial path, but a refusal
                // here logs nothing.
                if (DIC_CONNECT.ContainsKey(tcpParam) == false && DIC_CONNECT.Count < MAX_CONNCET_COUNT)
                {
                    BaseConnect obj = new TcpConnect(tcpParam);

                    obj.log = log;

                    if (obj.OpenConnect())
                    {
                        try
                        {
                            DIC_CONNECT.Add(tcpParam, obj);
                            if (!CheckConnect(tcpParam))
                            {
                                CloseConn(tcpParam);
                                return false;
                            }
                            else
                                return true;
                        }
                        catch
                        {
                            DIC_CONNECT.Remove(tcpParam);
                            obj.CloseConnect();
                            return false;
                        }
                    }
                    else
                        return false;

                }
            }
            return false;
        }

        /// <summary>
        /// 创建485连接
        /// </summary>
        /// <param name="_485Param">station:COM4:115200 Format：Station:COM:BoundRate</param>
        /// <param name="log">操作日志回调对象</param>
        /// <returns></returns>
        public static bool Create485Conn(string _485Param, IAsynchronousMessage log)
        {
            bool result = false;
            try
            {
                lock (DIC_CONNECT)
                {
                    // The expected format is station:port:rate. For example, "1:COM4:115200"
                    // splits into "1", "COM4" and "115200", so the serial link opens on
                    // "COM4:115200" with station byte 1.
                    string[] parts = _485Param.Split(':');

                    // The key is the full three-part string, so different station numbers on the
                    // same port become separate entries, each with its own SerialConnect.
                    if (DIC_CONNECT.ContainsKey(_485Param) == false && DIC_CONNECT.Count < MAX_CONNCET_COUNT)
                    {
                        BaseConnect obj = new SerialConnect(parts[1] + ":" + parts[2]);

                        obj.Is485 = true;
                        // byte.Parse throws for a non-numeric station or one above 255. Fewer than
                        // three parts throws IndexOutOfRangeException at parts[1]. The outer catch
                        // turns either case into false.
                        obj._485Mac = byte.Parse(parts[0]);
                        // ConnectName keeps the full station:port:rate string, while the serial
                        // object itself was built from the port and rate only.
                        obj.ConnectName = _485Param;

                        obj.log = log;

                        if (obj.OpenConnect())
                        {
                            try
                            {
                                DIC_CONNECT.Add(_485Param, obj);
                                if (!CheckConnect(_485Param))
                                {
                                    CloseConn(_485Param);
                                    return false;
                                }
                                else
                                    return true;
                            }
                            catch
                            {
                                DIC_CONNECT.Remove(_485Param);
                                obj.CloseConnect();
                    return false;
                            }
                        }
                        else
                            return false;
                    }
                }
            }
            catch
            {
                // This point is reached only through an exception thrown outside the inner try,
                // such as a bad parameter string or a failure while opening.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 获取Hid设备列表
        /// </summary>
        /// <returns></returns>
        public static List<string> GetUsbHidDeviceList() 
        {
            // Device lists from the two HID connection kinds are joined, with the plain HID list
            // first.
            List<string> result = new List<string>();

            UsbHidConnect UsbHidObj = new UsbHidConnect();

            result.AddRange(UsbHidObj.GetDeviceList());

            CH9329HidConnect CH9329HidDObj = new CH9329HidConnect();

            result.AddRange(CH9329HidDObj.GetDeviceList());

            return result;
        }

        /// <summary>
        /// 创建USB连接
        /// </summary>
        /// <param name="usbParam">HidParam:Format:ID:Type:Handle</param>
        /// <param name="log">操作日志回调对象</param>
        /// <returns></returns>
        public static bool CreateUsbConn(string usbParam, IntPtr Handle, IAsynchronousMessage log)
        {
            lock (DIC_CONNECT)
            {
                if (DIC_CONNECT.ContainsKey(usbParam) == false && DIC_CONNECT.Count < MAX_CONNCET_COUNT)
                {
                    BaseConnect HidObj = null;

                    // A parameter that contains CH9329HidConnect.VID_PID is opened as a CH9329
                    // device; any other value uses the generic HID class. Handle is passed
                    // unchanged to either one.
                    if (usbParam.Contains(CH9329HidConnect.VID_PID))
                    {
                        HidObj = new CH9329HidConnect(usbParam,Handle);
                    }
                    else
                    {
                        HidObj = new UsbHidConnect(usbParam, Handle);
                    }

                    HidObj.log = log;

                    if (HidObj.OpenConnect())
                    {
                        try
                        {
                            DIC_CONNECT.Add(usbParam, HidObj);
                            if (!CheckConnect(usbParam))
                            {
                                CloseConn(usbParam);
                                return false;
                            }
                            else
                                return true;
                        }
                        catch
                        {
                            DIC_CONNECT.Remove(usbParam);
                            HidObj.CloseConnect();
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
            return false;
        }

        #region 检查连接状态

        /// <summary>
        /// 检查连接状态
        /// </summary>
        /// <param name="ConnectID">连接ID</param>
        /// <returns></returns>
        public static bool CheckConnect(string ConnectID)
        {
            bool IsSucceed = false;

            string RV = "";

            // Makes up to three attempts to read the base-band version. A reply beginning with "V"
            // counts as success. A reply beginning with "-2" ends the attempts at once, and any
            // other reply is retried.
            for (int i = 0; i < 3; i++)
            {
                //获取基带版本接口
                RV = PARAM_SET.GetReaderBaseBandSoftVersion(ConnectID);

                if (RV.StartsWith("V"))
                {
                    //获取成功,退出循环
                    IsSucceed = true;
                    break;
                }
                else if (RV.StartsWith("-2"))
                {
                    //超时,不再尝试获取基带版本,退出循环
                    break;
                }
            }

            //获取基带版本接口不成功才获取读写器信息
            if (!IsSucceed)
            {
                // The fallback query uses the same three-attempt rules. It runs even when the
                // first loop stopped on "-2", so a reader that never answers costs two timed-out
                // queries, and a reader giving other errors costs six.
                for (int i = 0; i < 3; i++)
                {
                    //获取读写器信息接口
                    RV = PARAM_SET.GetReaderInformation(ConnectID);

                    if (RV.StartsWith("V"))
                    {
                        //获取成功,退出循环
                        IsSucceed = true;
                        break;
                    }
                    else if (RV.StartsWith("-2"))
                    {
                        //超时， 退出循环
                        IsSucceed = false;
                        break;
                    }
                }
            }
            return IsSucceed;
        }

        #endregion

        #region 关闭连接

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <param name="ConnectID">连接ID</param>
        public static void CloseConn(string ConnectID)
        {
            lock (DIC_CONNECT)
            {
                try
                {
                    // An ID that is not registered is ignored, so closing twice does nothing.
                    if (DIC_CONNECT.ContainsKey(ConnectID))
                    {
                        DIC_CONNECT[ConnectID].CloseConnect();
                        DIC_CONNECT.Remove(ConnectID);
                    }
                }
                catch { };
            }
        }

        /// <summary>
        /// 关闭全部连接
        /// </summary>
        public static void CloseAllConnect()
        {
            try
            {
                // The keys are copied first because CloseConn removes entries. The copy is taken
                // without the lock, and each CloseConn locks on its own; a key removed meanwhile
                // is skipped by its ContainsKey check.
                foreach (string ConnectID in (new List<string>(DIC_CONNECT.Keys)))
                {
                    CloseConn(ConnectID);
                }
            }
            catch { };
        }

        #endregion

        #endregion

        #region Server

        /// <summary>
        /// 打开读写器Server
        /// </summary>
        /// <returns></returns>
        public static bool OpenTcpServer(string serverIP, string serverPort, IAsynchronousMessage log)
        {
            bool isSucceed = false;

            try
            {
                // A listener left open by an earlier call is closed before it is replaced.
                if (LISTENER != null)
                    LISTENER.Close();
                // Any exception from the constructor or from Start makes the method return false.
                LISTENER = new Listener(serverIP, serverPort, log);
                LISTENER.Start();
                isSucceed = true;
            }
            catch
            {
                isSucceed = false;
            }

            return isSucceed;
        }

        /// <summary>
        /// 关闭读写器Server
        /// </summary>
        public static void CloseTcpServer()
        {
            if (LISTENER != null)
            {
                LISTENER.Close();
                LISTENER = null;
            }

            //关闭监听下的读写器
            if (ISCLOSE_LISTENER_CHILD_CONNECT)
            {
                // Keys are copied before the loop so CloseConn can remove entries during
                // iteration; the DIC_CONNECT lock keeps other threads out meanwhile.
                lock (DIC_CONNECT)
                {
                    foreach (string key in (new List<string>(DIC_CONNECT.Keys)))
                    {
                        // Only connections with type ConnType.TCPSERVER are closed. Serial, TCP
                        // and 485 connections stay open.
                        if (DIC_CONNECT[key].ConnectType == (int)ConnType.TCPSERVER)
                            CloseConn(key);
                    }
                }
            }
        }

        /// <summary>
        /// 获取开关状态
        /// </summary>
        /// <returns></returns>
        public static bool GetServerStartUp()
        {
            // False when no listener exists; otherwise the listener's own started flag is
            // returned.
            if (LISTENER == null)
                return false;
            return LISTENER.isLisStartOrStop;
        }
        #endregion

        /// <summary>
        /// 发送自定义指令
        /// </summary>
        /// <param name="connID">当前连接ID</param>
        /// <param name="param">Hex指令</param>
        /// <returns></returns>
        public static string SendCustomCommand(string connID, string param)
        {
            string result = "";

            try
            {
                List<byte> data = new List<byte>();
                // The frame is built as 0xAA, then the bytes parsed from the hex string, then the
                // checksum bytes from Helper_Protocol.CRC16_8005. The checksum covers only the
                // parameter bytes, not the leading 0xAA. For example, "0102" is sent as AA 01 02
                // followed by the checksum of 01 02.
                data.Add((byte)0xAA);

                byte[] byteparam = MyString.StringToByte(param);
                data.AddRange(byteparam);
                data.AddRange(Helper_Protocol.CRC16_8005(byteparam, byteparam.Length));

                BaseFrame obj = new BaseFrame(data.ToArray());

                if (obj != null)
                {
                    DIC_CONNECT[connID].SendSingleFrame(obj);
                }

                // Waits for the next frame of any kind on this connection and returns its data. An
                // unknown ID, a null reply or a parse error ends in the catch and returns "".
                result = DIC_CONNECT[connID].WaitResponse<BaseFrame>().GetReturnData();

            }
            catch (Exception e)
            {
                result = "";

            }

            return result;
        }

        /// <summary>
        /// 发送扩展Hub包
        /// </summary>
        /// <param name="connID">当前连接ID</param>
        /// <param name="param">Hex指令【data包含 _Address; _CMD; byte[] _Data】</param>
        /// <returns></returns>
        public static string ChangeHub(string connID, string param)
        {
            // "0" means only that the frame was handed to the connection without throwing; no
            // reply is awaited. Any exception, including an unknown ID, gives "-1".
            string result = "0";

            try
            {
                BaseFrame obj = new Frame_0010_54(param);
                DIC_CONNECT[connID].SendSingleFrame(obj);
            }
            catch (Exception e)
            {
                result = "-1";
            }

            return result;
        }


        /// <summary>
        /// 设置 API 语言
        /// </summary>
        /// <param name="APILanguage"></param>
        public static void SetAPILanguageType(eAPILanguage APILanguage)
        {
            // The language code is pushed to three places. GetAPILanguageType reads only
            // BaseFrame.LanguageType.
            PARAM_SET.ChangeLanguage((int)APILanguage);
            RFID_OPTION.ChangeLanguage((int)APILanguage);
            BaseFrame.LanguageType = (int)APILanguage;
        }

        /// <summary>
        /// 获取API语言
        /// </summary>
        /// <returns></returns>
        public static string GetAPILanguageType()
        {
            // Any stored code other than the two enum values returns "Error".
            if (BaseFrame.LanguageType == (int)eAPILanguage.Chinese)
                return "Chinese";
            if (BaseFrame.LanguageType == (int)eAPILanguage.English)
                return "English";
            return "Error";
        }

        #endregion
    }

    #region 枚举类型

    /// <summary>
    /// These numeric values are the connType codes that ListRead.AddSingleReader accepts.
    /// CloseTcpServer compares TCPSERVER against each connection's ConnectType.
    /// </summary>
    public enum ConnType
    {
        /// <summary>
        /// Serial 连接
        /// </summary>
        SERIAL = 0,

        /// <summary>
        /// Tcp 连接
        /// </summary>
        TCP = 1,

        /// <summary>
        /// 485连接
        /// </summary>
        _485 = 2,

        /// <summary>
        /// Tcp-Server 连接
        /// </summary>
        TCPSERVER = 3

    }

    /// <summary>
    /// Each value is cast to int and used as the language code by SetAPILanguageType.
    /// </summary>
    public enum eAPILanguage
    {
        /// <summary>
        /// 中文
        /// </summary>
        Chinese = 0,

        /// <summary>
        /// 英文
        /// </summary>
        English = 1
    }

    #endregion
}
