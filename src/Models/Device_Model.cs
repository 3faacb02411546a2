/*
 * Parses one reader-announcement string into named string properties. It strips the ^ and $
 * markers, splits the rest into key:value items and looks up each required key.
 */
using System;
using System.Collections.Generic;

namespace uhfreader.Models
{
    /// <summary>
    /// 局域网搜索到的读写器，由UdpConnect.RdrInfoUpload广播的文字解析：
    /// "^RFID_READER_INFORMATION:名称,IP:ip，MAC:mac，PORT:端口，HOST_SERVER_IP:ip，HOST_SERVER_PORT:端口，MODE:Server|Client,NET_STATE:ACTIVE|INACTIVE$"，
    /// 各项之间可能是','，也可能是全角'，'。缺少这些项的文字会抛出异常。
    /// </summary>
    public class Device_Model
    {
        public string DeviceName { get; set; }

        public string IP { get; set; }

        public string MAC { get; set; }

        public string Port { get; set; }

        public string HostServerIP { get; set; }

        public string HostServerPort { get; set; }

        /// <summary>
        /// Server 或 Client
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// ACTIVE 或 INACTIVE
        /// </summary>
        public string NetState { get; set; }

        public Device_Model(string info)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            // Both ASCII and full-width commas split items; for "^A:x，B:y$" the trims leave
            // "A:x，B:y", which splits into "A:x" and "B:y".
            foreach (string item in info.Trim().TrimStart('^').TrimEnd('$').Split(',', '，'))
            {
                // Only the first ':' separates the key, so a MAC keeps its colons.
                string[] kv = item.Split(new char[] { ':' }, 2);
                // Items without a ':' are skipped, and a repeated key keeps its last value.
                if (kv.Length == 2)
                    items[kv[0].Trim()] = kv[1].Trim();
            }

            // The first item's key carries the device name; each lookup throws
            // KeyNotFoundException when its key is absent.
            DeviceName = items["RFID_READER_INFORMATION"];
            IP = items["IP"];
            MAC = items["MAC"];
            Port = items["PORT"];
            HostServerIP = items["HOST_SERVER_IP"];
            HostServerPort = items["HOST_SERVER_PORT"];
            Mode = items["MODE"];
            NetState = items["NET_STATE"];
        }
    }
}
