/*
 * Reads the newest event error number for one channel. The channel is taken from the first list
 * element as a boxed byte, and no data bytes are set.
 */
using Quabelix.ToolKits;
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Read the newest Event Error number
    /// </summary>
    public class Cmd2_68_21 : AddCmd
    {
        public Cmd2_68_21()
            : base(0x00, 0x01, 0x03, 0x00, 0x68, 0x21, "Read the newest Event Error number", 11)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Unlike Cmd2_50, a null list is not checked, so it throws here. The exception is
                // passed to _DealATriedFailedCase.
                byte ch = (byte)(obj[0]);

                this.ChannelNumber = ch;
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;
        }

    }//class
}
