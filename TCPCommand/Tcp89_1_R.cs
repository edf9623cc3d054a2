/*
 * Read command labelled RecordingChannelNo., built on 89 and defined only by its constructor
 * arguments.
 */
namespace Quabelix.TCPCommand
{
    /// <summary>
    /// 通道设置
    /// </summary>
    internal class Tcp89_1_R : TcpCmd
    {
        public Tcp89_1_R() : base(02, 1, 89, 1, "RecordingChannelNo.", 1) { }

    }
}
