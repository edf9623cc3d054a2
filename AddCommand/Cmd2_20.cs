/*
 * Reads one value for a channel. The caller's channel number goes into CMD2 rather than into
 * ChannelNumber. The first reply byte comes back, widened to an int, as the only element of the
 * caller's list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd2_20 : AddCmd
    {
        public Cmd2_20()
            : base(0x00, 0x00, 0x03, 0x00, 0x11, 0x00, "slot num read", 4)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int ch = (int)obj[0];
                // The first element must be a boxed int. Casting it to a byte keeps its low 8
                // bits, so 258 would send 2.
                CMD2 = (byte)ch;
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
                // An empty reply throws here, with the caller's list already cleared.
                int recvv = RecvDataDumped[0];
                obj.Add(recvv);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
