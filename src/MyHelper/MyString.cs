/*
 * Converts between bytes and text for the frame code: bytes become uppercase hex with no
 * separators, hex text becomes bytes again, and binary text becomes one byte per digit.
 */
using System;
using System.Text;

namespace uhfreader.MyHelper
{
    /// <summary>
    /// 十六进制与二进制字符串转换
    /// </summary>
    public class MyString
    {
        /// <summary>
        /// 单字节转两位大写十六进制字符串，如 0x0A 得 "0A"
        /// </summary>
        public static string ByteToString(byte data)
        {
            return data.ToString("X2");
        }

        /// <summary>
        /// 字节数组转连续的大写十六进制字符串，不带分隔符
        /// </summary>
        public static string ByteToString(byte[] data)
        {
            // An empty array gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 十六进制字符串转字节数组；空格被忽略，奇数位时在左边补0（"5" 得 0x05）
        /// </summary>
        public static byte[] StringToByte(string hex)
        {
            // Only spaces are removed, so any other separator or non-hex character makes
            // Convert.ToByte throw. Example: "ABC" becomes "0ABC", which gives 0x0A 0xBC.
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 == 1)
            {
                hex = "0" + hex;
            }
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return result;
        }

        /// <summary>
        /// 二进制字符串转字节数组，每一位一个字节(0或1)，顺序与字符串相同（高位在前）
        /// </summary>
        public static byte[] BinString2ByteArray(string bin)
        {
            byte[] result = new byte[bin.Length];
            for (int i = 0; i < bin.Length; i++)
            {
                // Any character other than '1' becomes 0, so "10x1" gives 1,0,0,1.
                result[i] = (byte)(bin[i] == '1' ? 1 : 0);
            }
            return result;
        }
    }
}
