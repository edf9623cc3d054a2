/*
 * Writes the recording channel number, built on 89, as a one-byte payload.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 写入通道设置
    /// </summary>
    internal class Tcp89_1_W : TcpCmd
    {
        public Tcp89_1_W() : base(1, 1, 89, 1, 1, "Write RecordingChannelNo.") { }
        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                // There is no count check: an empty list throws here, is logged through GeLog, and
                // returns false with Data already cleared.
                Byte i = (Byte)obj[0];
                Data.Add(i);
            }
            catch (Exception p)
            {
                GeLog._LogLog(p);
                result = false;
            }
            return result;
        }

    }
}
