/*
 * Sends a command addressed through the base helper _toChanelSlot, which receives the caller's
 * list as given. No reply handling is overridden, so the base class handles the reply, and
 * exceptions from the helper go to _DealATriedFailedCase.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST HC ENABLE READ
    /// </summary>
    public class Cmd2_43 : AddCmd
    {
        public Cmd2_43()
            : base(0x00, 0x01, 0x04, 0x00, 0x72, 0x53, "reat ad set ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Only addressing is set here; no data bytes are added.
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
