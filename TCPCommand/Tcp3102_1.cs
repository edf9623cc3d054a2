namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Baud Rate
    /// </summary>
    internal class Tcp3102_1 : TcpCmd
    {
        /// <summary>
        /// Reads one byte from register 0x3102.
        /// </summary>
        public Tcp3102_1() : base(2, 0, 0x3102, 1, "Read Baud Rate", 1) { }
    }
}
