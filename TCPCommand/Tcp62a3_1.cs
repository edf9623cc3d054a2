/*
 * Event clear commands at 0x62a3. The master form sends the first list element as a one-byte
 * payload. The slave form sends the second element and writes the first into AddrData.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.TCPCommand
{
    /// <summary> /// Event Clear
    /// </summary>
    internal class Tcp62a3_1 : TcpCmd
    {
        public Tcp62a3_1() : base(01, 0, 0x62a3, 1, 1, "Event Clear all data to master") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                Byte i = (Byte)obj[0];

                Data.Add(i);
            }
            catch (Exception p)
            {
                // This method logs through GeLog and returns false itself instead of calling
                // _DealATriedFailedCase.
                GeLog._LogLog(p);
                result = false;
            }
            return result;
        }


    }
    /// <summary>
    /// 【远程站】Event Clear
    /// </summary>
    internal class Tcp62a3_1_S : TcpCmd
    {
        public Tcp62a3_1_S() : base(01, new Byte[] { 0x01, 0x01, 0x01 }, 0x62a3, 1, 1, "Event Clear all data to slaves") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                // obj[0] is read before the count check, so an empty list throws here first. A
                // one-element list then throws at obj[1], after Data has been cleared.
                Byte i = (Byte)obj[0];
                if (obj.Count > 0)
                {
                    Byte d = (Byte)obj[1];
                    Data.Add(d);
                    AddrData[1] = i;
                }
            }
            catch (Exception p)
            {
                _DealATriedFailedCase(ref result, p);
            }
            return result;
        }
    }
}
