using System.Collections.Generic;
using Quabelix.AddCommand;

namespace Quabelix
{
    /// <summary>
    /// Before tab 2 edits a module's I/O: asks the unit whether the station's tree has changed
    /// (a module reset or reconnected since it was read), as Slave._CheckIfTreeChanged does.
    /// </summary>
    public class ResetCheckModuleForTab2
    {
        /// <summary>
        /// wsc 0 is the unit itself, otherwise the slave's channel (Cmd2_20 sends it as CMD2).
        /// Returns whether the check ran; needToReset is set when the unit reports a change.
        /// </summary>
        public bool _CheckNotReconnected(bool ret, int wsc, ref bool needToReset)
        {
            if (ret)
            {
                Cmd2_20 cmd = new Cmd2_20();
                List<object> outres = new List<object>();
                ret = cmd._DoCmd(ret, new List<object>() { wsc }, outres);
                if (ret && (int)outres[0] != 0)
                {
                    needToReset = true;
                }
            }
            return ret;
        }
    }
}
