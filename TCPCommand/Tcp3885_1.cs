/*
 * Read command for Free Slave Block Data at 0x3885. Its only sending step stores the first list
 * element as SubIndex.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Free Slave Block Data
    /// </summary>
    internal class Tcp3885_1 : TcpCmd
    {
        public Tcp3885_1() : base(2, new byte[1], 0x3885, 1, "Read Free Slave Block Data", 160) { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // An empty list returns false and leaves SubIndex unchanged. A non-Byte element
                // throws into _DealATriedFailedCase.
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
}
