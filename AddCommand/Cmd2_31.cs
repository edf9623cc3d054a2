/*
 * Reads a channel's input data with a caller-given length. The channel goes into ChannelNumber,
 * and NumOfReplyChars becomes that length plus 3, replacing the 0 set in the constructor. The
 * reply's bytes are copied, in order and as bytes, into the cleared caller list.
 */
using Quabelix.ToolKits;
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_31 : AddCmd
    {
        public Cmd2_31()
            : base(0x00, 0x01, 0x03, 0x00, 0x48, 0x01, "reat indata by slave no ", 0)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                this.ChannelNumber = (byte)(int)obj[0];
                int dataLen = (int)obj[1];
                // Example: a length of 20 expects 23 reply characters. A length of 253 would give
                // 256, which wraps to 0 in a byte.
                this.NumOfReplyChars = (byte)(dataLen + 3);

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
                    obj.Add(b);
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
