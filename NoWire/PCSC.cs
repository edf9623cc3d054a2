/*
 * Binds the WinSCard smart-card functions so managed code can call them in a set order. The
 * context handle that SCardEstablishContext writes feeds SCardListReaders and SCardConnect. The
 * card handle that SCardConnect returns then feeds SCardStatus, SCardGetAttrib, SCardTransmit,
 * SCardControl and SCardDisconnect. Every binding returns the raw int status code and sets
 * SetLastError.
 */
using System;
using System.Runtime.InteropServices;

namespace Quabelix.NoWire
{
    /// <summary>
    /// Raw P/Invoke bindings for WinSCard.dll (Windows Smart Card API).
    /// </summary>
    public static class PCSC
    {
        /// <summary>
        /// The ANSI entry point is bound here, so the reader name is marshaled as a single-byte
        /// string (LPStr: .NET does not marshal VBByRefStr).
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardConnectA",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardConnect(IntPtr hContext,
            [MarshalAs(UnmanagedType.LPStr)] string szReaderName,
            int dwShareMode, int dwPrefProtocol,
            ref IntPtr hCard, ref IntPtr ActiveProtocol);

        /// <summary>
        /// Disposition tells the driver what to do with the card when the handle from SCardConnect
        /// is closed.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardDisconnect",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardDisconnect(IntPtr hCard, int Disposition);

        /// <summary>
        /// The call fills phContext; that handle stays open until it is passed to
        /// SCardReleaseContext.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardEstablishContext",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardEstablishContext(uint dwScope,
            IntPtr pvReserved1, IntPtr pvReserved2, ref IntPtr phContext);

        /// <summary>
        /// RecvBuffLen is in/out: it goes in as the capacity of RecvBuff and comes back as the
        /// number of bytes written.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardGetAttrib",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardGetAttrib(IntPtr hCard, int AttrId,
            byte[] RecvBuff, ref int RecvBuffLen);

        /// <summary>
        /// ReaderList receives ANSI names, each null-terminated, with an extra null at the end;
        /// pcchReaders carries the buffer size in and the used length out.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardListReadersA",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardListReaders(IntPtr hContext,
            byte[] mzGroup, byte[] ReaderList, ref uint pcchReaders);

        [DllImport("WinScard.dll", EntryPoint = "SCardReleaseContext",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardReleaseContext(IntPtr hContext);

        [DllImport("WinScard.dll", EntryPoint = "SCardStatusA",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardStatus(IntPtr hCard,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string szReaderName,
            ref int pcchReaderLen, ref int State, ref int Protocol,
            byte[] ATR, ref int ATRLen);

        /// <summary>
        /// The send and receive protocol headers are raw pointers, so the caller must build and
        /// keep that memory alive itself.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardTransmit",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardTransmit(IntPtr hCard, IntPtr pioSendRequest,
            byte[] sendbuff, int SendBuffLen, IntPtr pioRecvRequest,
            byte[] RecvBuff, ref int RecvBuffLen);

        /// <summary>
        /// Unlike SCardTransmit, the receive capacity is passed by value, and the byte count comes
        /// back separately in returnLen.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardControl",
                   ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SCardControl(IntPtr hCard, int codeCommd,
            byte[] sendbuff, int SendBuffLen,
            byte[] RecvBuff, int RecvBuffLen, ref int returnLen);
    }
}
