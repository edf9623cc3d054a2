/*
 * Reads for a channel, slot and target bit. The send step passes the caller's whole list to the
 * base helper _toChanelSlotTargetBit, and any exception it raises goes to _DealATriedFailedCase.
 * No reply handling is overridden, so the base class handles the reply.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST HC ENABLE READ
    /// </summary>      

    public class Cmd2_34 : AddCmd
    {
        public Cmd2_34()
            : base(0x00, 0x01, 0x04, 0x00, 0x76, 0x7B, "2-34 ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // This sets only the outgoing addressing; no data bytes are added here.
                _toChanelSlotTargetBit(obj);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;
        }
    }//
}
