/*
 * Builds a three-byte payload from a five-item list. Channel and slot come from int items zero and
 * one, and byte items two to four follow in order in Data.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;



namespace Quabelix.AddCommand
{
    public class Cmd2_102:AddCmd
    {
        public Cmd2_102() : base(0, 0x01, 0x03, 0x00, 0x77, 0x04, "write SIO ch7-0 hold state for rf timeout", 4)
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

                // A cast to byte on an object is an unboxing, not a conversion. An int 5 passed as
                // item two throws InvalidCastException, which the catch below hands to
                // _DealATriedFailedCase.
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
