/*
 * Addresses one channel and reports one int back. The first list element must be a boxed int and
 * becomes ChannelNumber after narrowing to a byte. The reply step clears the caller's list and
 * adds giveResult1or2or3, which returns 0, so each successful reply leaves exactly one 0 there.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST H/C Target by Byte Read
    /// Command code 0x72
    /// 
    //Command Data
    //Bit Position
    //7 6 5 4 3 2 1 0
    //0b010100
    //Channel number
    //
    /// </summary>
    public class Cmd2_46 : AddCmd
    {
        public Cmd2_46()
            : base(0x00, 0x01, 0x04, 0x00, 0x72, 0x53, "reat ad set ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                this.ChannelNumber = (byte)(int)obj[0];
            }
            catch (Exception ex)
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

                // The reply content has no effect on this number.
                int r = giveResult1or2or3();

                obj.Add(r);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        public int giveResult1or2or3()
        {
            return 0;
        }
    }//
}
