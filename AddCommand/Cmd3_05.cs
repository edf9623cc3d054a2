/*
 * Reads one status byte and returns it, kept as a byte, as the only element of the caller's list.
 * No send step is overridden, so nothing is set before sending.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /**slv cascade need=0x03;cascade avail=0x01&0x02 cascade free=0x01&0x02&0x04&0x08**/
    public class Cmd3_05 : AddCmd
    {
        public Cmd3_05()
            : base(0x00, 0x01, 0x03, 0x00, 0x4C, 0x02, "slv avail in", 4)
        { }

        protected override bool _giveDataOrganized(List<object> obj)
        {
            bool ret = true;
            try
            {
                obj.Clear();
                // An empty reply throws here with the list already cleared, and the exception goes
                // to _DealATriedFailedCase.
                obj.Add(RecvDataDumped[0]);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }
    }//class
}
