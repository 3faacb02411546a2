// Reader stand-in: a plain stand-in for a UHF RFID reader device, for tests and tries of the
// uhfreader library on a machine with no reader. It is its own small program and uses none of the
// library's classes. It speaks the reader protocol over TCP (listening on 127.0.0.1, or dialling a
// host's TCP server as a reader in client mode), keeps its settings and the tags in its field in
// memory, and answers each command from that state.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ReaderStandIn
{
    /// <summary>
    /// The stand-in reader. Frames: 0xAA, control word (category in the low four bits of the first
    /// byte, 0x10 set on frames the reader sends unasked, 0x20 set when a station byte follows),
    /// message id, two-byte big-endian data length, data, CRC16 (poly 0x8005, init 0, MSB first)
    /// of everything after 0xAA. A reply carries the request's control word; its data starts with a
    /// result byte (0 success, 31 parameter error, ...).
    /// </summary>
    public partial class StandIn : IDisposable
    {
        /// <summary>A handler gets the session and the request data and returns the reply data.</summary>
        public delegate byte[] Handler(Session session, byte[] data);

        private readonly Dictionary<int, Handler> _Handlers = new Dictionary<int, Handler>();

        private readonly List<Session> _Sessions = new List<Session>();

        private TcpListener _Listener;

        /// <summary>Settings that a get answers with what the last set stored.</summary>
        public readonly Dictionary<string, byte[]> Settings = new Dictionary<string, byte[]>();

        /// <summary>The lock every handler runs under, so sessions do not race on the state.</summary>
        public readonly object StateLock = new object();

        public StandIn()
        {
            RegisterReader();
            RegisterRfid();
            RegisterDirect();
            RegisterTags();
            RestoreDefaults();
        }

        partial void RegisterReader();
        partial void RegisterRfid();
        partial void RegisterDirect();
        partial void RegisterTags();
        partial void DefaultsReader();
        partial void DefaultsRfid();
        partial void DefaultsDirect();

        /// <summary>Puts every setting back to its factory value.</summary>
        public void RestoreDefaults()
        {
            lock (StateLock)
            {
                Settings.Clear();
                DefaultsReader();
                DefaultsRfid();
                DefaultsDirect();
            }
        }

        /// <summary>Registers the handler of a command.</summary>
        protected void On(byte category, byte mid, Handler handler)
        {
            _Handlers[category << 8 | mid] = handler;
        }

        #region Connections

        /// <summary>Listens on 127.0.0.1:port; each host that connects gets a session.</summary>
        public void Listen(int port)
        {
            _Listener = new TcpListener(IPAddress.Loopback, port);
            _Listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        StartSession(_Listener.AcceptSocket());
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Dials a host's TCP server, as a reader in client mode does.</summary>
        public Session Connect(string host, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(host, port);
            return StartSession(socket);
        }

        private Session StartSession(Socket socket)
        {
            Session session = new Session(this, socket);
            lock (_Sessions)
                _Sessions.Add(session);
            session.Start();
            return session;
        }

        /// <summary>Closes the listener and every session.</summary>
        public void Dispose()
        {
            if (_Listener != null)
                _Listener.Stop();
            lock (_Sessions)
            {
                foreach (Session s in _Sessions)
                    s.Close();
                _Sessions.Clear();
            }
        }

        #endregion

        #region Dispatch

        /// <summary>Answers one request; returns null when the command sends no reply.</summary>
        internal byte[] Dispatch(Session session, byte category, byte mid, byte[] data)
        {
            Handler handler;
            if (!_Handlers.TryGetValue(category << 8 | mid, out handler))
                return Fail(Code.NotSupported);
            try
            {
                lock (StateLock)
                    return handler(session, data);
            }
            catch (Exception)
            {
                return Fail(Code.ParamError);
            }
        }

        /// <summary>Result codes the stand-in answers with.</summary>
        public static class Code
        {
            public const byte OK = 0;
            public const byte AccessPassword = 5;
            public const byte MemoryOverrun = 9;
            public const byte MemoryLocked = 10;
            public const byte NotSupported = 25;
            public const byte DestroyPassword = 29;
            public const byte ParamError = 31;
            public const byte Failure = 253;
            public const byte NoTag = 255;
        }

        /// <summary>A success reply: result 0 then the given parts.</summary>
        public static byte[] Ok(params byte[][] parts)
        {
            List<byte> reply = new List<byte> { Code.OK };
            foreach (byte[] part in parts)
                reply.AddRange(part);
            return reply.ToArray();
        }

        /// <summary>A failure reply: the result code alone.</summary>
        public static byte[] Fail(byte code)
        {
            return new byte[] { code };
        }

        #endregion

        #region Data helpers

        /// <summary>Big-endian unsigned value in count bytes.</summary>
        public static byte[] BE(long value, int count)
        {
            byte[] result = new byte[count];
            for (int i = count - 1; i >= 0; i--)
            {
                result[i] = (byte)value;
                value >>= 8;
            }
            return result;
        }

        /// <summary>Two-byte length then the bytes.</summary>
        public static byte[] WithLength(byte[] value)
        {
            List<byte> result = new List<byte>(BE(value.Length, 2));
            result.AddRange(value);
            return result.ToArray();
        }

        public static byte[] Concat(params byte[][] parts)
        {
            List<byte> result = new List<byte>();
            foreach (byte[] part in parts)
                result.AddRange(part);
            return result.ToArray();
        }

        public static byte[] Hex(string hex)
        {
            if (hex.Length % 2 == 1)
                hex = "0" + hex;
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return result;
        }

        public static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", "");
        }

        public static ushort Crc16(byte[] data, int offset, int count)
        {
            ushort crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int j = 0; j < 8; j++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x8005) : (ushort)(crc << 1);
            }
            return crc;
        }

        #endregion
    }

    /// <summary>
    /// Reads a request's data field by field; reading past the end throws, which the dispatcher
    /// answers with the parameter-error code.
    /// </summary>
    public class DataReader
    {
        private readonly byte[] _Data;

        public int Index;

        public DataReader(byte[] data)
        {
            _Data = data;
        }

        public bool More { get { return Index < _Data.Length; } }

        public byte U8() { return Bytes(1)[0]; }

        public int U16() { byte[] b = Bytes(2); return b[0] << 8 | b[1]; }

        public long U32() { byte[] b = Bytes(4); return (long)b[0] << 24 | (long)b[1] << 16 | (long)b[2] << 8 | b[3]; }

        /// <summary>A field with a two-byte length before it.</summary>
        public byte[] LenBytes() { return Bytes(U16()); }

        public byte[] Rest() { return Bytes(_Data.Length - Index); }

        public byte[] Bytes(int count)
        {
            if (count < 0 || Index + count > _Data.Length)
                throw new ArgumentException("Request too short");
            byte[] result = new byte[count];
            Array.Copy(_Data, Index, result, 0, count);
            Index += count;
            return result;
        }

        /// <summary>Throws unless every byte was read.</summary>
        public void End()
        {
            if (More)
                throw new ArgumentException("Request too long");
        }
    }

    /// <summary>
    /// One host connection: splits the byte stream into frames, answers requests and sends the
    /// frames the reader uploads unasked.
    /// </summary>
    public class Session
    {
        private readonly StandIn _Reader;

        private readonly Socket _Socket;

        private readonly object _SendLock = new object();

        /// <summary>The station of the last request in the 485 form; null when it came without one.</summary>
        public byte? Station;

        /// <summary>Moves on with each read and each stop command; a read runs while its own value is current.</summary>
        public volatile int ReadGeneration;

        public bool Closed { get; private set; }

        internal Session(StandIn reader, Socket socket)
        {
            _Reader = reader;
            _Socket = socket;
        }

        internal void Start()
        {
            new Thread(ReceiveLoop) { IsBackground = true }.Start();
        }

        public void Close()
        {
            Closed = true;
            try { _Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            _Socket.Close();
        }

        private void ReceiveLoop()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[4096];
            try
            {
                int count;
                while ((count = _Socket.Receive(chunk)) > 0)
                {
                    for (int i = 0; i < count; i++)
                        buffer.Add(chunk[i]);
                    byte[] frame;
                    while ((frame = NextFrame(buffer)) != null)
                        Answer(frame);
                }
            }
            catch (Exception) { }
            Closed = true;
        }

        /// <summary>Takes the next whole frame with a good CRC; bad bytes are dropped up to the next 0xAA.</summary>
        private static byte[] NextFrame(List<byte> buffer)
        {
            while (buffer.Count > 0)
            {
                if (buffer[0] != 0xAA)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                if (buffer.Count < 2)
                    return null;
                int head = (buffer[1] & 0x20) != 0 ? 4 : 3;
                if (buffer.Count < head + 2)
                    return null;
                int total = head + 4 + (buffer[head] << 8 | buffer[head + 1]);
                if (buffer.Count < total)
                    return null;
                byte[] frame = buffer.GetRange(0, total).ToArray();
                ushort crc = StandIn.Crc16(frame, 1, total - 3);
                if (crc == (frame[total - 2] << 8 | frame[total - 1]))
                {
                    buffer.RemoveRange(0, total);
                    return frame;
                }
                buffer.RemoveAt(0);
            }
            return null;
        }

        private void Answer(byte[] frame)
        {
            int head = (frame[1] & 0x20) != 0 ? 4 : 3;
            byte[] data = new byte[frame.Length - head - 4];
            Array.Copy(frame, head + 2, data, 0, data.Length);
            Station = head == 4 ? frame[3] : (byte?)null;
            byte[] reply = _Reader.Dispatch(this, (byte)(frame[1] & 0x0F), frame[2], data);
            if (reply != null)
                Send(frame[1], frame[2], Station, reply);
        }

        /// <summary>Sends a frame the reader uploads unasked (tags found, end of a read), in the 485 form with its station when the requests come so.</summary>
        public void Upload(byte category, byte mid, byte[] data)
        {
            byte? station = Station;
            Send((byte)(category | 0x10 | (station.HasValue ? 0x20 : 0)), mid, station, data);
        }

        private void Send(byte control, byte mid, byte? station, byte[] data)
        {
            List<byte> payload = new List<byte> { control, mid };
            if (station.HasValue)
                payload.Add(station.Value);
            payload.AddRange(StandIn.BE(data.Length, 2));
            payload.AddRange(data);
            byte[] bytes = payload.ToArray();
            ushort crc = StandIn.Crc16(bytes, 0, bytes.Length);
            List<byte> frame = new List<byte> { 0xAA };
            frame.AddRange(bytes);
            frame.Add((byte)(crc >> 8));
            frame.Add((byte)crc);
            lock (_SendLock)
            {
                if (!Closed)
                    _Socket.Send(frame.ToArray());
            }
        }
    }
}
