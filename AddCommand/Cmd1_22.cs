/*
 * Reads the slot count and returns only the reply byte at index 3 in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_22 : AddCmd
    {
        public Cmd1_22() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)80, (byte)18, "slot num read",(byte)7)
        {
            
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // A reply shorter than four bytes throws here and reaches the failure handler with
               // obj already cleared.
               obj.Add(RecvDataDumped[3]);
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }
            return ret;
        }
    }
}
