/*
 * Command subclass whose send hook sets SubIndex from the caller's first list item, which must be
 * a boxed byte, and returns false for an empty list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp3888_X:TcpCmd
    {
        public Tcp3888_X()
            : base((ushort)2, new byte[1] { 0 }, (ushort)0x3888, 1, "Read Ams and Slot allinfo",120)            
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // obj is not null-checked, so a null list throws here and goes to
                // _DealATriedFailedCase like a bad cast does.
                if (obj.Count > 0)
                {
                    SubIndex = (byte)obj[0];
                }
                else
                {
                    ret = false;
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
