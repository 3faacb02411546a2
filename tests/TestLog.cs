using System;
using System.Collections.Generic;
using System.Threading;
using ReaderStandIn;
using uhfreader.BelroroInterface;
using uhfreader.Models;
using Xunit;

// CLReader keeps process-wide state (DIC_CONNECT, the API language), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace uhfreader.Tests
{
    /// <summary>
    /// What a host program hands the library: collects the connection ids, tags and read ends it
    /// is given.
    /// </summary>
    public class TestLog : IAsynchronousMessage
    {
        private static int _Port = 19100;

        /// <summary>A port of this test's own.</summary>
        public static int NextPort()
        {
            return Interlocked.Increment(ref _Port);
        }

        /// <summary>Connects to a fresh stand-in on a port of its own, runs the test, closes both.</summary>
        public static void WithReader(Action<StandIn, string> test)
        {
            int port = NextPort();
            string id = "127.0.0.1:" + port;
            using (StandIn reader = new StandIn())
            {
                reader.Listen(port);
                Assert.True(CLReader.CreateTcpConn(id, new TestLog()));
                try
                {
                    test(reader, id);
                }
                finally
                {
                    CLReader.CloseConn(id);
                }
            }
        }

        public readonly List<string> Debug = new List<string>();
        public readonly List<string> Connected = new List<string>();
        public readonly List<Tag_Model> Tags = new List<Tag_Model>();
        public int ReadOvers;

        public void WriteDebugMsg(string msg) { lock (this) Debug.Add(msg); }
        public void PortConnecting(string connID) { lock (this) { Connected.Add(connID); Monitor.PulseAll(this); } }
        public void OutPutTags(Tag_Model tag) { lock (this) { Tags.Add(tag); Monitor.PulseAll(this); } }
        public void OutPutTagsOver() { lock (this) { ReadOvers++; Monitor.PulseAll(this); } }

        /// <summary>Waits up to 5 s for the given number of read ends.</summary>
        public bool WaitReadOvers(int count)
        {
            lock (this)
            {
                while (ReadOvers < count)
                    if (!Monitor.Wait(this, 5000))
                        return false;
                return true;
            }
        }

        /// <summary>Waits up to 5 s for a reader to dial in.</summary>
        public bool WaitConnected()
        {
            lock (this)
            {
                while (Connected.Count == 0)
                    if (!Monitor.Wait(this, 5000))
                        return false;
                return true;
            }
        }
    }
}
