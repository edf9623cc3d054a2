/*
 * Writes data to one channel. The first list element is the channel, and every later element is
 * sent as one data byte, in list order. Failures are logged through GeLog rather than passed to
 * the base failure helper.
 */
using System;
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    public class Cmd2_23 : AddCmd
    {
        public Cmd2_23()
            : base(0x00, 0x01, 0x03, 0x00, 0x27, 0x00, "write data", 3)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                int index = 0;
                int ch = (int)obj[0];
                ChannelNumber = (byte)ch;

                // Data is cleared here, so a reused instance sends only these bytes.
                Data.Clear();
                // Index 0 is skipped because it already went into ChannelNumber. Example: the list
                // 2, 10, 20 sends ChannelNumber 2 and Data 0A 14. Each element must be a boxed
                // int, or this loop's cast throws part way through, leaving Data partly filled.
                foreach (int d in obj)
                {
                    if (index != 0) { Data.Add((byte)d); }
                    ++index;
                }
            }
            catch (Exception ex)
            {
                if (!(obj is IPropRf)) { GeLog._LogLog("not a iproprf in " + this.ToString(), GeLog.LogLevels.FatalError); }
                else { GeLog._LogLog(ex); }
                // An empty list fails at obj[0], before Data is cleared, so the previous data
                // bytes remain and false is returned.
                ret = false;
            }
            return ret;
        }
    }//class
}
