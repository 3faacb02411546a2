using System;
using System.Collections.Generic;

namespace uhfreader.MyConnect
{
    /// <summary>
    /// TODO
    /// </summary>
    public class CH9329HidConnect : BaseConnect
    {
        public CH9329HidConnect() { }
        public CH9329HidConnect(string usbParam, IntPtr handle) { }
        public List<string> GetDeviceList() { return new List<string>(); }
        public override bool OpenConnect() { return false; }
        public override void CloseConnect() { }
        public override bool IsConnected() { return false; }
        public override void StartReceive() { }
    }
}
