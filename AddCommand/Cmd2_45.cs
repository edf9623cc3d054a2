/*
 * Sends a command addressed by the base helper _toChanelSlot using the caller's list. The reply is
 * processed by the base class.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_45 : AddCmd
    {
        public Cmd2_45()
            : base(0x00, 0x01, 0x04, 0x00, 0x74, 0x61, "reat at range ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                // Any exception from the helper is passed to _DealATriedFailedCase with ret.
                _toChanelSlot(obj);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;
        }
    }//
}
