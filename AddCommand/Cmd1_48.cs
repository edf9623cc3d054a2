/*
 * Has no overrides, so it sends and receives using only the fixed base arguments.
 */
using Quabelix.ToolKits;

namespace Quabelix.AddCommand
{
    // 6.3.3 Reset Flag Register Reading
    public class Cmd1_48 : AddCmd
    {
        public Cmd1_48()
            :base(0, 0, 3, 0, 0x12, 0, "clear all reset flag", 3)
        {
           
        }

    }

}
