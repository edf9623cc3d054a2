/*
 * Read and write commands for the Regi Slave Number at 0x3880. The reader is fixed by its
 * constructor, while the writer turns the first list element into a one-byte payload.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Regi Slave Number
    /// </summary>
    internal class Tcp3880_1 : TcpCmd
    {
        public Tcp3880_1() : base(2, new byte[1], 0x3880, 1, "Read Regi Slave Number", 1) { }

    }
    /// <summary>
    /// Write Regi Slave Number
    /// </summary>
    internal class Tcp3880_1_W : TcpCmd
    {
        /// <summary>
        /// Writers pass the number 1 before the label string rather than after it, which selects a
        /// different base constructor overload from the readers.
        /// </summary>
        public Tcp3880_1_W() : base(01, new byte[1], 0x3880, 1, 1, "Write Regi Slave Number") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                // Data is cleared before this check, so an empty list returns false with an empty
                // payload.
                if (obj.Count > 0)
                {
                    Data.Add((Byte)obj[0]);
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
