/*
 * Sends a command addressed only by channel and answers with one int. The send step copies the
 * first list element, a boxed int, into ChannelNumber and adds no data bytes. After a reply the
 * caller's list is cleared and receives the value of giveResult1or2or3. That method returns 0, so
 * a successful call leaves exactly one 0 in the list, whatever bytes arrived.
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
    public class Cmd2_32 : AddCmd
    {
        public Cmd2_32()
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

                // RecvDataDumped is not read here; the result comes from giveResult1or2or3 alone.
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
