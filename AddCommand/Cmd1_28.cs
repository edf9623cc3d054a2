/*
 * Sends the fixed request labelled "mst avail in" and returns only the first reply byte in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_28 : AddCmd
    {
        public Cmd1_28() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)76, (byte)2, "mst avail in",(byte)4)
        {
          
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // An empty reply throws on index 0 and is passed to the failure handler with obj
               // left empty.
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
