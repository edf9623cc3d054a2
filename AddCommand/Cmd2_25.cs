/*
 * Reads a tag from a slot. Channel and slot come from the first two list elements as boxed ints,
 * and each reply byte is returned as a char.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /**mast h c s read**/
    public class Cmd2_25 : AddCmd
    {
        public Cmd2_25()
            : base(0x00, 0x01, 0x03, 0x00, 0x52, 0x13, "slot tag read", 7)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // The inner cast unboxes an int and the outer one narrows it, so a boxed byte here
                // throws InvalidCastException.
                ChannelNumber = (byte)(int)obj[0];
                SlotNumber = (byte)(int)obj[1];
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
                foreach (byte b in RecvDataDumped)
                {
                    // Each byte becomes the char with the same code, 0 to 255, with no text
                    // decoding. Example: the reply 41 42 gives 'A', 'B'.
                    byte[] bs = new byte[] { b };
                    obj.Add((char)bs[0]);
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
