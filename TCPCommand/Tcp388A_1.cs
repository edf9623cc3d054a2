/*
 * Two command classes share code 0x388A but call different base constructors. The read variant
 * takes SubIndex from the caller's first list item and returns false for an empty list. The write
 * variant does the same and also takes its payload from the second item, which must be a
 * List<byte>.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp388A_1:TcpCmd
    {
        public Tcp388A_1()
            : base((ushort)2, new byte[1] { 0x00 }, (ushort)0x388A, 1, "Read EXW1-Profinet Regi Slave Block Data",180)            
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
    class Tcp388A_1_W : TcpCmd
    {
        public Tcp388A_1_W()
            : base((ushort)1, new byte[1] { 0x00 }, (ushort)0x388A, 1, (ushort)180, "Write EXW1-Profinet Regi Slave Block Data")            
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Clearing first means that an empty list, or a cast that fails on the first item,
                // leaves Data empty rather than holding the previous call's bytes.
                Data.Clear();
                if (obj.Count > 0)
                {
                    SubIndex = (byte)obj[0];
                    // A list with only one item throws here after SubIndex is already set, and the
                    // exception goes to _DealATriedFailedCase.
                    Data = (List<byte>)obj[1];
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
