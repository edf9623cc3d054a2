/*
 * Fills a fixed-setup parameter command with an index array, sub-index and kind taken from the
 * caller's list before sending.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPParameterComand {
    class TcpPara09 : TcpParaCmd {
        public TcpPara09() :
            base(2, 0x00,
                new byte[] { 1, 1 },
                0x00, 9, 0, "Read Ch# ON/OFF Counter Value",
                4) {
        }
        override protected bool _getDataForSending(List<Object> obj) {
            bool bRet = true;
            try {
                // Only emptiness is checked; a shorter list or wrong item types throw into the
                // catch.
                if (obj.Count > 0) {
                    this.Index = (byte[])obj[0];
                    this.SubIndex = (byte)obj[1];
                    this.Kind = (byte)obj[2];
                }
                else {
                    // An empty list leaves the fields unchanged and returns false.
                    bRet = false;
                }
            }
            catch (Exception ex) {
                _DealATriedFailedCase(ref bRet, ex);
            }
            return bRet;
        }
    }
}
