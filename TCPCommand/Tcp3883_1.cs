namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Free Slave Number
    /// </summary>
    internal class Tcp3883_1 : TcpCmd
    {
        /// <summary>
        /// Reads the one-byte count at register 0x3883.
        /// </summary>
        public Tcp3883_1() : base(2, new byte[1], 0x3883, 1, "Read Free Slave Number", 1) { }

    }
}
