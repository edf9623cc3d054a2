/*
 * Builds a command payload from a five-item argument list. Items zero and one are unboxed as int
 * and narrowed to byte to set the channel and slot numbers. Items two, three and four are each
 * unboxed as byte and appended to Data in that order.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;



namespace Quabelix.AddCommand
{
    public class Cmd2_100:AddCmd
    {
        public Cmd2_100() : base(0, 0x01, 0x03, 0x00, 0x77, 0x03, "write SIO ch7-0 output state for fieldbus idle", 4)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                // Data is emptied first and filled step by step, so a failure partway leaves only
                // the bytes added so far. For example, a bad item three leaves one byte in Data,
                // with ChannelNumber and SlotNumber already set.
                Data.Clear();

                var Channel = (int)obj[0];
                var slot = (int)obj[1];

                var single = (byte)obj[2];
                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
                Data.Add(single);
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret, exp);
            }

            return ret;
        }
    }
}
