/*
 * Passes the whole argument list to the inherited _toChanelSlotTargetBit and reports any exception
 * through _DealATriedFailedCase. Unlike the other commands here, it does not clear Data itself.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_109:AddCmd
    {

        public Cmd2_109() 
            : base(0, 0x01, 0x04, 0x00, 0x76, 0x7d, "reat analog filter", 6) 
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                _toChanelSlotTargetBit(obj);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret, exp);
            }

            return ret;
        }
    }
}
