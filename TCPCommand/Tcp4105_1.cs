/*
 * Command subclass for code 0x4105 that passes a single zero byte, not an array.
 */
namespace Quabelix.TCPCommand
{
    class Tcp4105_1:TcpCmd
    {
        public Tcp4105_1()
            :base((ushort)(2),(byte)0,(ushort)(0x4105),1,"Read mac id",1)
        {
            
        }
    }
}
