using System;
using System.Collections.Generic;
using System.Windows;

using Quabelix.ToolKits;
using Quabelix.TreeDefinition;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// Reply count zero makes the reply length variable, taken from the received count byte.
    /// </summary>
    public class Cmd1_55 : AddCmd//Uart write
    {
        public Cmd1_55()
            : base(0x00, 0x01, 0x03, 0x00, 0x35, 0x00,"write ftp address",0x00)
        {
        }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                Int32 adrs = (Int32)obj[0];
                // Only the low byte of the argument is sent; Data is cleared first, so each call
                // on the same instance sends one byte.
                Data.Clear();
                Data.Add( (byte)adrs);
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref ret,e);
            }
            return ret;
        }
    }
}
