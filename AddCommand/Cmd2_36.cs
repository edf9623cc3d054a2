/*
 * Sends to one channel and returns a single int. The first list element must be a boxed int; it is
 * narrowed to a byte and becomes ChannelNumber. After the reply, the caller's list is emptied and
 * given the value of giveResult1or2or3. That method returns 0, so the list ends up as the one
 * element 0 on success.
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
    public class Cmd2_36 : AddCmd
    {
        public Cmd2_36()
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

                // This does not depend on RecvDataDumped.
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
