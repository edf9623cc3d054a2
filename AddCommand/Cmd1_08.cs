/*
 * Requests slave connection data of a size the caller chooses and returns the raw reply bytes.
 * Before sending, the expected payload size goes in obj[0]. After the reply, obj is refilled with
 * every byte of RecvDataDumped. Destination is fixed in the constructor from the machine type.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd1_08 : AddCmd
    {
        public Cmd1_08() : base((byte) 0, (byte) 0, (byte) 3, (byte) 0, (byte) 6, (byte) 0, "slave conn infomation")
        {
            if (machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                Destination = 1; //兼容cclink传过来的0x1001
            }
            else
            {
                Destination = 0;
            }
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // obj[0] must be a boxed int; a boxed byte or long fails the unboxing cast. A size
                // of 10 gives NumOfReplyChars 13, and the byte cast wraps, so 253 gives 0.
                int size = (int)obj[0];
                NumOfReplyChars = (byte)(size + 3); //接收到的倒回来的包包长度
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
                   obj.Add(b);
               }
           }
           catch (Exception ex)
           {
               _DealATriedFailedCase(ref ret, ex);
               // ret is forced false after the handler runs, whatever the handler leaves in it.
               ret = false;
           }
            return ret;
        }
    }
}
