/*
 * Sends a command for one channel and reports one int back. obj[0] must be a boxed int and is
 * narrowed into ChannelNumber. The reply step clears the list and adds giveResult1or2or3, which
 * returns 0, so a successful call leaves one 0 in the list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST HC ENABLE READ
    /// </summary>
    public class Cmd2_39 : AddCmd
    {
        public Cmd2_39()
            : base(0x00, 0x01, 0x04, 0x00, 0x72, 0x53, "reat ad set ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                // A boxed byte or a missing element throws here, and the exception goes to
                // _DealATriedFailedCase.
                this.ChannelNumber = (byte)(int)obj[0];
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

                int r = giveResult1or2or3();

                obj.Add(r);
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

        public int giveResult1or2or3()
        {
            return 0;
        }
    }
}
