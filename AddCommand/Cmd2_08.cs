/*
 * Reads one value for a channel. The channel number comes from the caller, and the first reply
 * byte is returned without converting it to int.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_08 : AddCmd
    {
        public Cmd2_08()
            :base(0, 1,3, 0, 0x4C, 2, "slv avail in", NumOfReplyChars: 4)
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int chan = (int)obj[0];
                // obj[0] must be a boxed int. It is cut to one byte for ChannelNumber.
                this.ChannelNumber = (Byte)chan;

            }
            catch (Exception err)
            {

                _DealATriedFailedCase(ref result, err);

            }
            return result;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                // Only byte 0 is returned. It is added as is, not widened to int.
                obj.Add(RecvDataDumped[0]);
            }
            catch (Exception err)
            {

                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

    }
}
