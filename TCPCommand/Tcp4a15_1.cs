/*
 * Read command for the current time at 0x4A15, with 8 as its last base argument.
 */
namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 读取时间
    /// </summary>
    internal class Tcp4a15_1 : TcpCmd
    {
        public Tcp4a15_1() : base(2, 0, 0x4A15, 1, "Read Current Time", 8) { }
    }


}
