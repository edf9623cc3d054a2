/*
 * Reads a block of input data whose size the caller gives in obj[0], then replaces obj with the
 * received bytes in order.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd1_11 : AddCmd
    {
        public Cmd1_11() : base((byte)0, (byte)1, (byte)3, (byte)0, (byte)72, (byte)0, "mat input read all")
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
           try
           {
               // Unboxing needs an int here. The reply length is size + 3, so 8 gives 11.
               int size = (int)obj[0];
               NumOfReplyChars = (byte)(size + 3);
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
                // Unlike Cmd1_08, ret is not forced false here; it keeps whatever the failure
                // handler leaves.
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }
}
