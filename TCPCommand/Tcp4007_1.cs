namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Extension Cycle
    /// </summary>
    internal class Tcp4007_1 : TcpCmd
    {
        /// <summary>
        /// Reads one byte from register 0x4007.
        /// </summary>
        public Tcp4007_1() : base(2, 0, 0x4007, 1, "Read Extension Cycle", 1) { }

    }
}
