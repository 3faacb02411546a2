namespace uhfreader.Models
{
    /// <summary>
    /// Gen2 V2 Authenticate指令参数，作为读卡指令(Frame_0010_10)的可选项11发送
    /// </summary>
    public class G2V2AuthenticateModel
    {
        /// <summary>
        /// 加密套件(CSI)
        /// </summary>
        public byte CSI { get; set; }

        /// <summary>
        /// 发给标签的消息(十六进制)
        /// </summary>
        public string Message { get; set; }

        public G2V2AuthenticateModel()
        {
            Message = "";
        }

        /// <summary>
        /// "11,"加CSI(1字节)、消息位数(2字节)和消息
        /// </summary>
        public string G2V2Authenticate()
        {
            return "11," + CSI.ToString("X2") + (Message.Length * 4).ToString("X4") + Message;
        }
    }
}
