/*
 * Command subclass whose send hook writes the caller's first list item into AddrData[1], the
 * second byte of the two-byte address array passed to the base constructor. A null or empty list
 * leaves the address as it was and still succeeds.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp3801_1:TcpCmd
    {
        public Tcp3801_1()
            :base((ushort)2,new byte[2]{0x01,0x00},(ushort)(0x3801),1,"Read Remote PID",4)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                if (obj != null && obj.Count > 0)
                {
                    // This is an unboxing cast, so the item must be a boxed byte; a boxed int
                    // throws and is passed to _DealATriedFailedCase.
                    byte amsid = (byte)obj[0];
                    if (AddrData.Length >= 2)
                    {
                        AddrData[1] = amsid;
                    }
                }
            }
            catch (Exception expt)
            {
                _DealATriedFailedCase(ref ret, expt);
            }
            return ret;
        }
    }
}
