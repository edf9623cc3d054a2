/*
 * Sends the slot-block request with the second code 3 for the channel in obj[0] and the slot in
 * obj[1], and returns the received bytes in order in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_11 : AddCmd
    {
        public Cmd2_11() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)3, "reat indata by slot blcok",(byte)11)
        {

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               ChannelNumber = (byte)(int)obj[0];
               // Both values are unboxed as int and then narrowed to byte; a missing obj[1] throws
               // after ChannelNumber is already set.
               SlotNumber = (byte)(int)obj[1];
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret,ex);
           }
            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int i = 0;
                foreach (byte bit in RecvDataDumped)
                {
                    // This condition holds for each element, so the whole reply is copied.
                    if (i < RecvDataDumped.Count)
                    {
                        obj.Add(bit);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }
}
