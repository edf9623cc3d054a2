/*
 * Reads slot-block input data for the channel in obj[0] and the slot in obj[1], and returns the
 * received bytes in order in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_10 : AddCmd
    {
        public Cmd2_10() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)2, "reat indata by slot blcok",(byte)11)
        {
           
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                ChannelNumber = (byte)(int)obj[0];
                // Both values must be boxed ints and are narrowed to bytes, so 300 becomes 44.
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
                    // The counter is always below Count during the loop, so each received byte is
                    // copied.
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
