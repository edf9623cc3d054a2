/*
 * The fixed reply count 4 must be echoed exactly and leaves one data byte. That byte is returned
 * to the caller as an int in a cleared list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.AddCommand
{
    public class Cmd1_27 : AddCmd//Uart read
    {
        public Cmd1_27()
            : base(0x00, 0x01, 0x03, 0x00, 0x22, 0x01,"plc out", 0x04)//insize num of currencyin br indx
        {
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int plcstatus = (int)RecvDataDumped[0];
                obj.Add(plcstatus);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
    }
}
