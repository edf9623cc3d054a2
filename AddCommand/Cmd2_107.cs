/*
 * Builds a three-byte payload from a five-item list. Int items zero to two are narrowed to byte
 * for channel, slot and the first data byte, and byte items three and four follow.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_107:AddCmd
    {

        public Cmd2_107() 
            : base(0, 0x01, 0x03, 0x00, 0x77, 0x7e, "write analog range,...", 4) 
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
                var data = (int)obj[2];

                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
                // Narrowing keeps only the low eight bits in the default unchecked context, so a
                // value of 300 is sent as 44.
                Data.Add((byte)data);
                Data.Add((byte)obj[3]);
                Data.Add((byte)obj[4]);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret,exp);
            }

            return ret;
        }
    }
}
