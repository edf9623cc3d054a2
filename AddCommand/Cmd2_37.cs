using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST H/C Target by Byte Read
    /// Command code 0x76
    /// 
    //Command Data
    //Bit Position
    //7 6 5 4 3 2 1 0
    //0b010100
    //Channel number
    //
    /// </summary>
    public class Cmd2_37 : AddCmd
    {
        public Cmd2_37()
            : base(0x00, 0x01, 0x04, 0x00, 0x76, 0x7E, "reat ad set ", 6)
        { }

        /// <summary>
        /// The frame is filled by the shared channel, slot, target and bit helper. A failure there
        /// makes this return false.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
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
