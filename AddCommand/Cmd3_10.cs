/*
 * Reads the slot count and returns the reply byte at index 3, widened to int, in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd3_10 : AddCmd
    {
        public Cmd3_10() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)80, (byte)18, "slot num read",(byte)7)
        {

        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // The result is a boxed int and not a byte; a reply shorter than four bytes throws
               // and leaves obj empty.
               int bit = RecvDataDumped[3];
               obj.Add(bit);
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret,ex);
           }
            return ret;
        }
    }
}
