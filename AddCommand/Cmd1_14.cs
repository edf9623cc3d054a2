/*
 * Same as Cmd1_13 except that CMD2 is 0x01. Destination follows the shared machine type, obj[0]
 * sets NumOfReplyChars to count+3, and the data bytes that pass the check go into the caller's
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
    public class Cmd1_14 : AddCmd//slaves read material output arrived
    {
        public Cmd1_14()
            : base(0x00, 0x00, 0x03, 0x00, 0x0b, 0x01, "mat output slv read all")//insize num of currencyin br indx
        {
            // CCLINKMASTER gives 0x01 and any other machine type gives 0x00; evaluated once, when
            // the command is created.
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
                // A count of 5 expects 8 header bytes plus 5 data bytes.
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
