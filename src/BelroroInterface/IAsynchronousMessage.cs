namespace uhfreader.BelroroInterface
{
    /// <summary>
    /// 连接的异步消息回调接口，由调用方实现
    /// </summary>
    public interface IAsynchronousMessage
    {
        /// <summary>
        /// 调试信息
        /// </summary>
        void WriteDebugMsg(string msg);

        /// <summary>
        /// 客户端模式的读写器连入TCP服务，connID为其在CLReader.DIC_CONNECT中的连接ID
        /// </summary>
        void PortConnecting(string connID);

        /// <summary>
        /// 读写器上传的标签
        /// </summary>
        void OutPutTags(Models.Tag_Model tag);

        /// <summary>
        /// 读卡结束
        /// </summary>
        void OutPutTagsOver();
    }
}
