namespace ReaderStandIn
{
    /// <summary>RFID settings (category 0x02, ids 0x00-0x0E, 0x54-0x56, 0xFF).</summary>
    public partial class StandIn
    {
        /// <summary>The last hub packet (address, command, data).</summary>
        public byte[] LastHubPacket;

        partial void RegisterRfid()
        {
            On(0x02, 0x54, (s, d) => { LastHubPacket = d; return Ok(); });
        }

        partial void DefaultsRfid()
        {
        }
    }
}
