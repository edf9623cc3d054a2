namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Tcp4005
    /// </summary>
    class Tcp4005_1 : TcpCmd
    {
        /// <summary>
        /// constractor
        /// </summary>
        public Tcp4005_1()
            : base(0x02, 0x00, 0x4005, 0x01, "Read CC-Link Version", 0x01)
        {
            
        }
    }
}
