/*
 * Sends to one channel and gives back a single int. The channel is the first list element as a
 * boxed int, narrowed into ChannelNumber. The reply step empties the list and adds
 * giveResult1or2or3, which returns 0, so success leaves one 0 in the list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    /// <summary>
    /// MAST HC ENABLE READ
    /// </summary>
    public class Cmd2_42 : AddCmd
    {
        public Cmd2_42()
            : base(0x00, 0x01, 0x04, 0x00, 0x72, 0x53, "reat ad set ", 6)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                // An element that is not a boxed int makes the unboxing throw, and the exception
                // reaches _DealATriedFailedCase.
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
    }//
}
