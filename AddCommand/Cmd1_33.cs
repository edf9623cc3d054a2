/*
 * Reads slot diagnostic data for the slot given in obj[0] and returns every reply byte in obj.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_33 : AddCmd
    {
        public Cmd1_33() : base((byte)0, (byte)1, (byte)4, (byte)0, (byte)100, (byte)34, "slot diag mst",(byte)6)
        {
            // A single zero byte is put in Data here; nothing in this class changes it, so every
            // request carries it.
            Data.Add((byte)0);
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int b = (int)obj[0];
               // Only the low 8 bits are kept, so 260 selects slot 4; obj[0] must be a boxed int.
               SlotNumber = (byte) b;
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
           }

            return ret;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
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
