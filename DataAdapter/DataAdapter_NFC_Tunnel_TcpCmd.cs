/*
 * Carries a command frame and its reply through the tunnel areas of modFelicaLib, using the same
 * static send buffer and error flags as the additional-command adapter. _Send_Tcp_Command
 * zero-pads the frame into the 256-slot AddCmdSendFrame and writes a length rounded up to a
 * multiple of 16 into TUNNEL_REQUEST_AREA. _ReadTcpCommandResults reads a rounded length from
 * TUNNEL_REPLY_AREA, has the library process the received buffer, then copies the wanted bytes
 * from RecvTunnelData into LastReplyData. Whether either step succeeds rests on the error-flag
 * array checked by _check_nfc_err_status, which also records LastStatus.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;
using Quabelix.ToolKits;

namespace Quabelix.DataAdapter
{
    internal class DataAdapter_NFC_Tunnel_TcpCmd : DataAdapter_NFC_Tunnel
    {
        // this is an parameter to save the result in design module protocol
        public string LastStatus;

        /// <summary>
        /// Refilled only when a read finds no error flag; a failed read leaves the previous reply
        /// in place.
        /// </summary>
        public List<byte> LastReplyData = new List<byte>();

        #region Additional Commands

        /// <summary>
        /// Sends a tcp communication frame
        /// </summary>
        /// <param name="Frame">Tcp Communication frame</param>
        internal bool _Send_Tcp_Command(List<byte> Frame)
        {
            _updatepb();
            // copy the frame to the buffer
            for (int i = 0; i < 256; i++)
            {
                if (i < Frame.Count)
                {
                    Quabelix.NoWire.modFelicaLib.AddCmdSendFrame[i] = Frame[i];
                }
                else
                {
                    // Zero padding keeps the bytes between Frame.Count and the rounded write
                    // length from carrying an earlier frame; only the first 256 bytes of Frame
                    // fit.
                    Quabelix.NoWire.modFelicaLib.AddCmdSendFrame[i] = 0x00;
                }
            }

            // find nearest 16 bytes
            int nearest_16_bytes = _find_nearest_16bytes_for_num(Frame.Count);

            // _write 16 bytes
            Quabelix.NoWire.modFelicaLib.nfc_tunnel_write(Quabelix.NoWire.modFelicaLib.TUNNEL_REQUEST_AREA, Quabelix.NoWire.modFelicaLib.AddCmdSendFrame, nearest_16_bytes);

            // The write call's own outcome is judged only through the error flags; a raised busy
            // flag also makes this false.
            bool result = false;
            if (!_check_nfc_err_status())
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Read the result of a tcp command
        /// </summary>
        /// <param name="replylength">reply length, without status byte</param>
        internal bool _ReadTcpCommandResults(int replylength)
        {
            // With this rounding, for example, 10 gives 16, 15 gives 32 and 20 gives 32.
            int nearest_16_bytes = _find_nearest_16bytes_for_num(replylength);
            bool result = false;

            try
            {
                // The booleans returned by this read and the buffer processing below are
                // overwritten by the error-flag check, so they do not decide what is returned.
                result = Quabelix.NoWire.modFelicaLib.nfc_tunnel_read(Quabelix.NoWire.modFelicaLib.TUNNEL_REPLY_AREA, (byte)nearest_16_bytes);
                result = Quabelix.NoWire.modFelicaLib.Nfc_tunnel_DealRecvBuffer();

                if (!_check_nfc_err_status())
                {
                    LastReplyData.Clear();
                    try
                    {
                        // Only replylength bytes are copied; a shorter RecvTunnelData throws into
                        // the inner catch, which logs it, and true is still returned with a
                        // partial reply.
                        for (int idx = 0; idx < replylength; idx++)
                        {
                            LastReplyData.Add(Quabelix.NoWire.modFelicaLib.RecvTunnelData[idx]);
                        }
                    }
                    catch (Exception e)
                    {
                        Quabelix.ToolKits.GeLog._LogLog(e);
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                // Reached when a library call throws; result keeps whatever value it held when the
                // throw happened, and the length and debug flags are logged.
                Quabelix.ToolKits.GeLog._LogLog(this.ToString() + ex.ToString() + Environment.NewLine + "Parameter: " + nearest_16_bytes.ToString() + Environment.NewLine +
                            "Error Code0: " + Quabelix.NoWire.modFelicaLib.debug_flag.ToString() + Environment.NewLine +
                            "Error Code1: " + Quabelix.NoWire.modFelicaLib.debug_flag1.ToString() + Environment.NewLine +
                            "Error Code2: " + Quabelix.NoWire.modFelicaLib.debug_flag2.ToString() + Environment.NewLine +
                            "Error Code3: " + Quabelix.NoWire.modFelicaLib.debug_flag3.ToString() + Environment.NewLine +
                            "Error Code4: " + Quabelix.NoWire.modFelicaLib.debug_flag4.ToString(),GeLog.LogLevels.FatalError);
            }


            return result;
        }

        #endregion

        #region Helpers

        protected override bool _check_nfc_err_status()
        {
            Quabelix.ToolKits.GeLog._LogLog(this.ToString() + " checking nfc error status.");

            bool result = false;
            int err_count = 0;

            foreach (bool err in Quabelix.NoWire.modFelicaLib.ErrorStatus)
            {
                if (err)
                {
                    result = true;
                    // The busy flag is the only one cleared here, so other raised flags are
                    // reported again on the next check.
                    if (err_count == Quabelix.NoWire.modFelicaLib.ERR_BUSY)
                    {
                        LastStatus = "busy";
                        Quabelix.NoWire.modFelicaLib.ClrErrorStatus(Quabelix.NoWire.modFelicaLib.ERR_BUSY);
                    }
                    else
                    {
                        LastStatus = "error";
                    }
                }
                err_count++;
            }
            return result;
        }

        /// <summary>
        /// Find nearest times of 16 for a given number.
        /// </summary>
        /// <param name="NumOfReplyChars">NumOfReplyChars</param>
        /// <returns>nearest number of 16</returns>
        private int _find_nearest_16bytes_for_num(int NumOfReplyChars)
        {
            int multiples = 0;
            // Beyond the plain rounding, an input whose remainder by 16 is 15 gets one more block:
            // 15 gives 32, 31 gives 48, while 16 and 20 give 32; the cap of 101 multiples returns
            // 1616.
            while (true)
            {
                if (NumOfReplyChars >= multiples * 16)
                {
                    multiples++;
                }
                else if (NumOfReplyChars == (multiples - 1) * 16 + 15)
                {
                    multiples++;
                }
                else
                {
                    break;
                }
                if (multiples > 100)
                {
                    break;
                }
            }

            return (multiples) * 16;
        }

        #endregion
    }
}
