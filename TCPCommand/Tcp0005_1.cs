/*
 * Two "Read Event Tag" commands built on 0x0005: a plain one fixed by its constructor, and an _S
 * variant whose sending step copies the caller's byte into AddrData.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp0005_1 : TcpCmd
    {
        public Tcp0005_1() : base(0x02, 0x00, 0x0005, 0x01, "Read Event Tag", 0x10) { }

    }

    class Tcp0005_1_S : TcpCmd
    {
        public Tcp0005_1_S() : base(0x02, new Byte[] { 0x01, 0x00, 0x01 }, 0x0005, 0x01, "Read Event Tag", 0x10) { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // A null or empty list leaves AddrData unchanged and still returns true.
                if (obj != null && obj.Count > 0)
                {
                    Byte e = (Byte)obj[0];
                    if (AddrData.Length >= 2)
                    {
                        AddrData[1] = e;
                    }
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref result, e);
            }
            return result;
        }

    }
}
