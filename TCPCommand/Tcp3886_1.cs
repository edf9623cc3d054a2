/*
 * Read and write commands for the pairing request flag at 0x3886. The reader has no sending logic,
 * and the writer sends the first list element as its single payload byte.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 读取是否需要配对标志位
    /// 如果device要进行配对，则必须进行connect，connec时，会将0x3886置为1；读取时，如果等于1，则进行配对。读取之后置为0.
    /// </summary>
    internal class Tcp3886_1 : TcpCmd
    {
        public Tcp3886_1() : base(2, new byte[1], 0x3886, 1, "Read pairing request flag", 1) { }




    }

    /// <summary>
    /// 写pairing请求
    /// </summary>
    internal class Tcp3886_1_W : TcpCmd
    {
        public Tcp3886_1_W() : base(01, new byte[1], 0x3886, 1, 1, "Write pairing request lag") { }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool result = true;
            try
            {
                // Clearing happens before the count check, so an empty list leaves no stale byte
                // in the payload and returns false.
                Data.Clear();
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
