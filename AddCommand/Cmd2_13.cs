/*
 * Sends a slot request with a one-byte payload, using the channel, slot and payload value given in
 * obj[0], obj[1] and obj[2].
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_13 : AddCmd
    {
        public Cmd2_13() : base((byte)0, (byte)1, (byte)4, (byte)0, (byte)102, (byte)35, "slot diag mst",(byte)6)
        {
            // Default payload of one zero byte, used until _getDataForSending replaces it.
            Data.Add((byte)0);
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int b = (int)obj[0];
               ChannelNumber = (byte) b;
               b = (int) obj[1];
               SlotNumber = (byte) b;
               b = (int) obj[2];
               // Data is emptied first, so the request carries exactly the one byte from obj[2],
               // narrowed to its low 8 bits.
               Data.Clear();
               Data.Add((byte)b);
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }

            return ret;
        }
    }
}
