/*
 * Reads a diagnostic reply with fixed count 7, which leaves 4 data bytes, and returns those four
 * as boxed bytes in the caller's cleared list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.AddCommand
{
    public class Cmd3_04 : AddCmd
    {
        public Cmd3_04()
            : base(0x00, 0x00, 0x03, 0x00, 0x05, 0x00, "Diag Slv", 0x07)
        {
        }
        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                // A passing check leaves exactly 4 bytes here, since the count byte must equal 7.
                for (int index = 0; index < 4; index++)
                {
                    obj.Add(this.RecvDataDumped[index]);
                }
            }
            catch (Exception e)
            {
                if(this.RecvFrame.Count != 4)
                {

                }
                else
                {
                    _DealATriedFailedCase(ref ret,e);
                }
                ret = false;
            }
            return ret;
        }
        static void _check_diagnose_status(UInt32 masterstatusdata, List<string> masterstatus)
        {
            switch (masterstatusdata)
            {
                case 1:
                    {
                        break;
                    }

            }
        }
    }
}
