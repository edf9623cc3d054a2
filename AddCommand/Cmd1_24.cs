/*
 * Reads an IP address reply into Prop_Text objects supplied by the caller, one reply byte per prop
 * and in list order.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_24 : AddCmd
    {
        public Cmd1_24() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)40, (byte)0, "read ip",(byte)7)
        {
            
        }

        protected override bool _giveDataOrganized(List<object> objlist)
        {
            bool ret = true;
           try
           {
               int i = 0;
               // Prop i gets reply byte i. A non-Prop_Text element, or more props than reply
               // bytes, throws and stops the loop, leaving the earlier props already set.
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
