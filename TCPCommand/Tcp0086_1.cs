/*
 * Command subclass that only fixes its base constructor arguments, including code 0x86.
 */
namespace Quabelix.TCPCommand
{
    class Tcp0086_1:TcpCmd
    {
        public Tcp0086_1()
            :base((ushort)2,new byte[1],(ushort)0x86,1,"Read exw1 plc in",2)            
        {
        }
    }
}
