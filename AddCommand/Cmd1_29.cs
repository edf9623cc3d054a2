/*
 * Sends the fixed request labelled "mst used out" and returns only the first reply byte in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_29 : AddCmd
    {
        public Cmd1_29() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)76, (byte)3, "mst used out",(byte)4)
        {
           
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // An empty reply throws on index 0 and goes to the failure handler, leaving obj
               // empty.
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
