/*
 * Builds a one-byte payload. Items zero and one of the argument list are unboxed as int and
 * narrowed to byte for the channel and slot numbers, and item two, unboxed as byte, is the only
 * data byte.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;



namespace Quabelix.AddCommand
{
    public class Cmd2_101:AddCmd
    {
        public Cmd2_101() : base(0, 0x01, 0x03, 0x00, 0x76, 0x04, "read SIO ch7-0 hold state for rf timeout, ", 6)
        {
            
        }

        /// <summary>
        /// Returns true unless an exception is raised. In that case ret goes by reference to
        /// _DealATriedFailedCase, and its value after that call is returned.
        /// </summary>
        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;

            try
            {
                Data.Clear();

                var Channel = (int)obj[0];
                var slot = (int)obj[1];

                var single = (byte)obj[2];
                ChannelNumber = (byte)Channel;
                SlotNumber = (byte)slot;
                Data.Add(single);
            }
            catch (Exception exp)
            {
                _DealATriedFailedCase(ref ret, exp);
            }

            return ret;
        }
    }
}
