/*
 * Reads a command type for one channel and slot. The channel goes into ChannelNumber and the slot
 * is sent as the only data byte. Every received byte is returned as it is, in order, in the
 * caller's list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    class Cmd2_49:AddCmd
    {
        /// <summary>
        /// Read Command Type
        /// </summary>
        public Cmd2_49()
            : base(0x00, 0x01, 0x03, 0x00, 0x80, 0x00, "Read Command Type", 0x0b)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Here the list elements must be boxed bytes, not ints. A boxed int fails this
                // unboxing cast, and the exception goes to _DealATriedFailedCase.
                byte ch = (byte)(obj[0]);

                this.ChannelNumber = ch;

                // Data is cleared after the channel cast succeeds. A bad slot element therefore
                // leaves Data empty.
                Data.Clear();
                byte sl = (byte)(obj[1]);
                Data.Add(sl);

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
                // No header byte is removed; the reply is copied whole.
                foreach (var recvByte in this.RecvDataDumped)
                {
                    obj.Add(recvByte);
                }
            }
            catch (Exception ex)
            {
                _DealATriedFailedCase(ref ret, ex);
            }
            return ret;
        }

    }
}
