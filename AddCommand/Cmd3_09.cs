/*
 * Sends the fixed request labelled "rssi avg" and returns only the first reply byte in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd3_09 : AddCmd
    {
        public Cmd3_09() : base((byte)0, (byte)0, (byte)3, (byte)0, (byte)8, (byte)0, "rssi avg",(byte)4)
        {
           
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               // Further bytes are ignored; an empty reply throws and goes to the failure handler.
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
