/*
 * Sends an additional command frame through the shared static buffers of modFelicaLib and reads
 * back its reply. _Send_Add_Command zero-pads the frame into the 256-slot AddCmdSendFrame and asks
 * the library to send a length rounded up to a multiple of 16. _ReadAddCommandResults then
 * requests a reply of a rounded length and copies the wanted bytes into LastReplyData. After each
 * library call the error-flag array is checked, which also records LastStatus, and
 * _Clear_ERR_Status resets the no-reply flag and the library's error state after a failure.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;
using Quabelix.ToolKits;

namespace Quabelix.DataAdapter
{
    public class DataAdapter_NFC_Tunnel_AddCmd : DataAdapter_NFC_Tunnel
    {
        // this is an parameter to save the result in design module protocol
        public string LastStatus;

        /// <summary>
        /// Cleared and refilled only by a read that finds no error flag, so after a failed read it
        /// still holds the previous reply.
        /// </summary>
        public List<byte> LastReplyData = new List<byte>();

        #region Additional Commands

        /// <summary>
        /// Sends a additional command frame
        /// </summary>
        /// <param name="Frame">additional Communication frame</param>
        internal bool _Send_Add_Command(List<byte> Frame)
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
                    // Zeroing the remaining slots makes the padding up to the rounded length zero
                    // instead of bytes left from an earlier frame; bytes of Frame past index 255
                    // are not copied.
                    Quabelix.NoWire.modFelicaLib.AddCmdSendFrame[i] = 0x00;
                }
            }

            // find nearest 16 bytes
            int nearest_16_bytes = _find_nearest_16bytes_for_num(Frame.Count);

            // _write 16 bytes
            Quabelix.NoWire.modFelicaLib.Nfc_Send_AddCmd((ushort)nearest_16_bytes);

            // Success means only that no error flag is raised after the send; a busy flag also
            // counts as failure.
            bool result = false;
            if (!_check_nfc_err_status())
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Read the result of an additional command
        /// </summary>
        /// <param name="replylength">reply length, without status byte</param>
        internal bool _ReadAddCommandResults(int replylength)
        {
            // The request is the next multiple of 16 strictly above replylength, e.g. 10 gives 16
            // and 16 gives 32.
            int nearest_16_bytes = _find_nearest_16bytes_for_num(replylength);
            bool result = false;

            try
            {
                Quabelix.NoWire.modFelicaLib.Nfc_Request_AddCmdReply((ushort)nearest_16_bytes);

                if (!_check_nfc_err_status())
                {
                    LastReplyData.Clear();
                    try
                    {
                        // Only replylength bytes are kept from the rounded block; if the receive
                        // buffer is shorter, the inner catch logs it and the method still returns
                        // true with the bytes copied so far.
                        for (int idx = 0; idx < replylength; idx++)
                        {
                            LastReplyData.Add(Quabelix.NoWire.modFelicaLib.AddCmdRecvBuffer[idx]);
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
                // A throw from the library call lands here; result stays false and the requested
                // length and the library's debug flags are logged.
                Quabelix.ToolKits.GeLog._LogLog(this.ToString() + ex.ToString() + Environment.NewLine + "Parameter: " + nearest_16_bytes.ToString() + Environment.NewLine +
                            "Error Code0: " + Quabelix.NoWire.modFelicaLib.debug_flag.ToString() + Environment.NewLine +
                            "Error Code1: " + Quabelix.NoWire.modFelicaLib.debug_flag1.ToString() + Environment.NewLine +
                            "Error Code2: " + Quabelix.NoWire.modFelicaLib.debug_flag2.ToString() + Environment.NewLine +
                            "Error Code3: " + Quabelix.NoWire.modFelicaLib.debug_flag3.ToString() + Environment.NewLine +
                            "Error Code4: " + Quabelix.NoWire.modFelicaLib.debug_flag4.ToString(), GeLog.LogLevels.FatalError);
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

            // Each position in ErrorStatus is one flag, and the position equal to ERR_BUSY is the
            // busy flag.
            foreach (bool err in Quabelix.NoWire.modFelicaLib.ErrorStatus)
            {
                if (err)
                {
                    result = true;
                    if (err_count == Quabelix.NoWire.modFelicaLib.ERR_BUSY)
                    {
                        LastStatus = "busy";
                        // Only the busy flag is cleared here, so it is not reported again by the
                        // next check; other raised flags are left as they are.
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
            // The loop stops at the first multiple of 16 above the input: 0 and 15 give 16, 16
            // gives 32. From 1600 upward the cap of 101 applies and 1616 is returned; a negative
            // input returns 0.
            while (NumOfReplyChars >= multiples * 16)
            {
                multiples++;
                if (multiples > 100)
                {
                    break;
                }
            }
            return (multiples) * 16;
        }

        /// <summary>
        /// clear the status after an error
        /// </summary>
        internal void _Clear_ERR_Status()
        {
            // Resets the no-reply flag, then asks the library to clear its error state, for use
            // after a failed send or read.
            Quabelix.NoWire.modFelicaLib.ClrErrorStatus(Quabelix.NoWire.modFelicaLib.ERR_NOREPLY);
            Quabelix.NoWire.modFelicaLib.Nfc_ClrErr();
        }

        #endregion
    }
}
