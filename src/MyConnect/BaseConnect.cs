/*
 * Shared core of every reader connection. Subclasses push raw bytes into ReceiveData, and a
 * framing thread cuts them into frames, routing replies to a response list and reader-initiated
 * uploads to a queue that a callback thread hands to log. Callers send with SendSingleFrame and
 * then block in WaitResponse, which matches replies by command id. OpenConnect must start
 * StartReceive, StartProcess and ProcessCallBack; both worker threads stop once IsConnected
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using uhfreader.BelroroInterface;
using uhfreader.Protocol;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// 连接基类：子类负责打开、关闭、收发字节；本类把收到的字节拆成帧，应答交给WaitResponse，
    /// 读写器主动上传的帧在单独的线程里交给log。
    /// </summary>
    public abstract class BaseConnect
    {
        #region Attributes

        /// <summary>
        /// 操作日志回调对象
        /// </summary>
        public IAsynchronousMessage log;

        /// <summary>
        /// 是否485连接
        /// </summary>
        public bool Is485 = false;

        /// <summary>
        /// 485地址
        /// </summary>
        public byte _485Mac = 0;

        /// <summary>
        /// 连接名称
        /// </summary>
        public string ConnectName = "";

        /// <summary>
        /// 连接类型 (int)ConnType
        /// </summary>
        public int ConnectType = 0;

        /// <summary>
        /// 6C/6B循环读卡是否进行中
        /// </summary>
        public bool Is6B_6C_Start = false;

        /// <summary>
        /// 6C/6B循环读卡等待对象，读卡结束时被唤醒
        /// </summary>
        public object _6B_6CLock = new object();

        /// <summary>
        /// 等待应答的超时时间(毫秒)
        /// </summary>
        public int TimeOut = 3000;

        /// <summary>
        /// Filled by the receive thread and drained by the framing thread; it is also their lock
        /// and wait object.
        /// </summary>
        private List<byte> _RecvBuffer = new List<byte>();

        /// <summary>
        /// Replies not yet claimed by WaitResponse; guarded by locking the list itself.
        /// </summary>
        private List<BaseFrame> _Responses = new List<BaseFrame>();

        /// <summary>
        /// Uploads in arrival order; the callback thread takes them one at a time.
        /// </summary>
        private Queue<BaseFrame> _Uploads = new Queue<BaseFrame>();

        #endregion

        #region 子类实现

        public abstract bool OpenConnect();

        public abstract void CloseConnect();

        public abstract bool IsConnected();

        /// <summary>
        /// 开始接收字节，收到的字节交给ReceiveData
        /// </summary>
        public abstract void StartReceive();

        /// <summary>
        /// 发送字节
        /// </summary>
        protected virtual bool Send(byte[] data)
        {
            // Subclasses override this; the base reports failure.
            return false;
        }

        #endregion

        #region 发送

        /// <summary>
        /// 发送一帧；之前未取走的同一指令的应答作废
        /// </summary>
        public virtual bool SendSingleFrame(BaseFrame frame)
        {
            lock (_Responses)
            {
                // This runs before sending, so the next WaitResponse cannot return a reply left
                // over from an earlier send.
                _Responses.RemoveAll(f => f.CommandID == frame.CommandID);
            }
            // The address is set before GetFreamData so that 485 frames carry it.
            frame._485Mac = _485Mac;
            return Send(frame.GetFreamData(Is485));
        }

        #endregion

        #region 接收

        /// <summary>
        /// 接收到的字节
        /// </summary>
        protected void ReceiveData(byte[] data, int length)
        {
            lock (_RecvBuffer)
            {
                for (int i = 0; i < length; i++)
                    _RecvBuffer.Add(data[i]);
                // Wakes the framing thread early instead of letting it sit out its 500 ms wait.
                Monitor.PulseAll(_RecvBuffer);
            }
        }

        /// <summary>
        /// 开启拆帧线程：应答放入应答列表，主动上传放入上传队列
        /// </summary>
        public void StartProcess()
        {
            new Thread(() =>
            {
                while (IsConnected())
                {
                    BaseFrame frame;
                    lock (_RecvBuffer)
                    {
                        frame = SplitFrame();
                        if (frame == null)
                        {
                            // The timed wait lets the loop recheck IsConnected at least every 500
                            // ms, even when no bytes arrive.
                            Monitor.Wait(_RecvBuffer, 500);
                            continue;
                        }
                    }

                    // On a 485 bus, frames addressed to another device are discarded.
                    if (Is485 && frame._485Mac != _485Mac)
                        continue;

                    if (frame.IsUpload)
                    {
                        lock (_Uploads)
                        {
                            _Uploads.Enqueue(frame);
                            Monitor.PulseAll(_Uploads);
                        }
                    }
                    else
                    {
                        lock (_Responses)
                        {
                            _Responses.Add(frame);
                            Monitor.PulseAll(_Responses);
                        }
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 开启回调线程：把主动上传的帧交给log，慢的回调不影响应答
        /// </summary>
        public void ProcessCallBack()
        {
            new Thread(() =>
            {
                while (IsConnected())
                {
                    BaseFrame frame;
                    lock (_Uploads)
                    {
                        if (_Uploads.Count == 0)
                        {
                            Monitor.Wait(_Uploads, 500);
                            continue;
                        }
                        frame = _Uploads.Dequeue();
                    }

                    try
                    {
                        OutPutUpload(frame);
                    }
                    catch (Exception e)
                    {
                        // Exceptions from parsing or the callback are reported and swallowed so
                        // the thread keeps draining the queue.
                        WriteDebugMsg("Upload error: " + e.Message);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 从缓存中取出一个完整且校验正确的帧；不完整时返回null，错误的帧丢弃后从下一个0xAA重新同步
        /// </summary>
        private BaseFrame SplitFrame()
        {
            while (_RecvBuffer.Count > 0)
            {
                if (_RecvBuffer[0] != 0xAA)
                {
                    _RecvBuffer.RemoveAt(0);
                    continue;
                }
                // A set FLAG_485 bit in the second byte means the header has an extra address
                // byte, so the two length bytes sit at offsets 4 and 5 instead of 3 and 4.
                int headLen = _RecvBuffer.Count > 1 && (_RecvBuffer[1] & BaseFrame.FLAG_485) != 0 ? 4 : 3;
                if (_RecvBuffer.Count < headLen + 2)
                    return null;
                // The length covers the header, two length bytes, the data and two more bytes: a
                // 3-byte header with length bytes 00 05 gives 3 + 4 + 5 = 12.
                int frameLen = headLen + 4 + ((_RecvBuffer[headLen] << 8) | _RecvBuffer[headLen + 1]);
                if (_RecvBuffer.Count < frameLen)
                    return null;
                try
                {
                    BaseFrame frame = new BaseFrame(_RecvBuffer.GetRange(0, frameLen).ToArray());
                    _RecvBuffer.RemoveRange(0, frameLen);
                    return frame;
                }
                catch (Exception e)
                {
                    WriteDebugMsg("Frame dropped: " + e.Message);
                    // Only the leading 0xAA is dropped, so a real frame start inside the rejected
                    // bytes is still found on the next pass.
                    _RecvBuffer.RemoveAt(0);
                }
            }
            return null;
        }

        /// <summary>
        /// 主动上传：标签(6C 0x00, 6B 0x02, GB 0x04)与读卡结束(0x01, 0x03, 0x05)
        /// </summary>
        private void OutPutUpload(BaseFrame frame)
        {
            // Anything other than category 2 with MID 0 to 5 is only logged as debug text.
            if (frame._Category != 0x02 || frame._MID > 0x05)
            {
                WriteDebugMsg("Upload " + frame.CommandID + ": " + frame.GetReturnData());
                return;
            }
            // Even MIDs are tag reports and odd ones are end-of-reading notices, pairing 0/1, 2/3
            // and 4/5.
            if (frame._MID % 2 == 0)
            {
                if (log != null)
                    log.OutPutTags(new Models.Tag_Model(ConnectName, frame));
                return;
            }
            if (log != null)
                log.OutPutTagsOver();
            lock (_6B_6CLock)
            {
                // Wakes any thread waiting on _6B_6CLock for the reading to finish.
                Monitor.PulseAll(_6B_6CLock);
            }
        }

        #endregion

        #region 等待应答

        /// <summary>
        /// 等待与T同一指令的应答；T为BaseFrame时取任一应答；超时返回null
        /// </summary>
        public T WaitResponse<T>() where T : BaseFrame
        {
            // The command id is the type name after "Frame_": Frame_0001_05 waits for "0001_05".
            return (T)WaitResponse(typeof(T) == typeof(BaseFrame) ? null : typeof(T).Name.Substring("Frame_".Length));
        }

        /// <summary>
        /// 等待指令ID(如 "0001_05")的应答，并由 uhfreader.Protocol.Frame_指令ID 解析；commandID为null时取任一应答
        /// </summary>
        public BaseFrame WaitResponse(string commandID)
        {
            // One deadline covers the whole wait, so repeated wakeups by other replies cannot
            // stretch it beyond TimeOut.
            DateTime end = DateTime.Now.AddMilliseconds(TimeOut);
            lock (_Responses)
            {
                while (true)
                {
                    BaseFrame frame = _Responses.Find(f => commandID == null || f.CommandID == commandID);
                    if (frame != null)
                    {
                        _Responses.Remove(frame);
                        if (commandID == null)
                            return frame;
                        // The typed frame is built by reflection from the raw frame bytes;
                        // Assembly.CreateInstance returns null when no class of that name exists.
                        return (BaseFrame)Assembly.GetExecutingAssembly().CreateInstance("uhfreader.Protocol.Frame_" + commandID, false,
                            BindingFlags.CreateInstance | BindingFlags.Public | BindingFlags.Instance, null, new object[] { frame._Frame }, null, null);
                    }
                    int remain = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (remain <= 0)
                        return null;
                    // PulseAll from the framing thread ends this wait early whenever any reply
                    // arrives, and the loop searches again.
                    Monitor.Wait(_Responses, remain);
                }
            }
        }

        #endregion

        /// <summary>
        /// 写调试信息
        /// </summary>
        public void WriteDebugMsg(string msg)
        {
            if (log != null)
                log.WriteDebugMsg(msg);
        }
    }
}
