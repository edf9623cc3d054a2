using System.Collections.Generic;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// A master used as the data store of an I/O monitor list. Besides the master's own tunnel
    /// data it keeps what one refresh reads: the module's wsc, the system error flag, the
    /// diagnostic bytes with their row count, and the module's own input or output bytes. These
    /// are fields because the readers pass them as out arguments.
    /// </summary>
    public class MasterForTab2ByWu : Master
    {
        public int wsc = 0;
        public bool error_flag = false;
        public List<byte> diagnose_list = new List<byte>();
        public int sys_diagnose_size = 0;
        public List<byte> input_data = new List<byte>();
        public List<byte> output_data = new List<byte>();
    }
}
