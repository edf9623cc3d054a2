/*
 * Reads event error log data. The channel and one data byte, both boxed bytes, come from the first
 * two list elements.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    class Cmd2_52 : AddCmd
    {
        /// <summary>
        /// Read Event Error log data
        /// </summary>
        public Cmd2_52()
            : base(0x00, 0x01, 0x03, 0x00, 0x68, 0x20, "Read Event Error log data", 0x0b)
        { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                // Clearing before the casts means a failed cast leaves Data empty and returns
                // false. Exceptions here are not logged.
                Data.Clear();
                ChannelNumber = (byte)obj[0];

                byte d = (byte)obj[1];
                Data.Add(d);
            }
            catch (Exception)
            { 
                ret = false;
            }
            return ret;
        }
    }
}
