/*
 * Asks for the number of connected slaves. Nothing is sent from the caller, and the first two
 * reply bytes are returned as ints.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 4.9.4 Request Connecting Slave Number Request
    // 4.9.5 Request Connecting Slave Number Response
    public class Cmd1_60 : AddCmd
    {
        public Cmd1_60()
            :base(0, 0, 3, 0, 0x13, 0, "Request Connecting Num", NumOfReplyChars: 5)
        {

        }


        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool result = true;
            try
            {
                obj.Clear();
                // Only bytes 0 and 1 are used, each widened to int. A reply shorter than two bytes
                // goes to the handler.
                int tmp = RecvDataDumped[0];
                obj.Add(tmp);
                tmp = RecvDataDumped[1];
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
