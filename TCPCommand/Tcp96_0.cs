/*
 * Writes a time value at 0x4A16 by copying every list element, in order, into the payload.
 */
using System;
using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 【主站】 写入时间（定时单播）
    /// </summary>
    internal class Tcp96_0 : TcpCmd
    {
        public Tcp96_0() : base(1, 0, 0x4A16, 1, 8, "Write Syncronysed Time") { }

        protected override bool _getDataForSending(List<object> objlist)
        {
            bool result = true;
            try
            {
                Data.Clear();
                // An empty list sends an empty payload and returns true. If any element is not a
                // Byte, the bytes before it stay in Data and false is returned.
                foreach (var s in objlist)
                {
                    Data.Add((Byte)s);
                }

            }
            catch (Exception q)
            {
                GeLog._LogLog(q);
                result = false;
            }
            return result;
        }
    }


}
