namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Tab3_IO Mode
    /// </summary>
    internal class Tcp3803_1 : TcpCmd
    {
        /// <summary>
        /// Reads one byte from register 0x3803.
        /// </summary>
        public Tcp3803_1() : base(2, 0, 0x3803, 1, "Read Tab3_IO Mode", 1) { }

    }
}
