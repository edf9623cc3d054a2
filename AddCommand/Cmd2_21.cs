/*
 * Reads one value per channel. The channel passed first in the list becomes CMD2, and the reply's
 * first byte is returned as an int, as the list's sole element.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_21 : AddCmd
    {
        public Cmd2_21()
            : base(0x00, 0x00, 0x03, 0x00, 0x11, 0x00, "slot num read", 4)
        {}

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int ch = (int)obj[0];
                // Narrowing to a byte keeps only the low 8 bits, so 256 would put 0 into CMD2.
                CMD2 = (byte)ch;
            }
            catch(Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                // If nothing was received, this index throws after the list was cleared, and the
                // exception is handed to _DealATriedFailedCase.
                int recvv = RecvDataDumped[0];
                obj.Add(recvv);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
