/*
 * Reads the state of one block of a slot. Channel, slot and block arrive as three ints, and the
 * block number is sent as the only data byte. The reply is handed back without its first byte,
 * each remaining byte kept as a byte.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /**mast h c s stat read(by block)**/
    public class Cmd2_24 : AddCmd
    {
        public Cmd2_24()
            : base(0x00, 0x01, 0x03, 0x00, 0x30, 0x00, "reat slotsta by slot blcok", 12)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int ch = (int)obj[0];
                ChannelNumber = (byte)ch;
                int sl = (int)obj[1];
                SlotNumber = (byte)sl;
                int blk = (int)obj[2];
                // Data is cleared only after all three casts succeed, so a bad argument leaves the
                // previous data byte in place.
                Data.Clear();
                Data.Add((byte)(blk));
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
                int index = 0;
                foreach (byte b in RecvDataDumped)
                {
                    // The first received byte is dropped. Example: the reply 01 AA BB yields the
                    // list AA, BB. An empty or one-byte reply gives an empty list and true.
                    if (index != 0) { obj.Add(b); }
                    ++index;
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
