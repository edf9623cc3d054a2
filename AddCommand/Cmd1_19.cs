/*
 * Sends the enforce mode chosen by the caller as a one-byte payload and does no reply parsing of
 * its own.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_19 : AddCmd
    {
        public Cmd1_19() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)37, (byte)0, "write enforce mode",(byte)3)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               // obj[0] must be a boxed int; only its low 8 bits are sent, so 257 sends 1.
               int b = (int)obj[0];
               // Data is cleared first, so reusing this instance sends only this mode byte.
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
