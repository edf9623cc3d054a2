/*
 * Command subclass with code 0x388B whose send hook takes SubIndex from the caller's first item, a
 * boxed byte. An empty list returns false, and a bad cast goes to _DealATriedFailedCase.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp388B_1:TcpCmd
    {
        public Tcp388B_1()
            : base((ushort)2, new byte[1] { 0x00 }, (ushort)0x388B, 1, "Read EXW1-Profinet Free Slave Block Data",180)            
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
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
