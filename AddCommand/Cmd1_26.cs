/*
 * Reads a single value back from the device. It sends no caller data, and the first reply byte is
 * returned as an int in the caller's list.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.10.1 PLC IN Request
    // 4.10.2 PLC IN Response
    public class Cmd1_26 : AddCmd
    {
        public Cmd1_26()
            :base(0, 1, 3, 0, 34, 0, "plc in", NumOfReplyChars: 4)
        {

        }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();

                // Only the first received byte is used. It is widened to int, so callers must
                // unbox it as int, not Byte.
                int tmp = this.RecvDataDumped[0];
                obj.Add(tmp);
            }
            catch (Exception err)
            {
                _DealATriedFailedCase(ref result, err);
            }
            return result;
        }
    }
}
