/*
 * Reads the reply labelled "submask" into Prop_Text objects supplied by the caller, giving each
 * prop the reply byte at its position.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_25 : AddCmd
    {
        public Cmd1_25() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)40, (byte)1, "submask",(byte)7)
        {
           
        }

        protected override bool _giveDataOrganized(List<object> objlist)
        {
            bool ret = true;
           try
           {
               int i = 0;
               // The list is not cleared; its props are updated in place. A bad element or a short
               // reply stops the loop midway.
               foreach (object o in objlist)
               {
                   Prop_Text prop = (Prop_Text)o;
                   prop.Prop_Value = RecvDataDumped[i];
                   i++;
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
