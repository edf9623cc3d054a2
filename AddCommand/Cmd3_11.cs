/*
 * Reads slot information for the slot in obj[0] and returns every reply byte in obj widened to
 * int.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd3_11 : AddCmd
    {
        public Cmd3_11() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)82, (byte)17, "slot info read",(byte)7)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               int b = (int)obj[0];
               // obj[0] must be a boxed int; only its low 8 bits become SlotNumber, so 258 selects
               // slot 2.
               SlotNumber = (byte) b;
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret,ex);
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
                    // Elements are boxed ints, so callers must unbox them as int.
                    obj.Add((int)b);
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
