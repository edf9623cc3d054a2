/*
 * Reads input data from a channel whose reply length varies. The caller gives the channel and the
 * expected data length, and NumOfReplyChars is set to that length plus 3 for this send. The
 * constructor passes 0 as its last argument, so the length must come from each call. Every
 * received byte is returned unchanged, as a byte, in the caller's list.
 */
using Quabelix.ToolKits;
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_30 : AddCmd
    {
        public Cmd2_30()
            : base(0x00, 0x01, 0x03, 0x00, 0x48, 0x00, "reat indata by slave no ", 0)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                this.ChannelNumber =(byte) (int)obj[0];
                int dataLen =(int)obj[1];
                // Example: a data length of 8 sets NumOfReplyChars to 11. Lengths above 252 pass
                // 255 and wrap when cast to a byte.
                this.NumOfReplyChars =(byte)( dataLen + 3);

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
