/*
 * Reads event error log data for one channel. It sends the second list element as the only data
 * byte, and both elements must be boxed bytes. It uses the same command bytes 0x68, 0x20 and reply
 * length 11 as Cmd2_52.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
namespace Quabelix.AddCommand
{
    public class Cmd2_68_20 : AddCmd
    {
        public Cmd2_68_20()
            /*name of nLenOfDataBeChecked, isSlvChsNeedCheckInBlock, destination
             *  nCmd1, nCmd2, numOfReplyChars */
            : base(0x00, 0x01, 0x03, 0x00, 0x68, 0x20, "Read Event Error log data", 11)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                byte ch = (byte)(obj[0]);
                this.ChannelNumber = ch;

                byte sl = (byte)(obj[1]);
                // Data is cleared only after both casts succeed, so a bad argument keeps the
                // previous bytes. The exception then goes to _DealATriedFailedCase.
                Data.Clear();
                Data.Add(sl);

            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }

            return ret;

        }

    }//class
}
