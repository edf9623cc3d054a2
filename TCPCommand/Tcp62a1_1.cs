/*
 * Reads the latest event number at 0x62A1, either directly or, in the _S variant, with the
 * caller's byte placed into AddrData.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 读取event - Lastest No.。
    /// </summary>
    internal class Tcp62a1_1 : TcpCmd
    {
        public Tcp62a1_1() : base(2, 0, 0x62A1, 1, "Read event last number in TCP Mode", 1) { }

    }
    /// <summary>
    /// 【远程站】读取event - Lastest No.。
    /// </summary>
    internal class Tcp62a1_1_S : TcpCmd
    {
        public Tcp62a1_1_S() : base(2, new byte[] { 0x01, 0x00, 1 }, 0x62A1, 1, "Read event EVENT LOG  Lastest No. (remote)", 1) { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // There is no count check, so an empty list throws at obj[0] and reaches
                // _DealATriedFailedCase. If AddrData has fewer than two entries, the byte is read
                // but dropped and true is returned.
                Byte s = (Byte)obj[0];

                if (AddrData.Length >= 2)
                {
                    AddrData[1] = s;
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
