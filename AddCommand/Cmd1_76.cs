/*
 * Reads three data bytes: the fixed reply count 6 must be echoed exactly and leaves 3 bytes after
 * the header. The slot comes from obj[0] on each call, and the three bytes are returned in the
 * caller's cleared list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.AddCommand
{
    public class Cmd1_76 : AddCmd//Uart read
    {
        public Cmd1_76()
            : base(0x00, 0x01, 0x04, 0x00, 0x74, 0x6f,"read data format", 0x06)//insize num of currencyin br indx
        {
            // Added once here and never cleared, so every send carries count 4+1 = 5.
            Data.Add(0x00);
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Int32 adrs = (Int32)obj[0];
                SlotNumber = (byte)adrs;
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
                foreach (byte b in RecvDataDumped)
                {
                    obj.Add(b);
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
    }
}
