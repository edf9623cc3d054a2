/*
 * Write command labelled "Clear All", built on 0x622F, whose payload is one byte taken from the
 * caller's list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 【主站】 数据清空
    /// </summary>
    internal class Tcp101_0_W : TcpCmd
    {
        public Tcp101_0_W() : base(01, new Byte[] { 0x01 }, 0x622F, 00, 1, "Clear All") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                // An empty list leaves Data empty and returns false. A null list, or a first
                // element that is not a boxed Byte, throws into _DealATriedFailedCase.
                if (obj.Count > 0)
                {
                    Data.Add((Byte)obj[0]);
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                _DealATriedFailedCase(ref result, e);
            }
            return result;
        }
    }
}
