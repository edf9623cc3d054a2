/*
 * Read command for the measure time on 89. It differs from Tcp89_1_R in its fourth argument, 2,
 * and its last argument, 8.
 */
namespace Quabelix.TCPCommand
{
    /// <summary> 读取通道工作时间
    /// 
    /// </summary>
    internal class Tcp89_2 : TcpCmd
    {
        public Tcp89_2() : base(2, 1, 89, 02, "Read Measure Time", 8) { }

    }
}
