/*
 * Write command for the 0x3887 pairing station flag that sends one byte taken from the caller's
 * list.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// /// 写3887 - Pairing状态，可以使用的标志位,如果为1，则相应的pc画面，骑自行车画面设置为配对状态，如果为0，则相应的pc画面骑自行车画面设置为非配对状态
    /// </summary>
    internal class Tcp3887_1_W : TcpCmd
    {
        public Tcp3887_1_W() : base(01, new byte[1], 0x3887, 1, 1, "Write pairing station flag") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                Data.Clear();
                if (obj.Count > 0)
                {
                    // Unboxing needs an actual Byte. A boxed int such as 1 throws
                    // InvalidCastException here, which the catch passes to _DealATriedFailedCase.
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
