using System.Text;

namespace ReaderStandIn
{
    /// <summary>Reader settings (category 0x01) and firmware upgrade (0x04).</summary>
    public partial class StandIn
    {
        /// <summary>Name the reader reports; the part before '_' is its model.</summary>
        public string ReaderName = "STANDIN_0001";

        public byte[] AppVersion = { 2, 1, 0 };

        public byte[] BaseBandVersion = { 1, 4, 2 };

        private readonly System.DateTime _PowerOn = System.DateTime.Now;

        partial void RegisterReader()
        {
            On(0x01, 0x00, (s, d) => Ok(AppVersion, WithLength(Encoding.UTF8.GetBytes(ReaderName)),
                BE((long)(System.DateTime.Now - _PowerOn).TotalSeconds, 4)));
            On(0x01, 0x01, (s, d) => Ok(BaseBandVersion));
        }

        partial void DefaultsReader()
        {
        }
    }
}
