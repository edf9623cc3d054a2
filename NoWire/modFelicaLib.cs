using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Quabelix.NoWire
{
    /// <summary>
    /// The reader side of every exchange with the unit, on the PC/SC calls in PCSC.cs. One reader
    /// connection is shared by the whole program; failures are reported through ErrorStatus, which
    /// the data adapters inspect after each call.
    ///
    /// Card protocol (the unit's tag is handled as a PC/SC storage card with 16-byte blocks, through
    /// the PC/SC part-3 pseudo-APDUs that a PC/SC reader understands for such tags):
    ///   request (polling)  GET DATA       FF CA 00 00 00               answer: card id, 90 00
    ///   area select        SELECT FILE    FF A4 00 00 02 + area id     answer: 90 00
    ///   block read         READ BINARY    FF B0 P1 P2 10               answer: 16 bytes, 90 00
    ///   block write        UPDATE BINARY  FF D6 P1 P2 10 + 16 bytes    answer: 90 00
    /// The tag holds two areas: its own storage blocks (RF, readable with the unit unpowered),
    /// area id 00 00, and the tunnel to the unit's memory, area id 00 01. Each transfer selects
    /// its area first. P1 P2 is the block number (high, low byte); a byte address of the unit's
    /// memory is a multiple of 16 and gives block = address / 16 (0xA30 is block 0xA3).
    /// Status words: 90 00 is success; 64 00 (memory unchanged) means the unit is busy and sets
    /// flag 15; any other status word sets the flag of the step that was running.
    /// Add-command frames use the tunnel's request and reply areas, as the Tcp commands do: the
    /// frame is written from 0xAB0 and the reply is read from 0xAC0.
    /// The card type is switched with SCardControl (IOCTL_CCID_ESCAPE) carrying the PC/SC part-3
    /// transparent-session commands: start a session and switch to ISO 14443-4 Type B, or end the
    /// session so the reader goes back to its default type.
    /// These commands carry no secure messaging: trans_mode and the keys are kept for the session,
    /// and the plain and secure modes send the same APDUs.
    /// </summary>
    public static class modFelicaLib
    {
        #region Error flags

        // 0 no PC/SC context, 1 no reader listed, 2 no card connection, 3 request not answered,
        // 4 block read failed, 5 block write failed, 6 card type switch failed,
        // 14 add-command reply not read, 15 unit busy (cleared by the adapters on sight).
        public const int ERR_CONTEXT = 0;
        public const int ERR_NOREADER = 1;
        public const int ERR_CONNECT = 2;
        public const int ERR_REQ = 3;
        public const int ERR_READ = 4;
        public const int ERR_WRITE = 5;
        public const int ERR_CONTROL = 6;
        public const int ERR_NOREPLY = 14;
        public const int ERR_BUSY = 15;

        public static bool[] ErrorStatus = new bool[16];

        public static void ClrErrorStatus(int index)
        {
            ErrorStatus[index] = false;
        }

        public static void Nfc_ClrErr()
        {
            Array.Clear(ErrorStatus, 0, ErrorStatus.Length);
        }

        #endregion

        #region Mode, keys, buffers, trace

        public static bool trans_mode = true;
        public static byte[] cipher_key = new byte[16];
        public static byte[] mac_key = new byte[16];

        public static byte[] RecvTunnelData = new byte[256];
        public static byte[] AddCmdSendFrame = new byte[256];
        public static byte[] AddCmdRecvBuffer = new byte[256];

        // Last PC/SC result, last status word, last block, last instruction, last answer length.
        public static int debug_flag;
        public static int debug_flag1;
        public static int debug_flag2;
        public static int debug_flag3;
        public static int debug_flag4;

        private static byte[] recv_buffer = new byte[256];
        private static int recv_length;
        private static bool recv_ok;

        #endregion

        #region PC/SC state and constants

        private const int AREA_STORAGE = 0;
        private const int AREA_TUNNEL = 1;
        public const int TUNNEL_REQUEST_AREA = 0xAB0;
        public const int TUNNEL_REPLY_AREA = 0xAC0;
        private const int BLOCK_SIZE = 16;
        private const uint SCARD_SCOPE_USER = 0;
        private const int SCARD_SHARE_SHARED = 2;
        private const int SCARD_PROTOCOL_T0_T1 = 3;
        private const int SCARD_LEAVE_CARD = 0;
        private const int IOCTL_CCID_ESCAPE = 0x3136B0;     // SCARD_CTL_CODE(3500)
        private const int SW_OK = 0x9000;
        private const int SW_BUSY = 0x6400;

        private static readonly byte[] SESSION_START = { 0xFF, 0xC2, 0x00, 0x00, 0x02, 0x81, 0x00 };
        private static readonly byte[] SESSION_END = { 0xFF, 0xC2, 0x00, 0x00, 0x02, 0x82, 0x00 };
        private static readonly byte[] SWITCH_TO_TYPE_B = { 0xFF, 0xC2, 0x00, 0x02, 0x04, 0x8F, 0x02, 0x01, 0x04 };

        private static IntPtr hContext = IntPtr.Zero;
        private static IntPtr hCard = IntPtr.Zero;
        private static int activeProtocol;

        #endregion

        #region Reader checks

        /// <summary>A reader is listed by PC/SC.</summary>
        public static bool Nfc_CheckName()
        {
            return _readers_now().Length > 0;
        }

        /// <summary>A listed reader is the Sony one, by its PC/SC name.</summary>
        public static bool Nfc_CheckSony()
        {
            foreach (string name in _readers_now())
            {
                if (name.IndexOf("sony", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static string[] _readers_now()
        {
            IntPtr ctx = IntPtr.Zero;
            string[] names = new string[0];
            if (PCSC.SCardEstablishContext(SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref ctx) == 0)
            {
                names = _list_readers(ctx);
                PCSC.SCardReleaseContext(ctx);
            }
            return names;
        }

        private static string[] _list_readers(IntPtr ctx)
        {
            // First call asks for the length, the second fetches the null-separated names.
            uint len = 0;
            if (PCSC.SCardListReaders(ctx, null, null, ref len) != 0 || len == 0)
            {
                return new string[0];
            }
            byte[] buf = new byte[len];
            if (PCSC.SCardListReaders(ctx, null, buf, ref len) != 0)
            {
                return new string[0];
            }
            return Encoding.ASCII.GetString(buf, 0, (int)Math.Min(len, (uint)buf.Length))
                .Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion

        #region Connection

        /// <summary>
        /// Connects to the first listed reader's card. A connection still open is closed first.
        /// </summary>
        public static void Nfc_connect()
        {
            _close();
            debug_flag = PCSC.SCardEstablishContext(SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref hContext);
            if (debug_flag != 0)
            {
                hContext = IntPtr.Zero;
                ErrorStatus[ERR_CONTEXT] = true;
                return;
            }
            string[] names = _list_readers(hContext);
            if (names.Length == 0)
            {
                ErrorStatus[ERR_NOREADER] = true;
                _close();
                return;
            }
            string reader = names[0];
            IntPtr protocol = IntPtr.Zero;
            debug_flag = PCSC.SCardConnect(hContext, reader, SCARD_SHARE_SHARED, SCARD_PROTOCOL_T0_T1, ref hCard, ref protocol);
            if (debug_flag != 0)
            {
                hCard = IntPtr.Zero;
                ErrorStatus[ERR_CONNECT] = true;
                _close();
                return;
            }
            activeProtocol = (int)protocol.ToInt64();
        }

        /// <summary>Polls the card: GET DATA must answer the card id.</summary>
        public static void Nfc_req()
        {
            byte[] id = _transmit(new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 }, ERR_REQ);
            if (id != null && id.Length == 0)
            {
                ErrorStatus[ERR_REQ] = true;
            }
        }

        public static void Nfc_disconnect()
        {
            if (hCard != IntPtr.Zero)
            {
                debug_flag = PCSC.SCardDisconnect(hCard, SCARD_LEAVE_CARD);
                // The handle is gone either way; _close must not disconnect it a second time.
                hCard = IntPtr.Zero;
                if (debug_flag != 0)
                {
                    ErrorStatus[ERR_CONNECT] = true;
                }
            }
            _close();
        }

        private static void _close()
        {
            if (hCard != IntPtr.Zero)
            {
                PCSC.SCardDisconnect(hCard, SCARD_LEAVE_CARD);
                hCard = IntPtr.Zero;
            }
            if (hContext != IntPtr.Zero)
            {
                PCSC.SCardReleaseContext(hContext);
                hContext = IntPtr.Zero;
            }
        }

        #endregion

        #region Card type

        public static bool Nfc_ToTypeB()
        {
            return _control(SESSION_START) && _control(SWITCH_TO_TYPE_B);
        }

        public static bool Nfc_ToDefaultType()
        {
            return _control(SESSION_END);
        }

        private static bool _control(byte[] command)
        {
            if (hCard == IntPtr.Zero)
            {
                ErrorStatus[ERR_CONNECT] = true;
                return false;
            }
            byte[] answer = new byte[64];
            int got = 0;
            debug_flag = PCSC.SCardControl(hCard, IOCTL_CCID_ESCAPE, command, command.Length, answer, answer.Length, ref got);
            bool ok = debug_flag == 0 && got >= 2 && answer[got - 2] == 0x90 && answer[got - 1] == 0x00;
            if (!ok)
            {
                ErrorStatus[ERR_CONTROL] = true;
            }
            return ok;
        }

        #endregion

        #region Tunnel and add-command

        /// <summary>Reads len bytes (whole 16-byte blocks) from addr into the receive buffer.</summary>
        public static bool nfc_tunnel_read(int addr, byte len)
        {
            recv_ok = _read_blocks(AREA_TUNNEL, addr, len, recv_buffer, ERR_READ, out recv_length);
            return recv_ok;
        }

        /// <summary>Reads len bytes of the tag's storage from block on into the receive buffer.</summary>
        public static bool nfc_rf_read(int block, byte len)
        {
            recv_ok = _read_blocks(AREA_STORAGE, block * BLOCK_SIZE, len, recv_buffer, ERR_READ, out recv_length);
            return recv_ok;
        }

        /// <summary>Copies the last good read into RecvTunnelData.</summary>
        public static bool Nfc_tunnel_DealRecvBuffer()
        {
            if (recv_ok)
            {
                Array.Copy(recv_buffer, RecvTunnelData, recv_length);
            }
            return recv_ok;
        }

        /// <summary>Writes len bytes of data (whole 16-byte blocks, zero-padded) from addr.</summary>
        public static bool nfc_tunnel_write(int addr, byte[] data, int len)
        {
            return _write_blocks(AREA_TUNNEL, addr, data, len, ERR_WRITE);
        }

        /// <summary>Writes len bytes of data to the tag's storage from block on.</summary>
        public static bool nfc_rf_write(int block, byte[] data, int len)
        {
            return _write_blocks(AREA_STORAGE, block * BLOCK_SIZE, data, len, ERR_WRITE);
        }

        public static bool Nfc_Send_AddCmd(ushort len)
        {
            return nfc_tunnel_write(TUNNEL_REQUEST_AREA, AddCmdSendFrame, len);
        }

        public static bool Nfc_Request_AddCmdReply(ushort len)
        {
            int got;
            return _read_blocks(AREA_TUNNEL, TUNNEL_REPLY_AREA, len, AddCmdRecvBuffer, ERR_NOREPLY, out got);
        }

        private static bool _select(int area, int err)
        {
            return _transmit(new byte[] { 0xFF, 0xA4, 0x00, 0x00, 0x02, (byte)(area >> 8), (byte)area }, err) != null;
        }

        private static bool _read_blocks(int area, int addr, int len, byte[] into, int err, out int got)
        {
            got = 0;
            if (!_select(area, err))
            {
                return false;
            }
            int blocks = Math.Min((len + BLOCK_SIZE - 1) / BLOCK_SIZE, into.Length / BLOCK_SIZE);
            for (int i = 0; i < blocks; i++)
            {
                int block = addr / BLOCK_SIZE + i;
                debug_flag2 = block;
                byte[] data = _transmit(new byte[] { 0xFF, 0xB0, (byte)(block >> 8), (byte)block, BLOCK_SIZE }, err);
                if (data == null)
                {
                    return false;
                }
                if (data.Length < BLOCK_SIZE)
                {
                    ErrorStatus[err] = true;
                    return false;
                }
                Array.Copy(data, 0, into, got, BLOCK_SIZE);
                got += BLOCK_SIZE;
            }
            return true;
        }

        private static bool _write_blocks(int area, int addr, byte[] data, int len, int err)
        {
            if (!_select(area, err))
            {
                return false;
            }
            int blocks = (len + BLOCK_SIZE - 1) / BLOCK_SIZE;
            for (int i = 0; i < blocks; i++)
            {
                int block = addr / BLOCK_SIZE + i;
                debug_flag2 = block;
                byte[] apdu = new byte[5 + BLOCK_SIZE];
                apdu[0] = 0xFF; apdu[1] = 0xD6; apdu[2] = (byte)(block >> 8); apdu[3] = (byte)block; apdu[4] = BLOCK_SIZE;
                for (int j = 0; j < BLOCK_SIZE; j++)
                {
                    int k = i * BLOCK_SIZE + j;
                    apdu[5 + j] = (k < data.Length) ? data[k] : (byte)0;
                }
                if (_transmit(apdu, err) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends one APDU. Returns the answer without its status word, or null after setting the
        /// flag: err for a failed call or status word, 15 for busy, 2 without a connection.
        /// </summary>
        private static byte[] _transmit(byte[] apdu, int err)
        {
            debug_flag3 = apdu[1];
            if (hCard == IntPtr.Zero)
            {
                ErrorStatus[ERR_CONNECT] = true;
                return null;
            }
            byte[] answer = new byte[BLOCK_SIZE * 16 + 2];
            int len = answer.Length;
            // SCARD_IO_REQUEST { DWORD dwProtocol; DWORD cbPciLength; }
            IntPtr pci = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt32(pci, 0, activeProtocol);
                Marshal.WriteInt32(pci, 4, 8);
                debug_flag = PCSC.SCardTransmit(hCard, pci, apdu, apdu.Length, IntPtr.Zero, answer, ref len);
            }
            finally
            {
                Marshal.FreeHGlobal(pci);
            }
            debug_flag4 = len;
            if (debug_flag != 0 || len < 2)
            {
                ErrorStatus[err] = true;
                return null;
            }
            debug_flag1 = (answer[len - 2] << 8) | answer[len - 1];
            if (debug_flag1 != SW_OK)
            {
                ErrorStatus[debug_flag1 == SW_BUSY ? ERR_BUSY : err] = true;
                return null;
            }
            byte[] data = new byte[len - 2];
            Array.Copy(answer, data, len - 2);
            return data;
        }

        #endregion
    }
}
