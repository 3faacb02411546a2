namespace uhfreader.BelroroInterface
{
    /// <summary>
    /// 设备搜索回调接口
    /// </summary>
    public interface ISearchDevice
    {
        /// <summary>
        /// 调试信息
        /// </summary>
        void DebugMsg(string msg);

        /// <summary>
        /// 搜索到的设备信息
        /// </summary>
        void DeviceInfo(Models.Device_Model model);
    }
}
