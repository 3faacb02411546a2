// Part of the reader stand-in (stubs/ReaderStandIn), a plain stand-in for a reader device; see StandIn.cs.
using System;
using System.Threading;

namespace ReaderStandIn
{
    /// <summary>
    /// ReaderStandIn --port 9090 [--tag SPEC ...]       listens on 127.0.0.1:9090
    /// ReaderStandIn --connect 127.0.0.1:9190 [--tag ...] dials a host's TCP server (client mode)
    /// SPEC is the text StandIn.AddTag takes.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            StandIn reader = new StandIn();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        reader.Listen(int.Parse(args[i + 1]));
                        Console.WriteLine("Reader stand-in listening on 127.0.0.1:" + args[i + 1]);
                        break;
                    case "--connect":
                        string[] hp = args[i + 1].Split(':');
                        reader.Connect(hp[0], int.Parse(hp[1]));
                        Console.WriteLine("Reader stand-in connected to " + args[i + 1]);
                        break;
                    case "--tag":
                        reader.AddTag(args[i + 1]);
                        break;
                    default:
                        Console.Error.WriteLine("Unknown argument " + args[i]);
                        return 2;
                }
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
