/*
 * Three read commands: event error data at 0x62a2, the station number at 0x4008, and a remote
 * event error read. Both event error readers set SubIndex from the list, and the remote one also
 * writes an address byte into AddrData.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 读取event-error-data。
    /// </summary>
    internal class Tcp62a2_1 : TcpCmd
    {
        public Tcp62a2_1() : base(2, 0, 0x62a2, 1, "Read event error data", 20) { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Byte s = (Byte)obj[0];
                // Zero is refused: it returns false and keeps the previous SubIndex, so this path
                // only sets SubIndex to values from 1 to 255.
                if (s > 0)
                {
                    this.SubIndex = s;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception q)
            {
                _DealATriedFailedCase(ref result, q);
            }
            return result;
        }
    }
    /// <summary>
    /// 读取站序号
    /// </summary>
    internal class Tcp4008_1 : TcpCmd
    {
        public Tcp4008_1() : base(2, 0, 0x4008, 1, "Read Station No.", 1) { }

    }
    /// <summary>
    /// 【远程站】读取event-error-data。
    /// </summary>
    internal class Tcp62a2_1_S : TcpCmd
    {
        public Tcp62a2_1_S() : base(2, new byte[] { 0x01, 0x00, 1 }, 0x62a2, 1, "Read event error data(remote)", 20) { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Byte s = (Byte)obj[0];
                Byte r = (Byte)obj[1];
                // Both bytes are read before this check, so a list shorter than two throws even
                // when AddrData is too short to use them. Here a SubIndex of 0 is accepted.
                if (AddrData.Length >= 2)
                {
                    AddrData[1] = s;
                    SubIndex = r;
                }
            }
            catch (Exception q)
            {
                _DealATriedFailedCase(ref result, q);
            }
            return result;
        }
    }
}
