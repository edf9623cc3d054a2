/*
 * Reads the slot count on the channel given in obj[0] and returns only the reply byte at index 3,
 * as an int, in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_04 : AddCmd
    {
        public Cmd2_04() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)80, (byte)18, "slot num read",(byte)7)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int b = (int)obj[0];
               // obj[0] must be a boxed int; it is narrowed to a byte channel number.
               ChannelNumber = (byte) b;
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
               // The byte is widened to int, so callers must unbox the result as int; a reply
               // shorter than four bytes throws.
               int bit = RecvDataDumped[3];
               obj.Add(bit);
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret,ex);
           }
            return ret;
        }
    }
}
