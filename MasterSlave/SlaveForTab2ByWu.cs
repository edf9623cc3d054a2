using System;
using System.Collections.Generic;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// A registered remote in an I/O monitor list with the bytes read for it.
    /// </summary>
    public class SlaveForTab2ByWu
    {
        public Slave TheSlave;
        public List<byte> input_data = new List<byte>();
        public List<byte> output_data = new List<byte>();

        public SlaveForTab2ByWu(Slave slv)
        {
            TheSlave = slv;
        }

        /// <summary>
        /// data is one reply holding the bytes of every registered remote in registration order.
        /// This remote's part starts where its offset lies beyond the first remote's offset and
        /// is InNum (in_out true) or OutNum bytes long; a short reply gives fewer bytes. A remote
        /// on a channel above max_slave gets none. Example: first offset 8, this offset 12, size 2
        /// takes data[4] and data[5].
        /// </summary>
        public void get_io_data(List<object> data, int max_slave, bool in_out, Slave first_slave)
        {
            List<byte> target = in_out ? input_data : output_data;
            target.Clear();
            try
            {
                if (TheSlave.ChannelIndex <= max_slave)
                {
                    int start = in_out ? TheSlave.OffsetInput - first_slave.OffsetInput : TheSlave.Offset_Output - first_slave.Offset_Output;
                    int size = in_out ? TheSlave.InputSize : TheSlave.OutputSize;
                    for (int i = start; i < start + size && i < data.Count; i++)
                    {
                        target.Add(Convert.ToByte(data[i]));
                    }
                }
            }
            catch (Exception e)
            {
                ToolKits.GeLog._LogLog(e);
            }
        }
    }
}
