/*
 * Command subclass with a three-byte address array. Its send hook puts the caller's first item
 * into AddrData[1] and the second into SubIndex, and both must be boxed bytes. The list's length
 * is not checked, so fewer than two items throws and goes to _DealATriedFailedCase.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    class Tcp62a2_1_AMS:TcpCmd
    {
        public Tcp62a2_1_AMS()
            :base((ushort)2,new byte[3]{0x01,0x00,0x01},(ushort)(0x62a2),1,"Read event error data(ams remote)",24  )
        {
            
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                byte amsid = (byte)obj[0];
                byte status = (byte)obj[1];
                if (AddrData.Length >= 2)
                {
                    AddrData[1] = amsid;
                    SubIndex = status;
                }
            }
            catch (Exception expt)
            {
                _DealATriedFailedCase(ref ret, expt);
            }
            return ret;
        }
    }
}
