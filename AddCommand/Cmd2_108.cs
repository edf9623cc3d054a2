/*
 * Builds a three-byte payload. Channel, slot and the first data byte come from int items zero to
 * two, and the next two data bytes come from byte items three and four.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_108:AddCmd
    {

        public Cmd2_108() 
            : base(0, 0x01, 0x03, 0x00, 0x75, 0x6f, "write analog data format,...", 4) 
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
                // Item two must be a boxed int while items three and four must be boxed bytes.
                // Mixing these up throws InvalidCastException, which goes to the catch.
                var data = (int)obj[2];

                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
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
