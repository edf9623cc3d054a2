/*
 * Reads the newest event error number for one channel, taken from the first list element as a
 * boxed byte. No data bytes are added.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    class Cmd2_50 : AddCmd
    {
        /// <summary>
        /// LOAD THE NEWEST Event Error Number
        /// </summary>
        public Cmd2_50()
            : base(0x00, 0x01, 0x03, 0x00, 0x68, 0x21, "Read the newest Event Error number", 0x0b)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // A null list skips the assignment and still returns true, so ChannelNumber keeps
                // its previous value.
                if (obj != null)
                {
                    ChannelNumber = (byte)obj[0];
                }
            }
            catch (Exception)
            { 
                // Failures are not logged here; they only make the result false.
                ret = false;
            }
            return ret;
        }
    }
}
