/*
 * Command subclass that only fixes its base constructor arguments, including code 0x87.
 */
namespace Quabelix.TCPCommand
{
    class Tcp0087_1:TcpCmd
    {
        public Tcp0087_1()
            : base((ushort)2, new byte[1], (ushort)0x87, 1, "Read exw1 plc out", 2)            
        {
        }
    }
}
