/*
 * Addresses a channel and, once the reply arrives, reports a single int to the caller. The channel
 * is unboxed from the first list element as an int and narrowed to a byte. The reply step clears
 * the caller's list and adds the value of giveResult1or2or3. Because that method returns 0, the
 * list holds one 0 after any successful reply.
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
    ////
    /// </summary>
    public class Cmd2_33 : AddCmd
    {
        public Cmd2_33()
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

                // The received bytes play no part in this value.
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
