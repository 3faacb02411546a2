namespace uhfreader.Models
{
    /// <summary>
    /// Gen2 V2 Untraceable指令参数，作为Frame_0010_20的可选项3发送
    /// </summary>
    public class G2V2UntraceableModel
    {
        /// <summary>
        /// XPC_W1的U位
        /// </summary>
        public bool U { get; set; }

        /// <summary>
        /// EPC区可见的字数(0-31)，之后的EPC被隐藏
        /// </summary>
        public int EPCLength { get; set; }

        /// <summary>
        /// TID：0 全部可见，1 隐藏部分，2 全部隐藏
        /// </summary>
        public int TID { get; set; }

        /// <summary>
        /// 隐藏用户区
        /// </summary>
        public bool HideUser { get; set; }

        /// <summary>
        /// 读取距离：0 正常，1 临时切换，2 缩短
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// "3,"加2字节：U(1位)、EPC(6位)、TID(2位)、User(1位)、Range(2位)，低12位
        /// </summary>
        public string UntraceableParam()
        {
            int value = (U ? 1 : 0) << 11 | (EPCLength & 0x1F) << 5 | (TID & 3) << 3 | (HideUser ? 1 : 0) << 2 | (Range & 3);
            return "3," + value.ToString("X4");
        }
    }
}
