/*
 * Has no overrides. Its base arguments are the same as Cmd1_77's except for the description text.
 */
using System.Collections.Generic;
using Quabelix.Props;
using Quabelix.ToolKits;


namespace Quabelix.AddCommand 
{
    // 4.2.1 Functions List
    // 4.3.1 all Setting Read
    public class Cmd1_79 : AddCmd
    {
        public Cmd1_79()
            : base(0, 1, 3, 0, 40, 0, "read tsb1_cclink station num", 7)
        {
        }

    
    }
}
