/*
 * Sends a command addressed through the base helper _toChanelSlotTargetBit, which gets the
 * caller's list unchanged. The reply is left to the base class's handling.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_35 : AddCmd
    {
        public Cmd2_35()
            : base(0x00, 0x01, 0x04, 0x00, 0x76, 0x7C, "2-35 ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Exceptions from the helper are caught below and passed on with ret.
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
