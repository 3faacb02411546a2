/*
 * Hands received bytes to event handlers by copying every byte of the given array except the first
 * into data.
 */
using System;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// 是所有数据的起点
    /// </summary>
    public class DataRecievedEventArgs : EventArgs
    {
        public readonly byte[] data;
        public DataRecievedEventArgs(byte[] newData)
        {
            data = new byte[newData.Length - 1];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = newData[i + 1];
            }

        }


    }
}
