/*
 * Sends a command chosen by its ID and returns the reader's reply as a string. The frame class is
 * found by reflection as "uhfreader.Protocol.Frame_" followed by commandID, case-sensitively. It
 * is sent on the connection registered in CLReader.DIC_CONNECT, and the reply is awaited by the
 * same command ID. An unknown connection ID, a null reply or any exception gives an empty string.
 */
using uhfreader.Protocol;
using uhfreader;
using System.Reflection;

namespace uhfreader
{
    public class ConfigIOC
    {
        #region 设置 (未统一格式报文)

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="connID">当前连接ID</param>
        /// <param name="commandID">指令ID</param>
        /// <param name="commandParam"></param>
        /// <returns></returns>
        public string SetParam(string connID, string commandID, string commandParam)
        {
            string result = "";

            try
            {
                //实例化对应的帧
                BaseFrame frame = (BaseFrame)Assembly.GetExecutingAssembly().CreateInstance("uhfreader.Protocol.Frame_" + commandID, false, System.Reflection.BindingFlags.CreateInstance, null, new object[] { commandParam },null,null);

                //发送请求
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);

                //监听回复
                BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse(commandID);

                if (revframe != null)
                    result = revframe.GetReturnData();
            }
            catch { }

            return result;
        }

        #endregion

        #region 获取 (未统一格式报文)

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="connID">当前连接ID</param>
        /// <param name="commandID">指令ID</param>
        /// <returns></returns>
        public string GetParam(string connID, string commandID)
        {
            string result = "";

            try
            {
                //实例化对应的帧
                BaseFrame frame = (BaseFrame)Assembly.GetExecutingAssembly().CreateInstance("uhfreader.Protocol.Frame_" + commandID);

                //发送请求
                CLReader.DIC_CONNECT[connID].SendSingleFrame(frame);

                //监听回复
                BaseFrame revframe = CLReader.DIC_CONNECT[connID].WaitResponse(commandID);

                if (revframe != null)
                    result = revframe.GetReturnData();
            }
            catch { }

            return result;
        }
        #endregion
    }
}
