/*
 * A multi-entry parameter read with command 0x0006 and address 0, built for two entries of index,
 * sub-index and two extra bytes, each expecting one data byte. Before sending, the caller's first
 * two list items replace Indexs and SubIndexs.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPParameterComand
{
    class TcpParaFE_R:TcpParaCmd
    {

        #region func
        public TcpParaFE_R()
                :base(
                (ushort)0x0006,
                (byte)0x00,
                  new byte[4] { 0x01, 0x01, 0x01, 0x01 },
                  new byte[2] { 0xFE, 0x00 },
            new byte[4] {0xFF,0xFE,0xFF,0xFE},
                    "Read unitparametersize and channelparametersize",
                    new byte[2]{0x01,0x01})
        {
           
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            bool ret = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Both items must be byte arrays. TotalLen stays as the constructor computed
                    // it from 4 Indexs bytes and 2 SubIndexs bytes, and it is not recomputed here.
                    Indexs = (byte[])obj[0];
                    SubIndexs = (byte[])obj[1];
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception expt)
            {
                _DealATriedFailedCase(ref ret, expt);
            }
            return ret;
        }
        #endregion

    }
}
