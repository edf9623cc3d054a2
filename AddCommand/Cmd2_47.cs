/*
 * Sends a command whose addressing comes from the base helper _toChanelSlot, given the caller's
 * list. Reply handling stays with the base class.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_47 : AddCmd
    {
        public Cmd2_47()
            : base(0x00, 0x01, 0x04, 0x00, 0x74, 0x6F, "reat ad set ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                // Exceptions raised by the helper are passed to _DealATriedFailedCase.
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
