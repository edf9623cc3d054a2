/*
 * Asks for a count and hands back the first reply byte, widened to an int, as the only element of
 * the caller's list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    public class Cmd1_03 : AddCmd
    {
        public Cmd1_03()
            : base(0x00, 0x00, 0x03, 0x00, 0x04, 0x00, "Request Connecting Num", 4)
        { }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                // The list is cleared before this read. An empty reply therefore throws with the
                // list already empty, and the exception and ret go to _DealATriedFailedCase.
                int boardNum = RecvDataDumped[0];
                obj.Add(boardNum);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
