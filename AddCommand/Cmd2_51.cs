/*
 * Clears remote error data on one channel. The first list element is the channel as a boxed byte,
 * and the second is a List<byte> whose bytes are copied into Data in order.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    class Cmd2_51 : AddCmd
    {
        /// <summary>
        /// Clear all remote error data
        /// </summary>
        public Cmd2_51()
            : base(0x00, 0x01, 0x03, 0x00, 0x69, 0x20, "Clear all remote error data", 0x04)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // A null argument list changes nothing and returns true, so the previous channel
                // and data stay.
                if (obj != null)
                {
                    ChannelNumber = (byte)obj[0];
                    Data.Clear();
                    // If the second element is not a List<byte>, the cast throws after Data was
                    // cleared, leaving no data bytes and a false result.
                    List<byte> d = (List<byte>)obj[1];
                    foreach (byte bb in d)
                    {
                        Data.Add(bb);
                    }
                }
            }
            catch (Exception)
            { 
                ret = false;
            }
            return ret;
        }
    }
}
