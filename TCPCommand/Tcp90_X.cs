/*
 * Read command built on 90 whose sending step hands the whole list to the inherited _toSubindex
 * helper and returns that result.
 */
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 等待状态信息
    /// </summary>
    internal class Tcp90_X : TcpCmd
    {
        public Tcp90_X() : base(2, 1, 90, 1, "Read All Info By WCH", 69) { }
        protected override bool _getDataForSending(List<object> obj)
        {
            return _toSubindex(obj);


        }

    }
}
