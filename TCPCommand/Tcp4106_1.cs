/*
 * Command subclass for code 0x4106 that passes a single zero byte, not an array.
 */
namespace Quabelix.TCPCommand
{
    class Tcp4106_1:TcpCmd
    {
        public Tcp4106_1()
            : base((ushort)2, (byte)0, (ushort)0x4106, 1, "Read baud rate",1)           
        {
        }
    }
}
