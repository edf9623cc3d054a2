/*
 * Has no payload logic of its own. The caller's list goes straight to _toSlotTargetBit, and that
 * helper's result is returned.
 */
using Quabelix.ToolKits;
using System.Collections.Generic;

namespace Quabelix.AddCommand
{
    // 6.3.2 Reset Flag Register Writing
    public class Cmd1_51 : AddCmd
    {
        public Cmd1_51()
            : base(0, 1, 4, 0, 102, 35, "clear all reset flag", 6)
        {
        }

        protected override bool _getDataForSending(List<object> obj)
        {
            return _toSlotTargetBit(obj);
        }
    }

}
