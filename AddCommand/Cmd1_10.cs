/*
 * Asks for slave registration data. The caller's channel value sets how many reply bytes to
 * expect. Once a reply arrives, every received byte is handed back in the caller's list.
 * Destination is chosen from the shared machine type, as in the other constructors that read it.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;
using System.Windows;
using Quabelix.Props;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    // 4.6.1 Slave Registration Information Request   要求站号，通道号，位置跳
    // 4.6.2 Slave Registration Information Response 
    public class Cmd1_10 : AddCmd
    {
        public Cmd1_10()
            :base(0, 0, 3, 0, 6, 2, "slave registration infomation")
        {
            // Reads machine_type_add only at construction. CCLINKMASTER gives 0x01, and anything
            // else gives 0x00.
            if (AddCmd.machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                Destination = 0x01;
            }
            else
            {
                Destination = 0x00;
            }

        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                int wsc=(int)obj[0];
                // The expected reply length is the channel value plus 3. For example, wsc 5 makes
                // NumOfReplyChars 8.
                NumOfReplyChars = (Byte)(wsc + 3);
                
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
                // obj is both input and output. It is emptied, then gets one boxed Byte per
                // received byte, in order.
                obj.Clear();
                foreach (Byte b in this.RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
                // This catch leaves result false whatever the handler does with it.
                result = false;
            }
            return result;
        }
    }

}
