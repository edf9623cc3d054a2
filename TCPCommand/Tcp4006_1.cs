namespace Quabelix.TCPCommand
{
    /// <summary>
    /// TCP4006
    /// </summary>
    class Tcp4006_1 : TcpCmd
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Tcp4006_1()
            : base(0x02, 0x00, 0x4006, 0x01, "Read Occupied sation", 0x01)
        {
            
        }
    }
}
