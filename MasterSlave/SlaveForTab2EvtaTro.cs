using System;
using System.Collections.Generic;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// A registered remote of the I/O tab, with its online and error state taken from the
    /// master's per-channel bitmaps.
    /// </summary>
    public class SlaveForTab2EvtaTro : SlaveForTab2ByWu
    {
        public bool online = false;
        public bool error_flag = false;

        public SlaveForTab2EvtaTro(Slave slv)
            : base(slv)
        {
        }

        /// <summary>
        /// diag is the connection bitmap (Cmd1_08): one bit per channel, low bit first.
        /// </summary>
        public void check_if_online(List<object> diag, int max_slave)
        {
            online = _channelBitSet(diag, max_slave);
        }

        /// <summary>
        /// diag is the diagnosis bitmap (Cmd1_09), laid out like the connection bitmap.
        /// </summary>
        public void check_if_error(List<object> diag, int max_slave)
        {
            error_flag = _channelBitSet(diag, max_slave);
        }

        /// <summary>
        /// Channels above max_slave count as not set. Example: channel 10 reads bit 2 of byte 1.
        /// </summary>
        private bool _channelBitSet(List<object> diag, int max_slave)
        {
            bool ret = false;
            int channel = TheSlave.ChannelIndex;
            if (channel <= max_slave)
            {
                byte b = Convert.ToByte(diag[channel / 8]);
                ret = (b & (1 << (channel % 8))) != 0;
            }
            return ret;
        }
    }
}
