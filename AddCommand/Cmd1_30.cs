/*
 * Sends the fixed request labelled "rssi avg" and returns only the first reply byte in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_30 : AddCmd
    {
        public Cmd1_30() : base((byte)0, (byte)0, (byte)3, (byte)0, (byte)7, (byte)0, "rssi avg",(byte)4)
        {
           
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // Further reply bytes are ignored; an empty reply throws and reaches the failure
               // handler.
               obj.Add(RecvDataDumped[0]);
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }
            return ret;
        }
    }
}
