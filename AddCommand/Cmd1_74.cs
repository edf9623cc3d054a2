/*
 * Reads data from one slot. The slot number comes from the caller, and every reply byte is
 * returned as a boxed Byte.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.4.1 Data Reading Function
    public class Cmd1_74 : AddCmd
    {
        public Cmd1_74()
            : base(0, 1, 4, 0, 0x74, 0x61, "read at range", 6)
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int numSlot = (int)obj[0];
                // obj[0] must be a boxed int. Only SlotNumber changes, so Data stays as the base
                // class left it.
                this.SlotNumber = (Byte)numSlot;
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                // obj is emptied and then refilled with every received byte, in order.
                foreach (Byte b in this.RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }
    }
}
