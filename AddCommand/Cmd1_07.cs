/*
 * Sends a fixed read request and returns the first four reply bytes in obj, replacing whatever the
 * caller put there.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_07 : AddCmd
    {
        public Cmd1_07() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)32, (byte)0, "Diag Mst", (byte)7)
        {
           
        }

       protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               // obj is reused as the output list, so its input contents are discarded.
               obj.Clear();
               for (int i=0;i<4;++i)
                {
                    obj.Add(RecvDataDumped[i]);
                }
           }
           catch (Exception ex)
           {
               // A reply shorter than four bytes throws on indexing; the failure handler runs only
               // when RecvFrame holds exactly 4 entries, but ret ends false in both cases.
               if (RecvFrame.Count != 4)
               {
               }
               else
               {
                   _DealATriedFailedCase(ref ret,ex);
               }
               ret = false;
           }
            return ret;
        }

        private static void _check_diagnose_status(uint masterstatusdata, List<string> masterstatus)
        {
            switch (masterstatusdata)
            {
                case 1: //bit0  host 0:communicating with slave 1:not communicating with slave
                    break;
            }
        }
    }
}
