/*
 * Reads a one-byte flag: the fixed reply count 4 must be echoed exactly, leaving one data byte,
 * which is returned as an int in the caller's cleared list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.AddCommand
{
    public class Cmd3_22 : AddCmd//Mst check cur status change flag
    {
        public Cmd3_22()
            : base(0x00, 0x00, 0x03, 0x00, 0x11, 0x00, "Check if tree changed", 0x04)//insize num of currencyin br indx
        {
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                int flag = (int)RecvDataDumped[0];
                obj.Add(flag);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
    }
}
