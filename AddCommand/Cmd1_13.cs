/*
 * Reads a caller-chosen number of bytes with a variable-length reply, like Cmd1_12 but with CMD1
 * 0x0b, CMD2 0x00 and a Destination picked from the shared machine type. obj[0] sets
 * NumOfReplyChars to count+3, and the data bytes kept after the check are copied into the caller's
 * cleared list; a null list makes the call fail.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quabelix.ToolKits;
using Quabelix.DataCollections;
using Quabelix.Converter;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd1_13 : AddCmd//slaves read material input arrived
    {
        public Cmd1_13()
            : base(0x00, 0x00, 0x03, 0x00, 0x0b, 0x00,"mat in slv read all")//insize num of currencyin br indx
        {
            // Read at construction only, so changing machine_type_add later does not affect an
            // existing instance.
            if (machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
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
            bool ret = true;
            try
            {
                var num = (Int32)obj[0];
                NumOfReplyChars = (byte)(num + 3);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                foreach (byte b in this.RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret, e);
            }
            return ret;
        }
    }
}
