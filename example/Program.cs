/*
 * Command-line sample that connects to a reader over TCP, using the first argument or a local
 * default address. It prints two configuration queries, runs an EPC-plus-TID inventory on antenna
 * 1 for three seconds, then stops and closes. Program is also the IAsynchronousMessage receiver
 * given to the connection: it prints each reported tag and ignores the other callbacks.
 */
using System;
using System.Threading;
using uhfreader;
using uhfreader.BelroroInterface;
using uhfreader.Models;

namespace Example
{
    /// <summary>
    /// Example.exe IP:PORT  connects to a reader, prints its information, reads 6C tags with their
    /// TID for three seconds, then stops and closes.
    /// </summary>
    public class Program : IAsynchronousMessage
    {
        public static int Main(string[] args)
        {
            string connID = args.Length > 0 ? args[0] : "127.0.0.1:9090";
            if (!CLReader.CreateTcpConn(connID, new Program()))
            {
                Console.WriteLine("No reader answers at " + connID + ".");
                // Exit code 1 means no connection was made; 0 follows a normal close.
                return 1;
            }

            Console.WriteLine("Reader information: " + CLReader._Config.GetReaderInformation(connID));
            Console.WriteLine("Baseband version:   " + CLReader._Config.GetReaderBaseBandSoftVersion(connID));

            CLReader._Tag6C.GetEPC_TID(connID, eAntennaNo.Antenna1, eReadType.Inventory);
            Thread.Sleep(3000);
            CLReader._Tag6C.Stop(connID);

            CLReader.CloseConn(connID);
            return 0;
        }

        public void OutPutTags(Tag_Model tag)
        {
            Console.WriteLine("Tag EPC " + tag.EPC + " TID " + tag.TID + " antenna " + tag.ANT_NUM);
        }

        public void OutPutTagsOver() { }

        public void PortConnecting(string connID) { }

        public void WriteDebugMsg(string msg) { }
    }
}
