/*
 * Runs round-robin inventory over a small group of readers opened through CLReader.
 * AddSingleReader opens each reader and records its ID. StartRead sets _IsRead and queues one
 * pool-thread loop. Under _LockStep, that loop starts an EPC read on each reader in turn, passing
 * the reader's entry in dic_ReadANTParam followed by the shared readParam. StopRead clears the
 * flag, wakes the loop and stops every reader. DeleteReader and Release close connections and drop
 * them from both collections. Every added reader needs a dic_ReadANTParam entry before StartRead,
 * because the loop looks the entry up by ID and the lookup throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using uhfreader.BelroroInterface;
using uhfreader.Protocol;
using uhfreader;

namespace uhfreader.Custom
{
    public class ListRead
    {
        /// <summary>
        /// Set by StartRead and cleared by StopRead. The loops test it both before and inside the
        /// lock, so a stop made while they waited ends them.
        /// </summary>
        public bool _IsRead = false;

        /// <summary>
        /// In mode 1, the number of milliseconds each reader reads before it is stopped and the
        /// next one starts.
        /// </summary>
        public int _WaitTime = 300;

        public int _MaxReaderCount = 5;

        /// <summary>
        /// The monitor shared by the loops and StopRead. Monitor.Wait inside the loops releases it,
        /// which lets StopRead enter and pulse.
        /// </summary>
        public object _LockStep = new object();

        public List<string> readerIDList = new List<string>();

        /// <summary>
        /// Maps each reader ID to the antenna part of its read command. This class only removes
        /// entries, so the caller must fill it.
        /// </summary>
        public Dictionary<string, string> dic_ReadANTParam = new Dictionary<string, string>();

        public ListRead() { }

        /// <summary>
        /// 添加读写器
        /// </summary>
        /// <param name="connType">连接类型,0-Serial,1-Tcp,2-485</param>
        /// <param name="connID">Format: SerialConn-COM:BoundRate; TCPConn-IP:Port; 485-Station:COM:BoundRate</param>
        /// <returns></returns>
        public bool AddSingleReader(int connType, string connID,IAsynchronousMessage log)
        {
            bool result = false;

            try
            {
                // Refused when the list already holds _MaxReaderCount readers or already contains
                // this ID.
                if (readerIDList.Count < _MaxReaderCount && !readerIDList.Contains(connID))
                {
                   

                    // connType values follow ConnType. Any other value, including 3 (TCPSERVER),
                    // leaves result false, so nothing is recorded.
                    switch (connType)
                    {
                        case (int)ConnType.SERIAL:
                            result = CLReader.CreateSerialConn(connID,log);
                            break;
                        case (int)ConnType.TCP:
                            result = CLReader.CreateTcpConn(connID,log);
                            break;
                        case (int)ConnType._485:
                            result = CLReader.Create485Conn(connID,log);
                            break;
                    }

                    // The ID is recorded only after CLReader has opened the reader and confirmed
                    // it answers.
                    if (result)
                        readerIDList.Add(connID);


                }
            }
            catch (Exception e)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 开始盘点
        /// </summary>
        /// <param name="readType">0-多路循环，1-依次轮询</param>
        /// <param name="readParam">辅助参数</param>
        /// <returns></returns>
        public bool StartRead(int readType, string readParam)
        {
            bool result = false;

            // A read already running is not started a second time.
            if (readerIDList.Count > 0 && !_IsRead)
            {
                _IsRead = true;
                // Mode 0 runs StartSingle and mode 1 runs StartWhile. For any other readType no
                // loop starts and false is returned, but _IsRead stays set until StopRead.
                switch (readType)
                {
                    case 0:
                        StartSingle(readParam);
                        result = true;
                        break;
                    case 1:
                        StartWhile(readParam);
                        result = true;
                        break;
                }
            }
            return result;
        }

        private void StartSingle(string readParam)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(
                o =>
                {
                    // The index wraps at the list length. With three readers the order is 0, 1, 2,
                    // 0, and so on, with one reader started on each pass.
                    int _Index = 0;
                    while (_IsRead)
                    {
                        lock (_LockStep)
                        {
                            // StopRead may have run, and Release emptied the list, since the check.
                            if (!_IsRead)
                                break;
                            // The reader is started and left reading; this loop never stops it.
                            CLReader.RFID_OPTION.GetEPC(readerIDList[_Index], dic_ReadANTParam[readerIDList[_Index]] + readParam);
                            if ((_Index + 1) >= readerIDList.Count)
                                _Index = 0;
                            else
                                _Index++;
                            // Releases _LockStep for up to 5 s before the next reader starts.
                            // StopRead's PulseAll ends the wait early; the readers are not stopped
                            // in between, only by StopRead.
                            Monitor.Wait(_LockStep, 5000);
                        }
                    }
                });
            }
            catch(Exception e)
            {
                throw;
            }
        }

        private void StartWhile(string readParam)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(
                o =>
                {
                    // _LastID holds the reader started on the current pass, so the same reader is
                    // stopped after the wait.
                    int _Index = 0;
                    string _LastID = null;
                    while (_IsRead)
                    {
                        lock (_LockStep)
                        {
                            if (!_IsRead)
                                break;
                            CLReader.RFID_OPTION.GetEPC(readerIDList[_Index], 
                                dic_ReadANTParam[readerIDList[_Index]] + readParam);
                        
                                // Remembers which reader was started so it is the one stopped
                                // after the wait, once _Index has already moved on and Release
                                // may have emptied the list.
                                _LastID = readerIDList[_Index];
                           
                            // This wraps the same way as in mode 0. For example, with two readers
                            // the index alternates 0, 1, 0.
                            if ((_Index + 1) >= readerIDList.Count)
                                _Index = 0;
                            else
                                _Index++;

                            

                            // Waits _WaitTime ms (300 by default), or less if StopRead pulses, and
                            // then stops the reader just started. Only one reader reads at a time:
                            // with three readers and 300 ms each, a full cycle takes about 900 ms
                            // plus command time.
                            Monitor.Wait(_LockStep, _WaitTime);

                            CLReader.RFID_OPTION.StopReader(_LastID);
                        }
                    }
                });
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// 停止盘点
        /// </summary>
        /// <returns></returns>
        public void StopRead()
        {
            try
            {
                // The flag is cleared before the lock is taken. Once the pulse wakes a waiting
                // loop, its next check of _IsRead ends it.
                _IsRead = false;

                lock (_LockStep)
                {
                    Monitor.PulseAll(_LockStep);
                    // Mode 0 leaves every reader it started reading, so all are stopped here.
                    foreach (string connID in readerIDList)
                        CLReader.RFID_OPTION.StopReader(connID);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// 删除读写器
        /// </summary>
        /// <param name="connID"></param>
        /// <returns></returns>
        public bool DeleteReader(string connID)
        {
            bool result = false;

            try
            {
                // Refused while reading, because the running loop indexes readerIDList by
                // position.
                if (readerIDList.Contains(connID) && !_IsRead)
                {
                    // The reader is stopped before its connection is closed, and then its ID and
                    // antenna entry are dropped.
                    CLReader.RFID_OPTION.StopReader(connID);
                    CLReader.CloseConn(connID);
                    readerIDList.Remove(connID);
                    dic_ReadANTParam.Remove(connID);
                    result = true;
                }
            }
            catch (Exception e)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 释放读写器
        /// </summary>
        public void Release()
        {
            try
            {
                // Any running read is stopped first. Each reader is then stopped and closed, and
                // the loop walks a copy of the list because entries are removed during it.
                if (readerIDList.Count > 0)
                {
                    if (_IsRead)
                    {
                        StopRead();
                    }
                    foreach (string connID in new List<string>(readerIDList))
                    {
                        CLReader.RFID_OPTION.StopReader(connID);
                        CLReader.CloseConn(connID);
                        readerIDList.Remove(connID);
                        dic_ReadANTParam.Remove(connID);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
    }
}
