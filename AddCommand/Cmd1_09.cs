/*
 * Requests slave diagnostic data of a size the caller chooses and returns the raw reply bytes. It
 * differs from Cmd1_08 only in the last constructor code and its label. The expected payload size
 * goes in obj[0] before sending, and obj is refilled with the received bytes afterwards.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.MasterSlave;

namespace Quabelix.AddCommand
{
    public class Cmd1_09 : AddCmd
    {
        public Cmd1_09() : base((byte)0, (byte)0, (byte)3, (byte)0, (byte)6, (byte)1, "slave diag infomation")
        {
            // CCLINKMASTER machines use Destination 1; every other type uses 0.
            if (machine_type_add == MachineTypeManager.MACHINE_TYPES.CCLINKMASTER)
            {
                Destination = 1;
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
               int size = (int)obj[0];
               // The reply length is the payload plus 3, so a size of 20 gives 23; sizes above 252
               // wrap in the byte cast.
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
                _DealATriedFailedCase(ref ret, ex);
                // Any exception while copying leaves ret false.
                ret = false;
            }
            return ret;
        }
    }
}
