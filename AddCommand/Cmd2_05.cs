/*
 * Reads slot information for the channel in obj[0] and the slot in obj[1], and returns every reply
 * byte in obj widened to int.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_05 : AddCmd
    {
        public Cmd2_05() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)82, (byte)17, "slot info read",(byte)7)
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               byte b = (byte)(int)obj[0];
               ChannelNumber = b;
               // If obj[1] is missing or not a boxed int, ChannelNumber has already been changed
               // when the exception reaches the handler.
               b = (byte) (int) obj[1];
               SlotNumber = b;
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
                    // Each element is a boxed int, so callers must unbox it as int and not as
                    // byte.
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
