/*
 * Read and write commands for Regi Slave Block Data at 0x3882, both carrying 160 in their base
 * arguments. The reader only sets SubIndex from the first element. The writer sets SubIndex and
 * replaces Data with a byte list passed as the second element.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Regi Slave Block Data
    /// </summary>
    internal class Tcp3882_1 : TcpCmd
    {
        public Tcp3882_1() : base(2, new byte[1], 0x3882, 1, "Read Regi Slave Block Data", 160) { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                if (obj.Count > 0)
                {
                    this.SubIndex = (Byte)obj[0];
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref result, e);
            }
            return result;
        }
    }


    /// <summary>
    /// Write Regi Slave Block Data
    /// </summary>
    internal class Tcp3882_1_W : TcpCmd
    {
        public Tcp3882_1_W() : base(01, new byte[1], 0x3882, 1, 160, "Write Regi Slave Block Data") { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                if (obj.Count > 0)
                {
                    this.SubIndex = (Byte)obj[0];
                    // Data becomes the caller's own list object, not a copy, so later changes the
                    // caller makes reach this command. A one-element list throws here after
                    // SubIndex has already been set.
                    this.Data = (List<Byte>)obj[1];
                }
                else
                {
                    result = false;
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
