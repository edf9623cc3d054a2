/*
 * Reads slot information. The slot choice is filled in by the inherited _toSlot helper, and every
 * reply byte comes back in obj widened to int.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_23 : AddCmd
    {
        public Cmd1_23() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)82, (byte)17, "slot info read",(byte)7)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
           bool  ret = _toSlot(obj);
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
                    // Elements are boxed ints, not bytes, so callers must unbox them as int.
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
