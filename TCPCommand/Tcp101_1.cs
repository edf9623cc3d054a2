/*
 * Read-style command labelled "Clear RecordingCH data", built on 101 and defined only by its
 * constructor arguments.
 */
namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 数据清空
    /// </summary>
    internal class Tcp101_1 : TcpCmd
    {
        public Tcp101_1() : base(2, 1, 101, 1, "Clear RecordingCH data", 1) { }

    }
}
