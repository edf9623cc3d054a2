/*
 * Builds a three-byte payload. Channel and slot come from int items zero and one, and boxed bytes
 * at items two, three and four are added as target, high and low in that order.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_106:AddCmd
    {

        public Cmd2_106() 
            : base(0, 0x01, 0x03, 0x00, 0x75, 0x66, "write unit input hold time", 4) 
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                Data.Clear();

                var Channel = (int)obj[0];
                var slot = (int)obj[1];
                // All five items are read before anything is assigned. A bad item therefore leaves
                // ChannelNumber and SlotNumber at their earlier values and Data empty.
                var Target = (byte)obj[2];
                var high = (byte)obj[3];
                var low = (byte)obj[4];
                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
                Data.Add(Target);
                Data.Add(high);
                Data.Add(low);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret,exp);
            }

            return ret;
        }
    }
}
