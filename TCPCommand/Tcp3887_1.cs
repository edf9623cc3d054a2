/*
 * Read command for the pairing station flag at 0x3887, defined only by its constructor arguments.
 */
namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 读取3887-可以是永久使用的标志位（目的待定）
    /// </summary>
    internal class Tcp3887_1 : TcpCmd
    {
        public Tcp3887_1() : base(2, new byte[1], 0x3887, 1, "Read pairing station flag", 1) { }
    }
}
