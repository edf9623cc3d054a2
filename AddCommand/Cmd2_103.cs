/*
 * Builds a one-byte payload. Int items zero and one are narrowed into the channel and slot
 * numbers, and the byte at item two becomes the single data byte.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;



namespace Quabelix.AddCommand
{
    public class Cmd2_103:AddCmd
    {
        public Cmd2_103() : base(0, 0x01, 0x03, 0x00, 0x76, 0x05, "read SIO ch7-0 output state for rf timeout, ", 6)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                Data.Clear();

                // Narrowing keeps only the low eight bits in the default unchecked context, so a
                // channel of 258 is stored as 2.
                var Channel = (int)obj[0];
                var slot = (int)obj[1];

                var single = (byte)obj[2];
                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
                Data.Add(single);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret, exp);
            }

            return ret;
        }
    }
}
