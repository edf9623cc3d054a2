/*
 * Reads the enforce-mode flag and reports it in obj as text: a first reply byte of 1 gives
 * "enforce mode" and 0 gives "normal mode".
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_18 : AddCmd
    {
        public Cmd1_18() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)36, (byte)0, "read enforce mode",(byte)4)
        {
           
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
           try
           {
               obj.Clear();
               if (RecvDataDumped[0] == 1)
               {
                   obj.Add("enforce mode");
               }
               else if (RecvDataDumped[0] == 0)
               {
                   obj.Add("normal mode");
               }
               else
               {
                   // Any other first byte fails the command and leaves obj empty, since it was
                   // cleared above.
                   ret = false;
               }
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }
            return ret;
        }
    }
}
