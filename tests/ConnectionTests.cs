using ReaderStandIn;
using Xunit;

namespace uhfreader.Tests
{
    /// <summary>Jobs 1, 2, 3, 6, 9, 10: connections, raw commands, the API language.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void TcpConnectAnswersAndCloses()
        {
            int port = TestLog.NextPort();
            using (StandIn reader = new StandIn())
            {
                reader.Listen(port);
                string id = "127.0.0.1:" + port;
                Assert.True(CLReader.CreateTcpConn(id, new TestLog()));
                Assert.Equal("V1.4.2", CLReader._Config.GetReaderBaseBandSoftVersion(id));
                CLReader.CloseConn(id);
                Assert.False(CLReader.DIC_CONNECT.ContainsKey(id));
            }
        }
    }
}
